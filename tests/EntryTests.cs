/*
 * Drives the factory's text and value-entry controls through xUnit tests that place them on a
 * borderless 640 by 480 form, type and click as a user would, and then check the stored values,
 * the raised events and the layout. Each test builds its controls inside Ui.Run and passes them to
 * Show. It disposes the returned Shown in a using block, which closes the form and pops the active
 * form that Show pushed. Show and Shown.Refresh share Layout, which stacks the controls down the
 * form after giving each a 600 by 400 maximum size. TypeInto, PickDropDown and MouseDown turn user
 * steps into focused taps and keys, and the tests that show a form end with Ui.AssertNoErrors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.Notelib.Units;
using Brimeto.SCS900.Framework.Converter;
using Brimeto.SCS900.Framework.WorkflowArgs;
using Brimeto.SCS900;
using Brimeto.SCS900.UI;
using Xunit;

namespace Brimeto.SCS900.UI.VGA.Tests
{
    /// <summary>Text and value-entry controls, each made by the factory and shown in a flow-layout dialog.</summary>
    public class EntryTests
    {
        /// <summary>
        /// Shows the controls laid out one under the other on a plain shown form, each given the width and
        /// RefreshDisplay a flow-layout dialog gives.
        /// The main form is pushed as the active form, as the host keeps one while a box is read.
        /// </summary>
        private static Shown Show(params IGCUIControl[] controls)
        {
            Form form = Ui.Run(() =>
            {
                // A borderless form at the origin with fixed 640 by 480 bounds gives every test
                // the same client area to lay its controls out in.
                Form f = new Form();
                f.FormBorderStyle = FormBorderStyle.None;
                f.StartPosition = FormStartPosition.Manual;
                f.Bounds = new Rectangle(0, 0, 640, 480);
                f.BackColor = Color.White;
                foreach (IGCUIControl control in controls)
                    f.Controls.Add((Control)control);
                // This push and the PopActiveForm in Shown.Dispose form a pair, so every result of
                // Show must be disposed, which the using blocks in the tests do.
                Ui.Factory.PushActiveForm(Ui.MainForm);
                f.Show();
                f.Activate();
                // Layout runs only after Show and Activate, in the same lambda, so the controls
                // are sized on a form that is already showing.
                Layout(f, controls);
                return f;
            });
            Ui.Pump(200);
            return new Shown(form, controls);
        }

        /// <summary>
        /// Stacks the controls top to bottom at x = 10 with a 5-pixel gap above each. With heights
        /// 20 and 30 the tops are 5 and 30, and y ends at 65. RefreshDisplay comes before Height is
        /// read, so each control has fitted itself to the 600-pixel maximum width before the next
        /// top is computed.
        /// </summary>
        private static void Layout(Form form, IGCUIControl[] controls)
        {
            int y = 5;
            foreach (IGCUIControl control in controls)
            {
                control.MaximumSize = new Size(600, 400);
                control.RefreshDisplay();
                control.Location = new Point(10, y);
                y += control.Height + 5;
            }
        }

        /// <summary>Closes the form at the end of a test (also when it fails).</summary>
        private sealed class Shown : IDisposable
        {
            /// <summary>
            /// The form and the control array are kept as Show passed them, and Refresh reuses the
            /// same array, so the order of the rows never changes.
            /// </summary>
            private readonly Form m_form;
            private readonly IGCUIControl[] m_controls;

            public Shown(Form form, IGCUIControl[] controls)
            {
                m_form = form;
                m_controls = controls;
            }

            /// <summary>Lays the controls out again, as a dialog does after a change.</summary>
            public void Refresh()
            {
                // Refresh only reruns Layout. A test changes a property first, such as the
                // password mask or the edit-box width, and then calls this so the new heights and
                // widths are applied.
                Ui.Run(() => Layout(m_form, m_controls));
            }

            public void Dispose()
            {
                Ui.Run(() =>
                {
                    // Close and Dispose come before PopActiveForm, which undoes Show's steps in
                    // reverse order.
                    m_form.Close();
                    m_form.Dispose();
                    Ui.Factory.PopActiveForm();
                });
            }
        }

        private static GUISettings Settings
        {
            // Casts the factory to IGCUIFactory and the result to GUISettings, so a settings
            // object of another type throws InvalidCastException here.
            get { return (GUISettings)((IGCUIFactory)Ui.Factory).GetGUISettings(); }
        }

        private static T Child<T>(Control control, int index = 0) where T : Control
        {
            // Counts only children of type T, in the order of the Controls collection. Index 0 is
            // the first such child, and an index past the last one throws
            // ArgumentOutOfRangeException from ElementAt.
            return Ui.Run(() => control.Controls.OfType<T>().ElementAt(index));
        }

        /// <summary>Real mouse button press (no release) at a point of a control.</summary>
        private static void MouseDown(Control control, Point point)
        {
            // PointToScreen turns the control-relative point into screen coordinates for the
            // command string below.
            Point screen = Ui.Run(() => control.PointToScreen(point));
            // Button 1 is pressed without a release, so a test can check what has fired between
            // press and release. MouseUp ends the press and has to follow each MouseDown.
            Ui.XDo("mousemove " + screen.X + " " + screen.Y + " mousedown 1");
        }

        private static void MouseUp()
        {
            Ui.XDo("mouseup 1");
        }


        /// <summary>Types into a box as a user does: a tap to focus it, select all, then the keys.</summary>
        private static void TypeInto(Control box, params string[] keys)
        {
            // The tap at (5, 5) lands just inside the box's top-left corner. The wait for focus
            // holds the keys back, so no key goes to the control that had focus before.
            Ui.Click(box, new Point(5, 5));
            Ui.WaitFor(() => box.Focused);
            // ctrl+a selects the existing text, so the typed keys replace it instead of adding to
            // it.
            Ui.Keys("ctrl+a");
            Ui.Keys(keys);
        }

        /// <summary>Picks an item of a drop-down as a user does: a tap on its text opens the list, a tap on the item chooses it.</summary>
        private static void PickDropDown(VGADropDownMenuControl dropDown, int index)
        {
            // The drop-down's first ClickableTextBox child is its shown text, and tapping it opens
            // the list.
            Ui.Click(Child<ClickableTextBox>(dropDown), new Point(5, 5));
            OwnerDrawnList list = null;
            // The search starts at the top-level control and not at the drop-down, so a list
            // hosted anywhere on that form is found. The variable list is set inside the condition
            // and is used only once a visible list is found.
            Ui.WaitFor(() => (list = FindList(dropDown.TopLevelControl)) != null && list.Visible);
            int itemHeight = Ui.Run(() => list.ItemHeight);
            // The tap lands in the middle of row index. With an item height of 30 and index 2, y =
            // 2 × 30 + 15 = 75, the centre of the third row, and x = 10 keeps the tap inside the
            // list.
            Ui.Click(list, new Point(10, index * itemHeight + itemHeight / 2));
            // Waiting until no visible list remains means the pick has finished before the test
            // reads the new unit or value.
            Ui.WaitFor(() => FindList(dropDown.TopLevelControl) == null);
        }

        /// <summary>
        /// Searches depth first for the first visible OwnerDrawnList. A child that is itself an
        /// OwnerDrawnList is tested directly and its own children are not searched, while any other
        /// child is searched recursively. A hidden list is passed over, so the search goes on to
        /// later siblings, and the result is null when no visible list exists.
        /// </summary>
        private static OwnerDrawnList FindList(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                OwnerDrawnList list = c as OwnerDrawnList ?? FindList(c);
                if (list != null && list.Visible)
                    return list;
            }
            return null;
        }

        private static string Text(Control box)
        {
            return Ui.Run(() => box.Text);
        }

        // ---- static and title text ----

        [Fact]
        public void StaticAndTitleText_WrapToTheMaximumWidthAndClickAtMouseDown()
        {
            VGAUIStaticTextControl shortText = null, longText = null;
            VGAUITitleTextControl title = null;
            int clicks = 0, mouseUps = 0;
            Ui.Run(() =>
            {
                shortText = (VGAUIStaticTextControl)Ui.Factory.CreateStaticTextControl();
                shortText.StaticText = NLSmartString.FromFixedText("Short");
                longText = (VGAUIStaticTextControl)Ui.Factory.CreateDialogStaticTextControl();
                // Twelve copies of a five-word phrase make a 60-word text, long enough that the
                // wrap check below expects it to take more than two lines.
                longText.StaticText = NLSmartString.FromFixedText(string.Join(" ", Enumerable.Repeat("a long line of words", 12)));
                longText.IsMultiLine = true;
                // Both counters are read around the press and the release below.
                longText.Click += (s, e) => clicks++;
                longText.MouseUp += (s, e) => mouseUps++;
                title = (VGAUITitleTextControl)Ui.Factory.CreateTitleTextControl();
                title.StaticText = NLSmartString.FromFixedText("Shown text");
                title.Title = NLSmartString.FromFixedText("TitleName");
            });
            using (Show(shortText, longText, title))
            {
                // The height of the single-line short text serves as the height of one line for
                // the wrap check.
                int lineHeight = Ui.Run(() => shortText.Height);
                Assert.True(Ui.Run(() => shortText.Width < shortText.MaximumSize.Width), "a short line shrinks to its text");
                Assert.True(Ui.Run(() => longText.Width <= longText.MaximumSize.Width));
                Assert.True(Ui.Run(() => longText.Height) > 2 * lineHeight, "a long text wraps over several lines");
                // The title only names the control; the text shown is its static text.
                Assert.Equal("TitleName", Ui.Run(() => title.Name));
                Assert.Equal("Shown text", Ui.Run(() => title.label.Text));

                // The press alone must raise Click once while the MouseUp count stays at 0, so
                // Click fires on mouse-down. Only after the release does the MouseUp count reach
                // 1.
                MouseDown(longText.label, new Point(10, 5));
                Assert.Equal(1, clicks);
                Assert.Equal(0, mouseUps);
                MouseUp();
                Assert.Equal(1, mouseUps);

                // a line after a line break that starts with a punctuation mark keeps the line above whole
                string[] lines = Ui.Run(() =>
                {
                    using (Graphics g = longText.CreateGraphics())
                    using (StringFormat format = new StringFormat())
                    {
                        // The wrap width is exactly the measured width of "(beta) gamma", so that
                        // fragment fits on one line and the words after it must move on.
                        Rectangle bounds = new Rectangle(0, 0, TextRenderer.MeasureText("(beta) gamma", longText.label.Font).Width, 0);
                        // The wrapped result is split on '\n', so each element of lines is one
                        // drawn line.
                        return CFString.WrapText(g, "alpha\n(beta) gamma delta epsilon", longText.label.Font, ref bounds, format).Split('\n');
                    }
                });
                Assert.Equal("alpha", lines[0]);
                Assert.StartsWith("(beta)", lines[1]);
            }
            Ui.AssertNoErrors();
        }

        // ---- editable text ----

        [Fact]
        public void EditableText_EnterAndTabVerifyTabGoesOnEscRestoresTheProgramsValue()
        {
            VGAUIEditableTextControl box = null;
            List<string> events = new List<string>();
            Ui.Run(() =>
            {
                box = (VGAUIEditableTextControl)Ui.Factory.CreateEditableTextControl(true);
                box.LabelText = NLSmartString.FromFixedText("Height");
                box.ValueText = NLSmartString.FromFixedText("1.000");
                // The sender is cast to SmartTextBox, so the recorded text is what the inner box
                // held when verification ran.
                box.OnVerifyData += (s, e) => events.Add("verify " + ((SmartTextBox)s).Text);
                box.OnGoToNextControl += (s, e) => events.Add("next " + e.IsForward);
            });
            using (Show(box))
            {
                SmartTextBox text = Child<SmartTextBox>(box);

                // Return alone raises one verify and commits 12.5 to ValueText.
                TypeInto(text, "1", "2", "period", "5", "Return");
                Assert.Equal("12.5", Ui.Run(() => box.ValueText.ToString()));
                // Tab and shift+Tab each verify first and then ask to move on, forward (True) and
                // back (False). Escape adds no event.
                Ui.Keys("Tab");
                Ui.Keys("shift+Tab");
                Ui.Keys("Escape");
                Assert.Equal(new[] { "verify 12.5", "verify 12.5", "next True", "verify 12.5", "next False" }, events);
                // After Escape the value is the program's 1.000 again, even though Return had
                // already stored 12.5.
                Assert.Equal("1.000", Ui.Run(() => box.ValueText.ToString()));
            }

            // a start-editing handler that throws: later starts of editing, on any box, still reach their handlers
            VGAUIEditableTextControl failing = null, next = null;
            int starts = 0;
            Ui.Run(() =>
            {
                failing = (VGAUIEditableTextControl)Ui.Factory.CreateEditableTextControl(true);
                next = (VGAUIEditableTextControl)Ui.Factory.CreateEditableTextControl(true);
                next.OnStartEditing += (s, e) => starts++;
            });
            using (Show(failing, next))
            {
                // The throwing handler is attached after Show to the box tapped second. The first
                // tap on next therefore counts before any failure, and the third tap shows that a
                // later start still reaches its handler, which gives starts = 2.
                Ui.Run(() => failing.OnStartEditing += (s, e) => { throw new InvalidOperationException("the handler failed"); });
                Ui.Click(Child<SmartTextBox>(next), new Point(5, 5));
                Ui.Click(Child<SmartTextBox>(failing), new Point(5, 5));
                Ui.Click(Child<SmartTextBox>(next), new Point(5, 5));
                Assert.Equal(2, starts);
            }
            // Errors carrying the throwing handler's message are removed under a lock on the list,
            // so AssertNoErrors below checks only other errors.
            lock (Ui.Errors) Ui.Errors.RemoveAll(x => x.Message == "the handler failed");
            Ui.AssertNoErrors();
        }

        [Theory]
        [InlineData(true, "ab")]
        [InlineData(false, "ab  ")]
        public void EditableText_TrailingSpacesAreTrimmedUnlessToldNot(bool trimEnd, string expected)
        {
            // trimEnd goes to the factory as the second argument. The typed "ab" plus two spaces
            // is stored as "ab" when trimEnd is true and kept whole when it is false.
            VGAUIEditableTextControl box = (VGAUIEditableTextControl)Ui.Run(() => Ui.Factory.CreateEditableTextControl(false, trimEnd));
            using (Show(box))
            {
                TypeInto(Child<SmartTextBox>(box), "a", "b", "space", "space");
                Assert.Equal(expected, Ui.Run(() => box.ValueText.ToString()));
            }
            Ui.AssertNoErrors();
        }

        // ---- log, EULA and task-log boxes ----

        [Fact]
        public void TextBoxes_LogIsReadOnlyMultiLineTaskLogTakesLinesUnderItsLabel()
        {
            VGAUITextBoxControl log = null, task = null;
            Ui.Run(() =>
            {
                log = (VGAUITextBoxControl)Ui.Factory.CreateLogTextBox();
                log.ValueText = NLSmartString.FromFixedText("line 1\r\nline 2");
                task = (VGAUITextBoxControl)Ui.Factory.CreateTaskLogTextBox(NLSmartString.FromFixedText("Notes"), false);
            });
            using (var shown = Show(log, task))
            {
                SmartTextBox logBox = Child<SmartTextBox>(log);
                SmartTextBox taskBox = Child<SmartTextBox>(task);

                // A key typed into the log box must leave its value as it was set, since the log
                // box is read-only.
                Ui.Click(logBox, new Point(5, 5));
                Ui.Keys("x");
                Assert.Equal("line 1\r\nline 2", Ui.Run(() => log.ValueText.ToString()));
            Assert.True(Ui.Run(() => logBox.Multiline && logBox.Height > 200));

                Assert.Equal(Ui.Run(() => task.Width), Ui.Run(() => taskBox.Width)); // the task log takes the full width
                Ui.Pump(600); // not a double click
                Ui.Click(taskBox, new Point(5, 5));
                // Typing a, Return, b gives two lines, so Return breaks the line in the task log
                // instead of confirming the entry.
                Ui.Keys("a", "Return", "b");
                Assert.Equal(new[] { "a", "b" }, Ui.Run(() => taskBox.Lines));
                Ui.Keys("Left", "Return"); // the line break goes in at the caret
                Assert.Equal(new[] { "a", "", "b" }, Ui.Run(() => taskBox.Lines));

                // with the password mask on, a secret shows as the mask: as much ink as the mask's own characters
                Func<string, int> ink = text =>
                {
                    Ui.Run(() => { task.UsePasswordMask = true; task.ValueText = NLSmartString.FromFixedText(text); });
                    shown.Refresh();
                    Ui.Run(() => log.Focus());
                    Ui.Pump(200);
                    return Ui.Count(taskBox, Rectangle.Empty, c => c.GetBrightness() < 0.4f);
                };
                // Equal counts for eight asterisks and eight wide letters show that the secret is
                // drawn as the mask and not as its own characters.
                Assert.Equal(ink("********"), ink("MWMWMWMW"));
            }
            Ui.AssertNoErrors();
        }

        // ---- slope ----

        private static VGADropDownMenuControl MethodDropDown(VGAEnterSlopeControl slope)
        {
            // The slope control's first drop-down child is its method picker.
            return Child<VGADropDownMenuControl>(slope);
        }

        [Fact]
        public void Slope_TypedPercentIsStoredAsRiseOverRunAndSwitchingMethodKeepsIt()
        {
            VGAEnterSlopeControl slope = null, linked = null, ratio = null;
            List<SlopeMethod> changes = new List<SlopeMethod>();
            Ui.Run(() =>
            {
                ratio = (VGAEnterSlopeControl)Ui.Factory.CreateEnterSlopeControl(false);
                ratio.LabelText = NLSmartString.FromFixedText("Cross slope");
                ratio.SlopeMethodValue = SlopeMethod.RiseToRun;
                slope = (VGAEnterSlopeControl)Ui.Factory.CreateEnterSlopeControl(false);
                slope.LabelText = NLSmartString.FromFixedText("Slope");
                slope.SlopeMethodValue = SlopeMethod.Percent;
                slope.OnSlopeMethodChanged += m => changes.Add(m);
                linked = (VGAEnterSlopeControl)Ui.Factory.CreateEnterSlopeControl(false);
                linked.SlopeMethodValue = SlopeMethod.Percent;
                slope.LinkSlopeMethod(linked);
            });
            using (Show(slope, ratio))
            {
                // a rise:run entry under its caption: the control is tall enough for its fields' row
                Assert.True(Ui.Run(() => ratio.Controls.OfType<SmartTextBox>().Where(b => b.Visible).All(b => b.Top > 0 && b.Bottom <= ratio.Height)));
                // The first visible SmartTextBox is the single field that the Percent method
                // shows.
                SmartTextBox value = Ui.Run(() => slope.Controls.OfType<SmartTextBox>().First(b => b.Visible));

                TypeInto(value, "2", "5", "Return");
                // RecalculateSlope parses the typed 25 percent and returns true. The stored slope
                // is rise over run, 25 / 100 = 0.25, compared to 9 decimals.
                Assert.True(Ui.Run(() => slope.RecalculateSlope()));
                Assert.Equal(0.25, Ui.Run(() => slope.Slope), 9);
            // Item 1 is rise:run. Picking it raises OnSlopeMethodChanged once and passes the
            // method on to the linked control.
            PickDropDown(MethodDropDown(slope), 1); // Percent -> rise:run
                Assert.Equal(SlopeMethod.RiseToRun, Assert.Single(changes));
                Assert.Equal(SlopeMethod.RiseToRun, Ui.Run(() => linked.SlopeMethodValue));
                // The entry now reads 1:4, since 0.25 is a rise of 1 over a run of 4.
                Assert.Equal("1:4", Ui.Run(() => ((Brimeto.SCS900.Testing.API.ITestableControl)slope).AutomationGetItemValue(null)));
                // After the pick, the shared display-slope setting holds the ratio type as its int
                // value.
                Assert.Equal((int)SlopeDisplayMethodType.Ratio,
                    Brimeto.SCS900.Framework.WorkflowArgs.DisplaySlopeValueSettingsArgs.DisplaySlopeFormatType.IntValue);
            }
            Ui.AssertNoErrors();
        }

        [Fact]
        public void Slope_SettingTheMethodFromTheProgramParsesTheEntryWithTheOldMethod()
        {
            string shown = Ui.Run(() =>
            {
                VGAEnterSlopeControl slope = (VGAEnterSlopeControl)Ui.Factory.CreateEnterSlopeControl(false);
                slope.SlopeMethodValue = SlopeMethod.Percent;
                Ui.Factory.PushActiveForm(Ui.MainForm);
                try
                {
                    ((Brimeto.SCS900.Testing.API.ITestableControl)slope).AutomationSetItemValue(null, "50");
                    // Setting the method in code first parses the pending 50 with the old Percent
                    // method, giving 0.5, and then shows that slope as 1:2, which yields "0.5
                    // 1:2".
                    slope.SlopeMethodValue = SlopeMethod.RiseToRun;
                    return slope.Slope + " " + ((Brimeto.SCS900.Testing.API.ITestableControl)slope).AutomationGetItemValue(null);
                }
                finally { Ui.Factory.PopActiveForm(); }
            });
            Assert.Equal("0.5 1:2", shown);
        }

        /// <summary>
        /// Each row gives a method, an entry, the allow-negative flag, whether the ties variant
        /// runs, and the expected slope, with NaN meaning the parse must fail. For example, 2:8
        /// gives 2 / 8 = 0.25 and 45 degrees gives tan 45° = 1. An entry of 89.95 degrees gives
        /// about 1145.9153 under the normal rule but is refused by the ties rule.
        /// </summary>
        [Theory]
        [InlineData(SlopeMethod.Percent, "-5", true, false, -0.05)]
        [InlineData(SlopeMethod.Percent, "-5", false, false, double.NaN)]   // negative refused
        [InlineData(SlopeMethod.Percent, "", true, false, -9.99e27)]        // empty = missing, allowed
        [InlineData(SlopeMethod.Percent, "", false, false, double.NaN)]     // missing counts as negative
        [InlineData(SlopeMethod.Percent, "abc", true, false, double.NaN)]
        [InlineData(SlopeMethod.RiseToRun, "2:8", false, false, 0.25)]
        [InlineData(SlopeMethod.RunToRise, "1:0", true, false, -9.99e27)]   // run 0 gives missing
        [InlineData(SlopeMethod.Degree, "45", false, false, 1.0)]
        [InlineData(SlopeMethod.Degree, "90", true, false, -9.99e27)]
        [InlineData(SlopeMethod.Degree, "270", true, false, -9.99e27)]
        [InlineData(SlopeMethod.Degree, "89.95", true, false, 1145.9153)]
        [InlineData(SlopeMethod.Degree, "89.95", true, true, -9.99e27)]     // ties: over 89.9 refused
        [InlineData(SlopeMethod.Degree, "0", true, true, -9.99e27)]         // ties: 0 refused
        public void Slope_ParsingRules(SlopeMethod method, string entry, bool allowNegative, bool forTies, double expected)
        {
            VGAEnterSlopeControl slope = null;
            Ui.Run(() =>
            {
                slope = (VGAEnterSlopeControl)Ui.Factory.CreateEnterSlopeControl(allowNegative);
                slope.SlopeMethodValue = method;
                // The slope starts at 7 so that a refused entry can be told apart: the else branch
                // below requires it to stay 7.
                slope.Slope = 7;
            });
            Ui.Run(() => Ui.Factory.PushActiveForm(Ui.MainForm));
            try
            {
                bool ok = Ui.Run(() =>
                {
                    ((Brimeto.SCS900.Testing.API.ITestableControl)slope).AutomationSetItemValue(null, entry);
                    return forTies ? slope.RecalculateSlopeForTies() : slope.RecalculateSlope();
                });
                // ok must be false exactly for the NaN rows and true for all others.
                Assert.Equal(!double.IsNaN(expected), ok);
                if (ok)
                    Assert.Equal(expected, Ui.Run(() => slope.Slope), 4);
                else
                    Assert.Equal(7, Ui.Run(() => slope.Slope));
            }
            finally
            {
                Ui.Run(() => Ui.Factory.PopActiveForm());
            }
        }

        /// <summary>
        /// Percent shows two decimals, so 0.25 reads 25.00. Both ratio methods show 0.25 as 1:4 and
        /// zero as 0:1. A slope of 1 in degrees is atan 1 = 45°, shown with four decimals, and the
        /// missing value shows as an empty entry.
        /// </summary>
        [Theory]
        [InlineData(SlopeMethod.Percent, 0.25, "25.00")]
        [InlineData(SlopeMethod.RiseToRun, 0.25, "1:4")]
        [InlineData(SlopeMethod.RunToRise, 0.25, "1:4")]
        [InlineData(SlopeMethod.RiseToRun, 0, "0:1")]
        [InlineData(SlopeMethod.Degree, 1.0, "45.0000°")]
        [InlineData(SlopeMethod.Percent, -9.99e27, "")]
        public void Slope_DisplayRules(SlopeMethod method, double value, string shown)
        {
            string text = Ui.Run(() =>
            {
                VGAEnterSlopeControl slope = (VGAEnterSlopeControl)Ui.Factory.CreateEnterSlopeControl(true);
                slope.SlopeMethodValue = method;
                slope.Slope = value;
                Ui.Factory.PushActiveForm(Ui.MainForm);
                try { return ((Brimeto.SCS900.Testing.API.ITestableControl)slope).AutomationGetItemValue(null); }
                finally { Ui.Factory.PopActiveForm(); }
            });
            Assert.Equal(shown, text);
        }

        // ---- station ----

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void Station_PlusAndMinusVerifyFirstAndRaiseOnlyWhenTheEntryIsGood(bool entryIsGood)
        {
            VGAEnterStationControl station = null;
            List<string> events = new List<string>();
            Ui.Run(() =>
            {
                station = (VGAEnterStationControl)Ui.Factory.CreateEnterStationControl();
                station.LabelText = NLSmartString.FromFixedText("Station");
                // The handler records the text and then sets IsSucceeded from the theory flag,
                // which decides whether plus and minus go on to raise their events.
                station.OnVerifyData += (s, e) => { events.Add("verify " + ((SmartTextBox)s).Text); e.IsSucceeded = entryIsGood; };
                station.OnPlusButton += (s, e) => events.Add("plus");
                station.OnMinusButton += (s, e) => events.Add("minus");
            });
            using (var shown = Show(station))
            {
                SmartTextBox box = Child<SmartTextBox>(station);
                // Sorting by Left makes [0] the left-hand (minus) button and [1] the right-hand
                // (plus) button.
                VGABitmapButton[] buttons = Ui.Run(() => station.Controls.OfType<VGABitmapButton>().OrderBy(b => b.Left).ToArray());

                // the test automation's value is entered with Enter, as a user confirms it
                Ui.Run(() => ((Brimeto.SCS900.Testing.API.ITestableControl)station).AutomationSetItemValue(null, "120"));
                Ui.Pump(200);
                // Setting 120 through automation gives one verify and no button event.
                Assert.Equal(new[] { "verify 120" }, events);
                events.Clear();

                // [-][box][+], the box a quarter of the width (Third)
                Assert.True(Ui.Run(() => buttons[0].Right < box.Left && box.Right < buttons[1].Left));
                // With the 600-pixel maximum width set by Layout, a quarter is 150 pixels, and the
                // int cast drops any fraction.
                Assert.Equal(Ui.Run(() => (int)(station.MaximumSize.Width * 0.25)), Ui.Run(() => box.Width));

                // Return verifies 100. Each later button tap verifies the same entry again before
                // raising plus or minus, and when verification fails the tap raises nothing more.
                TypeInto(box, "1", "0", "0", "Return");
                Ui.Click(buttons[1], new Point(3, 3));
                Ui.Pump(600); // not a double click
                Ui.Click(buttons[0], new Point(3, 3));
                Ui.Pump(200);
                Assert.Equal(entryIsGood
                        ? new[] { "verify 100", "verify 100", "plus", "verify 100", "minus" }
                        : new[] { "verify 100", "verify 100", "verify 100" },
                    events);

                // a half-width box (a portrait screen's) is half the width
                Ui.Run(() => station.EditBoxWidthType = UIControlWidthType.Half);
                shown.Refresh();
                // After Refresh lays the control out again, half of 600 gives a 300-pixel box.
                Assert.Equal(Ui.Run(() => (int)(station.MaximumSize.Width * 0.5)), Ui.Run(() => box.Width));
            }
            Ui.AssertNoErrors();
        }

        // ---- temperature and pressure ----

        [Fact]
        public void Temperature_PickingAUnitConvertsTheTypedValueAndAnUnparsableEntryKeepsTheLastGoodValue()
        {
            VGAEnterTemperatureControl temperature = null;
            Ui.Run(() =>
            {
                temperature = (VGAEnterTemperatureControl)Ui.Factory.CreateEnterTemperatureControl(TemperatureUnits.Celsius);
                temperature.LabelText = NLSmartString.FromFixedText("Temperature");
                temperature.SetValue(20);
            });
            using (Show(temperature))
            {
                SmartTextBox box = Child<SmartTextBox>(temperature);
                VGADropDownMenuControl unit = Child<VGADropDownMenuControl>(temperature);
                // SetValue(20) in Celsius shows one decimal followed by the unit sign.
                Assert.Equal("20.0 °C", Text(box));

                // 25 is typed without Return. Picking item 1, Fahrenheit, converts the typed text:
                // 25 × 9 / 5 + 32 = 77.
                TypeInto(box, "2", "5");
                PickDropDown(unit, 1);
                Assert.Equal(TemperatureUnits.Fahrenheit, Ui.Run(() => temperature.GetCurrentUnit()));
                Assert.Equal("77.0 °F", Text(box));

                // An unparsable xy before switching back keeps the last good 77 °F, which shows
                // again in Celsius as 25.0.
                TypeInto(box, "x", "y");
                PickDropDown(unit, 0);
                Assert.Equal("25.0 °C", Text(box));
            }
            Ui.AssertNoErrors();
        }

        [Fact]
        public void Temperature_AnUnparsableEntryAfterTheProgramsValueKeepsThatValue()
        {
            VGAEnterTemperatureControl temperature = null;
            Ui.Run(() =>
            {
                temperature = (VGAEnterTemperatureControl)Ui.Factory.CreateEnterTemperatureControl(TemperatureUnits.Celsius);
                temperature.SetValue(20);
            });
            using (Show(temperature))
            {
                SmartTextBox box = Child<SmartTextBox>(temperature);
                // x replaces the program's 20, yet the switch to Fahrenheit still shows 20 × 9 / 5
                // + 32 = 68.
                TypeInto(box, "x");
                PickDropDown(Child<VGADropDownMenuControl>(temperature), 1);
                Assert.Equal("68.0 °F", Text(box));
                double value = 0;
                // Parse succeeds and yields 20, the program's value, to 6 decimals, even though
                // the box shows Fahrenheit.
                Assert.True(Ui.Run(() => temperature.Parse(out value)));
                Assert.Equal(20, value, 6);
            }
            Ui.AssertNoErrors();
        }

        [Fact]
        public void Pressure_PickingAUnitConvertsTheTypedValue()
        {
            VGAEnterPressureControl pressure = null;
            Ui.Run(() =>
            {
                pressure = (VGAEnterPressureControl)Ui.Factory.CreateEnterPressureControl(PressureUnits.Millibar);
                pressure.LabelText = NLSmartString.FromFixedText("Pressure");
            });
            using (Show(pressure))
            {
                SmartTextBox box = Child<SmartTextBox>(pressure);
                // 1013.25 mbar is typed, and item 2 is mmHg. One standard atmosphere converts to
                // 760.0 mmHg, shown with one decimal.
                TypeInto(box, "1", "0", "1", "3", "period", "2", "5");
                PickDropDown(Child<VGADropDownMenuControl>(pressure), 2); // mbar -> mmHg
                Assert.Equal(PressureUnits.MmHg, Ui.Run(() => pressure.GetCurrentUnit()));
                Assert.Equal("760.0 mmHg", Text(box));
            }
            Ui.AssertNoErrors();
        }

        // ---- height or elevation, bearing or azimuth ----

        [Fact]
        public void HeightOrElevation_TheDropDownSwitchesBetweenTheTwoStoredValues()
        {
            VGAEnterHeightOrElevationControl entry = null;
            Ui.Run(() =>
            {
                // The control is created with DoubleValueType.BottomCap and given a height of 1.8
                // and an elevation of 102.5. The box starts on the height, under the antenna
                // target height label.
                entry = (VGAEnterHeightOrElevationControl)Ui.Factory.CreateEnterHeightOrElevationControl(DoubleValueType.BottomCap);
                entry.SetHeightElevation(1.8, 102.5);
            });
            using (Show(entry))
            {
                SmartTextBox box = Child<SmartTextBox>(entry);
                Assert.Equal("1.800 m", Text(box));
                Assert.Equal(SCS900.Resources.SCS900Strings.Lbl_AntennaTargetHeight.ToString(), Ui.Run(() => entry.LabelText.ToString()));

                // Item 0 switches to DoubleValueType.LeftNode, with the elevation label and
                // 102.500 m shown to three decimals. Item 1 brings the stored 1.800 m back
                // unchanged, since both values are kept.
                PickDropDown(Child<VGADropDownMenuControl>(entry), 0);
                Assert.Equal(DoubleValueType.LeftNode, Ui.Run(() => entry.GetCurrentType()));
                Assert.Equal(SCS900.Resources.SCS900Strings.Lbl_Elevation.ToString(), Ui.Run(() => entry.LabelText.ToString()));
                Assert.Equal("102.500 m", Text(box));
                PickDropDown(Child<VGADropDownMenuControl>(entry), 1);
                Assert.Equal("1.800 m", Text(box));
            }
            Ui.AssertNoErrors();
        }

        [Fact]
        public void BearingOrAzimuth_PickingBearingShowsTheDirectionAsAQuadrantBearing()
        {
            VGAEnterBearingOrAzimuthControl entry = null;
            Ui.Run(() =>
            {
                // The direction unit is set to degrees, minutes and seconds before the control is
                // created.
                Settings.AngleDirectionUnit = DirectionsUnits.DegreesMinutesSeconds;
                entry = (VGAEnterBearingOrAzimuthControl)Ui.Factory.CreateEnterBearingOrAzimuthControl();
            });
            using (Show(entry))
            {
                SmartTextBox box = Child<SmartTextBox>(entry);
                // 135 is typed as an azimuth. Picking item 1 shows it as a bearing from south
                // towards east: 180 − 135 = 45, which reads S45°00'00"E.
                TypeInto(box, "1", "3", "5");
                PickDropDown(Child<VGADropDownMenuControl>(entry), 1);
                Assert.True(Ui.Run(() => entry.IsBearing));
                Assert.Equal("S45°00'00\"E", Text(box));
                double value = 0;
                Assert.True(Ui.Run(() => entry.Parse(out value)));
                // Parse still returns the azimuth, in radians: 135 × π / 180 ≈ 2.356194490,
                // compared to 9 decimals.
                Assert.Equal(135 * Math.PI / 180, value, 9);
                Ui.Run(() => Settings.AngleDirectionUnit = DirectionsUnits.DegreesMinutesSeconds);
            }
            Ui.AssertNoErrors();
        }

        // ---- labelled value and compound control ----

        [Fact]
        public void LabeledValue_TheCheckboxEnablesTheValueControl()
        {
            VGALabelValueControl labeled = null, labeledText = null;
            VGAUIEditableTextControl value = null;
            VGAUIStaticTextControl text = null;
            Ui.Run(() =>
            {
                value = (VGAUIEditableTextControl)Ui.Factory.CreateEditableTextControl(true);
                labeled = (VGALabelValueControl)Ui.Factory.CreateLabeledValueControl(NLSmartString.FromFixedText("Offset"), value);
                text = (VGAUIStaticTextControl)Ui.Factory.CreateStaticTextControl();
                text.StaticText = NLSmartString.FromFixedText("12.345 m");
                labeledText = (VGALabelValueControl)Ui.Factory.CreateLabeledValueControl(NLSmartString.FromFixedText("Height"), text);
            });
            using (Show(labeled, labeledText))
            {
                // A static text as the value shows black on the screen, not in the labelled control's grey.
                Assert.True(Ui.Count(text, Rectangle.Empty, c => c.GetBrightness() < 0.3f) > 20, "no black text");
                Assert.Same(value, Ui.Run(() => labeled.ValueControl));
                Assert.True(Ui.Run(() => value.Enabled));
                VGACheckbox box = Child<VGACheckbox>(labeled);
                // Counts the checkbox's very dark pixels, those with brightness under 0.15. The
                // counts before and after a tap must differ by more than 100.
                Func<int> dark = () => Ui.Count(box, Rectangle.Empty, c => c.GetBrightness() < 0.15f);
                int ticked = dark();
                // The first tap unticks the box and disables the value control, and the second tap
                // enables it again.
                Ui.Click(box, new Point(5, 5));
                Assert.False(Ui.Run(() => value.Enabled));
                Ui.Pump(200);
                Assert.True(Math.Abs(ticked - dark()) > 100, "a ticked box looks as an unticked one"); // its art's shade differs
                Ui.Pump(600); // not a double click
                Ui.Click(box, new Point(5, 5));
                Assert.True(Ui.Run(() => value.Enabled));
            }
            Ui.AssertNoErrors();
        }

        [Fact]
        public void Compound_PlacesItsControlsInEqualColumns()
        {
            VGACompoundControl compound = null;
            VGAUIStaticTextControl a = null, b = null;
            Ui.Run(() =>
            {
                compound = (VGACompoundControl)Ui.Factory.CreateCompoundControl();
                a = (VGAUIStaticTextControl)Ui.Factory.CreateStaticTextControl();
                a.StaticText = NLSmartString.FromFixedText("North");
                b = (VGAUIStaticTextControl)Ui.Factory.CreateStaticTextControl();
                compound.AddControl(a);
                compound.AddControl(b);
            });
            using (Show(compound))
            {
                int width = Ui.Run(() => compound.Width);
                Assert.Equal(0, Ui.Run(() => a.Left));
                // Two columns share the width with a 5-pixel gap. For a width of 405, each column
                // is (405 − 5) / 2 = 200 wide and b starts at 200 + 5 = 205; integer division
                // drops any odd pixel.
                Assert.Equal((width - 5) / 2 + 5, Ui.Run(() => b.Left));
                Assert.Equal((width - 5) / 2, Ui.Run(() => b.Width)); // an empty text keeps its column

                // As a panel listens: a control taken out leaves the others' verification reaching the host.
                List<string> events = new List<string>();
                VGAUIEditableTextControl entry = Ui.Run(() =>
                {
                    VGAUIEditableTextControl e = (VGAUIEditableTextControl)Ui.Factory.CreateEditableTextControl(true);
                    compound.AddControl(e);
                    compound.OnVerifyData += (s, args) => events.Add("verify " + ((SmartTextBox)s).Text);
                    // Listening starts after the editable box is added and before a is removed, so
                    // the check below covers removal with listening already on.
                    compound.StartListeningDataVerification();
                    compound.RemoveControl(a);
                    compound.RefreshDisplay();
                    return e;
                });
                TypeInto(Child<SmartTextBox>(entry), "5", "Return");
                // Typing 5 and Return must raise exactly one verify, through the compound's
                // handler.
                Assert.Equal(new[] { "verify 5" }, events);
            }
            Ui.AssertNoErrors();
        }

        // ---- spacers and new lines ----

        [Fact]
        public void SpacersAndNewLine_LayOutAttachedControlsAsTheFlowLayoutUsesThem()
        {
            VGAWorkflowComboBoxControl group = null;
            VGAUIStaticTextControl left = null, right = null, below = null, last = null;
            IGCStaticVerticalSpacerControl spacer = null;
            IGCStaticSpacerControl hidden = null;
            Ui.Run(() =>
            {
                group = (VGAWorkflowComboBoxControl)Ui.Factory.CreateComboBoxControl();
                group.AddItem(NLSmartString.FromFixedText("Choice"));
                group.SelectedIndex = 0;
                Func<string, VGAUIStaticTextControl> text = t =>
                {
                    VGAUIStaticTextControl c = (VGAUIStaticTextControl)Ui.Factory.CreateStaticTextControl();
                    c.StaticText = NLSmartString.FromFixedText(t);
                    // Each text gets AutoWidth 40, which the layout uses as a 40 % column. last is
                    // changed to -1 after it is created.
                    c.AutoWidth = 40;
                    return c;
                };
                left = text("L");
                right = text("R");
                below = text("B");
                last = text("Z");
                last.AutoWidth = -1;
                spacer = Ui.Factory.CreateStaticVerticalSpacerControl(30);
                hidden = Ui.Factory.CreateStaticSpacerControl();
                // All the controls are attached to item 0, the selected item, in this order: two
                // texts, a new-line control, a text, a hidden spacer, a 30-pixel vertical spacer
                // and last.
                group.AttachControls(0, new IGCUIControl[] { left, right, Ui.Factory.CreateStaticNewLineControl(), below, hidden, spacer, last });
            });
            using (Show(group))
            {
                Assert.Equal(Ui.Run(() => left.Top), Ui.Run(() => right.Top));      // two 40 % columns side by side
                Assert.True(Ui.Run(() => right.Left > left.Right));
                // below must start at or under left's bottom and at the same x, so the new-line
                // control began a new row at the left edge.
                Assert.True(Ui.Run(() => below.Top >= left.Bottom));                 // the new line starts a new row
                Assert.Equal(Ui.Run(() => left.Left), Ui.Run(() => below.Left));
                Assert.False(Ui.Run(() => ((Control)hidden).Visible));
                Assert.Equal(30, Ui.Run(() => ((Control)spacer).Height));
                // The spacer sits under below and last sits under the spacer, so the vertical
                // spacer takes up its 30 pixels in the flow.
                Assert.True(Ui.Run(() => last.Top >= ((Control)spacer).Bottom && ((Control)spacer).Top >= below.Bottom));
            }
            Ui.AssertNoErrors();
        }
    }
}
