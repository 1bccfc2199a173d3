using System.Windows.Forms;

namespace Brimeto.SCS900.UI.VGA
{
    //! The base interface used for double editable value controls.
    public interface IGCEditableDoubleValueControl : IGCEditableValueControl
    {
        void SetValue(double value);
        bool Parse(out double value);
    }
}
