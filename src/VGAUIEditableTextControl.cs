/*
 * A composite input row: a label, a SmartTextBox for the value and an optional drop-down menu. The
 * text box's verification, cancel and next-control events are re-raised as this control's own
 * events, and its focus events drive the editing mode, the on-screen keyboard and the editing
 * notifications. RefreshDisplay lays the three children out on one row, or puts the fields under
 * the label when the row is too narrow. Drop-down items live in two parallel lists of handlers and
 * data whose indices match the menu's item indices, so a selection index finds its handler
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Brimeto.SCS900.Resources;
using Brimeto.Notelib;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Single-line editable text: a label and a SmartTextBox on one line (the box goes under the label
    /// when they do not fit), optionally followed by a drop-down menu (e.g. the unit of the value).
    /// Enter/Tab raise OnVerifyData then go to the next control, Esc restores the value last set by the program
    /// (both done by SmartTextBox). Sibling of the multi-line VGAUITextBoxControl.
    /// </summary>
    public class VGAUIEditableTextControl : VGAMainControl, IGCUIControl, IGCEditableTextControl, IDataVerificationInitiator, ITestableElement, IGCLabeledControl, IGCEditableValueControl
    {
        /// <summary>
        /// When true and the label and fields share a row, RefreshDisplay places the box right
        /// after the label instead of against the right edge.
        /// </summary>
        private bool m_leftAlignBox = false;
        /// <summary>
        /// Fixed by the constructor; SmartEditBox_GotFocus reads it to pick the numeric or the
        /// normal keyboard.
        /// </summary>
        private bool m_bIsNumeric = false;

        /// <summary>
        /// IsInEditingMode indicates this control has gotten the input focus (see VGAUITextBoxControl).
        /// </summary>
        private bool m_bIsInEditingMode = false;

        private IDataValidation m_edittingValidation;
        private Notelib.NLSmartString m_strLastControlValue;

        private System.ComponentModel.IContainer components = null;
        private SmartLabel m_SmartLabel;

        /// <summary>The value box.</summary>
        protected SmartTextBox textBox;

        /// <summary>The drop-down menu shown right of the value box once an item is added to it.</summary>
        protected VGADropDownMenuControl dropdownMenuControl;

        /// <summary>Per drop-down item: the handler called when the item is chosen and its data.</summary>
        private List<Action<int, object>> m_dropDownHandlers = new List<Action<int, object>>();
        /// <summary>
        /// Kept index-aligned with m_dropDownHandlers and with the menu items, because
        /// AddDropDownMenuItem appends to all three together.
        /// </summary>
        private List<object> m_dropDownData = new List<object>();

        /// <summary>
        /// Raised from DataVerificationHandler with the text box's own sender and args, so
        /// subscribers see the text box as sender.
        /// </summary>
        public event DataVerificationEventHandler OnVerifyData;

        public event CancelVerificationEventHandler OnCancelVerification;

        public event NextControlEventHandler OnGoToNextControl;

        /// <summary>
        /// Raised on focus gain with the text box as sender and null args; having any subscriber
        /// also lets IsLayoutDeferred become true while editing.
        /// </summary>
        public event EventHandler OnVerifyDataNeeded;

        /// <summary>Raised when the arrow of the drop-down menu is tapped.</summary>
        public event EventHandler ClickOnDropDownArrowButton;

        /// <summary>
        /// Hides the inherited event: subscribers attach straight to the text box, so the sender
        /// they get is the text box; it works once the constructor has created the box.
        /// </summary>
        public new event EventHandler TextChanged
        {
            add { textBox.TextChanged += value; }
            remove { textBox.TextChanged -= value; }
        }

        public bool WordWrap
        {
            get { return textBox.WordWrap; }
            set { textBox.WordWrap = value; }
        }

        public bool ReadOnly
        {
            get { return this.textBox.ReadOnly; }
            set { this.textBox.ReadOnly = value; }
        }

        /// <summary>
        /// True from the text box's GotFocus until its LostFocus, also when the box is read-only.
        /// </summary>
        public bool IsInEditingMode
        {
            get { return m_bIsInEditingMode; }
            private set { m_bIsInEditingMode = value; }
        }

        public event EventHandler GetTextFocus;

        public event EventHandler LostTextFocus;

        internal override bool IsLayoutDeferred
        {
            get
            {
                // True only while focused, editable and watched by a verification subscriber; a
                // read-only or unwatched box never defers layout.
                return this.IsInEditingMode && (OnVerifyDataNeeded != null || this.OnVerifyData != null) && !this.ReadOnly;
            }
        }

        public override string AutomationGetItemValue(TestElementReference reference)
        {
            // A null or empty value reads as an empty string rather than failing in ToUSEnglish.
            if (NLSmartString.IsNullOrEmpty(this.ValueText))
                return string.Empty;
            else
                return this.ValueText.ToUSEnglish();
        }

        public override bool AutomationSetItemValue(TestElementReference reference, string value)
        {
            // Goes through ValueText, so the text also becomes the last program-set value; the
            // call always reports success.
            this.ValueText = NLSmartString.FromFixedText(value);
            return true;
        }

        public override bool AutomationToggleDropDown(TestElementReference reference)
        {
            // The drop-down gets the first try only once it has items; otherwise, or when it
            // declines, the base handles it.
            if (HasDropDownMenu && this.dropdownMenuControl.AutomationToggleDropDown(reference))
                return true;

            return base.AutomationToggleDropDown(reference);
        }

        public void AddBitmapButton(IGCBitmapButtonControl bitmapButton)
        {
            //Not used for VGA
        }

        public void AddFooterText(IGCStaticTextControl noteText)
        {
            //Not used for VGA
        }

        public void SetHeightNum(int nHeight)
        {
            //Not used for VGA
        }

        /// <summary>
        /// Read-only; set once by the constructor.
        /// </summary>
        public bool IsNumeric
        {
            get { return m_bIsNumeric; }
        }

        protected override string GetDefaultAutomationName()
        {
            // Uses the raw label text, not the formatted text the label shows; null when there is
            // no label.
            if (NLSmartString.IsNullOrEmpty(this.LabelSmartText))
                return null;
            else
                return this.LabelSmartText.ToUSEnglish();
        }

        /// <summary>
        /// Creates the control; trailing spaces of the typed text are trimmed.
        /// </summary>
        /// <param name="isNumeric">true to show the numeric keyboard when the box gets the focus</param>
        public VGAUIEditableTextControl(bool isNumeric)
            : this(isNumeric, true)
        {
        }

        /// <summary>
        /// Creates the control.
        /// </summary>
        /// <param name="isNumeric">true to show the numeric keyboard when the box gets the focus</param>
        /// <param name="trimEnd">false to keep the trailing spaces of the typed text</param>
        public VGAUIEditableTextControl(bool isNumeric, bool trimEnd)
            : base()
        {
            // Must run first: it creates textBox, dropdownMenuControl and the label, which every
            // following line uses.
            InitializeComponent();
            this.m_bIsNumeric = isNumeric;
            this.textBox.SetTrimEndFlag(trimEnd);
            this.IsInEditingMode = false;
            // The LabelText setter also pushes the formatted text into the label, and the
            // ValueText setter records the value as the last program-set one.
            this.LabelText = NLSmartString.Empty;
            this.ValueText = NLSmartString.Empty;
            // BigHalfWidth_TextBox is the one width type for which RefreshDisplay uses the full
            // width minus XInterval instead of GetWidthFromWidthType.
            this.ValueWidthType = UIControlWidthType.BigHalfWidth_TextBox;
            this.textBox.FocusColor = Color.White;
            this.textBox.OnVerifyData += new DataVerificationEventHandler(DataVerificationHandler);
            this.textBox.OnCancelVerification += new CancelVerificationEventHandler(CancelVerificationHandler);
            this.textBox.OnGoToNextControl += new NextControlEventHandler(GoToNextControlHandler);
            // A selection change runs the chosen item's handler through RunDropDownHandler.
            this.dropdownMenuControl.OnSelectedItemChanged += new EventHandler(DropDownMenuControl_SelectedItemChanged);
            this.dropdownMenuControl.OnClickOnArrowButton += new EventHandler(DropDownMenuControl_ClickOnArrowButton);
        }

        public bool LeftAlignBox
        {
            get { return this.m_leftAlignBox; }
            set { this.m_leftAlignBox = value; }
        }

        Notelib.NLSmartString m_labelText;
        /// <summary>
        /// Holds the raw label text; only LabelText writes it, while the label itself shows the
        /// ValueLabelFormat version.
        /// </summary>
        public Notelib.NLSmartString LabelSmartText
        {
            get { return m_labelText; }
            private set { m_labelText = value; }
        }

        public Notelib.NLSmartString LabelText
        {
            get { return LabelSmartText; }
            set
            {
                LabelSmartText = value;
                // DoesTextExist and the automation name compare against the raw value kept above,
                // not this formatted text.
                this.m_SmartLabel.SmartText = SCS900Strings.ValueLabelFormat(value);
            }
        }

        public Notelib.NLSmartString ValueText
        {
            get
            {
                return this.textBox.SmartText;
            }
            set
            {
                this.textBox.SmartText = value;
                // Only program writes come through here; typing changes textBox.SmartText
                // directly.
                this.m_strLastControlValue = value;
            }
        }

        public Color NameTextColor
        {
            get { return this.m_SmartLabel.ForeColor; }
            set { this.m_SmartLabel.ForeColor = value; }
        }

        public Color ValueTextColor
        {
            get { return this.textBox.ForeColor; }
            set { this.textBox.ForeColor = value; }
        }

        public int MaxLength
        {
            get { return this.textBox.MaxLength; }
            set { this.textBox.MaxLength = value; }
        }

        UIControlWidthType m_valueWidthType;
        public UIControlWidthType ValueWidthType
        {
            get { return m_valueWidthType; }
            set { m_valueWidthType = value; }
        }

        public bool UsePasswordMask
        {
            get
            {
                // '\0' means no mask; any other character counts as masked.
                return this.textBox.PasswordChar != '\0';
            }
            set
            {
                this.textBox.PasswordChar = value ? '*' : '\0';
            }
        }

        #region drop-down menu

        /// <summary>
        /// Adds an item to the drop-down menu right of the value box (the menu shows once it has an item).
        /// </summary>
        /// <param name="text">text of the item</param>
        /// <param name="handler">called with the item's index and data when the item is chosen</param>
        /// <param name="data">data of the item</param>
        public void AddDropDownMenuItem(NLSmartString text, Action<int, object> handler, object data)
        {
            // Appending to the menu and to both lists in the same call keeps item i, handler i and
            // data i together; a null handler is allowed and skipped when chosen.
            this.dropdownMenuControl.AddItem(text);
            this.m_dropDownHandlers.Add(handler);
            this.m_dropDownData.Add(data);
            // The menu starts hidden (see InitializeComponent) and shows on the first added item.
            this.dropdownMenuControl.Visible = true;
        }

        /// <summary>
        /// Selects the drop-down item that holds the given data and runs its handler, as a pick by the user would.
        /// </summary>
        public void SelectDropDownMenuByData(object data)
        {
            // Linear search with object.Equals, so a null data value matches a null item and the
            // first of duplicate items wins; with no match nothing is selected and no handler
            // runs.
            for (int i = 0; i < this.m_dropDownData.Count; i++)
            {
                if (object.Equals(this.m_dropDownData[i], data))
                {
                    this.dropdownMenuControl.SelectedIndex = i;
                    // The handler is run here explicitly, so choosing by data has the same effect
                    // as the user picking the item.
                    RunDropDownHandler(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Closes the list of the drop-down menu if it is open.
        /// </summary>
        public void CloseDropDownControl()
        {
            this.dropdownMenuControl.AutoCloseDropDown();
        }

        /// <summary>true once an item was added to the drop-down menu.</summary>
        private bool HasDropDownMenu
        {
            // Counts handlers, which equals the menu's item count since both grow together.
            get { return this.m_dropDownHandlers.Count > 0; }
        }

        private void RunDropDownHandler(int index)
        {
            // Ignores -1 (no selection) and any index past the added items.
            if (index < 0 || index >= this.m_dropDownHandlers.Count)
                return;

            Action<int, object> handler = this.m_dropDownHandlers[index];
            // Items added with a null handler are selectable but do nothing here.
            if (handler != null)
                handler(index, this.m_dropDownData[index]);
        }

        private void DropDownMenuControl_SelectedItemChanged(object sender, EventArgs e)
        {
            RunDropDownHandler(this.dropdownMenuControl.SelectedIndex);
        }

        private void DropDownMenuControl_ClickOnArrowButton(object sender, EventArgs e)
        {
            if (this.ClickOnDropDownArrowButton != null)
                this.ClickOnDropDownArrowButton(sender, e);
        }

        #endregion drop-down menu

        /// <summary>
        /// Height of the value box used for the layout; the drop-down menu takes the same height.
        /// </summary>
        public virtual int GetTextBoxHeight()
        {
            return textBox.Height;
        }

        /// <summary>
        /// Example with Width 300, XInterval 5, a 39-wide drop-down and a 100-wide label at X 0:
        /// dropDownWidth is 44, the box gets 300 - 5 - 44 = 251, and 0 + 100 + 5 + 295 = 400 &gt;
        /// 300 puts the fields under the label.
        /// </summary>
        public override void RefreshDisplay()
        {
            if (IsCustomHeight)
            {
                // A custom height of 0 hides the row by collapsing it and skips the rest of the
                // layout.
                if (CustomHeight == 0)
                {
                    this.Height = 0;
                    return;
                }
            }

            // Clears the earlier reports, since the label is measured and reported again below.
            RemoveTextFitReports();

            // The row always takes its maximum width; all positions below derive from it.
            this.Width = this.MaximumSize.Width;

            int boxHeight = GetTextBoxHeight();
            int dropDownWidth = 0;
            if (HasDropDownMenu)
            {
                this.dropdownMenuControl.RefreshDisplay();
                dropDownWidth = this.dropdownMenuControl.Width + XInterval;
                // The box grows to the drop-down's height so both fields share one row height.
                boxHeight = Math.Max(boxHeight, this.dropdownMenuControl.Height);
            }

            int boxWidth = this.Width - XInterval;
            if (ValueWidthType != UIControlWidthType.BigHalfWidth_TextBox)
                boxWidth = GetWidthFromWidthType(this.ValueWidthType);
            this.textBox.Width = Math.Max(boxWidth - dropDownWidth, 0);
            this.textBox.Height = boxHeight;

            // With no label it stays 0 x 0, which the wrap and alignment tests below treat as "no
            // label".
            this.m_SmartLabel.Width = 0;
            this.m_SmartLabel.Height = 0;
            if (!NLSmartString.IsNullOrEmpty(LabelText))
            {
                // Measuring against an unlimited width gives the label's single-line size.
                this.m_SmartLabel.Width = int.MaxValue;
                Rectangle rectMeasure = new Rectangle(this.m_SmartLabel.Left,
                    m_SmartLabel.Top, m_SmartLabel.Width, m_SmartLabel.Height);
                Size labelSize = CFString.MeasureString(this.m_SmartLabel, m_SmartLabel.Text, rectMeasure, false);
                this.m_SmartLabel.Width = labelSize.Width;
                // The height was zeroed above, so this is the measured height.
                this.m_SmartLabel.Height = Math.Max(labelSize.Height, this.m_SmartLabel.Height);

                ReportTextFitFlagged(m_SmartLabel.SmartText, this.m_SmartLabel.ClientRectangle, true);
            }

            int fieldsWidth = this.textBox.Width + dropDownWidth;
            Point labelPoint = this.m_SmartLabel.Location;
            int y;
            // Fields stay on the label's row only if label, gap and fields fit in the width;
            // otherwise they start one label height plus YInterval lower.
            if (this.m_SmartLabel.Width > 0 && labelPoint.X + this.m_SmartLabel.Width + XInterval + fieldsWidth > this.Width)
                y = labelPoint.Y + this.m_SmartLabel.Height + YInterval;
            else
                y = labelPoint.Y;

            int x;
            // Left alignment applies only on a shared row; otherwise the fields end at the right
            // edge.
            if (this.LeftAlignBox && this.m_SmartLabel.Width > 0 && y == labelPoint.Y)
                x = labelPoint.X + this.m_SmartLabel.Width + XInterval;
            else
                x = this.Width - fieldsWidth;

            this.textBox.Location = new Point(x, y);
            if (HasDropDownMenu)
                this.dropdownMenuControl.Location = new Point(this.textBox.Right + XInterval, y);

            if (IsCustomHeight)
                this.Height = CustomHeight;
            else
                this.Height = y + boxHeight + YMargin;
        }

        #region data verification

        public void SetValidation(IDataValidation dataValidation)
        {
            this.m_edittingValidation = dataValidation;
        }

        #endregion data verification

        #region event re-wiring to alter access modifier

        private void SmartEditBox_GotFocus(object sender, EventArgs e)
        {
            UserInputProcessEventArgs oUIP = null;
            this.IsInEditingMode = true;
            // A read-only box still counts as editing, but its caret is hidden.
            if (this.ReadOnly)
                Win32Helper.HideCaret(this.textBox.Handle);

            if (HasUserInputProcessListeners)
            {
                oUIP = new UserInputProcessEventArgs();
                OnUserInputProcess(this.textBox, oUIP);
                // A listener that requires processing and fails it stops the focus handling here:
                // no keyboard, no editing events, no text selection.
                if (oUIP.ProcessRequired && !oUIP.ProcessSucceeded)
                    return;
            }

            // While an editing event is being handled only the keyboard is shown, and none of the
            // editing notifications below are raised again.
            if (this.IsHandlingEditingEvent)
            {
                if (!this.ReadOnly)
                {
                    VGABaseForm mf = this.FindForm();
                    BaseUIControlFactory.TempShowKeyboard(mf, IsNumeric ? KeyboardType.Numeric : KeyboardType.NOR);
                }
                return;
            }

            if (!this.ReadOnly)
            {
                VGABaseForm mf = this.FindForm();
                BaseUIControlFactory.TempShowKeyboard(mf, IsNumeric ? KeyboardType.Numeric : KeyboardType.NOR);
            }

            // Order of notifications: ValueEditing, start-editing handlers, OnVerifyDataNeeded,
            // then GetTextFocus.
            if (null != this.ValueEditing)
                this.ValueEditing(sender, e);

            NotifyStartEditingEventHandlers(this, new StartEditingEventArgs(NextPanelActionType.None));

            if (null != this.OnVerifyDataNeeded)
                this.OnVerifyDataNeeded(this.textBox, null);

            // BeginInvoke posts the selection to the message queue, so it runs after the current
            // focus handling has finished.
            BeginInvoke(new EventHandler(SelectAllText), new object[] { this.textBox, new EventArgs() });
            if (null != this.GetTextFocus)
                this.GetTextFocus(this.textBox, new EventArgs());
        }

        private void SelectAllText(object sender, EventArgs e)
        {
            ((SmartTextBox)sender).SelectAll();
        }

        private void SmartEditBox_LostFocus(object sender, EventArgs e)
        {
            // Runs for read-only boxes too; ValueEdited is raised before LostTextFocus.
            this.IsInEditingMode = false;
            if (null != this.ValueEdited)
                this.ValueEdited(sender, e);

            if (null != this.LostTextFocus)
                this.LostTextFocus(this.textBox, new EventArgs());
        }

        private void DataVerificationHandler(object sender, DataVerificationEventArgs args)
        {
            if (null != OnVerifyData)
                OnVerifyData(sender, args);
        }

        private void CancelVerificationHandler(object sender, System.Windows.Forms.KeyEventArgs args)
        {
            if (OnCancelVerification != null)
                OnCancelVerification(sender, args);
        }

        private void GoToNextControlHandler(object sender, NextControlEventArgs args)
        {
            if (OnGoToNextControl != null)
                OnGoToNextControl(sender, args);
        }

        #endregion event re-wiring to alter access modifier

        #region IDataVerificationInitiator Members

        public void StartListeningDataVerification()
        {
            //Not used for VGA
        }

        public void EndListeningDataVerification()
        {
            //Not used for VGA
        }

        public event EventHandler OnInvalidData;

        public event EventHandler DataValidated;

        #endregion IDataVerificationInitiator Members

        #region ValueEditing/ValueEdited

        public event EventHandler ValueEditing;

        public event EventHandler ValueEdited;

        #endregion ValueEditing/ValueEdited

        public override bool DoesTextExist(string textInEnglish, bool caseSensitive)
        {
            // Both tests below use invariant-culture comparison, ignoring case unless
            // caseSensitive is set.
            var textComparision = caseSensitive ? StringComparison.InvariantCulture : StringComparison.InvariantCultureIgnoreCase;

            //Check whether it is the label text
            if (string.Compare(this.LabelText.ToUSEnglish(),
                             textInEnglish,
                             textComparision) == 0)
                return true;

            //Check whether the value contains the text
            if (this.ValueText.ToUSEnglish().IndexOf(textInEnglish, 0, textComparision) >= 0)
                return true;

            return base.DoesTextExist(textInEnglish, caseSensitive);
        }

        public void AddRightSideControl(IGCUIControl control)
        {
            //Not used for VGA
        }

        public override bool ForEachChildControl(Func<VGAUIBaseControl, bool> action)
        {
            // The drop-down is offered to the action first, only once it has items; a true result
            // stops the walk.
            if (HasDropDownMenu && action(this.dropdownMenuControl))
                return true;

            return base.ForEachChildControl(action);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate for the same method and target compares equal, so these lines
                // remove the subscriptions made in the constructor.
                this.dropdownMenuControl.OnSelectedItemChanged -= new EventHandler(DropDownMenuControl_SelectedItemChanged);
                this.dropdownMenuControl.OnClickOnArrowButton -= new EventHandler(DropDownMenuControl_ClickOnArrowButton);
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the three children at design sizes; RefreshDisplay later recomputes
        /// their sizes and positions.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_SmartLabel = new SmartLabel();
            this.textBox = new SmartTextBox();
            this.dropdownMenuControl = new VGADropDownMenuControl();
            this.SuspendLayout();
            //
            // m_SmartLabel
            //
            this.m_SmartLabel.FontCategory = GUISettings.FontRole.Label;
            this.m_SmartLabel.ForeColor = Color.Black;
            this.m_SmartLabel.BackColor = GUISettings.ControlBackgroundColor;
            this.m_SmartLabel.Location = new Point(0, 0);
            this.m_SmartLabel.Name = "m_SmartLabel";
            this.m_SmartLabel.Size = new Size(119, 21);
            //
            // textBox
            //
            this.textBox.BackColor = Color.White;
            this.textBox.FontSetting = GUISettings.FontRole.TextBox;
            this.textBox.ForeColor = Color.Black;
            this.textBox.Location = new Point(145, 0);
            this.textBox.Name = "textBox";
            this.textBox.Size = new Size(84, 21);
            this.textBox.TabIndex = 0;
            this.textBox.GotFocus += new EventHandler(this.SmartEditBox_GotFocus);
            this.textBox.LostFocus += new EventHandler(this.SmartEditBox_LostFocus);
            //
            // dropdownMenuControl (shown once an item is added)
            //
            this.dropdownMenuControl.Location = new Point(231, 0);
            this.dropdownMenuControl.Name = "dropdownMenuControl";
            this.dropdownMenuControl.Size = new Size(39, 21);
            this.dropdownMenuControl.TabIndex = 1;
            this.dropdownMenuControl.LabeledBy = this;
            this.dropdownMenuControl.Visible = false;
            //
            // VGAUIEditableTextControl
            //
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = GUISettings.ControlBackgroundColor;
            this.Controls.Add(this.dropdownMenuControl);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.m_SmartLabel);
            this.ForeColor = SystemColors.ActiveBorder;
            this.Name = "VGAUIEditableTextControl";
            this.Size = new Size(236, 21);
            this.ResumeLayout(false);
        }
    }
}
