/*
 * Shows a caption label next to a framed value field with an icon, and raises ButtonClicked when
 * the frame, the value text or the icon is clicked. Setting LabelText, ValueText or ValueWidthType
 * does not lay anything out; RefreshDisplay must run afterwards to measure both texts, size the
 * frame from the width type, and place the frame beside the label or on a row below it. OnPaint
 * then draws a black outline around the frame, so it depends on the layout RefreshDisplay left
 * behind. Test automation finds the control by its label text, or by its value text when there is
 * no label; it reads Visible and Enabled and clicks through a queued call on the UI thread.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.WindowsCE.Forms;

using Brimeto.SCS900.Data.DataManagement;
using Brimeto.SCS900.Driver.GPS;
using Brimeto.SCS900.Map;
using Brimeto.SCS900.UI;

using Brimeto.SCS900.Testing.API;

using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Resources.Strings;

#endregion


namespace Brimeto.SCS900.UI.VGA
{
    public class VGAWorkflowButton : VGAUIBaseControl, IGCUIControl, IDisposable, ITestableElement, IGCClickableTextControl
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is released here, and the null check covers the field's
            // null default.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VGAWorkflowButton));
            this.m_Label = new SmartLabel();
            this.m_Value = new SmartLabel();
            this.m_BlackBorder = new System.Windows.Forms.Panel();
            this.m_Bitmap = new System.Windows.Forms.PictureBox();
            this.m_BlackBorder.SuspendLayout();
            this.SuspendLayout();
            this.m_Label.FontCategory = GUISettings.FontRole.Label;
            this.m_Label.ForeColor = System.Drawing.Color.Black;
            this.m_Label.Location = new System.Drawing.Point(0, 0);
            this.m_Label.Name = "m_Label";
            this.m_Label.Size = new System.Drawing.Size(119, 21);
            this.m_Value.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(209)), ((System.Byte)(209)), ((System.Byte)(209)));
            this.m_Value.FontCategory = GUISettings.FontRole.Normal;
            this.m_Value.Location = new System.Drawing.Point(0, 0);
            this.m_Value.Name = "m_Value";
            this.m_Value.Size = new System.Drawing.Size(151, 20);
            this.m_Value.Click += new System.EventHandler(this.Bitmap_DoubleClick);
            this.m_BlackBorder.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(209)), ((System.Byte)(209)), ((System.Byte)(209)));
            this.m_BlackBorder.Controls.Add(this.m_Bitmap);
            this.m_BlackBorder.Controls.Add(this.m_Value);
            this.m_BlackBorder.Location = new System.Drawing.Point(88, 3);
            this.m_BlackBorder.Name = "m_BlackBorder";
            this.m_BlackBorder.Size = new System.Drawing.Size(177, 18);
            this.m_BlackBorder.Click += new System.EventHandler(this.Bitmap_Click);
            this.m_Bitmap.Image = (System.Drawing.Image)(resources.GetObject("m_Bitmap.Image"));
            this.m_Bitmap.Location = new System.Drawing.Point(150, 0);
            this.m_Bitmap.Name = "m_Bitmap";
            this.m_Bitmap.Size = new System.Drawing.Size(21, 20);
            this.m_Bitmap.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.m_Bitmap.Click += new System.EventHandler(this.Bitmap_DoubleClick);
            this.m_Bitmap.DoubleClick += new System.EventHandler(this.Bitmap_DoubleClick);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = GUISettings.ControlBackgroundColor;
            this.Controls.Add(this.m_BlackBorder);
            this.Controls.Add(this.m_Label);
            this.Name = "VGAWorkflowButton";
            this.Size = new System.Drawing.Size(268, 43);
            this.m_BlackBorder.ResumeLayout(false);
            this.ResumeLayout(false);
        }			
		#endregion

        #region Member data
        private System.ComponentModel.IContainer components = null;
        private SmartLabel m_Label = null;
        private SmartLabel m_Value = null;
        private System.Windows.Forms.Panel m_BlackBorder = null;
        private System.Windows.Forms.PictureBox m_Bitmap = null;
        /// <summary>
        /// Holds the raw label text, while m_Label shows the formatted form from ValueLabelFormat,
        /// so automation names and test matching use the unformatted text.
        /// </summary>
        Brimeto.Notelib.NLSmartString m_LabelText;
        /// <summary>
        /// Only read by RefreshDisplay, so a new width type has no visible effect until the next
        /// refresh.
        /// </summary>
        private UIControlWidthType m_ValueWidthType;
        #endregion

        /// <summary>
        /// Raised with a null sender and null event args, so handlers cannot rely on either.
        /// </summary>
        public event EventHandler ButtonClicked;

        /// <summary>
        /// Thickness of the outline drawn in OnPaint, also used as the inset between the value area
        /// and the frame during layout.
        /// </summary>
        private int BorderLineWidth
        {
            get { return 2; }
        }
       
        public Brimeto.Notelib.NLSmartString LabelSmartText
        {
            get { return m_LabelText; }
            private set { m_LabelText = value; }
        }
        
        #region Public properties
        /// <summary>
        /// The setter stores the raw text and updates the label's displayed text, but the label's
        /// size and position keep their old values until RefreshDisplay runs.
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
                this.m_Label.SmartText = SCS900Strings.ValueLabelFormat(value);
            }
        }
        /// <summary>
        /// Has no backing field; the text lives only in m_Value.
        /// </summary>
        public Brimeto.Notelib.NLSmartString ValueText
        {
            get
            {
                return m_Value.SmartText;
            }
            set
            {
                m_Value.SmartText = value;     
            }
        }
        #endregion

        #region Public methods
        public VGAWorkflowButton()
        {
            InitializeComponent();
            // Narrow is the default width type; the designer sizes stay in effect until
            // RefreshDisplay is called.
            this.ValueWidthType = UIControlWidthType.Narrow;
        }
        protected override string GetDefaultAutomationName()
        {
            // Uses the unformatted label text rendered in US English as the automation name.
            return this.LabelSmartText.ToUSEnglish();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Grows the frame bounds outward by one pixel on the top and left; for the designer
            // frame at (88,3) sized 177x18 this gives (87,2) sized 178x19.
            Rectangle rectBlkBorder = new Rectangle(m_BlackBorder.Left - BorderLineWidth + 1, m_BlackBorder.Top - BorderLineWidth + 1, m_BlackBorder.Width + BorderLineWidth - 1, m_BlackBorder.Height+ BorderLineWidth - 1);//Draw rectangle for outline
            using (Pen p = new Pen(Color.Black, 2))
                e.Graphics.DrawRectangle(p, rectBlkBorder);
                    
        }
        // Get/Set the width type for the value area of the control
        public UIControlWidthType ValueWidthType
        {
            get
            {
                return this.m_ValueWidthType;
            }
            set
            {
                this.m_ValueWidthType = value;
            }
        }

        /// <summary>
        /// Layout runs in this order: value area width, label size, value size, frame height, icon
        /// position, frame position, and then the control height.
        /// </summary>
        public override void RefreshDisplay()
        {
            this.RemoveTextFitReports();
            // Layout starts from the maximum width, and the wrap test below is made against that
            // width.
            this.Width = this.MaximumSize.Width;

            // Size value and label fields

            int valueAreaWidth = GetWidthFromWidthType(this.ValueWidthType);

            //Determine height and width needed to display the control
            this.m_Label.Width = 0;
            // The frame takes the value area width minus two outline widths, leaving room for the
            // outline on both sides.
            this.m_BlackBorder.Width = valueAreaWidth - BorderLineWidth * 2;
            if (!this.LabelText.IsEmpty())
            {
                // An unlimited width keeps the measurement from being bounded by the label's
                // current width; the label is then resized to exactly the measured size.
                this.m_Label.Width = int.MaxValue;
                Rectangle labelBounds = new Rectangle(this.m_Label.Left, this.m_Label.Top, 
                    this.m_Label.Width, this.m_Label.Height);
                Size labelNeeded = CFString.MeasureString(this.m_Label, this.m_Label.Text, labelBounds, false);

                this.m_Label.Size = new Size(labelNeeded.Width, labelNeeded.Height);

                // Both the measured need and the client area come from after the resize, so this
                // reports against the label's final size.
                ReportTextFitAgainstSize(this.LabelText, this.m_Label.ClientRectangle, labelNeeded);
            }
            // With empty value text the value width stays 0 and valueNeeded stays Size.Empty.
            this.m_Value.Width = 0;
            Size valueNeeded = Size.Empty;
            if (!this.ValueText.IsEmpty())
            {
                this.m_Value.Width = int.MaxValue;
                Rectangle valRect = new Rectangle(this.m_Value.Left, this.m_Value.Top,
                    this.m_Value.Width, this.m_Value.Height);
                valueNeeded = CFString.MeasureString(this.m_Value, this.m_Value.Text, valRect, false);
                m_Value.Size = new Size(valueNeeded.Width, valueNeeded.Height);            
            }
            // A height of at least 35 gives the frame room for the 25x25 icon whatever the text
            // measured.
            this.m_Value.Height = Math.Max(m_Value.Height, 35);
            this.m_BlackBorder.Height = m_Value.Height;
            
            this.m_Bitmap.Size = new Size(25, 25);
            // The icon sits right-aligned in the frame and is centred vertically; with a frame
            // height of 35 its Y is (35-25)/2 = 5, and its X is the frame width minus 26.
            this.m_Bitmap.Location = new Point(this.m_BlackBorder.Width - m_Bitmap.Width - 1, (this.m_BlackBorder.Height - m_Bitmap.Height) / 2);
            this.m_Value.Location = new Point(0, 0);
            // This overrides the measured value width: the text gets the frame width minus the
            // icon and one pixel, so the fit report below compares that clipped area with the
            // measured need.
            this.m_Value.Width = this.m_BlackBorder.Width - m_Bitmap.Width - 1;

            if (this.ValueText.IsEmpty() == false)
            {
                ReportTextFitAgainstSize(this.ValueText, this.m_Value.ClientRectangle, valueNeeded);
            }

            // Position value and label fields
            Point labelPoint = this.m_Label.Location;

            // The frame moves to its own row when the label's right edge, plus the gap, plus the
            // value area runs past the control width. It is then right-aligned and placed under
            // the label, below the label height, YInterval and the outline.
            if (labelPoint.X + this.m_Label.Width + this.XInterval +
                valueAreaWidth > this.Width)
            {
                this.m_BlackBorder.Location = new Point(this.Width - valueAreaWidth + BorderLineWidth,
                    labelPoint.Y + m_Label.Height + YInterval + BorderLineWidth + 1);
            }
            else
            {
                // The label width is zero when there is no label text, as set above, and in that
                // case the frame starts at the label's X instead of being right-aligned.
                bool bUseLabelSize = m_Label.Width == 0 ? true : false; //If label is empty, align with the label position
                if (bUseLabelSize)
                {
                    this.m_BlackBorder.Location = new Point(labelPoint.X, BorderLineWidth);
                }
                else
                {
                    // The frame shares the label row, right-aligned and inset by the outline
                    // width.
                    this.m_BlackBorder.Location = new Point(Width - valueAreaWidth + BorderLineWidth, BorderLineWidth);
                }
            }

            Point fieldPoint = this.m_BlackBorder.Location;
            // The control ends one outline width below the frame, so the bottom edge of the
            // outline stays inside the control.
            this.Height = fieldPoint.Y +
                this.m_BlackBorder.Height + this.BorderLineWidth;
        }
        #endregion

        #region Triggers

        private void OnButtonClicked()
        {
            // The check skips raising the event when nothing is subscribed.
            if (this.ButtonClicked != null)
            {
                this.ButtonClicked(null, null);
            }
        }

        /// <summary>
        /// Despite its name, this handler is wired to the value label's Click and to both Click and
        /// DoubleClick of the icon.
        /// </summary>
        private void Bitmap_DoubleClick(object sender, EventArgs e)
        {
            OnButtonClicked();
        }

        /// <summary>
        /// Wired to the frame panel's Click only.
        /// </summary>
        private void Bitmap_Click(object sender, EventArgs e)
        {
            OnButtonClicked();
        }
        #endregion

        #region ITestableElement Members

        /// <summary>
        /// Label text takes priority: the value text is matched only when the label is null or
        /// empty, so at most one reference is yielded.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<ITestElementReference> FindMatchingControls(string id)
        {
            if (!Brimeto.Notelib.NLSmartString.IsNullOrEmpty(this.LabelText))
            {
                if (TestElementReference.IsMatch(id, new[] { this.LabelText }))
                {
                    yield return TestElementReference.Create(this, id);
                }
            }
            else if (!Brimeto.Notelib.NLSmartString.IsNullOrEmpty(this.ValueText))
            {
                if (TestElementReference.IsMatch(id, new[] { this.ValueText }))
                {
                    yield return TestElementReference.Create(this, id);
                }
            }
        }

        #endregion



        #region IGCUIControl Members

        /// <summary>
        /// These explicit interface members forward each IGCUIControl property and event directly
        /// to the control's own member of the same name.
        /// </summary>
        System.Drawing.Point IGCUIControl.Location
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

        System.Drawing.Size IGCUIControl.Size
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

        System.Drawing.Rectangle IGCUIControl.Bounds
        {
            get
            {
                return this.Bounds;
            }
            set
            {
                this.Bounds = value;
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

        System.Drawing.Rectangle IGCUIControl.ClientRectangle
        {
            get
            {
                return base.ClientRectangle;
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

        event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseMove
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

        event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseDown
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

        event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseUp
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

        event System.Windows.Forms.KeyEventHandler IGCUIControl.KeyDown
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

        event System.Windows.Forms.KeyEventHandler IGCUIControl.KeyUp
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

        #endregion

        #region IGCClickableTextControl Members

        public override bool AutomationClickButton(TestElementReference reference, int itemNo)
        {
            
            // The click is queued onto the UI thread, and true is returned before any
            // ButtonClicked handler has run; reference and itemNo are ignored.
            this.BeginInvoke(new Action(PerformClick));
            return true;
        }

        private void PerformClick()
        {
            OnButtonClicked();
        }

        public override bool AutomationGetControlProperty(TestElementReference reference, UIControlProperty property, 
            int itemNo, out object value)
        {
            // Only Visible and Enabled are supported, and any other property throws instead of
            // returning false.
            switch(property)
            {
                case UIControlProperty.Visible:
                    value = this.Visible;
                    break;
                case UIControlProperty.Enabled:
                    value = this.Enabled;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("property");
            }
            return true;
        }

        public override string AutomationGetItemValue(TestElementReference reference)
        {
            // A null value text is reported as an empty string.
            return this.ValueText == null ? String.Empty : this.ValueText.ToUSEnglish();
        }

        #endregion

    }






}
