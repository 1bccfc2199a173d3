/*
 * A composite numeric entry row: a label, then a minus button, a text box and a plus button. Plus
 * and minus clicks are queued with BeginInvoke, then run the verification subscribers, and call
 * the plus or minus subscribers only when verification succeeds. Verify, cancel and next-control
 * events raised by the text box are passed straight on to this control's subscribers. Gaining
 * focus enters editing mode, runs an optional input preprocessing step, shows the numeric keyboard
 * and selects the whole text; losing focus hides the keyboard. RefreshDisplay places the row
 * beside the label when it fits, otherwise below it.
 */
namespace Brimeto.SCS900.UI.VGA
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Notelib;
    using SCS900.Resources;
    using Brimeto.SCS900.Testing.API;

    public class VGAEnterStationControl : VGAUIBaseControl, IGCUIControl, IDisposable, ITestableElement, IDataVerificationInitiator, IGCEnterStationControl
    {
        /// <summary>
        /// Set true by both button click paths and cleared again by the constructor and by the
        /// queued selection step in SmartTextBox_GotFocus.
        /// </summary>
        private bool _bDisabledForPressPlus = false;
        /// <summary>
        /// Backing delegates for the public events below; each is raised only after a null check,
        /// so an event with no subscribers is silently skipped.
        /// </summary>
        private EventHandler _PlusButtonHandler;
        private EventHandler _MinusButtonHandler;
        private DataVerificationEventHandler _VerificationHandler;
        private CancelVerificationEventHandler _CancelVerificationHandler;
        private NextControlEventHandler _GoToNextControlHandler;
        private EventHandler _VerifyDataNeededHandler;
        private UserInputProcessEventHandler _UserInputProcessHandler;
        private IContainer components = null;
        private SmartTextBox _stationBox;
        private VGABitmapButton _plusBtn;
        private VGABitmapButton _minusBtn;
        private SmartLabel vgaLabel;
        private bool _bInEditingMode;
        /// <summary>
        /// Holds the unformatted label text; the visible label gets the formatted form from
        /// LabelText's setter.
        /// </summary>
        private NLSmartString vgaLabelSmartText = NLSmartString.Empty;

        public Brimeto.Notelib.NLSmartString LabelSmartText
        {
            get
            {
                return vgaLabelSmartText;
            }
            private set
            {
                vgaLabelSmartText = value;
            }
        }

        /// <summary>
        /// The getter returns the raw value, while the setter also pushes
        /// SCS900Strings.ValueLabelFormat(value) to the label, so what is displayed can differ from
        /// what is read back.
        /// </summary>
        public Brimeto.Notelib.NLSmartString LabelText
        {
            get
            {
                return LabelSmartText;
            }
            set
            {
                LabelSmartText = value;
                vgaLabel.SmartText = SCS900Strings.ValueLabelFormat(value);
            }
        }

        public bool IsInEditingMode
        {
            get
            {
                return _bInEditingMode;
            }
            private set
            {
                _bInEditingMode = value;
            }
        }

        /// <summary>
        /// Reads and writes the text box directly; setting it here raises none of this control's
        /// verification events.
        /// </summary>
        public Brimeto.Notelib.NLSmartString CurrentStation
        {
            get
            {
                return _stationBox.SmartText;
            }
            set
            {
                _stationBox.SmartText = value;
            }
        }

        /// <summary>
        /// Set by the constructor from the screen orientation and turned into a pixel width by
        /// RefreshDisplay.
        /// </summary>
        public UIControlWidthType EditBoxWidthType
        {
            get;
            set;
        }

        /// <summary>
        /// When true, RefreshDisplay places the row right after the label and shrinks the control
        /// to end just after the plus button.
        /// </summary>
        public bool LeftAlignBox
        {
            get;
            set;
        }

        /// <summary>
        /// True only while the box has focus and someone is subscribed to OnVerifyDataNeeded; false
        /// in every other case.
        /// </summary>
        internal override bool IsLayoutDeferred
        {
            get
            {
                if (!IsInEditingMode)
                    return false;
                if (_VerifyDataNeededHandler == null)
                    return false;
                return true;
            }
        }
        /// <summary>
        /// Custom accessors keep subscribers in the private delegate fields so the click and
        /// forwarding handlers can invoke them directly.
        /// </summary>
        public event System.EventHandler OnPlusButton
        {
            add
            {
                _PlusButtonHandler += value;
            }
            remove
            {
                _PlusButtonHandler -= value;
            }
        }
        public event System.EventHandler OnMinusButton
        {
            add
            {
                _MinusButtonHandler += value;
            }
            remove
            {
                _MinusButtonHandler -= value;
            }
        }
        public event DataVerificationEventHandler OnVerifyData
        {
            add
            {
                _VerificationHandler += value;
            }
            remove
            {
                _VerificationHandler -= value;
            }
        }
        public event CancelVerificationEventHandler OnCancelVerification
        {
            add
            {
                _CancelVerificationHandler += value;
            }
            remove
            {
                _CancelVerificationHandler -= value;
            }
        }
        public event NextControlEventHandler OnGoToNextControl
        {
            add
            {
                _GoToNextControlHandler += value;
            }
            remove
            {
                _GoToNextControlHandler -= value;
            }
        }
        public event System.EventHandler OnVerifyDataNeeded
        {
            add
            {
                _VerifyDataNeededHandler += value;
            }
            remove
            {
                _VerifyDataNeededHandler -= value;
            }
        }
        public event UserInputProcessEventHandler UserInputProcessHandler
        {
            add
            {
                _UserInputProcessHandler += value;
            }
            remove
            {
                _UserInputProcessHandler -= value;
            }
        }

        /// <summary>
        /// The IGCUIControl members below map one to one onto the matching Control members.
        /// </summary>
        bool IGCUIControl.Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        bool IGCUIControl.Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        bool IGCUIControl.Capture
        {
            get
            {
                return base.Capture;
            }
            set
            {
                base.Capture = value;
            }
        }

        bool IGCUIControl.TabStop
        {
            get
            {
                return base.TabStop;
            }
            set
            {
                base.TabStop = value;
            }
        }

        int IGCUIControl.TabIndex
        {
            get
            {
                return base.TabIndex;
            }
            set
            {
                base.TabIndex = value;
            }
        }

        Rectangle IGCUIControl.ClientRectangle
        {
            get
            {
                return base.ClientRectangle;
            }
        }

        Point IGCUIControl.Location
        {
            get
            {
                return this.Location;
            }
            set
            {
                this.Location = value;
            }
        }

        Size IGCUIControl.Size
        {
            get
            {
                return this.Size;
            }
            set
            {
                this.Size = value;
            }
        }

        Rectangle IGCUIControl.Bounds
        {
            get
            {
                return base.Bounds;
            }
            set
            {
                base.Bounds = value;
            }
        }

        int IGCUIControl.Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }

        int IGCUIControl.Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }

        event System.Windows.Forms.PaintEventHandler IGCUIControl.Paint
        {
            add
            {
                base.Paint += value;
            }

            remove
            {
                base.Paint -= value;
            }
        }

        event MouseEventHandler IGCUIControl.MouseMove
        {
            add
            {
                base.MouseMove += value;
            }

            remove
            {
                base.MouseMove -= value;
            }
        }

        event MouseEventHandler IGCUIControl.MouseDown
        {
            add
            {
                base.MouseDown += value;
            }

            remove
            {
                base.MouseDown -= value;
            }
        }

        event MouseEventHandler IGCUIControl.MouseUp
        {
            add
            {
                base.MouseUp += value;
            }

            remove
            {
                base.MouseUp -= value;
            }
        }

        event KeyEventHandler IGCUIControl.KeyDown
        {
            add
            {
                base.KeyDown += value;
            }

            remove
            {
                base.KeyDown -= value;
            }
        }

        event KeyEventHandler IGCUIControl.KeyUp
        {
            add
            {
                base.KeyUp += value;
            }

            remove
            {
                base.KeyUp -= value;
            }
        }

        /// <summary>
        /// InitializeComponent must run first, because every following line uses the child controls
        /// it creates.
        /// </summary>
        public VGAEnterStationControl()
        {
            this.InitializeComponent();
            if (BaseUIControlFactory.Portrait)
                this.EditBoxWidthType = UIControlWidthType.Half;
            else
                this.EditBoxWidthType = UIControlWidthType.Third;
            // Each button takes the size of its bitmap, so the widths added up in RefreshDisplay
            // are the image widths.
            this._plusBtn.Size = this._plusBtn.Image.Size;
            this._minusBtn.Size = this._minusBtn.Image.Size;
            _stationBox.OnVerifyData += _stationBox_OnVerifyData;
            _stationBox.OnCancelVerification += _stationBox_OnCancelVerification;
            _stationBox.OnGoToNextControl += _stationBox_OnGoToNextControl;
            this.IsInEditingMode = false;
            this.LeftAlignBox = false;
            // Going through LabelText also sets the label's displayed text from the empty value.
            this.LabelText = NLSmartString.Empty;
            this._bDisabledForPressPlus = false;
        }

        /// <summary>
        /// Example: width 240, label at X 0 measured 80 wide, XInterval 4, buttons 24 and box 80
        /// give stationWidth 128; 0+80+4+128=212 fits, so without LeftAlignBox leftpos is
        /// 240-128-8=104, placing minus at 104, box at 132 and plus at 216 to end at 240; with
        /// LeftAlignBox leftpos is 84 and the width becomes 224.
        /// </summary>
        public override void RefreshDisplay()
        {
            // Earlier text-fit reports are removed before the label is measured and reported again
            // below.
            base.RemoveTextFitReports();
            Rectangle bounds = default;
            int maximum_width = MaximumSize.Width;
            Size s = default;

            // Layout starts from the full maximum width; only the LeftAlignBox branch narrows it
            // afterwards.
            Width = maximum_width;
            _stationBox.Width = GetWidthFromWidthType(this.EditBoxWidthType);
            // A zero label width marks "no label" for the leftpos choices further down.
            vgaLabel.Width = 0;

            if (!NLSmartString.IsNullOrEmpty(this.LabelText))
            {
                // The label is widened to Int32.MaxValue so the measuring rectangle does not cap
                // the text width, then resized to the measured size.
                this.vgaLabel.Width = Int32.MaxValue;
                bounds = new Rectangle(this.vgaLabel.Left, this.vgaLabel.Top, this.vgaLabel.Width, this.vgaLabel.Height);
                s = CFString.MeasureString((Control)vgaLabel, vgaLabel.Text, bounds, false);
                this.vgaLabel.Size = new Size(s.Width, s.Height);
                ReportTextFitAgainstSize(LabelText, this.vgaLabel.ClientRectangle, MaximumSize);
            }
            // Excludes the two XInterval gaps inserted between the buttons and the box, which are
            // added when the children are positioned.
            int stationWidth = _plusBtn.Width + _minusBtn.Width + _stationBox.Width;
            int leftpos;
            int toppos = 0;

            // The row stays on the label's line only if label, one gap and the row together fit
            // inside Width.
            if (this.vgaLabel.Location.X + this.vgaLabel.Width + XInterval + stationWidth <= Width)
            {
                if (LeftAlignBox)
                    leftpos = this.vgaLabel.Width == 0 ? this.vgaLabel.Location.X : this.vgaLabel.Location.X + this.vgaLabel.Width + XInterval;
                else
                    leftpos = this.vgaLabel.Width == 0 ? this.vgaLabel.Location.X : Width - stationWidth - XInterval * 2;
            }
            else
            {
                // Not enough room beside the label, so the station box goes below it.
                toppos = this.vgaLabel.Location.Y + this.vgaLabel.Height + YInterval + 1;
                // On its own line the row is always right-aligned, whatever LeftAlignBox says.
                leftpos = Width - stationWidth - XInterval * 2;
            }

            _minusBtn.Left = leftpos;
            _stationBox.Left = _minusBtn.Right + XInterval;
            _plusBtn.Left = _stationBox.Right + XInterval;
            _minusBtn.Top = toppos;
            _stationBox.Top = toppos;
            _plusBtn.Top = toppos;

            // Without LeftAlignBox the control keeps MaximumSize.Width.
            if (LeftAlignBox)
                this.Width = _plusBtn.Right + XInterval;

            var p = _stationBox.Location;
            // Height covers the taller of the box and the plus button, starting at the row's top
            // offset, plus YMargin.
            this.Height = System.Math.Max(_stationBox.Height, _plusBtn.Height) + p.Y + YMargin;
        }

        /// <summary>
        /// Leaving the box hides the keyboard and ends editing mode, which also makes
        /// IsLayoutDeferred false.
        /// </summary>
        private void SmartTextBox_LostFocus(object sender, EventArgs e)
        {
            BaseUIControlFactory.HideKeyboard(FindForm());
            this.IsInEditingMode = false;
        }

        /// <summary>
        /// Editing mode is set before preprocessing, so an early return below still leaves the
        /// control in editing mode but without keyboard, OnVerifyDataNeeded or text selection.
        /// </summary>
        private void SmartTextBox_GotFocus(object sender, EventArgs e)
        {
            this.IsInEditingMode = true;

            if (_UserInputProcessHandler != null)
            {
                UserInputProcessEventArgs args = new UserInputProcessEventArgs();
                _UserInputProcessHandler(_stationBox, args);
                // Returns early only when processing was required and did not succeed; if the
                // handler reports no processing required, the normal path continues.
                if (args.ProcessRequired && args.ProcessSucceeded == false)
                {
                    return;
                }
            }
            BaseUIControlFactory.TempShowKeyboard(this.FindForm(), KeyboardType.Numeric);

            if (_VerifyDataNeededHandler != null)
            {
                _VerifyDataNeededHandler(_stationBox, null);
            }

            // Queued so that caret reset, scroll and select-all take effect after the focus change
            // has finished; the caret is first moved to the start so the box scrolls to the
            // beginning before everything is selected.
            this.BeginInvoke(new System.EventHandler(delegate // Because we are in the middle of the lost focus operation.
            {
                _stationBox.SelectionStart = 0;
                _stationBox.SelectionLength = 0;
                _stationBox.ScrollToCaret();
                _stationBox.SelectAll();
                _bDisabledForPressPlus = false;
            }), _stationBox, new EventArgs());
        }

        private void OnMinusButton_Click(object sender, EventArgs e)
        {
            // Because we are in the middle of the lost focus operation.
            this.BeginInvoke(new System.EventHandler(MinusButton_Click), sender, e);
        }

        /// <summary>
        /// Runs later on the UI thread with the sender and args captured at the click; the minus
        /// subscribers run only if args1.IsSucceeded is true after the verification subscribers,
        /// and with no verification subscriber the result rests on the args' initial value.
        /// </summary>
        private void MinusButton_Click(object sender, EventArgs e)
        {
            _bDisabledForPressPlus = true;
            DataVerificationEventArgs args1 = new DataVerificationEventArgs(null);

            if (_VerificationHandler != null)
            {
                this._VerificationHandler(_stationBox, args1);
            }

            if (args1.IsSucceeded)
            {
                if (_MinusButtonHandler != null)
                {
                    this._MinusButtonHandler(sender, e);
                    return;
                }
            }
        }

        private void OnPlusButton_Click(object sender, EventArgs e)
        {
            // Because we are in the middle of the lost focus operation.
            this.BeginInvoke(new System.EventHandler(PlusButton_Click), sender, e);
        }

        /// <summary>
        /// Same sequence as MinusButton_Click, ending in the plus subscribers.
        /// </summary>
        private void PlusButton_Click(object sender, EventArgs e)
        {
            _bDisabledForPressPlus = true;
            DataVerificationEventArgs args1 = new DataVerificationEventArgs(null);

            if (_VerificationHandler != null)
            {
                this._VerificationHandler(_stationBox, args1);
            }

            if (args1.IsSucceeded)
            {
                if (_PlusButtonHandler != null)
                {
                    this._PlusButtonHandler(sender, e);
                    return;
                }
            }
        }

        /// <summary>
        /// Verification from the text box goes to the same subscribers the buttons use, with the
        /// sender given by the text box.
        /// </summary>
        private void _stationBox_OnVerifyData(object sender, DataVerificationEventArgs e)
        {
            if (_VerificationHandler != null)
            {
                this._VerificationHandler(sender, e);
            }
        }

        private void _stationBox_OnCancelVerification(object sender, KeyEventArgs e)
        {
            if (_CancelVerificationHandler != null)
                this._CancelVerificationHandler(sender, e);
        }

        private void _stationBox_OnGoToNextControl(object sender, NextControlEventArgs e)
        {
            if (_GoToNextControlHandler != null)
            {
                this._GoToNextControlHandler(sender, e);
            }
        }

        /// <summary>
        /// Focus runs the GotFocus path, DoEvents lets the keyboard appear, then the text is
        /// replaced and a carriage return is sent as keyboard input to the focused box; the method
        /// returns true in every case.
        /// </summary>
        public override bool AutomationSetItemValue(TestElementReference reference, string value)
        {
            Focus();
            Application.DoEvents(); // Allow animation when showing the keyboard
            _stationBox.Text = value;
            NLWinAPI.SendKeyboardAsciiString("\r");
            return true;
        }

        public override string AutomationGetItemValue(TestElementReference reference)
        {
            return _stationBox.Text;
        }

        /// <summary>
        /// Both listening methods are empty; forwarding works through the event fields whether or
        /// not they are called.
        /// </summary>
        public void StartListeningDataVerification()
        {
        }

        public void EndListeningDataVerification()
        {
        }

        /// <summary>
        /// Visits the direct children that are VGAUIBaseControl instances in Controls order and
        /// returns true at the first one the action accepts; if none does, the base implementation
        /// decides the result.
        /// </summary>
        public override bool ForEachChildControl(Func<VGAUIBaseControl, bool> action)
        {
            VGAUIBaseControl control;
            bool quit_flag;

            using (var subcontrols = this.Controls.OfType<VGAUIBaseControl>().GetEnumerator())
            {
                while (subcontrols.MoveNext())
                {
                    control = subcontrols.Current;
                    if (action(control))
                    {
                        quit_flag = true;
                        return quit_flag;
                    }
                }
            }

            return base.ForEachChildControl(action);
        }

        /// <summary>
        /// Uses the raw label text, not the formatted display text, converted to US English.
        /// </summary>
        protected override string GetDefaultAutomationName()
        {
            return this.LabelText.ToUSEnglish();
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
        /// Layout is suspended while the children are set up; the positions and sizes given here
        /// are overwritten by the constructor and RefreshDisplay, and both buttons have TabStop
        /// false so tabbing reaches only the text box.
        /// </summary>
        private void InitializeComponent()
        {
            this._stationBox = new Brimeto.SCS900.UI.VGA.SmartTextBox();
            this._minusBtn = new Brimeto.SCS900.UI.VGA.VGABitmapButton();
            this._plusBtn = new Brimeto.SCS900.UI.VGA.VGABitmapButton();
            this.vgaLabel = new Brimeto.SCS900.UI.VGA.SmartLabel();
            this.SuspendLayout();
            // 
            // _stationBox
            // 
            this._stationBox.Location = new System.Drawing.Point(86, 0);
            this._stationBox.FontSetting = GUISettings.FontRole.Edit;
            this._stationBox.Name = "_stationBox";
            this._stationBox.Size = new System.Drawing.Size(89, 21);
            this._stationBox.TabIndex = 0;
            this._stationBox.GotFocus += new System.EventHandler(this.SmartTextBox_GotFocus);
            this._stationBox.LostFocus += new System.EventHandler(this.SmartTextBox_LostFocus);
            // 
            // _minusBtn
            // 
            this._minusBtn.BackColor = GUISettings.ControlBackgroundColor;
            this._minusBtn.Click += new System.EventHandler(this.OnMinusButton_Click);
            this._minusBtn.HasBorder = false;
            this._minusBtn.SetBitmaps(global::Brimeto.SCS900.Resources.SCS900Bitmaps.Minus_icon, global::Brimeto.SCS900.Resources.SCS900Bitmaps.Pressed_Minus_icon, "", true);
            this._minusBtn.TabStop = false;
            // 
            // _plusBtn
            // 
            this._plusBtn.BackColor = GUISettings.ControlBackgroundColor;
            this._plusBtn.Click += new System.EventHandler(this.OnPlusButton_Click);
            this._plusBtn.HasBorder = false;
            this._plusBtn.SetBitmaps(global::Brimeto.SCS900.Resources.SCS900Bitmaps.Plus_icon, global::Brimeto.SCS900.Resources.SCS900Bitmaps.Pressed_Plus_icon, "", true);
            this._plusBtn.TabStop = false;
            // 
            // vgaLabel
            // 
            this.vgaLabel.Location = new System.Drawing.Point(0, 0);
            this.vgaLabel.FontCategory = GUISettings.FontRole.Label;
            this.vgaLabel.Name = "vgaLabel";
            this.vgaLabel.Size = new System.Drawing.Size(61, 20);
            this.vgaLabel.BackColor = GUISettings.ControlBackgroundColor;
            // 
            // VGAEnterStationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.vgaLabel);
            this.Controls.Add(this._stationBox);
            this.Controls.Add(this._plusBtn);
            this.Controls.Add(this._minusBtn);
            this.Name = "VGAEnterStationControl";
            this.Size = new System.Drawing.Size(201, 21);
            this.BackColor = GUISettings.ControlBackgroundColor;
            this.ResumeLayout(false);

        }
    }
}
