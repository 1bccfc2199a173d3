/*
 * A toolbar strip that keeps two groups of child controls: left controls, stored in the inherited
 * m_controls list, and right-only controls, stored in m_rightOnlyControls. RefreshDisplay places
 * the right-only group first, packed from the right edge leftward. It then packs the left group
 * from the left edge and caps each left control's width so it stays clear of the right group.
 * Removal and child enumeration check the right-only list before handing off to the base class.
 * When ShouldShowDivider is set, painting draws a three-line divider along the bottom edge. The
 * IGCUIControl members pass straight through to the underlying Control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Brimeto.SCS900.UI;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Code to ensure that the topbar stays in the specified format (such that it updates when controls within are exprected to update).
    /// </summary>
    public class VGAFixedTopbarControl : VGATopbarControl, IFixedTopbarControl
    {
        /// <summary>
        /// Gap in pixels kept between neighbouring controls and between the outer controls and the
        /// strip's edges.
        /// </summary>
        private static int XInterval = 2;

        /// <summary>
        /// Right-only controls are kept apart from m_controls, so the base class's handling of
        /// m_controls never sees them. That is why ForEachChildControl, RemoveControl and
        /// RemoveAllControls each handle this list themselves.
        /// </summary>
        private List<IGCUIControl> m_rightOnlyControls = new List<IGCUIControl>(5);

        private bool m_shouldShowDivider;
        public bool ShouldShowDivider
        {
            get { return m_shouldShowDivider; }
            set { m_shouldShowDivider = value; }
        }


        /// <summary>
        /// The divider stays hidden until a caller sets ShouldShowDivider.
        /// </summary>
        public VGAFixedTopbarControl()
        {
            // Default this to false - should be set externally to show this
            ShouldShowDivider = false;
        }
        #region IToolbar Members

        /// <summary>
        /// The control is attached as a child and appended to m_controls, so left-side controls are
        /// laid out in the order they were added.
        /// </summary>
        public override void AddControl(IGCUIControl cntrl)
        {
            cntrl.AddToParentControl(this, this.Controls);
            m_controls.Add(cntrl);
        }

      
        /// <summary>
        /// Only the divider is drawn here, as three one-pixel rows: dark grey at Height-3, mid grey
        /// at Height-2 and near-white at Height-1. For example, a strip 40 pixels high gets lines
        /// at rows 37, 38 and 39.
        /// </summary>
        protected override void OnPaint( PaintEventArgs e )
        {
            if( ShouldShowDivider )
            {
                using( Pen darkPen = new Pen( Color.FromArgb( 156, 156, 156 ) ) )
                {
                    int y = ClientRectangle.Height - 3;
                    e.Graphics.DrawLine( darkPen, 0, y, this.Width, y );
                }
                Rectangle shadowArea = this.ClientRectangle;
                int offset = shadowArea.Height - 2;
                using( Pen northPen = new Pen( Color.FromArgb( 214, 214, 214 ) ) )
                {
                    e.Graphics.DrawLine( northPen, 0, offset, this.Width, offset );
                }
                Rectangle highlightArea = this.ClientRectangle;
                int verticalOffset = highlightArea.Height - 1;
                using( Pen lightPen = new Pen( Color.FromArgb( 253, 253, 253 ) ) )
                {
                    e.Graphics.DrawLine( lightPen, 0, verticalOffset, this.Width, verticalOffset );
                }
            }
        }

        #endregion

        #region IFixedTopbarControl Members

        public void AddLeftControl(IGCUIControl control)
        {
            AddControl(control);
        }

        /// <summary>
        /// The control becomes a child of this strip but goes only into m_rightOnlyControls.
        /// RefreshDisplay then anchors it to the right edge.
        /// </summary>
        public void AddRightControl(IGCUIControl cntrl)
        {
            // Add the control to the right side of the control area
            cntrl.AddToParentControl(this, this.Controls);
            m_rightOnlyControls.Add(cntrl);
        }

        /// <summary>
        /// Right-only controls are visited first, then the base children. The walk stops and
        /// returns true as soon as any action returns true. Each right-only control must be a
        /// VGAUIBaseControl, because the foreach casts every element to that type.
        /// </summary>
        public override bool ForEachChildControl(System.Func<VGAUIBaseControl, bool> action)
        {
            foreach (VGAUIBaseControl child in m_rightOnlyControls)
            {
                // Stop as soon as the action returns true
                if (action(child))
                    return true;
            }

            return base.ForEachChildControl(action);
        }

        /// <summary>
        /// A control found in the right-only list is detached and the method returns, so the base
        /// removal is never reached for it. Any other control is handed to the base implementation.
        /// </summary>
        public override void RemoveControl(IGCUIControl cntrl)
        {
            // See if the control to remove is of the right-only list - remove it
            for (int i = 0; i < m_rightOnlyControls.Count; i++)
            {
                if (cntrl == m_rightOnlyControls[i] )
                {
                    ((List<IGCUIControl>)m_rightOnlyControls).Remove(cntrl);
                    cntrl.RemoveFromParentControl(this, this.Controls);
                    return;
                }
            }
            base.RemoveControl(cntrl);
        }

        /// <summary>
        /// Base controls are cleared first. Each right-only control is then detached from Controls
        /// before the list is emptied.
        /// </summary>
        public override void RemoveAllControls()
        {
            base.RemoveAllControls();

            // Remove the right side only controls
            for (int i = 0; i < m_rightOnlyControls.Count; i++)
            {
                m_rightOnlyControls[i].RemoveFromParentControl(this, this.Controls);
            }

            m_rightOnlyControls.Clear();
        }
        /// <summary>
        /// Right-only controls are laid out first because their total width, rightWidth, limits the
        /// left controls' maximum width. Worked example with Width 300 and right widths 50 and 40:
        /// they land at x=248 and x=206, and rightWidth ends at 94. A left control at x=2 is then
        /// capped at 300-2-94=204. The strip's Height can only grow, to fit each control's height
        /// plus its Y plus 4.
        /// </summary>
        public override void RefreshDisplay()
        {
            base.SuspendLayout();

            int xOffset = Width - XInterval;
            int rightWidth = 0;

            // Line up the right-only controls from the right over
            foreach (IGCUIControl cntrl in m_rightOnlyControls)
            {
                // Need to add space for it's Width + whitespace
            
                Height = Math.Max(base.Height, cntrl.Height + cntrl.Location.Y+4);
                // Each control is stretched to the strip's current height, which may just have
                // grown. It then refreshes itself, so its Width is final before the placement
                // maths below uses it.
                cntrl.Height = base.Height;
                cntrl.RefreshDisplay();
                cntrl.MaximumSize = new Size( base.Width, Height );
                cntrl.Location = new Point( xOffset - cntrl.Width, cntrl.Location.Y );
                xOffset -= cntrl.Width + VGAFixedTopbarControl.XInterval;
                rightWidth += cntrl.Width + VGAFixedTopbarControl.XInterval;
            }
            
            // Left-side packing starts one gap in from the left edge.
            xOffset = VGAFixedTopbarControl.XInterval; // Reset

            // Use the standard layout as well - they could potentially overlap, but probably won't.
            foreach (IGCUIControl cntrl in m_controls)
            {
                // Need to add space for it's Width + whitespace
                
                Height = Math.Max(base.Height, cntrl.Height + cntrl.Location.Y + 4);
                cntrl.Height = base.Height;
                cntrl.RefreshDisplay();
                // The maximum width is whatever remains between this control's start and the
                // right-only group.
                cntrl.MaximumSize = new Size(base.Width - xOffset - rightWidth, base.Height);
                cntrl.Location = new Point(xOffset, cntrl.Location.Y);
                xOffset += cntrl.Width + VGAFixedTopbarControl.XInterval;
            }
            // This pairs with SuspendLayout at the start, so the position and size changes above
            // are applied as one layout pass.
            base.ResumeLayout();
        }
        #endregion

        #region IGCUIControl Members

        /// <summary>
        /// These explicit IGCUIControl properties read and write the same-named properties of the
        /// underlying Control unchanged.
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
            get
            {
                return base.ClientRectangle;
            }
        }

        /// <summary>
        /// Handlers added or removed through IGCUIControl go directly onto the Control's own
        /// events.
        /// </summary>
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
