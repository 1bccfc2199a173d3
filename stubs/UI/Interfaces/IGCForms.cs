// Stand-ins for the host's forms, dialogs and menus contracts (Brimeto.SCS900.UI, outside this repository).
// Plain contracts: each carries the members the library implements explicitly or calls through it.
using System.Windows.Forms;

namespace Brimeto.SCS900.UI
{
    /// <summary>A form of the UI layer.</summary>
    public interface IGCForm : IGCUIControl
    {
        void Show();
        Form WinForm { get; }
        void BringToForeground();
    }

    /// <summary>A dialog (a form shown modally).</summary>
    public interface IGCDialog : IGCForm
    {
        DialogResult DialogResult { get; set; }
        void Close();
    }

    /// <summary>A form that carries map frames.</summary>
    public interface IGCMapBaseForm : IGCForm
    {
        void SuspendLayout();
        void ResumeLayout();
    }

    /// <summary>The main form of the application.</summary>
    public interface IGCMainForm : IGCMapBaseForm
    {
        int GetLeftbarTop();
    }

    /// <summary>A dialog whose controls flow top to bottom.</summary>
    public interface IGCFlowLayoutDialog : IGCDialog
    {
    }

    /// <summary>A flow-layout dialog that shows a workflow as expandable panels.</summary>
    public interface IGCWorkflowDialog : IGCFlowLayoutDialog
    {
    }

    /// <summary>A dialog that offers a list of choices.</summary>
    public interface IGCSimpleChoiceDialog : IGCDialog
    {
    }

    /// <summary>A dialog that offers a grid of menu items.</summary>
    public interface IGCSimpleMenuDialog : IGCDialog
    {
    }

    /// <summary>An item of a menu (a tile with text, bitmap and a click method).</summary>
    public interface IGCMenuItem
    {
        int ImageWidth { get; }
        int ImageHeight { get; }
    }

    /// <summary>A panel of a workflow dialog that opens and closes.</summary>
    public interface IGCExpandablePanel : IGCUIControl
    {
    }
}
