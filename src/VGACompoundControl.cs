using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// A row of several controls shown as one control: the controls added with <see cref="AddControl"/>
    /// are placed left to right, each in an equal share of the width, and the row is as tall as its
    /// tallest control. A child with nothing to show (e.g. a static text without text) keeps its slot
    /// through <see cref="VGAUIBaseControl.CompoundZeroWidth"/>, so the columns of stacked compound
    /// controls line up. Data-verification events of the children reach the host through the container.
    /// </summary>
    public class VGACompoundControl : VGAContainerControl, IGCUIControl, IGCCompoundControl
    {
        /// <summary>
        /// Holds only the children that take a column, kept in the order they were added. Controls
        /// that are not a VGAUIBaseControl still go into Controls but get no column.
        /// </summary>
        private readonly List<VGAUIBaseControl> m_children = new List<VGAUIBaseControl>();

        public VGACompoundControl()
        {
            this.BackColor = GUISettings.ControlBackgroundColor;
            this.Name = "VGACompoundControl";
        }

        /// <summary>
        /// Adds a control as the next (right-most) column of the row.
        /// </summary>
        public override void AddControl(IGCUIControl control)
        {
            base.AddControl(control);
            VGAUIBaseControl child = control as VGAUIBaseControl;
            // The Contains check keeps a control that is added twice from taking two columns.
            if (child != null && !m_children.Contains(child))
                m_children.Add(child);
        }

        /// <summary>
        /// Removes a control from the row.
        /// </summary>
        public override void RemoveControl(IGCUIControl control)
        {
            VGAUIBaseControl child = control as VGAUIBaseControl;
            if (child != null)
                m_children.Remove(child);
            base.RemoveControl(control);
        }

        /// <summary>
        /// Lays the controls out left to right in equal columns of the maximum width.
        /// </summary>
        public override void RefreshDisplay()
        {
            // The row always fills its maximum width, whatever width it had before.
            Width = MaximumSize.Width;
            int count = m_children.Count;
            if (count == 0)
            {
                // An empty row takes no vertical space.
                Height = 0;
                return;
            }

            // Gaps of XInterval sit only between columns. For example, width 300, three children
            // and XInterval 6 give (300 - 12) / 3 = 96. Any remainder of the integer division is
            // left unused at the right.
            int columnWidth = (Width - (count - 1) * XInterval) / count;
            int x = 0;
            int height = 0;
            foreach (VGAUIBaseControl child in m_children)
            {
                // This is set before the child refreshes, so an empty child keeps its slot.
                child.CompoundZeroWidth = columnWidth;
                // A MaximumSize height of 0 means no limit, so the child gets int.MaxValue.
                child.MaximumSize = new Size(columnWidth, MaximumSize.Height > 0 ? MaximumSize.Height : int.MaxValue);
                child.RefreshDisplay();
                child.Location = new Point(x, 0);
                height = Math.Max(height, child.Height);
                x += columnWidth + XInterval;
            }

            Height = height;
        }
    }
}
