using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Testing.API;
using Brimeto.SCS900.Framework.Map;
using Brimeto.SCS900.Framework.Converter;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// The window a map is rendered in. The map (<see cref="IGCMap"/>, the host's renderer) draws
    /// into it; the frame paints the background and the border bands (the edges covered by bars and
    /// buttons), the view and catch-point texts, and turns the user's taps and drags into map actions:
    /// a drag pans the map, a drag in zoom-window mode zooms to the dragged rectangle, a tap goes to
    /// the input handlers of the drawing operations.
    /// </summary>
    public class VGAMapFrame : VGAUIBaseControl, IGCUIControl, IGCMapFrame, ITestMap
    {
        #region Constants

        /// <summary>A press that moves less than this (pixels) is a tap, not a drag.</summary>
        private const int c_DragThreshold = 5;

        #endregion

        #region Variables

        /// <summary>
        /// Pending means pressed but not yet moved past c_DragThreshold, and it becomes either a
        /// tap or a pan.
        /// </summary>
        private enum Gesture
        {
            None,
            Pending,
            Panning,
            ZoomRect,
        }

        private IGCMap m_map = null;

        private Converters m_converter = null;

        private bool m_bHasBorder = true;

        private bool m_bActive = false;

        private bool m_bIsZoomRect = false;

        private int m_iTopEdge = 0;

        private int m_iBottomEdge = 0;

        private int m_iLeftEdge = 0;

        private int m_iRightEdge = 0;

        private NLSmartString m_viewText = NLSmartString.Empty;

        private NLSmartString m_catchPointText = NLSmartString.Empty;

        private readonly List<IGCMapGraphicDrawOperations> m_drawingOperations = new List<IGCMapGraphicDrawOperations>();

        private Gesture m_gesture = Gesture.None;

        private Point m_ptDown;

        /// <summary>
        /// The last point already applied to the pan. Each move pans only by the distance from
        /// here.
        /// </summary>
        private Point m_ptLast;

        /// <summary>
        /// This is empty when no zoom outline is on screen.
        /// </summary>
        private Rectangle m_rectZoom = Rectangle.Empty;

        private MousePositionUpdateEventHandler m_mousePositionUpdateEventHandler = null;

        private UserInputProcessEventHandler m_userInputProcessEventHandler = null;

        #endregion

        #region Constructor

        public VGAMapFrame()
        {
            // Painting only in WM_PAINT and double buffering keep the background and map from
            // flickering during pans.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.Name = "MapFrame";
            this.TabStop = false;
            this.BackColor = GUISettings.ControlBackgroundColor;
        }

        protected override string GetDefaultAutomationName()
        {
            return "MapFrame";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The drawing operations are detached from the map, since the map may outlive the
                // frame.
                CancelAnimation();
                if (m_map != null)
                {
                    foreach (IGCMapGraphicDrawOperations drawOperations in m_drawingOperations)
                    {
                        m_map.RemoveDrawingOperations(drawOperations);
                    }
                }
                m_drawingOperations.Clear();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Properties

        /// <summary>
        /// True when the frame paints the border bands (its edges) around the map.
        /// </summary>
        public bool HasBorder
        {
            get { return m_bHasBorder; }
            set
            {
                // An unchanged value returns early to avoid a needless repaint.
                if (m_bHasBorder == value)
                {
                    return;
                }
                m_bHasBorder = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The map shown in this frame. The drawing operations added to the frame move with it.
        /// </summary>
        public IGCMap Map
        {
            get { return m_map; }
            set
            {
                if (m_map == value)
                {
                    return;
                }
                // Any gesture belongs to the old map and is ended before the drawing operations
                // are moved from the old map to the new one.
                CancelAnimation();
                if (m_map != null)
                {
                    foreach (IGCMapGraphicDrawOperations drawOperations in m_drawingOperations)
                    {
                        m_map.RemoveDrawingOperations(drawOperations);
                    }
                }
                m_map = value;
                if (m_map != null)
                {
                    foreach (IGCMapGraphicDrawOperations drawOperations in m_drawingOperations)
                    {
                        m_map.AddDrawingOperations(drawOperations);
                    }
                    // The new map is made active when the frame already is, as Activate will not
                    // be called again for it.
                    if (m_bActive)
                    {
                        m_map.Active = true;
                    }
                }
            }
        }

        /// <summary>
        /// The converter of the values the frame reports (set by the map panel).
        /// </summary>
        public Converters Converter
        {
            get { return m_converter; }
        }

        public void SetConverter(Converters converter)
        {
            m_converter = converter;
        }

        /// <summary>
        /// Zoom-window mode: a drag zooms the map to the dragged rectangle instead of panning it.
        /// </summary>
        public bool IsZoomRect
        {
            get { return m_bIsZoomRect; }
            set
            {
                if (m_bIsZoomRect == value)
                {
                    return;
                }
                CancelAnimation();
                m_bIsZoomRect = value;
            }
        }

        /// <summary>
        /// Called when the user asks for the map settings (the settings map button).
        /// </summary>
        public Action mapSettingHandler { get; set; }

        /// <summary>
        /// True while the frame takes the user's input (between <see cref="Activate"/> and <see cref="Deactivate"/>).
        /// </summary>
        public bool IsActive
        {
            get { return m_bActive; }
        }

        /// <summary>
        /// The name of the view shown (top left of the map area).
        /// </summary>
        public NLSmartString ViewText
        {
            get { return m_viewText; }
            set
            {
                // Null is stored as Empty, so painting never meets null.
                m_viewText = value ?? NLSmartString.Empty;
                Invalidate();
            }
        }

        /// <summary>
        /// The catch-point text (bottom left of the map area).
        /// </summary>
        public NLSmartString CatchPointText
        {
            get { return m_catchPointText; }
            set
            {
                m_catchPointText = value ?? NLSmartString.Empty;
                Invalidate();
            }
        }

        #endregion

        #region Edges

        public void SetTopEdge(int edge)
        {
            // Negative edges are clamped to 0.
            m_iTopEdge = Math.Max(0, edge);
            Invalidate();
        }

        public void SetBottomEdge(int edge)
        {
            m_iBottomEdge = Math.Max(0, edge);
            Invalidate();
        }

        public void SetLeftEdge(int edge)
        {
            m_iLeftEdge = Math.Max(0, edge);
            Invalidate();
        }

        public void SetRightEdge(int edge)
        {
            m_iRightEdge = Math.Max(0, edge);
            Invalidate();
        }

        /// <summary>
        /// Height of the band at the top covered by bars.
        /// </summary>
        public int GetTopEdge
        {
            get { return m_iTopEdge; }
        }

        /// <summary>
        /// Width of the band at the right covered by the map buttons.
        /// </summary>
        public int GetRightEdge
        {
            get { return m_iRightEdge; }
        }

        /// <summary>
        /// The part of the frame the map is seen in: the client area without the edges.
        /// </summary>
        public Rectangle MapArea
        {
            get
            {
                Rectangle rect = ClientRectangle;
                // The Max calls keep right at or beyond left and bottom at or beyond top. Edges
                // wider than the client give an empty area, not a negative size. For example, a
                // width of 100 with left and right edges of 60 gives a width of 0.
                return Rectangle.FromLTRB(rect.Left + m_iLeftEdge, rect.Top + m_iTopEdge,
                    Math.Max(rect.Left + m_iLeftEdge, rect.Right - m_iRightEdge),
                    Math.Max(rect.Top + m_iTopEdge, rect.Bottom - m_iBottomEdge));
            }
        }

        #endregion

        #region Activation

        public void Activate()
        {
            m_bActive = true;
            if (m_map != null)
            {
                m_map.Active = true;
            }
        }

        public void Deactivate()
        {
            CancelAnimation();
            m_bActive = false;
            if (m_map != null)
            {
                m_map.Active = false;
            }
        }

        /// <summary>
        /// Ends the pan or zoom-window gesture in progress, leaving the map where it is.
        /// </summary>
        public void CancelAnimation()
        {
            // The frame is repainted only when a zoom outline was on screen.
            m_gesture = Gesture.None;
            if (!m_rectZoom.IsEmpty)
            {
                m_rectZoom = Rectangle.Empty;
                Invalidate();
            }
            if (Capture)
            {
                Capture = false;
            }
        }

        #endregion

        #region Drawing operations

        public void AddDrawingOperations(IGCMapGraphicDrawOperations drawOperations)
        {
            // Null and duplicate operations are ignored, so each is added to the map at most once.
            if (drawOperations == null || m_drawingOperations.Contains(drawOperations))
            {
                return;
            }
            m_drawingOperations.Add(drawOperations);
            // A stakeout guide gets a reference back to the frame that shows it.
            if (drawOperations is StakeoutGuideDrawer guide)
            {
                guide.CurrentMapFrame = this;
            }
            if (m_map != null)
            {
                m_map.AddDrawingOperations(drawOperations);
            }
        }

        public void RemoveDrawingOperations(IGCMapGraphicDrawOperations drawOperations)
        {
            // An operation this frame never added is not passed to the map.
            if (!m_drawingOperations.Remove(drawOperations))
            {
                return;
            }
            if (m_map != null)
            {
                m_map.RemoveDrawingOperations(drawOperations);
            }
        }

        #endregion

        #region Coordinates

        /// <summary>
        /// Converts a distance in display pixels to the same distance in the view (such as meters).
        /// </summary>
        public double DeviceDistanceToView(int pixels)
        {
            // Without a map there is no transformer, so the distance is reported as 0.
            if (m_map == null)
            {
                return 0;
            }
            IGCMapTransformer transformer = m_map.GetTransformer();
            NLLocation start, end;
            transformer.ViewableDeviceToView(new Point(0, 0), out start);
            transformer.ViewableDeviceToView(new Point(pixels, 0), out end);
            return start.Inverse(end);
        }

        private NLLocation DeviceToWorld(Point point)
        {
            IGCMapTransformer transformer = m_map.GetTransformer();
            NLLocation view, world;
            transformer.ViewableDeviceToView(point, out view);
            transformer.ViewToWorld(view, out world);
            return world;
        }

        private Point WorldToDevice(NLLocation world)
        {
            IGCMapTransformer transformer = m_map.GetTransformer();
            NLLocation view;
            Point point;
            transformer.WorldToView(world, out view);
            transformer.ViewToViewableDevice(view, out point);
            return point;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised with the world position under the stylus while it is on the map.
        /// </summary>
        public event MousePositionUpdateEventHandler mousePositionUpdateHandler
        {
            // Synchronized makes add and remove lock on the frame instance.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_mousePositionUpdateEventHandler += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_mousePositionUpdateEventHandler -= value; }
        }

        /// <summary>
        /// Raised before the frame acts on a tap, so that pending input elsewhere is processed first.
        /// </summary>
        public event UserInputProcessEventHandler UserInputProcessHandler
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_userInputProcessEventHandler += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_userInputProcessEventHandler -= value; }
        }

        private void RaiseMousePositionUpdate(Point point)
        {
            // DeviceToWorld needs the map's transformer, so nothing is raised without a map.
            if (m_mousePositionUpdateEventHandler == null || m_map == null)
            {
                return;
            }
            m_mousePositionUpdateEventHandler(this, new MousePositionUpdateEventArgs(DeviceToWorld(point)));
        }

        /// <returns>false when the input elsewhere could not be processed and the tap must be dropped</returns>
        private bool RaiseUserInputProcess()
        {
            if (m_userInputProcessEventHandler == null)
            {
                return true;
            }
            UserInputProcessEventArgs args = new UserInputProcessEventArgs();
            m_userInputProcessEventHandler(this, args);
            // The tap is dropped only when a handler asked for processing and it failed. No
            // handlers, or no processing required, lets it through.
            return !args.ProcessRequired || args.ProcessSucceeded;
        }

        #endregion

        #region Mouse

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only a left press on an active frame with a map starts a gesture.
            if (!m_bActive || m_map == null || e.Button != MouseButtons.Left)
            {
                return;
            }
            // With the gesture at None and capture not taken, the moves and release that follow
            // are ignored.
            if (!RaiseUserInputProcess())
            {
                m_gesture = Gesture.None;
                return;
            }
            m_ptDown = e.Location;
            m_ptLast = e.Location;
            m_gesture = m_bIsZoomRect ? Gesture.ZoomRect : Gesture.Pending;
            Capture = true;
            RaiseMousePositionUpdate(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_gesture == Gesture.None || m_map == null)
            {
                return;
            }
            RaiseMousePositionUpdate(e.Location);
            switch (m_gesture)
            {
                case Gesture.ZoomRect:
                    Rectangle oldRect = m_rectZoom;
                    m_rectZoom = RectangleFromPoints(m_ptDown, e.Location);
                    // The old and new outlines are repainted together and inflated by 2. This
                    // covers the right and bottom edges that DrawRectangle draws one pixel outside
                    // the rectangle, so the previous outline is fully erased.
                    Invalidate(Rectangle.Inflate(Rectangle.Union(oldRect, m_rectZoom), 2, 2));
                    break;
                case Gesture.Pending:
                    // The press stays a tap until it moves by c_DragThreshold or more on either
                    // axis. With the default of 5, a move of (4, 4) is still a tap and a move of
                    // (5, 0) starts a pan.
                    if (Math.Abs(e.X - m_ptDown.X) < c_DragThreshold && Math.Abs(e.Y - m_ptDown.Y) < c_DragThreshold)
                    {
                        break;
                    }
                    m_gesture = Gesture.Panning;
                    // This is called once, when the pan starts, and not again for later moves.
                    m_map.StartManualZoom();
                    // m_ptLast still holds the press point here, so the first pan step includes
                    // the pixels moved before the threshold was passed.
                    PanBy(m_ptLast, e.Location);
                    m_ptLast = e.Location;
                    break;
                case Gesture.Panning:
                    PanBy(m_ptLast, e.Location);
                    m_ptLast = e.Location;
                    break;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // The gesture is copied and reset, and capture is released, before the map check. A
            // press never leaves the frame in a gesture or holding capture, even if the map went
            // away.
            Gesture gesture = m_gesture;
            m_gesture = Gesture.None;
            Capture = false;
            if (m_map == null)
            {
                return;
            }
            switch (gesture)
            {
                case Gesture.ZoomRect:
                    Rectangle rect = RectangleFromPoints(m_ptDown, e.Location);
                    m_rectZoom = Rectangle.Empty;
                    Invalidate();
                    // A rectangle under c_DragThreshold on either side is dropped, so that a slip
                    // of the stylus does not zoom. For example, a 40 x 3 drag does nothing.
                    if (rect.Width >= c_DragThreshold && rect.Height >= c_DragThreshold)
                    {
                        ZoomToDeviceRect(rect);
                    }
                    break;
                case Gesture.Pending:
                    HandleTap(e.Location, false);
                    break;
                case Gesture.Panning:
                    // Panning moves the existing picture, so a full redraw follows once the stylus
                    // lifts.
                    m_map.Redraw();
                    Invalidate();
                    break;
            }
        }

        /// <summary>
        /// The rectangle is normalised, so a drag in any direction gives a non-negative size.
        /// </summary>
        private static Rectangle RectangleFromPoints(Point a, Point b)
        {
            return Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
        }

        /// <summary>
        /// Moves the map so that what was under <paramref name="from"/> comes under <paramref name="to"/>.
        /// </summary>
        private void PanBy(Point from, Point to)
        {
            if (from == to)
            {
                return;
            }
            IGCMapTransformer transformer = m_map.GetTransformer();
            NLLocation viewFrom, viewTo;
            transformer.ViewableDeviceToView(from, out viewFrom);
            transformer.ViewableDeviceToView(to, out viewTo);
            // The view offset is taken as from minus to, while the pixel offset is to minus from,
            // so the two run in opposite directions. Both describe the same move, measured from
            // the transformer at the moment of the call.
            m_map.PanWithoutBlankWindow(viewFrom.x - viewTo.x, viewFrom.y - viewTo.y, to.X - from.X, to.Y - from.Y);
        }

        private void ZoomToDeviceRect(Rectangle rect)
        {
            // Device corners are converted and then sorted per axis, so the extents stay valid
            // whichever way the transformer orients the view axes.
            NLLocation a = DeviceToWorld(new Point(rect.Left, rect.Bottom));
            NLLocation b = DeviceToWorld(new Point(rect.Right, rect.Top));
            NLLocation min = new NLLocation(Math.Min(a.x, b.x), Math.Min(a.y, b.y));
            NLLocation max = new NLLocation(Math.Max(a.x, b.x), Math.Max(a.y, b.y));
            m_map.ZoomRect(new NLExtents(min, max));
        }

        /// <summary>
        /// Gives a tap to the input handlers of the drawing operations, the last added first.
        /// </summary>
        /// <returns>true when a handler took it</returns>
        private bool HandleTap(Point point, bool doubleTap)
        {
            // The list order is the priority: the most recently added operation is asked first,
            // and the search stops at the first handler that takes the tap.
            for (int i = m_drawingOperations.Count - 1; i >= 0; i--)
            {
                IGCMapInputHandler inputHandler = m_drawingOperations[i].InputHandler;
                if (inputHandler != null && inputHandler.HandleTap(point.X, point.Y, doubleTap))
                {
                    m_map.Redraw();
                    Invalidate();
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Keys

        /// <summary>
        /// The arrow keys (with Shift too) go on to KeyDown, as on the device, not to focus navigation.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            Keys keyCode = keyData & Keys.KeyCode;
            if (keyCode == Keys.Up || keyCode == Keys.Down || keyCode == Keys.Left || keyCode == Keys.Right)
            {
                // Returning false keeps the arrow keys from being used for focus navigation, so
                // they reach KeyDown.
                return false;
            }
            return base.ProcessDialogKey(keyData);
        }

        #endregion

        #region ITestMap

        /// <summary>
        /// A tap of the test harness at a world position: the same as the user tapping the map there.
        /// </summary>
        bool ITestMap.Tap(MouseTapType tapType, double x, double y, double z)
        {
            if (m_map == null || !m_bActive)
            {
                return false;
            }
            Point point = WorldToDevice(new NLLocation(x, y, z));
            // Positions that fall under the border bands are refused, as a user could not tap them
            // on the map.
            if (!MapArea.Contains(point))
            {
                return false;
            }
            if (!RaiseUserInputProcess())
            {
                return false;
            }
            RaiseMousePositionUpdate(point);
            // Tap-and-hold only reports the position. It is not passed to the input handlers.
            if (tapType == MouseTapType.TapAndHold)
            {
                return true;
            }
            HandleTap(point, tapType == MouseTapType.DoubleTap);
            return true;
        }

        #endregion

        #region Painting

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Rectangle client = ClientRectangle;
            // The background is built for the client rectangle in screen coordinates, so it lines
            // up with the same picture behind neighbouring controls.
            using (NLSmartBitmap background = CreateFrameBackgroundImage(RectangleToScreen(client)))
            {
                background.Draw(e.Graphics, 0, 0);
            }
            if (!m_bHasBorder)
            {
                return;
            }
            Rectangle mapArea = MapArea;
            // The top and bottom bands span the full width, while the side bands only span between
            // them, so no corner is painted twice.
            Rectangle[] bands =
            {
                Rectangle.FromLTRB(client.Left, client.Top, client.Right, mapArea.Top),
                Rectangle.FromLTRB(client.Left, mapArea.Bottom, client.Right, client.Bottom),
                Rectangle.FromLTRB(client.Left, mapArea.Top, mapArea.Left, mapArea.Bottom),
                Rectangle.FromLTRB(mapArea.Right, mapArea.Top, client.Right, mapArea.Bottom),
            };
            foreach (Rectangle band in bands)
            {
                // Empty bands, and bands outside the area being repainted, are skipped to save
                // building their bitmaps.
                if (band.Width <= 0 || band.Height <= 0 || !e.ClipRectangle.IntersectsWith(band))
                {
                    continue;
                }
                using (NLSmartBitmap border = CreateMapBorderBackgroundImage(RectangleToScreen(band)))
                {
                    border.Draw(e.Graphics, band.Left, band.Top);
                }
            }
            // One is taken off because DrawRectangle covers width + 1 pixels. Max keeps an empty
            // map area from giving a negative size.
            e.Graphics.DrawRectangle(Pens.Black, mapArea.Left, mapArea.Top, Math.Max(0, mapArea.Width - 1), Math.Max(0, mapArea.Height - 1));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // the map renderer draws through the Paint event
            base.OnPaint(e);

            Rectangle mapArea = MapArea;
            if (!NLSmartString.IsNullOrEmpty(m_viewText))
            {
                DrawLabel(e.Graphics, m_viewText.ToString(), new Point(mapArea.Left + 4, mapArea.Top + 4), false);
            }
            if (!NLSmartString.IsNullOrEmpty(m_catchPointText))
            {
                DrawLabel(e.Graphics, m_catchPointText.ToString(), new Point(mapArea.Left + 4, mapArea.Bottom - 4), true);
            }
            // The outline is painted after the labels, on top of them.
            if (!m_rectZoom.IsEmpty)
            {
                using (Pen pen = new Pen(Color.Black))
                {
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    e.Graphics.DrawRectangle(pen, m_rectZoom);
                }
            }
        }

        /// <summary>
        /// Draws a text on a white box so that it reads over any map.
        /// </summary>
        private void DrawLabel(Graphics g, string text, Point anchor, bool aboveAnchor)
        {
            SizeF size = g.MeasureString(text, this.Font);
            // Above the anchor, the box's bottom is 2 pixels higher than the anchor, so the box
            // rises from that point. The box is the text plus 4 pixels wide and plus 2 pixels
            // high, with the text inset by (2, 1).
            Rectangle rect = new Rectangle(anchor.X, aboveAnchor ? anchor.Y - (int)Math.Ceiling(size.Height) - 2 : anchor.Y,
                (int)Math.Ceiling(size.Width) + 4, (int)Math.Ceiling(size.Height) + 2);
            g.FillRectangle(Brushes.White, rect);
            g.DrawRectangle(Pens.Black, rect);
            g.DrawString(text, this.Font, Brushes.Black, rect.Left + 2, rect.Top + 1);
        }

        /// <summary>
        /// The background behind a map frame at <paramref name="bounds"/> (screen coordinates):
        /// that part of the map background picture.
        /// </summary>
        public static NLSmartBitmap CreateFrameBackgroundImage(Rectangle bounds)
        {
            // At least 1 x 1, so an empty bounds still yields a bitmap that callers can draw and
            // dispose.
            NLSmartBitmap image = new NLSmartBitmap(Math.Max(1, bounds.Width), Math.Max(1, bounds.Height), "MapFrameBackground");
            using (Graphics g = image.CreateGraphics())
            {
                using (Brush brush = new SolidBrush(GUISettings.ControlBackgroundColor))
                {
                    g.FillRectangle(brush, 0, 0, image.Width, image.Height);
                }
                NLSmartBitmap background = BaseUIControlFactory.Instance == null || BaseUIControlFactory.Instance.UISettings == null
                    ? null : BaseUIControlFactory.Instance.UISettings.GetMapBackgroundImage();
                if (background != null)
                {
                    // The picture sits at the screen origin, so the part under bounds is cut in
                    // screen coordinates and shifted into image coordinates. For example, bounds
                    // (100, 50, 200 x 100) and a 250 x 400 picture give src (100, 50, 150 x 100)
                    // and dst (0, 0, 150 x 100). The rest keeps the fill colour.
                    Rectangle src = Rectangle.Intersect(bounds, new Rectangle(0, 0, background.Width, background.Height));
                    if (src.Width > 0 && src.Height > 0)
                    {
                        Rectangle dst = new Rectangle(src.X - bounds.X, src.Y - bounds.Y, src.Width, src.Height);
                        background.Draw(g, dst, src, GraphicsUnit.Pixel);
                    }
                }
            }
            return image;
        }

        /// <summary>
        /// The border band of a map frame at <paramref name="bounds"/> (screen coordinates): the map
        /// background shaded with the status bar colour. Status bar items placed on the border take
        /// it as their background.
        /// </summary>
        public static NLSmartBitmap CreateMapBorderBackgroundImage(Rectangle bounds)
        {
            NLSmartBitmap image = CreateFrameBackgroundImage(bounds);
            using (Graphics g = image.CreateGraphics())
            {
                // An alpha of 160 out of 255 lets the map background show through the status bar
                // colour.
                using (Brush brush = new SolidBrush(Color.FromArgb(160, GUISettings.StatusBarControlBackgroundColor)))
                {
                    g.FillRectangle(brush, 0, 0, image.Width, image.Height);
                }
            }
            image.ID = "MapBorderBackground";
            return image;
        }

        #endregion
    }
}
