/*
 * Drives the instrument and map controls the factory makes (laser control-panel tile, sky plot,
 * level, tilt bubble, joystick, receiver soft panel, stakeout guide, 2-D and 3-D panel maps)
 * through simulated taps, keys and direct calls, and checks the events they raise, the values they
 * take and the pixels they draw. Host puts each control at the top left of the main form over its
 * other content; Close takes it off and disposes it. Pixel checks go through Find, which boxes the
 * matching pixels of a screenshot or an off-screen bitmap. The stakeout guide and the map-drawn
 * tilt bubble are drawn by a StandInMap onto a plain Bitmap without hosting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Driver.GPS;
using Brimeto.SCS900.Driver.GPS.Workflows.Tilt;
using Brimeto.SCS900.Data.DataManagement;
using Brimeto.SCS900.Framework;
using Brimeto.SCS900.Framework.Map;
using Brimeto.SCS900.Framework.Position;
using Brimeto.SCS900.Framework.Workflow;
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
                // MaximumSize and RefreshDisplay are applied before the control joins the form.
                c.MaximumSize = new Size(w, h);
                c.RefreshDisplay();
                // The control is added, moved to the form's origin and brought to the front, so
                // taps at control coordinates reach it and not what the form shows beneath.
                main.Controls.Add(control);
                control.Location = new Point(0, 0);
                control.BringToFront();
            });
            // Taps and shots need a created handle and a visible control.
            Ui.WaitFor(() => control.Visible && control.IsHandleCreated);
            Ui.Pump(200);
            return control;
        }

        private static void Close(Control c)
        {
            // The control is removed from its parent before Dispose, leaving the main form as it
            // was before Host.
            Ui.Run(() => { c.Parent.Controls.Remove(c); c.Dispose(); });
        }

        /// <summary>The bounding box of the pixels that match, or empty.</summary>
        private static Rectangle Find(Bitmap b, Func<Color, bool> match)
        {
            // The minimums start at int.MaxValue and the maximums at −1, so the first match sets
            // all four, and a maximum still below zero afterwards means nothing matched.
            int x0 = int.MaxValue, y0 = int.MaxValue, x1 = -1, y1 = -1;
            for (int y = 0; y < b.Height; y++)
                for (int x = 0; x < b.Width; x++)
                    if (match(b.GetPixel(x, y)))
                    {
                        x0 = Math.Min(x0, x); y0 = Math.Min(y0, y); x1 = Math.Max(x1, x); y1 = Math.Max(y1, y);
                    }
            // Right and bottom are one past the last match: a single match at (5, 7) gives the
            // rectangle (5, 7, 1, 1).
            return x1 < 0 ? Rectangle.Empty : Rectangle.FromLTRB(x0, y0, x1 + 1, y1 + 1);
        }

        /// <summary>
        /// Strong red with little green and blue: (200, 40, 40) counts, (200, 100, 40) does not.
        /// </summary>
        private static bool IsRed(Color c) { return c.R > 180 && c.G < 80 && c.B < 80; }

        // ---- total-station control-panel tile ----
        [Fact]
        public void ControlPanelTile_TapRaisesClick()
        {
            IGCBitmapButtonControl tile = Ui.Run(() => Ui.Factory.CreateLaserControlPanelButton());
            Control f = Host(tile, 160, 120);
            int clicks = 0;
            List<string> mouse = new List<string>();
            // The handlers are attached after Host, so only the test's own tap is counted.
            tile.Click += (s, e) => clicks++;
            tile.MouseDown += (s, e) => mouse.Add("down");
            tile.MouseUp += (s, e) => mouse.Add("up");
            Ui.Click((Control)tile, new Point(40, 40));
            Assert.Equal(1, clicks);
            // Exactly one click, with mouse-down raised before mouse-up.
            Assert.Equal(new[] { "down", "up" }, mouse);
            // The tile takes the full width allowed by Host's maximum of 160.
            Assert.Equal(160, Ui.Run(() => tile.Width));
            Ui.AssertNoErrors();
            Close(f);
        }

        [Fact]
        public void ControlPanelTile_DrawsItsPromptOnTopBlackOrGreyWhenDisabled()
        {
            IGCBitmapButtonControl tile = Ui.Run(() => Ui.Factory.CreateLaserControlPanelButton());
            Control f = Host(tile, 160, 120);
            Func<Func<Color, bool>, Rectangle> promptInk = match =>
            {
                // The tile is cropped by 3 px on every side and to its top third: a 160 × 120 tile
                // gives the rectangle (3, 3, 154, 37).
                using (Bitmap b = Ui.Shot((Control)tile))
                using (Bitmap top = b.Clone(new Rectangle(3, 3, b.Width - 6, b.Height / 3 - 3), b.PixelFormat))
                    return Find(top, match);
            };
            // Black ink is any pixel with all three channels under 60.
            Assert.False(promptInk(c => c.R < 60 && c.G < 60 && c.B < 60).IsEmpty, "no black prompt");
            Ui.Run(() => tile.Enabled = false);
            Ui.Pump(100);
            // Disabled, no black pixel may remain in the prompt area, while pixels of exactly
            // (160, 160, 160) must appear.
            Assert.True(promptInk(c => c.R < 60 && c.G < 60 && c.B < 60).IsEmpty, "black text while disabled");
            Assert.False(promptInk(c => c.R == 160 && c.G == 160 && c.B == 160).IsEmpty, "no grey prompt");
            Ui.AssertNoErrors();
            Close(f);
        }

        // ---- GNSS sky plot ----
        private static gpsSvOutputData Sky(int prn, double elevDeg, double aziDeg)
        {
            // One valid satellite, healthy and used in the position, with elevation and azimuth
            // converted from degrees to radians.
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
            IGCSatelliteViewControl view = Ui.Run(() => Ui.Factory.CreateSatelliteViewControl());
            Control f = Host(view, 300, 300);
            // The elevation mask is set before the data, and the checks use the mask circle it
            // gives.
            Ui.Run(() => { view.SetElevationMask(30); view.SetSvOutputData(Sky(60, elev, azi)); });
            Ui.Pump(100);
            using (Bitmap b = Ui.Shot((Control)view))
            {
                Rectangle label = Find(b, IsRed);
                Assert.False(label.IsEmpty, "no GLONASS label drawn");
                // The label may start from 1 px before to 4 px after the expected left, and from 1
                // px above to 6 px below the expected top; for elevation 30 at azimuth 0, its left
                // must lie in 244..249.
                Assert.InRange(label.Left, x + 5 - 1, x + 5 + 4);
                Assert.InRange(label.Top, y - 14 - 1, y - 14 + 6);
            }
            Ui.AssertNoErrors();
            Close(f);
        }

        // ---- total-station level ----
        [Fact]
        public void Level_TakesTheTiltReadings()
        {
            IGCLevelControl level = Ui.Run(() => Ui.Factory.CreateLevelControl());
            Control f = Host(level, 400, 400);
            // The first value comes back as Trunnion and the second as Sighting, compared exactly.
            Ui.Run(() => level.SetTiltData(0.001, -0.002));
            Ui.Pump(100);
            Assert.Equal(0.001, Ui.Run(() => level.Trunnion));
            Assert.Equal(-0.002, Ui.Run(() => level.Sighting));
            Ui.AssertNoErrors();
            Close(f);
        }

        // ---- GNSS tilt e-bubble ----
        [Fact]
        public void TiltBubble_TapRaisesClickedWithTheTiltThere()
        {
            // The document manager's application is set only when nothing has set it yet.
            if (GCDocumentManager.Instance.Application == null)
                GCDocumentManager.Instance.Application = MainUIClass.Application; // the host's part
            // The bubble is marked calibrated before the control is created.
            GPSInterface.TheReceivers.TiltState.BubbleCalibrated = true;
            IGCTiltBubbleControl control = Ui.Run(() => Ui.Factory.CreateTiltEbubbleControl());
            Control f = Host(control, 200, 200);
            // An antenna height of 2.0 and a small x tilt are set before the taps.
            Ui.Run(() => { control.TiltBubbleDrawer.SetAntennaHeight(2.0); control.TiltBubbleDrawer.SetTilt(0.001, 0.0); });
            Ui.Pump(100);
            List<BubbleClickedEventArgs> clicks = new List<BubbleClickedEventArgs>();
            // Only the taps after this point are recorded.
            control.TiltBubbleDrawer.Clicked += (s, e) => clicks.Add(e);

            Ui.Click((Control)control, new Point(90, 90));
            // The second tap is 20 px right of and 20 px above the first.
            Ui.Click((Control)control, new Point(110, 70));
            Assert.Equal(2, clicks.Count);

            // 96 dpi, sensitivity 2 (x 30"): pixels per radian
            double ppa = 96 / 25.4 / (2 * 0.0001454441043328608);
            // Only the difference between the two taps is compared, so the bubble's own tilt and
            // centre drop out.
            Assert.Equal(-20 / ppa, clicks[1].X - clicks[0].X, 9);   // right = negative x tilt
            Assert.Equal(-20 / ppa, clicks[1].Y - clicks[0].Y, 9);   // up = negative y tilt
            // and the tilt of a tap goes back to the tapped point
            TiltBubbleDrawer drawer = (TiltBubbleDrawer)control.TiltBubbleDrawer;
            int x, y;
            // TiltToScreen turns the tilt back into screen pixels; the second tap's point must
            // come back within 1 px.
            drawer.TiltToScreen(clicks[1].X, clicks[1].Y, out x, out y);
            Assert.InRange(x, 109, 111);
            Assert.InRange(y, 69, 71);

            // the tilt angle and the error it causes are written under the bubble
            Func<int> textInk = () =>
            {
                // The control is redrawn before each count, so the count reflects the texts set at
                // that moment.
                Ui.Run(() => ((Control)control).Refresh());
                int h = Ui.Run(() => ((Control)control).Height);
                // Counts dark pixels, brightness under 0.3, in the bottom 8 px rows, 200 px
                // across.
                return Ui.Count((Control)control, new Rectangle(0, h - 8, 200, 8), c => c.GetBrightness() < 0.3f);
            };
            // The count with no tilt text set is the baseline for the check below.
            int none = textInk();
            GnssSensorTiltState.TiltAngleText = NLSmartString.FromFixedText("2.5°");
            GnssSensorTiltState.TiltErrorText = NLSmartString.FromFixedText("0.087 m");
            try
            {
                // More than 20 extra dark pixels must appear once both texts are set.
                Assert.True(textInk() > none + 20, "no tilt text shown");
            }
            finally
            {
                // The texts are static, so they are set back to null even when the check fails.
                GnssSensorTiltState.TiltAngleText = GnssSensorTiltState.TiltErrorText = null;
            }
            Ui.AssertNoErrors();
            Close(f);
        }


        [Fact]
        public void TiltBubbleOnMap_TapsOnItsIconsMinimizeAndRestoreIt()
        {
            if (GCDocumentManager.Instance.Application == null)
                GCDocumentManager.Instance.Application = MainUIClass.Application; // the host's part
            GPSInterface.TheReceivers.TiltState.BubbleCalibrated = true;
            Ui.Run(() =>
            {
                // the host's map renderer draws the operation and hands it the taps on the map
                IGCTiltBubbleDrawOperation op = Ui.Factory.CreateTiltBubbleDrawOperation();
                StandInMap map = new StandInMap();
                // The map has no window control, only a 480 × 300 window size, which also gives
                // the bubble's rectangle.
                map.SetWindowControl(null, 480, 300);
                map.AddDrawingOperations(op);
                Rectangle rect = ((VGATiltBubbleMapDrawOperation)op).GetBubbleRect(map.WindowSize);
                using (Bitmap b = new Bitmap(480, 300))
                using (Graphics g = Graphics.FromImage(b))
                {
                    // The operation is drawn before any tap, and drawn again after minimizing,
                    // since which taps it takes follows what it last drew.
                    map.DrawOperationsOn(g);
                    // A tap 5 px left of the bubble is not taken.
                    Assert.False(map.HandleTap(rect.Left - 5, rect.Top + 5, false));        // beside it: not taken
                    Assert.True(map.HandleTap(rect.Right - 14, rect.Top + 12, false));      // the minimize icon (top right)
                    // The minimized state is static, and the restore tap sets it back to false
                    // before the test ends.
                    Assert.True(TiltBubbleDrawer.bMinimizeLevelBubble);
                    map.DrawOperationsOn(g);
                    // Once minimized, the minimize icon's spot no longer takes a tap.
                    Assert.False(map.HandleTap(rect.Right - 14, rect.Top + 12, false));     // minimized: only the restore icon
                    // The restore icon sits 3 px in from the bubble's bottom right corner.
                    Assert.True(map.HandleTap(rect.Right - 3, rect.Bottom - 3, false));     // the restore icon (bottom right)
                    Assert.False(TiltBubbleDrawer.bMinimizeLevelBubble);
                }
            });
            Ui.AssertNoErrors();
        }

        // ---- joystick ----
        [Fact]
        public void Joystick_PadTapRaisesItsActionAndSearchCallsItsHandler()
        {
            IGCJoystickControl joy = Ui.Run(() => Ui.Factory.CreateJoystickControl());
            Control f = Host(joy, 560, 330);
            int up = 0, search = 0;
            joy.UpMouseDown += () => up++;
            joy.AddSearchButtonHandler((s, e) => search++);
            // Exactly one up action and one search follow from the three taps, which shows the hub
            // tap raised neither.
            Ui.Click((Control)joy, new Point(280, 130)); // the hub: no pad
            Ui.Click((Control)joy, new Point(280, 30));  // the up pad (polygon at (150, 0) in landscape)
            Ui.Click((Control)joy, new Point(488, 303)); // Search
            Assert.Equal(1, up);
            Assert.Equal(1, search);
            Ui.AssertNoErrors();
            Close(f);
        }

        /// <summary>
        /// A step is 20, clamped to 0..100: 50 + 20 = 70, 90 + 20 is held at 100 with one change,
        /// 100 stays at 100 with no event, 10 − 20 is held at 0, and 0 stays at 0.
        /// </summary>
        [Theory]
        // vertical bar: plus at (428,14), minus at (428,205), 32x32; steps of 20 within 0..100
        [InlineData(50, true, 70, 1)]
        [InlineData(90, true, 100, 1)]
        [InlineData(100, true, 100, 0)]
        [InlineData(10, false, 0, 1)]
        [InlineData(0, false, 0, 0)]
        public void Joystick_PlusMinusStepTheSpeedWithinItsRange(int start, bool plus, int expected, int changes)
        {
            IGCJoystickControl joy = Ui.Run(() => Ui.Factory.CreateJoystickControl());
            Control f = Host(joy, 560, 330);
            // The starting value is set before the handler is attached, so setting it is not
            // counted as a change.
            Ui.Run(() => joy.VerticalValue = start);
            int changed = 0;
            joy.VerticalValueChanged += () => changed++;
            // Each tap hits the middle of its 32 × 32 button: (428 + 16, 14 + 16) for plus, (428 +
            // 16, 205 + 16) for minus.
            Ui.Click((Control)joy, plus ? new Point(444, 30) : new Point(444, 221));
            Assert.Equal(expected, Ui.Run(() => joy.VerticalValue));
            Assert.Equal(changes, changed);
            Ui.AssertNoErrors();
            Close(f);
        }

        // ---- GPS receiver soft panel ----
        [Fact]
        public void SoftPanel_KeyTapRaisesItsKeyAndTheDisplayShowsTheImage()
        {
            IGCGpsBrimetoSoftPanelControl panel = Ui.Run(() => Ui.Factory.CreateGpsBrimetoSoftPanelControl());
            Control f = Host(panel, 480, 300);
            List<SoftPanelButtonPressedArgs.SoftPanelKeys> keys = new List<SoftPanelButtonPressedArgs.SoftPanelKeys>();
            panel.SoftPanelKeyPressed += (s, e) => keys.Add(e.Key);
            // The key is found by name through all nested controls, and the tap lands in its
            // middle.
            Control one = Ui.Run(() => ((Control)panel).Controls.Find("_buttonOne", true)[0]);
            Ui.Click(one, new Point(one.Width / 2, one.Height / 2));
            // Single fails unless exactly one key was raised, and returns it.
            Assert.Equal(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_ONE, Assert.Single(keys));

            // The image is 160 characters: "SPS Rover" padded to 40, the characters 40–79 all W,
            // 80–159 blank, so the cursor index 79 names the last W.
            char[] image = "SPS Rover".PadRight(40).ToCharArray();
            Array.Resize(ref image, 160);
            for (int i = 40; i < 160; i++) image[i] = i < 80 ? 'W' : ' ';
            Ui.Run(() => panel.SetSoftPanelImage(image, 79));
            Ui.Pump(100);
            Control display = Ui.Run(() => ((Control)panel).Controls.Find("_statusPanel", true)[0]);
            using (Bitmap b = Ui.Shot(display))
            {
                // The display must show some pixels darker than 90 in every channel.
                Assert.False(Find(b, c => c.R < 90 && c.G < 90 && c.B < 90).IsEmpty, "no text on the display");
            }
            // A key's caption, a line taller than the key, shows clipped.
            using (Bitmap b = Ui.Shot(one))
            using (Bitmap inner = b.Clone(new Rectangle(3, 3, b.Width - 6, b.Height - 6), b.PixelFormat))
                Assert.False(Find(inner, c => c.GetBrightness() < 0.35f).IsEmpty, "no caption on the key");
            // The display's font is fixed-pitch: the cursor (it blinks, shown by one of two images) lies on the
            // character it names, the last of the row of W's: its middle within the last cell the row's ink ends in.
            using (Bitmap a = Ui.Shot(f))
            {
                // The same image is set again between two shots; the pixels that differ between
                // them are taken as the cursor's, which needs the two shots to catch the cursor in
                // different images.
                Ui.Run(() => panel.SetSoftPanelImage(image, 79));
                Ui.Pump(100);
                using (Bitmap b = Ui.Shot(f))
                {
                    Rectangle cursor = Rectangle.Empty;
                    for (int x = 0; x < a.Width; x++)
                        for (int y = 0; y < a.Height; y++)
                            if (a.GetPixel(x, y) != b.GetPixel(x, y))
                                cursor = Rectangle.Union(cursor.IsEmpty ? new Rectangle(x, y, 1, 1) : cursor, new Rectangle(x, y, 1, 1));
                    Assert.False(cursor.IsEmpty, "no cursor on the panel");
                    // The shot that is brighter at the cursor's corner is taken as the one without
                    // the cursor drawn over the text.
                    Bitmap plain = a.GetPixel(cursor.X, cursor.Y).GetBrightness() > b.GetPixel(cursor.X, cursor.Y).GetBrightness() ? a : b;
                    // The rightmost x before the display's right edge with dark ink in the
                    // cursor's rows is where the row of W's ends.
                    int end = Enumerable.Range(0, Ui.Run(() => display.Right) - 1).Last(x => Enumerable.Range(cursor.Top, cursor.Height).Any(y => plain.GetPixel(x, y).GetBrightness() < 0.35f));
                    // The cursor's middle must lie within one cursor width left of that end: a 10
                    // px cursor with the ink ending at 300 needs its middle in 290..300.
                    Assert.InRange(cursor.Left + cursor.Width / 2, end - cursor.Width, end);
                }
            }
            Ui.AssertNoErrors();
            Close(f);
        }

        // ---- stakeout guide, drawn by the map the panel shows ----
        private static IGCDetailModeDrawOperation Guide(double targetX, double targetY, NLLocation instrument = null)
        {
            // The instrument location is set only when given, which the total-station test does
            // and the GPS tests do not.
            IGCDetailModeDrawOperation guide = Ui.Factory.CreateDetailModeDrawOperation(false);
            guide.Enable = true;
            if (instrument != null)
                guide.InstLocation = instrument;
            guide.UserLocation = new NLLocation(0, -1);   // the user walks north: the heading comes from the two locations
            guide.UserLocation = new NLLocation(0, 0);
            guide.TargetLocation = new NLLocation(targetX, targetY);
            return guide;
        }

        private static Rectangle StakeoutInk(double targetX, double targetY, NLLocation instrument = null)
        {
            // A 400 × 300 StandInMap draws the guide on a white bitmap, and the box of every pixel
            // with brightness under 0.3 is returned.
            return Ui.Run(() =>
            {
                StandInMap map = new StandInMap();
                map.SetWindowControl(null, 400, 300);
                map.AddDrawingOperations(Guide(targetX, targetY, instrument));
                using (Bitmap b = new Bitmap(400, 300))
                {
                    using (Graphics g = Graphics.FromImage(b))
                    {
                        g.Clear(Color.White);
                        map.DrawOperationsOn(g);
                    }
                    return Find(b, c => c.GetBrightness() < 0.3f);
                }
            });
        }

        [Fact]
        public void Stakeout_GpsLabelsTheEastDeltaOnTheSideAwayFromTheTarget()
        {
            // Targets (3, 4) and (−3, 4) lie ahead of the user standing at the origin and facing
            // north.
            Rectangle right = StakeoutInk(3, 4);   // ahead right: north-east, east label left of the arrow
            Rectangle left = StakeoutInk(-3, 4);   // ahead left: north-west, east label right of the arrow
            Assert.False(right.IsEmpty, "nothing drawn");
            // With the east label left of the arrow, the north-east drawing reaches further left
            // than the north-west one.
            Assert.True(right.Left < left.Left, "NE " + right + " vs NW " + left);

            // On a panel map the frame hands itself to the guide: the east label keeps left of the map buttons, all shown.
            IGCPanelMapControl panel = Ui.Run(() => Ui.Factory.CreatePanelMapControl(false, false, false));
            StandInMap map = new StandInMap();
            Ui.Run(() => panel.Map = map);
            // The frame is the panel's own map frame, which the shot is taken of.
            Control f = Host(panel, 400, 300), frame = (Control)((VGAPanelMapControl)panel).MapFrame;
            Ui.Run(() =>
            {
                panel.AddDrawingOperations(Guide(-3, 4));
                // The frame's Paint handler draws the map's operations on it.
                frame.Paint += (s, e) => map.DrawOperationsOn(e.Graphics);   // the host's renderer draws on the frame
                frame.Invalidate();
            });
            Ui.Pump(200);
            using (Bitmap b = Ui.Shot(frame))
                Assert.InRange(Find(b, c => c.GetBrightness() < 0.3f).Width, left.Width - 2, left.Width + 2);
            Close(f);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void Stakeout_TotalStationGuidesDownAndOutSeenFromTheInstrument()
        {
            // The instrument stands 10 units south of the user.
            NLLocation instrument = new NLLocation(0, -10);
            Rectangle right = StakeoutInk(2, 0, instrument);   // out to the right: south-west, west label right of the arrow
            Rectangle left = StakeoutInk(-2, 0, instrument);   // out to the left: south-east, east label left of the arrow
            Assert.False(right.IsEmpty, "nothing drawn");
            // With the west label right of the arrow, the south-west drawing reaches further right
            // than the south-east one.
            Assert.True(right.Right > left.Right, "SW " + right + " vs SE " + left);
            Ui.AssertNoErrors();
        }

        // ---- 2-D map panel ----
        /// <summary>In a workflow panel, as the host shows it: the zoom buttons, a drag, the zoom window and the
        /// arrow keys (Shift+Up/Down zoom) reach the map; the finalizer's Dispose(false) leaves the frame alone.</summary>
        [Fact]
        public void PanelMap_InAWorkflowPanelButtonsDragsAndKeysReachTheMap()
        {
            StandInMap map = new StandInMap();
            PanelBasedWorkflow workflow = new PanelBasedWorkflow(NLSmartString.FromFixedText("Stakeout"));
            workflow.AddTask(new WorkflowPanelTask(NLSmartString.FromFixedText("Map")));
            VGAPanelMapControl panel = null;
            // The dialog and its page are built, opened and activated before ShowDialog.
            VGAWorkflowDialog dlg = Ui.Run(() =>
            {
                VGAWorkflowDialog d = (VGAWorkflowDialog)Ui.Factory.CreateWorkflowDialog(workflow, true);
                panel = (VGAPanelMapControl)Ui.Factory.CreatePanelMapControl(false, false, false);
                panel.Map = map;
                VGAExpandablePanel page = (VGAExpandablePanel)d.AddExpandablePanel(workflow.Tasks[0]);
                page.AddControl(panel);
                page.Open();
                page.Activate();
                return d;
            });
            // ShowDialog is modal and does not return until the dialog is closed at the end of the
            // test.
            Ui.Begin(() => dlg.ShowDialog(Ui.MainForm));
            Ui.WaitFor(() => dlg.Visible);
            Ui.Run(() => dlg.RefreshDisplay());
            Ui.Pump(200);
            Control frame = (Control)panel.MapFrame;
            // Buttons are found by name through every nested control of the panel, and tapped at
            // (20, 20).
            Func<string, Control> button = name => Ui.Run(() => panel.Controls.Find(name, true)[0]);
            Action<string> tap = name => Ui.Click(button(name), new Point(20, 20));
            double scale = map.Scale;
            tap("buttonZoomIn");
            Assert.Equal(scale / 2, map.Scale, 9);
            tap("buttonZoomOut");
            tap("buttonZoomOut");
            // Zoom in halves the scale, and the two zoom-outs from scale/2 give scale × 2.
            Assert.Equal(scale * 2, map.Scale, 9);

            // A drag pans the map with the finger; with the zoom window pressed it zooms to the dragged rectangle.
            Point at = Ui.Run(() => frame.PointToScreen(new Point(100, 100)));
            string drag = "mousemove {0} {1} mousedown 1 mousemove {2} {3} mousemove {4} {5} mouseup 1";
            int redraws = map.RedrawCount;
            // The drag moves 40 px right and 20 px down in two steps.
            Ui.XDo(string.Format(drag, at.X, at.Y, at.X + 20, at.Y + 10, at.X + 40, at.Y + 20));
            // The centre moves against the drag: (−40, +20) pixels at the current scale, checked
            // right after the moves without a wait.
            Assert.Equal(new[] { -40 * map.Scale, 20 * map.Scale }, new[] { map.Center.x, map.Center.y });
            // Only a redraw after the button is released proves the pan was finished.
            Ui.WaitFor(() => map.RedrawCount > redraws); // released, the panned map is drawn anew
            tap("buttonZoomWindow");
            Ui.XDo(string.Format(drag, at.X, at.Y, at.X + 30, at.Y + 20, at.X + 60, at.Y + 40));
            // A 60 × 40 px drag in zoom-window mode zooms in, so the scale falls below the one
            // first read.
            Ui.WaitFor(() => map.Scale < scale);

            // Arrow keys to the tapped map: Up pans north by a tenth, Shift+Up zooms in, Shift+Down out.
            Ui.Click(frame, new Point(50, 50));
            Ui.Run(() => map.ZoomFull());
            scale = map.Scale;
            Ui.Keys(dlg, "Up");
            Ui.WaitFor(() => map.Center.y > 0);
            // Up leaves x exactly 0.
            Assert.Equal(0, map.Center.x);
            Ui.Run(() => map.ZoomFull());
            Ui.XDo("keydown Shift_L key Up keyup Shift_L");
            Ui.WaitFor(() => map.Scale != scale);
            // Shift+Up halves the scale and leaves the centre where it was; Shift+Down then brings
            // back the first scale.
            Assert.Equal(new[] { 0, 0, scale / 2 }, new[] { map.Center.x, map.Center.y, map.Scale });
            Ui.XDo("keydown Shift_L key Down keyup Shift_L");
            Ui.WaitFor(() => map.Scale == scale);

            // The finalizer's path (Dispose(false)) must not dispose the frame: that throws when the program ends.
            typeof(VGAPanelMapControl).GetMethod("Dispose", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
                null, new[] { typeof(bool) }, null).Invoke(panel, new object[] { false });
            // The panel still holds the same frame, undisposed.
            Assert.Same(frame, panel.MapFrame);
            Assert.False(frame.IsDisposed);
            // The dialog is closed first and then handed to the factory's DestroyWorkflowDialog.
            Ui.Run(() => dlg.Close());
            Ui.Run(() => Ui.Factory.DestroyWorkflowDialog(dlg));
            Ui.AssertNoErrors();
        }

        /// <summary>A value entered on a page below its map: Enter hands it to the workflow dialog to verify.</summary>
        [Fact]
        public void PanelMap_AValueEnteredOnItsPageIsVerifiedByTheDialog()
        {
            PanelBasedWorkflow workflow = new PanelBasedWorkflow(NLSmartString.FromFixedText("Stakeout"));
            workflow.AddTask(new WorkflowPanelTask(NLSmartString.FromFixedText("Map")));
            Control entry = null;
            int verified = 0;
            VGAWorkflowDialog dlg = Ui.Run(() =>
            {
                VGAWorkflowDialog d = (VGAWorkflowDialog)Ui.Factory.CreateWorkflowDialog(workflow, true);
                VGAPanelMapControl panel = (VGAPanelMapControl)Ui.Factory.CreatePanelMapControl(false, false, false);
                panel.Map = new StandInMap();
                entry = (Control)Ui.Factory.CreateEditableTextControl();
                VGAExpandablePanel page = (VGAExpandablePanel)d.AddExpandablePanel(workflow.Tasks[0]);
                page.AddControl(panel);
                // The entry is added to the page after the map.
                page.AddControl((IGCUIControl)entry);
                page.Open();
                page.Activate();
                // Each verification the dialog raises is counted.
                d.OnVerifyData += (s, e) => verified++;
                return d;
            });
            Ui.Begin(() => dlg.ShowDialog(Ui.MainForm));
            Ui.WaitFor(() => dlg.Visible);
            Ui.Run(() => dlg.RefreshDisplay());
            Ui.Pump(200);
            // The tap goes to the TextBox inside the entry, which takes the keys.
            Ui.Click(Ui.Run(() => entry.Controls.OfType<TextBox>().Single()), new Point(5, 5));
            Ui.Keys(dlg, "7", "Return");
            // Typing 7 and Return must raise exactly one verification.
            Ui.WaitFor(() => verified == 1);
            Ui.Run(() => dlg.Close());
            Ui.Run(() => Ui.Factory.DestroyWorkflowDialog(dlg));
            Ui.AssertNoErrors();
        }

        [Theory]
        // keys as the page's container hands them on (VGAExpandablePanel / workflow dialog → HandleKeyDown)
        [InlineData(Keys.Up, 0, 48.9, 1.0)]       // pans north by a tenth of the shown width (489 px)
        [InlineData(Keys.Left, -48.9, 0, 1.0)]
        [InlineData(Keys.Up | Keys.Shift, 0, 0, 0.5)]   // Shift+Up zooms in
        [InlineData(Keys.Down | Keys.Shift, 0, 0, 2.0)]
        public void PanelMap_KeysPanAndZoomTheMap(Keys keys, double dx, double dy, double scale)
        {
            VGAPanelMapControl panel = (VGAPanelMapControl)Ui.Run(() => Ui.Factory.CreatePanelMapControl(false, false, false));
            StandInMap map = new StandInMap();
            Ui.Run(() => panel.Map = map);
            Control f = Host(panel, 480, 300);
            // Hosted at a maximum of 480 × 300, the map's window is 489 wide, so a tenth is 48.9.
            Assert.Equal(489, map.WindowSize.Width);
            // HandleKeyDown is called directly, as the page's container calls it, so no keyboard
            // focus is needed.
            Ui.Run(() => panel.HandleKeyDown(new KeyEventArgs(keys)));
            Assert.Equal(dx, map.Center.x, 6);
            Assert.Equal(dy, map.Center.y, 6);
            Assert.Equal(scale, map.Scale, 9);

            // a subscriber that takes the key leaves the map alone
            Ui.Run(() => panel.KeyDownActions += (s, e) => e.Handled = true);
            // A second Up would move the centre to 97.8; with the subscriber it stays at 48.9, and
            // the scale stays where the first call left it.
            Ui.Run(() => panel.HandleKeyDown(new KeyEventArgs(keys)));
            Assert.Equal(dx, map.Center.x, 6);
            Assert.Equal(scale, map.Scale, 9);
            Ui.AssertNoErrors();
            Close(f);
        }

        // ---- 3-D map panel ----
        [Fact]
        public void Panel3DMap_HandsItsDataToTheFrameAndPlacesIt()
        {
            StandIn3DViewMapFrame frame = Ui.Run(() => new StandIn3DViewMapFrame());
            // The frame is created first and handed to the factory.
            IGCPanel3DMapControl panel = Ui.Run(() => Ui.Factory.CreatePanel3DMapControl(frame));
            // The file name and the location are set before the panel is hosted.
            Ui.Run(() =>
            {
                panel.SetMeasuredSurfaceTTMFileName("/tmp/measured.ttm");
                panel.SetCurrentMapLocation(new NLLocation(10, 20));
            });
            Control f = Host(panel, 480, 300);
            // The panel passes both values on to the frame.
            Assert.Equal("/tmp/measured.ttm", frame.MeasuredSurfaceTTMFileName);
            Assert.Equal(20, frame.CurrentMapLocation.y);
            // The frame is placed inside the panel, taking its full width of 480 and the panel's
            // height.
            Assert.Same(panel, Ui.Run(() => frame.Parent));
            Assert.Equal(new Size(480, Ui.Run(() => ((Control)panel).Height)), Ui.Run(() => frame.Size));
            Ui.AssertNoErrors();
            Close(f);
        }
    }
}
