/*
 * Checks the VGAMainForm the start shows: where its chrome lands against the BaseUIControlFactory
 * layout constants, how the main and feature menus open, lay out their tiles, close and run the
 * chosen item, and how the map buttons and arrow keys move and scale the StandInMap behind
 * MapFrames[0]. Most tests work on the same Ui.MainForm, so each puts back what it changes (status
 * items, topbars, handlers, zoom) before it ends, and ReadyMainForm refuses a form left disabled
 * or with a menu open. Form state is read and changed inside Ui.Run calls, and after each
 * simulated input the test waits with Ui.WaitFor for the state it expects.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.FeatureSet;
using Brimeto.SCS900.Framework.Map;
using Xunit;

namespace Brimeto.SCS900.UI.VGA.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// The margins and interval are read from the factory on every access, so the tests compare
        /// against whatever the factory holds when they run.
        /// </summary>
        private static int MarginLeft { get { return BaseUIControlFactory.MainformMarginLeft; } }
        private static int MarginTop { get { return BaseUIControlFactory.MainformMarginTop; } }
        private static int MarginRight { get { return BaseUIControlFactory.MainformMarginRight; } }
        private static int MarginBottom { get { return BaseUIControlFactory.MainformMarginBottom; } }
        private static int Interval { get { return BaseUIControlFactory.MainformVerticalInterval; } }
        /// <summary>
        /// A topbar row is 45 units scaled by HeightScalar and truncated to int: with a
        /// HeightScalar of 1.5 a row is (int)67.5 = 67 pixels high.
        /// </summary>
        private static int TopbarHeight { get { return (int)(45.0 * BaseUIControlFactory.HeightScalar); } }

        #region Desktop chrome

        /// <summary>
        /// Adds status items and topbars to the shared main form and takes them off again in
        /// finally blocks, so a failing assertion does not leave later tests a changed desktop.
        /// </summary>
        [Fact]
        public void Chrome_PlacesTopbarsStatusItemsAndMenuButtonsOnTheMainForm()
        {
            VGAMainForm form = Ui.MainForm;
            int width = BaseUIControlFactory.ScreenWidth, height = BaseUIControlFactory.ScreenHeight;
            // A snapshot of the form's controls taken before anything is added, so the status
            // items found in it are the three the start placed.
            Control[] controls = Ui.Run(() => form.Controls.Cast<Control>().ToArray());

            // The start's topbar fills the first row; status items sit at their type's place; menu buttons bottom left.
            Control topbar = controls.OfType<VGAScrollingTopbarControl>().Single();
            // The topbar spans the screen width less both side margins and takes exactly one
            // TopbarHeight.
            Assert.Equal(new Rectangle(MarginLeft, MarginTop, width - (MarginLeft + MarginRight), TopbarHeight), Ui.Run(() => topbar.Bounds));
            AssertStatusItem<VGAStatusbarModeItem>(controls, BaseUIControlFactory.StatusbarModeLeft, BaseUIControlFactory.StatusbarDefaultWidth);
            AssertStatusItem<VGAStatusBarGPSItem>(controls, BaseUIControlFactory.StatusbarConnectionLeft, BaseUIControlFactory.StatusbarConnectionWidth);
            AssertStatusItem<VGAStatusBarBatteryItem>(controls, BaseUIControlFactory.StatusbarBatteryLeft, BaseUIControlFactory.StatusbarBatteryWidth);
            // MenuButtons sorts by Left, so index 0 is the leftmost button, the one the later
            // click treats as Home.
            Control[] menuButtons = MenuButtons(form);
            // The first menu button sits one Interval in from the left edge, not MarginLeft, with
            // its bottom MarginBottom above the screen's bottom.
            Assert.Equal(new Point(Interval, height - (MarginBottom + menuButtons[0].Height)), menuButtons[0].Location);
            // The second button follows one Interval to the right of the first and shares its top.
            Assert.Equal(new Point(Interval + menuButtons[0].Width + Interval, menuButtons[0].Top), menuButtons[1].Location);

            // The heartbeat and remote-assistance icons take the two feature places, so a tap on Home opens the menu.
            IGCStatusBarItem[] more = Ui.Run(() => new IGCStatusBarItem[] { Ui.Factory.CreateHeartbeatStatusItem(null), Ui.Factory.CreateRemoteAssistanceStatusItem(null) });
            try
            {
                // These two items join a status bar that already holds the mode, GPS and battery
                // items.
                Ui.Run(() => form.AddStatusBarItems(more));
                // The items take the feature places in the order they were passed: the heartbeat
                // at StatusbarFeatureLeft, remote assistance at StatusbarFeature1Left.
                Assert.Equal(new[] { BaseUIControlFactory.StatusbarFeatureLeft, BaseUIControlFactory.StatusbarFeature1Left }, Ui.Run(() => more.Select(i => ((Control)i).Left).ToArray()));
                // The click lands in the middle of the leftmost menu button.
                Ui.Click(menuButtons[0], new Point(menuButtons[0].Width / 2, menuButtons[0].Height / 2));
                Ui.WaitFor(() => form.ShowingMenus());
                // The menu must be closed again before the finally block rebuilds the status bar.
                Ui.Keys("Escape");
                Ui.WaitFor(() => !form.ShowingMenus());
            }
            finally
            {
                Ui.Run(() =>
                {
                    // RemoveStatusBars takes every status item off, so the three the start showed
                    // are created and added anew with null arguments, in the same mode, GPS,
                    // battery order.
                    form.RemoveStatusBars();
                    form.AddStatusBarItems(new IGCStatusBarItem[] { Ui.Factory.CreateModeStatusItem(null), Ui.Factory.CreateGPSStatusItem(null), Ui.Factory.CreateBatteryStatusItem(null) });
                });
            }

            // Two more topbars take rows 2 and 3; a fourth finds no row and is not added.
            IFixedTopbarControl[] added = Ui.Run(() => Enumerable.Range(0, 3).Select(i => Ui.Factory.CreateFixedTopbarControl()).ToArray());
            try
            {
                // Each AddTopbarControl call takes the next free row under the start's topbar; the
                // third call finds every row taken.
                Ui.Run(() => { foreach (IFixedTopbarControl bar in added) form.AddTopbarControl(bar); });
                // Row 2 starts one TopbarHeight below MarginTop; with HeightScalar 1 that is
                // MarginTop + 45, and row 3 is MarginTop + 90.
                Assert.Equal(MarginTop + TopbarHeight, Ui.Run(() => ((Control)added[0]).Top));
                Assert.Equal(MarginTop + 2 * TopbarHeight, Ui.Run(() => ((Control)added[1]).Top));
                // The bar in row 3 is asked to draw a divider.
                Assert.True(Ui.Run(() => added[1].ShouldShowDivider));
                // A bar that found no row is never parented, which is how "not added" is checked.
                Assert.Null(Ui.Run(() => ((Control)added[2]).Parent));
            }
            finally
            {
                // Only the two placed bars are removed; the third never joined the form.
                Ui.Run(() => { form.RemoveTopbarControl(added[0]); form.RemoveTopbarControl(added[1]); });
            }
            // Removing a topbar also takes it out of the form's Controls.
            Assert.Null(Ui.Run(() => ((Control)added[0]).Parent));
            Ui.AssertNoErrors();
        }

        /// <summary>The removing calls clear the desktop: shown on a main form of its own, so the start's stays as it is.</summary>
        [Fact]
        public void Chrome_LeftbarsRightButtonsAndCoverControlArePlacedAndRemoveAllControlsClearsThem()
        {
            VGAMainForm form = Ui.MainForm;
            // A second main form built for this test alone: it gets a StandInFeatureController
            // before Show, and the finally block closes it so it does not stay shown over the
            // start's form.
            VGAMainForm desk = Ui.Run(() =>
            {
                VGAMainForm f = new VGAMainForm();
                f.SetFeatureController(new StandInFeatureController());
                f.Show();
                return f;
            });
            try
            {
                BaseUIControlFactory factory = Ui.Factory;
                IFixedTopbarControl topbar = Ui.Run(() => factory.CreateFixedTopbarControl());
                // Two leftbars from the same factory, so the second's place depends on the first's
                // width.
                IToolbar[] leftbars = Ui.Run(() => new[] { factory.GetToolbar(), factory.GetToolbar() });
                IGCBitmapButtonControl enter = Ui.Run(() => factory.CreateEnterButton());
                IGCBitmapButtonControl stop = Ui.Run(() => factory.CreateCancelButton());
                // The record button is a second enter button; AddDualRightButtons gives it the
                // right-hand place.
                IGCBitmapButtonControl record = Ui.Run(() => factory.CreateEnterButton());
                // Any factory control serves as the cover; a static text control is cast to
                // IGCUIControl for AddMapCoverControl.
                IGCUIControl cover = Ui.Run(() => (IGCUIControl)factory.CreateStaticTextControl());
                // All the adds run in one Ui.Run call before any place is checked.
                Ui.Run(() =>
                {
                    desk.AddTopbarControl(topbar);
                    foreach (IToolbar bar in leftbars)
                        desk.AddLeftbar(bar);
                    desk.AddEnterKey(enter);
                    desk.AddDualRightButtons(stop, record);
                    desk.AddMapCoverControl(cover);
                });

                int width = BaseUIControlFactory.ScreenWidth, height = BaseUIControlFactory.ScreenHeight;
                // Landscape: leftbars below the topbars, each right of the last.
                Assert.Equal(new Point(MarginLeft, TopbarHeight + MarginTop), Ui.Run(() => leftbars[0].Location));
                // The second leftbar starts exactly one first-bar width to the right of the first,
                // on the same top.
                Assert.Equal(new Point(MarginLeft + leftbars[0].Width, TopbarHeight + MarginTop), Ui.Run(() => leftbars[1].Location));
                // Enter key and the record button bottom right, stop 3 px left of record; the cover at the FXL window's place.
                Assert.Equal(new Point(width - (enter.Width + Interval), height - (MarginBottom + enter.Height)), Ui.Run(() => enter.Location));
                // Record and enter share the bottom-right place: their locations must be equal.
                Assert.Equal(Ui.Run(() => enter.Location), Ui.Run(() => record.Location));
                // Stop's right edge is 3 px left of record's left edge: with record at x 700 and a
                // stop 80 wide, stop sits at 700 − 80 − 3 = 617.
                Assert.Equal(new Point(record.Location.X - stop.Width - 3, record.Location.Y), Ui.Run(() => stop.Location));
                // The cover's top is a fixed 100 px, and its size is capped through MaximumSize at
                // FxlWindowSize.
                Assert.Equal(new Point(BaseUIControlFactory.FxlWindowLeft, 100), Ui.Run(() => cover.Location));
                Assert.Equal(BaseUIControlFactory.FxlWindowSize, Ui.Run(() => cover.MaximumSize));

                // RemoveAllLeftbars detaches every leftbar from the form, checked one by one.
                Ui.Run(() => desk.RemoveAllLeftbars());
                Assert.All(leftbars, bar => Assert.Null(Ui.Run(() => ((Control)bar).Parent)));
                Ui.Run(() => desk.RemoveAllControls());
                Type[] left = Ui.Run(() => desk.Controls.Cast<Control>().Select(c => c.GetType()).ToArray());
                // After RemoveAllControls exactly one control is left, the VGAMapButtons, so the
                // topbar, right buttons, enter key and cover are all gone.
                Assert.Equal(new[] { typeof(VGAMapButtons) }, left);
                Ui.AssertNoErrors();
            }
            finally
            {
                Ui.Run(() => desk.Close());
            }
        }

        /// <summary>
        /// T has no constraint, so the single T is cast to Control; Single fails the test when the
        /// form holds none or more than one item of that type.
        /// </summary>
        private static void AssertStatusItem<T>(Control[] controls, int left, int width)
        {
            Control item = controls.OfType<T>().Cast<Control>().Single();
            // Status items differ only in left and width; all share StatusbarTop and
            // StatusbarHeight.
            Assert.Equal(new Rectangle(left, BaseUIControlFactory.StatusbarTop, width, BaseUIControlFactory.StatusbarHeight), Ui.Run(() => item.Bounds));
        }

        private static Control[] MenuButtons(VGAMainForm form)
        {
            // Menu buttons are the VGABitmapButtons in the lower half of the client area: with a
            // client height of 480 only buttons whose Top exceeds 240 count, sorted left to right.
            return Ui.Run(() => form.Controls.OfType<VGABitmapButton>().Where(b => b.Top > form.ClientSize.Height / 2).OrderBy(b => b.Left).Cast<Control>().ToArray());
        }

        #endregion

        #region Main and feature menu

        [Fact]
        public void MainMenu_TheHomeButtonOpensItOverADarkenedCopyAndAClickedTileRunsItsItem()
        {
            VGAMainForm form = ReadyMainForm();
            // (100, 30) lies in the first row, on the start's topbar, which the menu's background
            // covers once shown.
            Point topbar = new Point(100, 30);
            // The pixel is read from the screen before the menu opens, to compare with the same
            // spot afterwards.
            Color before = Ui.Run(() => ScreenPixel(form, topbar));

            Ui.Click(MenuButtons(form)[0], new Point(5, 5));
            Ui.WaitFor(() => form.ShowingMenus());
            // The example's four items in a grid of two per row, in a frame over a darkened copy of the form.
            Control frame = Ui.Run(() => form.Controls.Cast<Control>().First());
            // Sorting by Top and then Left gives row one in tiles[0..1] and row two in
            // tiles[2..3].
            Control[] tiles = Ui.Run(() => frame.Controls.OfType<VGAUIMenu>().OrderBy(t => t.Top).ThenBy(t => t.Left).Cast<Control>().ToArray());
            Assert.Equal(4, tiles.Length);
            Assert.Equal(new[] { tiles[0].Top, tiles[0].Top, tiles[2].Top, tiles[2].Top }, tiles.Select(t => t.Top));
            // The second row begins at or below the first row's bottom, so the rows do not
            // overlap.
            Assert.True(tiles[2].Top >= tiles[0].Bottom);
            // The background is the form's picture (its topbar's grey art) under a veil of dark grey, 192 of 255 opaque.
            Color after = Ui.Run(() => ScreenPixel(form, topbar));
            // The expected red is a blend of 63/255 of the old pixel and 192/255 of DarkGray
            // (169): an old red of 255 gives (255·63 + 169·192)/255 = 48513/255 = 190, with 3
            // either side allowed; only the red channel is checked.
            Assert.True(Math.Abs(after.R - (before.R * 63 + Color.DarkGray.R * 192) / 255) <= 3, "background is no veiled copy of the form: " + before + " -> " + after);
            Ui.Keys("Escape");
            Ui.WaitFor(() => !form.ShowingMenus());

            string ran = null;
            ShowMenu(form, id => ran = id);
            // Tile "c" is the third item, the first of the second row.
            Control tile = Ui.Run(() => form.Controls[0].Controls.OfType<VGAUIMenu>().Single(t => t.ID == "c"));
            Ui.Click(tile, new Point(20, 20));
            Ui.WaitFor(() => !form.ShowingMenus());
            // Only the clicked tile's handler ran, and it ran once the menu had closed.
            Assert.Equal("c", ran);
            // No SmartPictureBox is left among the form's controls after the menu closes.
            Assert.Empty(Ui.Run(() => form.Controls.OfType<SmartPictureBox>().ToArray()));
            // a tile takes the art the start cached under its id: 93 the check-object change, 95 review and edit data
            Assert.Equal(new[] { "Change Check Object", "Review And Edit Data" }, Ui.Run(() => new[] { "93", "95" }
                .Select(id => ((VGAUIMenu)Ui.Factory.CreateMenuItem(NLSmartString.FromFixedText("?"), id, 12, null)).Caption.ToString()).ToArray()));
            Ui.AssertNoErrors();
        }

        /// <summary>The ways to close the menu: keys 1–9, arrows then Enter, Esc, the X, a click outside.</summary>
        [Theory]
        [InlineData("key", "b")]
        [InlineData("arrows", "d")]
        [InlineData("escape", null)]
        [InlineData("closebox", null)]
        [InlineData("outside", null)]
        public void MainMenu_ClosesAndRunsTheChosenItem(string way, string expected)
        {
            VGAMainForm form = ReadyMainForm();
            string ran = null;
            // ran stays null unless an item's handler runs, which is what the three closing-only
            // ways expect.
            ShowMenu(form, id => ran = id);
            // The frame is taken before any input, since the close-box and outside clicks need its
            // size and place.
            Control frame = Ui.Run(() => form.Controls[0]);
            switch (way)
            {
                // The number keys pick items from 1, so "2" runs the second item, "b".
                case "key": Ui.Keys("2"); break;
                // Then Right moves to "b" and Down one row to "d" in the two-by-two grid, and
                // Return runs it.
                case "arrows": Ui.Keys("Right", "Right", "Down", "Return"); break;  // the first arrow focuses tile 1
                case "escape": Ui.Keys("Escape"); break;
                // The close box is hit 15 px in from the frame's right edge and 15 px down.
                case "closebox": Ui.Click(frame, new Point(frame.Width - 15, 15)); break;
                // Half the frame's Left lies between the form's edge and the frame: with the frame
                // at x 100 the click lands at x 50, beside it.
                case "outside": Ui.Click(form, new Point(frame.Left / 2, frame.Top + 20)); break;
            }
            Ui.WaitFor(() => !form.ShowingMenus());
            Assert.Equal(expected, ran);
            Ui.AssertNoErrors();
        }

        /// <summary>An item of the main menu opens a feature menu: the menus stay up, the feature tiles in one row.</summary>
        [Fact]
        public void FeatureMenu_OpenedByAMainMenuItemShowsItsTilesInOneRow()
        {
            VGAMainForm form = ReadyMainForm();
            // Each main-menu item's handler opens a second menu of items e–h, with the last
            // DisplayMenu argument false here against true in ShowMenu.
            ShowMenu(form, id => Ui.Run(() => form.DisplayMenu(Items(new[] { "e", "f", "g", "h" }, x => { }), NLSmartString.FromFixedText("Feature"), false)));
            // "1" runs item "a", whose handler brings up the feature menu.
            Ui.Keys("1");
            // The feature tiles replace the main menu's in the frame at index 0.
            Ui.WaitFor(() => form.Controls[0].Controls.OfType<VGAUIMenu>().Any(t => t.ID == "e"));
            Assert.True(Ui.Run(() => form.ShowingMenus()));
            Control[] tiles = Ui.Run(() => form.Controls[0].Controls.OfType<VGAUIMenu>().OrderBy(t => t.Left).Cast<Control>().ToArray());
            // The tile count must equal FeatureMenuItemsPerRow; with four items given, this holds
            // when that constant is four.
            Assert.Equal(BaseUIControlFactory.FeatureMenuItemsPerRow, tiles.Length);
            // One distinct Top among all tiles means a single row.
            Assert.Single(tiles.Select(t => t.Top).Distinct());
            FocusMap(form);  // Mono drops the keyboard focus while the menus are swapped
            // A single Escape closes both menus: ShowingMenus turns false and the menu level drops
            // back to 0.
            Ui.Keys("Escape");
            Ui.WaitFor(() => !form.ShowingMenus());
            Assert.Equal(0, Ui.Run(() => form.m_iMenuLevel));
            Ui.AssertNoErrors();
        }

        private static IGCMenuItem[] Items(string[] ids, Action<string> run)
        {
            // Each item's caption is its id in upper case, its ID the id itself, and its click
            // handler hands that id to run.
            return ids.Select(id => Ui.Factory.CreateMenuItem(NLSmartString.FromFixedText(id.ToUpper()), id, 12, (sender, e) => run(id))).ToArray();
        }

        private static void ShowMenu(VGAMainForm form, Action<string> run)
        {
            // Items "a" to "d" in a menu opened with a true last argument.
            Ui.Run(() => form.DisplayMenu(Items(new[] { "a", "b", "c", "d" }, run), NLSmartString.FromFixedText("Menu"), true));
            // Waiting for the frame to be Visible as well as ShowingMenus keeps a key or click
            // from arriving before the tiles are up.
            Ui.WaitFor(() => form.ShowingMenus() && form.Controls[0].Visible);
            FocusMap(form);
        }

        /// <summary>The main form, checked free for input: no modal dialog over it, no menu left open.</summary>
        private static VGAMainForm ReadyMainForm()
        {
            VGAMainForm form = Ui.MainForm;
            // These checks fail early with a message naming the leftover state, instead of letting
            // a later click go to a disabled form or an open menu.
            Assert.True(Ui.Run(() => form.Enabled), "a modal dialog left open disables the main form");
            Assert.False(Ui.Run(() => form.ShowingMenus()), "a menu was left open on the main form");
            return form;
        }

        /// <summary>Gives the keyboard focus to the map frame. (Under Mono a disposed focused tile leaves the
        /// form without keyboard focus, and a click on the control the form still takes as active does not bring it back.)</summary>
        private static void FocusMap(VGAMainForm form)
        {
            Ui.Run(() => ((Control)form.MapFrames[0]).Focus());
            Ui.Pump(50);
        }


        /// <summary>
        /// Reads one pixel as the screen shows it, so whatever covers the control at that point,
        /// such as the menu's background, is included.
        /// </summary>
        private static Color ScreenPixel(Control control, Point point)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.CopyFromScreen(control.PointToScreen(point), Point.Empty, new Size(1, 1));
                return bitmap.GetPixel(0, 0);
            }
        }

        #endregion

        #region Map on the main form

        [Fact]
        public void Map_TheMapButtonsReachTheMap()
        {
            VGAMainForm form = ReadyMainForm();
            // The cast fails unless the first map frame holds a StandInMap.
            StandInMap map = Ui.Run(() => (StandInMap)form.MapFrames[0].Map);
            VGAMapButtons buttons = Ui.Run(() => form.Controls.OfType<VGAMapButtons>().Single());
            bool settings = false;
            // The settings handler is replaced by a flag and cleared again at the end of the test.
            Ui.Run(() => form.MapFrames[0].mapSettingHandler = () => settings = true);
            // (20, 20) falls inside every map button.
            Point middle = new Point(20, 20);

            Ui.Click(buttons.buttonZoomAll, middle);
            // Zoom-all centres the map on the origin; the scale it leaves is the unit for the
            // checks that follow.
            Ui.WaitFor(() => map.Center.x == 0 && map.Center.y == 0);
            double all = map.Scale;
            Ui.Click(buttons.buttonZoomIn, middle);
            // Zoom in halves the scale; the two zoom-outs from all/2 then give all × 2.
            Ui.WaitFor(() => map.Scale == all / 2);
            Ui.Click(buttons.buttonZoomOut, middle);
            Ui.Click(buttons.buttonZoomOut, middle);
            Ui.WaitFor(() => map.Scale == all * 2);
            // Zoom-here centres on the map's current location, (30, −40).
            Ui.Run(() => map.CurrentLocation = new NLLocation(30, -40));
            Ui.Click(buttons.buttonZoomHere, middle);
            Ui.WaitFor(() => map.Center.x == 30 && map.Center.y == -40);
            Ui.Click(buttons.buttonZoomSetting, middle);
            Ui.WaitFor(() => settings);

            // Zoom window: the pressed button turns a drag on the map into a zoom to the dragged rectangle.
            Ui.Run(() => map.ZoomFull());
            Ui.Click(buttons.buttonZoomWindow, middle);
            Assert.True(Ui.Run(() => form.MapFrames[0].IsZoomRect));
            // The drag starts 100 px right of and below the frame's top left corner.
            Point from = Ui.Run(() => ((Control)form.MapFrames[0]).PointToScreen(new Point(100, 100)));
            // The drag ends at (260, 220) in the frame: a rectangle of 160 × 120 pixels.
            Ui.XDo(string.Format("mousemove {0} {1} mousedown 1 mousemove {2} {3} mousemove {4} {5} mouseup 1",
                from.X, from.Y, from.X + 60, from.Y + 30, from.X + 160, from.Y + 120));
            Ui.WaitFor(() => map.Scale == all / 4);  // 160x120 of 640x480 pixels
            // The rectangle's middle (180, 160) lies (−140, −80) px from the frame's middle (320,
            // 240); scaled by all, and with the y sign flipped since screen y grows downwards, the
            // centre becomes (−140·all, 80·all).
            Assert.Equal(new[] { (180 - 320) * all, -(160 - 240) * all }, new[] { map.Center.x, map.Center.y });
            // A second press leaves zoom-window mode.
            Ui.Click(buttons.buttonZoomWindow, middle);
            Assert.False(Ui.Run(() => form.MapFrames[0].IsZoomRect));

            // The cross-section button switches the view when the host's handler says it switched.
            Ui.Run(() => form.SwitchViewButtonHandler = () => true);
            Ui.Click(buttons.buttonXSection, middle);
            Ui.WaitFor(() => !buttons.buttonXSection.IsFirstView());
            // With the handler returning false, a tap leaves the button on its second view; only
            // the fixed pump can be waited for, since nothing changes.
            Ui.Run(() => form.SwitchViewButtonHandler = () => false);
            Ui.Click(buttons.buttonXSection, middle);
            Ui.Pump(100);
            Assert.False(Ui.Run(() => buttons.buttonXSection.IsFirstView()));
            // The view, both handlers and the zoom are put back, since later tests use the same
            // form and map.
            Ui.Run(() => { buttons.buttonXSection.SwitchView(); form.SwitchViewButtonHandler = null; form.MapFrames[0].mapSettingHandler = null; map.ZoomFull(); });
            Ui.AssertNoErrors();
        }

        /// <summary>Arrow keys pan by a tenth of the view's width, Shift+Up/Down zoom; not while a menu is open.</summary>
        [Theory]
        [InlineData("Up", 0, 1, 1)]
        [InlineData("Down", 0, -1, 1)]
        [InlineData("Left", -1, 0, 1)]
        [InlineData("Right", 1, 0, 1)]
        [InlineData("shift+Up", 0, 0, 0.5)]
        [InlineData("shift+Down", 0, 0, 2)]
        public void Map_ArrowKeysPanATenthOfTheViewAndShiftZooms(string key, int dx, int dy, double zoom)
        {
            VGAMainForm form = ReadyMainForm();
            StandInMap map = Ui.Run(() => (StandInMap)form.MapFrames[0].Map);
            FocusMap(form);
            Ui.Run(() => map.ZoomFull());
            // The scale and a tenth of the shown width are taken after ZoomFull, with the centre
            // on the origin.
            double scale = map.Scale, tenth = map.GetClipRect().Width / 10;

            // The Shift keys go through XDo as keydown and keyup around the arrow; plain arrows go
            // through Keys.
            if (key.StartsWith("shift+"))
                Ui.XDo("keydown Shift_L key " + key.Substring(6) + " keyup Shift_L");  // the arrow let go first
            else
                Ui.Keys(key);
            // Any change of scale or centre ends the wait; the asserts then check all three at 6
            // decimal places.
            Ui.WaitFor(() => map.Scale != scale || map.Center.x != 0 || map.Center.y != 0);
            // Right moves the centre one tenth east, Up one tenth north: with a shown width of 400
            // map units, Right puts the centre at x 40.
            Assert.Equal(dx * tenth, map.Center.x, 6);
            Assert.Equal(dy * tenth, map.Center.y, 6);
            Assert.Equal(scale * zoom, map.Scale, 6);

            // With a menu open the keys are the menu's.
            Ui.Run(() => map.ZoomFull());
            ShowMenu(form, id => { });
            // The same arrow without Shift, which the open menu takes.
            Ui.Keys(key.Replace("shift+", ""));
            // A fixed pump, since the expected outcome is that nothing moves.
            Ui.Pump(300);
            Assert.Equal(new[] { 0.0, 0.0, scale }, new[] { map.Center.x, map.Center.y, map.Scale });
            // Escape closes the menu; its item handler does nothing, so moving between tiles has
            // no effect.
            Ui.Keys("Escape");
            Ui.WaitFor(() => !form.ShowingMenus());
            Ui.AssertNoErrors();
        }

        #endregion
    }
}
