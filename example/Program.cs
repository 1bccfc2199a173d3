// The start: does the host application's part and no more. It creates the stand-in host services
// from stubs/, initializes the UI layer, puts on the main form what the host puts there at
// start-up and runs it.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900;
using Brimeto.SCS900.Data.DataManagement;
using Brimeto.SCS900.FeatureSet;
using Brimeto.SCS900.Framework;
using Brimeto.SCS900.Framework.Application;
using Brimeto.SCS900.Map;
using Brimeto.SCS900.TestHarness;
using Brimeto.SCS900.UI;
using Brimeto.SCS900.UI.VGA;

namespace Example
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            // Application.Run blocks until the main form closes, so Start must return a form that
            // is already fully built and filled.
            Application.Run(Start());
        }

        /// <summary>The host's start-up: returns the main form, ready to run.</summary>
        public static VGAMainForm Start()
        {
            // One LanguageController instance goes both to the application and to
            // MainUIClass.Initialize, so both use the same language state.
            LanguageController languages = new LanguageController();
            StandInApplication application = new StandInApplication(languages);
            // The same GCMapManager goes to MainUIClass.Initialize, to factory.Init and later
            // supplies the map, so all three share it.
            GCMapManager maps = new GCMapManager();
            MainUIClass.Initialize(application, maps, new GCTestHarnessManager(), languages, new GdiTextDrawer(), null);
            // The document manager singleton is pointed at the same application object that the UI
            // layer received.
            GCDocumentManager.Instance.Application = application;

            BaseUIControlFactory factory = new BaseUIControlFactory();
            // The application gets its factory before factory.Init receives the application, so
            // the application already refers to the factory during Init.
            application.UIFactory = factory;
            factory.Init(maps, application);
            factory.InitUIImages();
            // The factory builds its progress bars through this delegate.
            factory.SetProgressBarCreationMethod(() => new ProgressBar());
            factory.SetOpaqueDrawingMethod(DrawOpaque);

            // The cast throws InvalidCastException if GetMainForm returns any form other than a
            // VGAMainForm.
            VGAMainForm mainForm = (VGAMainForm)factory.GetMainForm();
            mainForm.SetFeatureController(new StandInFeatureController());
            application.MainForm = mainForm;

            mainForm.AddStatusBarItems(new IGCStatusBarItem[]
            {
                factory.CreateModeStatusItem(null),
                factory.CreateGPSStatusItem(null),
                factory.CreateBatteryStatusItem(null),
            });

            IScrollingTopbarControl topbar = factory.CreateScrollingTopbarControl();
            IScrollingTopbarItem item = factory.CreateScrollingTopbarItem();
            item.Text = NLSmartString.FromFixedText("Elev: 102.345 m");
            topbar.AddDataItem(item);
            // This cast assumes the scrolling topbar also implements IGCToolbar; otherwise it
            // throws InvalidCastException.
            mainForm.AddTopbarControl((IGCToolbar)topbar);

            IGCBitmapButtonControl home = factory.CreateHomeButton();
            // Each click builds a fresh menu array, and the lambda captures mainForm and factory.
            home.Click += (sender, e) => mainForm.DisplayMenu(MainMenu(factory), NLSmartString.FromFixedText("Main menu"), true);
            mainForm.AddMenuButtons(new IGCUIControl[] { home, factory.CreateFeatureButton() });

            // The map frame covers the whole form: added last, it lies under the chrome.
            IGCMapFrame mapFrame = factory.CreateMapFrame();
            mapFrame.Map = maps.CreateMap();
            mainForm.AddMapFrame(mapFrame);
            // InitMapFrames runs after AddMapFrame, so the frame just added is among those
            // initialized.
            mainForm.InitMapFrames();
            mainForm.RefreshDisplay();
            return mainForm;
        }

        /// <summary>The host's opaque drawing: the bitmap laid over the graphics at the given opacity.</summary>
        private static void DrawOpaque(OpaqueDrawArgs args)
        {
            using (ImageAttributes attributes = new ImageAttributes())
            {
                // A new ColorMatrix starts as the identity, so only alpha is scaled. For example,
                // Opacity 128 gives 128 / 255 ≈ 0.502, which draws the bitmap about half
                // transparent, and 255 draws it fully opaque.
                attributes.SetColorMatrix(new ColorMatrix { Matrix33 = args.Opacity / 255f });
                // The source rectangle starts at the bitmap's top-left and has the same size as
                // the destination, so the image is copied unscaled and cropped to Width by Height.
                args.Graphics.DrawImage(args.Bitmap.InternalImage, new Rectangle(args.X, args.Y, args.Width, args.Height),
                    0, 0, args.Width, args.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        private static IGCMenuItem[] MainMenu(BaseUIControlFactory factory)
        {
            string[] names = { "Measure", "Stakeout", "Data", "Settings" };
            IGCMenuItem[] items = new IGCMenuItem[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                // Copying names[i] into a local gives each lambda its own variable. Capturing i
                // instead would read 4 after the loop and throw IndexOutOfRangeException on click.
                string name = names[i];
                items[i] = factory.CreateMenuItem(NLSmartString.FromFixedText(name), name, 12,
                    (sender, e) => Console.WriteLine("menu item: " + name));
            }
            return items;
        }
    }
}
