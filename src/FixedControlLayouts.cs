/*
 * Pins controls to the position and size they had when registered. AddControl snapshots each
 * control's bounds into a list, RefreshDisplay writes those snapshots back, and
 * ForEachChildControl visits the registered VGAUIBaseControl entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Brimeto.SCS900.UI.VGA
{
    public class FixedControlLayouts
    {
        private List<FixedControlLayout> m_listControlLayouts = new List<FixedControlLayout>();

        public FixedControlLayouts()
        {

        }

        public void AddControl(Control control)
        {
            FixedControlLayout layout = new FixedControlLayout();

            // The bounds are copied now, so any later move or resize of the control is undone by
            // the next RefreshDisplay.
            layout.m_rect = new Rectangle(control.Location.X, control.Location.Y, control.Width, control.Height);
            layout.m_control = control;
            m_listControlLayouts.Add(layout);
        }

        public void RefreshDisplay()
        {
            foreach (FixedControlLayout layout in m_listControlLayouts)
            {
                layout.m_control.Location = new Point(layout.m_rect.Location.X,
                    layout.m_rect.Location.Y);
                layout.m_control.Size = layout.m_rect.Size;
            }
        }

        public void ForEachChildControl(Action<VGAUIBaseControl> action)
        {
            foreach (FixedControlLayout layout in m_listControlLayouts)
            {
                // Entries of other control types are skipped, and visiting follows registration
                // order.
                if(layout.m_control is VGAUIBaseControl)
                    action(layout.m_control as VGAUIBaseControl);
            }
        }

    }
}
