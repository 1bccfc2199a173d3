/*
 * A file-picker row for a form: a text box shows only the chosen file's name, with a label or an
 * optional checkbox to its left. Clicking the box, pressing the platform Enter key or typing a
 * space raises BrowseHandler, so the host can show a chooser and write the result back through
 * SelectedFilePath. In checkbox mode the box is enabled only while checked, checking with no name
 * starts a browse at once, and SelectedFilePath reads as empty while unchecked. RefreshDisplay
 * lays the parts out within MaximumSize, and the automation overrides let tests find, toggle,
 * press and read the control by its label or checkbox text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using System.Windows.Forms;
using Brimeto.Notelib;

using Brimeto.SCS900.Testing.API;
using Brimeto.SCS900.Resources;

namespace Brimeto.SCS900.UI.VGA
{
    public class VGASelectFileControl : VGAUIBaseControl, IGCUIControl, IDisposable, ITestableElement, IGCSelectFileControl
    {
        /// <summary>
        /// Chooses checkbox or label layout in RefreshDisplay and gates SelectedFilePath;
        /// SetCheckBoxText sets it from whether its text is non-empty, and an empty LabelText
        /// clears it.
        /// </summary>
        private bool showCheckBox;
        private List<VGAFileFilter> filters;
        /// <summary>
        /// Full path last given or computed; only its directory part is reused, because the
        /// file-name part is always taken from the text box when read.
        /// </summary>
        private string selectedFilePath;
        /// <summary>
        /// Unformatted checkbox text kept for automation matching, since checkBox.Text may hold the
        /// label-formatted form; stays null until SetCheckBoxText runs.
        /// </summary>
        private NLSmartString checkBoxText = null;
        private NLSmartString labelText = null;
        public event SelectFileBrowse BrowseHandler;
        public event ItemClickHandler ItemHandler;
        private ClickableTextBox fileNameTextBox;
        private VGACheckbox checkBox;
        private SmartLabel label;
        private bool promptOverwriting;
        private bool verifyExisting;

        /// <summary>
        /// InitializeComponent must run first so fileNameTextBox exists before its handlers are
        /// hooked; labelText starts as Empty so GetDefaultAutomationName and RefreshDisplay can
        /// call methods on it.
        /// </summary>
        public VGASelectFileControl()
        {
            InitializeComponent();
            filters = new List<VGAFileFilter>();
            labelText = NLSmartString.Empty;
            this.fileNameTextBox.Clicked += new ClickableTextBox.onClick(this.FileNameBox_Click);
            this.fileNameTextBox.KeyDown += new KeyEventHandler(this.FileNameBox_KeyDown);
            this.fileNameTextBox.KeyPress += new KeyPressEventHandler(this.FileNameBox_KeyPress);
        }

        protected override string GetDefaultAutomationName()
        {
            return LabelText.ToUSEnglish();
        }

        /// <summary>
        /// Show the Check Box
        /// </summary>
        public bool ShowCheckBox
        {
            get
            {
                return showCheckBox;
            }
            set
            {
                showCheckBox = value;
            }
        } //end ShowCheckBox

        /// <summary>
        /// Text for the Check Box
        /// </summary>
        public NLSmartString CheckBoxText
        {
            // Returns what the checkbox shows, which after SetCheckBoxText with asLabel true is
            // the formatted text, not the raw checkBoxText.
            get
            {
                return checkBox.SmartText;
            }
        }
        /// <summary>
        /// The new text and visibility only reach the screen on the next RefreshDisplay; null or
        /// empty text switches the control back to label mode.
        /// </summary>
        public void SetCheckBoxText(NLSmartString text, bool asLabel)
        {
            checkBox.Text = asLabel ? SCS900Strings.ValueLabelFormat(text) : text;
            this.checkBoxText = text;
            this.showCheckBox = !NLSmartString.IsNullOrEmpty(text);
        }

        /// <summary>
        /// Label for the Control
        /// </summary>
        public NLSmartString LabelText
        {
            get
            {
                return labelText;
            }
            // An empty label forces label mode, so setting an empty LabelText after
            // SetCheckBoxText hides the checkbox; a non-empty label leaves the mode unchanged.
            set
            {
                labelText = value;
                label.SmartText = SCS900Strings.ValueLabelFormat(labelText);
                if (!NLSmartString.IsNullOrEmpty(value))
                    return;
                this.showCheckBox = false;
            }
        } //end LabelText

        /// <summary>
        /// Prompt user if the file already exists
        /// </summary>
        public bool PromptOverwriting
        {
            get
            {
                return promptOverwriting;
            }
            set
            {
                promptOverwriting = value;
            }
        } //end PromptOverwriting

        /// <summary>
        /// Select only from files that exist
        /// </summary>
        public bool VerifyExisting
        {
            get
            {
                return verifyExisting;
            }
            set
            {
                verifyExisting = value;
            }
        } //end VerifyExisting

        /// <summary>
        /// Builds a new list in insertion order on each read, index-parallel with FilterExtensions;
        /// changing the returned list does not change the stored filters.
        /// </summary>
        public List<NLSmartString> FilterDescriptions
        {
            get
            {
                List<NLSmartString> list = new List<NLSmartString>();
                foreach (VGAFileFilter Filter in filters)
                    list.Add(Filter.Description);
                return list;
            }
        }

        public List<string> FilterExtensions
        {
            get
            {
                List<string> list = new List<string>();
                foreach (VGAFileFilter Filter in filters)
                    list.Add(Filter.Extensions);
                return list;
            }
        }

        /// <summary>
        /// Add a new Filter
        /// </summary>
        /// <param name="description">Description for the Filter</param>
        /// <param name="extensions">File extensions - Syntax "xxx;yyy"</param>
        public void AddFilter(NLSmartString description, string extensions)
        {
            // Duplicates are not checked and the extension string is stored as given.
            filters.Add(new VGAFileFilter(description, extensions));
        } //end AddFilter

        /// <summary>
        /// Remove all Filters
        /// </summary>
        public void ClearFilters()
        {
            filters.Clear();
        } //end ClearFilters

        public void SetCheck(bool bCheck)
        {
            checkBox.Checked = bCheck;
        }

        public bool IsChecked()
        {
            return checkBox.Checked;
        }

        /// <summary>
        /// The filename of the selected file or 0 length string
        /// </summary>
        public string SelectedFilePath
        {
            // Returns "" when the checkbox is shown but unchecked, or no path was set; otherwise
            // joins the stored directory with the current box text and stores the result. Example:
            // stored C:\data\a.txt with box text b.txt gives C:\data\b.txt; a stored bare name has
            // an empty directory, so the box text alone is returned.
            get
            {
                if ((!showCheckBox || IsChecked()) && !string.IsNullOrEmpty(this.selectedFilePath))
                {
                    string directoryName = System.IO.Path.GetDirectoryName(this.selectedFilePath);
                    this.selectedFilePath = System.IO.Path.Combine(directoryName, this.fileNameTextBox.Text);
                    return this.selectedFilePath;
                }
                else
                    return "";
            }
            set
            {
                this.selectedFilePath = value;
                // The box shows only the name part; the directory lives solely in
                // selectedFilePath.
                this.fileNameTextBox.Text = System.IO.Path.GetFileName(this.selectedFilePath);
            }
        }

        #region Browse button processing

        /// <summary>
        /// A disabled box ignores clicks, so an unchecked checkbox blocks browsing; BeginInvoke
        /// defers the browse until the current click has finished processing.
        /// </summary>
        private void FileNameBox_Click(object obj, EventArgs args)
        {
            if (fileNameTextBox.Enabled)
            {
                fileNameTextBox.Focus();
                BeginInvoke(new Action(RaiseBrowse));
            }
        }

        private void FileNameBox_KeyDown(object obj, KeyEventArgs e)
        {
            if (fileNameTextBox.Enabled && NLPlatform.Current.IsHardwareKey(NLPlatform.HardwareKeys.Enter, e.KeyCode))
            {
                e.Handled = true;
                RaiseBrowse();
            }
        }

        /// <summary>
        /// Control characters such as backspace pass through untouched; every other character is
        /// swallowed so no name can be typed, and a space starts a browse.
        /// </summary>
        private void FileNameBox_KeyPress(object obj, KeyPressEventArgs e)
        {
            if (fileNameTextBox.Enabled)
            {
                if (char.IsControl(e.KeyChar))
                    return;
                e.Handled = true;
                if (e.KeyChar == ' ')
                    RaiseBrowse();
            }
        }

        #endregion

        /// <summary>
        /// Width is pinned to MaximumSize.Width and the text box, sized by width type 22, is
        /// right-aligned; the label or checkbox then takes the left, and the box drops to a second
        /// row when both do not fit on one.
        /// </summary>
        public override void RefreshDisplay()
        {
            Rectangle rectangle1 = new Rectangle();
            Size size1 = new Size();
            RemoveTextFitReports();
            Size maximumSize = MaximumSize;
            this.Width = maximumSize.Width;
            this.fileNameTextBox.Width = GetWidthFromWidthType(UIControlWidthType.UIControlWidthType_22);
            this.fileNameTextBox.Location = new Point(Width - this.fileNameTextBox.Width, 0);
            this.checkBox.Width = this.Width - this.fileNameTextBox.Width;
            this.checkBox.Location = new Point(0, 0);
            this.label.Width = this.Width - this.fileNameTextBox.Width;
            this.label.Location = new Point(0, 0);
            if (!showCheckBox)
            {
                this.checkBox.Visible = false;
                this.label.Visible = true;
                this.Width = maximumSize.Width;
                this.label.Width = 0;
                if (!LabelText.IsEmpty())
                {
                    // An unbounded width lets MeasureString report the text's natural size, which
                    // then becomes the label's size.
                    this.label.Width = int.MaxValue;
                    rectangle1 = new Rectangle(this.label.Left, this.label.Top, this.label.Width, this.label.Height);
                    size1 = CFString.MeasureString(this.label, this.label.Text, rectangle1, false);
                    this.label.Width = size1.Width;
                    this.label.Height = size1.Height;
                    ReportTextFitFlagged(this.label.SmartText, this.label.ClientRectangle, true);
                }
                // Example: Width 300, label 120, XInterval 5 and box 190 give 315 > 300, so the
                // box moves below the label; otherwise it shares the row, 2 pixels lower.
                if (this.label.Location.X + this.label.Width + this.XInterval + this.fileNameTextBox.Width > this.Width)
                {
                    this.fileNameTextBox.Location = new Point(this.Width - this.fileNameTextBox.Width, this.label.Location.Y + this.label.Height + this.YInterval);
                }
                else
                {
                    this.fileNameTextBox.Location = new Point(this.Width - this.fileNameTextBox.Width, this.label.Location.Y + 2);
                }
                this.Height = this.fileNameTextBox.Location.Y + this.fileNameTextBox.Height + this.YMargin;
            }
            else
            {
                this.checkBox.Visible = true;
                this.label.Visible = false;
                // The checkbox may grow in height but not wider than the control before its own
                // layout runs, so its Width below is its wrapped width.
                this.checkBox.MaximumSize = new Size(this.Width, int.MaxValue);
                this.checkBox.RefreshDisplay();
                ReportTextFitFlagged(this.checkBox.SmartText, this.checkBox.ClientRectangle, true);
                if (this.checkBox.Width + this.fileNameTextBox.Width > this.Width)
                {
                    this.fileNameTextBox.Top = this.checkBox.Bottom + this.YInterval;
                    this.Height = this.checkBox.Height + this.fileNameTextBox.Height + 2 * this.YInterval;
                }
                else
                {
                    this.Height = System.Math.Max(this.checkBox.Height, this.fileNameTextBox.Height) + this.YInterval;
                }
            }
            // In label mode the box is always enabled; in checkbox mode its enabled state is left
            // to UpdateFileNameBoxState.
            if (showCheckBox)
                return;
            this.fileNameTextBox.Enabled = true;
        } //end RefreshDisplay

        /// <summary>
        /// Yields at most one reference, to this whole control, when the id matches either the raw
        /// checkbox text or the label.
        /// </summary>
        public override IEnumerable<ITestElementReference> FindMatchingControls(string id)
        {
            if (TestElementReference.IsMatch(id, new NLSmartString[] { checkBoxText, LabelText }))
                yield return TestElementReference.Create((ITestableControl)this, id);
        }

        /// <summary>
        /// Any non-zero value checks the box; UpdateFileNameBoxState is posted so the browse and
        /// enabling run after this call returns.
        /// </summary>
        public override bool AutomationSetCheckbox(TestElementReference reference, int value)
        {
            bool isMatch = reference.IsMatch(checkBoxText);
            if (!isMatch)
                return false;
            checkBox.Checked = value != 0;
            BeginInvoke(new Action(UpdateFileNameBoxState));
            return true;
        }

        /// <summary>
        /// The click handler ignores its arguments, so nulls are passed; the method still returns
        /// true when the disabled box makes the click do nothing.
        /// </summary>
        public override bool AutomationClickButton(TestElementReference reference, int itemNo)
        {
            bool isMatch = reference.IsMatch(LabelText);
            if (!isMatch)
                return false;
            FileNameBox_Click(null, null);
            return true;
        }

        /// <summary>
        /// Reports only the file name shown, not the full path, and ignores the checkbox state.
        /// </summary>
        public override string AutomationGetItemValue(TestElementReference reference)
        {
            return this.fileNameTextBox.SmartText.ToUSEnglish();
        }

        /// <summary>
        /// Does nothing without subscribers; UpdateFileNameBoxState relies on the handler having
        /// set SelectedFilePath before it returns.
        /// </summary>
        private void RaiseBrowse()
        {
            if (BrowseHandler != null)
                BrowseHandler(this);
        } //end RaiseBrowse

        private void CheckBox_CheckStateChanged(object obj, System.EventArgs e)
        {
            this.UpdateFileNameBoxState();
        }

        /// <summary>
        /// Checking with an empty name starts a browse at once; if the box is still empty
        /// afterwards, as when the chooser is cancelled, the check is undone, and in every case the
        /// box's enabled state then follows the checkbox.
        /// </summary>
        private void UpdateFileNameBoxState()
        {
            if (checkBox.Checked && this.fileNameTextBox.Text.Length == 0)
            {
                RaiseBrowse();
                if (this.fileNameTextBox.Text.Length == 0)
                    checkBox.Checked = false;
            }
            this.fileNameTextBox.Enabled = checkBox.Checked;
        }

        private void CheckBox_Click(object obj, System.EventArgs e)
        {
            // Item index 0 is passed because the checkbox is the only item.
            if (ItemHandler != null)
                ItemHandler(0);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        } //end Dispose

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support -
        /// Do not modify the contents of this method
        /// with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label = new SmartLabel();
            this.fileNameTextBox = new ClickableTextBox();
            this.checkBox = new VGACheckbox();
            this.label.Size = new System.Drawing.Size(148, 20);
            this.label.TabIndex = 1;
            this.label.Name = "labelText";
            this.label.BackColor = GUISettings.ControlBackgroundColor;
            this.label.FontCategory = GUISettings.FontRole.Normal;
            this.label.Location = new System.Drawing.Point(3, 3);
            this.fileNameTextBox.Size = new System.Drawing.Size(190, 21);
            this.fileNameTextBox.TabIndex = 0;
            this.fileNameTextBox.Name = StringLookup.Decrypt("", 59063);
            this.fileNameTextBox.ReadOnly = false;
            this.fileNameTextBox.Enabled = false;
            this.fileNameTextBox.FontSetting = GUISettings.FontRole.Normal;
            this.fileNameTextBox.Location = new System.Drawing.Point(3, 3);
            this.checkBox.Name = "checkBox";
            this.checkBox.FontSizeSetting = GUISettings.FontRole.Normal;
            this.checkBox.Location = new System.Drawing.Point(3, 3);
            this.checkBox.Size = new System.Drawing.Size(148, 20);
            this.checkBox.TabIndex = 2;
            this.checkBox.Click += new EventHandler(this.CheckBox_Click);
            this.checkBox.CheckStateChanged += new EventHandler(this.CheckBox_CheckStateChanged);
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.checkBox);
            this.Controls.Add(this.fileNameTextBox);
            this.Controls.Add(this.label);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "B_SelectFile";
            this.Size = new System.Drawing.Size(278, 55);
            this.ResumeLayout(false);
            this.BackColor = GUISettings.ControlBackgroundColor;
        }

        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// The explicit IGCUIControl members below forward to the matching Control members of this
        /// control, so callers using the interface see the same geometry, state and events.
        /// </summary>
        System.Drawing.Point IGCUIControl.Location
        {
            get { return Location; }
            set { Location = value; }
        }

        System.Drawing.Size IGCUIControl.Size
        {
            get { return Size; }
            set { Size = value; }
        }

        System.Drawing.Rectangle IGCUIControl.Bounds
        {
            get { return Bounds; }
            set { Bounds = value; }
        }

        int IGCUIControl.Width
        {
            get { return Width; }
            set { Width = value; }
        }

        int IGCUIControl.Height
        {
            get { return Height; }
            set { Height = value; }
        }

        bool IGCUIControl.Visible
        {
            get { return Visible; }
            set { Visible = value; }
        }

        bool IGCUIControl.Enabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        bool IGCUIControl.Capture
        {
            get { return Capture; }
            set { Capture = value; }
        }

        bool IGCUIControl.TabStop
        {
            get { return TabStop; }
            set { TabStop = value; }
        }

        int IGCUIControl.TabIndex
        {
            get { return TabIndex; }
            set { TabIndex = value; }
        }

        System.Drawing.Rectangle IGCUIControl.ClientRectangle
        {
            get { return ClientRectangle; }
        }

        event System.Windows.Forms.PaintEventHandler IGCUIControl.Paint
        {
            add
            {
                Paint += value;
            }
            remove
            {
                Paint -= value;
            }
        }

        event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseMove
        {
            add
            {
                MouseMove += value;
            }
            remove
            {
                MouseMove -= value;
            }
        }

        event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseDown
        {
            add
            {
                MouseDown += value;
            }
            remove
            {
                MouseDown -= value;
            }
        }

        event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseUp
        {
            add
            {
                MouseUp += value;
            }
            remove
            {
                MouseUp -= value;
            }
        }

        event KeyEventHandler IGCUIControl.KeyDown
        {
            add
            {
                this.KeyDown += value;
            }

            remove
            {
                this.KeyDown -= value;
            }
        }

        event KeyEventHandler IGCUIControl.KeyUp
        {
            add
            {
                this.KeyUp += value;
            }

            remove
            {
                this.KeyUp -= value;
            }
        }

        #region Nested type: VGAFileFilter

        /// <summary>
        /// Pairs a display description with a semicolon-separated extension list, as passed to
        /// AddFilter.
        /// </summary>
        public struct VGAFileFilter
        {
            public NLSmartString Description;
            public string Extensions;

            public VGAFileFilter(NLSmartString description, string extensions)
            {
                Description = description;
                Extensions = extensions;
            }
        }

        #endregion Nested type: VGAFileFilter
    }
}
