// Stand-ins for the host's text and value-entry controls contracts (Brimeto.SCS900.UI, outside this repository).
// Plain contracts: each carries the members the library implements explicitly or calls through it.

namespace Brimeto.SCS900.UI
{
    /// <summary>A static text (label) control.</summary>
    public interface IGCStaticTextControl : IGCUIControl
    {
    }

    /// <summary>A title text control.</summary>
    public interface IGCTitleTextControl : IGCStaticTextControl
    {
    }

    /// <summary>A text control that can be clicked.</summary>
    public interface IGCClickableTextControl : IGCUIControl
    {
    }

    /// <summary>A line break in a flow layout.</summary>
    public interface IGCStaticNewLineControl : IGCUIControl
    {
        int BackSteps { get; set; }
    }

    /// <summary>A horizontal spacer in a flow layout.</summary>
    public interface IGCStaticSpacerControl : IGCUIControl
    {
    }

    /// <summary>A vertical spacer in a flow layout.</summary>
    public interface IGCStaticVerticalSpacerControl : IGCUIControl
    {
    }

    /// <summary>A control whose value can be edited.</summary>
    public interface IGCEditableValueControl : IGCUIControl
    {
    }

    /// <summary>An editable text box.</summary>
    public interface IGCEditableTextControl : IGCUIControl
    {
        string AutomationID { get; set; }
        bool ReadOnly { get; set; }
        bool WordWrap { get; set; }
    }

    /// <summary>A control with a label.</summary>
    public interface IGCLabeledControl : IGCUIControl
    {
    }

    /// <summary>A label and a value control.</summary>
    public interface IGCLabeledValueControl : IGCUIControl
    {
        IGCUIControl ValueControl { get; }
    }

    /// <summary>A control that can be checked.</summary>
    public interface IGCCheckableControl : IGCUIControl
    {
    }

    /// <summary>A control made of several controls.</summary>
    public interface IGCCompoundControl : IGCUIControl
    {
    }

    /// <summary>Entry of a station value.</summary>
    public interface IGCEnterStationControl : IGCUIControl
    {
    }

    /// <summary>Entry of a slope value.</summary>
    public interface IGCEnterSlopeControl : IGCUIControl
    {
        void OnSlopeMethodChange(SlopeMethod eSlopeMethod);
    }

    /// <summary>Entry of a temperature.</summary>
    public interface IGCEnterTemperatureControl : IGCUIControl
    {
    }

    /// <summary>Entry of a pressure.</summary>
    public interface IGCEnterPressureControl : IGCUIControl
    {
    }

    /// <summary>Entry of a height or an elevation.</summary>
    public interface IGCEnterHeightOrElevationControl : IGCUIControl
    {
    }

    /// <summary>Entry of a bearing or an azimuth.</summary>
    public interface IGCEnterBearingOrAzimuthControl : IGCUIControl
    {
    }
}
