/*
 * Arranges a variable number of checkboxes into rows by width percentage. Controls attached to a
 * row's last checkbox are laid out under that row, and each attached control's Enabled state
 * follows its checkbox's Checked state. Checkboxes live in a reusable pool whose slot 0 is the
 * designer-created checkbox; m_controlCount marks how many slots are in use, and AddCheckBox
 * either reuses the next slot or grows the pool. Callers add checkboxes and attach controls, then
 * call RefreshDisplay after setting MaximumSize, because that width drives the layout. A click
 * updates the attached controls at once and reports the checkbox index to ItemClick subscribers
 * through BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    public class VGACheckBoxGroupControl : VGAContainerControl, IGCUIControl, IGCCheckBoxGroupControl
    {
        /// <summary>
        /// Subscribers receive the index of the clicked checkbox. The call is posted with
        /// BeginInvoke, so it runs after the click handler has already resynced the attached
        /// controls.
        /// </summary>
        public event ItemClickHandler ItemClick
        {
            add
            {
                m_itemClickHandler += value;
            }
            remove
            {
                m_itemClickHandler -= value;
            }
        }
        /// <summary>
        /// Pool of checkboxes indexed by position; entries at or past m_controlCount are cached but
        /// left out of the layout.
        /// </summary>
        List<VGACheckbox> m_checkBoxList = null;
        /// <summary>
        /// Width share of each checkbox as a percentage of the control's Width, keyed by checkbox
        /// index; 100 means a full row.
        /// </summary>
        Dictionary<int, int> m_checkBoxSizeProportionTable = null;
        /// <summary>
        /// Controls attached under a checkbox, keyed by checkbox index; their Enabled state is
        /// driven by that checkbox's Checked state.
        /// </summary>
        Dictionary<int, IGCUIControl[]> m_checkBoxCascadeControlList = null;
        private ItemClickHandler m_itemClickHandler = null;

        /// <summary>
        /// Number of pool slots in use; RefreshDisplay and SetLastChecked only consider indices
        /// below it.
        /// </summary>
        private int m_controlCount = 0;
        /// <summary>
        /// Left offset for attached controls; a negative value means XIndent is used instead.
        /// </summary>
        private int m_indent = -1;
        /// <summary>
        /// When true, attached controls are enabled while their checkbox is unchecked rather than
        /// checked.
        /// </summary>
        private bool m_bSwitchToggleAction = false;


        public VGACheckBoxGroupControl()
        {
            //Initilization.
            m_checkBoxList = new List<VGACheckbox>();
            m_checkBoxCascadeControlList = new Dictionary<int, IGCUIControl[]>();
            m_checkBoxSizeProportionTable = new Dictionary<int, int>();

            // Must run before slot 0 is added to the pool, because InitializeComponent is what
            // creates m_checkBoxControl.
            InitializeComponent();

            m_checkBoxList.Add(m_checkBoxControl);
            // Slot 0 starts at full width.
            m_checkBoxSizeProportionTable[0] = 100;
        }

        /// <summary>
        /// Same as the default constructor, but with the enable rule for attached controls
        /// inverted.
        /// </summary>
        public VGACheckBoxGroupControl(bool switchToggleAction)
        {
            m_bSwitchToggleAction = switchToggleAction;
            //Initilization.
            m_checkBoxList = new List<VGACheckbox>();
            m_checkBoxCascadeControlList = new Dictionary<int, IGCUIControl[]>();
            m_checkBoxSizeProportionTable = new Dictionary<int, int>();

            InitializeComponent();

            m_checkBoxList.Add(m_checkBoxControl);
            m_checkBoxSizeProportionTable[0] = 100;
        }

        /// <summary>
        /// Pre-creates controlCache checkboxes (slot 0 plus controlCache - 1 new ones) so later
        /// AddCheckBox calls reuse them instead of allocating; with controlCache of 1 only slot 0
        /// exists.
        /// </summary>
        public VGACheckBoxGroupControl(int controlCache)
        {
            //Initilization.
            m_checkBoxList = new List<VGACheckbox>(controlCache);
            m_checkBoxCascadeControlList = new Dictionary<int, IGCUIControl[]>();
            m_checkBoxSizeProportionTable = new Dictionary<int, int>(controlCache);
            InitializeComponent();

            m_checkBoxList.Add(m_checkBoxControl);
            m_checkBoxSizeProportionTable[0] = 100;

            //初始化缓存
            for (int i = 1; i < controlCache; ++i)
            {
                // Cached checkboxes are not added to Controls here; AddCheckBox adds each one when
                // it comes into use.
                VGACheckbox control = new VGACheckbox();
                m_checkBoxList.Add(control);
                // TabIndex equals the slot index, e.g. the third slot gets 2.
                control.TabIndex = m_checkBoxList.Count - 1;
                //Add click event to them all.
                control.Click += CheckBoxList_ControlItemClick;

                control.FontSizeSetting = m_checkBoxControl.FontSizeSetting;
                //Setup the BackColor and ForeColor. Otherwise, they use the default color of standard VGACheckbox.
                control.ForeColor = m_checkBoxControl.ForeColor;
                control.BackColor = m_checkBoxControl.BackColor;


                m_checkBoxSizeProportionTable[i] = 100;
            }
        }
        /// <summary>
        /// Lays out the in-use checkboxes row by row. Consecutive checkboxes share a row while
        /// their percentages fit within 100, each gets Width times its percentage / 100, all in a
        /// row take the tallest one's height, and rows stack with one pixel between them. Attached
        /// controls of a row's last checkbox flow beneath that row, and Height becomes the total
        /// stacked height.
        /// </summary>
        public override void RefreshDisplay()
        {
            RemoveTextFitReports();

            //Before measuring the size of the checkbox control, set the max size of the control to make it largest.
            Size oldBorderMaximumSize = MaximumSize;
            int wide = oldBorderMaximumSize.Width;
            // An unset or unbounded maximum width gives nothing to divide, so layout is skipped
            // and Height is left unchanged.
            if (wide <= 0 || wide >= int.MaxValue)
            {
                return;
            }
            // The control takes its full allowed width, which is the base for every checkbox's
            // percentage below.
            Width = wide;

            // With no checkbox in use, Width has already been set but Height is not recomputed.
            if (m_controlCount <= 0)
            {
                return;
            }

            int heightAccumulator = 0; //For layout checkbox controls.
            int widthAccumulator = 0;
            //Conponents need to be put on same row.
            List<VGACheckbox> controlRowUnit = new List<VGACheckbox>();
            int i = 0;
            for (; i < m_controlCount; ++i)
            {
                VGACheckbox control = m_checkBoxList[i];
                // A checkbox joins the pending row when it, the row so far and the next one fit in
                // 100 percent. With shares 50, 50, 100: at i=0, 50+0+50=100 so it waits; at i=1,
                // 50+50+100=200 so row 0..1 closes; i=2 is last and closes alone.
                if (i < m_controlCount - 1 && m_checkBoxSizeProportionTable[i] + widthAccumulator + m_checkBoxSizeProportionTable[i + 1] <= 100)
                {
                    //If next component and this component can fit in one line, then add it to the row unit.
                    controlRowUnit.Add(control);
                    widthAccumulator += m_checkBoxSizeProportionTable[i];
                    continue;
                }

                // Reaching here, i is the last index of the row, so the row holds indices i -
                // Count + 1 through i.
                controlRowUnit.Add(control);
                //1. layout all controls in the row unit.
                //Firstly, we need adjust the control with same height.
                int maxHeight = 0;
                int offsetX = 0;
                for (int j = 0; j < controlRowUnit.Count; ++j)
                {
                    control = controlRowUnit[j];
                    // i + j - Count + 1 maps row position j back to its pool index; for a two-item
                    // row ending at i=1, j=0 gives 0 and j=1 gives 1. With Width 300 and a 50
                    // percent share, the maximum width is 150.
                    control.MaximumSize = new Size(Width * m_checkBoxSizeProportionTable[i + j - controlRowUnit.Count + 1] / 100, int.MaxValue);
                    control.RefreshDisplay();

                    //Record the max height. And fit the cotrols to same max height (make they look in same line).
                    maxHeight = Math.Max(maxHeight, control.Height);

                    //Set the control to the current x and y location.
                    control.Location = new Point(offsetX, heightAccumulator);

                    //offset next one location.
                    offsetX += Width * m_checkBoxSizeProportionTable[i + j - controlRowUnit.Count + 1] / 100;

                    ReportTextFitFlagged(control.SmartText, control.ClientRectangle, true);
                }
                // A second pass is needed because maxHeight is known only after every control in
                // the row has refreshed.
                for (int j = 0; j < controlRowUnit.Count; ++j)
                {
                    control = controlRowUnit[j];
                    control.Height = maxHeight;
                }

                //Ok now, accumulate the height to go to next row.
                heightAccumulator += maxHeight + 1;

                //2. Adjust the all cascade controls.
                int physcialIndex = m_indent < 0 ? XIndent : m_indent;
                IGCUIControl[] cascadeControl;
                // Only the row's last index is looked up, so attached controls appear beneath the
                // row that checkbox closes. AttachControls sets that checkbox to 100 percent,
                // which, with all shares positive, keeps it alone in its row.
                if (m_checkBoxCascadeControlList.TryGetValue(i, out cascadeControl))
                {
                    ControlFlowLayout layoutEngine = new ControlFlowLayout();
                    // Attached controls start at the indent and may use the width left after the
                    // indent and XMargin; e.g. Width 300, indent 20 and XMargin 10 give 270.
                    layoutEngine.OriginX = physcialIndex; layoutEngine.OriginY = heightAccumulator; layoutEngine.AvailableWidth = Width - physcialIndex - XMargin;
                    layoutEngine.LeftMargin = 0;
                    layoutEngine.RightMargin = XInterval; layoutEngine.LineSpacing = YInterval;
                    layoutEngine.BottomMargin = 0;
                    ControlFlowLayout tempLayoutEngine = layoutEngine;
                    for (int controlIndex = 0; controlIndex < cascadeControl.Length; ++controlIndex)
                    {
                        tempLayoutEngine.LayoutControl(cascadeControl[controlIndex]);
                    }
                    // The flowed height of the attached controls pushes the next row down.
                    heightAccumulator += tempLayoutEngine.ContentHeight;
                }

                //Finally to clear the control row unit.
                controlRowUnit.Clear();

                //Start next row.
                widthAccumulator = 0;
            }
            Height = heightAccumulator;
        }
        public bool IsChecked(int index)
        {
            // The index refers to the whole pool, not just the in-use slots; an index past the
            // pool throws ArgumentOutOfRangeException from the list.
            return m_checkBoxList[index].Checked;
        }

        /// <summary>
        /// Acts on the most recently added in-use checkbox and resyncs only its attached controls;
        /// does nothing when none are in use.
        /// </summary>
        public void SetLastChecked(bool isChecked)
        {
            int ListCount = m_controlCount;
            if (ListCount <= 0)
            {
                return;
            }

            VGACheckbox masterButton = m_checkBoxList[m_controlCount - 1];
            masterButton.Checked = isChecked;

            IGCUIControl[] cascadeControls;
            if (m_checkBoxCascadeControlList.TryGetValue(m_controlCount - 1, out cascadeControls))
            {
                //if cascade controls exits, change the status of each cascade control.
                for (int i = 0; i < cascadeControls.Length; ++i)
                {
                    if (m_bSwitchToggleAction)
                    {
                        cascadeControls[i].Enabled = !m_checkBoxList[m_controlCount - 1].Checked;
                    }
                    else
                    {
                        cascadeControls[i].Enabled = m_checkBoxList[m_controlCount - 1].Checked;
                    }
                }
            }
        }

        /// <summary>
        /// Sets one checkbox, then resyncs the attached controls of every checkbox in the pool, not
        /// only the changed one, so each group's Enabled state matches its own checkbox afterwards.
        /// </summary>
        public void SetChecked(int index, bool isChecked)
        {
            //Set value first.
            m_checkBoxList[index].Checked = isChecked;

            for (int i = 0; i < m_checkBoxList.Count; ++i)
            {
                IGCUIControl[] cascadeControls;
                if (m_checkBoxCascadeControlList.TryGetValue(i, out cascadeControls))
                {
                    //if cascade controls exits, change the status of each cascade control.
                    for (int cascadeIndex = 0; cascadeIndex < cascadeControls.Length; ++cascadeIndex)
                    {
                        if (m_bSwitchToggleAction)
                        {
                            cascadeControls[cascadeIndex].Enabled = !m_checkBoxList[i].Checked;
                        }
                        else
                        {
                            cascadeControls[cascadeIndex].Enabled = m_checkBoxList[i].Checked;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the index of the added checkbox. The first call reuses slot 0, which is already
        /// in Controls; later calls reuse a cached slot or create one styled like slot 0.
        /// </summary>
        public int AddCheckBox(INLFormattableSmartString checkBoxText)
        {
            VGACheckbox newCheckBox = null;
            if (m_checkBoxList.Count == m_controlCount)
            {
                newCheckBox = new VGACheckbox();
                newCheckBox.FontSizeSetting = m_checkBoxControl.FontSizeSetting;
                newCheckBox.BackColor = m_checkBoxControl.BackColor;
                newCheckBox.ForeColor = m_checkBoxControl.ForeColor;

                newCheckBox.TabIndex = m_checkBoxList.Count;

                // Only new slots get 100 percent here; a reused slot keeps the share it already
                // had.
                m_checkBoxSizeProportionTable[m_controlCount] = 100;
                newCheckBox.Click += CheckBoxList_ControlItemClick;

                m_checkBoxList.Add(newCheckBox);

            }
            else
            {
                newCheckBox = m_checkBoxList[m_controlCount];
            }
            ++m_controlCount;
            // Slot 0 was added to Controls by InitializeComponent, so only later slots are added
            // here.
            if (m_controlCount > 1)
            {
                this.Controls.Add(newCheckBox);
            }
            newCheckBox.Text = checkBoxText.ToSmartString();

            return m_controlCount - 1;
        }

        /// <summary>
        /// iSizeProportion is the checkbox's percentage of the row width used by RefreshDisplay;
        /// e.g. three checkboxes at 30 share one row, because 30+0+30, 30+30+30 and the last one
        /// all stay within 100.
        /// </summary>
        public int AddCheckBox(INLFormattableSmartString checkBoxText,
            int iSizeProportion)
        {
            int result = AddCheckBox(checkBoxText);
            m_checkBoxSizeProportionTable[result] = iSizeProportion;
            return result;
        }

        /// <summary>
        /// An index outside the pool is ignored. The bound is the pool size, so a cached slot not
        /// yet in use can also take controls.
        /// </summary>
        public void AttachControls(int checkBoxIndex,
            IGCUIControl[] controls)
        {
            if (checkBoxIndex < 0 || checkBoxIndex >= m_checkBoxList.Count)
            {
                return;
            }

            // Replaces any earlier group for this index; the checkbox's share is reset to 100 at
            // the end so it fills its row.
            m_checkBoxCascadeControlList[checkBoxIndex] = controls;
            for (int countIndex = 0; countIndex < controls.Length; ++countIndex)
            {
                // Controls start disabled, and the SetChecked call below then sets them to match
                // the checkbox's current state.
                controls[countIndex].Enabled = false;
                AddControl(controls[countIndex]);
            }
            //Refresh the cascade controls.
            SetChecked(checkBoxIndex, m_checkBoxList[checkBoxIndex].Checked);

            //Reset its ratio on GUI.
            m_checkBoxSizeProportionTable[checkBoxIndex] = 100;
        }

        /// <summary>
        /// Finds the clicked checkbox by reference in the pool, resyncs all attached controls with
        /// its current Checked value, then raises ItemClick.
        /// </summary>
        void CheckBoxList_ControlItemClick(object sender, EventArgs e)
        {
            //Workaround for CE.NET ansynchronous processing of click event.
            for (int i = 0; i < m_checkBoxList.Count; ++i)
            {
                if (m_checkBoxList[i] != sender)
                {
                    continue;
                }
                // Index and handler are copied into locals so the posted delegate uses the values
                // captured at this click, even if the loop or the subscriptions change before it
                // runs.
                int tempIndex = i;
                bool tempCheckStatus = m_checkBoxList[i].Checked;
                SetChecked(tempIndex, tempCheckStatus);
                ItemClickHandler tempItemClickHandler = m_itemClickHandler;
                if (tempItemClickHandler != null)
                {
                    BeginInvoke(new Action(delegate
                    {
                        tempItemClickHandler(tempIndex);
                    }));
                }
            }
        }

        /// <summary>
        /// Visits every pooled checkbox, including cached unused ones, each followed by its
        /// attached controls. It returns true as soon as the action does; otherwise the base class
        /// visit decides the result.
        /// </summary>
        public override bool ForEachChildControl(Func<VGAUIBaseControl, bool> action)
        {
            foreach (VGACheckbox checkBox in m_checkBoxList)
            {
                if (action.Invoke(checkBox))
                {
                    return true;
                }

                IGCUIControl[] cascadeControl;
                // IndexOf does a linear search, so each checkbox costs one scan of the pool.
                if (!m_checkBoxCascadeControlList.TryGetValue(m_checkBoxList.IndexOf(checkBox),
                    out cascadeControl))
                {
                    continue;
                }
                foreach (IGCUIControl control in cascadeControl)
                {
                    // A cascade control that is not a VGAUIBaseControl is passed to the action as
                    // null by the as cast.
                    if (!action(control as VGAUIBaseControl))
                    {
                        continue;
                    }
                    return true;
                }
            }
            return base.ForEachChildControl(action);
        }

        /// <summary>
        /// Takes effect at the next RefreshDisplay; a negative value falls back to XIndent.
        /// </summary>
        public void SetIndent(int indent)
        {
            m_indent = indent;
        }

        /// <summary>
        /// Disposes the designer components container when disposing, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_checkBoxControl = new Brimeto.SCS900.UI.VGA.VGACheckbox();
            this.SuspendLayout();
            //
            // m_checkBoxControl
            //
            this.m_checkBoxControl.Size = new System.Drawing.Size(121, 26);
            this.m_checkBoxControl.Click += new System.EventHandler(CheckBoxList_ControlItemClick);
            this.m_checkBoxControl.Name = "m_checkBoxControl";
            this.m_checkBoxControl.TabIndex = 0;
            this.BackColor = GUISettings.ControlBackgroundColor;
            this.Controls.Add(this.m_checkBoxControl);
            this.Name = "VGACheckBoxGroupControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

            this.Size = new System.Drawing.Size(154, 66);
            this.m_checkBoxControl.FontSizeSetting = Brimeto.SCS900.UI.VGA.GUISettings.FontRole.Normal;
            this.m_checkBoxControl.Location = new System.Drawing.Point(4, 4);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Designer container; InitializeComponent never assigns it, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Slot 0 of the pool, created by InitializeComponent and wired to the shared click
        /// handler.
        /// </summary>
        private VGACheckbox m_checkBoxControl;
        #endregion

        #region IGCUIControl interface implements

        /// <summary>
        /// The explicit IGCUIControl members forward each property and event to the control's own
        /// member of the same name, so callers through the interface see the same values.
        /// </summary>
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
                return this.Width;
            }
            set
            {
                this.Width = value;
            }
        }

        int IGCUIControl.Height
        {
            get
            {
                return this.Height;
            }
            set
            {
                this.Height = value;
            }
        }

        bool IGCUIControl.Visible
        {
            get
            {
                return this.Visible;
            }
            set
            {
                this.Visible = value;
            }
        }

        bool IGCUIControl.Enabled
        {
            get
            {
                return this.Enabled;
            }
            set
            {
                this.Enabled = value;
            }
        }

        bool IGCUIControl.Capture
        {
            get
            {
                return this.Capture;
            }
            set
            {
                this.Capture = value;
            }
        }

        bool IGCUIControl.TabStop
        {
            get
            {
                return this.TabStop;
            }
            set
            {
                this.TabStop = value;
            }
        }

        int IGCUIControl.TabIndex
        {
            get
            {
                return this.TabIndex;
            }
            set
            {
                this.TabIndex = value;
            }
        }

        Rectangle IGCUIControl.ClientRectangle
        {
            get
            {
                return this.ClientRectangle;
            }
        }

        event PaintEventHandler IGCUIControl.Paint
        {
            add
            {
                this.Paint += value;
            }
            remove
            {
                this.Paint -= value;
            }
        }

        event MouseEventHandler IGCUIControl.MouseMove
        {
            add
            {
                this.MouseMove += value;
            }
            remove
            {
                this.MouseMove -= value;
            }
        }

        event MouseEventHandler IGCUIControl.MouseDown
        {
            add
            {
                this.MouseDown += value;
            }
            remove
            {
                this.MouseDown -= value;
            }
        }

        event MouseEventHandler IGCUIControl.MouseUp
        {
            add
            {
                this.MouseUp += value;
            }
            remove
            {
                this.MouseUp -= value;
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
        #endregion
    }
}
