/*
 * Shows a piece of read-only text by hosting a SmartLabel child and resizing itself around the
 * measured text. RefreshDisplay does the sizing: it measures the label text against MaximumSize,
 * either fits the text on one line or wraps it through DetermineLayout, and records a text-fit
 * result for the text that is shown. Left-button mouse events on the label are passed on as this
 * control's own events, so callers can subscribe to the control instead of the child. Test
 * automation reads the text as US English through DoesTextExist and AutomationGetItemValue.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Brimeto.SCS900.UI;
using Brimeto.SCS900.Resources;
using Brimeto.Notelib;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    public class VGAUIStaticTextControl: VGAUIBaseControl, IGCUIControl, IGCStaticTextControl
    {
        #region Member Variables
        /// <summary>
        /// Backing value for TextFontType; the font role actually applied to the label is derived
        /// from it in the setter.
        /// </summary>
        private UIFontType m_titleLabelFontType;
        private bool multiLine; //Indicates that the label contains multiple lines of Text (\n characters).
        #endregion

        #region Constructors

        public VGAUIStaticTextControl()
        {
            // InitializeComponent must run first because every property set below writes through
            // to the label it creates.
            InitializeComponent();

            // A default null text control.
            StaticText = NLSmartString.Empty;

            // Make sure the tab stop isn't set by the underlying window
            TabStop = false;
            // Overrides the FixedSingle border set in InitializeComponent, so a new control starts
            // without a border.
            HasBorder = false;
        }
        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether to show the border<br/>
        /// True: has border<br/>
        /// False: do not has border
        /// </summary>
        public bool HasBorder
        {
            get
            {
                // Any border style other than FixedSingle reads as false.
                return (BorderStyle == BorderStyle.FixedSingle);
            }
            set
            {
                BorderStyle = (value == true) ? BorderStyle.FixedSingle : BorderStyle.None;
            }
        }
        public UIFontType TextFontType
        {
            get 
            {
                return m_titleLabelFontType;                
            }
            set 
            {
                m_titleLabelFontType = value;                
                // Four font types map to their matching font role, and every other value falls
                // back to LIST_LABEL. The chosen role is then pushed to the label, so the font
                // changes as soon as this property is set.
                switch ( m_titleLabelFontType )     
                {
                    case UIFontType.FIELD_INPUT:
                        FontSizeSetting = GUISettings.FontRole.FIELD_INPUT;
                        break;

                    case UIFontType.FIELD_INPUT_BOLD:

                        FontSizeSetting =  GUISettings.FontRole.FIELD_INPUT_BOLD;
                        break;

                    case UIFontType.LABEL_VALUE:
                        FontSizeSetting = GUISettings.FontRole.LABEL_VALUE;
                        break;

                    case UIFontType.LABEL_VALUE_REVERSED:
                        FontSizeSetting = GUISettings.FontRole.LABEL_VALUE_REVERSED;
                        break;                    

                    default:
                        FontSizeSetting=GUISettings.FontRole.LIST_LABEL ;
                        break;
                        
                }

                label.FontCategory = FontSizeSetting;                                
            }
        }

        public ContentAlignment TextAlign
        {
            get { return label.TextAlign; }
            set { label.TextAlign = value; }
        }

        public bool IsMultiLine
        {
            get { return multiLine; }
            set { multiLine = value; }
        }

        private void MouseDownHandler(object sender, MouseEventArgs e)
        {
            // Only the left button is forwarded. A press raises Click before MouseDown, so a click
            // is reported on press rather than on release.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.OnClick(new EventArgs());
                this.OnMouseDown(e);
            }
        }

        private void MouseUpHandler(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.OnMouseUp(e);
            }
        }

        private void MouseMoveHandler(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.OnMouseMove(e);
            }
        }

        private void DetermineLayout()
        {
            // The StringFormat and Graphics are both disposed in the finally block, even if
            // wrapping throws.
            StringFormat fmt = new StringFormat();
            Graphics g = CreateGraphics();
            try
            {
                // Match the label alignment, to get the text to expand in the right direction.
                switch (TextAlign)
                {
                    // Only the three top alignments are mapped. Any other alignment keeps the
                    // StringFormat defaults.
                    case System.Drawing.ContentAlignment.TopCenter:
                        fmt.LineAlignment = StringAlignment.Near;
                        fmt.Alignment = StringAlignment.Center;
                        break;
                    case System.Drawing.ContentAlignment.TopLeft:
                        fmt.LineAlignment = StringAlignment.Near;
                        fmt.Alignment = StringAlignment.Near;
                        break;
                    case System.Drawing.ContentAlignment.TopRight:
                        fmt.LineAlignment = StringAlignment.Near;
                        fmt.Alignment = StringAlignment.Far;
                        break;
                }

                // Arbitrary starting size
                Rectangle layout = new Rectangle(0, 0, MaximumSize.Width, 0);

                // WrapText takes the layout by ref and writes the wrapped size back into it. The
                // label is then sized from the updated rectangle.
                CFString.WrapText(g, label.Text, label.Font, ref layout, fmt);

                // The width is never smaller than MaximumSize.Width. For example, text that wraps
                // to 120 inside a 200 limit still gives a 200-wide label, while the height follows
                // the wrapped lines.
                label.Width = Math.Max(layout.Width, MaximumSize.Width);
                label.Height = layout.Height;
            }
            finally
            {
                g.Dispose();
                fmt.Dispose();
            }
        }

        public override void RefreshDisplay()
        {
            // Fit reports from the previous pass are cleared first, so at most one report from
            // this pass stays recorded.
            RemoveTextFitReports();

            if (label.Text.Length > 0)
            {
                // Multi-line text is measured with the full maximum height available. Single-line
                // text keeps the current height.
                if (IsMultiLine)
                {
                    Height = MaximumSize.Height;
                }
                Width = MaximumSize.Width;

                label.Size = new System.Drawing.Size(Width, Height);
                Size size;
                Rectangle bounds = new Rectangle(label.Left, label.Top, label.Width, label.Height);
                // The measuring area is the label width minus the horizontal margin on both sides,
                // clamped at zero. For example, a width of 200 with XMargin 4 gives a layout 192
                // wide.
                Rectangle layout = new Rectangle(bounds.Left, bounds.Top, Math.Max(0, bounds.Width - 2 * XMargin), bounds.Height);
                size = CFString.MeasureString(label, label.Text, layout, IsMultiLine);
                // The comparison is strict, so text exactly MaximumSize.Width wide counts as not
                // fitting and goes to the wrapping branch when multi-line.
                bool fitsWidth = size.Width < MaximumSize.Width;

                // A negative AutoWidth takes the measured size directly. It is used for
                // single-line text always, and for multi-line text only when the measured width
                // fits.
                if (AutoWidth < 0 && (!IsMultiLine || fitsWidth))
                {
                    // Auto-width is negative, which means 
                    // go ahead and split into new lines.
                    label.Size = new Size(Math.Min(size.Width, MaximumSize.Width), size.Height);
                    Width = label.Width;

                    // Fit is judged by comparing the measured width with the label's client width
                    // after resizing. Measured text wider than MaximumSize is clipped by the Min
                    // above and reported as not fitting.
                    ReportTextFitFlagged(StaticText, label.ClientRectangle, size.Width <= label.ClientRectangle.Width);
                }
                else
                {
                    // Wrapping sets both the label width and the label height, and the control
                    // width then follows the label width.
                    DetermineLayout();
                    Width = label.Width;

                    ReportTextFitFlagged(StaticText, label.ClientRectangle, label.Width <= label.ClientRectangle.Width);
                }

                // The height is set after either branch so that it always wraps the label plus the
                // vertical margin at top and bottom.
                Height = label.Height + 2 * YMargin;
            }
            else if (CompoundZeroWidth >= 0)
            {
                // With empty text, a non-negative CompoundZeroWidth overrides the width. Otherwise
                // the control takes its full maximum width.
                Width = CompoundZeroWidth;
            }
            else
            {
                Width = MaximumSize.Width;
            }
        }

        public override bool DoesTextExist(string textInEnglish, bool caseSensitive)
        {            
            // The comparison is culture-invariant, and case-insensitive unless caseSensitive is
            // set. An empty search string matches any visible control, because IndexOf returns 0
            // for it.
            StringComparison comparisonType = caseSensitive ? StringComparison.InvariantCulture : StringComparison.InvariantCultureIgnoreCase;

            if (Visible && StaticText.ToUSEnglish().IndexOf(textInEnglish, 0, comparisonType) >= 0)
            {
                return true;
                
            }
            else
            {
                // Hidden controls, and text that does not match, are deferred to the base check.
                return base.DoesTextExist(textInEnglish, caseSensitive);
            }
        }


        #region IGCUIControl Members

        /// <summary>
        /// The IGCUIControl members below are explicit implementations that forward directly to the
        /// inherited Control members and events.
        /// </summary>
        Point IGCUIControl.Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
            }
        }

        Size IGCUIControl.Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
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
            get { return base.ClientRectangle; }
        }

        event PaintEventHandler IGCUIControl.Paint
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
        #endregion

        #region IVGAUIControl Members

        /// <summary>
        /// Sets the text to be drawn in the text field.
        /// </summary>
        public NLSmartString StaticText
        {
            get
            {
                return label.SmartText;
            }
            set
            {
                // Null is stored as NLSmartString.Empty, so this setter never hands null to the
                // label.
                if (value == null)
                {
                    label.SmartText = NLSmartString.Empty;
                }
                else
                {
                    label.SmartText = value;
                }
            }
        }

        /// <summary>
        /// Setting this property to handle automation framework issues for hardware keyboards.
        /// Be sure to set it before setting the Text property.
        /// </summary>
        public NLSmartString StaticTextLabel
        {
            // This property is write-only. A non-null value is formatted by ValueLabelFormat and
            // then stored through the StaticText setter, so the same null rule applies.
            set
            {
                if (value == null)
                {
                    StaticText = NLSmartString.Empty;
                }
                else
                {
                    StaticText = SCS900Strings.ValueLabelFormat(value);
                }
            }
        }

        /// <summary>
        /// Sets/gets the color used for this control's text.
        /// </summary>
        public Color TextColor
        {
            get { return label.ForeColor; }
            set 
            { 
                label.ForeColor = value;
            }
        }

        /// <summary>
        /// Sets/gets the color used for this control.
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set 
            { 
                // The label fills the control, so it is given the same background. Without that,
                // the child would keep its own color. Because InitializeComponent sets BackColor
                // after creating the label, the label's initial White is replaced by
                // ControlBackgroundColor.
                base.BackColor = value;
                label.BackColor = value;                 
            }
        }
        #endregion

        #region ITestableElement Members

        protected override string GetDefaultAutomationName()
        {
            // Returning null supplies no default automation name for this control.
            return null;
        }

        public override string AutomationGetItemValue(TestElementReference reference)
        {
            // A hidden control reports no value, matching the visibility check in DoesTextExist.
            if (this.Visible)
                return StaticText.ToUSEnglish();

            return null;
        }
        #endregion

        #region IBrimetoUIBaseControl Interface
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The inherited control is disposed after the container, in both the disposing and
                // finalizer paths.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label is created here and the mouse handlers are attached to it. The label is added
        /// as the only child of the control, which starts at 100 by 21 with DPI scaling based on
        /// 96.
        /// </summary>
        private void InitializeComponent()
        {
            this.label = new SmartLabel();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.BackColor = System.Drawing.Color.White;
            this.label.ForeColor = System.Drawing.Color.Black;
            this.label.FontCategory = GUISettings.FontRole.LIST_LABEL;
            this.label.Location = new System.Drawing.Point(0, 0);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(100, 20);

            this.label.MouseMove += new MouseEventHandler(MouseMoveHandler);
            this.label.MouseDown += new MouseEventHandler(MouseDownHandler);
            this.label.MouseUp += new MouseEventHandler(MouseUpHandler);
            // 
            // VGAUIStaticTextControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = GUISettings.ControlBackgroundColor;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

            this.Controls.Add(this.label);
            this.Name = "VGAUIStaticTextControl";
            this.Size = new System.Drawing.Size(100, 21);
            this.ResumeLayout(false);

        }

        #endregion

        #region Private Member Variables
        System.ComponentModel.IContainer components;
        #endregion

        #region VGAUIControlComponents

        /// <summary>
        /// This field is public, so outside code can reach the label directly without going through
        /// the properties above.
        /// </summary>
        public SmartLabel label;

        #endregion
    }
}
