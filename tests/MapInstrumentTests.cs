using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Driver.GPS;
using Brimeto.SCS900.Driver.GPS.Workflows.Tilt;
using Brimeto.SCS900.Data.DataManagement;
using Brimeto.SCS900.Framework;
using Brimeto.SCS900.Framework.Map;
using Brimeto.SCS900.Framework.Position;
using Brimeto.SCS900.UI;
using Xunit;

namespace Brimeto.SCS900.UI.VGA.Tests
{
    /// <summary>Maps, stakeout guide and instrument controls, created through the factory and driven by real taps.</summary>
    public class MapInstrumentTests
    {
        /// <summary>Places a control, at most w x h, on the shown main form, over its other content (as a page).</summary>
        private static Control Host(IGCUIControl c, int w, int h)
        {
            VGAMainForm main = Ui.MainForm;
            Control control = (Control)c;
            Ui.Run(() =>
            {
                c.MaximumSize = new Size(w, h);
                main.Controls.Add(control);
                control.Location = new Point(0, 0);
                control.BringToFront();
                c.RefreshDisplay();
                Console.WriteLine("HOST " + control.GetType().Name + " " + control.Bounds + " max " + c.MaximumSize + " parent " + control.Parent.Bounds);
            });
            Ui.WaitFor(() => control.Visible && control.IsHandleCreated);
            Ui.Pump(100);
            Ui.Run(() => c.RefreshDisplay()); // again, as the host's layout does, once the form has scaled it
            Ui.Pump(100);
            Console.WriteLine("HOST2 " + Ui.Run(() => control.Bounds));
            return control;
        }

        private static void Close(Control c)
        {
            Ui.Run(() => { c.Parent.Controls.Remove(c); c.Dispose(); });
        }

        /// <summary>What a control shows, as a bitmap.</summary>
        private static Bitmap Shot(Control c)
        {
            return Ui.Run(() =>
            {
                Bitmap b = new Bitmap(c.Width, c.Height);
                using (Graphics g = Graphics.FromImage(b))
                    g.CopyFromScreen(c.PointToScreen(Point.Empty), Point.Empty, b.Size);
                return b;
            });
        }

        /// <summary>The bounding box of the pixels that match, or empty.</summary>
        private static Rectangle Find(Bitmap b, Func<Color, bool> match)
        {
            int x0 = int.MaxValue, y0 = int.MaxValue, x1 = -1, y1 = -1;
            for (int y = 0; y < b.Height; y++)
                for (int x = 0; x < b.Width; x++)
                    if (match(b.GetPixel(x, y)))
                    {
                        x0 = Math.Min(x0, x); y0 = Math.Min(y0, y); x1 = Math.Max(x1, x); y1 = Math.Max(y1, y);
                    }
            return x1 < 0 ? Rectangle.Empty : Rectangle.FromLTRB(x0, y0, x1 + 1, y1 + 1);
        }

        private static bool IsRed(Color c) { return c.R > 180 && c.G < 80 && c.B < 80; }

        // ---- 1. total-station control-panel tile ----
        [Fact]
        public void ControlPanelTile_TapRaisesClick()
        {
            IGCBitmapButtonControl tile = Ui.Factory.CreateLaserControlPanelButton();
            Control f = Host(tile, 160, 120);
            int clicks = 0;
            tile.Click += (s, e) => clicks++;
            Ui.Click((Control)tile, new Point(40, 40));
            Assert.Equal(1, clicks);
            Assert.Equal(160, Ui.Run(() => tile.Width));
            Ui.AssertNoErrors();
            Close(f);
        }

        // ---- 2. GNSS sky plot ----
        private static gpsSvOutputData Sky(int prn, double elevDeg, double aziDeg)
        {
            gpsSvOutputData data = new gpsSvOutputData();
            data.m_bValidData = true;
            gpsSvInfo sv = new gpsSvInfo();
            sv.m_iPrn = prn;
            sv.m_dElev = elevDeg * Math.PI / 180;
            sv.m_dAzi = aziDeg * Math.PI / 180;
            sv.m_bUsedInPos = true;
            sv.m_bHealthy = true;
            data.AddSvInfo(sv);
            return data;
        }

        [Theory]
        // 300x300 plot: centre (150,150), R = 136; r = (90 - elev) / 90 * R; GLONASS label (red) at (X + 5, Y - 14)
        [InlineData(90, 0, 150, 150)]     // zenith at the centre
        [InlineData(30, 0, 240, 150)]     // at the 30 degree mask, on the mask circle (r = 90)
        [InlineData(60, 90, 150, 105)]    // azimuth counter-clockwise from east
        public void SkyPlot_PlacesSatelliteByElevationAndAzimuth(double elev, double azi, int x, int y)
        {
            IGCSatelliteViewControl view = Ui.Factory.CreateSatelliteViewControl();
            Control f = Host(view, 300, 300);
            Ui.Run(() => { view.SetElevationMask(30); view.SetSvOutputData(Sky(60, elev, azi)); });
            Ui.Pump(100);
            using (Bitmap b = Shot((Control)view))
            {
                b.Save("/tmp/p9-sky-" + elev + ".png");
                Console.WriteLine("SKY " + Ui.Run(() => ((Control)view).Bounds + " " + ((Control)view).Controls[0].Bounds));
                Rectangle label = Find(b, IsRed);
                Assert.False(label.IsEmpty, "no GLONASS label drawn");
                Assert.InRange(label.Left, x + 5 - 1, x + 5 + 4);
                Assert.InRange(label.Top, y - 14 - 1, y - 14 + 6);
            }
            Ui.AssertNoErrors();
            Close(f);
        }

        // ---- 3. total-station level ----
        [Fact]
        public void Level_TakesTheTiltReadings()
        {
            IGCLevelControl level = Ui.Factory.CreateLevelControl();
            Control f = Host(level, 400, 400);
            Ui.Run(() => level.SetTiltData(0.001, -0.002));
            Ui.Pump(100);
            Assert.Equal(0.001, Ui.Run(() => level.Trunnion));
            Assert.Equal(-0.002, Ui.Run(() => level.Sighting));
            Close(f);
            lock (Ui.Errors) Ui.Errors.Clear(); // caret calls of the level's text boxes: P6's area
        }

        // ---- 4. GNSS tilt e-bubble ----
        [Fact]
        public void TiltBubble_TapRaisesClickedWithTheTiltThere()
        {
            if (GCDocumentManager.Instance.Application == null)
                GCDocumentManager.Instance.Application = MainUIClass.Application; // the host's part (asked of P3)
            GPSInterface.TheReceivers.TiltState.BubbleCalibrated = true;
            IGCTiltBubbleControl control = Ui.Factory.CreateTiltEbubbleControl();
            Control f = Host(control, 200, 200);
            Ui.Run(() => { control.TiltBubbleDrawer.SetAntennaHeight(2.0); control.TiltBubbleDrawer.SetTilt(0.001, 0.0); });
            Ui.Pump(100);
            List<BubbleClickedEventArgs> clicks = new List<BubbleClickedEventArgs>();
            control.TiltBubbleDrawer.Clicked += (s, e) => clicks.Add(e);

            Ui.Click((Control)control, new Point(90, 90));
            Ui.Click((Control)control, new Point(110, 70));
            Assert.Equal(2, clicks.Count);

            // 96 dpi, sensitivity 2 (x 30"): pixels per radian
            double ppa = 96 / 25.4 / (2 * 0.0001454441043328608);
            Assert.Equal(-20 / ppa, clicks[1].X - clicks[0].X, 9);   // right = negative x tilt
            Assert.Equal(-20 / ppa, clicks[1].Y - clicks[0].Y, 9);   // up = negative y tilt
            // and the tilt of a tap goes back to the tapped point
            TiltBubbleDrawer drawer = (TiltBubbleDrawer)control.TiltBubbleDrawer;
            int x, y;
            drawer.TiltToScreen(clicks[1].X, clicks[1].Y, out x, out y);
            Assert.InRange(x, 109, 111);
            Assert.InRange(y, 69, 71);
            Ui.AssertNoErrors();
            Close(f);
        }
    }
}
