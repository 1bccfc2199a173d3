/*
 * Shows a row of tab labels, each tied to a WorkflowPanelTask, and raises OnOpenPanel with that
 * task as the sender when a tab or an arrow button picks a task that is not already active.
 * RefreshDisplay measures every tab as single-line text plus padding. If the tabs fit,
 * ChangeSizeOfButtons stretches them to fill the width. If they do not fit, RepositionButtons
 * centres the active tab and wraps the others around it. The Active flags that layout and arrow
 * navigation read are set by SetActiveTab, so the owner should call it and then RefreshDisplay
 * after a panel opens. OnPaint draws the two arrow bitmaps at the edges through a small off-screen
 * native bitmap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SCS900MapUnmanaged;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Workflow;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    public partial class VGAWorkflowTabControl : VGAUIBaseControl
    {
        /// <summary>
        /// Pairs a tab label with the task it opens; both are fixed at construction.
        /// </summary>
        private class TabEntry
        {
            private readonly TabLabel btn;
            private readonly WorkflowPanelTask task;

            public TabLabel Btn
            {
                get { return btn; }
            }

            public WorkflowPanelTask Task
            {
                get { return task; }
            }

            public TabEntry(TabLabel btn, WorkflowPanelTask task)
            {
                this.btn = btn;
                this.task = task;
            }
        }

        /// <summary>
        /// Holds the tabs in display order; the layout methods chain neighbouring labels by index
        /// in this list.
        /// </summary>
        private List<TabEntry> m_tabList;
        /// <summary>
        /// Created on the first paint, sized to the left arrow bitmap, reused for both arrows and
        /// released in Dispose.
        /// </summary>
        protected NativeBackgroundBitmap m_DoubleBufferImage;
        private EventHandler m_OnOpenPanel;

        protected override string GetDefaultAutomationName()
        {
            return null;
        }

        private VGABitmapButton m_btnLeftArrow = new VGABitmapButton();
        private VGABitmapButton m_btnRightArrow = new VGABitmapButton();
        protected NLSmartBitmap m_leftBarArrow = BaseUIControlFactory.Instance.UISettings.TabLeftArrowImage;
        protected NLSmartBitmap m_rightBarArrow = BaseUIControlFactory.Instance.UISettings.TabRightArrowImage;
        private Panel m_pnlButtonPanel = new Panel();

        public VGAWorkflowTabControl()
        {
            m_btnLeftArrow.SetBitmap(m_leftBarArrow, "", false);
            // This height only lasts until RefreshDisplay sets both arrows to the tab row height.
            m_btnLeftArrow.Height = m_leftBarArrow.Height - 1;
            m_btnRightArrow.SetBitmap(m_rightBarArrow, "", false);
            m_btnRightArrow.Height = m_rightBarArrow.Height - 1;
            InitializeComponent();
            this.Controls.Add(m_pnlButtonPanel);
            // The arrows are added after the tab panel and brought to the front below so they sit
            // over the tabs at the edges.
            this.Controls.Add(m_btnLeftArrow);
            this.Controls.Add(m_btnRightArrow);
            m_tabList = new List<TabEntry>();
            ApplyDefaultControlProperty(this);
            m_btnLeftArrow.BringToFront();
            m_btnRightArrow.BringToFront();
            m_btnLeftArrow.Click += ClickedLeft;
            m_btnRightArrow.Click += ClickedRight;
        }

        private void ClickedLeft(object sender, EventArgs e)
        {
            ClickArrow(-1);
        }

        private void ClickedRight(object sender, EventArgs e)
        {
            ClickArrow(1);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_DoubleBufferImage == null)
            {
                m_DoubleBufferImage = new NativeBackgroundBitmap();
                // Fills the buffer with the control background colour so the transparent areas of
                // the arrow show the same colour as the control.
                m_DoubleBufferImage.SetBackgroundColor((uint)NLWinAPI.ColorToRGB(GUISettings.ControlBackgroundColor));
                m_DoubleBufferImage.CreateBitmap(m_leftBarArrow.Width, m_leftBarArrow.Height);
            }
            else
            {
                m_DoubleBufferImage.Erase();
            }
            PaintToBmp(e, m_rightBarArrow, Width - m_rightBarArrow.Width);
            // Clears the buffer between the two arrows so no pixels of the right arrow remain
            // under the left one.
            m_DoubleBufferImage.Erase();
            PaintToBmp(e, m_leftBarArrow, 0);
        }

        /// <summary>
        /// Renders bmp into the shared buffer at its origin, then BitBlt-copies a bmp-sized block
        /// onto the control's device context at x = left, y = 0.
        /// </summary>
        private void PaintToBmp(PaintEventArgs p, NLSmartBitmap bmp, int left)
        {
            using (Graphics g = Graphics.FromHdc(m_DoubleBufferImage.GetHDC()))
            {
                PaintEventArgs pe = new PaintEventArgs(g, new Rectangle(0, 0, bmp.Width, bmp.Height));
                PaintBmp(pe.Graphics, bmp, 0, 0, bmp.Width, bmp.Height);
            }

            // The HDC taken from p.Graphics is attached to the native wrapper only for the copy,
            // detached, and then returned with ReleaseHdc.
            IntPtr hdc = p.Graphics.GetHdc();
            using (NativeDeviceContext ndc = new NativeDeviceContext())
            {
                ndc.Attach(hdc);
                ndc.BitBlt(left, 0, bmp.Width, bmp.Height,
                    m_DoubleBufferImage.GetHDC(), 0, 0,
                    (uint)NLWinAPI.TernaryRasterOperations.SRCCOPY);
                ndc.Detach();
            }
            p.Graphics.ReleaseHdc(hdc);
        }

        private void PaintBmp(Graphics graphics, NLSmartBitmap bmp, int left, int top, int width, int height)
        {
            // Passes white as the colour argument of the transparent fixed-ratio draw.
            bmp.DrawTransparentInFixedRatio(graphics, left, top, width, height, Color.White, false);
        }

        /// <summary>
        /// Opens the tab that is add steps away from the active one, wrapping at both ends. With 4
        /// tabs and index 3 active, +1 gives 4 and wraps to 0; with index 0 active, -1 gives -1 and
        /// wraps to 3. If no tab is active, pos stays 0 and the first tab opens.
        /// </summary>
        private void ClickArrow(int add)
        {
            int pos = 0;
            for (int i = 0; i < m_tabList.Count; i++)
            {
                if (m_tabList[i].Btn.Active)
                {
                    pos = i + add;
                }
            }
            if (pos < 0)
            {
                pos = m_tabList.Count - 1;
            }
            else if (pos >= m_tabList.Count)
            {
                pos = 0;
            }
            OpenPanel(m_tabList[pos]);
            RefreshDisplay();
        }


        public override bool ForEachChildControl(Func<VGAUIBaseControl, bool> action)
        {
            // Visits the tab labels before the base children and stops at the first action that
            // returns true.
            foreach (TabEntry tab in m_tabList)
            {
                if (action(tab.Btn))
                {
                    return true;
                }
            }
            return base.ForEachChildControl(action);
        }

        /// <summary>
        /// Adds a new tab to the control
        /// </summary>
        /// <param name="tabText">The text that should be displayed as the tab text</param>
        public void AddTab(NLSmartString tabText, WorkflowPanelTask task)
        {
            // The new label gets the inactive grey and is not positioned until the next
            // RefreshDisplay.
            TabLabel btn = new TabLabel();
            btn.StaticText = tabText;
            btn.BackColor = Color.DarkGray;
            btn.TextColor = Color.Black;
            btn.Clicked += ClickTab;
            TabEntry tab = new TabEntry(btn, task);
            m_pnlButtonPanel.Controls.Add(btn);
            m_tabList.Add(tab);
        }

        public void RemoveTab(WorkflowPanelTask task)
        {
            for (int i = 0; i < m_tabList.Count; i++)
            {
                // Removes only the first entry for the task; the layout is not recalculated here.
                if (m_tabList[i].Task == task)
                {
                    m_tabList[i].Btn.Clicked -= ClickTab;
                    m_tabList[i].Btn.Dispose();
                    m_tabList.RemoveAt(i);
                    return;
                }
            }
        }

        public void RemoveAllTabs()
        {
            for (int i = 0; i < m_tabList.Count; i++)
            {
                m_tabList[i].Btn.Clicked -= ClickTab;
                m_tabList[i].Btn.Dispose();
            }
            m_tabList.Clear();
            m_pnlButtonPanel.Controls.Clear();
        }

        public void SetActiveTab(WorkflowPanelTask task)
        {
            for (int i = 0; i < m_tabList.Count; i++)
            {
                if (m_tabList[i].Task == task)
                {
                    // The active label takes the control's own background colour, so it looks
                    // joined to the background while the others stay dark grey. Invalidate
                    // repaints the control but does not re-run the layout.
                    m_tabList[i].Btn.SetActive(true, BackColor);
                }
                else
                {
                    m_tabList[i].Btn.SetActive(false, Color.DarkGray);
                }
            }
            Invalidate();
        }

        /// <summary>
        /// Runs only when the tabs are wider than the control. Arrow buttons appear only with more
        /// than two tabs; with exactly two, the active tab is pinned to its own edge.
        /// </summary>
        private void RepositionButtons()
        {
            int count = m_tabList.Count;
            if (count > 2)
            {
                m_btnLeftArrow.Left = 0;
                m_btnLeftArrow.Top = 0;
                m_btnLeftArrow.Width = m_leftBarArrow.Width;

                m_btnRightArrow.Left = Width - m_rightBarArrow.Width;
                m_btnRightArrow.Top = 0;
                m_btnRightArrow.Width = m_rightBarArrow.Width;

                m_btnLeftArrow.Visible = true;
                m_btnLeftArrow.VisibleInLayout = true;
                m_btnRightArrow.Visible = true;
                m_btnRightArrow.VisibleInLayout = true;
            }
            else
            {
                m_btnLeftArrow.Visible = false;
                m_btnLeftArrow.VisibleInLayout = false;
                m_btnRightArrow.Visible = false;
                m_btnRightArrow.VisibleInLayout = false;
            }

            m_pnlButtonPanel.Width = Width;
            m_pnlButtonPanel.Left = 0;

            TabEntry pActive = null;
            int iActiveOffset = -1;
            // Finds the index of the first active tab. If none is active, the loop ends on the
            // last tab, so that tab is treated as active.
            foreach (TabEntry tabActive in m_tabList)
            {
                iActiveOffset++;
                pActive = tabActive;
                if (tabActive.Btn.Active)
                {
                    break;
                }
            }

            if (m_tabList.Count == 2)
            {
                if (iActiveOffset == 0)
                {
                    pActive.Btn.Left = 0;
                    m_tabList[1].Btn.Left = pActive.Btn.Right;
                }
                else
                {
                    pActive.Btn.Left = (m_pnlButtonPanel.Width - pActive.Btn.Width);
                    m_tabList[0].Btn.Left = pActive.Btn.Left - m_tabList[0].Btn.Width;
                }
                return;
            }

            // Centres the active tab, then chains the earlier tabs leftwards and the later ones
            // rightwards from it.
            pActive.Btn.Left = m_pnlButtonPanel.Width/2 - pActive.Btn.Width/2;
            // Recalc positions of child controls before
            TabEntry pPrev = pActive;
            for (int i = iActiveOffset - 1; i >= 0; i--)
            {
                m_tabList[i].Btn.Left = pPrev.Btn.Left - m_tabList[i].Btn.Width;
                pPrev = m_tabList[i];
            }
            // and after
            pPrev = pActive;
            for (int i = iActiveOffset + 1; i < m_tabList.Count; i++)
            {
                m_tabList[i].Btn.Left = pPrev.Btn.Right;
                pPrev = m_tabList[i];
            }
            // Check first button -> move it to the left
            TabEntry pFirst = m_tabList[0];
            int iLast = m_tabList.Count - 1;
            // While a gap is left at the left edge, tabs whose left edge lies past the right arrow
            // plus 10 px are moved from the end to the front. Example, with assumed widths: panel
            // 240, five 60-px tabs, active tab 0, arrow 20 (limit 210). Tab 0 sits at 90, tab 4 at
            // 330 moves to 30, tab 3 at 270 moves to -30, and the loop stops. If no tab can move,
            // the gap is filled by widening the first tab, which ends at the left arrow if it is
            // the active tab.
            while (pFirst.Btn.Left > 0)
            {
                if (m_tabList[iLast].Btn.Left > m_pnlButtonPanel.Width - (10 + m_btnRightArrow.Width))
                {
                    m_tabList[iLast].Btn.Left = pFirst.Btn.Left - m_tabList[iLast].Btn.Width;
                    pFirst = m_tabList[iLast];
                    iLast--;
                    continue;
                }
                if (pFirst != pActive)
                {
                    pFirst.Btn.Width += pFirst.Btn.Left;
                    pFirst.Btn.Left = 0;
                }
                else
                {
                    pFirst.Btn.Width += pFirst.Btn.Left - m_btnLeftArrow.Width;
                    pFirst.Btn.Left = m_btnLeftArrow.Width;
                    break;
                }
            }
            TabEntry pLast = m_tabList[iLast];
            int iNext = 0;
            // While a gap is left at the right edge, the last tab is widened to the edge, unless
            // it is the active tab or the next tab from the start is still hidden behind the left
            // arrow. In those cases tabs are taken from the start of the list and appended on the
            // right.
            while (pLast.Btn.Right < m_pnlButtonPanel.Width)
            {
                if (m_tabList[iNext].Btn.Right - (m_btnLeftArrow.Width + 10) >= 0 && pLast != pActive)
                {
                    pLast.Btn.Width += m_pnlButtonPanel.Width - pLast.Btn.Right;
                    return;
                }
                m_tabList[iNext].Btn.Left = pLast.Btn.Right;
                pLast = m_tabList[iNext];
                iNext++;
            }
        }

        /// <summary>
        /// Shares the spare width equally, truncating each share, and places the tabs from left to
        /// right. The last tab then absorbs the remainder. Example: Width 248, three tabs totalling
        /// 201; 47 / 3 = 15.67, so each gets +15, and the last is stretched 2 px further to end at
        /// 248.
        /// </summary>
        private void ChangeSizeOfButtons(int totalWidth)
        {
            m_pnlButtonPanel.Width = Width;
            m_pnlButtonPanel.Left = 0;
            // Align buttons in panel
            double deltaWidth = Width - totalWidth;
            deltaWidth /= m_tabList.Count;
            int toMove = 0;
            TabEntry last = null;
            foreach (TabEntry tab in m_tabList)
            {
                tab.Btn.Width = tab.Btn.Width + (int)deltaWidth;
                tab.Btn.Left = toMove;
                toMove = tab.Btn.Right;
                last = tab;
            }
            if (last != null) // a flow-layout dialog refreshes its tab strip with no tabs
                last.Btn.Width = Width - last.Btn.Left;
        }

        public override void RefreshDisplay()
        {
            // The strip always takes its MaximumSize width.
            Size max = MaximumSize;
            Width = max.Width;
            int nTotalWidth = 0;
            int nHeight = 0;
            // Resize panel and buttons if necessary
            foreach (TabEntry tab in m_tabList)
            {
                // Each tab is measured on one line within the control's size, padded by 22 px and
                // parked left of the visible area until a layout method places it.
                tab.Btn.IsMultiLine = false;
                tab.Btn.MaximumSize = Size;
                tab.Btn.RefreshDisplay();
                tab.Btn.Width += 22;
                nTotalWidth += tab.Btn.Width;
                nHeight = Math.Max(nHeight, tab.Btn.Height);
                tab.Btn.Left = -200;
            }
            // The strip, the panel and both arrows take the height of the tallest tab.
            Height = nHeight;
            m_pnlButtonPanel.Height = nHeight;
            m_btnLeftArrow.Height = m_pnlButtonPanel.Height;
            m_btnRightArrow.Height = m_pnlButtonPanel.Height;
            // When we have more controls than we can show
            if (nTotalWidth > Width)
            {
                RepositionButtons();
                return;
            }
            m_btnLeftArrow.VisibleInLayout = false;
            m_btnLeftArrow.Visible = false;
            m_btnRightArrow.VisibleInLayout = false;
            m_btnRightArrow.Visible = false;
            ChangeSizeOfButtons(nTotalWidth);
        }

        private void OpenPanel(TabEntry tab)
        {
            // Selecting the tab whose task is already active raises nothing.
            bool bActive = tab.Task.IsActive;
            if (bActive)
            {
                return;
            }
            if (m_OnOpenPanel != null)
            {
                // Handlers receive the task as sender and null event args.
                m_OnOpenPanel(tab.Task, null);
            }
        }

        /// <summary>
        /// Handles the click event of the buttons and calls the OnOpenPanel callback 
        /// if the panel is not already open.
        /// </summary>
        /// <param name="button">The button that triggered the event</param>
        private void ClickTab(TabLabel button)
        {
            // Matches the clicked label to its entry by reference.
            foreach (TabEntry tab in m_tabList)
            {
                if (tab.Btn == button)
                {
                    OpenPanel(tab);
                    break;
                }
            }
        }

        public override IEnumerable<ITestElementReference> FindMatchingControls(string id)
        {
            for (int i = 0; i < m_tabList.Count; i++)
            {
                if (TestElementReference.IsMatch(id, new NLSmartString[] { m_tabList[i].Btn.StaticText }))
                {
                    // Stores the TabEntry itself as reference data, which AutomationChangeTab
                    // casts back.
                    yield return TestElementReference.Create(this, id, m_tabList[i]);
                }
            }
        }

        public override bool AutomationChangeTab(TestElementReference reference)
        {
            TabEntry tab = (TabEntry)reference.ReferenceData;
            // Reports true even when OpenPanel returns early because the task is already active.
            OpenPanel(tab);
            return true;
        }

        /// <summary>
        /// This event is raised when a tab is opened by the 
        /// user (either by the arrow buttons or by tapping a tab)
        /// </summary>
        public event EventHandler OnOpenPanel
        {
            add { m_OnOpenPanel += value; }
            remove { m_OnOpenPanel -= value; }
        }
    }
}
