/*
 * A toolbar control that lays out its VGABitmapButton children in a single row or column and sizes
 * itself to fit them, within factory maximums. It also overlays two border strips along its right
 * and bottom edges. Children are added or removed through AddControl and RemoveControl, which hand
 * the work to the child. The caller then calls RefreshDisplay, which positions the buttons, sets
 * their divider flags and passes the resulting size to ResizeWithBorder. ResizeWithBorder rescales
 * the border bitmaps to that size and keeps both border boxes in Controls and in front of the
 * buttons. The IGCUIControl members forward directly to the base Control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using Brimeto.Notelib;


namespace Brimeto.SCS900.UI.VGA
{
    public class VGAToolbar : VGAUIBaseControl,
        IGCUIControl,
        IToolbar
    {
        /// <summary>
        /// Per ResizeWithBorder, m_roundCornerRight holds the strip drawn down the right edge and
        /// m_roundCornerLeft holds the strip drawn along the bottom edge.
        /// </summary>
        SmartPictureBox m_roundCornerLeft = new SmartPictureBox();
        SmartPictureBox m_roundCornerRight = new SmartPictureBox();

        /// <summary>
        /// This is evaluated once, when the toolbar is created, so a later change to
        /// BaseUIControlFactory.Portrait does not change the orientation of an existing toolbar.
        /// </summary>
        private ToolbarOrientation m_orientation = 
            BaseUIControlFactory.Portrait ? 
            ToolbarOrientation.Horizontal : 
            ToolbarOrientation.Vertical;

        /// <summary>
        /// constructor
        /// </summary>
        public VGAToolbar()
            :
            base()
        {
            InitializeComponent();

            // Both border boxes are disabled so they act only as decoration and do not respond to
            // input.
            m_roundCornerRight.Enabled = false;
            m_roundCornerLeft.Enabled = false;
            // The border boxes live in Controls beside the buttons, so anything that clears
            // Controls removes them as well.
            Controls.Add(m_roundCornerRight);
            Controls.Add(m_roundCornerLeft);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }
        protected override string GetDefaultAutomationName() { return null; }

        #endregion

        //****************************************************************************
        // Properties
        //****************************************************************************

        static int LeftRoundCornerWidth = BaseUIControlFactory.Instance.UISettings.SideBarRightBorderImage.Width;
        /// <summary>
        /// These values are read once, at type initialization. The field above is the width of the
        /// right border image and this one is the height of the bottom border image, and they stay
        /// fixed while the other dimension stretches.
        /// </summary>
        static int RightRoundCornerHeight = BaseUIControlFactory.Instance.UISettings.SideBarBottomBorderImage.Height;

        /// <summary>
        /// After this call, the next ResizeWithBorder finds the border boxes missing and rebuilds
        /// them, even if the size has not changed.
        /// </summary>
        protected void RemoveBorderContainer()
        {
            Controls.Remove(m_roundCornerRight);
            Controls.Remove(m_roundCornerLeft);
        }
        #region ResizeWithBorder
        /// <summary>
        /// ResizeWithBorder
        /// </summary>
        protected void ResizeWithBorder(Size newSize)
        {
            // Rebuilding is skipped only when the size is unchanged and the border boxes are still
            // attached. The IndexOf check forces a rebuild after RemoveAll or
            // RemoveBorderContainer.
            if (Size != newSize || Controls.IndexOf(m_roundCornerRight) < 0)
            {
                this.Size = newSize;

                // The right strip becomes the right border image stretched to the full current
                // height at its fixed width, and the bottom strip becomes the bottom image
                // stretched to the full current width at its fixed height.
                m_roundCornerRight.SetBitmap(
                    GUISettings.ResizeBitmap(BaseUIControlFactory.Instance.UISettings.SideBarRightBorderImage, LeftRoundCornerWidth, Size.Height, false), 
                    true);
                m_roundCornerLeft.SetBitmap(
                    GUISettings.ResizeBitmap(BaseUIControlFactory.Instance.UISettings.SideBarBottomBorderImage, Size.Width, RightRoundCornerHeight, false), 
                    true);

                // Each box takes the size of its bitmap, so the placement below uses the real
                // strip dimensions.
                m_roundCornerRight.Size = m_roundCornerRight.SmartBitmap.Size;
                m_roundCornerLeft.Size = m_roundCornerLeft.SmartBitmap.Size;

                // Only the right box is checked, because the shown code always adds and removes
                // the two boxes together.
                if (Controls.IndexOf(m_roundCornerRight) < 0)
                {
                    Controls.Add(m_roundCornerRight);
                    Controls.Add(m_roundCornerLeft);
                }

                // For example, at 200x60 with a right image 4 pixels wide and a bottom image 3
                // pixels high, the right strip is 4x60 at (196,0) and the bottom strip is 200x3 at
                // (0,57).
                m_roundCornerRight.Location = new Point(Width - m_roundCornerRight.Width, 0);
            
                m_roundCornerLeft.Location = new Point(0, Height - m_roundCornerLeft.Height);
            }

            // This runs on every call, even when nothing was rebuilt, so the strips are kept above
            // buttons that were added since the last resize.
            m_roundCornerRight.BringToFront();

            m_roundCornerLeft.BringToFront();
        }
        
        #endregion
        //****************************************************************************
        // Properties
        //****************************************************************************
        #region Orientation
        /// <summary>
        /// Orientation
        /// </summary>
        public ToolbarOrientation Orientation
        {
            get { return m_orientation; }
            set { m_orientation = value; }
        }
        #endregion

        #region GetControls [VGAToolbar]
        /// <summary>
        /// Get all the child controls.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IGCUIControl> GetControls()
        {
            // Only children that implement IGCUIControl are yielded, and they are read lazily when
            // the result is enumerated.
            foreach (Control control in Controls)
            {
                if (control is IGCUIControl)
                    yield return (IGCUIControl)control;
            }
        }
        #endregion
        #region AddControl [VGAToolbar]
        /// <summary>
        /// Add the child control.
        /// </summary>
        /// <param name="control"></param>
        public virtual void AddControl(IGCUIControl control)
        {
            // The child attaches itself using this toolbar and its Controls collection. No layout
            // happens here, so RefreshDisplay must follow.
            control.AddToParentControl(this, this.Controls);
        }
        #endregion
        #region RemoveControl [VGAToolbar]
        /// <summary>
        /// This will remove the child control from this parent.
        /// </summary>
        /// <param name="control"></param>
        public virtual void RemoveControl(IGCUIControl control)
        {
            control.RemoveFromParentControl(this, this.Controls);
        }
        #endregion
        #region RemoveAll [VGAToolbar]
        /// <summary>
        /// RemoveAll
        /// </summary>
        public void RemoveAll()
        {
            // This also removes both border boxes, and ResizeWithBorder re-adds them on the next
            // RefreshDisplay.
            this.Controls.Clear();
        }
        #endregion
        #region RefreshDisplay [VGAToolbar]
        /// <summary>
        /// The user should call this after adding/removing a control from this parent.
        /// </summary>
        public override void RefreshDisplay()
        {
            // The running x and y offsets place each button, while height and width track the
            // furthest bottom and right edges reached. With no buttons, the toolbar is resized to
            // 0x0.
            int x = 0;
            int y = 0;
            int height = 0;
            int width = 0;
            bool firstItem = true;
            foreach (VGABitmapButton button in Controls.OfType<VGABitmapButton>())
            {
                button.Location = (new Point(x, y));
                // Each step advances by the button size minus one, so neighbours overlap by a
                // pixel. For example, three horizontal buttons 50 wide sit at x = 0, 49 and 98,
                // giving a width of 148.
                if (Orientation == ToolbarOrientation.Horizontal)
                    x += (button.Width - 1);
                if (Orientation == ToolbarOrientation.Vertical)
                    y += (button.Height - 1);

                height = height >= button.Location.Y + button.Height ? height : (button.Location.Y + button.Height);
                width = width >= button.Location.X + button.Width ? width : (button.Location.X + button.Width);

                // In portrait, buttons get left dividers except the first and right dividers
                // except the last. Otherwise, only bottom dividers are drawn.
                button.HasTopDivider = false;
                button.HasBottomDivider = !BaseUIControlFactory.Portrait;
                button.HasLeftDivider = (!firstItem && BaseUIControlFactory.Portrait);
                // Controls[Controls.Count - 1] is the last child of any type, so the right divider
                // is dropped only when a button is the very last child in Controls.
                button.HasRightDivider = ((button != Controls[Controls.Count - 1]) && BaseUIControlFactory.Portrait);

                firstItem = false;
            }
            // Clamping shrinks the toolbar but leaves the button locations unchanged, so buttons
            // past the limit are clipped.
            if (height > BaseUIControlFactory.MaxToolbarHeight)
                height = BaseUIControlFactory.MaxToolbarHeight;
            if (width > BaseUIControlFactory.MaxToolbarWidth)
                width = BaseUIControlFactory.MaxToolbarWidth;

            // The resize and border placement happen before the base refresh.
            this.ResizeWithBorder(new Size(width, height));

            base.RefreshDisplay();
        }
        #endregion
        #region ForEachChildControl [VGAToolbarUserControl]
        /// <summary>
        /// Visible VGAUIBaseControl children are visited in Controls order, and hidden ones are
        /// skipped. The first child for which the action returns true ends the walk with true.
        /// Otherwise, the base implementation decides the result.
        /// </summary>
        public override bool ForEachChildControl(Func<VGAUIBaseControl, bool> action)
        {

            foreach (var obj in Controls)
            {
                Control c = (Control)obj;

                if (c is VGAUIBaseControl == true)
                {
                    if (c.Visible == false)
                        continue;

                    if (action((c as VGAUIBaseControl)) == true)
                        return true;
                }
            }
            return base.ForEachChildControl(action);
        }
        #endregion

        #region IGCUIControl Members

        /// <summary>
        /// These explicit IGCUIControl members forward each get and set directly to the inherited
        /// Control member, so callers holding the interface act on this control itself.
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

        /// <summary>
        /// Only a getter is exposed, so the client rectangle cannot be set through the interface.
        /// </summary>
        Rectangle IGCUIControl.ClientRectangle
        {
            get
            {
                return base.ClientRectangle;
            }
        }

        /// <summary>
        /// The event accessors add and remove handlers on the base Control events, so a handler
        /// attached through the interface is detached by removing the same delegate the same way.
        /// </summary>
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
    }
}
