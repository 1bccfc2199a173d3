using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Application;
using Brimeto.SCS900.Framework.Settings;
using Brimeto.SCS900.Testing.API;
using Brimeto.SCS900.TestHarness;
using Xunit;

namespace Brimeto.SCS900.UI.VGA.Tests
{
    /// <summary>What every form shares: the on-screen keyboard, the form stack, the
    /// 500 ms timer, key actions, language repaint, the test-automation surface and the device helpers.</summary>
    public class FormBehaviourTests
    {
        private static GCTestHarnessManager Harness
        {
            get { return MainUIClass.theTestManager; }
        }

        /// <summary>Shows a flow-layout dialog from the factory holding the controls, modally over the main form, as the host does.</summary>
        private static VGAFlowLayoutDialog ShowDialog(params IGCUIControl[] controls)
        {
            VGAMainForm main = Ui.MainForm;
            VGAFlowLayoutDialog dialog = null;
            Ui.Run(() =>
            {
                dialog = (VGAFlowLayoutDialog)Ui.Factory.CreateFlowLayoutDialog();
                foreach (IGCUIControl control in controls)
                    dialog.AddControl(control);
            });
            Ui.Begin(() => dialog.ShowDialog(main));
            Ui.WaitFor(() => dialog.Visible);
            Ui.Run(() => dialog.RefreshDisplay());
            Ui.Pump(200);
            return dialog;
        }

        /// <summary>A tap on the dialog's margin, so that the keys a user types next go to it (the X server
        /// without a window manager gives the keys to the window under the pointer).</summary>
        private static void TapDialog(Form dialog)
        {
            Ui.Run(() => dialog.Activate());
            Ui.Click(dialog, new Point(3, 3));
            Ui.Pump(200);
        }

        private static void Close(Form dialog)
        {
            Ui.Run(() => dialog.Close());
            Ui.WaitFor(() => !dialog.Visible);
            Ui.Pump(100);
        }

        #region On-screen keyboard

        /// <summary>A tap on a text box shows the keyboard host the layout's option picks; the dialog makes room
        /// for it (below or beside), its caps key follows Caps Lock, and KillPopUpKeyboard hides it and gives the room back.</summary>
        [Theory]
        [InlineData("S63516", 0, 154)]   // CompactKeyboardHost, docked at the bottom
        [InlineData("GEO-XR5", 388, 0)]  // TallKeyboardHost, docked on the right side
        public void Keyboard_ATapOnATextBoxShowsTheLayoutsKeyboardAndTheDialogMakesRoom(string option, int width, int height)
        {
            VGAMainForm main = Ui.MainForm;
            StandInApplication application = (StandInApplication)MainUIClass.Application;
            FieldInfo[] statics = new[] { "keyboardHost", "keyboardAttached", "keyboardFormHandle", "keyboardType" }
                .Select(n => typeof(BaseUIControlFactory).GetField(n, BindingFlags.NonPublic | BindingFlags.Static)).ToArray();
            object[] saved = statics.Select(f => f.GetValue(null)).ToArray();
            Ui.Run(() =>
            {
                application.InstalledOptions.Add(option);
                Ui.Factory.AddKeyboard();
            });
            VGAFlowLayoutDialog dialog = null;
            try
            {
                // The dialog focuses its first box when shown and hides the keyboard at its first layout; the user taps the second.
                Control first = Ui.Run(() => (Control)Ui.Factory.CreateEditableTextControl());
                Control box = Ui.Run(() => (Control)Ui.Factory.CreateEditableTextControl());
                dialog = ShowDialog((IGCUIControl)first, (IGCUIControl)box);
                Assert.False(Ui.Run(() => box.ContainsFocus));
                Control father = Ui.Run(() => dialog.Controls.Find("pFather", true).Single());
                Size before = Ui.Run(() => father.Size);
                Assert.False(BaseUIControlFactory.ShowingKeyboard);

                Control text = Ui.Run(() => box.Controls.OfType<TextBox>().Single());
                Ui.Click(text, new Point(5, 5));
                Ui.Pump(300);
                Assert.True(BaseUIControlFactory.ShowingKeyboard);
                Assert.Equal(new Size(width, height), new Size(BaseUIControlFactory.KeyboardWidth, BaseUIControlFactory.KeyboardHeight));
                int top = width == 0 ? BaseUIControlFactory.ScreenHeight - BaseUIControlFactory.BottomMargin - height : BaseUIControlFactory.MainformMarginTop;
                Assert.Equal(top, BaseUIControlFactory.KeyboardTop);
                Ui.Pump(300);
                Assert.Equal(new Size(before.Width - width, before.Height - height), Ui.Run(() => father.Size));

                // Caps toggled on the keyboard; showing it again for another box syncs it back to the real Caps Lock.
                bool caps = BaseUIControlFactory.IsKeyboardCapsKeyOn();
                Ui.Run(() => BaseUIControlFactory.ToggleKeyboardCapsKey());
                Assert.Equal(!caps, BaseUIControlFactory.IsKeyboardCapsKeyOn());
                Ui.Click(Ui.Run(() => first.Controls.OfType<TextBox>().Single()), new Point(5, 5));
                Ui.Pump(300);
                Assert.Equal(caps, BaseUIControlFactory.IsKeyboardCapsKeyOn());

                Assert.True(Ui.Run(() => BaseUIControlFactory.KillPopUpKeyboard()));
                Assert.False(BaseUIControlFactory.ShowingKeyboard);
                Ui.WaitFor(() => father.Size == before);
                Ui.AssertNoErrors();
            }
            finally
            {
                if (dialog != null)
                    Close(dialog);
                Ui.Run(() =>
                {
                    application.InstalledOptions.Remove(option);
                    for (int i = 0; i < statics.Length; i++)
                        statics[i].SetValue(null, saved[i]);
                });
            }
        }

        /// <summary>On the test screen (the standard layout) the keyboard host is the default one: nothing shows.</summary>
        [Fact]
        public void Keyboard_TheStandardLayoutHasNoKeyboard()
        {
            Control box = Ui.Run(() => (Control)Ui.Factory.CreateEditableTextControl());
            VGAFlowLayoutDialog dialog = ShowDialog((IGCUIControl)box);
            try
            {
                Ui.Click(box, new Point(5, 5));
                Ui.WaitFor(() => box.ContainsFocus);
                Assert.False(BaseUIControlFactory.ShowingKeyboard);
                Assert.Equal(0, BaseUIControlFactory.KeyboardHeight);
                Assert.False(Ui.Run(() => BaseUIControlFactory.KillPopUpKeyboard()));
            }
            finally
            {
                Close(dialog);
            }
            Ui.AssertNoErrors();
        }

        #endregion

        #region Form stack and shared form behaviour

        /// <summary>A dialog shown over the main form is the active form with the main form under it, until it
        /// closes; the harness hears the dialog shown, closed and the main form active again.</summary>
        [Fact]
        public void FormStack_ADialogIsActiveOverTheMainFormUntilItCloses()
        {
            VGAMainForm main = Ui.MainForm;
            Assert.Same(main, Ui.Run(() => Ui.Factory.GetActiveForm()));
            Ui.Run(() => Harness.ClearEvents());

            VGAFlowLayoutDialog dialog = ShowDialog();
            Assert.Same(dialog, Ui.Run(() => Ui.Factory.GetActiveForm()));
            Assert.Same(main, Ui.Run(() => Ui.Factory.GetFormUnderActiveForm()));
            Close(dialog);

            Assert.Same(main, Ui.Run(() => Ui.Factory.GetActiveForm()));
            Assert.Null(Ui.Run(() => Ui.Factory.GetFormUnderActiveForm()));
            TestHarnessEvent[] events = Harness.Events.ToArray();
            Assert.Equal(new[] { TestHarnessEventType.DialogDisplayed, TestHarnessEventType.DialogClosed, TestHarnessEventType.MainFormActivated },
                events.Select(e => e.Type).ToArray());
            Assert.Same(dialog, events[0].Element);
            Assert.Same(main, events[2].Element);
            Ui.AssertNoErrors();
        }

        /// <summary>The factory's 500 ms timer reaches the dialog's controls (a heartbeat item in error blinks)
        /// while the dialog is open, and no longer once it has closed.</summary>
        [Fact]
        public void RefreshTimer_ReachesEachControlOfAnOpenForm()
        {
            IGCStatusBarHeartbeatStatusItem heartbeat = Ui.Run(() => Ui.Factory.CreateHeartbeatStatusItem(null));
            VGAFlowLayoutDialog dialog = ShowDialog();
            List<bool> seen = new List<bool>();
            try
            {
                Ui.Run(() =>
                {
                    dialog.AddStatusItem(heartbeat);
                    heartbeat.BlinkDuration = 0;
                    heartbeat.BlinkInterval = 0;
                    heartbeat.SetStatus(HeartbeatUIStatuses.Error);
                });
                for (int i = 0; i < 16; i++)
                {
                    seen.Add(Ui.Run(() => ((VGAStatusbarItem)heartbeat).IsActive));
                    Ui.Pump(100);
                }
                Assert.Contains(true, seen);
                Assert.Contains(false, seen);
            }
            finally
            {
                Close(dialog);
            }
            bool after = Ui.Run(() => ((VGAStatusbarItem)heartbeat).IsActive);
            Ui.Pump(1200);
            Assert.Equal(after, Ui.Run(() => ((VGAStatusbarItem)heartbeat).IsActive));
            Ui.AssertNoErrors();
        }

        /// <summary>Key-down actions a form carries run newest first, on a real key.</summary>
        [Fact]
        public void KeyDownActions_RunNewestFirst()
        {
            VGAFlowLayoutDialog dialog = ShowDialog();
            List<string> ran = new List<string>();
            try
            {
                Ui.Run(() =>
                {
                    dialog.KeyDownActions += (s, e) => { if (e.KeyCode == Keys.F5) ran.Add("first"); };
                    dialog.KeyDownActions += (s, e) => { if (e.KeyCode == Keys.F5) ran.Add("second"); };
                });
                TapDialog(dialog);
                Ui.Keys("F5");
                Ui.WaitFor(() => ran.Count == 2);
                Assert.Equal(new[] { "second", "first" }, ran);
            }
            finally
            {
                Close(dialog);
            }
            Ui.AssertNoErrors();
        }

        /// <summary>A language switch by the host lays the open dialog out again and repaints it.</summary>
        [Fact]
        public void LanguageChange_RepaintsTheOpenForm()
        {
            VGAFlowLayoutDialog dialog = ShowDialog();
            ILanguageController languages = MainUIClass.theLanguageController;
            IApplicationLanguage english = languages.ActiveDisplayLanguage;
            ApplicationLanguage german = new ApplicationLanguage("de-de");
            int paints = 0;
            try
            {
                Ui.Run(() =>
                {
                    languages.DisplayLanguages.Add(german);
                    dialog.Paint += (s, e) => paints++;
                    languages.SwitchLanguage(german, true);
                });
                Assert.True(paints > 0);
            }
            finally
            {
                Ui.Run(() =>
                {
                    languages.SwitchLanguage(english, true);
                    languages.DisplayLanguages.Remove(german);
                });
                Close(dialog);
            }
            Ui.AssertNoErrors();
        }

        #endregion

        #region Test-automation surface

        /// <summary>FindMatchingControls finds a control by its automation id; the Automation* calls through the
        /// reference reach that control (set, read, focus).</summary>
        [Fact]
        public void Automation_FindMatchingControlsAndTheAutomationCallsReachTheControl()
        {
            VGAUIBaseControl code = null, name = null;
            Ui.Run(() =>
            {
                code = (VGAUIBaseControl)Ui.Factory.CreateEditableTextControl();
                code.AutomationID = "Code";
                name = (VGAUIBaseControl)Ui.Factory.CreateEditableTextControl();
                name.AutomationID = "Name";
            });
            VGAFlowLayoutDialog dialog = ShowDialog((IGCUIControl)name, (IGCUIControl)code);
            try
            {
                ITestElementReference[] found = Ui.Run(() => ((ITestableElement)dialog).FindMatchingControls("code").ToArray());
                TestElementReference reference = (TestElementReference)Assert.Single(found);
                Assert.Same(code, reference.Control);
                Assert.Empty(Ui.Run(() => ((ITestableElement)dialog).FindMatchingControls("height").ToArray()));

                Assert.True(Ui.Run(() => reference.Control.AutomationSetItemValue(reference, "PT12")));
                Assert.Equal("PT12", Ui.Run(() => reference.Control.AutomationGetItemValue(reference)));
                Assert.Equal("PT12", Ui.Run(() => ((VGAUIEditableTextControl)code).ValueText.ToString()));
            }
            finally
            {
                Close(dialog);
            }
            Ui.AssertNoErrors();
        }

        /// <summary>The main menu is handed to the harness as an ITestMenu: its items are listed, and Press runs one
        /// and closes the menu.</summary>
        [Fact]
        public void Automation_TheMenuIsAnITestMenuWhosePressRunsTheItem()
        {
            VGAMainForm form = Ui.MainForm;
            string ran = null;
            Ui.Run(() => Harness.ClearEvents());
            Ui.Run(() =>
            {
                IGCMenuItem[] items = new[] { "a", "b", "c" }.Select(id =>
                    Ui.Factory.CreateMenuItem(NLSmartString.FromFixedText(id.ToUpper()), id, 12, (s, e) => ran = id)).ToArray();
                form.DisplayMenu(items, NLSmartString.FromFixedText("Menu"), true);
            });
            Ui.WaitFor(() => Harness.Events.Any(e => e.Type == TestHarnessEventType.MenuDisplayed));
            ITestMenu menu = (ITestMenu)Harness.Events.First(e => e.Type == TestHarnessEventType.MenuDisplayed).Element;
            Assert.Equal(new[] { "a", "b", "c" }, Ui.Run(() => menu.MenuItems.Select(i => ((VGAUIMenu)i).ID).ToArray()));
            // its displayed-strings report gives the title's font as drawn
            Ui.Pump(200);
            using (ITestDisplayedStringsReport report = Ui.Run(() => ((ITestTranslatableForm)menu).GenerateDisplayStringsReport("R1")))
                Assert.Equal(FontStyle.Regular, report.Items.First(i => i.DisplayedText.TranslateToUSEnglish() == "Menu").FontStyle);
            Assert.False(Ui.Run(() => menu.Press("x")));
            Assert.True(Ui.Run(() => menu.Press("b")));
            Ui.WaitFor(() => !form.ShowingMenus());
            Assert.Equal("b", ran);
            Ui.AssertNoErrors();
        }

        /// <summary>GenerateDisplayStringsReport lists the texts the open dialog shows with a snapshot of it; the
        /// harness writes it as XML.</summary>
        [Fact]
        public void Automation_DisplayedStringsReportIsWrittenAsXml()
        {
            VGAUIStaticTextControl label = Ui.Run(() =>
            {
                VGAUIStaticTextControl t = (VGAUIStaticTextControl)Ui.Factory.CreateStaticTextControl();
                t.StaticText = NLSmartString.FromFixedText("Antenna height");
                return t;
            });
            VGAFlowLayoutDialog dialog = ShowDialog(label);
            string file = Path.Combine(Path.GetTempPath(), "p3b-report.xml");
            try
            {
                Ui.Run(() => dialog.Refresh());
                using (ITestDisplayedStringsReport report = Ui.Run(() => ((ITestTranslatableForm)dialog).GenerateDisplayStringsReport("R1")))
                {
                    Assert.Contains(report.Items, i => i.DisplayedText.TranslateToUSEnglish() == "Antenna height");
                    Assert.True(Ui.Run(() => Harness.SaveReport(file, report)));
                }
                XmlDocument xml = new XmlDocument();
                xml.Load(file);
                Assert.Contains("Antenna height", xml.OuterXml);
            }
            finally
            {
                Close(dialog);
                File.Delete(file);
            }
            Ui.AssertNoErrors();
        }

        /// <summary>Ctrl+R writes the displayed-strings report of the open form, Ctrl+S a PNG snapshot of it.</summary>
        [Fact]
        public void Automation_CtrlRWritesTheReportAndCtrlSASnapshot()
        {
            string saved = AllSiteSettings.ProjectPath;
            string folder = OpenNewProject();
            VGAFlowLayoutDialog dialog = ShowDialog();
            try
            {
                CtrlKey(dialog, Keys.R);
                Ui.WaitFor(() => Directory.Exists(AllSiteSettings.TextReportsPath)
                    && Directory.GetFiles(AllSiteSettings.TextReportsPath, "ReportOf_en-us.xml", SearchOption.AllDirectories).Length == 1);
                CtrlKey(dialog, Keys.S);
                Ui.WaitFor(() => Directory.Exists(AllSiteSettings.SnapshotsPath) && Directory.GetFiles(AllSiteSettings.SnapshotsPath, "Snapshot_*en-us.png").Length == 1);
                string png = Directory.GetFiles(AllSiteSettings.SnapshotsPath).Single();
                using (Bitmap bitmap = new Bitmap(png))
                    Assert.Equal(Ui.Run(() => dialog.Size), bitmap.Size);
            }
            finally
            {
                Close(dialog);
                AllSiteSettings.ProjectPath = saved;
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
            Ui.AssertNoErrors();
        }

        /// <summary>With a second display language: Ctrl+N switches to the next language; Ctrl+A (report option
        /// installed) goes through every language, writing a report of each, and back to the first.</summary>
        [Fact]
        public void Automation_CtrlNSwitchesLanguageAndCtrlAReportsEachLanguage()
        {
            VGAMainForm main = Ui.MainForm;
            string saved = AllSiteSettings.ProjectPath;
            string folder = OpenNewProject();
            StandInApplication application = (StandInApplication)MainUIClass.Application;
            ILanguageController languages = MainUIClass.theLanguageController;
            IApplicationLanguage english = languages.ActiveDisplayLanguage;
            ApplicationLanguage german = new ApplicationLanguage("de-de");
            Ui.Run(() =>
            {
                languages.DisplayLanguages.Add(german);
                application.InstalledOptions.Add(DriverOptionKeys.FeatureManagerReportSave);
            });
            VGAFlowLayoutDialog dialog = ShowDialog();
            try
            {
                CtrlKey(dialog, Keys.N);
                Ui.Pump(300);
                Ui.AssertNoErrors();
                Assert.Same(german, languages.ActiveDisplayLanguage);
                CtrlKey(dialog, Keys.N);
                Ui.WaitFor(() => languages.ActiveDisplayLanguage == english);

                // a report written seconds before goes to the same folder as the others of the run
                CtrlKey(dialog, Keys.R);
                Ui.WaitFor(() => Directory.Exists(AllSiteSettings.TextReportsPath));
                Ui.Pump(1100);
                CtrlKey(dialog, Keys.A);
                Ui.WaitFor(() => Directory.Exists(AllSiteSettings.TextReportsPath)
                    && Directory.GetFiles(AllSiteSettings.TextReportsPath, "ReportOf_*.xml", SearchOption.AllDirectories).Length == 2);
                Assert.Equal(new[] { "ReportOf_de-de.xml", "ReportOf_en-us.xml" },
                    Directory.GetFiles(AllSiteSettings.TextReportsPath, "ReportOf_*.xml", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(n => n));
                Assert.Same(english, languages.ActiveDisplayLanguage);
                Assert.Single(Directory.GetDirectories(AllSiteSettings.TextReportsPath));
            }
            finally
            {
                Close(dialog);
                Ui.Run(() =>
                {
                    languages.SwitchLanguage(english, true);
                    languages.DisplayLanguages.Remove(german);
                    application.InstalledOptions.Remove(DriverOptionKeys.FeatureManagerReportSave);
                });
                AllSiteSettings.ProjectPath = saved;
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
            Ui.AssertNoErrors();
        }

        /// <summary>A project in a new temporary folder, as a new run opens it: no report folder made yet.</summary>
        private static string OpenNewProject()
        {
            string folder = Path.Combine(Path.GetTempPath(), "p3b-" + Guid.NewGuid().ToString("N"));
            AllSiteSettings.ProjectPath = folder;
            typeof(VGABaseForm).Assembly.GetType("DisplayedStringsReport").GetField("sm_OutputFolder", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            return folder;
        }

        /// <summary>Ctrl+key handed to the form as the host forwards keys (VGABaseForm.HandleKeyDown/HandleKeyUp).
        /// Real X keys reach the form only while it holds the pointer focus, which windows of other tests may take.</summary>
        private static void CtrlKey(VGABaseForm form, Keys key)
        {
            Ui.Run(() =>
            {
                form.HandleKeyDown(new KeyEventArgs(Keys.Control | key));
                form.HandleKeyUp(new KeyEventArgs(Keys.Control | key));
            });
            Ui.Pump(150);
        }

        #endregion

        #region Device helpers

        /// <summary>TakeSnapshot copies the active form; with only the main form up, that is the main form.</summary>
        [Fact]
        public void TakeSnapshot_CopiesTheActiveForm()
        {
            VGAMainForm main = Ui.MainForm;
            NLSmartBitmap snapshot = null;
            Assert.True(Ui.Run(() => Ui.Factory.TakeSnapshot(ref snapshot)));
            Assert.Equal(Ui.Run(() => main.Size), snapshot.Size);
            // A copy of what the form shows (its chrome and map), not a blank picture.
            Bitmap bitmap = (Bitmap)snapshot.InternalImage;
            HashSet<int> colours = new HashSet<int>();
            for (int y = 0; y < bitmap.Height; y += 8)
                for (int x = 0; x < bitmap.Width; x += 8)
                    colours.Add(bitmap.GetPixel(x, y).ToArgb());
            Assert.True(colours.Count > 2, "blank snapshot");
        }

        /// <summary>GetRemovablePaths lists the drives the system reports as removable. The drives are this machine's
        /// mount points; one whose device is not removable (here /proc, on no block device) is fixed.</summary>
        [Fact]
        public void GetRemovablePaths_ListsOnlyRemovableDrives()
        {
            char[] buffer = new char[65536];
            uint length = (uint)typeof(BaseUIControlFactory).GetMethod("GetLogicalDriveStrings", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { (uint)buffer.Length, buffer });
            string[] drives = new string(buffer, 0, (int)length).TrimEnd('\0').Split('\0');
            Assert.Equal(File.ReadAllLines("/proc/mounts").Select(line => line.Split(' ')[1].Replace("\\040", " ")), drives);
            Assert.Equal(BaseUIControlFactory.DriveType.Fixed, BaseUIControlFactory.GetDriveType("/proc"));
            Assert.Equal(drives.Where(d => BaseUIControlFactory.GetDriveType(d) == BaseUIControlFactory.DriveType.Removable).Select(d => d + "\\"),
                Ui.Factory.GetRemovablePaths());
        }

        /// <summary>ScaleBitmap scales by the layout's text scale (1 here: the same bitmap); the extra factor multiplies it.</summary>
        [Fact]
        public void ScaleBitmap_ScalesByTheLayoutsTextScaleTimesTheExtraFactor()
        {
            NLSmartBitmap original = new NLSmartBitmap(40, 20, "icon");
            double scale = BaseUIControlFactory.TextScalar;
            NLSmartBitmap same = Ui.Factory.ScaleBitmap(original);
            Assert.Equal(new Size((int)(40 * scale), (int)(20 * scale)), same.Size);
            NLSmartBitmap doubled = Ui.Factory.ScaleBitmapWithExtraScaleFactor(original, 2.0);
            Assert.Equal(new Size((int)(40 * scale * 2), (int)(20 * scale * 2)), doubled.Size);
        }

        #endregion
    }
}
