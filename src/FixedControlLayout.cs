using System.Drawing;
using System.Windows.Forms;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// One control of FixedControlLayouts and the bounds it is put back to on RefreshDisplay.
    /// </summary>
    public class FixedControlLayout
    {
        /// <summary>The control's bounds when it was added.</summary>
        public Rectangle m_rect;

        /// <summary>The control.</summary>
        public Control m_control;
    }
}
