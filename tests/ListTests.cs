using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;
using Xunit;
using Xunit.Abstractions;

namespace Brimeto.SCS900.UI.VGA.Tests
{
    public class ListTests
    {
        private readonly ITestOutputHelper m_out;

        public ListTests(ITestOutputHelper output)
        {
            m_out = output;
            VGAMainForm unused = Ui.MainForm;
            lock (Ui.Errors) Ui.Errors.Clear();
        }

        private static NLSmartString S(string text)
        {
            return NLSmartString.FromFixedText(text);
        }

        /// <summary>Shows a flow-layout dialog from the factory holding the controls, modally, as the host does.</summary>
        private static VGAFlowLayoutDialog ShowDialog(params IGCUIControl[] controls)
        {
            VGAFlowLayoutDialog dialog = null;
            Ui.Run(() =>
            {
                dialog = (VGAFlowLayoutDialog)Ui.Factory.CreateFlowLayoutDialog();
                foreach (IGCUIControl control in controls)
                    dialog.AddControl(control);
            });
            Ui.Begin(() => dialog.ShowDialog(Ui.MainForm));
            Ui.WaitFor(() => dialog.Visible);
            Ui.Pump(200);
            return dialog;
        }

        private static void Close(VGAFlowLayoutDialog dialog)
        {
            Ui.Run(() => dialog.Close());
            Ui.WaitFor(() => !dialog.Visible);
        }

        /// <summary>The first child control of the given type (the part a user taps).</summary>
        private static T Part<T>(Control parent) where T : Control
        {
            return Ui.Run(() =>
            {
                foreach (Control c in parent.Controls)
                    if (c is T) return (T)c;
                return null;
            });
        }

        /// <summary>Raw xdotool input (e.g. holding a modifier around a click).</summary>
        private static void XDo(string arguments)
        {
            using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(
                new System.Diagnostics.ProcessStartInfo("xdotool", arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
            }
            Ui.Pump(100);
        }

        private static Point Centre(Rectangle r)
        {
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        [Fact]
        public void ListBox_SelectsRowZeroOnShowAndTheTappedRowWithItsTag()
        {
            VGAListboxControl box = (VGAListboxControl)Ui.Run(() => Ui.Factory.CreateListBoxControl());
            Ui.Run(() =>
            {
                box.ViewableRowCount = 4;
                box.ShowColumnHeaders = true;
                box.ColumnHeaders = new List<INLFormattableSmartString> { S("Name"), S("Code") };
                box.AddRow(new INLFormattableSmartString[] { S("Alpha"), S("A") }, "a");
                box.AddRow(new INLFormattableSmartString[] { S("Beta"), S("B") }, "b");
                box.AddRow(new INLFormattableSmartString[] { S("Gamma"), S("G") }, "c");
            });
            VGAFlowLayoutDialog dialog = ShowDialog(box);
            SmartListView lv0 = Part<SmartListView>(box);
            m_out.WriteLine(Ui.Run(() => box.Bounds + " max=" + box.MaximumSize + " sel=" + box.SelectedIndex + " lvsel=" + lv0.SelectedIndices.Count + " item0sel=" + lv0.Items[0].Selected+ " h=" + lv0.IsHandleCreated));
            Ui.Run(() => box.RefreshDisplay());
            m_out.WriteLine(Ui.Run(() => box.Bounds + " max=" + box.MaximumSize + " sel=" + box.SelectedIndex + " lvsel=" + lv0.SelectedIndices.Count + " item0sel=" + lv0.Items[0].Selected));
            Assert.Equal(0, Ui.Run(() => box.SelectedIndex));

            SmartListView list = Part<SmartListView>(box);
            Ui.Click(list, Ui.Run(() => Centre(list.Items[2].Bounds)));
            Ui.WaitFor(() => box.SelectedIndex == 2);
            Assert.Equal("c", Ui.Run(() => box.SelectedItemTag));
            Assert.Equal("Gamma", Ui.Run(() => box.SelectedItem.ToString()));

            Close(dialog);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void ListView_FxlCodeListShowsIconsColoursTagsAndActivatesOnOneClick()
        {
            VGAListViewControl list = (VGAListViewControl)Ui.Run(() => Ui.Factory.CreateFxlCodeListControl());
            List<object> activated = new List<object>();
            Ui.Run(() =>
            {
                list.AddItem(S("C1"), S("Code one"));
                list.AddItem(S("C2"), S("Code two"));
                list.AddItem(S("C3"), S("Code three"));
                list.SetItemImage(1, 3);
                list.SetItemForeColor(1, Color.Red);
                list.SetItemTag(2, "third");
                list.SetActivationHandler(ItemActivation.OneClick, (s, e) => activated.Add(list.GetItemTag(list.SelectedIndices[0])));
            });
            VGAFlowLayoutDialog dialog = ShowDialog(list);
            Assert.Equal(new[] { 0 }, Ui.Run(() => list.SelectedIndices.ToArray()));

            SmartListView view = Part<SmartListView>(list);
            Assert.Equal(2, Ui.Run(() => view.Columns.Count));
            Ui.Click(view, Ui.Run(() => Centre(view.Items[2].Bounds)));
            Ui.WaitFor(() => activated.Count > 0);
            Assert.Equal(new[] { 2 }, Ui.Run(() => list.SelectedIndices.ToArray()));
            Assert.Equal("third", activated[0]);
            Assert.Equal(3, Ui.Run(() => list.GetItem(1).ImageIndex));
            Assert.Equal(Color.Red, Ui.Run(() => list.GetItem(1).ForeColor));

            Close(dialog);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void ListView_SingleSelectKeepsOnlyTheLastSelected()
        {
            VGAListViewControl list = (VGAListViewControl)Ui.Run(() => Ui.Factory.CreatePointEditListControl(Brimeto.Notelib.Units.CoordinateOrders.NorthingEasting));
            Ui.Run(() =>
            {
                list.AddItem(S("P1"), S("PC"), S("1"), S("2"), S("3"));
                list.AddItem(S("P2"), S("PC"), S("4"), S("5"), S("6"));
            });
            VGAFlowLayoutDialog dialog = ShowDialog(list);
            SmartListView view = Part<SmartListView>(list);
            Assert.Equal(5, Ui.Run(() => view.Columns.Count));
            Assert.Equal(Brimeto.SCS900.Resources.SCS900Strings.Column_Northing.ToString(), Ui.Run(() => view.Columns[2].Text));
            // A Ctrl-click adds to the selection in the list; a single-select control keeps the highest.
            Ui.Run(() => view.Focus());
            XDo("keydown ctrl");
            Ui.Click(view, Ui.Run(() => Centre(view.Items[1].Bounds)));
            XDo("keyup ctrl");
            Ui.WaitFor(() => list.SelectedIndices.Count == 1 && list.SelectedIndices[0] == 1);

            Close(dialog);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void Smoke_Combo()
        {
            VGAWorkflowComboBoxControl combo = (VGAWorkflowComboBoxControl)Ui.Run(() => Ui.Factory.CreateComboBoxControl());
            Ui.Run(() =>
            {
                combo.LabelText = S("Pick");
                combo.DataSource = new List<INLFormattableSmartString> { S("Apple"), S("Banana"), S("Cherry") };
            });
            VGAFlowLayoutDialog dialog = ShowDialog(combo);
            m_out.WriteLine(Ui.Run(() => combo.Bounds + " sel=" + combo.SelectedIndex));
            Close(dialog);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void Smoke_Radio()
        {
            VGARadioButtonGroupControl radio = (VGARadioButtonGroupControl)Ui.Run(() => Ui.Factory.CreateRadioButtonGroupControl());
            Ui.Run(() => { radio.AddRadioButton(S("One")); radio.AddRadioButton(S("Two")); });
            VGAFlowLayoutDialog dialog = ShowDialog(radio);
            Close(dialog);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void Smoke_CheckGroup()
        {
            VGACheckBoxGroupControl group = (VGACheckBoxGroupControl)Ui.Run(() => Ui.Factory.CreateCheckBoxGroupControl());
            Ui.Run(() => { group.AddCheckBox(S("One")); group.AddCheckBox(S("Two")); });
            VGAFlowLayoutDialog dialog = ShowDialog(group);
            Close(dialog);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void Smoke_Buttons()
        {
            VGAButtonGroupControl group = (VGAButtonGroupControl)Ui.Run(() => Ui.Factory.CreateButtonGroupControl());
            VGAScrollButton scroll = (VGAScrollButton)Ui.Run(() => Ui.Factory.CreateScrollButton());
            Ui.Run(() => { group.AddButton(S("One"), DialogResult.OK); group.AddButton(S("Two"), (s, e) => { }); });
            VGAFlowLayoutDialog dialog = ShowDialog(group, scroll);
            Close(dialog);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void Smoke_Report()
        {
            VGAUIReportControl report = (VGAUIReportControl)Ui.Run(() => Ui.Factory.CreateReportControl());
            VGAFlowLayoutDialog dialog = ShowDialog(report);
            Close(dialog);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void Smoke_Fxl()
        {
            IGCUIControl fav = Ui.Run(() => (IGCUIControl)Ui.Factory.CreateFxlFavoriteEditControl());
            IGCUIControl codes = Ui.Run(() => (IGCUIControl)Ui.Factory.CreateFxlCodeListEditControl());
            VGAFlowLayoutDialog dialog = ShowDialog(fav, codes);
            Close(dialog);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void Smoke_Grids()
        {
            IGCUIControl g1 = Ui.Run(() => (IGCUIControl)Ui.Factory.CreateDataGrid());
            IGCUIControl g2 = Ui.Run(() => (IGCUIControl)Ui.Factory.CreateSortableDataGrid());
            IGCUIControl g3 = Ui.Run(() => (IGCUIControl)Ui.Factory.CreateDynamicDataGrid());
            VGAFlowLayoutDialog dialog = ShowDialog(g1, g2, g3);
            Close(dialog);
            Ui.AssertNoErrors();
        }
    }
}
