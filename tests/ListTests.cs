/*
 * Drives the VGA list, combo, radio, check-box, button, report and grid controls through real
 * taps, keys and pixel reads on a shown modal form, and checks their selection, events and layout.
 * Each test builds a control from Ui.Factory and fills it inside Ui.Run. It then shows the control
 * with ShowForm, finds the inner WinForms part with Part or All, acts on it with Ui.Click or
 * Ui.Keys, and polls with Wait until the expected state or event appears. Each test ends by
 * closing its form and calling Ui.AssertNoErrors, which counts on the constructor having cleared
 * Ui.Errors just before that test. HeaderPoint and Column turn a grid's column styles and binding
 * source into a header tap point and a comma-joined column text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Testing.API;
using Xunit;
using Xunit.Abstractions;

namespace Brimeto.SCS900.UI.VGA.Tests
{
    public class ListTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so this runs before each one, and that test's
        /// closing Ui.AssertNoErrors sees only errors recorded after this clear.
        /// </summary>
        public ListTests()
        {
            // the shared start, once; what it threw belongs to other areas
            VGAMainForm unused = Ui.MainForm;
            lock (Ui.Errors) Ui.Errors.Clear();
        }

        /// <summary>
        /// Wraps literal text as a fixed-text smart string, the type these controls take for
        /// labels, rows, items and headers.
        /// </summary>
        private static NLSmartString S(string text)
        {
            return NLSmartString.FromFixedText(text);
        }

        /// <summary>Shows a plain form holding the controls one under another, each laid out once as the
        /// flow-layout dialog lays it out (added, MaximumSize of the free space, then RefreshDisplay).</summary>
        private static Form ShowForm(params IGCUIControl[] controls)
        {
            // The form is built inside Ui.Run. The controls are added only in its Load handler, so
            // they are laid out when ShowDialog first loads the form against its 620 by 440 client
            // area.
            Form form = Ui.Run(() =>
            {
                Form f = new Form();
                f.StartPosition = FormStartPosition.Manual;
                f.Location = new Point(0, 0);
                f.ClientSize = new Size(620, 440);
                f.Load += delegate
                {
                    int top = 0;
                    foreach (IGCUIControl control in controls)
                    {
                        VGAUIBaseControl c = (VGAUIBaseControl)control;
                        // Each control may use the full 600 px width but only the height left
                        // below the controls already placed. For example, if the first control
                        // ends 150 px tall, the second gets a MaximumSize of 600 by 290.
                        c.MaximumSize = new Size(600, 440 - top);
                        c.AddToParentControl(null, f.Controls);
                        c.Location = new Point(0, top);
                        c.RefreshDisplay();
                        // The next control starts right under this one, at the height this one has
                        // after RefreshDisplay.
                        top += c.Height;
                    }
                };
                return f;
            });
            // Modal, as the host shows its dialogs: the form then has the keyboard.
            Ui.Begin(() => form.ShowDialog(Ui.MainForm));
            // ShowDialog does not return until the form closes, so it is started with Ui.Begin and
            // the test instead polls until the form is visible.
            Wait(() => form.Visible);
            // A further pump of 200 lets the shown form handle its first messages before a test
            // reads state, samples pixels or taps.
            Ui.Pump(200);
            return form;
        }

        private static void Close(Form form)
        {
            // Closing the form ends the ShowDialog begun in ShowForm. Waiting until it is hidden
            // keeps the test's next form or assertion from starting while it is still up.
            Ui.Run(() => form.Close());
            Wait(() => !form.Visible);
        }

        /// <summary>The first child control of the given type (the part a user taps).</summary>
        private static T Part<T>(Control parent) where T : Control
        {
            // Only the parent's direct children are searched, in collection order, and null is
            // returned when none has type T. All, below, walks the whole tree instead.
            return Ui.Run(() =>
            {
                foreach (Control c in parent.Controls)
                    if (c is T) return (T)c;
                return null;
            });
        }

        /// <summary>Ui.WaitFor, telling on a timeout what the UI thread threw meanwhile.</summary>
        private static void Wait(Func<bool> condition)
        {
            // On a timeout, AssertNoErrors runs first, so an error the UI side recorded fails the
            // test with that error. If there is none, the bare throw rethrows the original timeout
            // with its stack kept.
            try
            {
                Ui.WaitFor(condition);
            }
            catch (Exception)
            {
                Ui.AssertNoErrors();
                throw;
            }
        }

        private static Point Centre(Rectangle r)
        {
            // Integer halving rounds down: a rectangle at (10, 20) of size 31 by 15 gives (25,
            // 27).
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        [Fact]
        public void ListBox_SelectsRowZeroOnShowAndTheTappedRowWithItsTag()
        {
            VGAListboxControl box = (VGAListboxControl)Ui.Run(() => Ui.Factory.CreateListBoxControl());
            INLFormattableSmartString gamma = S("Gamma");
            // Three rows, each with a tag. Gamma is kept in a variable so it can later be selected
            // as the very item that was added.
            Ui.Run(() =>
            {
                box.ViewableRowCount = 4;
                box.ShowColumnHeaders = true;
                box.ColumnHeaders = new List<INLFormattableSmartString> { S("Name"), S("Code") };
                box.AddRow(new INLFormattableSmartString[] { S("Alpha"), S("A") }, "a");
                box.AddRow(new INLFormattableSmartString[] { S("Beta"), S("B") }, "b");
                box.AddRow(new INLFormattableSmartString[] { gamma, S("G") }, "c");
            });
            Form dialog = ShowForm(box);
            // No row was selected in code, yet the shown box reports row 0.
            Assert.Equal(0, Ui.Run(() => box.SelectedIndex));

            // The box's inner SmartListView is the part that takes the tap, and its item bounds
            // give the tap point.
            SmartListView list = Part<SmartListView>(box);
            Ui.Click(list, Ui.Run(() => Centre(list.Items[1].Bounds)));
            Wait(() => box.SelectedIndex == 1);
            // The tag given to AddRow comes back for the tapped row, and SelectedItem reads as the
            // row's first cell.
            Assert.Equal("b", Ui.Run(() => box.SelectedItemTag));
            Assert.Equal("Beta", Ui.Run(() => box.SelectedItem.ToString()));
            // chosen by item, the new row is the only one selected (highlighted on screen)
            Ui.Run(() => box.SelectedItem = gamma);
            Ui.Pump(200);
            // The inner list's SelectedIndices must be exactly [2], so row 1 from the earlier tap
            // must not stay selected alongside it.
            Assert.Equal(new[] { 2 }, Ui.Run(() => list.SelectedIndices.Cast<int>().ToArray()));
            // Colours are compared by ARGB because Color equality also compares whether a colour
            // is a named system colour, so a sampled pixel would not equal SystemColors.Highlight
            // itself.
            Func<Color, bool> highlight = p => p.ToArgb() == SystemColors.Highlight.ToArgb();
            // Row 1's bounds must hold no highlight-coloured pixel, and row 2's at least one.
            Assert.Equal(0, Ui.Count(list, Ui.Run(() => list.Items[1].Bounds), highlight));
            Assert.True(Ui.Count(list, Ui.Run(() => list.Items[2].Bounds), highlight) > 0);
            // a new item list through the data source shows its rows, and selection by item reaches them
            INLFormattableSmartString delta = S("Delta");
            // The data source replaces the three tagged rows with two untagged ones.
            Ui.Run(() => box.DataSource = new List<INLFormattableSmartString> { delta, S("Epsilon") });
            Ui.Run(() => box.SelectedItem = delta);
            Assert.Equal(new[] { "Delta", "Epsilon" }, Ui.Run(() => list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
            // Delta is first in the new list, so selecting it gives index 0.
            Assert.Equal(0, Ui.Run(() => box.SelectedIndex));

            Close(dialog);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void ListView_FxlCodeListShowsIconsColoursTagsAndActivatesOnOneClick()
        {
            VGAListViewControl list = (VGAListViewControl)Ui.Run(() => Ui.Factory.CreateFxlCodeListControl());
            List<object> activated = new List<object>();
            // Each item gives a code and its description. The Set calls address items by index:
            // item 1 gets image index 3 and red text, and item 2 gets the tag the activation
            // handler reads back.
            Ui.Run(() =>
            {
                list.AddItem(S("C1"), S("Code one"));
                list.AddItem(S("C2"), S("Code two"));
                list.AddItem(S("C3"), S("Code three"));
                list.SetItemImage(1, 3);
                list.SetItemForeColor(1, Color.Red);
                list.SetItemTag(2, "third");
                // With one-click activation, the handler records the tag of the first selected
                // index, so the recorded value also shows which row the tap selected.
                list.SetActivationHandler(ItemActivation.OneClick, (s, e) => activated.Add(list.GetItemTag(list.SelectedIndices[0])));
            });
            Form dialog = ShowForm(list);
            // As with the list box, row 0 is selected once shown, with no choice made.
            Assert.Equal(new[] { 0 }, Ui.Run(() => list.SelectedIndices.ToArray()));

            SmartListView view = Part<SmartListView>(list);
            Assert.Equal(2, Ui.Run(() => view.Columns.Count));
            // the columns fit their text: "Code two" reaches past where two columns of the default 60 px end
            Rectangle row = Ui.Run(() => view.Items[1].Bounds);
            // Samples x 120 to 320 of row 1, inset 2 px above and below, for at least one pixel
            // darker than brightness 0.9.
            Assert.True(Ui.Count(view, new Rectangle(120, row.Y + 2, 200, row.Height - 4), p => p.GetBrightness() < 0.9f) > 0, "second column cut");
            Ui.Click(view, Ui.Run(() => Centre(view.Items[2].Bounds)));
            // One tap must both select row 2 and activate it, with no second click.
            Wait(() => activated.Count > 0);
            Assert.Equal(new[] { 2 }, Ui.Run(() => list.SelectedIndices.ToArray()));
            Assert.Equal("third", activated[0]);
            // The image and colour set before showing are still on item 1 afterwards.
            Assert.Equal(3, Ui.Run(() => list.GetItem(1).ImageIndex));
            Assert.Equal(Color.Red, Ui.Run(() => list.GetItem(1).ForeColor));

            Close(dialog);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void ListView_SingleSelectKeepsOnlyTheLastSelected()
        {
            // The point-edit list is built for northing-then-easting order, and each item gives
            // five texts for its five columns.
            VGAListViewControl list = (VGAListViewControl)Ui.Run(() => Ui.Factory.CreatePointEditListControl(Brimeto.Notelib.Units.CoordinateOrders.NorthingEasting));
            Ui.Run(() =>
            {
                list.AddItem(S("P1"), S("PC"), S("1"), S("2"), S("3"));
                list.AddItem(S("P2"), S("PC"), S("4"), S("5"), S("6"));
            });
            Form dialog = ShowForm(list);
            SmartListView view = Part<SmartListView>(list);
            Assert.Equal(5, Ui.Run(() => view.Columns.Count));
            // Column 2 carries the localized Northing header, compared by its text.
            Assert.Equal(Brimeto.SCS900.Resources.SCS900Strings.Column_Northing.ToString(), Ui.Run(() => view.Columns[2].Text));
            // A Ctrl-click adds to the selection in the list; a single-select control keeps the highest.
            Ui.Run(() => view.Focus());
            // Ctrl is held through Ui.XDo around the tap and released after, so the tap on row 1
            // comes while row 0 is still selected.
            Ui.XDo("keydown ctrl");
            Ui.Click(view, Ui.Run(() => Centre(view.Items[1].Bounds)));
            Ui.XDo("keyup ctrl");
            // The wait passes only when row 1 alone is left selected.
            Wait(() => list.SelectedIndices.Count == 1 && list.SelectedIndices[0] == 1);

            Close(dialog);
            Ui.AssertNoErrors();
        }

        /// <summary>All visible controls of the given type under the root, in depth-first order.</summary>
        private static List<T> All<T>(Control root) where T : Control
        {
            return Ui.Run(() =>
            {
                List<T> found = new List<T>();
                // An explicit stack walks the tree depth-first. Children are pushed last to first,
                // so they are popped, and found, in their collection order.
                Stack<Control> todo = new Stack<Control>();
                todo.Push(root);
                while (todo.Count > 0)
                {
                    Control c = todo.Pop();
                    // The root counts when it matches. A hidden control is left out but its
                    // children are still walked; Control.Visible is false under a hidden parent,
                    // so those children drop out too.
                    if (c is T && c.Visible) found.Add((T)c);
                    for (int i = c.Controls.Count - 1; i >= 0; i--) todo.Push(c.Controls[i]);
                }
                return found;
            });
        }

        [Fact]
        public void Combo_ArrowOpensTheListAndATapChoosesRaisingSelectedItemChanged()
        {
            VGAWorkflowComboBoxControl combo = (VGAWorkflowComboBoxControl)Ui.Run(() => Ui.Factory.CreateComboBoxControl());
            List<int> changes = new List<int>();
            // Counts calls of the factory attached to item 2, to show when its controls get made.
            int made = 0;
            Ui.Run(() =>
            {
                combo.LabelText = S("Pick");
                combo.DataSource = new List<INLFormattableSmartString> { S("Apple"), S("Banana"), S("Cherry") };
                combo.OnSelectedItemChanged += (s, e) => changes.Add(combo.SelectedIndex);
                // The factory for item 2 returns one static text control and is expected to run
                // only once Cherry is chosen.
                combo.AttachControls(2, () => { made++; return new IGCUIControl[] { Ui.Factory.CreateStaticTextControl() }; });
            });
            Form form = ShowForm(combo);
            // The combo starts on index 0 without a choice being made.
            Assert.Equal(0, Ui.Run(() => combo.SelectedIndex));

            // The first visible SmartPictureBox in the combo is the drop-down arrow, tapped at (5,
            // 5).
            Control arrow = All<SmartPictureBox>(combo)[0];
            Ui.Click(arrow, new Point(5, 5));
            // The open list is looked for under the whole form, not under the combo, and exactly
            // one must appear.
            Wait(() => All<OwnerDrawnList>(form).Count == 1);
            OwnerDrawnList list = All<OwnerDrawnList>(form)[0];
            int rowHeight = Ui.Run(() => list.ItemHeight);
            // Taps the middle of the third row: with an item height of 30, the point is (20, 75),
            // inside row 2's span of 60 to 89.
            Ui.Click(list, new Point(20, rowHeight * 2 + rowHeight / 2));
            Wait(() => changes.Count == 1);
            Assert.Equal(2, changes[0]);
            Assert.Equal(1, made); // the controls attached to that item are made when it is chosen
            Assert.Equal("Cherry", Ui.Run(() => combo.SelectedItem.ToString()));
            // Choosing an item also closes the list.
            Wait(() => All<OwnerDrawnList>(form).Count == 0);
            // The chosen item stands whole in the combo's text box.
            ClickableTextBox box = All<ClickableTextBox>(combo).Single();
            Assert.Equal("Cherry", Ui.Run(() => box.Text));
            Assert.True(Ui.Run(() => TextRenderer.MeasureText(box.Text, box.Font).Width <= box.ClientSize.Width));
            // automation: an option that is not in the list is reported so
            Assert.True(Ui.Run(() => combo.AutomationOptionNotInList(null, "Mango")));

            Close(form);
            Ui.AssertNoErrors();
        }

        /// <summary>A combo on a shown form with the given items, its changes counted.</summary>
        private static VGAWorkflowComboBoxControl ShowCombo(List<int> changes, out Form form, params string[] items)
        {
            VGAWorkflowComboBoxControl combo = (VGAWorkflowComboBoxControl)Ui.Run(() => Ui.Factory.CreateComboBoxControl());
            Ui.Run(() =>
            {
                combo.LabelText = S("Pick");
                // Each string is wrapped as a smart string. With no items, the data source is an
                // empty list.
                combo.DataSource = items.Select(i => (INLFormattableSmartString)S(i)).ToList();
                // The handler adds to the caller's list, so one list can serve several combos in a
                // test. Nothing detaches it, so an earlier combo's handler stays attached after
                // its form closes.
                combo.OnSelectedItemChanged += (s, e) => changes.Add(combo.SelectedIndex);
            });
            form = ShowForm(combo);
            return combo;
        }

        [Fact]
        public void Combo_OpenListKeysWrapSkipDisabledEnterChoosesEscRestores()
        {
            List<int> changes = new List<int>();
            Form form;
            VGAWorkflowComboBoxControl combo = ShowCombo(changes, out form, "Apple", "Banana", "Cherry", "Date");
            // Item 2, Cherry, is disabled, so the keys below must pass over it.
            Ui.Run(() => combo.EnableItem(combo.Items.ElementAt(2), false));
            Control arrow = All<SmartPictureBox>(combo)[0];
            Ui.Click(arrow, new Point(5, 5));
            Wait(() => All<OwnerDrawnList>(form).Count == 1);
            Ui.Pump(200);
            // Opening the list on its own raises no change.
            Assert.Empty(changes);
            Ui.Keys("Up"); // wraps to the last
            Assert.Equal(3, Ui.Run(() => combo.SelectedIndex));
            Ui.Keys("Down"); // wraps to the first
            Assert.Equal(0, Ui.Run(() => combo.SelectedIndex));
            Ui.Keys("Down", "Down"); // one step each, over the disabled one
            // From 0, the first Down gives 1 and the second skips the disabled 2 to land on 3.
            Assert.Equal(3, Ui.Run(() => combo.SelectedIndex));
            Ui.Keys("c"); // the initial of the disabled item only: no jump
            Assert.Equal(3, Ui.Run(() => combo.SelectedIndex));
            // The keys above moved SelectedIndex without raising OnSelectedItemChanged: only
            // Return adds the first entry, 3.
            Ui.Keys("Return");
            Wait(() => changes.Count == 1);
            Assert.Equal(3, changes[0]);
            Wait(() => All<OwnerDrawnList>(form).Count == 0);

            Ui.Click(arrow, new Point(5, 5));
            Wait(() => All<OwnerDrawnList>(form).Count == 1);
            // Up moves away from 3. Escape then closes the list and puts back the committed 3
            // without a change event, so changes still holds one entry.
            Ui.Keys("Up", "Escape");
            Wait(() => All<OwnerDrawnList>(form).Count == 0);
            Assert.Equal(3, Ui.Run(() => combo.SelectedIndex));
            Assert.Single(changes);
            Close(form);

            // An empty combo's open list takes every key without choosing anything.
            combo = ShowCombo(changes, out form);
            Ui.Click(All<SmartPictureBox>(combo)[0], new Point(5, 5));
            Wait(() => All<OwnerDrawnList>(form).Count == 1);
            // Next is the Page Down key. Since there are no items, SelectedIndex stays at -1
            // through all five keys.
            Ui.Keys("End", "Up", "Next", "Down", "Home");
            Assert.Equal(-1, Ui.Run(() => combo.SelectedIndex));

            Close(form);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void Combo_ClosedUpDownStepWithoutWrapAndOpenTheListWhereALetterJumps()
        {
            List<int> changes = new List<int>();
            Form form;
            VGAWorkflowComboBoxControl combo = ShowCombo(changes, out form, "Apple", "Banana", "Cherry");
            // The keys now go to the combo itself, with its list closed.
            Ui.Run(() => combo.Focus());
            Ui.Keys("Up"); // no wrap when closed; the list opens
            Wait(() => All<OwnerDrawnList>(form).Count == 1);
            // Up on the first item of a closed combo stays at 0 instead of wrapping to the last
            // item.
            Assert.Equal(0, Ui.Run(() => combo.SelectedIndex));
            Ui.Keys("Escape");
            Wait(() => All<OwnerDrawnList>(form).Count == 0);
            Ui.Keys("Down");
            Wait(() => All<OwnerDrawnList>(form).Count == 1);
            // Down on a closed combo steps from 0 to 1 and opens the list.
            Assert.Equal(1, Ui.Run(() => combo.SelectedIndex));
            Ui.Keys("c"); // in the open list a letter jumps to the next item with that initial
            Assert.Equal(2, Ui.Run(() => combo.SelectedIndex));
            // Moving in the open list, by Down or by a letter, raised no change event.
            Assert.Empty(changes);
            Ui.Keys("Escape");
            Wait(() => All<OwnerDrawnList>(form).Count == 0);
            Ui.Keys("a"); // and with the list closed a letter opens it there
            Wait(() => All<OwnerDrawnList>(form).Count == 1);
            // 'a' lands on Apple, index 0, as the list opens.
            Assert.Equal(0, Ui.Run(() => combo.SelectedIndex));

            Close(form);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void RadioGroup_ClickSelectsAndRaisesItemClick()
        {
            VGARadioButtonGroupControl radio = (VGARadioButtonGroupControl)Ui.Run(() => Ui.Factory.CreateRadioButtonGroupControl());
            List<int> clicks = new List<int>();
            Ui.Run(() =>
            {
                radio.AddRadioButton(S("One"));
                radio.AddRadioButton(S("Two"));
                radio.ItemClick += i => clicks.Add(i);
            });
            Form form = ShowForm(radio);
            // The first button is selected on show.
            Assert.Equal(0, Ui.Run(() => radio.SelectedIndex));

            List<RadioButton> buttons = All<RadioButton>(radio);
            Assert.Equal(2, buttons.Count);
            // Taps 8 px in from the left edge, halfway down the second button.
            Ui.Click(buttons[1], new Point(8, Ui.Run(() => buttons[1].Height / 2)));
            Wait(() => clicks.Count == 1);
            // ItemClick passes the index of the tapped button.
            Assert.Equal(1, clicks[0]);
            Assert.Equal(1, Ui.Run(() => radio.SelectedIndex));
            Assert.Equal("Two", Ui.Run(() => radio.SelectedItem.ToString()));

            Close(form);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void RadioGroup_AttachedControlsEnabledOnlyWhileTheirButtonIsChecked()
        {
            VGARadioButtonGroupControl radio = (VGARadioButtonGroupControl)Ui.Run(() => Ui.Factory.CreateRadioButtonGroupControl());
            // Two button groups serve as attached controls: first belongs to button 0 and attached
            // to button 1.
            IGCUIControl attached = Ui.Run(() => (IGCUIControl)Ui.Factory.CreateButtonGroupControl());
            IGCUIControl first = Ui.Run(() => (IGCUIControl)Ui.Factory.CreateButtonGroupControl());
            List<int> clicks = new List<int>();
            Ui.Run(() =>
            {
                radio.AddRadioButton(S("One"));
                radio.AddRadioButton(S("Two"));
                ((VGAButtonGroupControl)attached).AddButton(S("Go"), (s, e) => { });
                ((VGAButtonGroupControl)first).AddButton(S("Run"), (s, e) => { });
                radio.AttachControls(0, new[] { first });
                radio.AttachControls(1, new[] { attached });
                radio.ItemClick += i => clicks.Add(i);
            });
            Form form = ShowForm(radio);
            // nothing was chosen: the first button is shown chosen, with its controls enabled
            Assert.Equal(new[] { true, false }, Ui.Run(() => new[] { first.Enabled, attached.Enabled }));

            List<RadioButton> buttons = All<RadioButton>(radio);
            Ui.Click(buttons[1], new Point(8, Ui.Run(() => buttons[1].Height / 2)));
            Wait(() => clicks.Count == 1);
            // Checking button 1 enables its attached control.
            Assert.True(Ui.Run(() => attached.Enabled));
            Ui.Click(buttons[0], new Point(8, Ui.Run(() => buttons[0].Height / 2)));
            Wait(() => clicks.Count == 2);
            // Checking button 0 again disables button 1's control.
            Assert.False(Ui.Run(() => attached.Enabled));

            Close(form);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void CheckBoxGroup_ClickTogglesAndRaisesItemClick()
        {
            VGACheckBoxGroupControl group = (VGACheckBoxGroupControl)Ui.Run(() => Ui.Factory.CreateCheckBoxGroupControl());
            List<int> clicks = new List<int>();
            Ui.Run(() =>
            {
                group.AddCheckBox(S("One"));
                group.AddCheckBox(S("Two"));
                group.ItemClick += i => clicks.Add(i);
            });
            Form form = ShowForm(group);
            // The group's check boxes, found anywhere below it, in order.
            List<VGACheckbox> boxes = All<VGACheckbox>(group);
            Assert.Equal(2, boxes.Count);
            Assert.False(Ui.Run(() => group.IsChecked(1)));

            // Taps 10 px from the left edge, halfway down the second box.
            Ui.Click(boxes[1], new Point(10, Ui.Run(() => boxes[1].Height / 2)));
            Wait(() => clicks.Count == 1);
            Assert.Equal(1, clicks[0]);
            Assert.True(Ui.Run(() => group.IsChecked(1)));
            // Only the tapped box changes, and box 0 stays unchecked.
            Assert.False(Ui.Run(() => group.IsChecked(0)));
            // A second tap on the same box unchecks it and raises ItemClick again.
            Ui.Click(boxes[1], new Point(10, Ui.Run(() => boxes[1].Height / 2)));
            Wait(() => clicks.Count == 2);
            Assert.False(Ui.Run(() => group.IsChecked(1)));

            Close(form);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void ButtonGroup_ClickRunsTheHandlerAndScrollButtonRaisesClick()
        {
            VGAButtonGroupControl group = (VGAButtonGroupControl)Ui.Run(() => Ui.Factory.CreateButtonGroupControl());
            IGCScrollButton scroll = Ui.Run(() => Ui.Factory.CreateScrollButton());
            List<string> clicks = new List<string>();
            Ui.Run(() =>
            {
                group.AddButton(S("One"), (s, e) => clicks.Add("one"));
                group.AddButton(S("Two"), (s, e) => clicks.Add("two"));
                scroll.Click += (s, e) => clicks.Add("scroll");
            });
            // The scroll button is shown under the group as a second control on the same form.
            Form form = ShowForm(group, scroll);
            List<SmartButton> buttons = All<SmartButton>(group);
            Assert.Equal(2, buttons.Count);
            // The first button must be laid out at least 120 px wide.
            Assert.True(Ui.Run(() => buttons[0].Width >= 120));

            Control sc = (Control)scroll;
            // The scroll button is tapped through its Control cast.
            Ui.Click(sc, new Point(10, 10));
            Wait(() => clicks.Count == 1);
            Assert.Equal("scroll", clicks[0]);
            Ui.Click(buttons[1], new Point(10, 10));
            Wait(() => clicks.Count == 2);
            Assert.Equal("two", clicks[1]);
            // the test automation reads the state of the button it names, not the group's
            Ui.Run(() => group.EnableButton(1, false));
            // For a button's text, takes the first matching test reference in the group and asks
            // that reference's own control for the Enabled property, returned through the out
            // value.
            Func<string, object> enabled = id => Ui.Run(() =>
            {
                object value;
                ITestElementReference reference = ((ITestableElement)group).FindMatchingControls(id).First();
                reference.Control.AutomationGetControlProperty(reference, UIControlProperty.Enabled, 0, out value);
                return value;
            });
            // After index 1 is disabled, One reads enabled and Two disabled.
            Assert.Equal(new object[] { true, false }, new[] { enabled("One"), enabled("Two") });

            Close(form);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void Report_NestedGroupsFindTheirTextAndKeepOneTappableButtonPerLinkOverRepaints()
        {
            VGAUIReportControl report = (VGAUIReportControl)Ui.Run(() => Ui.Factory.CreateReportControl());
            List<string> links = new List<string>();
            Ui.Run(() =>
            {
                // Builds Job holding a Point group with a highlighted North value, followed by a
                // link item whose handler records "open".
                ReportGroupItem group = new ReportGroupItem(S("Job"));
                ReportGroupItem sub = new ReportGroupItem(S("Point"));
                sub.AddReportItem(new ReportItem(S("North"), S("1000.000")) { Highlight = true });
                group.AddReportItem(sub);
                group.AddReportItem(new ReportLinkItem(S("Photo"), S("Open"), (s, e) => links.Add("open")));
                report.AddReportItem(group);
            });
            Form form = ShowForm(report);
            // The value is found inside the nested group, and lowercase "north" is found with the
            // flag false against "North", while a text not in the report is not found.
            Assert.True(Ui.Run(() => report.DoesTextExist("1000.000", true)));
            Assert.True(Ui.Run(() => report.DoesTextExist("north", false)));
            Assert.False(Ui.Run(() => report.DoesTextExist("South", false)));

            // Waits for the link button to exist before forcing repaints.
            Wait(() => All<SmartButton>(report).Count > 0);
            // Update paints an invalidated control at once, so this repaints the report twice.
            // Afterwards there must still be exactly one link button.
            Ui.Run(() => { report.Invalidate(); report.Update(); report.Invalidate(); report.Update(); });
            Ui.Pump(200);
            List<SmartButton> buttons = All<SmartButton>(report);
            Assert.Single(buttons);
            Ui.Click(buttons[0], new Point(10, 10));
            Wait(() => links.Count == 1);
            // items taken away and others shown: no link button is left of the old ones
            Ui.Run(() =>
            {
                report.RemoveAllItems();
                ReportGroupItem other = new ReportGroupItem(S("Other job"));
                other.AddReportItem(new ReportItem(S("East"), S("500.000")));
                report.AddReportItem(other);
                // RefreshDisplay and Invalidate make the new items lay out and paint before the
                // buttons are counted.
                report.RefreshDisplay();
                report.Invalidate();
            });
            Ui.Pump(200);
            Assert.Empty(All<SmartButton>(report));

            Close(form);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void FxlCodeList_TapSelectsOneCodeRaisesClickAndASecondTapClears()
        {
            // A code-list edit control and a favourites control are shown stacked, but only the
            // code list is tested.
            VGAFxlCodeListEditControl codes = (VGAFxlCodeListEditControl)Ui.Run(() => (IGCUIControl)Ui.Factory.CreateFxlCodeListEditControl());
            IGCUIControl favourites = Ui.Run(() => (IGCUIControl)Ui.Factory.CreateFxlFavoriteEditControl());
            List<string> clicks = new List<string>();
            Ui.Run(() =>
            {
                codes.AddFxlCode("CL");
                codes.AddFxlCode("EP");
                codes.AddFxlCode("TREE");
                // ClickFxlButton passes the tapped button, recorded here by its text.
                codes.ClickFxlButton += b => clicks.Add(b.Text.ToString());
            });
            Form form = ShowForm(codes, favourites);
            // The buttons are refreshed once the form is shown, and given a pump, before they are
            // looked for.
            Ui.Run(() => codes.RefreshButtons());
            Ui.Pump(200);
            List<VGAFxlStickyButton> buttons = All<VGAFxlStickyButton>(codes);
            Assert.Equal(3, buttons.Count);
            // The search box is one row beside the list-of-codes button, not a second line under the code buttons' top.
            VGAWorkflowComboBoxControl search = All<VGAWorkflowComboBoxControl>(codes).Single();
            Assert.Equal(0, Ui.Run(() => All<ClickableTextBox>(search).Single().Top));

            Ui.Click(buttons[1], new Point(10, 10));
            Wait(() => clicks.Count == 1);
            Assert.Equal("EP", clicks[0]);
            // The first tap makes EP the selected code.
            Assert.Equal("EP", Ui.Run(() => codes.SelectedCode.ToString()));
            Ui.Click(buttons[1], new Point(10, 10));
            Wait(() => clicks.Count == 2);
            // A second tap on the same button clears the selected code, and it still raises the
            // click.
            Assert.True(Ui.Run(() => NLSmartString.IsNullOrEmpty(codes.SelectedCode)));

            Close(form);
            Ui.AssertNoErrors();
        }

        /// <summary>The point at the middle of a column's header in a grid.</summary>
        private static Point HeaderPoint(DataGrid grid, int column)
        {
            // Sums the widths of the columns left of the one asked for, then adds half of its own
            // width. With widths 100 and 80, column 1 gives x = 140. The y of 8 is fixed, and only
            // the first table style is read.
            return Ui.Run(() =>
            {
                GridColumnStylesCollection styles = grid.TableStyles[0].GridColumnStyles;
                int x = 0;
                for (int i = 0; i < column; i++)
                    x += styles[i].Width;
                return new Point(x + styles[column].Width / 2, 8);
            });
        }

        private static string Column(VGASortableDataGrid grid, string name)
        {
            // Reads the rows in binding-source order, so the result follows the current sort, and
            // joins the named column's values with commas.
            return Ui.Run(() =>
            {
                List<string> values = new List<string>();
                foreach (object row in grid.BindingSource)
                    values.Add(((System.Data.DataRowView)row)[name].ToString());
                return string.Join(",", values);
            });
        }

        [Fact]
        public void SortableGrid_HeaderTapSortsAscendingThenDescendingOneColumnAtATime()
        {
            VGASortableDataGrid grid = (VGASortableDataGrid)Ui.Run(() => Ui.Factory.CreateSortableDataGrid());
            List<string> sorted = new List<string>();
            Ui.Run(() =>
            {
                // The rows are in no order. Ascending by name later gives a,b,C, so the upper-case
                // C is not placed first as an ordinal comparison would place it.
                System.Data.DataTable table = new System.Data.DataTable("Points");
                table.Columns.Add("Name", typeof(string));
                table.Columns.Add("Dist", typeof(double));
                table.Rows.Add("b", 2.0);
                table.Rows.Add("C", 1.0);
                table.Rows.Add("a", 3.0);
                grid.ActionRunner = new Brimeto.SCS900.Framework.Workflow.ImmediateActionRunner();
                grid.AddTextColumn(S("Name"), "Name", true);
                grid.AddDistanceColumn(S("Distance"), "Dist", true);
                grid.DataSource = table;
                // Each sort change is logged as the column's mapping name and sort order, or as
                // "none" when the event passes null.
                grid.SortingChanged += c => sorted.Add(c == null ? "none" : ((SortableDataGridCustomColumnBase)c).SortMappingName + " " + ((SortableDataGridCustomColumnBase)c).SortOrder);
            });
            Form form = ShowForm(grid);
            DataGrid view = Part<DataGrid>(grid);
            // a column is set up before a grid owns it
            Ui.Run(() => new SortableDataGridCustomTextBoxColumn { ReadOnly = false, Alignment = HorizontalAlignment.Right });

            // The first header tap sorts Name ascending, and the second sorts it descending.
            Ui.Click(view, HeaderPoint(view, 0));
            Wait(() => sorted.Count == 1);
            Assert.Equal("a,b,C", Column(grid, "Name"));
            Ui.Click(view, HeaderPoint(view, 0));
            Wait(() => sorted.Count == 2);
            Assert.Equal("C,b,a", Column(grid, "Name"));
            // Another column: sorted on its own, ascending.
            Ui.Click(view, HeaderPoint(view, 1));
            Wait(() => sorted.Count == 3);
            // The distances 1, 2 and 3 belong to C, b and a, so Dist ascending leaves the name
            // order as it was.
            Assert.Equal("C,b,a", Column(grid, "Name"));
            Assert.Equal(new[] { "Name Ascending", "Name Descending", "Dist Ascending" }, sorted.ToArray());
            // Only the last-sorted column reports Sorted.
            Assert.Equal(new[] { false, true }, Ui.Run(() => new[] { ((SortableDataGridCustomColumnBase)grid.GetColumnByMapping("Name")).Sorted, ((SortableDataGridCustomColumnBase)grid.GetColumnByMapping("Dist")).Sorted }));
            // the grid is shown at its full height: its third row can be tapped; its read-only cells take no typing
            Ui.Click(view, Centre(Ui.Run(() => view.GetCellBounds(2, 0))));
            // The tap on the third row's first cell must make the grid's current row 2.
            Wait(() => view.CurrentRowIndex == 2);
            Ui.Keys("x", "y", "Return");
            Assert.Equal("C,b,a", Column(grid, "Name"));

            Close(form);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void SortableGrid_AHandledHeaderClickDoesNotSort()
        {
            VGASortableDataGrid grid = (VGASortableDataGrid)Ui.Run(() => Ui.Factory.CreateSortableDataGrid());
            List<string> headers = new List<string>();
            List<object> sorted = new List<object>();
            Ui.Run(() =>
            {
                System.Data.DataTable table = new System.Data.DataTable("Points");
                table.Columns.Add("Name", typeof(string));
                table.Rows.Add("b");
                table.Rows.Add("a");
                grid.ActionRunner = new Brimeto.SCS900.Framework.Workflow.ImmediateActionRunner();
                grid.AddTextColumn(S("Name"), "Name", true);
                grid.DataSource = table;
                // The handler marks the header click handled, which must stop the sort.
                grid.ColumnHeaderClicked += e => { headers.Add("clicked"); e.Handled = true; };
                grid.SortingChanged += c => sorted.Add(c);
            });
            Form form = ShowForm(grid);
            DataGrid view = Part<DataGrid>(grid);

            Ui.Click(view, HeaderPoint(view, 0));
            Wait(() => headers.Count == 1);
            // A further pump gives any sort time to happen before the test checks that none did.
            Ui.Pump(200);
            Assert.Empty(sorted);
            // The rows keep the order they were added in, b then a.
            Assert.Equal("b,a", Column(grid, "Name"));

            Close(form);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void DynamicGrid_ShowsRowsAddedWhileShownAndATapSelectsTheRow()
        {
            VGADynamicDataGrid grid = (VGADynamicDataGrid)Ui.Run(() => (object)Ui.Factory.CreateDynamicDataGrid());
            Ui.Run(() =>
            {
                System.Data.DataTable table = new System.Data.DataTable("Rows");
                table.Columns.Add("Name", typeof(string));
                table.Columns.Add("Code", typeof(string));
                table.Rows.Add("one", "A");
                grid.AddTextColumn(S("Name"), "Name");
                grid.AddTextColumn(S("Code"), "Code");
                grid.DataSource = table;
                // Makes a mouse-down on the grid select the row under it, which the tap below
                // relies on.
                grid.SetSelectedRowOnGridMouseDown = true;
                grid.SetSelectedRowColor(-1, Color.Black, Color.Gold, false);
            });
            Form form = ShowForm(grid);
            DataGrid view = Part<DataGrid>(grid);
            // The name column's width while it holds only "one", kept to compare against after a
            // longer name.
            int narrow = Ui.Run(() => view.TableStyles[0].GridColumnStyles[0].Width);
            // AddRow returns the new row's index: 1, then 2.
            Assert.Equal(1, Ui.Run(() => grid.AddRow("a much longer second name", "B")));
            Assert.Equal(2, Ui.Run(() => grid.AddRow("three", "C")));
            // The long name widens the name column.
            Assert.True(Ui.Run(() => view.TableStyles[0].GridColumnStyles[0].Width) > narrow);

            Rectangle cell = Ui.Run(() => view.GetCellBounds(2, 0));
            // Row 2 lies wholly inside the grid's client area, so it can be tapped without
            // scrolling.
            Assert.True(Ui.Run(() => view.ClientRectangle.Contains(cell)));
            Ui.Click(view, Centre(cell));
            Wait(() => grid.CurrentRow == 2);
            // The tap sets both CurrentRow and ActivatedRow to 2, and cell (2, 0) holds "three".
            Assert.Equal(2, Ui.Run(() => grid.ActivatedRow));
            Assert.Equal("three", Ui.Run(() => view[2, 0].ToString()));

            Close(form);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void DataGrid_CheckBoxCellTapTogglesAndRaisesOnCheckBoxClicked()
        {
            VGADataGrid grid = (VGADataGrid)Ui.Run(() => Ui.Factory.CreateDataGrid());
            List<int> clicked = new List<int>();
            Ui.Run(() =>
            {
                System.Data.DataTable table = new System.Data.DataTable("Rows");
                table.Columns.Add("Name", typeof(string));
                table.Columns.Add("Use", typeof(object)); // Mono's DataColumn keeps an enum-typed column's values as int
                table.Columns.Add("Code", typeof(string));
                table.Rows.Add("one", CheckBoxState.CheckBoxUnchecked, "A");
                table.Rows.Add("two", CheckBoxState.CheckBoxChecked, "B");
                table.Rows.Add("three", CheckBoxState.CheckBoxUnchecked, "C");
                grid.AddTextColumn(S("Name"), "Name");
                // The check-box column binds Use, and the combo-box column binds Code.
                grid.AddCheckBoxColumn(S("Use"), "Use", "Use");
                grid.AddComboBoxColumn(S("Code"), "Code", false);
                grid.DataSource = table;
                // OnCheckBoxClicked passes the row of the tapped check box.
                grid.OnCheckBoxClicked += (s, e) => clicked.Add(e.Row);
            });
            Form form = ShowForm(grid);
            DataGrid view = Part<DataGrid>(grid);
            Rectangle cell = Ui.Run(() => view.GetCellBounds(0, 1));
            // Tapping row 0's check cell turns Unchecked into Checked.
            Ui.Click(view, Centre(cell));
            Wait(() => clicked.Count == 1);
            Assert.Equal(0, clicked[0]);
            // The cell value is read back as a CheckBoxState.
            Assert.Equal(CheckBoxState.CheckBoxChecked, Ui.Run(() => (CheckBoxState)view[0, 1]));
            // shown at its full height: the third row (below 80 px) can be tapped
            Ui.Click(view, Centre(Ui.Run(() => view.GetCellBounds(2, 1))));
            Wait(() => clicked.Count == 2);
            // The second check-box tap reports row 2, in the third row.
            Assert.Equal(2, clicked[1]);
            // the combo editor is placed over the tapped cell of the editable column, showing its value
            Rectangle code = Ui.Run(() => view.GetCellBounds(1, 2));
            Ui.Click(view, Centre(code));
            Wait(() => view.Controls.OfType<ComboBox>().Any(c => c.Visible));
            ComboBox editor = Ui.Run(() => view.Controls.OfType<ComboBox>().First());
            Assert.Equal(new[] { code.X, code.Y, code.Width }, Ui.Run(() => new[] { editor.Left, editor.Top, editor.Width })); // its height is the combo's own
            // The editor shows row 1's Code value.
            Assert.Equal("B", Ui.Run(() => editor.Text));

            // more rows of the same texts leave the name column as wide as it was
            int nameWidth = Ui.Run(() => view.TableStyles[0].GridColumnStyles[0].Width);
            Ui.Run(() =>
            {
                // The rows go straight into the bound table, then RefreshDisplay runs so any width
                // refit happens before the comparison.
                for (int i = 0; i < 40; i++)
                    grid.DataSource.Rows.Add("one", CheckBoxState.CheckBoxUnchecked, "A");
                grid.RefreshDisplay();
            });
            Assert.Equal(nameWidth, Ui.Run(() => view.TableStyles[0].GridColumnStyles[0].Width));
            // no table: the grid is emptied, laid out and reported without rows
            Ui.Run(() => { grid.DataSource = null; grid.RefreshDisplay(); grid.GetDisplayedText(new List<ITestDisplayedStringItem>()); });
            // The inner DataGrid has no data source once the table is removed.
            Assert.Null(Ui.Run(() => view.DataSource));

            Close(form);
            Ui.AssertNoErrors();
        }

    }
}
