// Message boxes and dialogs: each made through its factory method as the host makes it,
// shown over the main form and driven with real clicks and keys.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Workflow;
using Xunit;

namespace Brimeto.SCS900.UI.VGA.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so Dispose runs after
    /// every test, passed or failed. The static s_started flag is the only state carried from one
    /// test to the next.
    /// </summary>
    public class DialogTests : IDisposable
    {
        /// <summary>A dialog a failed test left open is closed, so the next test starts on the main form.</summary>
        public void Dispose()
        {
            Ui.Run(() =>
            {
                // ToList takes a copy of the visible dialogs before any is closed, because closing
                // a form removes it from Application.OpenForms while the loop would still be
                // enumerating it. Hidden dialogs are filtered out and left alone.
                foreach (VGABaseDialog dialog in Application.OpenForms.OfType<VGABaseDialog>().Where(f => f.Visible).ToList())
                {
                    dialog.Close();
                }
            });
            Ui.Pump(100);
        }

        private static BaseUIControlFactory Factory { get { return Ui.Factory; } }

        /// <summary>The shown main form; what its start threw is the start's business (StartTests), not the dialogs'.</summary>
        private static VGAMainForm Main()
        {
            // first is read before s_started is set and before Ui.MainForm is read. That way the
            // clear below happens only on the first call in the process, and it also drops
            // anything recorded while that first read ran.
            bool first = !s_started;
            VGAMainForm form = Ui.MainForm;
            s_started = true;
            if (first)
            {
                // The clear locks on the error collection itself. Later calls never clear, so an
                // error recorded after the first call stays in the collection.
                lock (Ui.Errors) Ui.Errors.Clear();
            }
            return form;
        }

        /// <summary>
        /// This is static and never reset, so it stays true for every later test in the same
        /// process, whichever test class instance sets it.
        /// </summary>
        private static bool s_started;

        /// <summary>The first control of that type (and name, if given) under the root, depth first.</summary>
        private static T Find<T>(Control root, string name = null) where T : Control
        {
            // The search is preorder over Controls, so with several matches the one earliest in
            // Controls order wins. It returns null when nothing matches.
            return Ui.Run(() => FindIn<T>(root, name));
        }

        private static T FindIn<T>(Control root, string name) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                T t = c as T;
                // A control is tested before its children, so a matching parent wins over a
                // matching descendant. With a null name, any control of type T matches.
                if (t != null && (name == null || c.Name == name))
                {
                    return t;
                }
                // Recursion covers every nested container. A non-null result stops the loop at
                // once, so later siblings are never searched.
                T inner = FindIn<T>(c, name);
                if (inner != null)
                {
                    return inner;
                }
            }
            return null;
        }

        /// <summary>
        /// Every caption in these tests goes through FromFixedText, and the assertions compare the
        /// ToString output of the dialogs' texts with the same plain strings.
        /// </summary>
        private static NLSmartString T(string text)
        {
            return NLSmartString.FromFixedText(text);
        }

        private static void ClickCentre(Control control)
        {
            // The point is in the control's own client coordinates and uses integer division. A
            // 100 by 40 button gives (50, 20), and a 101 by 41 one gives the same point.
            Ui.Click(control, Ui.Run(() => new Point(control.Width / 2, control.Height / 2)));
        }

        private static VGAMessageBox MessageBox
        {
            // The lookup is done anew on each read, so it is null while no message box is visible.
            // The tests read it only after waiting for IsShowingMessageBox.
            get { return Ui.Run(() => Application.OpenForms.OfType<VGAMessageBox>().FirstOrDefault(f => f.Visible)); }
        }

        [Fact]
        public void MessageBox_ClickOnNo_ReturnsNo()
        {
            VGAMainForm main = Main();
            // OK is a start value that none of these tests expects. A box that never assigned
            // result therefore fails the equality check.
            MessageBoxResultType result = MessageBoxResultType.OK;
            // result is set from the call's return value, so it is checked only after the box is
            // gone.
            Ui.Begin(() => result = Factory.ShowMessageBox(T("Delete the point?"), MessageBoxType.YesNo));
            Ui.WaitFor(() => Factory.IsShowingMessageBox());
            Assert.Equal(MessageBoxType.YesNo, Factory.GetCurrentMessageBoxType());
            // No title is given, so the YesNo type supplies "Question"; the error box in a later
            // test gets "Error" the same way.
            Assert.Equal("Question", Ui.Run(() => MessageBox.TitleText.ToString()));
            // The button is found by its control name and clicked at its centre, as a user tap
            // would be.
            ClickCentre(Find<VGABitmapButton>(MessageBox, "noButton"));
            Ui.WaitFor(() => !Factory.IsShowingMessageBox());
            Assert.Equal(MessageBoxResultType.No, result);
            Ui.AssertNoErrors();
        }

        /// <summary>
        /// Return presses the default button of each type: Cancel for CancelOnlyWithError, Yes for
        /// YesNo and No for YesNoCancelDefaultNo. Escape answers No on YesNo, and F1 answers Cancel
        /// on OkCancel.
        /// </summary>
        [Theory]
        [InlineData(MessageBoxType.CancelOnlyWithError, "Return", MessageBoxResultType.Cancel)]
        [InlineData(MessageBoxType.YesNo, "Return", MessageBoxResultType.Yes)]
        [InlineData(MessageBoxType.YesNo, "Escape", MessageBoxResultType.No)]
        [InlineData(MessageBoxType.YesNoCancelDefaultNo, "Return", MessageBoxResultType.No)]
        [InlineData(MessageBoxType.OkCancel, "F1", MessageBoxResultType.Cancel)]
        public void MessageBox_Keys_PressTheButtonTheirRuleNames(MessageBoxType type, string key, MessageBoxResultType expected)
        {
            Main();
            // As above, OK matches none of the expected values in the data rows, so a result left
            // unassigned fails.
            MessageBoxResultType result = MessageBoxResultType.OK;
            Ui.Begin(() => result = Factory.ShowMessageBox(T("Text"), type));
            Ui.WaitFor(() => Factory.IsShowingMessageBox());
            // The key goes to the box found through the MessageBox property, which is non-null
            // here because of the wait before it.
            Ui.Keys(MessageBox, key);
            Ui.WaitFor(() => !Factory.IsShowingMessageBox());
            Assert.Equal(expected, result);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void MessageBox_TextIsDrawnOnTheScreen()
        {
            Main();
            // The three extra captions are passed after the type; the comment below ties the
            // Reload caption to yesButton.
            Ui.Begin(() => Factory.ShowMessageBox(T("Delete the point?"), MessageBoxType.YesNo, T("Stop"), T("Reload"), T("Cancel")));
            Ui.WaitFor(() => Factory.IsShowingMessageBox());
            // The pause comes before any pixels are counted, giving the box time to paint.
            Ui.Pump(300);
            // The message label is found by its exact Text rather than by name, so this text must
            // match the string passed to ShowMessageBox.
            SmartLabel label = Ui.Run(() => FindLabel(MessageBox, "Delete the point?"));
            // This is an integer percentage of the label's pixels that are exactly black. A 200 by
            // 20 label (4000 pixels) with 1200 black ones gives 100 * 1200 / 4000 = 30.
            // Multiplying by 100 before dividing stops small counts from truncating to 0. The
            // assertion needs it under 50.
            int black = 100 * Ui.Count(label, Rectangle.Empty, c => c.ToArgb() == Color.Black.ToArgb()) / Ui.Run(() => label.Width * label.Height);
            // The title, a line taller than its label, shows clipped; the Reload caption (white) shows whole on the art behind it.
            int title = Ui.Count(Find<SmartLabel>(MessageBox, "titleLabel"), Rectangle.Empty, c => c.GetBrightness() < 0.3f);
            VGABitmapButton yes = Find<VGABitmapButton>(MessageBox, "yesButton");
            // The white pixels must number more than 10 but fewer than a quarter of the button's
            // area. For a 120 by 40 button (4800 pixels) the limit is 1200, so both a missing
            // caption and a mostly white button fail.
            int caption = Ui.Count(yes, Rectangle.Empty, c => c.GetBrightness() > 0.9f);
            int area = Ui.Run(() => yes.Width * yes.Height);
            // All measurements are taken before this, and the box is closed before any assertion
            // runs.
            Ui.Keys(MessageBox, "Escape");
            Ui.WaitFor(() => !Factory.IsShowingMessageBox());
            Assert.True(black < 50, black + "% of the message text's area is black");
            Assert.True(title > 20, "no title on the screen");
            Assert.True(caption > 10 && caption < area / 4, caption + " white pixels on the button of " + area);
        }

        private static SmartLabel FindLabel(Control parent, string text)
        {
            foreach (Control c in parent.Controls)
            {
                // Only an exact Text match counts. A SmartLabel with other text is still searched
                // into, as is every other control.
                SmartLabel found = c is SmartLabel && c.Text == text ? (SmartLabel)c : FindLabel(c, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void MessageBox_TitleByTypeOrGiven_SecondBoxWhileOneShowsIsCancelled()
        {
            Main();
            MessageBoxResultType second = MessageBoxResultType.OK;
            Ui.Begin(() => Factory.ShowErrorMessage(T("Disk full")));
            Ui.WaitFor(() => Factory.IsShowingMessageBox());
            Assert.Equal("Error", Ui.Run(() => MessageBox.TitleText.ToString()));
            // While the error box shows, a second ShowMessageBox returns Cancel right away. That
            // is why it can go through Ui.Run and be checked at once.
            second = Ui.Run(() => Factory.ShowMessageBox(T("Another"), MessageBoxType.YesNo));
            Assert.Equal(MessageBoxResultType.Cancel, second);
            Ui.Keys(MessageBox, "Escape");
            Ui.WaitFor(() => !Factory.IsShowingMessageBox());

            // From a worker thread, as the host calls it: the given title is kept.
            System.Threading.Tasks.Task.Run(() => Factory.ShowMessageBox(T("Stake here"), T("Point 12"), MessageBoxType.Ok));
            // The task is never awaited. The test waits for the box to appear and closes it with
            // Return.
            Ui.WaitFor(() => Factory.IsShowingMessageBox());
            // In this overload the first text is kept as the title, and the second, "Point 12", is
            // the message.
            Assert.Equal("Stake here", Ui.Run(() => MessageBox.TitleText.ToString()));
            Ui.Keys(MessageBox, "Return");
            Ui.WaitFor(() => !Factory.IsShowingMessageBox());
            Ui.AssertNoErrors();
        }

        [Fact]
        public void WaitBox_WorkerStartsAndUpdates_CancelSetsIsCancelledAndCallsBack()
        {
            Main();
            bool called = false;
            // The arguments are the box text, the cancel button's caption and a callback. The
            // callback only sets called, so the test can see whether it ran.
            IProgressDialog wait = Ui.Run(() => Factory.CreateWaitMessageBox(T("Loading"), T("Stop"), () => called = true));
            // wait and dialog are the same object, so whatever is set through the interface is
            // read back from the dialog's own properties.
            VGAProgressDialog dialog = (VGAProgressDialog)wait;
            // The dialog is put on screen before Start, Update and the Title setter run from the
            // test thread, which plays the worker.
            Ui.Begin(() => dialog.ShowDialog());
            wait.Start();
            wait.Update(T("Loading points"), 40);
            wait.Title = T("Import");
            // The wait covers both the box showing and the status text taking the new value, so
            // the checks below don't race the update.
            Ui.WaitFor(() => Factory.IsShowingWaitMessageBox() && dialog.StatusText.ToString() == "Loading points");
            Assert.Equal("Import", Ui.Run(() => dialog.TitleText.ToString()));
            Assert.False(wait.IsCancelled);
            // The second argument of CreateWaitMessageBox shows as the cancel button's caption.
            Assert.Equal("Stop", Ui.Run(() => dialog.CancelText.ToString()));
            wait.Update(T("Done"), 90); // a shorter text: nothing of the longer one may stay on the screen after it
            Ui.WaitFor(() => dialog.StatusText.ToString() == "Done");
            Ui.Pump(300);
            // Every pixel from a quarter of the width to the right edge must equal the top-right
            // pixel, which is taken as the background. For a 200-wide label, columns 50 to 199 are
            // checked, so "Done" must end within the left quarter, and any tail of "Loading
            // points" left behind fails.
            using (Bitmap shot = Ui.Shot(Find<VGAUIStaticTextControl>(dialog, "statusLabel")))
                for (int x = shot.Width / 4; x < shot.Width; x++)
                    for (int y = 0; y < shot.Height; y++)
                        Assert.True(shot.GetPixel(x, y) == shot.GetPixel(shot.Width - 1, 0), "old text left at " + x + "," + y);
            // The cancel button alone must set IsCancelled and run the callback given at creation.
            ClickCentre(Find<VGABitmapButton>(dialog, "cancelButton"));
            Ui.WaitFor(() => !Factory.IsShowingWaitMessageBox());
            Assert.True(wait.IsCancelled);
            Assert.True(called);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void WaitBox_EndAndDisposeFromTheWorker_ClosesWithoutCancelling()
        {
            Main();
            bool called = false;
            IProgressDialog wait = Ui.Run(() => Factory.CreateWaitMessageBox(T("Saving"), T("Stop"), () => called = true));
            Ui.Begin(() => ((VGAProgressDialog)wait).ShowDialog());
            wait.Start();
            // EndAndDispose is called right after Start with no update, and it closes the box
            // without setting IsCancelled or calling the callback.
            wait.EndAndDispose();
            Ui.WaitFor(() => !Factory.IsShowingWaitMessageBox());
            Assert.False(wait.IsCancelled);
            Assert.False(called);
            Ui.AssertNoErrors();
        }

        /// <summary>A shown flow-layout dialog: the full-size active form the floating box goes over.</summary>
        private static VGAFlowLayoutDialog ShowFullSizeDialog()
        {
            VGAMainForm main = Main();
            // The cast to the concrete type gives access to ShowDialog, Visible and Close.
            VGAFlowLayoutDialog dlg = Ui.Run(() => (VGAFlowLayoutDialog)Factory.CreateFlowLayoutDialog());
            // main is passed as the owner, so the dialog shows over the main form.
            Ui.Begin(() => dlg.ShowDialog(main));
            Ui.WaitFor(() => dlg.Visible);
            return dlg;
        }

        [Fact]
        public void FloatingMessage_ClickableFromAWorker_TapOnTextDismissesAndRaisesTheAction()
        {
            VGAFlowLayoutDialog dlg = ShowFullSizeDialog();
            int clicked = 0;
            // The call is made on a thread-pool thread, and .Result blocks until it returns the
            // box. The true argument makes the box clickable.
            IFloatingMessageBox box = System.Threading.Tasks.Task.Run(() => Factory.ShowFloatingMessageBox(T("Searching for satellites"), true)).Result;
            // The handler is added after the box is already showing; the tap comes later, so the
            // count still sees it.
            box.messageBoxClickedAction += () => clicked++;
            VGAFloatingMessageBox control = (VGAFloatingMessageBox)box;
            // The box is placed as a child of the full-size dialog rather than as a separate form.
            Assert.Same(dlg, Ui.Run(() => control.Parent));
            // The expected width is four fifths of a 640-pixel screen: 640 * 4 / 5 = 512.
            Assert.Equal(640 * 4 / 5, Ui.Run(() => control.Width));
            // The box is centred on 640 by 480. With width 512 and height 100, the location is
            // ((640 - 512) / 2, (480 - 100) / 2) = (64, 190).
            Assert.Equal(Ui.Run(() => new Point((640 - control.Width) / 2, (480 - control.Height) / 2)), Ui.Run(() => box.MessageBoxLocation()));
            ClickCentre(Find<VGAUIStaticTextControl>(control, "statusLabel"));
            // A tap on the text removes the box and raises the action exactly once.
            Ui.WaitFor(() => box.IsMessageBoxRemoved());
            Assert.Equal(1, clicked);
            Ui.Run(() => dlg.Close());
            Ui.AssertNoErrors();
        }

        [Fact]
        public void FloatingMessage_NotClickable_StaysAfterATapAndGrowsWithItsText()
        {
            VGAFlowLayoutDialog dlg = ShowFullSizeDialog();
            // No clickable flag is passed here, unlike the worker call in the previous test.
            IFloatingMessageBox box = Ui.Run(() => Factory.ShowFloatingMessageBox(T("RTK fixed")));
            // Only the height is kept; the width written by GetBoxSize is discarded.
            double height = Ui.Run(() => { double w, h; box.GetBoxSize(out w, out h); return h; });
            SmartLabel label = Find<SmartLabel>(Find<VGAUIStaticTextControl>((Control)box, "statusLabel"));
            Ui.Pump(300);
            // This ink count of the short text is the baseline that the text is compared with
            // after the round trip.
            int ink = Ui.Count(label, Rectangle.Empty, c => c.GetBrightness() < 0.5f);
            // Eight copies of the sentence make a text long enough to need more height than the
            // short one.
            Ui.Run(() => box.UpdateText(T(string.Join(" ", Enumerable.Repeat("Waiting for the receiver to answer.", 8)))));
            double tallHeight = Ui.Run(() => { double w, h; box.GetBoxSize(out w, out h); return h; });
            Assert.True(tallHeight > height);
            // Back to the short text: it shows alone, on the label's own background.
            Ui.Pump(300);
            Ui.Run(() => box.UpdateText(T("RTK fixed")));
            Ui.Pump(300);
            // The dark-pixel count must come back to within ten percent of the baseline, using
            // integer bounds. An ink count of 400 allows 360 to 440, so leftovers of the long text
            // fail.
            Assert.InRange(Ui.Count(label, Rectangle.Empty, c => c.GetBrightness() < 0.5f), ink * 9 / 10, ink * 11 / 10);
            // More than half of the label must be exactly WhiteSmoke.
            Assert.True(Ui.Count(label, Rectangle.Empty, c => c.ToArgb() == Color.WhiteSmoke.ToArgb()) > Ui.Run(() => label.Width * label.Height) / 2, "not on its own background");
            ClickCentre((Control)box);
            // The check comes straight after the tap with no wait, and a box that is not clickable
            // must still be there.
            Assert.False(Ui.Run(() => box.IsMessageBoxRemoved()));
            Ui.Run(() => box.EndAndDispose());
            // Removal by EndAndDispose is visible at once, with no wait in between.
            Assert.True(Ui.Run(() => box.IsMessageBoxRemoved()));
            Ui.Run(() => dlg.Close());
            Ui.AssertNoErrors();
        }

        private static VGASimpleMenuDialog NewMenu(int count)
        {
            return Ui.Run(() =>
            {
                VGASimpleMenuDialog menu = (VGASimpleMenuDialog)Factory.CreateSimpleMenuDialog();
                for (int i = 0; i < count; i++)
                {
                    // Each item gets the caption "Item i" and the name "Itemi". The 12 and null
                    // are passed as they stand.
                    menu.AddChoice(Factory.CreateMenuItem(T("Item " + i), "Item" + i, 12, null));
                }
                menu.SetTitle(T("Choose"));
                return menu;
            });
        }

        private static VGAUIMenu Tile(VGASimpleMenuDialog menu, int index)
        {
            // The index counts tiles in FindAll's order, top to bottom and then left to right.
            return Ui.Run(() => FindAll<VGAUIMenu>(menu)[index]);
        }

        private static System.Collections.Generic.List<T> FindAll<T>(Control root) where T : Control
        {
            System.Collections.Generic.List<T> all = new System.Collections.Generic.List<T>();
            foreach (Control c in root.Controls)
            {
                // A control is added before its descendants, so nested tiles are collected too.
                if (c is T) all.Add((T)c);
                all.AddRange(FindAll<T>(c));
            }
            // Top and Left are relative to each control's own parent, so tiles in different
            // containers are ordered only by those local values. List.Sort is not stable, so two
            // tiles at the same Top and Left come out in no fixed order.
            all.Sort((a, b) => a.Top != b.Top ? a.Top.CompareTo(b.Top) : a.Left.CompareTo(b.Left));
            return all;
        }

        [Fact]
        public void MenuDialog_TapOnATile_ReturnsOkAndItsIndex()
        {
            VGAMainForm main = Main();
            VGASimpleMenuDialog menu = NewMenu(5);
            DialogResult result = DialogResult.None;
            Ui.Begin(() => result = menu.ShowDialog(main));
            Ui.WaitFor(() => menu.Visible);
            // Index 3 is the fourth tile in reading order, and ChoiceIndex must report 3.
            ClickCentre(Tile(menu, 3));
            Ui.WaitFor(() => !menu.Visible);
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(3, menu.ChoiceIndex);
            Ui.AssertNoErrors();
        }

        /// <summary>
        /// Number keys are one-based, so "2" picks index 1. The arrow sequence ends by choosing
        /// index 4 with Return. "9" is beyond five items and does nothing; the test then closes the
        /// menu with Escape and expects Cancel with ChoiceIndex -1.
        /// </summary>
        [Theory]
        [InlineData(new[] { "2" }, DialogResult.OK, 1)]
        [InlineData(new[] { "Right", "Right", "Down", "Return" }, DialogResult.OK, 4)]
        [InlineData(new[] { "Escape" }, DialogResult.Cancel, -1)]
        [InlineData(new[] { "9" }, DialogResult.None, -1)]
        public void MenuDialog_Keys_ChooseByNumberOrArrowsAndCancelByEscape(string[] keys, DialogResult expected, int index)
        {
            VGAMainForm main = Main();
            VGASimpleMenuDialog menu = NewMenu(5);
            DialogResult result = DialogResult.None;
            Ui.Begin(() => result = menu.ShowDialog(main));
            Ui.WaitFor(() => menu.Visible);
            Ui.Keys(menu, keys);
            // None marks a key the menu must ignore. The menu must still be visible, and Escape
            // then turns the expectation into Cancel.
            if (expected == DialogResult.None)
            {
                Assert.True(Ui.Run(() => menu.Visible));
                Ui.Keys(menu, "Escape");
                expected = DialogResult.Cancel;
            }
            Ui.WaitFor(() => !menu.Visible);
            Assert.Equal(expected, result);
            Assert.Equal(index, menu.ChoiceIndex);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void MenuDialog_TapOutsideTheFrame_Cancels()
        {
            VGAMainForm main = Main();
            VGASimpleMenuDialog menu = NewMenu(2);
            DialogResult result = DialogResult.None;
            Ui.Begin(() => result = menu.ShowDialog(main));
            Ui.WaitFor(() => menu.Visible);
            // (5, 5) is in the menu form's client coordinates, a spot the test expects to lie
            // outside the frame of its two tiles.
            Ui.Click(menu, new Point(5, 5));
            Ui.WaitFor(() => !menu.Visible);
            Assert.Equal(DialogResult.Cancel, result);
            Ui.AssertNoErrors();
        }

        private static VGASimpleChoiceDialog NewChoices(bool numKeys)
        {
            return Ui.Run(() =>
            {
                // numKeys decides whether number keys pick items.
                VGASimpleChoiceDialog dlg = (VGASimpleChoiceDialog)Factory.CreateSimpleChoiceDialog(numKeys);
                dlg.AddChoice(T("Alpha"), 10);
                dlg.AddChoice(T("Bravo"), 20);
                dlg.AddChoice(T("Charlie"), 30);
                // The choice is disabled by its id, 20, which is Bravo.
                dlg.EnableChoice(20, false);
                dlg.HighlightName = T("Charlie");
                dlg.SetTitle(T("Pick one"));
                // This setup is shared by all the choice tests, so each one starts with Bravo
                // disabled and Charlie highlighted.
                dlg.ShowCloseButton = true;
                return dlg;
            });
        }

        [Fact]
        public void ChoiceDialog_TapOnAnItem_ReturnsOkWithIndexIdAndText()
        {
            VGAMainForm main = Main();
            VGASimpleChoiceDialog dlg = NewChoices(false);
            DialogResult result = DialogResult.None;
            Ui.Begin(() => result = dlg.ShowDialog(main));
            Ui.WaitFor(() => dlg.Visible);
            // The bounds of the third item are read inside the list, and the click lands 10 pixels
            // in from its left edge, halfway down.
            Rectangle item = Ui.Run(() => dlg.m_list.GetItem(2).Bounds);
            Ui.Click(dlg.m_list, new Point(item.X + 10, item.Y + item.Height / 2));
            Ui.WaitFor(() => !dlg.Visible);
            Assert.Equal(DialogResult.OK, result);
            // The tapped third item must give index 2, id 30 and the text "Charlie" together.
            Assert.Equal(2, dlg.ChoiceIndex);
            Assert.Equal(30, dlg.ChoiceID);
            Assert.Equal("Charlie", dlg.Choice.ToSmartString().ToString());
            Ui.AssertNoErrors();
        }

        /// <summary>
        /// With the flag, "3" picks Charlie at once, while "2" names the disabled Bravo, does
        /// nothing and is followed by Escape. Without the flag, "3" alone doesn't pick anything,
        /// and Return chooses the highlighted Charlie.
        /// </summary>
        [Theory]
        [InlineData(true, new[] { "3" }, DialogResult.OK, 2)]
        [InlineData(true, new[] { "2", "Escape" }, DialogResult.Cancel, -1)]
        [InlineData(false, new[] { "3", "Return" }, DialogResult.OK, 2)]
        [InlineData(false, new[] { "Escape" }, DialogResult.Cancel, -1)]
        public void ChoiceDialog_Keys_NumbersOnlyWithTheFlagDisabledItemsRefused(bool numKeys, string[] keys, DialogResult expected, int index)
        {
            VGAMainForm main = Main();
            VGASimpleChoiceDialog dlg = NewChoices(numKeys);
            DialogResult result = DialogResult.None;
            Ui.Begin(() => result = dlg.ShowDialog(main));
            Ui.WaitFor(() => dlg.Visible);
            Ui.Keys(dlg, keys);
            Ui.WaitFor(() => !dlg.Visible);
            Assert.Equal(expected, result);
            // On Cancel the index isn't checked.
            if (expected == DialogResult.OK)
            {
                Assert.Equal(index, dlg.ChoiceIndex);
            }
            Ui.AssertNoErrors();
        }


        [Fact]
        public void FlowLayoutDialog_TallContentScrolls_OkRaisesOnOkAndTheHostCloses()
        {
            VGAMainForm main = Main();
            VGAFlowLayoutDialog dlg = Ui.Run(() => (VGAFlowLayoutDialog)Factory.CreateFlowLayoutDialog());
            VGAUIStaticTextControl last = null;
            VGAWorkflowComboBoxControl combo = null;
            int ok = 0;
            Ui.Run(() =>
            {
                dlg.TitleText = T("Receiver setup");
                // The combo box is the control whose right edge is checked against the scroll bar.
                combo = (VGAWorkflowComboBoxControl)Factory.CreateComboBoxControl(); // a full-width control
                combo.AddItem(T("Rover"));
                dlg.AddControl(combo);
                // Twenty text lines give more content than the client area holds, which is what
                // makes the scroll bar appear.
                for (int i = 0; i < 20; i++)
                {
                    IGCStaticTextControl text = Factory.CreateDialogStaticTextControl();
                    ((VGAUIStaticTextControl)text).StaticText = T("Line " + i);
                    dlg.AddControl(text);
                    last = (VGAUIStaticTextControl)text;
                }
                // The OnOK handler counts the press and closes the dialog itself, as a host would.
                dlg.OnOK += (sender, e) => { ok++; dlg.Close(); };
                dlg.ShowBackButton(true);
                dlg.SetBackButtonText(T("Back"));
                dlg.SetOkButtonText(T("Store"));
            });
            DialogResult result = DialogResult.None;
            Ui.Begin(() => result = dlg.ShowDialog(main));
            Ui.WaitFor(() => dlg.Visible);
            Ui.Pump(300); // shown and settled before the host lays it out
            Ui.Run(() => dlg.RefreshDisplay());
            Ui.Pump(300);
            // "lChild" is the name of the title's label, and it must have more than 20 dark
            // pixels.
            Assert.True(Ui.Count(Find<SmartLabel>(dlg, "lChild"), Rectangle.Empty, c => c.GetBrightness() < 0.3f) > 20, "no title on the screen");
            VScrollBar bar = Find<VScrollBar>(dlg);
            Assert.True(Ui.Run(() => bar.Visible));
            int barLeft = Ui.Run(() => bar.PointToScreen(Point.Empty).X);
            // In screen coordinates, the combo's right edge must lie at most 10 pixels left of the
            // bar's left edge. With the bar at x 620, the edge must fall in 610 to 620.
            Assert.InRange(Ui.Run(() => combo.PointToScreen(new Point(combo.Width, 0)).X), barLeft - 10, barLeft); // ends at the scroll bar, not under it
            // The last line starts below the client area, which proves the content overflows.
            Assert.True(Ui.Run(() => last.Top > dlg.ClientSize.Height));
            // Back and Store each show their whole caption (white) on their own button, apart from each other.
            VGABitmapButton back = Find<VGABitmapButton>(dlg, "backButton"), store = Find<VGABitmapButton>(dlg, "okButton");
            // Back must lie wholly to the left of Store, with no overlap.
            Assert.True(Ui.Run(() => back.Right <= store.Left));
            foreach (VGABitmapButton button in new[] { back, store })
            {
                Size size = Ui.Run(() => button.Size);
                Func<Color, bool> white = c => c.GetBrightness() > 0.9f;
                Assert.True(Ui.Count(button, Rectangle.Empty, white) > 10, "no caption");
                // There may be no white in a 2-pixel strip at either side, so the caption must not
                // reach the button's edges.
                Assert.Equal(0, Ui.Count(button, new Rectangle(0, 0, 2, size.Height), white) + Ui.Count(button, new Rectangle(size.Width - 2, 0, 2, size.Height), white));
            }
            Ui.Run(() => dlg.ScrollToControl(last));
            // Scrolling to the last line must move the bar off zero.
            Assert.True(Ui.Run(() => bar.Value > 0));
            Ui.Pump(300);
            ClickCentre(Find<VGABitmapButton>(dlg, "okButton"));
            Ui.WaitFor(() => !dlg.Visible);
            // The OK button must raise OnOK exactly once.
            Assert.Equal(1, ok);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void WorkflowDialog_TapOnAClosedPanelsRow_RaisesOnOpenTaskWithItsTask()
        {
            VGAMainForm main = Main();
            // Each task's text holds a label and a value split by a colon; the row lookup below
            // relies on that split.
            PanelBasedWorkflow workflow = new PanelBasedWorkflow(T("Stakeout"));
            WorkflowPanelTask first = workflow.AddTask(new WorkflowPanelTask(T("Point: 12")));
            WorkflowPanelTask second = workflow.AddTask(new WorkflowPanelTask(T("Offset: 1.500 m")));
            WorkflowPanelTask opened = null;
            VGAWorkflowDialog dlg = Ui.Run(() =>
            {
                VGAWorkflowDialog d = (VGAWorkflowDialog)Factory.CreateWorkflowDialog(workflow, true);
                foreach (WorkflowPanelTask task in workflow.Tasks)
                {
                    // Every task gets its own expandable panel holding one static and one editable
                    // text control.
                    IGCExpandablePanel panel = d.AddExpandablePanel(task);
                    ((VGAExpandablePanel)panel).AddControl(Factory.CreateDialogStaticTextControl());
                    ((VGAExpandablePanel)panel).AddControl(Factory.CreateDialogEditableTextControl());
                }
                // The handler records the task from the event arguments and closes the dialog,
                // which ends the wait below.
                d.OnOpenTask += (sender, e) => { opened = e.Task; d.Close(); };
                return d;
            });
            Ui.Begin(() => dlg.ShowDialog(main));
            Ui.WaitFor(() => dlg.Visible);
            Ui.Run(() => dlg.RefreshDisplay());
            // The row is found by its value text, and its label must read "Offset". This shows the
            // task text "Offset: 1.500 m" shown as a separate label and value.
            VGAWorkflowButton row = Ui.Run(() => FindAll<VGAWorkflowButton>(dlg).First(b => b.ValueText.ToString().Contains("1.500")));
            Assert.Equal("Offset", Ui.Run(() => row.LabelText.ToString()));
            // The tap goes to the row's "m_BlackBorder" panel rather than the row itself.
            ClickCentre(Find<Panel>(row, "m_BlackBorder"));
            Ui.WaitFor(() => !dlg.Visible);
            Assert.Same(second, opened);
            // The workflow dialog is passed back to the factory after it is closed.
            Ui.Run(() => Factory.DestroyWorkflowDialog(dlg));
            Ui.AssertNoErrors();
        }

        [Fact]
        public void WorkflowDialog_TapOnATabRaisesOnAcceptTaskWithItsTask()
        {
            VGAMainForm main = Main();
            PanelBasedWorkflow workflow = new PanelBasedWorkflow(T("Stakeout"));
            workflow.AddTask(new WorkflowPanelTask(T("Point")));
            WorkflowPanelTask second = workflow.AddTask(new WorkflowPanelTask(T("Offset")));
            AcceptTaskEventArgs accepted = null;
            VGAWorkflowDialog dlg = Ui.Run(() =>
            {
                VGAWorkflowDialog d = (VGAWorkflowDialog)Factory.CreateWorkflowDialog(workflow, true);
                // Tab view is turned on before any tab is added.
                d.TabViewEnabled = true;
                foreach (WorkflowPanelTask task in workflow.Tasks)
                {
                    d.AddTab(task);
                    ((VGAExpandablePanel)d.AddExpandablePanel(task)).AddControl(Factory.CreateDialogStaticTextControl());
                }
                d.OnAcceptTask += (sender, e) => { accepted = e; d.Close(); };
                return d;
            });
            Ui.Begin(() => dlg.ShowDialog(main));
            Ui.WaitFor(() => dlg.Visible);
            Ui.Run(() => dlg.RefreshDisplay());
            // no panel is active yet
            ClickCentre(Ui.Run(() => FindAll<TabLabel>(dlg).First(t => t.StaticText.ToString() == "Offset")));
            Ui.WaitFor(() => !dlg.Visible);
            // Since no panel was active, Task is null, and NextTask is the task of the tapped tab.
            Assert.Null(accepted.Task);
            Assert.Same(second, accepted.NextTask);
            Ui.Run(() => Factory.DestroyWorkflowDialog(dlg));
            Ui.AssertNoErrors();
        }

        [Fact]
        public void ClickableText_TapRaisesButtonClicked()
        {
            VGAMainForm main = Main();
            VGAFlowLayoutDialog dlg = Ui.Run(() => (VGAFlowLayoutDialog)Factory.CreateFlowLayoutDialog());
            int clicked = 0;
            VGAWorkflowButton button = Ui.Run(() =>
            {
                VGAWorkflowButton b = (VGAWorkflowButton)Factory.CreateClickableTextControl();
                b.LabelText = T("Antenna");
                b.ValueText = T("2.000 m");
                b.ButtonClicked += (sender, e) => clicked++;
                dlg.AddControl(b);
                return b;
            });
            Ui.Begin(() => dlg.ShowDialog(main));
            Ui.WaitFor(() => dlg.Visible);
            Ui.Run(() => dlg.RefreshDisplay());
            ClickCentre(Find<Panel>(button, "m_BlackBorder"));
            // This dialog doesn't close on the click, so the test waits for the count and then
            // closes the dialog itself.
            Ui.WaitFor(() => clicked == 1);
            Ui.Run(() => dlg.Close());
            Ui.AssertNoErrors();
        }



        /// <summary>
        /// Return must raise OnOK; Escape and F1 must both raise OnCancel.
        /// </summary>
        [Theory]
        [InlineData("Return", "OK")]
        [InlineData("Escape", "Cancel")]
        [InlineData("F1", "Cancel")]
        public void WorkflowDialog_EnterAndEscapeKeys_PressOkAndCancel(string key, string expected)
        {
            VGAMainForm main = Main();
            PanelBasedWorkflow workflow = new PanelBasedWorkflow(T("Measure"));
            workflow.AddTask(new WorkflowPanelTask(T("Code: CL")));
            string pressed = null;
            VGAWorkflowDialog dlg = Ui.Run(() =>
            {
                VGAWorkflowDialog d = (VGAWorkflowDialog)Factory.CreateWorkflowDialog(workflow, true);
                ((VGAExpandablePanel)d.AddExpandablePanel(workflow.Tasks[0])).AddControl(Factory.CreateDialogStaticTextControl());
                d.OnOK += (sender, e) => { pressed = "OK"; d.Close(); };
                d.OnCancel += (sender, e) => { pressed = "Cancel"; d.Close(); };
                return d;
            });
            Ui.Begin(() => dlg.ShowDialog(main));
            Ui.WaitFor(() => dlg.Visible);
            // The key is sent to the dialog, not to a control inside it.
            Ui.Keys(dlg, key);
            Ui.WaitFor(() => !dlg.Visible);
            Assert.Equal(expected, pressed);
            // Each workflow dialog test passes its dialog to DestroyWorkflowDialog after the
            // dialog has closed.
            Ui.Run(() => Factory.DestroyWorkflowDialog(dlg));
            Ui.AssertNoErrors();
        }
    }
}
