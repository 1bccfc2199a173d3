/*
 * Shows a vertical group of radio buttons, each of which can own a set of child controls that are
 * enabled only while that button is checked. Three collections share one index: the button list,
 * the list of item objects in the same order, and a dictionary from button index to its attached
 * controls. AddRadioButton fills the lists, AttachControls fills the dictionary, ShowItem is the
 * single place that sets checked and enabled states, and RefreshDisplay stacks each button and
 * then its attached controls downward. The designer's sampleButton is reused as the first button
 * and serves as the template for the rest, and the Automation methods expose each button to the
 * test framework.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.SCS900.UI.VGA;
using Brimeto.Notelib;
using System.Resources;
using Brimeto.SCS900.Driver.GPS;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// GC Radiobutton group box.
    /// </summary>
    public partial class VGARadioButtonGroupControl : VGAContainerControl, IGCUIControl, IGCRadioButtonGroupControl, ITestableElement
    {
        #region Private data

        /// <summary>
        /// Horizontal padding per side of a button's text: RefreshDisplay adds it twice, plus 2, to
        /// the measured text width.
        /// </summary>
        private int ProperControlWidth => 20;

        /// <summary>
        /// Vertical padding per side of a button's text, added twice, plus 2, to the text height.
        /// RefreshDisplay also subtracts it from the group width to get the widest a button may be.
        /// </summary>
        private int ProperControlHeight => 8;

        /// <summary>
        /// Buttons in display order; a button's position here is the index used by SelectedIndex,
        /// the dictionary of attached controls, TabIndex and ItemClick.
        /// </summary>
        private List<SmartRadioButton> m_iRadioButtonsList;
        /// <summary>
        /// Item objects in the order they were added, parallel to the button list. SelectedItem
        /// matches an item to its button by comparing the item's ToString() with the button's Text.
        /// </summary>
        private List<object> m_oRadioButtonsData;
        /// <summary>
        /// Attached controls keyed by button index; an index with no entry has no attached
        /// controls.
        /// </summary>
        private Dictionary<int, IGCUIControl[]> controls;
        #endregion Private data

        #region Constructor
        /// <summary>
        /// Constructor for a Radiobutton group control
        /// </summary>
        public VGARadioButtonGroupControl()
        {
            // The collections are created before InitializeComponent because the designer wires
            // sampleButton.Click to AddRadioButtonClick, which reads the button list.
            m_iRadioButtonsList = new List<SmartRadioButton>();
            m_oRadioButtonsData = new List<object>();
            this.controls = new Dictionary<int, IGCUIControl[]>();
            InitializeComponent();
        }
        #endregion Constructor

        /// <summary>
        /// When a button gets focus, focus is moved past the currently selected button (not
        /// necessarily the sender) into its attached controls, but only if at least one of them is
        /// enabled.
        /// </summary>
        private void OnRadionButtonGotFocus(object sender, EventArgs e)
        {
            // With no button checked, SelectedIndex is -1 and there are no attached controls to
            // move into.
            if(SelectedIndex == -1)
                return;
            IGCUIControl[] at_iControls;
            if(controls.TryGetValue(SelectedIndex, out at_iControls))
            {
                if(at_iControls.Length > 0)
                {
                    for(int i = 0; i < at_iControls.Length; ++i)
                    {
                        // Disabled controls are skipped; the first enabled one triggers one
                        // SelectNextControl call and the loop ends, so at most one focus move
                        // happens.
                        if(!at_iControls[i].Enabled)
                            continue;
                        bool tabChanged;
                        bool tabForward = true;
                        bool bCreatesFocus = true;
                        bool bNested = true;
                        // Steps forward from the selected button, using only tab-stop controls and
                        // searching nested children, and wraps past the last control.
                        tabChanged = base.SelectNextControl(m_iRadioButtonsList[SelectedIndex], tabForward, bCreatesFocus, bCreatesFocus, bNested);
                        break;
                    }
                }
            }
        }

        #region Repainting and arrange of things

        /// <summary>
        /// This function is called when refres event happens
        /// </summary>
        public override void RefreshDisplay()
        {
            // Lays out the whole group and sets the group's own Height. It does nothing until
            // MaximumSize has a positive, finite width, because that width is taken as the group
            // width.
            RemoveTextFitReports();
            Size maxi = MaximumSize;
            if(maxi.Width <= 0)
                return;
            if(MaximumSize.Width >= int.MaxValue)
                return;
            Width = MaximumSize.Width;
            if(m_iRadioButtonsList.Count <= 0)
            {
                return;
            }
            // Ensures one button is checked: with nothing matched, the first button is selected,
            // which also enables only its attached controls.
            if(SelectedItem == null)
            {
                ShowItem(0);
            }
            int height = 0;
            for(int i = 0; i < m_iRadioButtonsList.Count; ++i)
            {
                SmartRadioButton radioButton = m_iRadioButtonsList[i];
                Rectangle rect = radioButton.ClientRectangle;
                int width;
                // Example: with a group width of 200 a button may be at most 200 - 8 = 192 wide.
                rect.Width = width = Width - ProperControlHeight;
                Size textSize = CFString.MeasureString(radioButton, radioButton.Text, rect, true);
                // Example: text measured at 100 x 20 gives a width of 100 + 40 + 2 = 142, which
                // fits within 192, so the height becomes 20 + 16 + 2 = 38.
                radioButton.Width = textSize.Width + ProperControlWidth * 2 + 2;
                // Text too wide for one line, e.g. measured width 170 gives 212 > 192: the button
                // is clamped to 192 wide. If the measured height fits the button's current client
                // height, room for a second line is added (20*2 + 16 + 2 = 58); otherwise the
                // measured height already covers several lines.
                if(radioButton.Width > width)
                {
                    if(textSize.Height <= rect.Height)
                        radioButton.Height = textSize.Height * 2 + ProperControlHeight * 2 + 2;
                    else
                        radioButton.Height = textSize.Height + ProperControlHeight * 2 + 2;
                    radioButton.Width = width;
                }
                else
                {
                    radioButton.Height = textSize.Height + ProperControlHeight * 2 + 2;
                }
                // Buttons are stacked at x = 0, each starting where the previous button or its
                // attached controls ended.
                radioButton.Location = new Point(0, height);
                height += radioButton.Height;
                IGCUIControl[] controls;
                if(this.controls.TryGetValue(i, out controls))
                {
                    // Attached controls are flowed as wrapped rows, indented by XIndent, directly
                    // under their button, and their total height is added before the next button
                    // is placed.
                    var controlsArea = new ControlFlowLayout();
                    controlsArea.OriginX = XIndent;
                    controlsArea.OriginY = height;
                    controlsArea.RightMargin = XInterval;
                    controlsArea.LineSpacing = YInterval;
                    controlsArea.AvailableWidth = Width - XIndent - XMargin;
                    controlsArea.LeftMargin = 0;
                    controlsArea.BottomMargin = 0;
                    for(int j = 0; j < controls.Length; ++j)
                    {
                        controlsArea.LayoutControl(controls[j]);
                    }
                    height += controlsArea.ContentHeight;
                }
                // Registers the button text so that text not fitting its rectangle can be
                // reported; RemoveTextFitReports at the start clears reports from the previous
                // layout.
                ReportTextFitFlagged(radioButton.SmartText, radioButton.ClientRectangle, true);
            }
            Height = height;
        }
        #endregion Repainting and arrange of things


        #region Properties
        /// <summary>
        /// This property determines the selected item of radio button group.
        /// </summary>
        public INLFormattableSmartString SelectedItem
        {
            // Returns the item of the first checked button, found by matching the button's Text
            // with each item's ToString(); null when no button is checked or no item matches.
            get
            {
                foreach(SmartRadioButton radioButton in m_iRadioButtonsList)
                {
                    if(!radioButton.Checked)
                        continue;
                    foreach(object data in m_oRadioButtonsData)
                    {
                        if(radioButton.Text.Equals(data.ToString()))
                            return (INLFormattableSmartString) data;
                    }
                }
                return null;
            }
            // Clears every check first. If no item equals the value, or no button text matches it,
            // no button stays checked and ShowItem is not called, so attached controls keep their
            // enabled state.
            set
            {
                foreach(SmartRadioButton radioButton in m_iRadioButtonsList)
                    radioButton.Checked = false;

                foreach(object data in m_oRadioButtonsData)
                {
                    if(value.Equals(data))
                    {
                        for(int i = 0; i < m_iRadioButtonsList.Count; ++i)
                            if(m_iRadioButtonsList[i].Text.Equals(data.ToString()))
                            {
                                // ShowItem checks only this button and enables only its attached
                                // controls.
                                ShowItem(i);
                                return;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// This function is used to get the selected index
        /// </summary>
        public int SelectedIndex
        {
            // Index of the first checked button, or -1 when none is checked.
            get
            {
                for(int index = 0; index < m_iRadioButtonsList.Count; ++index)
                {
                    if(m_iRadioButtonsList[index].Checked)
                        return index;
                }
                return -1;
            }
            set
            {
                // Out-of-range values are ignored, leaving the current selection as it is.
                if(value < 0 || value >= m_iRadioButtonsList.Count)
                    return;
                ShowItem(value);
            }
        }
        #endregion Properties


        #region TestableElement implementation
        /// <summary>
        /// Function for find controls of a particular id
        /// </summary>
        /// <param name="id">id of the control</param>
        /// <returns>matching Test Element Reference</returns>
        public override IEnumerable<ITestElementReference> FindMatchingControls(string id)
        {
            // Yields one reference for each button whose SmartText matches the id, carrying the
            // button itself as ReferenceData, as the Automation methods below expect.
            foreach(var btn in m_iRadioButtonsList)
            {
                if(TestElementReference.IsMatch(id, btn.SmartText))
                {
                    yield return TestElementReference.Create(this, id, btn);
                }
            }
        }

        /// <summary>
        /// This function returns the radio button state
        /// </summary>
        /// <param name="reference">Test Element Reference</param>
        /// <returns>radiobutton state</returns>
        public override bool? AutomationIsRadialSelected(TestElementReference reference)
        {
            // A null ReferenceData is reported as InvalidOperationException; data of another type
            // fails at the cast.
            SmartRadioButton btn = (SmartRadioButton) reference.ReferenceData;
            if(btn == null)
            {
                throw new InvalidOperationException("Reference object does not match this control type.");
            }
            return btn.Checked;
        }

        /// <summary>
        /// Function for select radio button
        /// </summary>
        /// <param name="reference">Test Element Reference </param>
        /// <returns>true</returns>
        public override bool AutomationSelectRadialOption(TestElementReference reference)
        {
            SmartRadioButton btn = (SmartRadioButton) reference.ReferenceData;
            if(btn == null)
            {
                throw new InvalidOperationException("Reference object does not match this control type.");
            }
            // Selection goes through SelectedItem with the button's own SmartText, so the item is
            // matched by text as in the setter.
            btn.Focus();
            SelectedItem = btn.SmartText;
            return true;
        }

        /// <summary>
        /// This function is used to set the item value
        /// </summary>
        /// <param name="reference">Test Element Reference</param>
        /// <param name="value">setting values</param>
        /// <returns></returns>
        public override bool AutomationSetItemValue(TestElementReference reference, string value)
        {
            SmartRadioButton btn = (SmartRadioButton) reference.ReferenceData;
            if(btn == null)
            {
                throw new InvalidOperationException("Reference object does not match this control type.");
            }
            // Index is -1 when the button is not in this group; the dictionary has no -1 entry, so
            // the call returns false.
            int index = m_iRadioButtonsList.IndexOf(btn);
            IGCUIControl[] controls;
            if(this.controls.TryGetValue(index, out controls))
            {
                if(controls.Length > 0)
                {
                    // Only the first attached control receives the value, through a reference with
                    // an empty id.
                    VGAUIBaseControl control = controls[0] as VGAUIBaseControl;
                    return control.AutomationSetItemValue(
                        TestElementReference.Create(control, string.Empty), value);
                }
            }
            return false;
        }

        /// <summary>
        /// This function returns the item value
        /// </summary>
        /// <param name="reference">Test Element Reference</param>
        /// <returns>item value of a particular item</returns>
        public override string AutomationGetItemValue(TestElementReference reference)
        {
            SmartRadioButton btn = (SmartRadioButton) reference.ReferenceData;
            if(btn == null)
            {
                throw new InvalidOperationException("Reference object does not match this control type.");
            }
            // Same lookup as AutomationSetItemValue: a value comes only from the first attached
            // control, otherwise null.
            int index = m_iRadioButtonsList.IndexOf(btn);
            IGCUIControl[] controls;
            if(this.controls.TryGetValue(index, out controls))
            {
                if(controls.Length > 0)
                {
                    VGAUIBaseControl control = controls[0] as VGAUIBaseControl;
                    return control.AutomationGetItemValue(
                        TestElementReference.Create(control, string.Empty));
                }
            }
            return null;
        }

        /// <summary>
        /// This function returns the state of the button control
        /// </summary>
        /// <param name="reference">Test element reference</param>
        /// <param name="property">UI Control property</param>
        /// <param name="itemNo">item no</param>
        /// <param name="value">object value </param>
        /// <returns>true</returns>
        public override bool AutomationGetControlProperty(TestElementReference reference, UIControlProperty property, int itemNo, out object value)
        {
            SmartRadioButton btn = (SmartRadioButton) reference.ReferenceData;
            if(btn == null)
            {
                throw new InvalidOperationException("Reference object does not match this control type.");
            }
            // Only the enabled and shown states of the button are supported; any other property
            // throws.
            switch(property)
            {
                case UIControlProperty.BUTTON_STATE_ENABLED:
                    value = btn.Enabled;
                    return true;
                case UIControlProperty.BUTTON_STATE_SHOWN:
                    value = btn.Visible;
                    return true;
            }
            throw new ArgumentOutOfRangeException("property");
        }
        #endregion TestableElement implementation

        #region Group setup methods
        /// <summary>
        /// This function is used to add radio buttons
        /// </summary>
        /// <param name="item">item that adding to the radio button group</param>
        /// <returns>returns index based on condition</returns>
        public int AddRadioButton(INLFormattableSmartString item)
        {
            // The first item reuses the designer's sampleButton, which is already in Controls with
            // Click wired. Later buttons are new instances of sampleButton's runtime type that
            // copy its colours and font.
            SmartRadioButton radio =
                m_iRadioButtonsList.Count == 0
                ? this.sampleButton
                : (SmartRadioButton) Activator.CreateInstance(this.sampleButton.GetType());
            if(m_iRadioButtonsList.Count > 0)
            {
                radio.Click += AddRadioButtonClick;
                radio.BackColor = sampleButton.BackColor;
                radio.FontSetting = sampleButton.FontSetting;
                // TabIndex equals the button's position, so tab order follows display order.
                radio.TabIndex = m_iRadioButtonsList.Count;
                radio.ForeColor = sampleButton.ForeColor;
                base.Controls.Add(radio);
            }
            radio.GotFocus += OnRadionButtonGotFocus;
            // The item is added before the button so both lists stay parallel; the returned value
            // is the new button's index.
            m_oRadioButtonsData.Add(item);
            radio.SmartText = item.ToSmartString();
            m_iRadioButtonsList.Add(radio);
            MakeRadioButtonMultiline(radio);
            return m_iRadioButtonsList.Count - 1;
        }

        /// <summary>
        /// This function is used to attach the controls
        /// </summary>
        /// <param name="radioButtonIndex">radio button index</param>
        /// <param name="controls">controls</param>
        public void AttachControls(int radioButtonIndex, IGCUIControl[] controls)
        {
            // Invalid indices are ignored. A second call for the same index replaces the
            // dictionary entry.
            if(radioButtonIndex < 0 || radioButtonIndex >= m_iRadioButtonsList.Count)
                return;
            this.controls[radioButtonIndex] = controls;
            for(int i = 0; i < controls.Length; ++i)
            {
                // Controls start disabled unless their button is the selected one, matching the
                // rule kept by ShowItem.
                if(SelectedIndex != radioButtonIndex)
                    controls[i].Enabled = false;
                // AddControl runs for every control, whatever its enabled state.
                AddControl(controls[i]);
            }
        }

        /// <summary>
        /// This function returns true if action has been performed on child controls.
        /// </summary>
        /// <param name="action">Action to be performed on each child control.</param>
        /// <returns>Returns true if action has been performed on child controls, otherwise false.</returns>
        public override bool ForEachChildControl(Func<VGAUIBaseControl, bool> action)
        {
            // Attached controls are visited in button order before the base class's children; the
            // first action returning true stops the walk and returns true.
            for(int buttonIndex = 0; buttonIndex < m_iRadioButtonsList.Count; ++buttonIndex)
            {
                if(controls.TryGetValue(buttonIndex, out IGCUIControl[] group))
                {
                    for(int i = 0; i < group.Length; ++i)
                    {
                        if(action.Invoke(group[i] as VGAUIBaseControl))
                        {
                            return true;
                        }
                    }
                }
            }
            return base.ForEachChildControl(action);
        }

        /// <summary>
        /// This function is used to enable the button
        /// </summary>
        /// <param name="iIndex">button index</param>
        /// <param name="enabled">true or false</param>
        public void EnableRadioButton(int iIndex, bool enabled)
        {
            // Only the button at iIndex changes; an index outside the list changes nothing. Its
            // attached controls take the same enabled value, regardless of which button is
            // checked.
            for(int i = 0; i < m_iRadioButtonsList.Count; ++i)
            {
                if(i != iIndex)
                    continue;
                SmartRadioButton button = m_iRadioButtonsList[i];
                button.Enabled = enabled;
                if(controls.TryGetValue(i, out IGCUIControl[] group))
                {
                    for(int j = 0; j < group.Length; ++j)
                        group[j].Enabled = enabled;
                }
            }
        }

        /// <summary>
        /// Checks only the button at showIt and sets every attached control's Enabled to its own
        /// button's checked state. An index outside the list unchecks all buttons and disables
        /// every attached control.
        /// </summary>
        private void ShowItem(int showIt)
        {
            for(int buttonIndex = 0; buttonIndex < m_iRadioButtonsList.Count; ++buttonIndex)
            {
                bool show = buttonIndex == showIt;
                m_iRadioButtonsList[buttonIndex].Checked = show;
                if(controls.TryGetValue(buttonIndex, out IGCUIControl[] group))
                {
                    for(int i = 0; i < group.Length; ++i)
                        group[i].Enabled = m_iRadioButtonsList[buttonIndex].Checked;
                }
            }
        }
        #endregion Groups setup methods

        #region Event Handling
        /// <summary>
        /// Finds the clicked button's index, selects it through SelectedIndex, then raises
        /// ItemClick with that index, so handlers already see the new selection.
        /// </summary>
        private void AddRadioButtonClick(object sender, EventArgs e)
        {
            for(int i = 0; i < m_iRadioButtonsList.Count; ++i)
            {
                if(m_iRadioButtonsList[i] == sender)
                {
                    SelectedIndex = i;
                    ItemClick?.Invoke(i);
                    break;
                }
            }
        }
        #endregion Event Handling

        #region IGCUIControl explicit implementation
        /// <summary>
        /// The IGCUIControl members below pass straight through to the control's own properties and
        /// events.
        /// </summary>
        Point IGCUIControl.Location { get => base.Location; set => base.Location = value; }

        Size IGCUIControl.Size { get => base.Size; set => base.Size = value; }

        Rectangle IGCUIControl.Bounds { get => base.Bounds; set => base.Bounds = value; }

        int IGCUIControl.Width { get => base.Width; set => base.Width = value; }

        int IGCUIControl.Height { get => base.Height; set => base.Height = value; }

        bool IGCUIControl.Visible { get => base.Visible; set => base.Visible = value; }

        bool IGCUIControl.Enabled { get => base.Enabled; set => base.Enabled = value; }

        bool IGCUIControl.Capture { get => base.Capture; set => base.Capture = value; }

        bool IGCUIControl.TabStop { get => base.TabStop; set => base.TabStop = value; }

        int IGCUIControl.TabIndex { get => base.TabIndex; set => base.TabIndex = value; }

        Rectangle IGCUIControl.ClientRectangle => base.ClientRectangle;

        event PaintEventHandler IGCUIControl.Paint
        {
            add => this.Paint += value;
            remove => this.Paint -= value;
        }

        event MouseEventHandler IGCUIControl.MouseMove
        {
            add => this.MouseMove += value;
            remove => this.MouseMove -= value;
        }

        event MouseEventHandler IGCUIControl.MouseDown
        {
            add => this.MouseDown += value;
            remove => this.MouseDown -= value;
        }

        event MouseEventHandler IGCUIControl.MouseUp
        {
            add => this.MouseUp += value;
            remove => this.MouseUp -= value;
        }

        event KeyEventHandler IGCUIControl.KeyDown
        {
            add => this.KeyDown += value;
            remove => this.KeyDown -= value;
        }

        event KeyEventHandler IGCUIControl.KeyUp
        {
            add => this.KeyUp += value;
            remove => this.KeyUp -= value;
        }
        #endregion IGCUIControl explicit implementation

        /// <summary>
        /// This event is fired when an item in the radiobutton is clicked.
        /// </summary>
        public event ItemClickHandler ItemClick;
    }
}
