/*
 * Tests the program's start-up: the shared factory and the main form the test host has already
 * shown, the factory's Init choosing a screen layout from an installed option, and the splash
 * screen drawing text onto its bitmap. Work on controls runs on the UI thread through Ui.Run, and
 * the checks read the factory's static layout numbers or sample pixels. The Init test overwrites
 * static state of the factory, so it saves those fields first and restores them in its finally
 * block, keeping the layout other tests read through Ui.Factory unchanged.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Application;
using Brimeto.SCS900.Framework.Map;
using Xunit;

namespace Brimeto.SCS900.UI.VGA.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_PicksTheStandardLayoutOnAnOtherScreenAndShowsTheMainFormWithItsChrome()
        {
            VGAMainForm form = Ui.MainForm;

            // The factory the tests use is the shared instance, so the static layout values read
            // below are the ones it set.
            Assert.Same(BaseUIControlFactory.Instance, Ui.Factory);
            // The test screen (640x480) is none of the device screens: the standard layout and the emulator UI.
            Assert.Equal(640, BaseUIControlFactory.ScreenWidth);
            Assert.Equal(480, BaseUIControlFactory.ScreenHeight);
            Assert.True(BaseUIControlFactory.IsEmulatorUI);
            Assert.True(Ui.Run(() => form.Visible));
            // A client size equal to the screen numbers means the main form fills the whole test
            // screen.
            Assert.Equal(new Size(640, 480), Ui.Run(() => form.ClientSize));
            // What the example put on it: topbar, three status items, two menu buttons, the map frame under them all.
            Type[] kinds = Ui.Run(() => form.Controls.Cast<Control>().Select(c => c.GetType()).ToArray());
            Assert.Contains(typeof(VGAScrollingTopbarControl), kinds);
            // IsAssignableFrom counts every type that implements IGCStatusBarItem, while the next
            // line matches VGABitmapButton exactly, so subclasses of it are not counted there.
            Assert.Equal(3, kinds.Count(k => typeof(IGCStatusBarItem).IsAssignableFrom(k)));
            Assert.Equal(2, kinds.Count(k => k == typeof(VGABitmapButton)));
            Assert.Equal(typeof(VGAMapFrame), kinds.Last());
            // The topbar's tab (no colour of its own) shows its text in black on the screen.
            Ui.Pump(300);
            Assert.True(Ui.Count(Ui.Run(() => form.Controls.OfType<VGAScrollingTopbarControl>().First()), Rectangle.Empty, c => c.GetBrightness() < 0.2f) > 20, "no black text on the topbar");
            // Home and the map buttons stand apart from the status bar's grey they lie on.
            foreach (Control button in Ui.Run(() => new Control[] { form.Controls.OfType<VGABitmapButton>().First(), form.Controls.OfType<VGAMapButtons>().Single() }))
            {
                // Only the red channel is compared with the status bar's background, and a pixel
                // counts as apart when its red differs by more than 20.
                int apart = Ui.Count(button, Rectangle.Empty, c => Math.Abs(c.R - GUISettings.StatusBarControlBackgroundColor.R) > 20);
                // More than half the button's pixels must differ: a 40x40 button needs over 800.
                Assert.True(apart > Ui.Run(() => button.Width * button.Height) / 2, button.Name + " is hard to tell from the status bar");
            }
            Ui.AssertNoErrors();
        }

        /// <summary>Init through the host's path with an option installed: the layout, touch option and
        /// keyboard host it picks, and metrics that read the numbers meaning them.</summary>
        [Theory]
        // option (StringLookup.Decrypt("", n) is "S" + n), screen, portrait, emulator UI, touch, keyboard reserved width/height
        [InlineData("GEO-XR5", 1280, 800, false, false, true, 388, 0)]
        [InlineData("S60909", 1024, 640, false, false, true, 310, 0)]
        [InlineData("S61149", 720, 1280, true, false, true, 0, 307)]
        [InlineData("S63516", 360, 640, true, false, true, 0, 154)]
        [InlineData("S57455", 411, 731, true, false, true, 0, 175)]
        [InlineData("GEO-XH4", 480, 800, true, false, false, 0, 192)]
        [InlineData(null, 640, 480, false, true, true, 0, 0)]
        public void Init_PicksTheLayoutByTheInstalledOption(string option, int width, int height, bool portrait,
            bool emulatorUI, bool supportsTS, int keyboardWidth, int keyboardHeight)
        {
            VGAMainForm form = Ui.MainForm;
            StandInApplication application = (StandInApplication)MainUIClass.Application;
            // The fields are looked up by name, so a renamed field yields null here and the
            // GetValue call below throws.
            FieldInfo[] statics = new[] { "sharedInstance", "bitmapCache", "controlCache", "keyboardHost", "isEmulatorUi" }
                .Select(n => typeof(BaseUIControlFactory).GetField(n, BindingFlags.NonPublic | BindingFlags.Static)).ToArray();
            // Saved before Init so the finally block can put the shared factory state back for
            // later tests.
            object[] saved = statics.Select(f => f.GetValue(null)).ToArray();
            IGCMapManager maps = Ui.Factory.GetMapManager();
            // Kept because the finally block restores this font delegate on the map manager.
            Func<Font> mapFont = maps.GetMapTextFontFunc;
            try
            {
                bool touch = Ui.Run(() =>
                {
                    if (option != null)
                        application.InstalledOptions.Add(option);
                    // A fresh factory, not the shared one; Init may make it the new Instance,
                    // which the finally block checks.
                    BaseUIControlFactory factory = new BaseUIControlFactory();
                    factory.Init(maps, application);
                    return factory.SupportsTS;
                });

                // These values are static, so they reflect the most recent Init, which is this
                // factory's.
                Assert.Equal(new Size(width, height), new Size(BaseUIControlFactory.ScreenWidth, BaseUIControlFactory.ScreenHeight));
                Assert.Equal(portrait, BaseUIControlFactory.Portrait);
                Assert.Equal(emulatorUI, BaseUIControlFactory.IsEmulatorUI);
                Assert.Equal(supportsTS, touch);
                Assert.Equal(new Size(keyboardWidth, keyboardHeight), new Size(BaseUIControlFactory.FixedKeyboardWidth, BaseUIControlFactory.FixedKeyboardHeight));
                // The status bar lies at the bottom of that screen, its items left to right inside it.
                Assert.InRange(BaseUIControlFactory.StatusbarTop + BaseUIControlFactory.StatusbarHeight, height / 2, height);
                int[] lefts = { BaseUIControlFactory.StatusbarModeLeft, BaseUIControlFactory.StatusbarConnectionLeft, BaseUIControlFactory.StatusbarBatteryLeft,
                    BaseUIControlFactory.StatusbarWanLeft, BaseUIControlFactory.StatusbarFeatureLeft, BaseUIControlFactory.StatusbarFeature1Left };
                // Comparing with a sorted copy requires the lefts to be in ascending order
                // already; equal values still pass because OrderBy keeps their order.
                Assert.Equal(lefts.OrderBy(x => x), lefts);
                // The last item, given the default width, must end within the screen width.
                Assert.InRange(BaseUIControlFactory.StatusbarFeature1Left + BaseUIControlFactory.StatusbarDefaultWidth, 0, width);
                // The FXL window and the splash text fit across it.
                Assert.InRange(BaseUIControlFactory.FxlWindowLeft + BaseUIControlFactory.FxlWindowSize.Width, width / 2, width);
                Assert.InRange(BaseUIControlFactory.SplashScreenLeft + BaseUIControlFactory.SplashScreenCopyWidth, width / 2, width);
                Assert.InRange(BaseUIControlFactory.SplashScreenCopyTop, BaseUIControlFactory.SplashScreenTextTop, height);
            }
            finally
            {
                Ui.Run(() =>
                {
                    BaseUIControlFactory added = BaseUIControlFactory.Instance;
                    // If Init replaced the shared instance, the replacement's refresh timer is
                    // disposed so it stops firing once the saved instance is back; the
                    // null-conditional call allows for a missing timer.
                    if (added != saved[0])
                        ((IDisposable)typeof(BaseUIControlFactory).GetField("refreshTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(added))?.Dispose();
                    // Removing the option keeps the application's installed options as they were
                    // for later tests.
                    if (option != null)
                        application.InstalledOptions.Remove(option);
                    // Restores the shared instance, both caches, the keyboard host and the
                    // emulator flag in the order they were saved.
                    for (int i = 0; i < statics.Length; i++)
                        statics[i].SetValue(null, saved[i]);
                    maps.GetMapTextFontFunc = mapFont;
                });
            }
        }

        [Fact]
        public void SplashScreen_ShowsTheBitmapWithTheVersionAndCopyrightDrawnOnIt()
        {
            VGAMainForm form = Ui.MainForm;
            NLSmartBitmap image = Ui.Run(() =>
            {
                // A black bitmap the size of the screen, so every white pixel found later must
                // have been drawn on it by the splash screen.
                NLSmartBitmap bitmap = new NLSmartBitmap(BaseUIControlFactory.ScreenWidth, BaseUIControlFactory.ScreenHeight, "splash");
                using (Graphics g = bitmap.CreateGraphics())
                    g.Clear(Color.Black);
                return bitmap;
            });
            VGASplashScreen splash = Ui.Run(() => new VGASplashScreen(image));
            try
            {
                Ui.Run(() => splash.Show());
                Ui.WaitFor(() => splash.Visible);

                // White text on the black image: the version line at its place, the copyright in its box below.
                Rectangle version = new Rectangle(BaseUIControlFactory.SplashScreenLeft, BaseUIControlFactory.SplashScreenTextTop,
                    BaseUIControlFactory.SplashScreenCopyWidth, BaseUIControlFactory.SplashScreenCopyTop - BaseUIControlFactory.SplashScreenTextTop);
                Rectangle copyright = new Rectangle(BaseUIControlFactory.SplashScreenLeft, BaseUIControlFactory.SplashScreenCopyTop,
                    BaseUIControlFactory.SplashScreenCopyWidth, BaseUIControlFactory.ScreenHeight - BaseUIControlFactory.SplashScreenCopyTop);
                // A copy of the bitmap is checked rather than a screenshot, so the test reads what
                // the splash drew into the image itself.
                Bitmap drawn = Ui.Run(() => (Bitmap)image.InternalImage.Clone());
                Assert.True(CountWhite(drawn, version) > 50, "no version text");
                Assert.True(CountWhite(drawn, copyright) > 50, "no copyright text");
                // The strip left of SplashScreenLeft must stay entirely black, so no text falls
                // outside its column.
                Rectangle outside = new Rectangle(0, 0, BaseUIControlFactory.SplashScreenLeft, BaseUIControlFactory.ScreenHeight);
                Assert.Equal(0, CountWhite(drawn, outside));
                Assert.Equal(BaseUIControlFactory.ScreenWidth, Ui.Run(() => splash.ClientSize.Width));
                Ui.AssertNoErrors();
            }
            finally
            {
                // Closing in finally leaves no splash window open when an assertion fails.
                Ui.Run(() => splash.Close());
            }
        }

        /// <summary>
        /// Scans the area column by column and counts pixels brighter than 0.5; an empty area gives
        /// 0, and an area reaching past the bitmap makes GetPixel throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static int CountWhite(Bitmap bitmap, Rectangle area)
        {
            int count = 0;
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (bitmap.GetPixel(x, y).GetBrightness() > 0.5f)
                        count++;
            return count;
        }
    }
}
