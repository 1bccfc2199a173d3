/*
 * Generates a synthetic camera image and serves it both as a live stream in a host control and as
 * saved pictures. Attaching to a host hooks its Paint and Resize events and renders a first frame.
 * Starting the stream runs a WinForms timer whose ticks advance a frame counter, re-render the
 * shared bitmap and draw it straight onto the host. Resolution, brightness and white balance
 * settings are only stored when set and are read back whenever a frame is rendered. A picture
 * copies the current bitmap, optionally adds a flash overlay and saves it synchronously, then
 * raises either the success or the failure event.
 */
namespace Brimeto.SCS900.UI.VGA
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    /// <summary>
    /// The camera of an emulated platform without a PC camera: it shows a generated video
    /// stream (a moving survey target in front of a horizon, with time and frame number) in
    /// the stream window, and a picture taken is the current frame of that stream written to
    /// the file in the asked format.
    /// </summary>
    public class EmulatedCamera : IGCCamera, IDisposable
    {
        #region Constants
        /// <summary>
        /// Also sets the swing speed: the rod's phase repeats every 100 frames, which at this
        /// interval is one full swing every 10 seconds.
        /// </summary>
        private const int c_FrameInterval = 100;   // ms, 10 frames per second
        /// <summary>
        /// Each brightness step is an overlay of alpha 30, so the extremes -3 and 3 give a black or
        /// white overlay of alpha 90.
        /// </summary>
        private const int c_BrightnessMin = -3;
        private const int c_BrightnessMax = 3;
        private const int c_BrightnessDefault = 0;
        /// <summary>
        /// With the default at 5000 and one alpha step per 30 K of difference, the tint alpha stays
        /// between 0 and 83 across this range.
        /// </summary>
        private const int c_WhiteBalanceMin = 2800;   // Kelvin
        private const int c_WhiteBalanceMax = 7500;
        private const int c_WhiteBalanceStep = 100;
        private const int c_WhiteBalanceDefault = 5000;
        #endregion

        #region Members
        /// <summary>
        /// The order matters because the default is taken by index from this array.
        /// </summary>
        private static readonly CameraResolution[] s_Resolutions =
        {
            new CameraResolution(320, 240),
            new CameraResolution(640, 480),
            new CameraResolution(1280, 960),
            new CameraResolution(1600, 1200),
        };
        /// <summary>
        /// Index 1 is 640x480, used both as the starting resolution and as the default reported to
        /// callers.
        /// </summary>
        private const int c_DefaultResolutionIndex = 1;

        /// <summary>
        /// Backing delegates for the events; each is null while nobody subscribes, so every raise
        /// checks for null first.
        /// </summary>
        private EventHandler<CameraSnappedEventArgs> m_PictureTaken;
        private EventHandler<CameraSnapFailedEventArgs> m_TakingPictureFailed;

        /// <summary>
        /// Non-null only while attached; starting the stream and the immediate redraws after a
        /// settings change depend on it.
        /// </summary>
        private UserControl m_StreamWnd;
        /// <summary>
        /// Created on the first StartStream and reused afterwards; only Dispose releases it.
        /// </summary>
        private Timer m_FrameTimer;
        /// <summary>
        /// The latest rendered frame, owned here; it is replaced when the resolution changes and
        /// freed on detach.
        /// </summary>
        private Bitmap m_Frame;
        /// <summary>
        /// Only timer ticks increment it; stopping or detaching does not reset it, so a restarted
        /// stream continues the sequence.
        /// </summary>
        private int m_FrameNumber;
        /// <summary>
        /// Checked by each tick and by ChangeVideoProperty, which skips its own redraw while ticks
        /// are redrawing anyway.
        /// </summary>
        private bool m_Streaming;

        /// <summary>
        /// Can become any positive size passed to ChangeResolution, not only one of the listed
        /// ones.
        /// </summary>
        private CameraResolution m_Resolution = s_Resolutions[c_DefaultResolutionIndex];
        private bool m_FlashOn;
        private CameraVideoProperty m_Brightness;
        private CameraVideoProperty m_WhiteBalance;
        /// <summary>
        /// These flags are false until ChangeVideoProperty stores a value; until then the stored
        /// properties are ignored and defaults are used.
        /// </summary>
        private bool m_BrightnessSet;
        private bool m_WhiteBalanceSet;
        #endregion

        #region Events
        public event EventHandler<CameraSnappedEventArgs> PictureTaken
        {
            add { m_PictureTaken += value; }
            remove { m_PictureTaken -= value; }
        }

        public event EventHandler<CameraSnapFailedEventArgs> TakingPictureFailed
        {
            add { m_TakingPictureFailed += value; }
            remove { m_TakingPictureFailed -= value; }
        }
        #endregion

        public EmulatedCamera()
        {
            // Stays empty until a host is attached, so DrawFrame draws nothing before then.
            StreamWindowBounds = Rectangle.Empty;
        }

        /// <summary>
        /// Detaching first stops the stream and frees the frame; only then is the timer released.
        /// </summary>
        public void Dispose()
        {
            DetachFromHost();
            if (m_FrameTimer != null)
            {
                m_FrameTimer.Dispose();
                m_FrameTimer = null;
            }
        }

        #region Host window
        public Rectangle StreamWindowBounds { get; private set; }

        /// <summary>
        /// The number of frames shown since the stream was first started.
        /// </summary>
        public int FrameNumber
        {
            get { return m_FrameNumber; }
        }

        /// <summary>
        /// Returns false for a null host without changing any state.
        /// </summary>
        public bool AttachToHost(Rectangle formRect, UserControl hostWindow)
        {
            if (hostWindow == null)
            {
                return false;
            }
            // Handlers are re-subscribed only for a different host, so attaching the same control
            // again does not add duplicate Paint and Resize handlers.
            if (m_StreamWnd != hostWindow)
            {
                DetachFromHost();
                m_StreamWnd = hostWindow;
                m_StreamWnd.Paint += StreamWnd_Paint;
                m_StreamWnd.Resize += StreamWnd_Resize;
            }
            StreamWindowBounds = hostWindow.ClientRectangle;
            // A frame is rendered before the first paint, so the host shows the image rather than
            // the black fill.
            RenderFrame();
            m_StreamWnd.Invalidate();
            return true;
        }

        /// <summary>
        /// Works when nothing is attached: stopping the stream and the null checks make it a no-op
        /// apart from clearing the bounds.
        /// </summary>
        public void DetachFromHost()
        {
            StopStream();
            if (m_StreamWnd != null)
            {
                m_StreamWnd.Paint -= StreamWnd_Paint;
                m_StreamWnd.Resize -= StreamWnd_Resize;
                m_StreamWnd = null;
            }
            StreamWindowBounds = Rectangle.Empty;
            if (m_Frame != null)
            {
                m_Frame.Dispose();
                m_Frame = null;
            }
        }

        /// <summary>
        /// Only the display area changes; the frame keeps the camera resolution and DrawFrame
        /// scales it into the new bounds.
        /// </summary>
        private void StreamWnd_Resize(object sender, EventArgs e)
        {
            StreamWindowBounds = m_StreamWnd.ClientRectangle;
            m_StreamWnd.Invalidate();
        }

        private void StreamWnd_Paint(object sender, PaintEventArgs e)
        {
            DrawFrame(e.Graphics);
        }

        /// <summary>
        /// Draws the current frame fitted and centred in the stream window, black around it.
        /// </summary>
        private void DrawFrame(Graphics g)
        {
            Rectangle bounds = StreamWindowBounds;
            // Zero or negative bounds, for instance after detaching, mean nothing is drawn.
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return;
            }
            if (m_Frame == null)
            {
                g.FillRectangle(Brushes.Black, bounds);
                return;
            }
            Size size = CameraHelper.ComputeStreamWndSize(bounds.Size, m_Frame.Size);
            // Centres the fitted size in the bounds: a 600x450 image in 800x600 bounds at the
            // origin lands at (100, 75).
            Rectangle dest = new Rectangle(bounds.Left + (bounds.Width - size.Width) / 2, bounds.Top + (bounds.Height - size.Height) / 2, size.Width, size.Height);
            // Only the area around the image is filled black, so the image area is not painted
            // twice.
            using (Region outside = new Region(bounds))
            {
                outside.Exclude(dest);
                g.FillRegion(Brushes.Black, outside);
            }
            g.DrawImage(m_Frame, dest, new Rectangle(Point.Empty, m_Frame.Size), GraphicsUnit.Pixel);
        }
        #endregion

        #region Stream
        /// <summary>
        /// Fails only when no host is attached; calling it while already streaming just keeps the
        /// timer enabled and returns true.
        /// </summary>
        public bool StartStream()
        {
            if (m_StreamWnd == null)
            {
                return false;
            }
            if (m_FrameTimer == null)
            {
                m_FrameTimer = new Timer();
                m_FrameTimer.Interval = c_FrameInterval;
                m_FrameTimer.Tick += FrameTimer_Tick;
            }
            m_Streaming = true;
            m_FrameTimer.Enabled = true;
            return true;
        }

        /// <summary>
        /// Keeps the timer, the frame and the frame counter, so a later StartStream resumes from
        /// the same point.
        /// </summary>
        public bool StopStream()
        {
            m_Streaming = false;
            if (m_FrameTimer != null)
            {
                m_FrameTimer.Enabled = false;
            }
            return true;
        }

        private void FrameTimer_Tick(object sender, EventArgs e)
        {
            if (!m_Streaming || m_StreamWnd == null)
            {
                return;
            }
            // Advancing the counter before rendering moves the rod and updates the caption number
            // for this tick.
            m_FrameNumber++;
            RenderFrame();
            // Drawing straight through CreateGraphics updates the window on each tick without
            // waiting for a Paint, but only when the control has a handle and is visible.
            if (m_StreamWnd.IsHandleCreated && m_StreamWnd.Visible)
            {
                using (Graphics g = m_StreamWnd.CreateGraphics())
                {
                    DrawFrame(g);
                }
            }
        }

        /// <summary>
        /// Renders frame <see cref="FrameNumber"/> of the stream at the current resolution.
        /// </summary>
        private void RenderFrame()
        {
            // Guards the bitmap constructor against non-positive sizes, although ChangeResolution
            // already rejects them.
            int width = Math.Max(1, m_Resolution.Width);
            int height = Math.Max(1, m_Resolution.Height);
            // The bitmap is reused from frame to frame and only replaced, with the old one
            // disposed, when its size no longer matches the resolution.
            if (m_Frame == null || m_Frame.Width != width || m_Frame.Height != height)
            {
                if (m_Frame != null)
                {
                    m_Frame.Dispose();
                }
                m_Frame = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            }

            using (Graphics g = Graphics.FromImage(m_Frame))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // The horizon sits at 55% of the height: 480 gives row 264.
                int horizon = height * 11 / 20;

                // sky and ground
                using (Brush sky = new LinearGradientBrush(new Rectangle(0, 0, width, horizon + 1), Color.FromArgb(70, 130, 200), Color.FromArgb(190, 215, 240), LinearGradientMode.Vertical))
                {
                    g.FillRectangle(sky, 0, 0, width, horizon);
                }
                using (Brush ground = new LinearGradientBrush(new Rectangle(0, horizon, width, height - horizon + 1), Color.FromArgb(150, 130, 90), Color.FromArgb(95, 80, 55), LinearGradientMode.Vertical))
                {
                    g.FillRectangle(ground, 0, horizon, width, height - horizon);
                }

                // survey rod with a prism, swinging slowly across the view
                double phase = m_FrameNumber * 2 * Math.PI / 100;
                // The rod swings up to a quarter of the width either side of the centre: at width
                // 640 it moves between x 160 and 480.
                int rodX = width / 2 + (int)(width / 4 * Math.Sin(phase));
                // At height 480 the rod runs from row 120 to row 420.
                int rodTop = height / 4;
                int rodBottom = height * 7 / 8;
                int rodWidth = Math.Max(2, width / 80);
                int bands = 8;
                for (int i = 0; i < bands; i++)
                {
                    // Multiplying before dividing makes the bands tile the rod exactly; with 300
                    // pixels the first band ends at row 37 and the next at 75.
                    int y0 = rodTop + (rodBottom - rodTop) * i / bands;
                    int y1 = rodTop + (rodBottom - rodTop) * (i + 1) / bands;
                    // Bands alternate starting with red at the top.
                    g.FillRectangle(i % 2 == 0 ? Brushes.Red : Brushes.White, rodX - rodWidth / 2, y0, rodWidth, y1 - y0);
                }
                // The prism is drawn just above the rod top; at width 640 it is 32 pixels across.
                int prism = Math.Max(6, width / 20);
                g.FillEllipse(Brushes.Gold, rodX - prism / 2, rodTop - prism, prism, prism);
                g.DrawEllipse(Pens.Black, rodX - prism / 2, rodTop - prism, prism, prism);

                // cross hair in the centre
                using (Pen pen = new Pen(Color.Black, Math.Max(1, width / 320)))
                {
                    // The cross hair stays fixed at the frame centre while the rod moves; at width
                    // 640 each arm is 40 pixels.
                    int cx = width / 2, cy = height / 2, arm = Math.Max(8, width / 16);
                    g.DrawLine(pen, cx - arm, cy, cx + arm, cy);
                    g.DrawLine(pen, cx, cy - arm, cx, cy + arm);
                    g.DrawEllipse(pen, cx - arm / 2, cy - arm / 2, arm, arm);
                }

                // caption
                string caption = string.Format("Emulated camera {0}x{1}  #{2}  {3:HH:mm:ss.f}", width, height, m_FrameNumber, DateTime.Now);
                // Font height follows the frame height: 480 gives 16 pixels, with 6 as the floor.
                using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(6f, height / 30f), FontStyle.Bold, GraphicsUnit.Pixel))
                {
                    // Black drawn one pixel lower and to the right acts as a shadow behind the
                    // white text.
                    g.DrawString(caption, font, Brushes.Black, 5, 5);
                    g.DrawString(caption, font, Brushes.White, 4, 4);
                }

                // Stream frames get brightness and tint but never the flash overlay.
                ApplyVideoProperties(g, width, height, false);
            }
        }

        /// <summary>
        /// Brightness lightens or darkens the frame, a manual white balance colder than daylight
        /// tints it orange and a warmer one blue, the flash whitens a picture.
        /// </summary>
        private void ApplyVideoProperties(Graphics g, int width, int height, bool withFlash)
        {
            int brightness = BrightnessValue;
            if (brightness > 0)
            {
                // Brightness 2 gives a white overlay of alpha 60; -2 gives a black one of the same
                // alpha.
                using (Brush b = new SolidBrush(Color.FromArgb(brightness * 30, Color.White)))
                {
                    g.FillRectangle(b, 0, 0, width, height);
                }
            }
            else if (brightness < 0)
            {
                using (Brush b = new SolidBrush(Color.FromArgb(-brightness * 30, Color.Black)))
                {
                    g.FillRectangle(b, 0, 0, width, height);
                }
            }

            // A tint is applied only for a manual value; never set, auto or default leaves the
            // colours alone.
            if (m_WhiteBalanceSet && !m_WhiteBalance.UseAuto && !m_WhiteBalance.UseDefault)
            {
                // The value is clamped first: 3500 gives delta -1500 and alpha 50 in orange, 6200
                // gives delta 1200 and alpha 40 in blue.
                int delta = Math.Max(c_WhiteBalanceMin, Math.Min(c_WhiteBalanceMax, m_WhiteBalance.Value)) - c_WhiteBalanceDefault;
                int alpha = Math.Min(90, Math.Abs(delta) / 30);
                if (alpha > 0)
                {
                    Color tint = delta < 0 ? Color.Orange : Color.DeepSkyBlue;
                    using (Brush b = new SolidBrush(Color.FromArgb(alpha, tint)))
                    {
                        g.FillRectangle(b, 0, 0, width, height);
                    }
                }
            }

            if (withFlash)
            {
                using (Brush b = new SolidBrush(Color.FromArgb(70, Color.White)))
                {
                    g.FillRectangle(b, 0, 0, width, height);
                }
            }
        }

        private int BrightnessValue
        {
            get
            {
                // Never set, default or auto all yield 0; a manual value is clamped, so 5 gives 3
                // and -7 gives -3.
                if (!m_BrightnessSet || m_Brightness.UseDefault || m_Brightness.UseAuto)
                {
                    return c_BrightnessDefault;
                }
                return Math.Max(c_BrightnessMin, Math.Min(c_BrightnessMax, m_Brightness.Value));
            }
        }
        #endregion

        #region Picture
        /// <summary>
        /// Writes the frame the stream shows now to <paramref name="fileName"/> in <paramref name="format"/>
        /// (JPEG when none is given); the picture is complete when this returns.
        /// </summary>
        public bool StartTakingPicture(string fileName, ImageFormat format, out bool completed)
        {
            // Cleared up front so every failure path reports the picture as not completed.
            completed = false;
            if (string.IsNullOrEmpty(fileName))
            {
                RaiseTakingPictureFailed(CameraSnapFailedEventArgs.ErrorCodes.GC_Camera_File_Operation_Failed);
                return false;
            }
            if (m_Frame == null)
            {
                // Lets a picture be taken without a host; the frame number is not advanced for it.
                RenderFrame();
            }
            try
            {
                // The copy keeps the flash overlay out of the stream frame.
                using (Bitmap picture = new Bitmap(m_Frame))
                {
                    if (m_FlashOn)
                    {
                        using (Graphics g = Graphics.FromImage(picture))
                        {
                            ApplyVideoProperties(g, picture.Width, picture.Height, true);
                        }
                    }
                    // A null format falls back to JPEG.
                    picture.Save(fileName, format ?? ImageFormat.Jpeg);
                }
            }
            catch (Exception)
            {
                // Any exception from copying, drawing or saving is reported as a file operation
                // failure through the event and a false return.
                RaiseTakingPictureFailed(CameraSnapFailedEventArgs.ErrorCodes.GC_Camera_File_Operation_Failed);
                return false;
            }
            // The picture is already on disk here, so the success event is raised synchronously
            // before returning.
            completed = true;
            if (m_PictureTaken != null)
            {
                m_PictureTaken(this, new CameraSnappedEventArgs(fileName));
            }
            return true;
        }

        private void RaiseTakingPictureFailed(CameraSnapFailedEventArgs.ErrorCodes error)
        {
            if (m_TakingPictureFailed != null)
            {
                m_TakingPictureFailed(this, new CameraSnapFailedEventArgs(error));
            }
        }
        #endregion

        #region Camera settings
        public bool SwitchCamera(uint cameraIndex)
        {
            // Only index 0 succeeds, and no state changes either way.
            return cameraIndex == 0; // one emulated camera
        }

        public uint CameraCount
        {
            get { return 1; }
        }

        public bool GetAvailableResolutions(out List<CameraResolution> resolutions, out CameraResolution defaultResolution)
        {
            // A new list is returned, so callers changing it do not affect the shared array.
            resolutions = new List<CameraResolution>(s_Resolutions);
            defaultResolution = s_Resolutions[c_DefaultResolutionIndex];
            return true;
        }

        public bool ChangeResolution(CameraResolution resolution, bool forceChange)
        {
            if (resolution.Width <= 0 || resolution.Height <= 0)
            {
                return false;
            }
            // The same size without a forced change is a successful no-op.
            if (!forceChange && resolution.Width == m_Resolution.Width && resolution.Height == m_Resolution.Height)
            {
                return true;
            }
            m_Resolution = resolution;
            // Without a host the new size is picked up by the next render, for example when a
            // picture is taken.
            if (m_StreamWnd != null)
            {
                RenderFrame();
                m_StreamWnd.Invalidate();
            }
            return true;
        }

        public bool IsCameraPropertyAvailable(CameraPropertyId property)
        {
            // Only the flash is reported; ChangeFlash accepts a change regardless.
            return property == CameraPropertyId.Flash;
        }

        public bool ChangeFlash(bool enable)
        {
            m_FlashOn = enable;
            return true;
        }

        public bool IsFlashOn()
        {
            return m_FlashOn;
        }

        public bool IsVideoPropertyAvailable(CameraVideoPropertyId property)
        {
            return property == CameraVideoPropertyId.Brightness || property == CameraVideoPropertyId.WhiteBalance;
        }

        public CameraVideoPropertyRange GetVideoPropertyRange(CameraVideoPropertyId property)
        {
            switch (property)
            {
                case CameraVideoPropertyId.Brightness:
                    return new CameraVideoPropertyRange(c_BrightnessMin, c_BrightnessMax, 1, c_BrightnessDefault, false);
                case CameraVideoPropertyId.WhiteBalance:
                    return new CameraVideoPropertyRange(c_WhiteBalanceMin, c_WhiteBalanceMax, c_WhiteBalanceStep, c_WhiteBalanceDefault, true);
            }
            // Properties other than brightness and white balance have no range and yield null.
            return null;
        }

        /// <summary>
        /// The value is stored without a range check; rendering and BrightnessValue clamp it when
        /// read.
        /// </summary>
        public bool ChangeVideoProperty(CameraVideoPropertyId property, CameraVideoProperty value)
        {
            switch (property)
            {
                case CameraVideoPropertyId.Brightness:
                    m_Brightness = value;
                    m_BrightnessSet = true;
                    break;
                case CameraVideoPropertyId.WhiteBalance:
                    m_WhiteBalance = value;
                    m_WhiteBalanceSet = true;
                    break;
                default:
                    return false;
            }
            // While streaming the next tick shows the change, so an immediate redraw happens only
            // when attached and stopped.
            if (m_StreamWnd != null && !m_Streaming)
            {
                RenderFrame();
                m_StreamWnd.Invalidate();
            }
            return true;
        }

        public bool GetVideoProperty(CameraVideoPropertyId property, out int value, out bool usingAuto)
        {
            switch (property)
            {
                case CameraVideoPropertyId.Brightness:
                    value = BrightnessValue;
                    // Auto is reported only after an explicit auto setting, while the value
                    // returned for auto is the default 0.
                    usingAuto = m_BrightnessSet && m_Brightness.UseAuto;
                    return true;
                case CameraVideoPropertyId.WhiteBalance:
                    // Unlike brightness, white balance counts as auto until it is first set, and a
                    // manual value is returned unclamped.
                    usingAuto = !m_WhiteBalanceSet || m_WhiteBalance.UseAuto;
                    value = (!m_WhiteBalanceSet || m_WhiteBalance.UseDefault) ? c_WhiteBalanceDefault : m_WhiteBalance.Value;
                    return true;
            }
            // Unsupported properties return -1, not auto, and false.
            value = -1;
            usingAuto = false;
            return false;
        }

        public bool SupportsAutoFocusActionControl
        {
            get { return false; }
        }

        /// <summary>
        /// Does nothing, in line with SupportsAutoFocusActionControl returning false.
        /// </summary>
        public void HandleAutoFocusActionPressed()
        {
        }
        #endregion
    }
}
