/*
 * Pairs a caption with a hosted value control. The caption is shown either as a checkbox or as a
 * plain label, and when the checkbox is used its state enables or disables the value control. Init
 * must run before RefreshDisplay, the automation members or a checkbox click, because each of them
 * uses ValueControl. RefreshDisplay always sizes the checkbox for a non-empty caption, even when
 * the plain label is the one shown. It then places the value control beside the caption, or
 * right-aligned under it when the row is too narrow, and sets the container height to fit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using Brimeto.SCS900.Data;
using Brimeto.Notelib;
using Microsoft.WindowsCE.Forms;
using Brimeto.SCS900.UI.VGA;
using Brimeto.SCS900.Testing.API;
using Brimeto.SCS900.Resources;

namespace Brimeto.SCS900.UI.VGA
{
    public class VGALabelValueControl : VGAContainerControl, IGCLabeledValueControl, IGCCheckableControl
    {
        private NLSmartString _labelText = NLSmartString.Empty;
        private IContainer components;
        private SmartLabel label;
        private VGACheckbox check;

        public NLSmartString LabelText
        {
            get { return _labelText; }
            set
            {
                _labelText = value;
                // The checkbox gets the formatted text first and the label copies it, so both
                // captions carry the same string after each assignment.
                check.Text = SCS900Strings.ValueLabelFormat(_labelText);
                label.SmartText = check.SmartText;
            }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "Brimeto.SCS900.UI.VGA.CFString.LoadSmartString(System.String)",
            Justification="Requires unknown transformation")]
        protected override string GetDefaultAutomationName()
        {
            return LabelText.ToUSEnglish();
        }

        VGAUIBaseControl _valueControl;
        public VGAUIBaseControl ValueControl
        {
            get { return _valueControl; }
            private set { _valueControl = value; }
        }
        IGCUIControl IGCLabeledValueControl.ValueControl
        {
            get { return ValueControl; }
        }

        bool _displayCheckbox = false;
        public bool DisplayCheckbox
        {
            get { return _displayCheckbox; }
            set { _displayCheckbox = value; }
        }
        public bool Checked
        {
            get { return check.Checked; }
            set { check.Checked = value; }
        }
        public Control ActiveLabelControl
        {
            get
            {
                // Only the control returned here is made visible and sized by RefreshDisplay.
                if (DisplayCheckbox == true) return check;
                else return label;
            }
        }

        public VGALabelValueControl()
        {
            InitializeComponent();

            check.Text = NLSmartString.Empty;
            label.SmartText = NLSmartString.Empty;
            ValueWidthType = UIControlWidthType.DynamicFit;
            DisplayCheckbox = true;
            // A checked box means the value control will be enabled once RefreshDisplay runs.
            Checked = true;
            this.check.Click += new EventHandler(checker_Click);
        }

        public override bool AutomationSetCheckbox(TestElementReference reference, int value)
        {
            Focus();
            // Any non-zero value checks the box. The enabled state is synced here as well, because
            // the only shown handler that syncs it is the checkbox's Click.
            Checked = value != 0;
            ValueControl.Enabled = Checked;
            return true;
        }

        public override int? AutomationGetCheckbox(TestElementReference reference)
        {
            return Checked ? 1 : 0;
        }

        public override IEnumerable<ITestElementReference> FindMatchingControls(string id)
        {
            // Matches only while the checkbox is the visible caption, comparing the id against the
            // unformatted label text.
            if (DisplayCheckbox == true && TestElementReference.IsMatch(id, new NLSmartString[] { _labelText }))
            {
                yield return TestElementReference.Create((ITestableControl)this, id);
            }
        }

		public override bool ForEachChildControl(Func<VGAUIBaseControl, bool> action)
		{
			// The value control is offered to the action first, and a true result stops the walk
			// before the base children are visited.
			if (action(ValueControl) == true)
				return true;
			
			return base.ForEachChildControl(action);
		}

        void checker_Click(object sender, EventArgs e)
        {
            ValueControl.Enabled = check.Checked;
        }

        public void Init(NLSmartString labelText, IGCUIControl control)
        {
            LabelText = labelText;
            // The control must derive from VGAUIBaseControl, since it is linked back to this
            // caption and added as a child.
            ValueControl = control as VGAUIBaseControl;
            ValueControl.LabeledBy = this;
            AddControl(ValueControl);
        }

        bool _leftAlignBox = false;
        public bool LeftAlignBox
        {
            get { return _leftAlignBox; }
            set { _leftAlignBox = value; }
        }

        UIControlWidthType _valueWidthType;
        public UIControlWidthType ValueWidthType
        {
            get { return _valueWidthType; }
            set { _valueWidthType = value; }
        }

        /// <summary>
        /// Special version of RefreshDisplay that clarifies the vertical placement of child elements.
        /// </summary>
        public override void RefreshDisplay()
        {
            label.Visible = !DisplayCheckbox;
            check.Visible = DisplayCheckbox;
            ValueControl.Enabled = Checked;
            // Layout starts at the full allowed width, and LeftAlignBox may shrink it later.
            Width = MaximumSize.Width;

            // Fixed width types are resolved now. Infinite must wait until the caption width is
            // known.
            if (ValueWidthType != UIControlWidthType.Infinite)
            {
                ValueControl.Width = GetWidthFromWidthType(ValueWidthType);
            }

            // An empty caption has zero width, which the placement below treats as putting the
            // value at the caption's origin.
            ActiveLabelControl.Width = 0;
            if (LabelText.IsEmpty() == false)
            {
                // The checkbox lays itself out within the container width and its size is copied
                // to the active caption. The plain label is then narrowed to its measured text.
                ActiveLabelControl.Width = int.MaxValue;
                Rectangle labelRect = new Rectangle(ActiveLabelControl.Left, ActiveLabelControl.Top, ActiveLabelControl.Width, ActiveLabelControl.Height);
                check.MaximumSize = new Size(Width, int.MaxValue);
                check.RefreshDisplay();
                ActiveLabelControl.Size = check.Size;
                if (DisplayCheckbox == false)
                {
                    ActiveLabelControl.Width = CFString.MeasureString(ActiveLabelControl, ActiveLabelControl.Text, labelRect, false).Width;
                }
            }

            if (ValueWidthType == UIControlWidthType.Infinite)
            {
                // The value control fills the rest of the row. With Width 236, the caption at X 0
                // with width 100, and XInterval 4, the value control gets 132.
                ValueControl.Width = Width - ActiveLabelControl.Width - ActiveLabelControl.Location.X - XInterval;
            }

            Point labelLocation = ActiveLabelControl.Location;
            // Using the same caption and XInterval 4, a value control 140 wide needs 244, which is
            // more than 236, so it drops below the caption.
            if (labelLocation.X + ActiveLabelControl.Width + XInterval + ValueControl.Width > Width)
            {
                // Not enough room beside the label: put the value right-aligned below it.
                ValueControl.Location = new Point(Size.Width - ValueControl.Size.Width, labelLocation.Y + ActiveLabelControl.Height + YInterval);
            }
            else if (ActiveLabelControl.Width == 0)
            {
                ValueControl.Location = new Point(labelLocation.X, labelLocation.Y);
            }
            else if (LeftAlignBox == true)
            {
                ValueControl.Location = new Point(labelLocation.X + ActiveLabelControl.Width + XInterval, labelLocation.Y);
            }
            else
            {
                ValueControl.Location = new Point(Size.Width - ValueControl.Size.Width, labelLocation.Y);
            }

            if (LeftAlignBox == true)
            {
                // Left-aligned layout shrinks the container so it ends at the value control's
                // right edge.
                Width = ValueControl.Right;
            }

            Height = ValueControl.Location.Y + Math.Max(ActiveLabelControl.Height, ValueControl.Height) + YMargin;
            // The value control is capped at the size reserved here before it lays itself out.
            ValueControl.MaximumSize = new Size(ValueControl.Width, ValueControl.Height);
            ValueControl.RefreshDisplay();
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
        /// Both caption controls start at the origin with the same size. RefreshDisplay shows only
        /// one of them.
        /// </summary>
        private void InitializeComponent()
        {
            this.label = new SmartLabel();
            this.check = new VGACheckbox();
            this.SuspendLayout();

            this.label.FontCategory = GUISettings.FontRole.ControlText;
            this.label.ForeColor = System.Drawing.Color.Black;
            this.label.BackColor = GUISettings.ControlBackgroundColor;
            this.label.Location = new System.Drawing.Point(0, 0);
            this.label.Name = StringLookup.Decrypt("", 61328);
            this.label.Size = new System.Drawing.Size(119, 21);

            this.check.FontSizeSetting = GUISettings.FontRole.ControlText;
            this.check.ForeColor = System.Drawing.Color.Black;
            this.check.BackColor = GUISettings.ControlBackgroundColor;
            this.check.Location = new System.Drawing.Point(0, 0);
            this.check.Name = StringLookup.Decrypt("", 60593);
            this.check.Size = new System.Drawing.Size(119, 21);

            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = GUISettings.ControlBackgroundColor;
            this.Controls.Add(this.label);
            this.Controls.Add(this.check);
            this.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.Name = StringLookup.Decrypt("", 58148);
            this.Size = new System.Drawing.Size(236, 20);
            this.ResumeLayout(false);
        }
    }
}
