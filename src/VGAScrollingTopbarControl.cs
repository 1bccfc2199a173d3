using System;
using Brimeto.SCS900.Data.DataManagement;
using Brimeto.SCS900.Framework.Utilities;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Topbar whose items form an endless horizontal strip. Items are drawn from a pixel offset and
    /// wrap from the last item to the first, between an arrow zone at each edge.
    /// </summary>
    public class VGAScrollingTopbarControl : VGATopbarControl
    {
        #region Attributes
        /// <summary>
        /// The contained UserControl's background image reference
        /// </summary>
        protected NLSmartBitmap m_background;
        /// <summary>
        /// The contained UserControl's bar arrow image references
        /// </summary>
        protected NLSmartBitmap m_leftBarArrow;
        protected NLSmartBitmap m_rightBarArrow;
        /// <summary>
        /// The contained UserControl's divider image reference (bottom dotted line).
        /// </summary>
        protected NLSmartBitmap m_divider;
        /// <summary>
        /// Last mouse button event seen, used to decide if not to scroll if the user is
        /// holding the mouse button down.
        /// </summary>
        protected MouseEventArgs m_lastMouseEvent;
        /// <summary>
        /// A timer (used for scrolling and flashing tabs)
        /// </summary>
        protected Timer m_timer;
        protected bool m_isScrolling;
        protected SCS900MapUnmanaged.NativeBackgroundBitmap m_DoubleBufferImage;
        /// <summary>
        /// Scroll offset of the topbar items in pixels
        /// </summary>
        private int m_iBeginningItem;
        /// <summary>
        /// Last X position seen while dragging
        /// </summary>
        private int m_dragPoint = Int32.MinValue;
        /// <summary>
        /// X position where the mouse button was pressed
        /// </summary>
        private int m_pressPoint = Int32.MinValue;
        /// <summary>
        /// Direction of the last drag, kept for the scrolling after the button is released
        /// </summary>
        private bool m_scrollRight;
        /// <summary>
        /// Width in pixels of the arrow zone at each edge. Presses inside a zone act as scroll
        /// buttons, and alignment places the lowest visible item at this X.
        /// </summary>
        protected int m_scrollButtonWidth = 40;
        /// <summary>
        /// Items are only laid out while the user is not pressing the topbar
        /// </summary>
        private bool m_allowLayout = true;

        #endregion Attributes

        #region Methods

        public VGAScrollingTopbarControl()
        {
            this.m_background = new NLSmartBitmap(BaseUIControlFactory.Instance.UISettings.ToolBarBackgroundImage);
            this.m_leftBarArrow = BaseUIControlFactory.Instance.UISettings.TopbarLeftArrowImage;
            this.m_rightBarArrow = BaseUIControlFactory.Instance.UISettings.TopbarRightArrowImage;
            this.m_divider = BaseUIControlFactory.Instance.UISettings.TopbarDividerImage;
            this.Resize += new EventHandler(HandleResize);
            this.MouseMove += new MouseEventHandler(HandleMouseMoveEvent);
            this.MouseDown += new MouseEventHandler(HandleMouseDown);
            this.MouseUp += new MouseEventHandler(HandleMouseUp);
            m_timer = TimerManager.CreateTimer(TimerType.TestingTimer);
            m_timer.Tick += new EventHandler(HandleTimerTick);
            m_timer.Interval = 1; // ASAP
            // The timer stays off until a mouse release starts the alignment in HandleTimerTick.
            m_timer.Enabled = false;
        }

        #region TopBarControl Public Methods
        /// <summary>
        /// Get the index of the topbar item being drawn at its beginning
        /// (might have been scrolled partway off the left edge).
        /// </summary>
        /// <returns>The index</returns>
        public override int GetBeginningItem()
        {
            return m_iBeginningItem;
        }

        /// <summary>
        /// Set the index of the topbar item to be drawn at its beginning.
        /// (Used to scroll around in the topbar).
        /// </summary>
        /// <param name="iBeginningItem"></param>
        public override void SetBeginningItem(int iBeginningItem)
        {
            // Stored as given. Unlike ScrollItems, this does not wrap the value to the total item
            // width.
            m_iBeginningItem = iBeginningItem;
            this.Invalidate();
        }
        #endregion TopBarControl Public Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // m_background is created by this control. The arrow and divider bitmaps are taken
            // from UISettings and are not disposed here.
            if (m_DoubleBufferImage != null)
            {
                m_DoubleBufferImage.Dispose();
                m_DoubleBufferImage = null;
            }
            if (m_background != null)
            {
                m_background.Dispose();
                m_background = null;
            }
            if (m_timer != null)
            {
                // The timer is stopped and its handler removed before disposal, so no tick reaches
                // a control that is being disposed.
                m_timer.Enabled = false;
                m_timer.Tick -= new EventHandler(HandleTimerTick);
                m_timer.Dispose();
                m_timer = null;
            }
            base.Dispose(disposing);
        }

        public override void AddControl(IGCUIControl cntrl)
        {
            base.AddControl(cntrl);

            // Note: items being added must be VGA topbar items
            VGAScrollingTopbarItemControl control = (VGAScrollingTopbarItemControl)cntrl;

            // Text and image changes only invalidate; RemoveAllDataItems undoes both
            // subscriptions.
            control.DataItem.OnTextChange += new TextChangedDelegate(this.OnDataItemTextChanged);

            // Listen to changes in the image of the topbar item control
            control.DataItem.ImageChange += new EventHandler(HandleImageChange);
        }

        /// <summary>
        /// Make certain the background (including the background picture)
        /// are resized as needed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleResize(object sender, EventArgs e)
        {
            // m_background is null after Dispose, so a late resize does nothing.
            if (m_background == null)
            {
                return;
            }

            // The off-screen buffer must match the client size because OnPaint copies the full
            // client area from it.
            if (m_DoubleBufferImage != null)
            {
                m_DoubleBufferImage.Dispose();
            }
            m_DoubleBufferImage = new SCS900MapUnmanaged.NativeBackgroundBitmap();
            m_DoubleBufferImage.SetBackgroundColor((uint)NLWinAPI.ColorToRGB(Color.White));
            m_DoubleBufferImage.CreateBitmap(ClientSize.Width, ClientSize.Height);

            m_background.Dispose();
            // Rescaled from the source image every time, so repeated resizes never scale an
            // already resized copy.
            m_background = GUISettings.ResizeBitmap(BaseUIControlFactory.Instance.UISettings.ToolBarBackgroundImage, Width, Height, false);
        }

        /// <summary>
        /// Paint all the (visible) tab-stop controls.
        /// </summary>
        /// <param name="b"></param>
        private void PaintVisibleControls(Graphics b)
        {
            if (m_controls.Count <= 0)
            {
                return;
            }

            // Draw half way down of the control height
            int verticalCenter = Height / 2 - m_divider.Height / 2;

            // Trim the text fit reports of the previous paint
            RemoveTextFitReports();

            Font font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.topbarControl);

            int lowest;
            int highest;
            int pixelTotal;

            if (!GetVisibleControlsIndexRange(out lowest, out highest, out pixelTotal))
            {
                return;
            }

            // Items repeat cyclically: drawing continues past the last item with index 0 until the
            // right edge is reached. When all items together are narrower than the control, the
            // same item is drawn more than once.
            for (int i = lowest; (pixelTotal < Width) && (i < m_controls.Count); ++i)
            {
                // Cast topbar item
                VGAScrollingTopbarItemControl control =
                    (m_controls[i] as VGAScrollingTopbarItemControl);

                DrawControl(b, control, control.TextSize, pixelTotal, verticalCenter, font);

                pixelTotal += control.Width;

                if (i == m_controls.Count - 1)
                {
                    // Wrap around to the first item
                    i = -1;
                }
            }
        }

        /// <summary>
        /// Calculate the range of indices in the topbar controls of the
        /// items that are actually visible.
        /// </summary>
        /// <param name="lowest">Index of the lowest index visible control</param>
        /// <param name="highest">Index of the highest index visible control</param>
        /// <param name="pixelTotal">X position of the lowest visible control</param>
        /// <returns></returns>
        private bool GetVisibleControlsIndexRange(out int lowest, out int highest, out int pixelTotal)
        {
            highest = -1;
            lowest = -1;
            pixelTotal = 0;

            try
            {
                if (m_controls.Count == 0)
                {
                    return false;
                }

                Point location = m_controls[0].Location;
                // The offset is relative to the first item's laid-out X, so with an offset of 0
                // the first item starts at the left arrow zone.
                pixelTotal = location.X + m_iBeginningItem;

                // Step back while the first item starts right of the left edge
                lowest = 0;
                // After this loop pixelTotal is at or left of 0, so the item covering the left
                // edge is found even when the offset pushed items right. Example: first X 40,
                // offset 0, last item 70 wide: lowest becomes the last item, starting at -30.
                while (pixelTotal > 0)
                {
                    do
                    {
                        lowest = GetPreviousItem(lowest, true);
                    }
                    while (m_controls[lowest].Width == 0);

                    pixelTotal = pixelTotal - m_controls[lowest].Width;
                }

                // Step forward while the item lies completely off the left edge
                while (pixelTotal + m_controls[lowest].Width < 0)
                {
                    pixelTotal = pixelTotal + m_controls[lowest].Width;

                    do
                    {
                        lowest = GetNextItem(lowest, true);
                    }
                    while (m_controls[lowest].Width == 0);
                }

                // Locate the last control that fits in the control's width
                int pixelEnd = pixelTotal;
                highest = pixelEnd;

                // Runs at least once when Width is positive, since pixelTotal is at most 0 here.
                for (int i = lowest; (pixelEnd < Width) && (i < m_controls.Count); ++i)
                {
                    highest = i;
                    pixelEnd += m_controls[i].Width;

                    if (i == m_controls.Count - 1)
                    {
                        // Wrap around to the first item
                        i = -1;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while walking the items is reported as nothing visible; callers then
                // skip drawing or aligning.
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Draw a single control at the location given X,Y.
        /// </summary>
        /// <param name="b">Where to draw to</param>
        /// <param name="control">What to draw</param>
        /// <param name="size">Text dimensions</param>
        /// <param name="pixelTotal">X position of the control</param>
        /// <param name="verticalCenter">Y axis position of the divider</param>
        /// <param name="font">Text font</param>
        private void DrawControl(Graphics b, VGAScrollingTopbarItemControl control,
                                 Size size, int pixelTotal, int verticalCenter, Font font)
        {
            // Is this next text control visible?
            if (pixelTotal + control.Width < 0)
            {
                return; // Not visible
            }

            // Nothing to draw?
            if ((control.Image == null) && control.Text.IsEmpty())
            {
                return;
            }

            #region Text and Image positions
            int width = control.Width;
            int imageOffset = 0;

            NLSmartBitmap bmp = control.Image;
            if (bmp != null)
            {
                Point loc = control.Location;
                // The image sits just right of the divider at the item's left edge.
                bmp.DrawTransparentInFixedRatio(b,
                                                pixelTotal + m_divider.Width,
                                                loc.Y + YMargin,
                                                control.Image.Width,
                                                control.Image.Height,
                                                Color.White,
                                                false);
                // Needed for center
                width -= control.Image.Width;
                imageOffset = control.Image.Width; // Offset for text
            }

            // Text is centred in the width left over after the image, then shifted past the image.
            // Example: item 120 wide, image 30, text 50: x = 90/2 - 25 + 30 = 50 past the item
            // start.
            int x = width / 2 - size.Width / 2 + pixelTotal + imageOffset;
            int y = control.Height / 2 - size.Height / 2 + control.Location.Y;
            Rectangle textRect = new Rectangle(x, y, size.Width, size.Height);
            bool showFlashed = control.ShowBackgroundAsFlashed;
            #endregion

            #region Draw background first, if any
            // A flashed item gets a black background regardless of BackColor.
            if (showFlashed)
            {
                using (SolidBrush bgBrush = new SolidBrush(Color.Black))
                {
                    b.FillRectangle(bgBrush, textRect);
                }
            }
            else if (control.BackColor != Color.Transparent)
            {
                // Show background?
                using (SolidBrush bgBrush = new SolidBrush(control.BackColor))
                {
                    b.FillRectangle(bgBrush, textRect);
                }
            }
            #endregion

            #region Inner shade, if any
            // if the control is clickable, draw dark grey border around the control
            if (control.IsClickable)
            {
                // The clickable box extends 2 pixels beyond the text on each side. It is filled
                // after the background above, so for clickable items it covers that background
                // entirely.
                int borderX = x - 2; 
                int borderY = y - 2; 
                int borderWidth = size.Width + 4; 
                int borderHeight = size.Height + 4;
							
				Pen p = new Pen(System.Drawing.Color.FromArgb(147,145,146));
                // Solid rectangle at gold?
                if (control.IsFlashed)
                {
                    // Gold marks the item tapped in HandleMouseUp until HandleTimerTick clears
                    // IsFlashed.
                    SolidBrush s = new SolidBrush(System.Drawing.Color.Gold);
                    b.DrawRectangle(p, borderX, borderY, borderWidth, borderHeight);
                    Rectangle rect = new Rectangle(borderX + 1, borderY + 1, borderWidth - 2, borderHeight - 2);
                    b.FillRectangle(s, rect);
                }
                else
                {
                    SolidBrush s = new SolidBrush(GUISettings.ButtonBackgroundColor);
                    b.DrawRectangle(p, borderX, borderY, borderWidth, borderHeight);
                    Rectangle rect = new Rectangle(borderX + 1, borderY + 1, borderWidth - 2, borderHeight - 2);
                    b.FillRectangle(s, rect);
                }
			}
            #endregion

            #region Choose foreground text color
            Brush foregroundBrush = null;
			
			// Priority order: red, then yellow, then white over a filled background or clickable
			// box, else black.
			if (BaseUIControlFactory.Instance.BlinkGpsOutOfToleranceOn &&
				BaseUIControlFactory.Instance.BlinkGpsOutOfToleranceNow)
			{
				// Flash _entire_ topbar turning red when "out of tolerance"
				foregroundBrush = BaseUIControlFactory.Instance.UISettings.RedBrush;
			}
			else if (BaseUIControlFactory.Instance.BlinkActivePlusFreezingModeOn &&
					 BaseUIControlFactory.Instance.BlinkActivePlusFreezingModeNow)
			{
                // The topbar text turns yellow during freezing
				foregroundBrush = BaseUIControlFactory.Instance.UISettings.YellowBrush;
			}
			else if ((control.BackColor != Color.Transparent) || control.IsClickable || showFlashed)
			{
                foregroundBrush = BaseUIControlFactory.Instance.UISettings.WhiteBrush;
			}
            else
            {
                foregroundBrush = BaseUIControlFactory.Instance.UISettings.BlackBrush;
            }
			#endregion

			// And finally, the text itself
            b.DrawString(control.Text.ToString(), font, foregroundBrush, (RectangleF)textRect);

            // Put divider bitmap on top, where the control bars meet
            NLGraphics.DrawImage(b, m_divider, pixelTotal + control.Width - m_divider.Width / 2, verticalCenter);

            // Reported after drawing, so only items actually drawn produce text-fit reports.
            ReportTextFitFlagged(control.Text, textRect, true);
        }

        /// <summary>
        /// Left empty because OnPaint copies the whole client area from the buffer, so an erase
        /// here would only be painted over.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected void UpdateBackgroundImage()
        {
        }

        /// <summary>
        /// Handle painting the control by painting the background image first,
        /// the topbar tab stop controls second.
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;

            // Layout runs first so the visible range below is computed from current item bounds.
            LayoutItems(g);

            // A paint may arrive before any Resize has created the buffer.
            if (m_DoubleBufferImage == null)
            {
                m_DoubleBufferImage = new SCS900MapUnmanaged.NativeBackgroundBitmap();
                m_DoubleBufferImage.SetBackgroundColor((uint)NLWinAPI.ColorToRGB(Color.White));
                m_DoubleBufferImage.CreateBitmap(ClientSize.Width, ClientSize.Height);
            }

            Graphics imageGraphics = Graphics.FromHdc(m_DoubleBufferImage.GetHDC());

            try
            {
                PaintEventArgs e = new PaintEventArgs(imageGraphics, pe.ClipRectangle);

                int barMarginX = 0;
                int barMarginY = 2;

                // Drawing order matters: background, then items, then arrows, so items scrolled
                // into the arrow zones are covered by the arrows.
                NLGraphics.DrawImage(e.Graphics, m_background, 0, 0);

                // Paint the visible tabstop controls, if any
                PaintVisibleControls(imageGraphics);

                m_leftBarArrow.DrawTransparentInFixedRatio(e.Graphics,
                                                           barMarginX,
                                                           barMarginY,
                                                           m_leftBarArrow.Width,
                                                           m_leftBarArrow.Height,
                                                           Color.White,
                                                           false);

                m_rightBarArrow.DrawTransparentInFixedRatio(e.Graphics,
                                                            Width - m_rightBarArrow.Width
                                                            - barMarginX,
                                                            barMarginY,
                                                            m_rightBarArrow.Width,
                                                            m_rightBarArrow.Height,
                                                            Color.White,
                                                            false);
            }
            finally
            {
                if (imageGraphics != null)
                {
                    imageGraphics.Dispose();
                }
            }
            // This hdc must be released with ReleaseHdc, and pe.Graphics cannot be drawn on while
            // it is held.
            IntPtr pHDC = pe.Graphics.GetHdc();
            SCS900MapUnmanaged.NativeDeviceContext pHDCDeviceContext = new SCS900MapUnmanaged.NativeDeviceContext();
            try
            {
                const uint sourceCopy = 0x00CC0020;

                pHDCDeviceContext.Attach(pHDC);

                pHDCDeviceContext.BitBlt(0, 0, ClientSize.Width, ClientSize.Height, m_DoubleBufferImage.GetHDC(),
                                         0, 0, sourceCopy);

                pHDCDeviceContext.Detach();
            }
            finally
            {
                if (pHDCDeviceContext != null)
                {
                    pHDCDeviceContext.Dispose();
                }
            }
            pe.Graphics.ReleaseHdc(pHDC);
        }

        /// <summary>
        /// Place the topbar items next to each other after the left scroll button,
        /// spreading any spare room evenly over them.
        /// </summary>
        /// <param name="g"></param>
        private void LayoutItems(Graphics g)
        {
            // No layout runs while the alignment timer is on or a press is in progress, so item
            // widths stay fixed under a drag or a pending alignment.
            if (m_timer.Enabled || !m_allowLayout)
            {
                return;
            }

            SuspendLayout();
            try
            {
                int position = m_scrollButtonWidth;

                BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.topbarControl);

                List<Rectangle> bounds = new List<Rectangle>();

                foreach (VGAScrollingTopbarItemControl control in m_controls)
                {
                    int width = 0;
                    if (!control.Text.IsEmpty())
                    {
                        // Text gets 25 pixels of padding. An item with neither text nor image gets
                        // width 0, which the item walkers skip.
                        width = control.TextSize.Width + 25;
                    }
                    if (control.Image != null)
                    {
                        width += control.Image.Width;
                    }
                    bounds.Add(new Rectangle(position, 0, width, Height));
                    position += width;
                }

                // position already includes the left arrow zone, so spare is what remains before
                // the right one.
                double spare = Width - m_scrollButtonWidth - position;
                if (spare > 1d)
                {
                    // Example: Width 480, items 100 and 120 wide: position 260, spare 180, 90
                    // each. The items become 40..230 and 230..440, the last one filling up to the
                    // right zone.
                    spare /= m_controls.Count;

                    int index = 0;
                    foreach (IGCUIControl control in m_controls)
                    {
                        Rectangle rect = bounds[index];
                        // (int)spare truncates; the last item absorbs the rounding remainder.
                        rect.X = rect.X + (int)spare * index;

                        if (control == m_controls[m_controls.Count - 1])
                        {
                            // The last item fills up to the right scroll button
                            rect.Width = Width - (rect.X + m_scrollButtonWidth);
                        }
                        else
                        {
                            rect.Width += (int)spare;
                        }

                        bounds[index] = rect;
                        index++;
                    }
                }

                int i = 0;
                foreach (IGCUIControl control in m_controls)
                {
                    Rectangle rect = bounds[i];
                    // Bounds are only set when they change, so unchanged items do no resize or
                    // layout work.
                    if (!rect.Equals(control.Bounds))
                    {
                        control.Bounds = rect;
                    }
                    i++;
                }
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Called by the master timer.  Slides scrolled topbar items into their
        /// aligned on-screen position and handles a flashed (pressed) item once done.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleTimerTick(object sender, EventArgs e)
        {
            int iLowest;
            int iHighest;
            int iPixelTotal;
            if (!GetVisibleControlsIndexRange(out iLowest, out iHighest, out iPixelTotal))
            {
                return;
            }

            // Each tick moves 6 pixels in the drag direction until the start or end of the lowest
            // visible item comes within 15 pixels of the left arrow zone. It then jumps the exact
            // remaining distance and stops.
            int scrollStep = 6;
            int snapDistance = 15;

            // Keep scrolling in the direction the user dragged
            int nScrollRate = m_scrollRight ? scrollStep : -scrollStep;
            bool bAligned = false;

            // Distance to align the lowest visible item with the left scroll button
            int distance = m_scrollButtonWidth - iPixelTotal;
            // Example: lowest item at X 30 gives a distance of 10, so this tick scrolls 10 and the
            // item lands at 40. A single item aligns at once.
            if ((Math.Abs(distance) <= snapDistance) || (m_controls.Count < 2))
            {
                nScrollRate = distance;
                bAligned = true;
            }
            else
            {
                // Or align the item following it
                distance = m_scrollButtonWidth - (iPixelTotal + m_controls[iLowest].Width);
                if (Math.Abs(distance) <= snapDistance)
                {
                    nScrollRate = distance;
                    bAligned = true;
                }
            }

            ScrollItems(nScrollRate);

            if (!bAligned)
            {
                return;
            }

            // Stop timer, clear the item's flash if flashed, force repaint
            VGAScrollingTopbarItemControl popup = null;
            // Only the first flashed, clickable item is handled.
            foreach (VGAScrollingTopbarItemControl control in m_controls)
            {
                if (control.IsFlashed && control.IsClickable)
                {
                    popup = control;
                    break;
                }
            }

            // The timer is stopped before the delay and the click, so a click handler that pumps
            // messages gets no further ticks.
            m_timer.Enabled = false;
            Refresh();

            // The 200 ms sleep below runs on the UI thread and blocks input while the gold flash
            // shows.
            if (popup == null)
            {
                return;
            }

            // Let the flash be seen
            System.Threading.Thread.Sleep(200);
            // Clear for next time
            popup.IsFlashed = false;
            // Redraw with refresh before signalling the control was pressed
            Refresh();
            popup.InvokeDataItemClick(BaseUIControlFactory.Instance.GetMainForm());
        }

        public override void AddDataItemTextChangeListener(IDataItemTextChangeListener listener)
        {
            VGAScrollingTopbarItemControl tc = null;
            foreach (VGAScrollingTopbarItemControl control in m_controls)
            {
                tc = control;
                // topbar indicator controls have null data items

                if (tc != null)
                {
                    // Each call adds the listener once per item. RemoveDataItemTextChangeListener
                    // removes one subscription per item per call.
                    tc.DataItem.OnTextChange += new TextChangedDelegate(listener.OnDataItemTextChanged);
                }
            }
        }

        public override void RemoveDataItemTextChangeListener(IDataItemTextChangeListener listener)
        {
            VGAScrollingTopbarItemControl tc = null;
            foreach (VGAScrollingTopbarItemControl control in m_controls)
            {
                tc = control;
                if (tc != null)
                {
                    tc.DataItem.OnTextChange -= new TextChangedDelegate(listener.OnDataItemTextChanged);
                }              
            }
        }

        /// <summary>
        /// Stop listening to the text and image changes of all topbar items.
        /// </summary>
        public override void RemoveAllDataItems()
        {
            // Only the subscriptions are removed; the item controls stay in m_controls.
            VGAScrollingTopbarItemControl tc = null;
            foreach (VGAScrollingTopbarItemControl control in m_controls)
            {
                tc = control;
                if (tc != null)
                {
                    tc.DataItem.OnTextChange -= new TextChangedDelegate(OnDataItemTextChanged);

                    tc.DataItem.ImageChange -= new EventHandler(HandleImageChange);
                }
            }
        }

        public override void OnDataItemTextChanged(object sender, TextChangeEventAgrs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Invalidate the items image
        /// </summary>
        /// <param name="sender">Data item involved</param>
        /// <param name="e">Nothing special</param>
        private void HandleImageChange(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Get the lowest index of the first visible control.
        /// </summary>
        /// <returns>The lowest index of a visible topbar control.</returns>
        private int GetLowestVisibleControlIndex()
        {
            int iLowest;
            int iHighest;
            int iPixelTotal;

            GetVisibleControlsIndexRange(out iLowest, out iHighest, out iPixelTotal);

            return iLowest;
        }

        /// <summary>
        /// Get the highest index of the visible controls.
        /// </summary>
        /// <returns>The highest index of topbar control</returns>
        private int GetHighestVisibleControlIndex()
        {
            int iLowest;
            int iHighest;
            int iPixelTotal;

            GetVisibleControlsIndexRange(out iLowest, out iHighest, out iPixelTotal);

            return iHighest;
        }

        /// <summary>
        /// Get the index of the item following the given one, wrapping around at the end.
        /// </summary>
        /// <param name="index">The index to start from</param>
        /// <param name="skipEmpty">Skip items having a zero width</param>
        /// <returns>The index of the next item, -1 if there are no items</returns>
        private int GetNextItem(int index, bool skipEmpty)
        {
            if (m_controls.Count == 0)
            {
                return -1;
            }

            // Wraps from the last index to 0.
            int next = (index < m_controls.Count - 1) ? index + 1 : 0;

            if (skipEmpty && (m_controls[next].Width == 0))
            {
                // With skipEmpty set, at least one item must have a non-zero width; otherwise this
                // recursion does not end.
                return GetNextItem(next, skipEmpty);
            }

            return next;
        }

        /// <summary>
        /// Get the index of the item preceding the given one, wrapping around at the beginning.
        /// </summary>
        /// <param name="index">The index to start from</param>
        /// <param name="skipEmpty">Skip items having a zero width</param>
        /// <returns>The index of the previous item, -1 if there are no items</returns>
        private int GetPreviousItem(int index, bool skipEmpty)
        {
            if (m_controls.Count == 0)
            {
                return -1;
            }

            int previous = (index > 0) ? index - 1 : m_controls.Count - 1;

            if (skipEmpty && (m_controls[previous].Width == 0))
            {
                // Same rule as GetNextItem: at least one item must have a non-zero width.
                return GetPreviousItem(previous, skipEmpty);
            }

            return previous;
        }

        private void HandleMouseDown(object sender, MouseEventArgs e)
        {
            if (m_controls.Count == 0)
            {
                return; // nothing to do
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // Reference comparison: the same event args object delivered again is ignored.
            if (e == m_lastMouseEvent)
            {
                return; // In case the user is holding down button
            }

            // Cleared first, so a press in an arrow zone leaves both points at Int32.MinValue,
            // which HandleMouseUp treats as a scroll button press.
            m_dragPoint = Int32.MinValue;
            m_pressPoint = Int32.MinValue;

            // Presses on the scroll buttons are handled when released
            if (e.X < m_scrollButtonWidth)
            {
                return;
            }

            if (e.X > Width - m_scrollButtonWidth)
            {
                return;
            }

            // Stop any scrolling in progress
            m_timer.Enabled = false;

            // Update device info for next time
            m_lastMouseEvent = e;

            // For a press in the item area, the alignment was stopped above so the drag takes
            // over, and layout stays frozen until release.
            m_dragPoint = e.X;
            m_pressPoint = m_dragPoint;
            m_allowLayout = false;
        }

        /// <summary>
        /// Handles the scroll buttons and starts the master timer, which
        /// aligns the topbar items and handles a flashed topbar item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleMouseUp(object sender, MouseEventArgs e)
        {
            if (m_controls.Count == 0)
            {
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if (e == m_lastMouseEvent)
            {
                return; // In case the user is holding down button
            }

            // A press in the item area, dragged or not, ends with the timer aligning the items.
            if (m_pressPoint != Int32.MinValue)
            {
                m_timer.Enabled = true;
            }
            else
            {
                // In the arrow zones, the left one scrolls right by the width of the lowest
                // visible item and the right one scrolls left by one item width. The timer then
                // aligns.
                if (e.X < m_scrollButtonWidth)
                {
                    // Left scroll button: bring the preceding item in
                    ScrollItems(m_controls[GetLowestVisibleControlIndex()].Width);
                    m_timer.Enabled = true;
                }

                if (e.X > Width - m_scrollButtonWidth)
                {
                    // Right scroll button: move the items on by one
                    int index = GetLowestVisibleControlIndex();
                    if (index < m_scrollButtonWidth)
                    {
                        index = GetNextItem(index, true);
                    }

                    ScrollItems(m_controls[index].Width * -1);
                    m_timer.Enabled = true;
                }
            }

            // A press without dragging: flash the item that was clicked
            if (m_pressPoint == m_dragPoint)  
            {
                // MouseMove only advances m_dragPoint after a move of more than 4 pixels, so equal
                // points mean a tap. After an arrow press both are Int32.MinValue, which no item
                // span contains, so nothing flashes.
                int lowestVis;
                int highestVis;
                int pixelTotal;
                
                if (!(GetVisibleControlsIndexRange(out lowestVis, out highestVis, out pixelTotal)))
                {
                    return; // Nothing drawn, no index to get...
                }

                for (int i = lowestVis; (pixelTotal < Width) && (i < m_controls.Count); ++i)
                {
                    // Cast to the interesting (VGA) object
                    VGAScrollingTopbarItemControl control =
                        (m_controls[i] as VGAScrollingTopbarItemControl);

                    // The press must lie strictly inside an item; a press exactly on a boundary
                    // flashes nothing.
                    if ((pixelTotal < m_pressPoint) && (pixelTotal + control.Width > m_pressPoint))
                    {
                        control.IsFlashed = true;
                        break;
                    }

                    pixelTotal += control.Width;
                    if (i == m_controls.Count - 1)
                    {
                        // Wrap around to the first item
                        i = -1; 
                    }
                }
            }

            // Update device info for next time
            m_lastMouseEvent = e;

            // A rightward drag keeps scrolling right; a tap scrolls left until aligned.
            m_scrollRight = m_pressPoint < m_dragPoint;
            m_timer.Enabled = true;
            m_allowLayout = true;
            // Both points are reset, so a later release without a new item-area press is treated
            // as an arrow press.
            m_dragPoint = Int32.MinValue;
            m_pressPoint = Int32.MinValue;
        }

        /// <summary>
        /// Handle mouse moves (in the client area) to allow for scrolling of topbar tabspots.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>        
        private void HandleMouseMoveEvent(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return; // Ignore mouse drag if button not pressed
            }

            if (e == m_lastMouseEvent)
            {
                return; // In case the user is holding down button
            }

            if (m_pressPoint == Int32.MinValue)
            {
                return; // MouseDown has not been handled
            }

            // Moves are ignored while the alignment animation runs.
            if (m_timer.Enabled)
            {
                return;
            }

            // Update device info for next time
            m_lastMouseEvent = e;

            // Moves of 4 pixels or less are not applied and m_dragPoint stays put, so small moves
            // add up. Example: two 3-pixel moves scroll 6 pixels at the second.
            if (Math.Abs(e.X - m_dragPoint) > 4)
            {
                ScrollItems(e.X - m_dragPoint);
                m_dragPoint = e.X;
            }
        }

        /// <summary>
        /// Move active topbar controls by the amount defined in the parameter adding
        /// to the total topbar beginning item offset in pixels.
        /// </summary>
        /// <param name="move">Positive or negative count of pixels to scroll.</param>
        private void ScrollItems(int move)
        {
            if (move == 0)
            {
                return;
            }

            m_iBeginningItem = m_iBeginningItem + move;

            // Update total width of controls
            int total = 0;
            foreach (IGCUIControl control in m_controls)
            {
                total += control.Width;
            }
            // Keeps the offset within the total item width. The C# remainder keeps the dividend's
            // sign, so with a total of 300, 350 becomes 50 and -350 becomes -50. The total must be
            // non-zero, or this throws DivideByZeroException.
            m_iBeginningItem = m_iBeginningItem % total;

            Invalidate();
        }
        #endregion Methods
    }
}
