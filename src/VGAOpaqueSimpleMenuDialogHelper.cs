/*
 * Lays out a grid of image menu items in the opaque VGA frame and turns a click, a digit key, or
 * arrow keys plus Enter into a selected index. The constructor places every item by row and
 * column, sizes and centers the frame, and hooks both item clicks and the dialog's key events. The
 * key handler and the click handler share m_menuFocusedIndex. Keys move it, and a click copies it
 * into m_SelectedIndex, sets the dialog result to OK and closes the form. Test hooks list and
 * press items, search the displayed text and build a strings report.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brimeto.SCS900.Data.DataManagement;
using Brimeto.SCS900.Map;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Testing.API;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Opaque dialog for VGA
    /// </summary>
    public class VGAOpaqueSimpleMenuDialogHelper :
        VGAOpaqueDialogHelper, ITestableElement, ITestTranslatableForm, ITestMenu
    {
        private const int GRID_OFFSET = 8;
        private VGAUIMenu[] m_menuList;
        private VGASimpleMenuDialog m_Dialog;
        /// <summary>
        /// Holds -1 until MenuItem_Click copies the focused index into it.
        /// </summary>
        public int m_SelectedIndex = -1;

        /// <summary>
        /// The number of menu items to display in a row.
        /// E.g. 3 would be a 3x3 grid.
        /// </summary>
        protected int m_menuItemsInARow;

        /// <summary>
        /// Item that had focus last.
        /// Used to determine which item to focus next when arrow keys are used
        /// </summary>
        protected int m_menuFocusedIndex = -1;

        /// <summary>
        /// items must be non-empty and every element must be a VGAUIMenu: the cell size comes from
        /// items[0], and the as cast yields null for any other type, so setting Location would
        /// throw.
        /// </summary>
        public VGAOpaqueSimpleMenuDialogHelper(VGASimpleMenuDialog form, IGCMenuItem[] items, System.Windows.Forms.Form parentForm,
            bool bShowCloseButton, NLSmartString title, int itemsPerRow)
            : base(form, parentForm, null, null, null,
                true, bShowCloseButton)
        {
            m_Dialog = form;
            int gridOffset;
            int itemWidth;
            int itemHeight;
            int left;
            int top;
            int totalHeight;
            int totalWidth;

            this.m_bShowTitleBar = true;
            this.m_text = title;
            gridOffset = GRID_OFFSET;
            left = gridOffset;
            this.m_menuItemsInARow = itemsPerRow;

            //each cell is the image size plus offset
            itemHeight = items[0].ImageHeight + gridOffset;
            itemWidth = items[0].ImageWidth + gridOffset;

            totalWidth = gridOffset;
            // totalHeight starts as one row plus top and bottom margins and grows by one cell per
            // extra row; totalWidth tracks the rightmost cell edge, whose trailing offset forms
            // the right margin.
            totalHeight = GetTitleHeight() + itemHeight + gridOffset;
            top = GetTitleHeight() + gridOffset;

            this.m_menuList = new VGAUIMenu[items.Length];

            for (int i = 0, row = 0; i < items.Length; i++, row++)
            {
                IGCMenuItem menu = items[i];
                //row is full so start the next one
                if (row >= this.m_menuItemsInARow)
                {
                    row = 0;
                    totalHeight += itemHeight;
                    left = gridOffset;
                    top += itemHeight;
                }
                totalWidth = Math.Max(totalWidth, left + itemWidth);
                m_menuList[i] = menu as VGAUIMenu;
                this.m_menuList[i].Location = new System.Drawing.Point(left, top);
                this.m_menuList[i].Click += new EventHandler(MenuItem_Click);
                this.m_menuList[i].Size = new System.Drawing.Size(items[0].ImageWidth, items[0].ImageHeight);
                left += itemWidth;
            }
            // Keyboard navigation depends on this subscription; OnKeyDown reads and writes
            // m_menuFocusedIndex.
            m_Dialog.KeyDownActions += new KeyEventHandler(OnKeyDown);

            this.m_FrameBox.Location =
                new System.Drawing.Point((this.m_StaticBackground.ClientRectangle.Width - totalWidth) / 2,
                (this.m_StaticBackground.ClientRectangle.Height - totalHeight) / 2);
            this.m_FrameBox.Size = new System.Drawing.Size(totalWidth, totalHeight);

			//add childred in opposite order for tab order
			for (int i = m_menuList.Length - 1; i >= 0;i-- )
			{
				this.m_FrameBox.Controls.Add(this.m_menuList[i]);
				m_menuList[i].BringToFront();
			}
        }

        // Implement IDisposable.
        public override void Dispose()
        {
            if (m_isDisposed)
                return;

            base.Dispose();
        }

        protected void OnMenuLoad()
        {
            MainUIClass.theTestManager.SendEventMenuDisplayed(this);
        }

        /// <summary>
        /// Escape and the digits 1 to 9 act at once. Any other key pressed while nothing has focus
        /// only puts focus on item 0 and is consumed, so arrows and Enter work only after that.
        /// Once an item has focus, keys not matched below are left unhandled.
        /// </summary>
        protected void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled)
                return;

            if (e.KeyCode == Keys.Escape)
            {
                Close();
                e.Handled = true;
                return;
            }
            else if (e.KeyCode >= Keys.D1 &&
                     e.KeyCode <= Keys.D0 + 9)
            {
                // Keys.D1 maps to index 0 and Keys.D9 to 8; a digit beyond the item count falls
                // through to the focus logic below.
                int index = (int)(e.KeyCode - Keys.D1);
                if (index < m_menuList.Length)
                {
                    m_menuFocusedIndex = index;
                    m_menuList[m_menuFocusedIndex].PerformButtonClick();
                    e.Handled = true;
                    return;
                }
            }
            if (m_menuFocusedIndex < 0)
            {
                //set up focus position
                m_menuFocusedIndex = 0;
                m_menuList[m_menuFocusedIndex].Focus();
                m_menuList[m_menuFocusedIndex].Invalidate();
                e.Handled = true;
                return;
            }

            // Left and Right wrap around the whole list across rows, while Up and Down move by one
            // row and do nothing at the top or bottom edge.
            if (e.KeyCode == Keys.Right)
            {
                int oldFocus = m_menuFocusedIndex;
                m_menuFocusedIndex++;
                if (m_menuFocusedIndex >= m_menuList.Length)
                {
                    m_menuFocusedIndex = 0;
                }
                m_menuList[m_menuFocusedIndex].Focus();
                m_menuList[m_menuFocusedIndex].Invalidate();
                e.Handled = true;
                // The item that lost focus is invalidated too, so it is repainted along with the
                // new one.
                m_menuList[oldFocus].Invalidate();
                return;

            }
            else if (e.KeyCode == Keys.Left)
            {
                int oldFocus = m_menuFocusedIndex;
                m_menuFocusedIndex--;
                if (m_menuFocusedIndex < 0)
                {
                    m_menuFocusedIndex = m_menuList.Length - 1;
                }
                m_menuList[m_menuFocusedIndex].Focus();
                m_menuList[m_menuFocusedIndex].Invalidate();
                e.Handled = true;
                m_menuList[oldFocus].Invalidate();
                return;
            }
            else if (e.KeyCode == Keys.Up)
            {
                int oldFocus = m_menuFocusedIndex;
                if (m_menuFocusedIndex - m_menuItemsInARow < 0)
                {
                    e.Handled = true;
                    return;
                }
                m_menuFocusedIndex -= m_menuItemsInARow;
                m_menuList[m_menuFocusedIndex].Focus();
                m_menuList[m_menuFocusedIndex].Invalidate();
                e.Handled = true;
                m_menuList[oldFocus].Invalidate();
                return;
            }
            else if (e.KeyCode == Keys.Down)
            {
                int oldFocus = m_menuFocusedIndex;
                // Example: with 5 items and 3 per row, Down from 1 goes to 4, but from 2 it would
                // reach 5, past the end, so the key is swallowed and focus stays.
                if (m_menuFocusedIndex + m_menuItemsInARow >= m_menuList.Length)
                {
                    e.Handled = true;
                    return;
                }
                m_menuFocusedIndex += m_menuItemsInARow;
                m_menuList[m_menuFocusedIndex].Focus();
                m_menuList[m_menuFocusedIndex].Invalidate();
                e.Handled = true;
                m_menuList[oldFocus].Invalidate();
                return;
            }
            else if (e.KeyCode == Keys.Enter)
            {
                // Enter selects the focused item through the same path as a mouse click.
                MenuItem_Click(m_menuList[m_menuFocusedIndex], new EventArgs());
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Finds which item was clicked to set the focus index; if sender is not in the list, the
        /// previously focused index becomes the selection.
        /// </summary>
        protected void MenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < m_menuList.Length; i++)
            {
                if (m_menuList[i] == sender)
                {
                    m_menuFocusedIndex = i;
                    break;
                }
            }
            this.m_SelectedIndex = this.m_menuFocusedIndex;
            this.m_Dialog.DialogResult = DialogResult.OK;
            this.m_Form.Close(); // the helper's Close() would overwrite OK with Cancel
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();

            // BeginInvoke queues the menu-displayed notice to the form's UI thread, so it runs
            // after initialization has returned rather than inside it.
            m_Form.BeginInvoke(new Action(OnMenuLoad));
        }

        #region ITestMenu Members

        ITestMenuItem[] ITestMenu.MenuItems
        {
            get
            {
                // Returns null when the list has not been built; otherwise it returns a new array,
                // so callers cannot replace entries in m_menuList.
                if (this.m_menuList == null)
                    return null;
                ITestMenuItem[] items = new ITestMenuItem[m_menuList.Length];
                this.m_menuList.CopyTo(items, 0);
                return items;
            }
        }

        /// <summary>
        /// Matches the first item whose ID equals id and returns true once the click is queued,
        /// before it has run; it returns false if no item matches.
        /// </summary>
        bool ITestMenu.Press(string id)
        {
            VGAUIMenu menuItem;
            bool res = false;
            for (int i = 0; i < this.m_menuList.Length; i++)
            {
                menuItem = this.m_menuList[i];
                if (menuItem.ID != id)
                    continue;
                res = true;
                //Since this is a modal dialog press the menu item async
                this.m_Form.BeginInvoke(new EventHandler(MenuItem_Click), menuItem, new EventArgs());
                break;
            }
            return res;
        }

        #endregion
        
        /// <summary>
        /// Gathers the displayed strings, translates each to US English and compares it with
        /// IsSameText using the given case and regex options; it returns true on the first match.
        /// </summary>
        public bool DoesTextExist(string textInEnglish, bool caseSensitive, bool useRegExp)
        {
            List<ITestDisplayedStringItem> items = new List<ITestDisplayedStringItem>();
            GetDisplayedText(items);
            foreach (ITestDisplayedStringItem item in items)
            {
                if (VGAUIBaseControl.IsSameText(item.DisplayedText.TranslateToUSEnglish(), textInEnglish, caseSensitive, useRegExp))
                    return true;
            }
             return false;
        }

        public ITestDisplayedStringsReport GenerateDisplayStringsReport(string reportId)
        {
            NLSmartBitmap screenShot = null;

            // A failed snapshot yields a report with no screenshot rather than an error.
            if (!BaseUIControlFactory.Instance.TakeSnapshot(ref screenShot))
                screenShot = null;

            List<ITestDisplayedStringItem> items = new List<ITestDisplayedStringItem>();

            this.GetDisplayedText(items);

            // The report is stamped with the current local time and the active display language,
            // and its final array is left empty.
            return new DisplayedStringsReport(reportId,
                screenShot,
                System.DateTime.Now,
                MainUIClass.theLanguageController.ActiveDisplayLanguage,
                items.ToArray(),
                new string[0]);
        }
    }
}
