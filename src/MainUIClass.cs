/*
 * Holds references to the application, map manager, test harness, language controller, text drawer
 * and a main-form-displayed callback in static fields. Initialize sets them in one step, and
 * Destroy releases VGAMenuButton's statics.
 */
using System;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Application;
using Brimeto.SCS900.Driver.GPS;
using Brimeto.SCS900.Map;
using Brimeto.SCS900.TestHarness;
using Brimeto.SCS900.Data.DataManagement;

namespace Brimeto.SCS900.UI.VGA
{
    public class MainUIClass
    {

        static public GCMapManager theMaps;
        static public GCTestHarnessManager theTestManager;
        static public ILanguageController theLanguageController;
        static public Brimeto.SCS900.Framework.Application.IApplication Application;
        static public IVGATextDrawer TextDrawer;
        static internal Action<IGCMainForm> MainFormDisplayedAction;

        /// <summary>
        /// Must run before any code reads these fields, which stay at their defaults until then.
        /// Calling it again overwrites every value.
        /// </summary>
        public static void Initialize(Brimeto.SCS900.Framework.Application.IApplication application, 
            GCMapManager mainMapManager, 
            GCTestHarnessManager testManager, 
            ILanguageController languageController, 
            IVGATextDrawer textDrawer, 
            Action<IGCMainForm> mainFormDisplayedAction)
        {
            Application = application;
            theMaps = mainMapManager;
            theTestManager = testManager;
            theLanguageController = languageController;
            TextDrawer = textDrawer;
            MainFormDisplayedAction = mainFormDisplayedAction;
        }

        public static void Destroy()
        {
            // Only the menu-button statics are released, and the fields set by Initialize keep
            // their references.
            Brimeto.SCS900.UI.VGA.VGAMenuButton.DestroyStatics();
        }
    }
}
