// Status-bar icons, topbars, toolbars, the FXL toolbar, the lightbar and the dashboard, each made
// through the factory and placed on the main form as the host does, driven by real clicks.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Sounds;
using Brimeto.SCS900.Framework.WorkflowArgs;
using Brimeto.SCS900.Testing.API;
using Brimeto.SCS900.UI;
using Xunit;

namespace Brimeto.SCS900.UI.VGA.Tests
{
    /// <summary>
    /// Every test shares the one main form and factory that Ui exposes. Each test that changes the
    /// status bar, topbars, leftbars, factory blink flags or a static option puts them back in a
    /// finally block, so the next test starts from the same layout and flags.
    /// </summary>
    public class BarTests
    {
        // ---------------------------------------------------------------- status bar

        [Fact]
        public void StatusBar_EachIconLandsInItsOwnPlaceAndATapOnTheGpsIconRaisesThePartTapped()
        {
            VGAMainForm form = Ui.MainForm;
            BaseUIControlFactory f = Ui.Factory;
            List<int> gpsParts = new List<int>();
            // The six icons are made and placed inside one Ui.Run, which returns the array to the
            // test. The GPS icon's callback appends each tapped part index to gpsParts, so the
            // list keeps the order of the taps.
            IGCStatusBarItem[] items = Ui.Run(() =>
            {
                IGCStatusBarItem[] list =
                {
                    f.CreateModeStatusItem(null),
                    f.CreateGPSStatusItem(part => gpsParts.Add(part)),
                    f.CreateBatteryStatusItem(null),
                    f.CreateWANStatusItem(null),
                    f.CreateSurfaceMeasurePointStatusItem(),
                    f.CreateMeasureCtrlPtStatusItem(true),
                };
                // The old icons are removed first, so only these six are on the bar.
                // RestoreStatusBar later puts the three-icon bar back.
                form.RemoveStatusBars();
                form.AddStatusBarItems(list);
                return list;
            });
            // Index 1 is the GPS icon because of the order of the array above. The lefts array
            // below follows the same order.
            Control gps = (Control)items[1];
            // All six bounds are read in one Ui.Run call, so they come from the same layout pass.
            Rectangle[] bounds = Ui.Run(() => items.Select(i => ((Control)i).Bounds).ToArray());

            // These are the expected left edges in the creation order: mode, GPS connection,
            // battery, WAN, then the surface measure point icon at StatusbarFeatureLeft and the
            // control point icon at StatusbarFeature1Left.
            int[] lefts =
            {
                BaseUIControlFactory.StatusbarModeLeft, BaseUIControlFactory.StatusbarConnectionLeft,
                BaseUIControlFactory.StatusbarBatteryLeft, BaseUIControlFactory.StatusbarWanLeft,
                BaseUIControlFactory.StatusbarFeatureLeft, BaseUIControlFactory.StatusbarFeature1Left,
            };
            // Comparing the whole X array checks both that each left edge is right and that the
            // icons come in the right order.
            Assert.Equal(lefts, bounds.Select(b => b.X).ToArray());
            // The nested loops check every one of the 15 pairs of the six rectangles (6 × 5 / 2)
            // for overlap. The failure message shows the two rectangles that clash.
            for (int i = 0; i < bounds.Length; i++)
                for (int j = i + 1; j < bounds.Length; j++)
                    Assert.False(bounds[i].IntersectsWith(bounds[j]), bounds[i] + " overlaps " + bounds[j]);

            // The GPS icon has three parts (satellites, connection, correction): a tap on the last gives 2.
            Ui.Click(gps, new Point(bounds[1].Width * 5 / 6, bounds[1].Height / 2));
            // A point at one sixth of the width falls in the first third of the icon. For a 90-px
            // icon, x = 75 lies in 60–89 (part 2) and x = 15 lies in 0–29 (part 0). So the
            // recorded list must be 2 then 0.
            Ui.Click(gps, new Point(bounds[1].Width / 6, bounds[1].Height / 2));
            Assert.Equal(new[] { 2, 0 }, gpsParts);
            // while the last part is held, it shows gold in its own third of the icon
            Point held = Ui.Run(() => gps.PointToScreen(new Point(bounds[1].Width * 5 / 6, bounds[1].Height / 2)));
            // The button is pressed with a raw mousedown and held, not tapped, so the pressed look
            // stays on screen while the pixels are counted.
            Ui.XDo("mousemove " + held.X + " " + held.Y + " mousedown 1");
            // The pause lets the pressed state be painted before the icon is sampled.
            Ui.Pump(200);
            Func<Color, bool> gold = c => c.ToArgb() == Color.Gold.ToArgb();
            // Integer division sets the thirds. For a width of 91, third = 30, so the left
            // rectangle covers x 0–59 and the right rectangle covers x 60–89.
            int third = bounds[1].Width / 3;
            int goldLeft = Ui.Count(gps, new Rectangle(0, 0, 2 * third, bounds[1].Height), gold);
            int goldRight = Ui.Count(gps, new Rectangle(2 * third, 0, third, bounds[1].Height), gold);
            // The button is released before any assert, so a failing check does not leave the
            // mouse held down for later tests.
            Ui.XDo("mouseup 1");
            Assert.Equal(0, goldLeft);
            Assert.True(goldRight > 0);
            RestoreStatusBar(form);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void StatusBar_EveryIconTheFactoryMakesTakesTheHostsUpdatesOnTheMainForm()
        {
            VGAMainForm form = Ui.MainForm;
            BaseUIControlFactory f = Ui.Factory;
            Ui.Run(() =>
            {
                // This array holds 23 icons, one from each status-bar factory method used here.
                // The indexes cast below depend on this order: 0 mode, 1 GPS, 2 TS, 3 battery, 4
                // remote assistance, 5 heartbeat, 6 WAN, 7 FXL and 11 random/fixed stakeout.
                IGCStatusBarItem[] all =
                {
                    f.CreateModeStatusItem(null), f.CreateGPSStatusItem(null), f.CreateTSStatusItem(null),
                    f.CreateBatteryStatusItem(null), f.CreateRemoteAssistanceStatusItem(null), f.CreateHeartbeatStatusItem(null),
                    f.CreateWANStatusItem(null), f.CreateFxlStatusItem(), f.CreateChangeStakeLineMethodStatusItem(),
                    f.CreateSurfaceMeasurePointStatusItem(), f.CreateNonSurfaceMeasurePointStatusItem(),
                    f.CreateRandomFixedStakeoutItem(), f.CreateMeasureSurfaceLineStatusItem(), f.CreateMeasureNonSurfaceLineStatusItem(),
                    f.CreateMeasureCtrlPtStatusItem(false), f.CreateStakeoutRoadFeatureStatusItem(true),
                    f.CreateStakeoutRoadCatchPointStatusItem(false), f.CreateStakeoutRoadLocationStatusItem(false),
                    f.CreateStakeoutFeatureStatusItem(true), f.CreateStakeoutCatchPointStatusItem(false),
                    f.CreateStakeoutSideSlopeStatusItem(false), f.CreateCheckFeatureStatusItem(false, CheckMeasurementType.TBMCheckAsBuiltPipe),
                    f.CreateNoConnectionItem(),
                };
                form.RemoveStatusBars();
                form.AddStatusBarItems(all);
                ((VGAStatusbarModeItem)all[0]).SetMeasureMode(Brimeto.SCS900.Framework.Position.MEASUREMODE.Vehicle, true);
                // The GPS setters feed the satellite count, connection, correction type and
                // status, and precision values. The picture is only redrawn later by
                // UpdatePicture.
                VGAStatusBarGPSItem gps = (VGAStatusBarGPSItem)all[1];
                gps.SetGPSNumber(12);
                gps.SetGPSConnection(true);
                gps.SetGPSCorrectionMethod(Brimeto.SCS900.Framework.Position.GPSCorrectionTypes.GPS_RADIO_CORRECTION);
                gps.SetCorrectionMethodStatus(true);
                gps.SetPrecision(NLSmartString.FromFixedText("0.012"), NLSmartString.FromFixedText("0.020"),
                    Brimeto.SCS900.Framework.Position.rtkSolutionType.RTK_SOLUTION_FIXED);
                ((VGAStatusBarTSItem)all[2]).SetStatusMode(Brimeto.SCS900.Framework.Position.TSStatusMode.CONNECTED | Brimeto.SCS900.Framework.Position.TSStatusMode.LOCKED);
                ((VGAStatusBarTSItem)all[2]).SetEDMMode(Brimeto.SCS900.Framework.Position.EDMMODE.TRACKING);
                VGAStatusBarBatteryItem battery = (VGAStatusBarBatteryItem)all[3];
                battery.SetDeviceBatteryStatus(int.MaxValue);     // AC power
                battery.SetControllerBattery1Status(60);
                battery.SetControllerBattery2Status(3);
                // This is a static flag, so it leaks into every later test unless the finally
                // block clears it. The IsActive check on the remote-assistance icon runs while it
                // is set.
                Brimeto.SCS900.Framework.Utilities.BrimetoAssistant.IsRunning = true;
                ((IGCStatusBarHeartbeatStatusItem)all[5]).SetStatus(HeartbeatUIStatuses.Blue);
                ((VGAStatusBarWANItem)all[6]).SetSignalStrength(70);
                ((VGAStatusBarFxlItem)all[7]).SetFxlCode(NLSmartString.FromFixedText("CL01"));
                ((VGAStatusBarRandomFixedStakeoutItem)all[11]).IsRandom = true;
                // Every icon is redrawn once, after all the setters, so each picture reflects the
                // values given above. The cast assumes every factory icon derives from
                // VGAStatusbarItem; if one did not, the cast would throw.
                foreach (IGCStatusBarItem item in all)
                    ((VGAStatusbarItem)item).UpdatePicture();
            });
            // The finally block clears the static assistant flag and restores the default bar even
            // when an assert fails.
            try
            {
                // The pause gives the form time to lay out and paint the newly added icons.
                Ui.Pump(300);
                // The bound is at least 23, the number of icons just added.
                Assert.True(Ui.Run(() => form.Controls.OfType<VGAStatusbarItem>().Count()) >= 23);
                // Single throws unless there is exactly one heartbeat icon, so this line also
                // rules out duplicates.
                Assert.True(Ui.Run(() => form.Controls.OfType<VGAStatusbarItem>().Single(i => i is IGCStatusBarHeartbeatStatusItem).IsActive));
                Assert.True(Ui.Run(() => form.Controls.OfType<VGAStatusbarItem>().Single(i => i is IGCStatusBarRemoteAssistanceItem).IsActive));
                // clearing an icon's background leaves its picture
                VGAStatusbarItem gpsItem = Ui.Run(() => form.Controls.OfType<VGAStatusBarGPSItem>().Single());
                // This is a precondition: the GPS icon must have a background before clearing it
                // means anything.
                Assert.NotNull(Ui.Run(() => gpsItem.BackgroundPicture));
                Ui.Run(() => gpsItem.ClearBackgroundPicture());
                // Both properties are read in one Ui.Run, so the pair comes from the same moment:
                // the background is gone and the picture remains.
                Assert.Equal(new[] { false, true }, Ui.Run(() => new[] { gpsItem.BackgroundPicture != null, gpsItem.Picture != null }));
            }
            finally
            {
                Brimeto.SCS900.Framework.Utilities.BrimetoAssistant.IsRunning = false;
                RestoreStatusBar(form);
            }
            Ui.AssertNoErrors();
        }

        [Fact]
        public void StatusBar_HeartbeatIconBlinksOnErrorWithTheFormsTimer()
        {
            VGAMainForm form = Ui.MainForm;
            // A 100-ms blink duration and interval fit several on/off cycles into the 3000-ms
            // polling window used below.
            IGCStatusBarHeartbeatStatusItem heartbeat = Ui.Run(() =>
            {
                IGCStatusBarHeartbeatStatusItem item = Ui.Factory.CreateHeartbeatStatusItem(null);
                item.BlinkDuration = 100;
                item.BlinkInterval = 100;
                // AddStatusBarItem adds to the bar that is already there. RestoreStatusBar in the
                // finally block removes it again.
                form.AddStatusBarItem(item);
                item.SetStatus(HeartbeatUIStatuses.Error);
                return item;
            });
            try
            {
                // Changes stops counting at 2, so a result of 2 means the picture went away and
                // came back (or the reverse) within 3 seconds.
                Assert.True(Changes(() => ((VGAStatusbarItem)heartbeat).Picture != null, 3000) >= 2, "the icon goes and comes back");
            }
            finally
            {
                RestoreStatusBar(form);
            }
            Ui.AssertNoErrors();
        }

        [Fact]
        public void StatusBar_GpsPrecisionIsDrawnRedOnlyWhileOutOfTolerance()
        {
            // Ui.MainForm is read inside Ui.Run only for its side effect; the value is discarded.
            Ui.Run(() => Ui.MainForm);
            BaseUIControlFactory f = Ui.Factory;
            // Each call builds a fresh GPS icon and disposes it afterwards, so the two calls below
            // share nothing but the factory flags. The finally block turns those flags off again.
            Func<bool, int> redPixels = outOfTolerance => Ui.Run(() =>
            {
                VGAStatusBarGPSItem gps = (VGAStatusBarGPSItem)f.CreateGPSStatusItem(null);
                try
                {
                    // The icon is never placed on the form, so it is sized here to the status
                    // bar's connection width and height before it is drawn.
                    gps.AdjustSize(BaseUIControlFactory.StatusbarConnectionWidth, BaseUIControlFactory.StatusbarHeight, null);
                    // The element named StatusbarGpsPrecision is clicked through the automation
                    // interface before the picture is drawn.
                    gps.AutomationClickButton(TestElementReference.Create(gps, "StatusbarGpsPrecision"), 0);
                    // Both blink flags belong to the factory, not the icon, so they are set to the
                    // same value here and reset in finally.
                    f.BlinkGpsOutOfToleranceOn = outOfTolerance;
                    f.BlinkGpsOutOfToleranceNow = outOfTolerance;
                    gps.UpdatePicture();
                    // A pixel counts as red when R > 200, G < 60 and B < 60. The overload used
                    // takes the whole picture and casts it to Bitmap.
                    return Count(gps.Picture.InternalImage, c => c.R > 200 && c.G < 60 && c.B < 60);
                }
                finally
                {
                    f.BlinkGpsOutOfToleranceOn = false;
                    f.BlinkGpsOutOfToleranceNow = false;
                    gps.Dispose();
                }
            });
            // The pixel count must be 0 when in tolerance and more than 10 when out of tolerance.
            Assert.Equal(0, redPixels(false));
            Assert.True(redPixels(true) > 10);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void StatusBar_NoConnectionIconBlinks()
        {
            VGAMainForm form = Ui.MainForm;
            // The icon is created but not placed on the form. It is disposed in the finally block.
            VGAStatusbarNoConnectionItem item = Ui.Run(() => (VGAStatusbarNoConnectionItem)Ui.Factory.CreateNoConnectionItem());
            try
            {
                // The polling window is 3500 ms, a little longer than the heartbeat's, for this
                // icon's own blink rhythm.
                Assert.True(Changes(() => item.Picture != null, 3500) >= 2, "the icon goes and comes back");
            }
            finally
            {
                Ui.Run(() => item.Dispose());
            }
            Ui.AssertNoErrors();
        }

        [Fact]
        public void StatusBar_TsUpdateActionRunsOncePerSecondAfterBeingSetAgain()
        {
            Ui.Run(() => Ui.MainForm);
            VGAStatusBarTSItem ts = Ui.Run(() => (VGAStatusBarTSItem)Ui.Factory.CreateTSStatusItem(null));
            int second = 0;
            try
            {
                // The first action, which does nothing, is replaced at once by the counting one.
                // Only the action set last should run.
                Ui.Run(() => ts.SetUpdateAction(() => { }));
                Ui.Run(() => ts.SetUpdateAction(() => second++));
                // Over about 2.3 s, a once-per-second action fires at about 1 s and 2 s. The range
                // 1..2 allows for when the timer starts.
                Ui.Pump(2300);
                Assert.InRange(second, 1, 2);
            }
            finally
            {
                // The action is cleared before disposing, so no tick can run it on a disposed
                // item.
                Ui.Run(() => { ts.SetUpdateAction(null); ts.Dispose(); });
            }
            Ui.AssertNoErrors();
        }

        // ---------------------------------------------------------------- topbars

        [Fact]
        public void ScrollingTopbar_DrawsItsTabsAndATapOnAClickableTabRunsItsClick()
        {
            VGAMainForm form = Ui.MainForm;
            BaseUIControlFactory f = Ui.Factory;
            int clicks = 0;
            IScrollingTopbarControl topbar = null;
            ICutFillScrollingTopbarItem cutFill = null;
            IScrollingTopbarItemControl clickable = null, cutFillTab = null;
            Ui.Run(() =>
            {
                // The cut/fill tab is added while it has no value, so it starts with no text. The
                // value is set only after the bar is on the form, which checks that the tab
                // updates in place.
                topbar = f.CreateScrollingTopbarControl();
                cutFill = f.CreateCutFillScrollingTopbarItem();
                cutFillTab = topbar.AddDataItem(cutFill);         // no text yet
                IScrollingTopbarItem item = f.CreateScrollingTopbarItem();
                item.Text = NLSmartString.FromFixedText("Menu");
                item.Click += (s, e) => clicks++;
                clickable = topbar.AddDataItem(item);
                form.AddTopbarControl(topbar);
                form.RefreshTopBars(true);
                cutFill.CutFillValue = 5.0;                       // a cut, far outside the tolerance
            });
            try
            {
                Ui.Pump(300);
                Control bar = (Control)topbar;
                // Removing "m" and trimming turns "Cut: 5.000 m" into "Cut: 5.000". Note that this
                // would also strip any other "m" in the text.
                Assert.Equal("Cut: 5.000", Ui.Run(() => cutFill.Text.ToString()).Replace("m", "").Trim());

                // The tab's Bounds are used as coordinates inside the bar's screenshot. That only
                // works because the tab is a direct child of the bar.
                using (Bitmap shot = Ui.Shot(bar))
                {
                    Rectangle tab = Ui.Run(() => ((Control)cutFillTab).Bounds);
                    // More than 50 red pixels mark the cut background, and more than 10 near-white
                    // pixels mark the text drawn on it.
                    Assert.True(Count(shot, tab, c => c.R > 200 && c.G < 60 && c.B < 60) > 50, "red cut tab");
                    Assert.True(Count(shot, tab, c => c.R > 200 && c.G > 200 && c.B > 200) > 10, "white text");
                }

                // The tap goes to the horizontal centre of the clickable tab at the bar's
                // mid-height. WaitFor allows the click handler to run after the click returns.
                Rectangle clickableBounds = Ui.Run(() => ((Control)clickable).Bounds);
                Ui.Click(bar, new Point(clickableBounds.X + clickableBounds.Width / 2, bar.Height / 2));
                Ui.WaitFor(() => clicks == 1);

                // Wider than its 640-px art at the art's height (as on a 1024x640 screen), its background fills it all:
                // moved 100 px past the screen's left edge, its part beyond 640 px shows on this 640-px screen.
                Ui.Run(() => bar.Bounds = new Rectangle(-100, bar.Top, 740, 48));
                // The pause lets the moved and resized bar repaint before the screen is sampled.
                Ui.Pump(300);
                Control screen = Ui.Run(() => form.Controls.OfType<VGAMapFrame>().First()); // the whole screen, at the form's origin
                // The bar now spans screen x −100 to 640, so screen x 545–594 is bar x 645–694,
                // past the 640-px art. No pixel there may be near white (brightness above 0.95).
                Assert.Equal(0, Ui.Count(screen, Ui.Run(() => new Rectangle(545, bar.Top + 5, 50, 38)), c => c.GetBrightness() > 0.95f));
            }
            finally
            {
                // The topbar is removed in finally, so a failed check does not leave it on the
                // form.
                Ui.Run(() => form.RemoveTopbarControl(topbar));
            }
            Ui.AssertNoErrors();
        }

        [Fact]
        public void ScrollingTopbar_ATapNearAnEndStepsOneTabAndADragScrollsOnToTheNextTab()
        {
            VGAMainForm form = Ui.MainForm;
            BaseUIControlFactory f = Ui.Factory;
            IScrollingTopbarControl topbar = null;
            IScrollingTopbarItemControl[] tabs = new IScrollingTopbarItemControl[3];
            Ui.Run(() =>
            {
                topbar = f.CreateScrollingTopbarControl();
                // Each text has a label before ':'. The automation lookup below searches on that
                // label.
                string[] texts = { "North: 1000.000", "East: 2000.000", "Elev: 300.000" };
                for (int i = 0; i < texts.Length; i++)
                {
                    IScrollingTopbarItem item = f.CreateScrollingTopbarItem();
                    item.Text = NLSmartString.FromFixedText(texts[i]);
                    tabs[i] = topbar.AddDataItem(item);
                }
                form.AddTopbarControl(topbar);
                form.RefreshTopBars(true);
            });
            try
            {
                Ui.Pump(300);
                Control bar = (Control)topbar;
                int[] widths = Ui.Run(() => tabs.Select(t => ((Control)t).Width).ToArray());
                // The tabs must be wider in total than the bar minus 80 px; otherwise there is
                // nothing to scroll and the arrow checks below would not hold.
                Assert.True(widths.Sum() > bar.Width - 80, "the tabs do not all fit, so the bar scrolls");
                // The test automation finds a tab by the label before its ':'.
                Assert.Same(tabs[2], Ui.Run(() => ((TestElementReference)Assert.Single(((ITestableElement)tabs[2]).FindMatchingControls("elev"))).Control));
                // The offset is 0 when the first tab sits at the left edge, negative after
                // scrolling right, and positive when the last tab has wrapped in front of the
                // first.
                Func<int> offset = () => Ui.Run(() => topbar.GetBeginningItem());

                // For tab widths of 150, 140 and 130, a right tap gives −150, the next left tap
                // gives 0, and one more left tap wraps to +130.
                Ui.Click(bar, new Point(bar.Width - 10, bar.Height / 2));     // right arrow: the next tab comes to the left
                Ui.WaitFor(() => offset() == -widths[0]);
                Ui.Click(bar, new Point(10, bar.Height / 2));                 // left arrow: back one tab
                Ui.WaitFor(() => offset() == 0);
                Ui.Click(bar, new Point(10, bar.Height / 2));                 // and once more: wraps to the last tab
                Ui.WaitFor(() => offset() == widths[2]);

                // A drag to the left moves the tabs with the finger, then they slide on until a tab is aligned.
                Point start = Ui.Run(() => bar.PointToScreen(new Point(300, bar.Height / 2)));
                // The drag starts from the wrapped state. While the button is held, the tabs
                // follow the finger exactly, so after moving 60 px left the offset is 130 − 60 =
                // 70 with the widths above.
                Ui.XDo("mousemove " + start.X + " " + start.Y + " mousedown 1");
                Ui.XDo("mousemove " + (start.X - 30) + " " + start.Y);
                Ui.XDo("mousemove " + (start.X - 60) + " " + start.Y);
                Assert.Equal(widths[2] - 60, offset());
                // After release, the tabs keep sliding left until the first tab is aligned at
                // offset 0.
                Ui.XDo("mouseup 1");
                Ui.WaitFor(() => offset() == 0);
                // A drag to the right slides on to the right: the last tab comes in again.
                Ui.XDo("mousemove " + start.X + " " + start.Y + " mousedown 1");
                // The drag right ends with the release inside the last move command. The tabs
                // slide on to the right until the last tab is back in front, at offset widths[2].
                Ui.XDo("mousemove " + (start.X + 30) + " " + start.Y);
                Ui.XDo("mousemove " + (start.X + 60) + " " + start.Y + " mouseup 1");
                Ui.WaitFor(() => offset() == widths[2]);
            }
            finally
            {
                Ui.Run(() => form.RemoveTopbarControl(topbar));
            }
            Ui.AssertNoErrors();
        }

        [Theory]
        [InlineData(false, false, "Black")]
        [InlineData(true, false, "Red")]
        [InlineData(false, true, "Gold")]
        public void ScrollingTopbar_TextTurnsRedOutOfToleranceAndYellowWhileFreezing(bool outOfTolerance, bool freezing, string colour)
        {
            VGAMainForm form = Ui.MainForm;
            BaseUIControlFactory f = Ui.Factory;
            // Color.FromName gives Black (0,0,0), Red (255,0,0) and Gold (255,215,0). Any pixel
            // within 40 of these on every channel counts as a match.
            Color expected = Color.FromName(colour);
            IScrollingTopbarControl topbar = null;
            Control tab = null;
            Ui.Run(() =>
            {
                topbar = f.CreateScrollingTopbarControl();
                IScrollingTopbarItem item = f.CreateScrollingTopbarItem();
                item.Text = NLSmartString.FromFixedText("Elev: 102.345 m");
                // A transparent tab background keeps pixels near the expected colour from coming
                // from a tab fill rather than the text.
                item.BackColor = Color.Transparent;
                tab = (Control)topbar.AddDataItem(item);
                // The chained assignments set both flags of each pair to the case's value. The
                // finally block sets them all back to false.
                f.BlinkGpsOutOfToleranceOn = f.BlinkGpsOutOfToleranceNow = outOfTolerance;
                f.BlinkActivePlusFreezingModeOn = f.BlinkActivePlusFreezingModeNow = freezing;
                form.AddTopbarControl(topbar);
                form.RefreshTopBars(true);
            });
            int matching;
            try
            {
                Ui.Pump(300);
                // For Gold, a pixel of (230, 200, 30) matches, since every channel is within 40 of
                // (255, 215, 0).
                matching = Ui.Count((Control)topbar, Ui.Run(() => tab.Bounds), c => Math.Abs(c.R - expected.R) < 40 && Math.Abs(c.G - expected.G) < 40 && Math.Abs(c.B - expected.B) < 40);
            }
            finally
            {
                Ui.Run(() =>
                {
                    f.BlinkGpsOutOfToleranceOn = f.BlinkGpsOutOfToleranceNow = false;
                    f.BlinkActivePlusFreezingModeOn = f.BlinkActivePlusFreezingModeNow = false;
                    form.RemoveTopbarControl(topbar);
                });
            }
            // The assert runs after the finally block, so the flags are already reset and the
            // topbar removed even when it fails.
            Assert.True(matching > 20, colour + " text pixels: " + matching);
            Ui.AssertNoErrors();
        }

        [Theory]
        [InlineData(-5.0, "Blue")]
        [InlineData(5.0, "Red")]
        [InlineData(0.001, "Green")]
        public void CutFillTab_ColourBySignAndTolerance(double cutFill, string colour)
        {
            Ui.Run(() => Ui.MainForm);
            // Green is compared with the library's NL_GREENCOLOR, not Color.Green. A positive
            // value (5.0) is a cut, shown red; a negative one (−5.0) is a fill, shown blue; 0.001
            // counts as on grade.
            Color expected = colour == "Green" ? NLConstants.NL_GREENCOLOR : Color.FromName(colour);
            Color got = Ui.Run(() =>
            {
                ICutFillScrollingTopbarItem item = Ui.Factory.CreateCutFillScrollingTopbarItem();
                item.CutFillValue = cutFill;
                return item.BackColor;
            });
            // The colours are compared by ARGB because Color equality also compares names, and a
            // named Red is not equal to the same ARGB built from numbers.
            Assert.Equal(expected.ToArgb(), got.ToArgb());
        }

        [Fact]
        public void FixedTopbar_LinesUpLeftControlsFromTheLeftAndRightControlsFromTheRight()
        {
            VGAMainForm form = Ui.MainForm;
            BaseUIControlFactory f = Ui.Factory;
            IFixedTopbarControl topbar = null;
            IGCBitmapButtonControl left1 = null, right1 = null, right2 = null;
            IGCStaticTextControl left2 = null;
            int clicks = 0;
            Ui.Run(() =>
            {
                topbar = f.CreateFixedTopbarControl();
                left1 = f.CreateTopbarMenuButton();
                left2 = f.CreateStaticTextControl();   // a long title after a button
                ((VGAUIStaticTextControl)left2).StaticText = NLSmartString.FromFixedText(string.Join(" ", Enumerable.Repeat("Long title", 12)));
                right1 = f.CreateTopbarMenuButton();
                right2 = f.CreateTopbarMenuButton();
                right1.Click += (s, e) => clicks++;
                right2.Click += (s, e) => clicks += 10;
                topbar.AddLeftControl(left1);
                topbar.AddLeftControl(left2);
                topbar.AddRightControl(right1);
                topbar.AddRightControl(right2);
                form.AddTopbarControl(topbar);
                form.RefreshTopBars(true);
            });
            try
            {
                // ClientRectangle is compared with the children's Bounds, since both are in the
                // bar's own coordinates.
                Rectangle bar = Ui.Run(() => ((Control)topbar).ClientRectangle);
                Rectangle[] b = Ui.Run(() => new IGCUIControl[] { left1, left2, right1, right2 }.Select(c => ((Control)c).Bounds).ToArray());
                Assert.True(Ui.Run(() => topbar.ShouldShowDivider));
                // Left controls are laid out from x = 2 with 2-px gaps. Right controls are laid
                // out from the right edge inward with 2-px gaps. On a 640-px bar with 40-px
                // buttons, right1 spans 598–638 and right2 ends at 596.
                Assert.Equal(2, b[0].X);
                Assert.Equal(b[0].Right + 2, b[1].X);
                Assert.Equal(bar.Width - 2, b[2].Right);
                Assert.Equal(b[2].X - 2, b[3].Right);
                foreach (Rectangle r in b)
                    Assert.True(bar.Contains(r), r + " outside " + bar);
                // The title ends before the right buttons, and a tap on each reaches it.
                Assert.True(b[1].Right <= b[3].X, b[1] + " covers " + b[3]);
                // Each right button is tapped once. The sum 1 + 10 = 11 shows that each handler
                // ran exactly once and that neither tap hit the wrong button.
                Ui.Click((Control)right1, new Point(5, 5));
                Ui.Click((Control)right2, new Point(5, 5));
                Assert.Equal(11, clicks);
            }
            finally
            {
                Ui.Run(() => form.RemoveTopbarControl(topbar));
            }
            Ui.AssertNoErrors();
        }

        // ---------------------------------------------------------------- toolbars

        [Fact]
        public void Toolbar_StacksItsButtonsInAColumnOnTheLeftOfALandscapeScreen()
        {
            VGAMainForm form = Ui.MainForm;
            BaseUIControlFactory f = Ui.Factory;
            IToolbar toolbar = null;
            int clicks = 0;
            IGCBitmapButtonControl[] buttons = null;
            Ui.Run(() =>
            {
                // GetToolbar returns the factory's toolbar rather than a new one. Its contents are
                // cleared again by RemoveAllLeftbars.
                toolbar = f.GetToolbar();
                buttons = new[] { f.CreateTopbarMenuButton(), f.CreateTopbarMenuButton(), f.CreateTopbarMenuButton() };
                foreach (IGCBitmapButtonControl b in buttons)
                    toolbar.AddControl(b);
                buttons[2].Click += (s, e) => clicks++;
                form.AddLeftbar(toolbar);
            });
            try
            {
                Rectangle[] b = Ui.Run(() => buttons.Select(c => ((Control)c).Bounds).ToArray());
                Rectangle bar = Ui.Run(() => ((Control)toolbar).Bounds);
                // This is a precondition: the vertical layout is only expected on a landscape
                // screen.
                Assert.False(BaseUIControlFactory.Portrait);
                Assert.Equal(ToolbarOrientation.Vertical, Ui.Run(() => toolbar.Orientation));
                for (int i = 1; i < b.Length; i++)
                {
                    Assert.Equal(b[0].X, b[i].X);
                    // Bottom is exclusive, so each button starts on the last row of the one above
                    // and neighbours share a 1-px border row. A button at Y 0 with height 40 puts
                    // the next one at Y 39.
                    Assert.Equal(b[i - 1].Bottom - 1, b[i].Y);
                }
                Assert.True(bar.Height <= BaseUIControlFactory.MaxToolbarHeight);
                Assert.True(bar.Width <= BaseUIControlFactory.MaxToolbarWidth);
                // The bar's top must equal the form's leftbar top, the position the host places
                // leftbars at.
                Assert.Equal(Ui.Run(() => form.GetLeftbarTop()), bar.Y);

                Ui.Click((Control)buttons[2], new Point(5, 5));
                Assert.Equal(1, clicks);

                // The same buttons again after RemoveAll, the size unchanged: the border pieces are back.
                Ui.Run(() =>
                {
                    ((VGAToolbar)toolbar).RemoveAll();
                    foreach (IGCBitmapButtonControl c in buttons)
                        toolbar.AddControl(c);
                    ((VGAToolbar)toolbar).RefreshDisplay();
                });
                // Exactly two SmartPictureBox children must be present after re-adding the
                // buttons, which shows the border pieces are rebuilt by RefreshDisplay.
                Assert.Equal(2, Ui.Run(() => ((Control)toolbar).Controls.OfType<SmartPictureBox>().Count()));
            }
            finally
            {
                // All leftbars are removed in finally, so the toolbar does not stay on the form
                // for later tests.
                Ui.Run(() => form.RemoveAllLeftbars());
            }
            Ui.AssertNoErrors();
        }

        [Fact]
        public void FxlToolbar_ATapReleasesTheOtherStickyButtonsAndADragRaisesDragAndDrop()
        {
            VGAMainForm form = Ui.MainForm;
            BaseUIControlFactory f = Ui.Factory;
            IFxlToolbar toolbar = null;
            VGAFxlStickyButton a = null, b = null;
            List<Point> drags = new List<Point>();
            List<Point> drops = new List<Point>();
            Ui.Run(() =>
            {
                toolbar = f.CreateFxlToolBar();
                a = (VGAFxlStickyButton)f.CreateFxlStickyBitmapControl();
                b = (VGAFxlStickyButton)f.CreateFxlStickyBitmapControl();
                a.Text = NLSmartString.FromFixedText("CL01X");
                b.Text = NLSmartString.FromFixedText("EP");
                toolbar.AddControl(a);
                toolbar.AddControl(b);
                Action setPressed;
                // The settings button is added last. The action it returns through the out
                // parameter is not used here.
                toolbar.AddControl(f.CreateFxlSettingsBitmapControl(out setPressed));
                // The handlers record the point of every drag and drop event, so the exact
                // positions can be compared below.
                toolbar.DragFxlButton += (btn, p) => drags.Add(p);
                toolbar.DropFxlButton += (btn, p) => drops.Add(p);
                form.AddLeftbar(toolbar);
            });
            try
            {
                // A tap on b must release a: at most one sticky button stays pressed.
                Ui.Click(a, new Point(10, 10));
                Assert.True(Ui.Run(() => a.Pressed), "a pressed");
                Ui.Click(b, new Point(10, 10));
                Assert.True(Ui.Run(() => b.Pressed), "b pressed");
                Assert.False(Ui.Run(() => a.Pressed));

                // The code shows at most 4 characters; the button has a black border.
                using (Bitmap shot = Ui.Shot(a))
                {
                    // The leftmost column at mid-height must be exactly black, which is the
                    // button's border.
                    Assert.Equal(Color.Black.ToArgb(), shot.GetPixel(0, shot.Height / 2).ToArgb());
                }

                drags.Clear();
                drops.Clear();     // each tap above was a press and release too
                // Drag and drop points are reported in screen coordinates, which is why the
                // expected points are built from the button's screen position.
                Point start = Ui.Run(() => a.PointToScreen(new Point(10, 10)));
                Ui.XDo("mousemove " + start.X + " " + start.Y + " mousedown 1");
                Ui.XDo("mousemove " + (start.X + 100) + " " + (start.Y + 40));
                Ui.XDo("mousemove " + (start.X + 200) + " " + (start.Y + 80));
                Ui.XDo("mouseup 1");
                // The last drag event reports the final pointer position, and exactly one drop is
                // reported there.
                Assert.Equal(new Point(start.X + 200, start.Y + 80), drags.Last());
                Assert.Equal(new Point(start.X + 200, start.Y + 80), drops.Single());

                // The host shows where the button would land, then takes the mark back.
                Point overB = Ui.Run(() => b.PointToScreen(new Point(5, 5)));
                // b's pressed state is read first, because the earlier taps decide it and the mark
                // flips it.
                bool bPressed = Ui.Run(() => b.Pressed);
                Ui.Run(() => ((VGAFxlToolbar)toolbar).DragButtonToHere(a, overB));
                // While a is being dragged over b, b shows no text and its Pressed value is
                // inverted. If bPressed was true, the expected string is "/False".
                Assert.Equal("/" + !bPressed, Ui.Run(() => b.Text + "/" + b.Pressed));
                Ui.Run(() => ((VGAFxlToolbar)toolbar).ClearDraggedButton());
                // ClearDraggedButton puts back b's text "EP" and its earlier pressed state.
                Assert.Equal("EP/" + bPressed, Ui.Run(() => b.Text + "/" + b.Pressed));
            }
            finally
            {
                Ui.Run(() => form.RemoveAllLeftbars());
            }
            Ui.AssertNoErrors();
        }

        [Fact]
        public void Lightbar_LightsCutOnGradeOrFillFromTheTopbarsCutFill()
        {
            VGAMainForm form = Ui.MainForm;
            BaseUIControlFactory f = Ui.Factory;
            // The sound manager is cast to its concrete type, so the test can ask whether a sound
            // is looping.
            StandInSoundManager sounds = (StandInSoundManager)f.Application.SoundManager;
            ILightbar lightbar = null;
            ICutFillScrollingTopbarItem cutFill = null;
            // This static option is reset in finally so later tests start with it off.
            MapOptionArgs.PlayLightBar.Value = true;              // the user's "play lightbar sounds" option
            Ui.Run(() =>
            {
                lightbar = f.CreateLightbar();
                cutFill = f.CreateCutFillScrollingTopbarItem();
                // The lightbar is registered as a listener, so each new cut/fill value is passed
                // on to it.
                cutFill.AddDataItemCutFillChangeListener(lightbar);
                form.AddLightbar(lightbar);
            });
            try
            {
                // The lights are read top to bottom: cut, on grade, fill. So "1,0,0" means only
                // the top (cut) light is lit.
                Func<string> lit = () => Ui.Run(() => string.Join(",",
                    ((Control)lightbar).Controls.OfType<VGALightbarControl>().OrderBy(c => c.Top).Select(c => c.LightActive ? "1" : "0")));
                Func<bool> cutFlashing = () => Ui.Run(() =>
                    ((Control)lightbar).Controls.OfType<VGALightbarControl>().OrderBy(c => c.Top).First().FlashActive);
                // 5.0 is a cut far outside tolerance. The 1.5-s pause gives the lights time to
                // settle before they are read.
                Ui.Run(() => cutFill.CutFillValue = 5.0);
                Ui.Pump(1500);
                Assert.Equal("1,0,0", lit());
                Assert.False(cutFlashing());
                Ui.Run(() => cutFill.CutFillValue = 0.2);            // within 0.3 of the high tolerance: the cut light flashes
                Ui.WaitFor(() => cutFlashing());
                Assert.Equal("1,0,0", lit());
                // −5.0 is a fill, so only the bottom light is lit.
                Ui.Run(() => cutFill.CutFillValue = -5.0);
                Ui.Pump(1500);
                Assert.Equal("0,0,1", lit());
                // 0.0 is on grade, so only the middle light is lit, and the tolerance vibration
                // sound starts looping.
                Ui.Run(() => cutFill.CutFillValue = 0.0);
                Ui.Pump(1500);
                Assert.Equal("0,1,0", lit());
                Ui.WaitFor(() => sounds.IsLooping(SoundType.ToleranceVibration));
            }
            finally
            {
                Ui.Run(() => form.RemoveAllLeftbars());
                MapOptionArgs.PlayLightBar.Value = false;
            }
            // With the lightbar removed and the option off, the vibration sound must have stopped
            // looping.
            Assert.False(sounds.IsLooping(SoundType.ToleranceVibration));
            Ui.AssertNoErrors();
        }

        [Fact]
        public void Dashboard_ShowsThePercentCompleteInABoxSizedByTheScreen()
        {
            VGAMainForm form = Ui.MainForm;
            IUtilityDashboard dashboard = null;
            Ui.Run(() =>
            {
                // CreateStopLightbar returns the dashboard, which is placed with AddLightbar like
                // the lightbar.
                dashboard = Ui.Factory.CreateStopLightbar();
                dashboard.PercentComplete = "42%";
                form.AddLightbar(dashboard);
            });
            try
            {
                // On a 640-px wide screen, 640 × 0.085 = 54.4, which truncates to 54, so the
                // square side is 108.
                int side = 2 * (int)(BaseUIControlFactory.ScreenWidth * 0.085);   // LightbarDefaults.InsetMiddle on a desktop
                Assert.Equal(new Size(side, side), Ui.Run(() => ((Control)dashboard).Size));
                using (Bitmap shot = Ui.Shot((Control)dashboard))
                {
                    // More than 20 dark pixels (every channel below 60) in the top half of the box
                    // count as the percent text.
                    Assert.True(Count(shot, new Rectangle(0, 0, side, side / 2), c => c.R < 60 && c.G < 60 && c.B < 60) > 20, "black percent text");
                }
                // A new percentage shows on the screen at once.
                Ui.Pump(100);
                // Each call takes a fresh screenshot and counts the dark pixels over the whole
                // dashboard.
                Func<int> text = () => { using (Bitmap b = Ui.Shot((Control)dashboard)) return Count(b, c => c.R < 60 && c.G < 60 && c.B < 60); };
                int before = text();
                Assert.True(before > 20, "no percent text on the screen");
                Ui.Run(() => dashboard.PercentComplete = "100%");
                Ui.Pump(200);
                // A different dark-pixel count after setting "100%" shows the new text was painted
                // without any further refresh call.
                Assert.NotEqual(before, text());
            }
            finally
            {
                Ui.Run(() => form.RemoveAllLeftbars());
            }
            Ui.AssertNoErrors();
        }

        // ---------------------------------------------------------------- helpers

        /// <summary>How often the state changes while the UI runs for the given time (stops at 2).</summary>
        private static int Changes(Func<bool> state, int milliseconds)
        {
            // The starting state is read once. The loop then samples every 100 ms and counts flips
            // until two are seen or the time is up. For the samples true, true, false, false, true
            // it returns 2.
            bool last = Ui.Run(state);
            int changes = 0;
            // The deadline uses wall-clock time, so each Ui.Pump and Ui.Run call inside the loop
            // counts against the window.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end && changes < 2)
            {
                Ui.Pump(100);
                bool now = Ui.Run(state);
                if (now != last)
                    changes++;
                last = now;
            }
            return changes;
        }

        /// <summary>Puts back the status bar the example starts with.</summary>
        private static void RestoreStatusBar(VGAMainForm form)
        {
            Ui.Run(() =>
            {
                // The bar is emptied first and then refilled with the mode, GPS and battery icons,
                // the default layout the status-bar tests rely on.
                form.RemoveStatusBars();
                form.AddStatusBarItems(new IGCStatusBarItem[]
                {
                    Ui.Factory.CreateModeStatusItem(null), Ui.Factory.CreateGPSStatusItem(null), Ui.Factory.CreateBatteryStatusItem(null),
                });
            });
        }

        private static int Count(Image image, Func<Color, bool> match)
        {
            // The image is cast to Bitmap and scanned whole. An image that is not a Bitmap makes
            // the cast throw.
            return Count((Bitmap)image, new Rectangle(0, 0, image.Width, image.Height), match);
        }

        private static int Count(Bitmap bmp, Rectangle area, Func<Color, bool> match)
        {
            // The area is clipped to the bitmap, so GetPixel never gets a point outside it. On a
            // 100 × 48 bitmap, (90, 0, 20, 48) becomes (90, 0, 10, 48), and an area with no
            // overlap counts 0.
            area.Intersect(new Rectangle(0, 0, bmp.Width, bmp.Height));
            int n = 0;
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (match(bmp.GetPixel(x, y)))
                        n++;
            // The result is the number of pixels in the clipped area for which match returned
            // true.
            return n;
        }

    }
}
