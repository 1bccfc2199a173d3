// Stands in for the host's map (Brimeto.SCS900.Framework.Map contracts and the Brimeto.SCS900.Map
// manager): the map a map frame shows, its transformer between world, view and device coordinates,
// the drawer handed to graphic draw operations, and the map manager.
// StandInMap holds a real view window (centre, scale, window size) and answers zoom, pan and the
// coordinate transforms for real; the map's rendering itself (the host's map engine) is a plain
// stand-in: Redraw/UpdateScreen only count and invalidate the window control.
using System;
using System.Collections.Generic;
using System.Drawing;
using Brimeto.Notelib;
using Brimeto.SCS900.UI;

namespace Brimeto.SCS900.Framework.Map
{
    /// <summary>Transforms between world, view and device (pixel) coordinates of a map.</summary>
    public interface IGCMapTransformer
    {
        /// <summary>The part of the view shown, in view units.</summary>
        RectangleF GetClipRect();
        /// <summary>The extra margin drawn around the window, as a fraction of its size.</summary>
        double GetBuffer();
        int GetBufferDeviceX();
        int GetBufferDeviceY();
        void GetViewableDeviceRect(out Rectangle rect);
        void ViewableDeviceToView(Point device, out NLLocation view);
        void ViewToViewableDevice(NLLocation view, out Point device);
        void WorldToView(NLLocation world, out NLLocation view);
        void ViewToWorld(NLLocation view, out NLLocation world);
    }

    /// <summary>The drawing surface a map hands its graphic draw operations.</summary>
    public interface IGCMapGraphicDrawer
    {
        Graphics GetDrawingSurface();
        Size GetDrawingSurfaceSize();
        IGCMapTransformer GetTransformer();
        int GetOffsetX();
        int GetOffsetY();
    }

    /// <summary>Handles input on a map for a graphic draw operation.</summary>
    public interface IGCMapInputHandler
    {
        /// <summary>A tap at device coordinates of the map frame; true when it was taken.</summary>
        bool HandleTap(int x, int y, bool doubleTap);
    }

    /// <summary>Something an outside class has the map draw over its content.</summary>
    public interface IGCMapGraphicDrawOperations
    {
        void Draw(IGCMapGraphicDrawer drawer);
        IGCMapInputHandler InputHandler { get; }
    }

    /// <summary>The pointer moved over a map: where, in world coordinates.</summary>
    public class MousePositionUpdateEventArgs : EventArgs
    {
        public MousePositionUpdateEventArgs(NLLocation worldPosition)
        {
            Position = worldPosition;
        }

        public NLLocation Position { get; private set; }
    }

    public delegate void MousePositionUpdateEventHandler(object sender, MousePositionUpdateEventArgs e);

    /// <summary>A map as the map frames see it.</summary>
    public interface IGCMap
    {
        bool Active { get; set; }
        void AddDrawingOperations(IGCMapGraphicDrawOperations drawOperations);
        void RemoveDrawingOperations(IGCMapGraphicDrawOperations drawOperations);
        void SetWindowControl(IGCUIControl windowControl, int width, int height);
        void Redraw();
        void UpdateScreen(Rectangle rect, bool all);
        void ZoomIn();
        void ZoomOut();
        void ZoomFull();
        void ZoomRect(NLExtents extents);
        void PanToCurrentLocation();
        void StartManualZoom();
        void PanWithoutBlankWindow(double dxView, double dyView, int dxDevice, int dyDevice);
        IGCMapTransformer GetTransformer();
    }

    /// <summary>The host's map manager as the UI layer sees it.</summary>
    public interface IGCMapManager
    {
        /// <summary>Gives the font the map writes its text in.</summary>
        Func<Font> GetMapTextFontFunc { get; set; }
    }

    /// <summary>A map with a real view window: centre, scale and window size. North is up.</summary>
    public class StandInMap : IGCMap, IGCMapTransformer
    {
        private const double ZoomFactor = 2.0;
        private NLLocation m_center = new NLLocation(0, 0);
        private double m_scale = 1.0; // world units per pixel
        private int m_width = 1;
        private int m_height = 1;
        private readonly List<IGCMapGraphicDrawOperations> m_drawOperations = new List<IGCMapGraphicDrawOperations>();

        public StandInMap()
        {
            FullExtents = new NLExtents(new NLLocation(-100, -100), new NLLocation(100, 100));
            CurrentLocation = new NLLocation(0, 0);
        }

        /// <summary>The extents of all the map's data (what ZoomFull shows).</summary>
        public NLExtents FullExtents { get; set; }
        /// <summary>The user's position (what PanToCurrentLocation centres on).</summary>
        public NLLocation CurrentLocation { get; set; }
        public IGCUIControl WindowControl { get; private set; }
        public bool Active { get; set; }
        public bool ManualZoom { get; private set; }
        public int RedrawCount { get; private set; }

        public NLLocation Center
        {
            get { return new NLLocation(m_center.x, m_center.y); }
        }

        /// <summary>World units per pixel.</summary>
        public double Scale
        {
            get { return m_scale; }
        }

        public Size WindowSize
        {
            get { return new Size(m_width, m_height); }
        }

        /// <summary>The drawing operations added, in the order they are drawn.</summary>
        public IList<IGCMapGraphicDrawOperations> DrawOperations
        {
            get { return m_drawOperations.AsReadOnly(); }
        }

        public void AddDrawingOperations(IGCMapGraphicDrawOperations drawOperations)
        {
            if (drawOperations != null && !m_drawOperations.Contains(drawOperations))
                m_drawOperations.Add(drawOperations);
        }

        public void RemoveDrawingOperations(IGCMapGraphicDrawOperations drawOperations)
        {
            m_drawOperations.Remove(drawOperations);
        }

        /// <summary>Runs the drawing operations on a surface of the window's size.</summary>
        public void DrawOperationsOn(Graphics g)
        {
            StandInMapGraphicDrawer drawer = new StandInMapGraphicDrawer(g, WindowSize, this);
            foreach (IGCMapGraphicDrawOperations op in m_drawOperations.ToArray())
                op.Draw(drawer);
        }

        /// <summary>Gives a tap to the drawing operations' input handlers, last added first.</summary>
        public bool HandleTap(int x, int y, bool doubleTap)
        {
            for (int i = m_drawOperations.Count - 1; i >= 0; i--)
            {
                IGCMapInputHandler handler = m_drawOperations[i].InputHandler;
                if (handler != null && handler.HandleTap(x, y, doubleTap))
                    return true;
            }
            return false;
        }

        public void SetWindowControl(IGCUIControl windowControl, int width, int height)
        {
            WindowControl = windowControl;
            m_width = Math.Max(1, width);
            m_height = Math.Max(1, height);
        }

        public void Redraw()
        {
            RedrawCount++;
            UpdateScreen(Rectangle.Empty, true);
        }

        public void UpdateScreen(Rectangle rect, bool all)
        {
            System.Windows.Forms.Control c = WindowControl as System.Windows.Forms.Control;
            if (c == null)
                return;
            if (all || rect.IsEmpty)
                c.Invalidate();
            else
                c.Invalidate(rect);
        }

        public void ZoomIn()
        {
            m_scale /= ZoomFactor;
        }

        public void ZoomOut()
        {
            m_scale *= ZoomFactor;
        }

        public void ZoomFull()
        {
            ManualZoom = false;
            ZoomRect(FullExtents);
        }

        public void ZoomRect(NLExtents extents)
        {
            if (extents == null || extents.MinLoc == null || extents.MaxLoc == null)
                return;
            double w = Math.Abs(extents.MaxLoc.x - extents.MinLoc.x);
            double h = Math.Abs(extents.MaxLoc.y - extents.MinLoc.y);
            m_center = new NLLocation((extents.MinLoc.x + extents.MaxLoc.x) / 2, (extents.MinLoc.y + extents.MaxLoc.y) / 2);
            double scale = Math.Max(w / m_width, h / m_height);
            if (scale > 0)
                m_scale = scale;
        }

        public void PanToCurrentLocation()
        {
            if (CurrentLocation != null && CurrentLocation.IsValid())
                m_center = new NLLocation(CurrentLocation.x, CurrentLocation.y);
        }

        public void StartManualZoom()
        {
            ManualZoom = true;
        }

        public void PanWithoutBlankWindow(double dxView, double dyView, int dxDevice, int dyDevice)
        {
            m_center = new NLLocation(m_center.x + dxView, m_center.y + dyView);
        }

        public IGCMapTransformer GetTransformer()
        {
            return this;
        }

        #region IGCMapTransformer (view = world, device y grows downwards)
        public RectangleF GetClipRect()
        {
            double w = m_width * m_scale;
            double h = m_height * m_scale;
            return new RectangleF((float)(m_center.x - w / 2), (float)(m_center.y - h / 2), (float)w, (float)h);
        }

        public double GetBuffer()
        {
            return 0.0;
        }

        public int GetBufferDeviceX()
        {
            return 0;
        }

        public int GetBufferDeviceY()
        {
            return 0;
        }

        public void GetViewableDeviceRect(out Rectangle rect)
        {
            rect = new Rectangle(0, 0, m_width, m_height);
        }

        public void ViewableDeviceToView(Point device, out NLLocation view)
        {
            view = new NLLocation(m_center.x + (device.X - m_width / 2.0) * m_scale,
                                  m_center.y - (device.Y - m_height / 2.0) * m_scale);
        }

        public void ViewToViewableDevice(NLLocation view, out Point device)
        {
            device = new Point((int)Math.Round(m_width / 2.0 + (view.x - m_center.x) / m_scale),
                               (int)Math.Round(m_height / 2.0 - (view.y - m_center.y) / m_scale));
        }

        public void WorldToView(NLLocation world, out NLLocation view)
        {
            view = new NLLocation(world.x, world.y, world.z);
        }

        public void ViewToWorld(NLLocation view, out NLLocation world)
        {
            world = new NLLocation(view.x, view.y, view.z);
        }
        #endregion
    }

    /// <summary>A drawer over a Graphics, for draw operations run on a StandInMap.</summary>
    public class StandInMapGraphicDrawer : IGCMapGraphicDrawer
    {
        private readonly Graphics m_graphics;
        private readonly Size m_size;
        private readonly IGCMapTransformer m_transformer;

        public StandInMapGraphicDrawer(Graphics graphics, Size size, IGCMapTransformer transformer)
        {
            m_graphics = graphics;
            m_size = size;
            m_transformer = transformer;
        }

        public Graphics GetDrawingSurface()
        {
            return m_graphics;
        }

        public Size GetDrawingSurfaceSize()
        {
            return m_size;
        }

        public IGCMapTransformer GetTransformer()
        {
            return m_transformer;
        }

        public int GetOffsetX()
        {
            return 0;
        }

        public int GetOffsetY()
        {
            return 0;
        }
    }
}

namespace Brimeto.SCS900.Map
{
    using Brimeto.SCS900.Framework.Map;

    /// <summary>The host's map manager: keeps the maps and the map text font.</summary>
    public class GCMapManager : IGCMapManager
    {
        private readonly List<IGCMap> m_maps = new List<IGCMap>();

        public Func<Font> GetMapTextFontFunc { get; set; }

        public IList<IGCMap> Maps
        {
            get { return m_maps; }
        }

        /// <summary>A new map, kept by the manager.</summary>
        public StandInMap CreateMap()
        {
            StandInMap map = new StandInMap();
            m_maps.Add(map);
            return map;
        }

        /// <summary>The font the map writes its text in (null until the UI layer sets the function).</summary>
        public Font GetMapTextFont()
        {
            return GetMapTextFontFunc == null ? null : GetMapTextFontFunc();
        }
    }
}
