/*
 * Sets up the UI factory once per process: Init stores the map manager and application, then picks
 * a bitmap cache and control cache pair by testing installed options or the primary screen's exact
 * resolution, first match wins. AddKeyboard repeats the same order of tests to pick a keyboard
 * host, so the layout and keyboard normally come from the same branch. Init then builds the GUI
 * settings, starts a 500 ms timer and gives the map manager a font callback that reads those
 * settings. Most chosen objects live in static fields, so every instance sees the ones picked by
 * the last Init that ran.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Brimeto.SCS900.Framework.Application;
using Brimeto.SCS900.Framework.Map;
using Brimeto.SCS900.Resources;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
    public partial class BaseUIControlFactory : IGCUIFactory
    {
        /// <summary>
        /// Assigned only in Init, together with controlCache, and shared by all instances because
        /// it is static.
        /// </summary>
        static BitmapCache bitmapCache;
        static ControlCache controlCache;
        /// <summary>
        /// Assigned by AddKeyboard. It is replaced on each call, not added to.
        /// </summary>
        static IKeyboardHost keyboardHost;
        private IGCMapManager mapManager;
        /// <summary>
        /// Holds the most recently constructed instance, so Instance returns null until a
        /// constructor has run.
        /// </summary>
        static BaseUIControlFactory sharedInstance;
        /// <summary>
        /// Created and enabled in Init. No Tick handler is attached in this code.
        /// </summary>
        internal Timer refreshTimer;

        protected static NLSmartString m_dataRoot;

        private Hashtable cachedBitmaps = new Hashtable();
        private List<IGCForm> activeForms = new List<IGCForm>();


        public VGAMainForm _mainForm;

        [DllImport("kernel32.dll", EntryPoint = "GetDriveType")]
        public static extern DriveType GetDriveType([MarshalAs(UnmanagedType.LPStr)]string lpRootPathName);

        static bool keyboardAttached;

        static bool isEmulatorUi = false;

        static KeyboardType keyboardType;

        static IntPtr keyboardFormHandle;
        static Brimeto.Notelib.NLSmartBitmap lastMenuBitmap;

        static CreateProgressBar progressBarCreator = null;

        private IApplication application;
        private Graphics controlGraphics;
        private IGCForm form;
        private GUISettings guiSettings;

        /// <summary>
        /// Initializes a new instance of the BaseUIControlFactory class.
        /// </summary>
        public BaseUIControlFactory()
        {
            // Each new instance overwrites the shared one returned by Instance.
            sharedInstance = this;
        }

        /// <summary>
        /// Return the instance of class
        /// </summary>
        public static BaseUIControlFactory Instance
        {
            get
            {
                return sharedInstance;
            }
        }

        /// <summary>
        /// Get the map manager.
        /// </summary>
        public IGCMapManager GetMapManager()
        {
            return mapManager;
        }

        /// <summary>
        /// Get the application
        /// </summary>
        public IApplication Application
        {
            get
            {
                return application;
            }
            private set
            {
                application = value;
            }
        }

        /// <summary>
        /// Each test accepts either an installed option or an exact width and height match, and the
        /// first test that passes returns. For example, a 1024x640 screen with none of the options
        /// gives MediumKeyboardHost, but a rotated 640x1024 screen fails every size test. That
        /// screen falls through to the option-only tests, or to KeyboardDefault.
        /// </summary>
        public void AddKeyboard()
        {
                // The resolution is read on each call, so the result follows the primary screen at
                // call time.
                var resolution = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                int width = resolution.Width;
                int height = resolution.Height;

                if (MainUIClass.Application.IsOptionInstalled("GEO-XR5") || (width == 1280 && height == 800))
                {
                    keyboardHost = new TallKeyboardHost();
                    return;
                }

                if (MainUIClass.Application.IsOptionInstalled(StringLookup.Decrypt("", 60909)) || (width == 1024 && height == 640))
                {
                    keyboardHost = new MediumKeyboardHost();
                    return;
                }

                if (MainUIClass.Application.IsOptionInstalled(StringLookup.Decrypt("", 61149)) || (width == 720 && height == 1280))
                {
                    keyboardHost = new SideKeyboardHost();
                    return;
                }

                if (MainUIClass.Application.IsOptionInstalled(StringLookup.Decrypt("", 63516)) || (width == 360 && height == 640))
                {
                    keyboardHost = new CompactKeyboardHost();
                    return;
                }

                if (MainUIClass.Application.IsOptionInstalled(StringLookup.Decrypt("", 57455)) || (width == 411 && height == 731))
                {
                    keyboardHost = new NarrowKeyboardHost();
                    return;
                }

                if (MainUIClass.Application.IsOptionInstalled("GEO-XR5"))
                {
                    keyboardHost = new LargeKeyboardHost();
                    return;
                }

                if (MainUIClass.Application.IsOptionInstalled("GEO-XH4"))
                {
                    keyboardHost = new KeyboardFormHost();
                    return;
                }

                // Used when no option or listed resolution matched.
                keyboardHost = new KeyboardDefault();
        }
        /// <summary>
        /// Plain flag with a backing field; Init resets it and the three other blink flags to
        /// false.
        /// </summary>
        bool blinkGpsOutOfToleranceOn = false;
        public bool BlinkGpsOutOfToleranceOn { get => blinkGpsOutOfToleranceOn; set => blinkGpsOutOfToleranceOn = value; }

        bool blinkGpsOutOfToleranceNow = false;
        public bool BlinkGpsOutOfToleranceNow
        {
            get
            {
                return blinkGpsOutOfToleranceNow;
            }
            set
            {
                blinkGpsOutOfToleranceNow = value;
            }
        }

        bool blinkActivePlusFreezingModeOn = false;
        public bool BlinkActivePlusFreezingModeOn { get => blinkActivePlusFreezingModeOn; set => blinkActivePlusFreezingModeOn = value; }

        bool blinkActivePlusFreezingModeNow = false;
        public bool BlinkActivePlusFreezingModeNow
        {
            get
            {
                return blinkActivePlusFreezingModeNow;
            }
            set
            {
                blinkActivePlusFreezingModeNow = value;
            }
        }


        /// <summary>
        /// Only Init writes this value, so it reads false until Init has chosen a layout.
        /// </summary>
        public static bool IsEmulatorUI { get => isEmulatorUi; private set => isEmulatorUi = value; }

        public NLSmartString DefaultDataDirectory
        { get { return m_dataRoot; } }

        [DllImport("kernel32.dll")]
        private static extern uint GetLogicalDriveStrings(uint nBufferLength, [Out] char[] lpBuffer);

        /// <summary>
        /// Initialize the factory including the creation of the colour, font, size, ...scheme instances
        /// </summary>
        /// <param name="mapManager">The map manager</param>
        /// <param name="application">The application</param>
        public void Init(IGCMapManager mapManager, IApplication application)
        {
            // A second call becomes a no-op once a map manager is stored. The test is on the
            // field, so a call that stored a null map manager does not block a later call.
            if (this.mapManager != null)
            {
                return;
            }
            BlinkGpsOutOfToleranceOn = false;
            BlinkGpsOutOfToleranceNow = false;
            BlinkActivePlusFreezingModeOn = false;
            BlinkActivePlusFreezingModeNow = false;

            this.mapManager = mapManager;

            Application = application;

            // Starts true and is cleared by the branches that set it false. For example, an
            // 800x600 screen with no listed option reaches LayoutStandard and stays true.
            IsEmulatorUI = true;

            // Read once here; a later resolution change does not reselect the caches.
            var resolution = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            int x  = resolution.Width;
            int y = resolution.Height;

            if (MainUIClass.Application.IsOptionInstalled("GEO-XR5") || (x == 1280 && y == 800))
            {
                bitmapCache = new LargeScreenMetrics();
                controlCache = new TrueOption();
                IsEmulatorUI = false;
            }
            else if (MainUIClass.Application.IsOptionInstalled(StringLookup.Decrypt("", 60909)) || (x == 1024 && y == 640))
            {
                bitmapCache = new Layout1024x640();
                controlCache = new TrueOption();
                IsEmulatorUI = false;
            }
            else if (MainUIClass.Application.IsOptionInstalled(StringLookup.Decrypt("", 61149)) || (x == 720 && y == 1280))
            {
                bitmapCache = new Layout720x1280();
                controlCache = new TrueOption();
                IsEmulatorUI = false;
            }
            else if (MainUIClass.Application.IsOptionInstalled(StringLookup.Decrypt("", 63516)) || (x == 360 && y == 640))
            {
                bitmapCache = new Layout360x640();
                controlCache = new TrueOption();
                IsEmulatorUI = false;
            }
            else if (MainUIClass.Application.IsOptionInstalled(StringLookup.Decrypt("", 57455)) || (x == 411 && y == 731))
            {
                bitmapCache = new Layout411x731();
                controlCache = new TrueOption();
                IsEmulatorUI = false;
            }
            else
            {
                if (MainUIClass.Application.IsOptionInstalled("GEO-XR5"))
                {
                    bitmapCache = new SmallScreenMetrics();
                    controlCache = new TrueOption();
                }
                else if (MainUIClass.Application.IsOptionInstalled("GEO-XH4"))
                {
                    // The only branch that pairs its layout with FalseOption.
                    bitmapCache = new LayoutAlternate();
                    controlCache = new FalseOption();
                    IsEmulatorUI = false;
                }
                else
                {
                    bitmapCache = new LayoutStandard();
                    controlCache = new TrueOption();
                }
            }

            // Runs after the caches are chosen; it reads the options and screen size again on its
            // own.
            AddKeyboard();

            // GUI settings
            UISettings = new GUISettings(Application.LanguageController);
            UISettings.Init();

            refreshTimer = new Timer();

            // WinForms timer interval in milliseconds; with Enabled set it raises Tick every half
            // second on the UI thread.
            refreshTimer.Interval = 500;
            refreshTimer.Enabled = true;

            // Set last, after UISettings is ready, so the map manager cannot call back into an
            // unbuilt settings object.
            this.mapManager.GetMapTextFontFunc = GetMapTextFont;
        }

        /// <summary>
        /// Returns the cached font for the selection-bar text height role, so map text uses the
        /// same font as that bar.
        /// </summary>
        private Font GetMapTextFont()
        {
            return UISettings.GetCachedFont(GUISettings.FontRole.SelBarTextHeight);
        }
    }
}
