// Stand-in for the host's IGCUIFactory contract (Brimeto.SCS900.UI): the factory through which the
// host creates the controls, dialogs and forms of a UI layer. Plain contract; the library's
// BaseUIControlFactory implements it.

namespace Brimeto.SCS900.UI
{
    /// <summary>The UI-layer factory as the host sees it.</summary>
    public interface IGCUIFactory
    {
        IGUISettings GetGUISettings();
        IGCStaticNewLineControl CreateStaticNewLineControl();
        IGCStaticSpacerControl CreateStaticSpacerControl();
    }
}
