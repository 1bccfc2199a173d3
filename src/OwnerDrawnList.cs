using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>Owner-drawn list control that allows the programmer
    /// to draw list items an any desired manner.  This is particularly
    /// useful when building list boxes that need icons, colors, or
    /// other highlights to convey status information to the user.
    /// </summary>
    public abstract class OwnerDrawnList : Control
    {
        #region Events

        // variables storing event handler delegates
        event DrawItemEventHandler eventDrawItem;
        event EventHandler eventSelectedIndexChanged;

        /// <summary>
        /// Occurs when an item is drawn.  Since it is the responsibility of the
        /// programmer to draw the list items, the programmer should provide this
        /// event handler.
        /// </summary>
        public event DrawItemEventHandler DrawItem
        {
            add
            {
                // Adding and removing handlers is serialized on the control instance.
                lock (this)
                {
                    eventDrawItem += value;
                }
            }

            remove
            {
                lock (this)
                {
                    eventDrawItem -= value;
                }
            }
        }

        /// <summary>Occurs when the SelectedIndex property is set.
        /// </summary>
        public event EventHandler SelectedIndexChanged
        {
            add
            {
                lock (this)
                {
                    eventSelectedIndexChanged += value;
                }
            }

            remove
            {
                lock (this)
                {
                    eventSelectedIndexChanged -= value;
                }
            }
        }

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Public constructor for the object.
        /// </summary>
        public OwnerDrawnList()
        {
            // initially empty list of items
            rawItems = new List<INLFormattableSmartString>();

            vScroll = new SmartVScrollBar();
            vScroll.ValueChanged += new EventHandler(OnVScrollValueChanged);

            // add scroll bar to the controls collection, but hidden by default
            Controls.Add(vScroll);
            // Stays hidden until UpdateScrollBarInfo decides whether the items overflow.
            vScroll.Hide();
            lstDisabled = new List<INLFormattableSmartString>();
            // Initialize the highlight color to a known value
            highlightColor = Color.Gold;

            // Replaced in OnPaint once the scrollbar's visibility is known.
            scrollBarWindowWidth = Width;
        }

        /// <summary>
        /// Dispose the OwnerDrawnList
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the bitmap is released here. The scrollbar is in Controls, and base.Dispose
            // disposes child controls.
            if (disposing)
            {
                if (bmpOffscreen != null)
                {
                    bmpOffscreen.Dispose();
                    bmpOffscreen = null;
                }
            }

            base.Dispose(disposing);
        }

        #endregion // Construction/Destruction

        #region Public Properties

        /// <summary>
        /// Show or hide the internally drawn scrollbar - Won't work with Owner-Drawn Scrollbar.
        /// </summary>
        public bool ShowScrollbar
        {
            get { return showScrollbar; }
            set
            {
                showScrollbar = value;
                // This shows the bar even when the items fit. UpdateScrollBarInfo hides it again
                // on its next run.
                vScroll.Visible = showScrollbar;
            }
        }

        /// <summary>
        /// Checks whether the scrollbar is shown and the list has more items than can
        /// be shown at one time, and is therefore capable of scrolling.
        /// </summary>
        public bool IsScrollBarNeeded
        {
            // Always false while ShowScrollbar is off, however many items there are.
            get { return (ShowScrollbar && rawItems.Count > ViewableItemCount); }
        }    // IsScrollBarNeeded

        /// <summary>Index to the item shown first on the first row
        /// of the list.
        /// </summary>
        public int TopIndex
        {
            get { return topIndex; }
            set
            {
                topIndex = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Returns a reference to the list of Items.
        /// </summary>
        public List<INLFormattableSmartString> Items
        {
            get { return this.rawItems; }
        }

        /// <summary>
        /// Contains the highlight color for this control. 
        /// </summary>
        public Color HighlightColor
        {
            get { return highlightColor; }
            set { highlightColor = value; }
        }

        /// <summary>Height to use for each list item.</summary>
        public virtual int ItemHeight
        {
            get { return itemHeight; }
            // ItemHeight is the divisor in Height and ViewableItemCount, so it must be positive.
            protected set { itemHeight = value; }
        }

        /// <summary>Height to use for the entire control.</summary>
        public new int Height
        {
            get { return base.Height; }
            // Rounds down to whole rows. With itemHeight 20, a request for 95 gives 80. ItemHeight
            // must not be zero here or in ViewableItemCount.
            set
            {
                // Provide the ability to sit on row boundaries, even during resizes...
                base.Height = (int)Math.Floor((double)value / (double)itemHeight) * itemHeight;
            }
        }  // Height

        /// <summary>Number of items that can be seen at once.</summary>
        public int ViewableItemCount
        {
            // Integer division drops a partly visible row: a client height of 95 with ItemHeight
            // 20 gives 4.
            get { return ClientSize.Height / ItemHeight; }
        }    // ViewableItemsCount

        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// Virtual method called when the list is instantiated.
        /// </summary>
        public virtual void OnInit()
        {
        }

        /// <summary>
        /// Method to enable/disable a particular item in the list. A disabled item
        /// can not be selected and is drawn in the disabled state.
        /// </summary>
        /// <param name="item">Item that should be enabled or disabled.</param>
        /// <param name="bEnabled">Whether the item should be enabled or disabled.</param>
        /// <returns>True if the item was found in the list, false otherwise.</returns>
        public bool EnableItem(INLFormattableSmartString item, bool bEnabled)
        {
            // Contains and Remove use the item's Equals, so an equal item counts as the same
            // entry.
            if (!Items.Contains(item))
            {
                return false;
            }

            if (bEnabled)
            {
                // List.Remove drops only one occurrence and Add does not check for one, so an item
                // disabled twice stays disabled after a single enable.
                lstDisabled.Remove(item);
            }
            else
            {
                lstDisabled.Add(item);
            }

            return true;
        }    // EnableItem

        #endregion // Public Methods

        #region Protected Methods

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (eventSelectedIndexChanged != null)
            {
                // Only called by code that calls it explicitly; the SelectedIndex setter raises
                // the delegate itself.
                eventSelectedIndexChanged(this, e);
            }
        }

        /// <summary>
        /// Method called to ask the derived control to draw a particular item.
        /// </summary>
        /// <param name="sender">This parameter is ignored.</param>
        /// <param name="e">Information about the item that needs to be drawn.</param>
        protected virtual void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            if (eventDrawItem != null)
            {
                eventDrawItem(sender, e);
            }
        }

        /// <summary>
        /// Adjust the vertical scrollbar to the number of items and the current
        /// window height, and recreate the offscreen drawing area.
        /// </summary>
        public void UpdateScrollBarInfo()
        {
            Bitmap bmpNew = null;

            if (!showScrollbar)
            {
                // Only create a drawable area when the control has a size...
                if (Height != 0 && base.Width != 0)
                {
                    // Bitmap throws on a zero dimension, so nothing is created until the control
                    // has a size.
                    bmpNew = new Bitmap(base.ClientSize.Width, base.ClientSize.Height);
                }
            }
            else
            {
                vScroll.Bounds = new Rectangle((base.ClientSize.Width - SCROLL_WIDTH), 0, SCROLL_WIDTH,
                    base.ClientSize.Height);

                // check to see if the scrollbar is needed
                if (IsScrollBarNeeded)
                {
                    // Show the scrollbar
                    vScroll.Visible = true;

                    // the largechange is only part of the height
                    vScroll.LargeChange = ViewableItemCount;

                    // A Bitmap cannot have a zero or negative width, so the client area must be
                    // wider than the scrollbar before one is created.
                    if (Height != 0 && base.Width != 0 && base.ClientSize.Width > SCROLL_WIDTH)
                    {
                        // adjust the width to take into account the scroll bar
                        bmpNew = new Bitmap((ClientSize.Width - SCROLL_WIDTH), ClientSize.Height);
                    }
                }
                else
                {
                    // adjust the height to fit in to a discrete number of entries
                    if (rawItems.Count < ViewableItemCount)
                    {
                        // With an empty list this sets Height to 0. The bitmap test below then
                        // fails and the old bitmap stays in use.
                        Height = rawItems.Count * itemHeight;
                    }

                    // Hide the scrollbar
                    vScroll.Visible = false;

                    // all items fit in one page
                    vScroll.LargeChange = rawItems.Count;

                    if (Height != 0 && base.Width != 0)
                    {
                        // No scrollbar, so the bitmap takes the whole client width
                        bmpNew = new Bitmap((ClientSize.Width), ClientSize.Height);
                    }
                }
            }

            // Maximum is the index of the last item and Value is the index of the top row, so 12
            // items give a range of 0 to 11.
            vScroll.Maximum = rawItems.Count - 1;
            vScroll.Minimum = 0; // an empty list's Maximum of -1 pulled Minimum down to -1: any other key then scrolled to item -1

            // When no new bitmap could be made (zero size or too narrow), the previous one is
            // kept. The old one is disposed only when it is replaced.
            if (bmpNew != null)
            {
                // Dump the old bitmap (if there is one) and create the new one...
                if (bmpOffscreen != null)
                {
                    bmpOffscreen.Dispose();
                }

                bmpOffscreen = bmpNew;
            }

            // Only reset when there are items. Every call, including the one from each resize,
            // scrolls the view back to the first item.
            if (Items.Count > 0)
            {
                vScroll.Value = 0;
            }
        }

        /// <summary>
        /// Resize the window.
        /// Update the scroll bars if needed.
        /// </summary>
        /// <param name="e">is ignored, see MSDN for more information</param>
        protected override void OnResize(EventArgs e)
        {
            UpdateScrollBarInfo();
        }  // OnResize

        /// <summary>
        /// Ignore all paint messages for the background, for improved visual effect.
        /// </summary>
        /// <param name="e">is ignored, see MSDN for more information</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Handle the Click event for the ListBox's base class. All aspects
        /// of handling of the events is done in OnMouseDown.
        /// </summary>
        /// <param name="e">These arguments are ignored.</param>
        protected override void OnClick(EventArgs e)
        {
            int finalIndex;

            // A click raised with KeyEventArgs skips the pointer test and always reaches
            // base.OnClick.
            if (!(e is KeyEventArgs))
            {
                // in this case it is a mouse event, and this event will be the result of the Focus()
                // call in OnMouseDown. Therefore we must only process the event if the Mouse() is currently
                // over an enabled item of this control (as WINCE delivers mouse clicks to all controls - not just the one pointed at)
                Point pt = PointToClient(Control.MousePosition);
                // Top row index plus the row under the pointer. With Value 3, ItemHeight 20 and
                // pt.Y 45 this gives 3 + 2 = 5.
                finalIndex = vScroll.Value + pt.Y / ItemHeight;
                if (!(finalIndex >= 0 && finalIndex < Items.Count && !lstDisabled.Contains(Items[finalIndex])))
                {
                    return;
                }
            }

            base.OnClick(e);
        }    // OnClick

        /// <summary>
        /// Handle the MouseDown event for the ListBox's base class.
        /// Select the touched item and redraw the old and the new selection.
        /// </summary>
        /// <param name="e">Event arguments passed in from the system.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            int saveIndex;

            if (rawItems.Count == 0)
            {
                return;
            }

            // grab the old index so that we can force it to be redrawn
            // as a newly selected item.
            saveIndex = this.selectedIndex;

            // index of the touched item; disabled items can't be selected
            int i = vScroll.Value + e.Y / ItemHeight;

            // Touches below the last item or on a disabled item leave the selection unchanged and
            // take no focus.
            if (i < 0 || i >= Items.Count || lstDisabled.Contains(Items[i]))
            {
                return;
            }

            // The setter raises SelectedIndexChanged and invalidates. The direct repaint below
            // shows the change before the queued paint arrives.
            SelectedIndex = i;

            // have to invalidate after itemIndex so it gets redrawn the right way...
            Graphics g = CreateGraphics();
            try
            {
                // saveIndex is -1 when nothing was selected before, so there is no old row to
                // restore.
                if (saveIndex != -1)
                {
                    repaintSingleItem(g, saveIndex);
                }

                repaintSingleItem(g, this.selectedIndex);
                drawDropShadow(g);
            }
            finally
            {
                if (g != null)
                {
                    g.Dispose();
                }
            }

            // Make sure the touch point's control now has focus, so we can highlight
            // properly even with multiple controls on the screen...
            Focus();
        }    // OnMouseDown

        /// <summary>Index of selected item.</summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                // No range check is made. -1 means no selection. The event is raised even when the
                // value is unchanged, and it is raised directly, so an override of
                // OnSelectedIndexChanged is not called from here.
                selectedIndex = value;

                // fire the event
                if (eventSelectedIndexChanged != null)
                {
                    eventSelectedIndexChanged(this, EventArgs.Empty);
                }

                Invalidate();
            }
        }

        /// <summary>Handles ensuring that a specific item is visible in the window.</summary>
        /// <param name="index">Index of the item in which to make visible.</param>
        public void EnsureVisible(int index)
        {
            // Indices outside the scroll range, including -1, are ignored.
            if (index < vScroll.Minimum || index > vScroll.Maximum)
            {
                return;
            }

            if (index < vScroll.Value)
            {
                vScroll.Value = index;
                Invalidate();
            }
            else if (index >= vScroll.Value + DrawCount)
            {
                // Scrolls so the item becomes the bottom row. With index 14 and DrawCount 5, Value
                // becomes 10 and rows 10 to 14 are shown.
                vScroll.Value = index - DrawCount + 1;
                Invalidate();
            }
        }

        /// <summary>
        /// Handle the key press.
        /// </summary>
        /// <param name="e">Key event information.</param>
        /// <returns>True if we handled the key, false otherwise.</returns>
        protected virtual bool ProcessKey(KeyEventArgs e)
        {
            bool handled = false;
            int newIndex = -1;
            bool searchDown = true;
            switch (e.KeyCode)
            {
                case Keys.Down:
                    handled = true;
                    // newIndex stays -1 here, so nothing moves. From the last item, Down wraps to
                    // 0. With no selection (-1), Down selects item 0.
                    if (SelectedIndex > vScroll.Maximum)
                    {
                        break;
                    }

                    newIndex = SelectedIndex + 1;
                    if (newIndex > vScroll.Maximum)
                    {
                        newIndex = 0;
                    }

                    break;

                case Keys.Up:
                    handled = true;
                    // With no selection (-1 is below Minimum 0), Up does nothing. From item 0 it
                    // wraps to Maximum.
                    if (SelectedIndex < vScroll.Minimum)
                    {
                        break;
                    }

                    newIndex = SelectedIndex - 1;
                    if (newIndex < 0)
                    {
                        newIndex = vScroll.Maximum;
                    }

                    searchDown = false;
                    break;

                case Keys.PageDown:
                    handled = true;
                    // With SelectedIndex 3, DrawCount 5 and Maximum 11, this gives 8. The result
                    // never passes the last item.
                    newIndex = Math.Min(vScroll.Maximum, (SelectedIndex + DrawCount));
                    break;

                case Keys.PageUp:
                    handled = true;
                    // Clamped to Minimum. With no selection, -1 - 5 becomes 0.
                    newIndex = Math.Max(vScroll.Minimum, (SelectedIndex - DrawCount));
                    searchDown = false;
                    break;

                case Keys.Home:
                    handled = true;
                    newIndex = 0;
                    searchDown = false;
                    break;

                case Keys.End:
                    handled = true;
                    // An empty list gives -1, which the range test below rejects.
                    newIndex = rawItems.Count - 1;
                    break;
            }

            // This range test keeps Items[newIndex] valid in OnKeyScroll. Keys not handled above
            // leave newIndex at -1 and are filtered out here.
            if (newIndex >= vScroll.Minimum && newIndex <= vScroll.Maximum && newIndex < rawItems.Count)
            {
                OnKeyScroll(newIndex, searchDown);
            }

            return handled;
        }    // ProcessKey

        /// <summary>
        /// Called after a keystroke from the user has indicated that they wish to
        /// change the selection using our standard keystroke scheme.
        /// </summary>
        /// <param name="newIndex">Index of newly selected item.</param>
        /// <param name="searchDown">Direction in which to look for an enabled item.</param>
        private void OnKeyScroll(int newIndex, bool searchDown)
        {
            // first, check if the item is disabled: If it is, move through
            // this list till we hit a non-disabled item
            int startIndex = newIndex;
            bool found = true;

            // Walks in the requested direction, wrapping at either end, until it finds an enabled
            // item. At most one full cycle is made.
            while (lstDisabled.Contains(Items[newIndex]))
            {
                if (searchDown)
                {
                    if (++newIndex > vScroll.Maximum)
                    {
                        newIndex = vScroll.Minimum;
                    }
                }
                else
                {
                    if (--newIndex < vScroll.Minimum)
                    {
                        newIndex = vScroll.Maximum;
                    }
                }

                // make sure we don't get stuck in an infinite loop
                // In the event that we went around the whole list back to the original
                // index without finding a selectable item
                if (newIndex == startIndex)
                {
                    found = false;
                    break;
                }
            }

            // When every item is disabled, the selection and the view are left unchanged.
            if (found)
            {
                SelectedIndex = newIndex; // the first selectable item
                EnsureVisible(SelectedIndex);
                Invalidate();
            }
        }

        /// <summary>Moves the scroll bar using the initial letter of the list items</summary>
        /// <param name="e">Key event information.</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Find the next item which begins with the letter pressed
            int match = GetNextMatchingItem(e.KeyChar);
            if (match >= 0)
            {
                SelectedIndex = match;
                EnsureVisible(SelectedIndex);
            }
            // Raise the base class event
            base.OnKeyPress(e);
        }

        /// <summary>Find the next item that the letter pressed matches</summary>
        /// <param name="c">Character to match items with.</param>
        /// <returns>Next index matching the given character.</returns>
        public int GetNextMatchingItem(char c)
        {
            // Some keys shouldn't be considered for this feature...
            if (char.IsControl(c) || char.IsWhiteSpace(c))
            {
                // Control characters and whitespace never select anything, so Enter, Tab and Space
                // keep their normal meaning.
                return -1;
            }

            // Search from current position down, then back to the top, but not past current...
            if (rawItems.Count <= 0)
            {
                return -1;
            }

            // Use a lowercase comparison character...
            char cLower = char.ToLower(c);

            // Search rest of list first:
            for (int q = SelectedIndex + 1; q < Items.Count; q++)
            {
                // Only the first character of ToString() is compared, ignoring case. Empty strings
                // never match. The current item is checked last, so a repeated key press cycles
                // through the matches.
                string sFirstChar = Items[q].ToString();
                if ((sFirstChar.Length > 0) && (char.ToLower(sFirstChar[0]) == cLower) && !lstDisabled.Contains(Items[q]))
                {
                    return q;
                }
            }

            // Now the beginning of the list down:
            for (int i = 0; i < SelectedIndex; i++)
            {
                string sItem = Items[i].ToString();
                if ((sItem.Length > 0) && (char.ToLower(sItem[0]) == cLower) && !lstDisabled.Contains(Items[i]))
                {
                    return i;
                }
            }

            // No match...
            return -1;
        }

        /// <summary>
        /// On CE every key reaches the list; elsewhere Windows Forms takes the arrow keys to move the focus.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);
        }

        /// <summary>
        /// Handle the key up.
        /// </summary>
        /// <param name="e">Key event information.</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Not ProcessKey again: the popup list takes each key on key down (ProcessKeyEvent); a second pass
            // here stepped twice per press and chose at once on the key-up of the Enter that opened the list.
            base.OnKeyUp(e);
        }

        /// <summary>Paint window when items changed, or focus changed.</summary>
        /// <param name="e">Paint event information.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (bmpOffscreen == null) return; // Mono paints a window before its first size (no offscreen bitmap yet)
            Graphics g = Graphics.FromImage(bmpOffscreen);

            // first clear the buffer
            g.Clear(BackColor);

            // get the number of items to draw
            int drawCount;
            int i;                     // index for the list display loop

            if (showScrollbar)
            {
                // topIndex is recomputed on every paint, so a value set through TopIndex lasts
                // only until the next paint.
                topIndex = vScroll.Value;
            }
            else
            {
                topIndex = 0;
            }

            if (showScrollbar)
            {
                drawCount = DrawCount;
            }
            else
            {
                // Without a scrollbar every item is drawn from row 0. Rows past the client height
                // fall outside the bitmap.
                drawCount = rawItems.Count;
            }

            // make sure the scrollbar is accurately calculating the space that it takes up
            if (vScroll.Visible)
            {
                // repaintSingleItem uses this width for item bounds, so repaints from OnMouseDown
                // use the width from the last paint.
                scrollBarWindowWidth = Width - vScroll.Width;
            }
            else
            {
                scrollBarWindowWidth = Width;
            }

            for (i = topIndex; i < (drawCount + topIndex); i++)
            {
                repaintSingleItem(g, i);
            }

            // add the drop shadow
            drawDropShadow(g);
            // The finished frame, items and border included, is copied to the screen in one step.
            // Together with the empty OnPaintBackground, this avoids showing partly drawn rows.
            Brimeto.Notelib.NLGraphics.DrawImage(e.Graphics, bmpOffscreen, 0, 0);

            g.Dispose();
        }  // OnPaint

        /// <summary>
        /// Draw a black border around the list.
        /// </summary>
        /// <param name="g">allowing us to use the Graphics.DrawRectangle method</param>
        private void drawDropShadow(Graphics g)
        {
            Rectangle r = ClientRectangle;
            // DrawRectangle covers Width + 1 by Height + 1 pixels, so shrinking by one keeps the
            // right and bottom edges inside the bitmap.
            r.Width -= 1;
            r.Height -= 1;
            g.DrawRectangle(BaseUIControlFactory.Instance.UISettings.BlackPen, r);
        }

        private bool isItemEnabled(INLFormattableSmartString itemToCheck)
        {
            bool allEnabled = true;
            for (int i = 0; i < lstDisabled.Count; ++i)
            {
                if (itemToCheck.Equals(lstDisabled[i]))
                {
                    allEnabled = false;
                    break;
                }
            }

            return allEnabled;
        }

        /// <summary>
        /// Build the draw information for a single item and ask the
        /// derived control to draw it.
        /// </summary>
        /// <param name="g">Graphics object to draw the item to.</param>
        /// <param name="index">Index for the list display loop.</param>
        private void repaintSingleItem(Graphics g, int index)
        {
            // Skips -1, the value that means no item is selected.
            if (index < 0)
            {
                return;
            }

            DrawItemEventArgs item;

            // set the highlight color for the selected item
            DrawItemState state = DrawItemState.None;
            // Rows are placed relative to the top row. With index 7, topIndex 5 and itemHeight 20,
            // y is 40.
            Rectangle bounds = new Rectangle(0, (index - topIndex) * itemHeight, scrollBarWindowWidth, itemHeight);

            // disabled items are never drawn as selected
            bool itemCanBeHighlighted = isItemEnabled(Items[index]);

            if (itemCanBeHighlighted)
            {
                if (index == selectedIndex)
                {
                    state = (DrawItemState.Selected);
                }
                else
                {
                    state = DrawItemState.None;
                }
            }
            else
            {
                // Disabled wins over selection, so a selected disabled item draws as disabled.
                state = DrawItemState.Disabled;
            }

            // don't let OnDrawItem overwrite our window back buffer context
            item = new DrawItemEventArgs(g, Font, bounds, index, state, ForeColor, BackColor);

            // actually draw the item
            OnDrawItem(this, item);
        }    // repaintSingleItem

        protected int DrawCount
        {
            get
            {
                // DrawCount is the number of rows to draw from the top row, clipped at the last
                // item. With Maximum 11, Value 8 and LargeChange 5, 8 + 5 > 11, so it returns 11 -
                // 8 + 1 = 4 (items 8 to 11). With Value 6 it returns LargeChange, 5 (items 6 to
                // 10).
                if (vScroll.Value + vScroll.LargeChange > vScroll.Maximum)
                {
                    return vScroll.Maximum - vScroll.Value + 1;
                }

                return vScroll.LargeChange;
            }
        }

        /// <summary>
        /// OnVScrollValueChanged method
        /// </summary>
        /// <param name="sender">this parameter is ignored</param>
        /// <param name="e">is ignored, see MSDN for more information</param>
        void OnVScrollValueChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            if (!showScrollbar)
            {
                // Without a scrollbar the control is sized to show every item; with an empty list
                // the height becomes 0.
                Height = rawItems.Count * itemHeight;
            }
            else
            {
                // Rounds down to whole rows: 95 / 20 * 20 gives 80.
                Height = (Height / itemHeight * itemHeight);
            }
        }
        #endregion

        #region Private Data

        /// <summary>Data to be stored in each item in the control.</summary>
        List<INLFormattableSmartString> rawItems;

        /// <summary>List containing disabled items</summary>
        List<INLFormattableSmartString> lstDisabled;

        int itemHeight = 20;              // height to draw each item
        private int selectedIndex = -1;   // currently selected item

        /// <summary>Controls when the vertical scrollbar is shown</summary>
        private bool showScrollbar;

        // Color to use for highlights.
        private Color highlightColor;

        /// <summary>
        /// Set back to null after disposal so a second Dispose call does nothing.
        /// </summary>
        Bitmap bmpOffscreen = null; // initialize to null to prevent double destroy...
        private int topIndex;

        // internal vertical scrollbar
        private ScrollBar vScroll;

        // This is the width of the internal vertical scrollbar(the one that
        // scrolls displayed text )
        protected int SCROLL_WIDTH = 38;
        private int scrollBarWindowWidth; // width available for drawing the items

        #endregion
    }
}
