using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Brimeto.Notelib;
using System.ComponentModel;
using Brimeto.SCS900.Testing.API;
#if COMPACTFRAMEWORK
using Microsoft.WindowsCE.Forms;

#endif

namespace Brimeto.SCS900.UI.VGA
{
    public class VGAButtonGroupControl : VGAUIBaseControl, IGCUIControl, ITestableElement, IGCButtonGroupControl
    {
        private List<SmartButton> mButtonGroup;
        private int mButtonGridSize = -1;
        private int mExtraYMargin = 0;


        private System.ComponentModel.IContainer components;
        private SmartButton _originalButton;

        private int BUTTON_WIDTH_MIN 
        {
            get { return 120; }
        }

        private int TEXT_X_MARGIN
        {
            get { return 8; }
        }

        private int TEXT_Y_MARGIN
        {
            get { return 8; }
        }

        protected override string GetDefaultAutomationName()
        {
            return null;
        }

        public VGAButtonGroupControl()
        {
            TabStop = false;

            mButtonGroup = new List<SmartButton>();

            // This call is required by the Windows Form Designer.
            InitializeComponent();

            _originalButton.FontSetting = GUISettings.FontRole.Normal;
            // Add any constructor code after InitializeComponent call

        }

        public override void RefreshDisplay()
        {
            RemoveTextFitReports();

            Rectangle FontRect;
            Size size;
            int maxButtonWidth;
            if (MaximumSize.Width > 0 && MaximumSize.Width < int.MaxValue)
            {
                Width = MaximumSize.Width;

                if (mButtonGroup.Count > 0)
                {
                    for (int i = 0; i < mButtonGroup.Count; i++)
                    {
                        FontRect = mButtonGroup[i].ClientRectangle;
                        FontRect.Width = int.MaxValue;

                        size = CFString.MeasureString(mButtonGroup[i], mButtonGroup[i].Text, FontRect, false);

                        maxButtonWidth = size.Width + TEXT_X_MARGIN * 2;
                        maxButtonWidth = Math.Min(Width - TEXT_X_MARGIN * 2, maxButtonWidth);
                        maxButtonWidth = Math.Max(maxButtonWidth, BUTTON_WIDTH_MIN);

                        mButtonGroup[i].Width = maxButtonWidth;
                        mButtonGroup[i].Height = size.Height + TEXT_Y_MARGIN * 2;
                    }
                    if (mButtonGridSize > 0)
                    {
                        //Packing the buttons into a grid
                        for (int i = 0; i < mButtonGridSize; ++i)
                        {
                            int maxW = 0;
                            for (int j = 0; j < mButtonGroup.Count / mButtonGridSize; ++j)
                            {
                                if (maxW < mButtonGroup[j * mButtonGridSize + i].Width)
                                    maxW = mButtonGroup[j * mButtonGridSize + i].Width;
                            }
                            //...have the same Width
                            for (int j = 0; j < mButtonGroup.Count / mButtonGridSize; ++j)
                            {
                                mButtonGroup[j * mButtonGridSize + i].Width = maxW;
                            }
                        }
                    }

                    int x = 0;
                    int rowStart = 0;
                    int height = YMargin;
                    Size fullRowArea = new Size(Width, _originalButton.Height);
                    for (int i = 0; i < mButtonGroup.Count; i++)
                    {
                        if (mButtonGridSize > 0)
                        {
                            if ((0 < i) && (0 == (i % mButtonGridSize)))
                            {
                                Point loc = new Point(0, height);
                                PackRow(mButtonGroup, rowStart, i - 1, loc, fullRowArea);
                                x = mButtonGroup[i].Width;
                                height = height + _originalButton.Height + YMargin + mExtraYMargin;
                                rowStart = i;
                            }
                            else
                            {
                                x += mButtonGroup[i].Width;
                            }
                        }
                        else
                        {
                            if (((Width - x - mButtonGroup[i].Width) / (i + 1 - rowStart)) < XInterval)
                            {
                                Point loc = new Point(0, height);
                                PackRow(mButtonGroup, rowStart, i - 1, loc, fullRowArea);
                                rowStart = i;
                                height = height + _originalButton.Height + YMargin;
                                x = mButtonGroup[i].Width;
                            }
                            else
                            {
                                x += mButtonGroup[i].Width;
                            }
                        }
                    }
                    if (!IsCompactView && 0 == rowStart)
                    {
                        Width = x + (mButtonGroup.Count + 1) * TEXT_X_MARGIN;
                        fullRowArea = new Size(Width, _originalButton.Height);

                    }
                    Point p = new Point(0, height);
                    PackRow(mButtonGroup, rowStart, mButtonGroup.Count - 1, p, fullRowArea);
                    Height = height + mButtonGroup[mButtonGroup.Count - 1].Height + YMargin;

                    for (int i = 0; i < mButtonGroup.Count; i++)
                    {
                        Rectangle textRect = mButtonGroup[i].ClientRectangle;
                        Size textSize = CFString.MeasureString(mButtonGroup[i], mButtonGroup[i].Text, textRect, false);
                        ReportTextFitFlagged(mButtonGroup[i].SmartText, textRect, textSize.Width - TEXT_X_MARGIN * 2 <= textRect.Width);
                    }
                }

            }

        }

        private void PackRow(List<SmartButton> theGroup, int rowStart, int rowEnd,
                Point p, Size fullRowArea)
        {
            if (rowStart > rowEnd)
                return;
            int x = 0;
            for (int b = rowStart; b <= rowEnd; b++)
            {
                int buttonWidth = theGroup[b].Width;
                x += buttonWidth;
            }
            int xMargin = ((fullRowArea.Width - x) / (rowEnd - rowStart + 2));
            x = xMargin;
            for (int a = rowStart; a <= rowEnd; a++)
            {
                theGroup[a].Location = new Point(x, p.Y);
                if (!theGroup[a].Visible) theGroup[a].Visible = true;
                x += theGroup[a].Width + xMargin;
            }
        }

        #region Redundant functions
        public int AddButton(INLFormattableSmartString buttonText, DialogResult result)
        {
            return AddButton(buttonText, result, null);
        }

        public int AddButton(INLFormattableSmartString buttonText, EventHandler clickEventHandler)
        {
            return AddButton(buttonText, DialogResult.None, clickEventHandler);
        }


        public int AddButton(INLFormattableSmartString buttonText, DialogResult result, EventHandler clickEventHandler)
        {
            if (mButtonGroup.Count == 0)
            {
                mButtonGroup.Add(_originalButton);
            }
            else
            {
                SmartButton newB = (SmartButton)Activator.CreateInstance(_originalButton.GetType());
                // We have to set the following properties on the Newly created button as they are not considered when dynamically created
                // Its a bit difficult to find out all such properties which doesn't reflect on a dynamically created button. This can another option
                newB.TabIndex = mButtonGroup.Count;
                newB.ForeColor = _originalButton.ForeColor;
                newB.BackColor = _originalButton.BackColor;
                newB.FontSetting = _originalButton.FontSetting;

                Controls.Add(newB);
                mButtonGroup.Add(newB);
            }
            mButtonGroup[mButtonGroup.Count - 1].SmartText = buttonText.ToSmartString();
            if (clickEventHandler != null)
            {
                mButtonGroup[mButtonGroup.Count - 1].Click += clickEventHandler;
            }
            mButtonGroup[mButtonGroup.Count - 1].DialogResult = result;
            return mButtonGroup.Count - 1;
        }

        public bool Enabled
        {
            set
            {
                base.Enabled = value;
                foreach (SmartButton button in mButtonGroup)
                {
                    button.Enabled = value;
                    button.Invalidate();
                }
            }
            get
            {
                return base.Enabled;
            }
        }

        public void EnableButton(int ibuttonIndex, bool bEnable)
        {
            if (ibuttonIndex < 0 || ibuttonIndex >= mButtonGroup.Count)
                return;

            mButtonGroup[ibuttonIndex].Enabled = bEnable;
            mButtonGroup[ibuttonIndex].Invalidate();
        }


        public void ChangeButtonText(int buttonIndex, INLFormattableSmartString buttonText)
        {
            if (buttonIndex < 0 || buttonIndex >= mButtonGroup.Count)
                return;

            mButtonGroup[buttonIndex].SmartText = buttonText.ToSmartString();
            mButtonGroup[buttonIndex].Invalidate();
        }

        public void SetButtonGrid(int iButtonGridSize)
        {
            mButtonGridSize = iButtonGridSize;
        }

        public void SetExtraYMargin(int iMargin)
        {
            mExtraYMargin = iMargin;
        }




        public override IEnumerable<ITestElementReference> FindMatchingControls(string id)
        {
            for (int i = 0; i < mButtonGroup.Count; i++)
            {
                if (!mButtonGroup[i].Visible) continue;
                if (TestElementReference.IsMatch(id, mButtonGroup[i].SmartText))
                {
                    yield return TestElementReference.Create(this, id, mButtonGroup[i]);
                }

            }

            foreach (ITestElementReference parentItem in base.FindMatchingControls(id))
            {
                yield return parentItem;
            }
        }

        public override bool AutomationClickButton(TestElementReference reference, int itemNo)
        {
            SmartButton button = (SmartButton)reference.ReferenceData;
            if (null == button)
                throw new InvalidOperationException(Strings.GetString("UITestingMsg1"));
            if (!button.Enabled)
                throw new InvalidOperationException(Strings.GetString("UITestingMsg2"));
            button.SimulateClick();
            return true;
        }

        public override bool AutomationGetControlProperty(
            TestElementReference reference,
            UIControlProperty property,
            int itemNo,
            out object value)
        {
            SmartButton button = (SmartButton)reference.ReferenceData;
            if (null == button)
                throw new InvalidOperationException(Strings.GetString("UITestingMsg1"));
            switch (property)
            {
                case UIControlProperty.Enabled:
                    value = button.Enabled;
                    break;

                case UIControlProperty.Visible:
                    value = button.Visible;
                    break;

                default:
                    throw new ArgumentOutOfRangeException(Strings.GetString("UITestMsg"));
            }
            return true;
        }
        #endregion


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
            this._originalButton = new SmartButton();
            this.SuspendLayout();
            // 
            // _originalButton
            // 
            this._originalButton.Location = new System.Drawing.Point(4, 4);
            this._originalButton.Name = "_originalButton";
            this._originalButton.Size = new System.Drawing.Size(72, 28);
            this._originalButton.TabIndex = 0;
            // 
            // VGAButtonGroupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = GUISettings.ControlBackgroundColor;
            this.Controls.Add(this._originalButton);
            this.Name = "VGAButtonGroupControl";
            this.Size = new System.Drawing.Size(81, 35);
            this.ResumeLayout(false);

        }
        #endregion

        #region IGCUIControl Members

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
                return Height;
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
                return Visible;
            }
            set
            {
                this.Visible = value;
            }
        }

        bool IGCUIControl.Capture
        {
            get
            {
                return Capture;
            }
            set
            {
                Capture = value;
            }
        }

        bool IGCUIControl.TabStop
        {
            get
            {
                return TabStop;
            }
            set
            {
                TabStop = value;
            }
        }

        int IGCUIControl.TabIndex
        {
            get
            {
                return TabIndex;
            }
            set
            {
                TabIndex = value;
            }
        }

        event PaintEventHandler IGCUIControl.Paint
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

        event MouseEventHandler IGCUIControl.MouseMove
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

        event MouseEventHandler IGCUIControl.MouseDown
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

        event MouseEventHandler IGCUIControl.MouseUp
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
                KeyDown += value;
            }
            remove
            {
                KeyDown -= value;
            }
        }

        event KeyEventHandler IGCUIControl.KeyUp
        {
            add
            {
                KeyUp += value;
            }
            remove
            {
                KeyUp -= value;
            }
        }

        Rectangle IGCUIControl.ClientRectangle
        {
            get
            {
                return ClientRectangle;
            }
        }

        #endregion
    }
}
