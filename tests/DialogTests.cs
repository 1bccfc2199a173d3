// Message boxes and dialogs (issue 4): each made through its factory method as the host makes it,
// shown over the main form and driven with real clicks and keys.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brimeto.Notelib;
using Xunit;

namespace Brimeto.SCS900.UI.VGA.Tests
{
    public class DialogTests
    {
        private static BaseUIControlFactory Factory { get { return Ui.Factory; } }

        /// <summary>The shown main form; what its start threw is the start's business (StartTests), not the dialogs'.</summary>
        private static VGAMainForm Main()
        {
            bool first = !s_started;
            VGAMainForm form = Ui.MainForm;
            s_started = true;
            if (first)
            {
                lock (Ui.Errors) Ui.Errors.Clear();
            }
            return form;
        }

        private static bool s_started;

        /// <summary>The first control of that type (and name, if given) under the root, depth first.</summary>
        private static T Find<T>(Control root, string name = null) where T : Control
        {
            return Ui.Run(() => FindIn<T>(root, name));
        }

        private static T FindIn<T>(Control root, string name) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                T t = c as T;
                if (t != null && (name == null || c.Name == name))
                {
                    return t;
                }
                T inner = FindIn<T>(c, name);
                if (inner != null)
                {
                    return inner;
                }
            }
            return null;
        }

        private static void ClickCentre(Control control)
        {
            Ui.Click(control, Ui.Run(() => new Point(control.Width / 2, control.Height / 2)));
        }

        private static VGAMessageBox MessageBox
        {
            get { return Ui.Run(() => Application.OpenForms.OfType<VGAMessageBox>().FirstOrDefault(f => f.Visible)); }
        }

        [Fact]
        public void MessageBox_YesNoClickedAndKeyed_ReturnsTheButtonsResult()
        {
            VGAMainForm main = Main();
            MessageBoxResultType result = MessageBoxResultType.OK;
            Ui.Begin(() => result = Factory.ShowMessageBox(NLSmartString.FromFixedText("Delete the point?"), MessageBoxType.YesNo));
            Ui.WaitFor(() => Factory.IsShowingMessageBox());
            Assert.Equal(MessageBoxType.YesNo, Factory.GetCurrentMessageBoxType());
            ClickCentre(Find<VGABitmapButton>(MessageBox, "noButton"));
            Ui.WaitFor(() => !Factory.IsShowingMessageBox());
            Assert.Equal(MessageBoxResultType.No, result);
            Ui.AssertNoErrors();
        }

        private static NLSmartString T(string text)
        {
            return NLSmartString.FromFixedText(text);
        }

        [Theory]
        [InlineData(MessageBoxType.YesNo, "Return", MessageBoxResultType.Yes)]
        [InlineData(MessageBoxType.YesNo, "Escape", MessageBoxResultType.No)]
        [InlineData(MessageBoxType.CancelOnlyWithError, "Return", MessageBoxResultType.Cancel)]
        [InlineData(MessageBoxType.OkCancel, "F1", MessageBoxResultType.Cancel)]
        public void MessageBox_Keys_PressTheButtonTheirRuleNames(MessageBoxType type, string key, MessageBoxResultType expected)
        {
            Main();
            MessageBoxResultType result = MessageBoxResultType.OK;
            Ui.Begin(() => result = Factory.ShowMessageBox(T("Text"), type));
            Ui.WaitFor(() => Factory.IsShowingMessageBox());
            Ui.Keys(key);
            Ui.WaitFor(() => !Factory.IsShowingMessageBox());
            Assert.Equal(expected, result);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void MessageBox_TitleByTypeOrGiven_SecondBoxWhileOneShowsIsCancelled()
        {
            Main();
            MessageBoxResultType second = MessageBoxResultType.OK;
            Ui.Begin(() => Factory.ShowErrorMessage(T("Disk full")));
            Ui.WaitFor(() => Factory.IsShowingMessageBox());
            Assert.Equal("Error", Ui.Run(() => MessageBox.TitleText.ToString()));
            second = Ui.Run(() => Factory.ShowMessageBox(T("Another"), MessageBoxType.YesNo));
            Assert.Equal(MessageBoxResultType.Cancel, second);
            Ui.Keys("Escape");
            Ui.WaitFor(() => !Factory.IsShowingMessageBox());

            // From a worker thread, as the host calls it: the given title is kept.
            System.Threading.Tasks.Task.Run(() => Factory.ShowMessageBox(T("Stake here"), T("Point 12"), MessageBoxType.Ok));
            Ui.WaitFor(() => Factory.IsShowingMessageBox());
            Assert.Equal("Stake here", Ui.Run(() => MessageBox.TitleText.ToString()));
            Ui.Keys("Return");
            Ui.WaitFor(() => !Factory.IsShowingMessageBox());
            Ui.AssertNoErrors();
        }

        [Fact]
        public void WaitBox_WorkerStartsAndUpdates_CancelSetsIsCancelledAndCallsBack()
        {
            Main();
            bool called = false;
            IProgressDialog wait = Ui.Run(() => Factory.CreateWaitMessageBox(T("Loading"), T("Stop"), () => called = true));
            VGAProgressDialog dialog = (VGAProgressDialog)wait;
            Ui.Begin(() => dialog.ShowDialog());
            wait.Start();
            wait.Update(T("Loading points"), 40);
            wait.Title = T("Import");
            Ui.WaitFor(() => Factory.IsShowingWaitMessageBox() && dialog.StatusText.ToString() == "Loading points");
            Assert.Equal("Import", Ui.Run(() => dialog.TitleText.ToString()));
            Assert.False(wait.IsCancelled);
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
            wait.EndAndDispose();
            Ui.WaitFor(() => !Factory.IsShowingWaitMessageBox());
            Assert.False(wait.IsCancelled);
            Assert.False(called);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void FloatingMessage_ClickableTapOnText_DismissesAndRaisesTheAction()
        {
            VGAMainForm main = Main();
            int clicked = 0;
            IFloatingMessageBox box = Ui.Run(() => Factory.ShowFloatingMessageBox(T("Searching for satellites"), true));
            box.messageBoxClickedAction += () => clicked++;
            VGAFloatingMessageBox control = (VGAFloatingMessageBox)box;
            Assert.Same(main, Ui.Run(() => control.Parent));
            double width, height;
            Ui.Run(() => box.GetBoxSize(out width, out height));
            Assert.Equal(640 * 4 / 5, Ui.Run(() => control.Width));
            Assert.Equal(Ui.Run(() => new Point((640 - control.Width) / 2, (480 - control.Height) / 2)), Ui.Run(() => box.MessageBoxLocation()));
            Ui.Run(() => box.UpdateText(T("Searching")));
            ClickCentre(Find<VGAUIStaticTextControl>(control, "statusLabel"));
            Ui.WaitFor(() => box.IsMessageBoxRemoved());
            Assert.Equal(1, clicked);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void FloatingMessage_NotClickable_StaysAfterATapUntilEnded()
        {
            Main();
            IFloatingMessageBox box = System.Threading.Tasks.Task.Run(() => Factory.ShowFloatingMessageBox(T("Busy"), false)).Result;
            ClickCentre((Control)box);
            Assert.False(Ui.Run(() => box.IsMessageBoxRemoved()));
            Ui.Run(() => box.EndAndDispose());
            Assert.True(Ui.Run(() => box.IsMessageBoxRemoved()));
            Ui.AssertNoErrors();
        }

        private static VGASimpleMenuDialog NewMenu(int count)
        {
            return Ui.Run(() =>
            {
                VGASimpleMenuDialog menu = (VGASimpleMenuDialog)Factory.CreateSimpleMenuDialog();
                for (int i = 0; i < count; i++)
                {
                    menu.AddChoice(Factory.CreateMenuItem(T("Item " + i), "Item" + i, 12, null));
                }
                menu.SetTitle(T("Choose"));
                return menu;
            });
        }

        private static VGAUIMenu Tile(VGASimpleMenuDialog menu, int index)
        {
            return Ui.Run(() => FindAll<VGAUIMenu>(menu)[index]);
        }

        private static System.Collections.Generic.List<T> FindAll<T>(Control root) where T : Control
        {
            System.Collections.Generic.List<T> all = new System.Collections.Generic.List<T>();
            foreach (Control c in root.Controls)
            {
                if (c is T) all.Add((T)c);
                all.AddRange(FindAll<T>(c));
            }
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
            ClickCentre(Tile(menu, 3));
            Ui.WaitFor(() => !menu.Visible);
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(3, menu.ChoiceIndex);
            Ui.AssertNoErrors();
        }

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
            Ui.Keys(keys);
            if (expected == DialogResult.None)
            {
                Assert.True(Ui.Run(() => menu.Visible));
                Ui.Keys("Escape");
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
            Ui.Click(menu, new Point(5, 5));
            Ui.WaitFor(() => !menu.Visible);
            Assert.Equal(DialogResult.Cancel, result);
            Ui.AssertNoErrors();
        }

        private static VGASimpleChoiceDialog NewChoices(bool numKeys)
        {
            return Ui.Run(() =>
            {
                VGASimpleChoiceDialog dlg = (VGASimpleChoiceDialog)Factory.CreateSimpleChoiceDialog(numKeys);
                dlg.AddChoice(T("Alpha"), 10);
                dlg.AddChoice(T("Bravo"), 20);
                dlg.AddChoice(T("Charlie"), 30);
                dlg.EnableChoice(20, false);
                dlg.SetTitle(T("Pick one"));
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
            Rectangle item = Ui.Run(() => dlg.m_list.GetItem(2).Bounds);
            Ui.Click(dlg.m_list, new Point(item.X + 10, item.Y + item.Height / 2));
            Ui.WaitFor(() => !dlg.Visible);
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(2, dlg.ChoiceIndex);
            Assert.Equal(30, dlg.ChoiceID);
            Assert.Equal("Charlie", dlg.Choice.ToSmartString().ToString());
            Ui.AssertNoErrors();
        }

        [Theory]
        [InlineData(true, new[] { "3" }, DialogResult.OK, 2)]
        [InlineData(true, new[] { "2", "Escape" }, DialogResult.Cancel, -1)]
        [InlineData(false, new[] { "3", "Return" }, DialogResult.OK, 0)]
        [InlineData(false, new[] { "Escape" }, DialogResult.Cancel, -1)]
        public void ChoiceDialog_Keys_NumbersOnlyWithTheFlagDisabledItemsRefused(bool numKeys, string[] keys, DialogResult expected, int index)
        {
            VGAMainForm main = Main();
            VGASimpleChoiceDialog dlg = NewChoices(numKeys);
            DialogResult result = DialogResult.None;
            Ui.Begin(() => result = dlg.ShowDialog(main));
            Ui.WaitFor(() => dlg.Visible);
            Ui.Keys(keys);
            Ui.WaitFor(() => !dlg.Visible);
            Assert.Equal(expected, result);
            if (expected == DialogResult.OK)
            {
                Assert.Equal(index, dlg.ChoiceIndex);
            }
            Ui.AssertNoErrors();
        }
    }
}
