/*
 * A checkbox control built from a label and a picture box that shows one of four check images from
 * the UI settings, chosen by the checked and enabled state. Clicks on either child, the Space key
 * and simulated mouse clicks all reach OnClick, which toggles Checked, raises CheckStateChanged
 * and then passes the click to the base class. RefreshDisplay sizes the control from
 * MaximumSize.Width and the measured label text. The constructor subscribes to the language
 * controller's first-pass language change and Dispose removes that subscription. Automation
 * overrides set and read the check state and report enabled and visible.
 */
namespace Brimeto.SCS900.UI.VGA
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Brimeto.Notelib;
    using Brimeto.SCS900.Testing.API;

    public class VGACheckbox : VGAUIBaseControl
    {
        /// <summary>
        /// Horizontal pixels between the check image and the label; added to TextMargin to get the
        /// label's X position.
        /// </summary>
        private int ImageTextGap
        {
            get { return 2; }
        }

        private int TextMargin
        {
            get { return 1; }
        }

        /// <summary>
        /// Backing delegate for CheckStateChanged, invoked directly by OnClick and
        /// AutomationSetCheckbox.
        /// </summary>
        private event EventHandler checkStateChanged;

        private event onClick clicked;

        public event EventHandler CheckStateChanged
        {
            // Synchronized instance accessors lock on this object, so concurrent add and remove
            // calls cannot lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.checkStateChanged = (EventHandler)MulticastDelegate.Combine(this.checkStateChanged, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.checkStateChanged = (EventHandler)MulticastDelegate.Remove(this.checkStateChanged, value); }
        }

        public event onClick Clicked
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.clicked = (onClick)MulticastDelegate.Combine(this.clicked, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.clicked = (onClick)MulticastDelegate.Remove(this.clicked, value); }
        }

        public VGACheckbox()
        {
            InitializeComponent();
            // The Checked setter loads an image into checkPictureBox, so InitializeComponent must
            // run before it.
            Checked = false;
            base.TabStop = false;
            // Removed again in Dispose; while subscribed, the controller's event holds a reference
            // to this control.
            MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 += new LanguageChangedHandler(OnDisplayLanguageChanged);
        }

        public delegate void onClick(object p0, EventArgs p1);

        private bool isChecked;

        private bool hasFocus;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label textLabel;

        private SmartPictureBox checkPictureBox;

        public override NLSmartString Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // Text can be assigned before InitializeComponent has created the label, so the
                // label is only updated once it exists.
                if ((this.textLabel != null)) //initialization
                {
                    this.textLabel.Text = value.ToString();
                }
            }
        }

        protected override string GetDefaultAutomationName()
        {
            // Uses the US English form so the automation name stays the same whatever display
            // language is active.
            return Text.ToUSEnglish();
        }

        public override void RefreshDisplay()
        {
            Rectangle textBounds;
            this.textLabel.BackColor = GUISettings.ControlBackgroundColor;
            this.BackColor = this.textLabel.BackColor;
            // Width starts at the maximum and is then narrowed to fit the content in either
            // branch.
            int width = MaximumSize.Width;
            this.Width = width;
            NLSmartBitmap nLSmartBitmap = BaseUIControlFactory.Instance.UISettings.CheckBoxCheckImage;
            if (nLSmartBitmap != null)
            {
                this.checkPictureBox.Location = new Point(0, 0);
                this.checkPictureBox.Size = new Size(nLSmartBitmap.Size.Width, nLSmartBitmap.Size.Width);
                this.textLabel.Location = new Point(nLSmartBitmap.Size.Width + ImageTextGap + TextMargin, TextMargin);
                // The label wraps within the width left after the image, one margin and 5 more
                // pixels, with unbounded height so the full wrapped height is measured; for a
                // maximum width of 200 and a 24-pixel image the wrap width is 200-24-1-5 = 170.
                textBounds = new Rectangle(0, 0, this.Width - nLSmartBitmap.Size.Width - TextMargin - 5, int.MaxValue);
                this.textLabel.Size = CFString.MeasureString(this.textLabel, this.textLabel.Text, textBounds, true);
                this.Width = this.textLabel.Width + nLSmartBitmap.Size.Width;//width to include checkmark and then text
                this.Height = Math.Max(textLabel.Height + 2 * TextMargin, nLSmartBitmap.Height);//tall enough to include both textbox and icon
            }
            else
            {
                this.textLabel.Location = new Point(ImageTextGap + TextMargin, TextMargin);
                // Without an image the text may use the whole current width.
                textBounds = new Rectangle(0, 0, Width, int.MaxValue);
                this.textLabel.Size = CFString.MeasureString(this.textLabel, this.textLabel.Text, textBounds, true);
                this.Height = this.textLabel.Height + (2 * TextMargin);
                // Only shrinks the control; a label 80 wide in a 200-wide control gives 80+2 = 82,
                // while a label that fills the width leaves it unchanged.
                if (textLabel.Width + (2 * TextMargin) < this.Width)
                {
                    this.Width = this.textLabel.Width + (2 * TextMargin);
                }
            }
        }

        /// <summary>
        /// Gest the bitmat to use for the current enabled, checked state.
        /// </summary>
        /// <returns></returns>
        private NLSmartBitmap GetCheckBitmap()
        {
            // Both the check state and the enabled state select among the four images.
            if (this.Checked)
            {
                if (this.Enabled)
                {
                    return BaseUIControlFactory.Instance.UISettings.CheckBoxCheckImage;
                }
                else
                {
                    return BaseUIControlFactory.Instance.UISettings.CheckBoxCheckImageDisabled;
                }
            }
            else
            {
                if (this.Enabled)
                {
                    return BaseUIControlFactory.Instance.UISettings.CheckBoxUncheckImage;
                }
                else
                {
                    return BaseUIControlFactory.Instance.UISettings.CheckBoxUncheckImageDisabled;
                }
            }
        }


        public bool Checked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                this.isChecked = value;
                // Setting Checked only swaps the image; it does not raise CheckStateChanged, which
                // only OnClick and AutomationSetCheckbox do.
                this.checkPictureBox.SetBitmap(GetCheckBitmap(), false);  //do not Refresh, system will not like that
            }
        }

        /// <summary>
        /// Set the checkbox to match the given value and simulate a click.
        /// </summary>
        /// <param name="reference">The test element reference of the control to find and set.</param>
        /// <param name="value">A non-zero value checks the box, zero unchecks it.</param>
        /// <returns>Always true.</returns>
        public override bool AutomationSetCheckbox(TestElementReference reference, int value)
        {
            // Focus first so the control gains the same focus state and dashed focus rectangle as
            // after a real click.
            this.Focus();

            // Any non-zero value checks the box, so 2 or -1 act like 1.
            Checked = (value != 0);

            System.EventArgs e = new System.EventArgs();
            if (this.checkStateChanged != null)
            {
                this.checkStateChanged.Invoke(this, e);
            }

            // Calls base.OnClick rather than this.OnClick, because the override would toggle the
            // state again and undo the value just set.
            base.OnClick(e);

            return true;
        }

        /// <summary>
        /// Retrieve the "control visible" and "control enabled" properties.
        /// </summary>
        public override bool AutomationGetControlProperty(TestElementReference reference, UIControlProperty property, int itemNo, out object value)
        {
            switch (property)
            {
                case UIControlProperty.Enabled:
                    value = this.Enabled;
                    return true;
                case UIControlProperty.Visible:
                    value = this.Visible;
                    return true;
                default:
                    // Only Enabled and Visible are answered; any other property throws.
                    throw new ArgumentOutOfRangeException(StringLookup.Decrypt("❑", 58365));
            }
        }

        /// <summary>
        /// Retrieve the current checkbox state.
        /// </summary>
        public override int? AutomationGetCheckbox(TestElementReference reference)
        {
            // Never returns null: 1 when checked, otherwise 0.
            return (this.Checked ? 1 : 0);
        }

        public Control TextControl
        {
            get { return textLabel; }
        }

        public Font Font
        {
            get
            {
                // Returns the cached font for the current FontSizeSetting rather than reading the
                // label's font.
                return BaseUIControlFactory.Instance.UISettings.GetCachedFont(FontSizeSetting);
            }
            private set
            {
                this.textLabel.Font = value;
            }
        }

        internal override GUISettings.FontRole FontSizeSetting
        {
            get
            {
                return base.FontSizeSetting;
            }
            set
            {
                base.FontSizeSetting = value;
                // Keeps the label's font in step with the role stored in the base class.
                this.textLabel.Font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(value);
            }
        }

        private void OnDisplayLanguageChanged(object sender, ILanguageChangedArgs language)
        {
            // Reloads the font and the SmartText string so the label follows the new language;
            // size is not recomputed here.
            this.textLabel.Font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(FontSizeSetting);
            if (SmartText != null)
                this.textLabel.Text = SmartText.ToString();
        }

        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                this.textLabel.ForeColor = value;
            }
        }

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                this.textLabel.BackColor = value;
            }
        }

        /// <summary>
        /// The mouse arguments are ignored; every call toggles exactly as a click does.
        /// </summary>
        public void OnMouseClick(MouseEventArgs e)
        {
            OnClick(new EventArgs());
        }

        protected override void OnClick(EventArgs e)
        {
            // Toggled before raising the event so CheckStateChanged handlers read the new value.
            this.Checked = !this.Checked;

            if (this.checkStateChanged != null)
            {
                this.checkStateChanged.Invoke(this, e);
            }

            base.OnClick(e);
        }

        /// <summary>
        /// Click handler for both child controls, so clicking the image or the text toggles the
        /// box.
        /// </summary>
        void OnPartClicked(object sender, EventArgs e)
        {
            OnClick(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            this.hasFocus = true;
            // Forces a repaint so OnPaint draws the focus rectangle; OnLostFocus does the same to
            // erase it.
            this.Invalidate();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            this.hasFocus = false;
            this.Invalidate();
            base.OnLostFocus(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.hasFocus)
            {
                Pen pen = new Pen(Color.Black);
                pen.DashStyle = DashStyle.Dash;
                // Starts one pixel above and left of the label, and since DrawRectangle covers
                // width+1 pixels the right and bottom edges also land one pixel outside, so the
                // dashed frame encloses the label.
                Rectangle rectangle = new Rectangle(this.textLabel.Location.X - 1, this.textLabel.Location.Y - 1, this.textLabel.Width + 1, this.textLabel.Height + 1);
                e.Graphics.DrawRectangle(pen, rectangle);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            // Space toggles like a click; Handled is set before the base call so later key
            // handlers see the key as consumed.
            if (key == Keys.Space)
            {
                this.OnClick(new EventArgs());
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        public void RaiseMouseClickEvent(MouseButtons button, Point coords)
        {
            // Builds a single-click, zero-wheel event; OnMouseClick ignores button and position,
            // so any button toggles.
            MouseEventArgs e = new MouseEventArgs(button, 1, coords.X, coords.Y, 0);
            OnMouseClick(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            if (disposing)
            {
                // A new delegate with the same target and method removes the handler added in the
                // constructor.
                MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 -= new LanguageChangedHandler(OnDisplayLanguageChanged);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the label and picture box, names them and sets the label's initial text through
        /// StringLookup, wires both clicks to OnPartClicked, and uses DPI scaling based on 96. The
        /// positions and sizes set here are replaced by RefreshDisplay when a check image is
        /// available.
        /// </summary>
        private void InitializeComponent()
        {
            this.textLabel = new System.Windows.Forms.Label();
            this.checkPictureBox = new SmartPictureBox();
            this.SuspendLayout();

            this.textLabel.Location = new System.Drawing.Point(72, 0);
            this.textLabel.Name = StringLookup.Decrypt("❐", 58111);
            this.textLabel.Size = new System.Drawing.Size(100, 20);
            this.textLabel.Text = StringLookup.Decrypt("❑", 58111);
            this.textLabel.Click += new System.EventHandler(this.OnPartClicked);

            this.checkPictureBox.Location = new System.Drawing.Point(0, 4);
            this.checkPictureBox.Name = StringLookup.Decrypt("❒", 60652);
            this.checkPictureBox.Size = new System.Drawing.Size(27, 25);
            this.checkPictureBox.Click += new System.EventHandler(this.OnPartClicked);

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.checkPictureBox);
            this.Controls.Add(this.textLabel);
            this.Name = StringLookup.Decrypt("❓", 62793);
            this.ResumeLayout(false);

        }

    }
}
