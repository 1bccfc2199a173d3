/*
 * Keeps IGCUIControl instances at fixed bounds with a fixed auto-width value. AddControl records
 * each control's current rectangle with the given width, and RefreshDisplay reapplies both before
 * asking each control to refresh itself. ForEachChildControl offers the VGAUIBaseControl entries
 * to a predicate and stops at the first one that returns true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Brimeto.SCS900.UI.VGA
{
    public class FixedGuiControlLayouts
    {
        private List<FixedGuiControlLayout> m_listControlLayouts = new List<FixedGuiControlLayout>();

        public FixedGuiControlLayouts()
        {
            
        }

        public void AddControl(IGCUIControl control, int iAutoWidth)
        {
            FixedGuiControlLayout layout = new FixedGuiControlLayout();

            layout.m_rect = new Rectangle(control.Location.X, control.Location.Y, control.Width, control.Height);
            layout.m_control = control;
            layout.m_iAutoWidth = iAutoWidth;
            m_listControlLayouts.Add(layout);
        }

        public void RefreshDisplay()
        {
            foreach (FixedGuiControlLayout layout in m_listControlLayouts)
            {
                layout.m_control.Location = new Point(layout.m_rect.Location.X,
                    layout.m_rect.Location.Y);

                layout.m_control.Size = layout.m_rect.Size;
                layout.m_control.MaximumSize = layout.m_rect.Size;
                layout.m_control.AutoWidth = layout.m_iAutoWidth;
                layout.m_control.RefreshDisplay();
            }
        }

        public bool ForEachChildControl(Func<VGAUIBaseControl, bool> action)
        {
            foreach (FixedGuiControlLayout layout in m_listControlLayouts)
            {
                // For example, if the second of three entries returns true, the third is never
                // visited. An empty list, or no match, returns false.
                if (layout.m_control is VGAUIBaseControl)
                    if (action(layout.m_control as VGAUIBaseControl))
                        return true;
            }
            return false;
        }
    }
}
