/*
 * Combines a SmartLabel and a multi-line SmartTextBox into one labeled text-entry control. The
 * constructor forwards the inner box's verify, cancel and next-control events to this control's
 * own events. The box's focus events drive editing mode: gaining focus sets IsInEditingMode, may
 * show the on-screen keyboard and raises the editing events, and losing focus clears it and raises
 * ValueEdited. RefreshDisplay sizes the label to its text, puts the box beside it or on the next
 * line, and then derives the control's height.
 */
using System;
using System.Windows.Forms;
using Brimeto.SCS900.Framework;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using Brimeto.SCS900.Resources;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Converter;
using Brimeto.SCS900.Testing.API;
using System.ComponentModel;

namespace Brimeto.SCS900.UI.VGA
{
    public class VGAUITextBoxControl : VGAMainControl, IGCUIControl, IGCEditableTextControl, IDataVerificationInitiator, ITestableElement, IGCLabeledControl, IGCEditableValueControl
    {
        private bool m_leftAlignBox = false;

        /// <summary>
        /// IsInEditingMode indicates this control has gotten the input focus, thus has finished its initialization and ready to accept
        /// any entered data
        /// Not to be confused with UserInputProcessEventHandler or UserInputProcessEventArgs - entered values are processed whether IsInEditingMode is true or false
        /// </summary>
        private bool m_bIsInEditingMode = false;

        private IDataValidation m_edittingValidation;
        /// <summary>
        /// Copy of the last value assigned through ValueText; text typed into the box does not
        /// update it, because only the ValueText setter writes this field.
        /// </summary>
        private Notelib.NLSmartString m_strLastControlValue;

        private System.ComponentModel.IContainer components = null;
        private SmartLabel m_SmartLabel;
        private SmartTextBox m_SmartEditBox;

        public event DataVerificationEventHandler OnVerifyData;

        public event CancelVerificationEventHandler OnCancelVerification;

        public event NextControlEventHandler OnGoToNextControl;

        public event EventHandler OnVerifyDataNeeded;

        /// <summary>
        /// Handlers are attached straight to the inner edit box, so the sender they receive is the
        /// SmartTextBox, not this control.
        /// </summary>
        public event EventHandler TextChanged
        {
            add { m_SmartEditBox.TextChanged += value; }
            remove { m_SmartEditBox.TextChanged -= value; }
        }

        public bool WordWrap
        {
            get { return m_SmartEditBox.WordWrap; }
            set { m_SmartEditBox.WordWrap = value; }
        }

        public bool ReadOnly
        {
            get { return this.m_SmartEditBox.ReadOnly; }
            set { this.m_SmartEditBox.ReadOnly = value; }
        }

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
                // Layout is held back only while the box has focus, someone listens for
                // verification, and the box is editable; a read-only box in editing mode never
                // defers layout.
                return this.IsInEditingMode && (OnVerifyDataNeeded != null || this.OnVerifyData != null) && !this.ReadOnly;
            }
        }

        public override string AutomationGetItemValue(TestElementReference reference)
        {
            // Returns empty text when no value is set; otherwise it returns the value in US
            // English, so automation compares against text that does not depend on the display
            // language.
            if (NLSmartString.IsNullOrEmpty(this.ValueText))
                return string.Empty;
            else
                return this.ValueText.ToUSEnglish();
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

        public bool IsNumeric
        {
            // Always false, so SmartEditBox_GotFocus always asks for the normal keyboard rather
            // than the numeric one.
            get { return false; }
        }

        protected override string GetDefaultAutomationName()
        {
            if (NLSmartString.IsNullOrEmpty(this.LabelSmartText))
                return null;
            else
                return this.LabelSmartText.ToUSEnglish();
        }

        public VGAUITextBoxControl()
            : base()
        {
            // InitializeComponent must run first because the setters below write to the label and
            // box it creates; setting ValueText here also seeds m_strLastControlValue with the
            // empty value.
            InitializeComponent();
            this.IsInEditingMode = false;
            this.LabelText = NLSmartString.Empty;
            this.ValueText = NLSmartString.Empty;
            this.ValueWidthType = UIControlWidthType.BigHalfWidth_TextBox;
            this.m_SmartEditBox.FocusColor = Color.White;
            this.m_SmartEditBox.OnVerifyData += new DataVerificationEventHandler(DataVerificationHandler);
            this.m_SmartEditBox.OnCancelVerification += new CancelVerificationEventHandler(CancelVerificationHandler);
            this.m_SmartEditBox.OnGoToNextControl += new NextControlEventHandler(GoToNextControlHandler);
            // The box starts multi-line with both scroll bars; UsePasswordMask switches Multiline
            // off when masking is turned on.
            this.m_SmartEditBox.Multiline = true;
            this.m_SmartEditBox.ScrollBars = ScrollBars.Both;
        }

        public bool LeftAlignBox
        {
            get { return this.m_leftAlignBox; }
            set { this.m_leftAlignBox = value; }
        }

        Notelib.NLSmartString m_labelText;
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
                // The label displays a formatted form of the text, while LabelSmartText keeps the
                // raw value that DoesTextExist and the automation name use.
                this.m_SmartLabel.SmartText = SCS900Strings.ValueLabelFormat(value);
            }
        }

        public Notelib.NLSmartString ValueText
        {
            get
            {
                return this.m_SmartEditBox.SmartText;
            }
            set
            {
                this.m_SmartEditBox.SmartText = value;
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
            get { return this.m_SmartEditBox.ForeColor; }
            set { this.m_SmartEditBox.ForeColor = value; }
        }

        public int MaxLength
        {
            get { return this.m_SmartEditBox.MaxLength; }
            set { this.m_SmartEditBox.MaxLength = value; }
        }

        UIControlWidthType m_valueWidthType;
        public UIControlWidthType ValueWidthType
        {
            get { return m_valueWidthType; }
            set { m_valueWidthType = value; }
        }

        /// <summary>
        /// -1 means no explicit height has been set; RefreshDisplay then keeps the current Height
        /// instead of using this value.
        /// </summary>
        int m_nHeightNum = -1;
        internal int ControlHeight
        {
            get
            {
                return m_nHeightNum;
            }
            set
            {
                // Zero and negative values are ignored, so once a height is set it cannot be
                // cleared back to -1; a new positive value also resizes the control at once.
                if (value != m_nHeightNum)
                {
                    if (value > 0)
                        Height = m_nHeightNum = value;
                }
            }
        }

        public override void RefreshDisplay()
        {
            // A custom height of zero collapses the control and skips the rest of the layout.
            if (IsCustomHeight)
            {
                if (CustomHeight == 0)
                {
                    this.Height = 0;
                    return;
                }
            }

            RemoveTextFitReports();

            if (this.m_SmartEditBox.Multiline)
            {
                // An editable multi-line box is made to accept Return, so the Enter key goes into
                // the box; a read-only or single-line box is left as it is.
                if (!this.m_SmartEditBox.ReadOnly)
                {
                    if (!this.m_SmartEditBox.AcceptsReturn)
                        this.m_SmartEditBox.AcceptsReturn = true;
                }
            }

            // Width comes from MaximumSize set by the container; an explicit ControlHeight adds
            // YInterval, for example ControlHeight 60 gives a height of 60 + YInterval.
            this.Width = this.MaximumSize.Width;
            this.Height = ControlHeight > 0 ? ControlHeight + YInterval : Height;

            // The default width type fills the row less XInterval; any other width type takes its
            // width from GetWidthFromWidthType.
            this.m_SmartEditBox.Width = this.Width - XInterval;
            if (ValueWidthType != UIControlWidthType.BigHalfWidth_TextBox)
                this.m_SmartEditBox.Width = GetWidthFromWidthType(this.ValueWidthType);

            // With no label text the label collapses to 0x0; otherwise it is measured against an
            // unlimited width, narrowed to the measured width and kept at least as tall as it was.
            this.m_SmartLabel.Width = 0;
            this.m_SmartLabel.Height = 0;
            if (!LabelText.IsEmpty())
            {
                this.m_SmartLabel.Width = int.MaxValue;
                Rectangle rectMeasure = new Rectangle(this.m_SmartLabel.Left,
                    m_SmartLabel.Top, m_SmartLabel.Width, m_SmartLabel.Height);
                Size labelSize = CFString.MeasureString(this.m_SmartLabel, m_SmartLabel.Text, rectMeasure, false);
                this.m_SmartLabel.Width = labelSize.Width;
                this.m_SmartLabel.Height = Math.Max(labelSize.Height, this.m_SmartLabel.Height);

                ReportTextFitFlagged(m_SmartLabel.SmartText, this.m_SmartLabel.ClientRectangle, true);
            }

            bool sameLine;
            Point labelPoint = this.m_SmartLabel.Location;
            // The box is always right-aligned; it drops below the label only when label and box do
            // not fit side by side. For example Width 236, label at x 0 and 119 wide, box 84 wide
            // gives 203, which fits, so both stay on one line.
            if (labelPoint.X + this.m_SmartLabel.Width + this.m_SmartEditBox.Width > this.Width)
            {
                this.m_SmartEditBox.Location = new Point(this.Size.Width - this.m_SmartEditBox.Size.Width, m_SmartLabel.Location.Y + this.m_SmartLabel.Height + YInterval);
                sameLine = false;
            }
            else
            {
                this.m_SmartEditBox.Location = new Point(this.Size.Width - this.m_SmartEditBox.Size.Width, m_SmartLabel.Location.Y);
                sameLine = true;
            }

            // Provisional height is what is left below the label; the custom-height branch
            // overwrites it, and otherwise the control height is derived from it.
            this.m_SmartEditBox.Height = this.Height - m_SmartLabel.Location.Y - m_SmartLabel.Height - YInterval;

            if (IsCustomHeight)
            {
                this.Height = CustomHeight;

                if (sameLine)
                {
                    // On the same line the box may use the whole custom height less YMargin; below
                    // the label it also gives up the label's height.
                    this.m_SmartEditBox.Height = this.Height - YMargin;
                }
                else
                {
                    this.m_SmartEditBox.Height = this.Height - m_SmartLabel.Height - YMargin;
                }
            }
            else
            {
                Point editBoxPoint = this.m_SmartEditBox.Location;
                this.Height = editBoxPoint.Y + this.m_SmartEditBox.Height + YMargin;
            }
        }

        public bool UsePasswordMask
        {
            get
            {
                // Masking is on exactly when a non-null password character is set.
                return this.m_SmartEditBox.PasswordChar != '\0';
            }
            set
            {
                this.m_SmartEditBox.Multiline = !value; // a multi-line box shows no password character
                this.m_SmartEditBox.PasswordChar = value ? '*' : '\0';
            }
        }
        #region data verification

        public void SetValidation(IDataValidation dataValidation)
        {
            this.m_edittingValidation = dataValidation;
        }

        #endregion data verification

        #region event re-wiring to alter access modifier

        /// <summary>
        /// Editing mode is set first; registered user-input processors can then stop the rest if
        /// they require processing and it fails. While an editing event is already being handled
        /// only the keyboard is shown. Otherwise the keyboard is shown for an editable box, and
        /// ValueEditing, start-editing handlers, OnVerifyDataNeeded and GetTextFocus are raised in
        /// that order.
        /// </summary>
        private void SmartEditBox_GotFocus(object sender, EventArgs e)
        {
            UserInputProcessEventArgs oUIP = null;
            this.IsInEditingMode = true;//This is so certain text box does not get odd feedback both when it gaining control. The IO Framework will then continue to follow its initialization code.
            // A read-only box hides its caret, so the focused box gives no sign of accepting
            // input.
            if (this.ReadOnly)
                Win32Helper.HideCaret(this.m_SmartEditBox.Handle);

            if (HasUserInputProcessListeners)
            {
                oUIP = new UserInputProcessEventArgs();
                OnUserInputProcess(this.m_SmartEditBox, oUIP);
                if (oUIP.ProcessRequired && !oUIP.ProcessSucceeded)
                    return;
            }

            if (this.IsHandlingEditingEvent)
            {
                if (!this.ReadOnly)
                {
                    VGABaseForm mf = this.FindForm();
                    BaseUIControlFactory.TempShowKeyboard(mf, IsNumeric ? KeyboardType.Num : KeyboardType.NOR);
                }
                return;
            }

            if (!this.ReadOnly)
            {
                VGABaseForm mf = this.FindForm();
                BaseUIControlFactory.TempShowKeyboard(mf, IsNumeric ? KeyboardType.Num : KeyboardType.NOR);
            }

            if (null != this.ValueEditing)
                this.ValueEditing(sender, e);

            NotifyStartEditingEventHandlers(this, new StartEditingEventArgs(NextPanelActionType.None));

            if (null != this.OnVerifyDataNeeded)
                this.OnVerifyDataNeeded(this.m_SmartEditBox, null);

            // The selection is cleared through BeginInvoke, so it runs after this focus handling
            // has finished instead of inside it.
            BeginInvoke(new EventHandler(SelectNone), new object[] { this.m_SmartEditBox, new EventArgs() });
            if (null != this.GetTextFocus)
                this.GetTextFocus(this.m_SmartEditBox, new EventArgs());
        }

        private void SelectNone(object sender, EventArgs e)
        {
            ((SmartTextBox)sender).Select(0, 0);
        }

        private void VGAUITextBoxControl_LostFocus(object sender, EventArgs e)
        {
            // Editing mode is cleared before notifying, so ValueEdited and LostTextFocus handlers
            // already see IsInEditingMode as false.
            this.IsInEditingMode = false;
            if (null != this.ValueEdited)
                this.ValueEdited(sender, e);

            if (null != this.LostTextFocus)
                this.LostTextFocus(this.m_SmartEditBox, new EventArgs());
        }

        private void DataVerificationHandler(object sender, DataVerificationEventArgs args)
        {
            // Re-raises the inner box's event with the box as sender and the arguments unchanged.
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
            // The label must match the whole text, while the value only has to contain it; with
            // case-insensitive search, label "Name" matches "name" and value "North" matches "or".
            var textComparision = caseSensitive ? StringComparison.InvariantCulture : StringComparison.InvariantCultureIgnoreCase;

            //Check whether it is the label text
            if (string.Compare(this.LabelText.ToUSEnglish(),
                             textInEnglish,
                             textComparision) == 0)
                return true;

            //Check whether the value contains the text
            if (this.ValueText.ToUSEnglish().IndexOf(textInEnglish, 0, textComparision) >= 0)
                return true;

            // Falls back to the base search only when neither the label nor the value matched.
            return base.DoesTextExist(textInEnglish, caseSensitive);
        }

        public void AddRightSideControl(IGCUIControl control)
        {
            //Not used for VGA
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two children with starting sizes and positions that RefreshDisplay replaces;
        /// the focus handlers wired here are what switch editing mode on and off.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_SmartLabel = new SmartLabel();
            this.m_SmartEditBox = new SmartTextBox();
            this.SuspendLayout();
            //
            // m_SmartLabel
            //
            this.m_SmartLabel.FontCategory = GUISettings.FontRole.Label;
            this.m_SmartLabel.ForeColor = Color.Black;
            this.m_SmartLabel.BackColor = GUISettings.ControlBackgroundColor;
            this.m_SmartLabel.Location = new Point(0, 0);
            this.m_SmartLabel.Name = StringLookup.Decrypt("", 61879);
            this.m_SmartLabel.Size = new Size(119, 21);
            //
            // m_SmartEditBox
            //
            this.m_SmartEditBox.BackColor = Color.White;
            this.m_SmartEditBox.FontSetting = GUISettings.FontRole.TextBox;
            this.m_SmartEditBox.ForeColor = Color.Black;
            this.m_SmartEditBox.Location = new Point(145, 0);
            this.m_SmartEditBox.Name = StringLookup.Decrypt("", 59063);
            this.m_SmartEditBox.Size = new Size(84, 21);
            this.m_SmartEditBox.TabIndex = 0;
            this.m_SmartEditBox.GotFocus += new EventHandler(this.SmartEditBox_GotFocus);
            this.m_SmartEditBox.LostFocus += new EventHandler(this.VGAUITextBoxControl_LostFocus);
            //
            // VGAUITextBoxControl
            //
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = GUISettings.ControlBackgroundColor;
            this.Controls.Add(this.m_SmartEditBox);
            this.Controls.Add(this.m_SmartLabel);
            this.ForeColor = SystemColors.ActiveBorder;
            this.Name = StringLookup.Decrypt("", 59967);
            this.Size = new Size(236, 20);
            this.ResumeLayout(false);
        }
    }
}
