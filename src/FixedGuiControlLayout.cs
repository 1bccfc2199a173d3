using System.Drawing;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// One control of FixedGuiControlLayouts: the bounds (also its maximum size) and the auto-width
    /// it is given back on RefreshDisplay.
    /// </summary>
    public class FixedGuiControlLayout
    {
        /// <summary>The control's bounds when it was added.</summary>
        public Rectangle m_rect;

        /// <summary>The control.</summary>
        public IGCUIControl m_control;

        /// <summary>The control's AutoWidth.</summary>
        public int m_iAutoWidth;
    }
}
