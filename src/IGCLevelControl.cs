using System.Linq;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// IGCLevelControl interface.
    /// 
    /// Methods and properties to be supported by the level control.
    /// </summary>
    public interface IGCLevelControl : IGCUIControl
    {
        #region Get Controls from the Level Control
        /// <summary>
        /// Gets the trunnion label and value control
        /// </summary>
        /// <returns>The trunnion label and value control.</returns>
        IGCStaticTextControl GetTrunnionControl();
        /// <summary>
        /// Gets the sighting label and value control, the counterpart of GetTrunnionControl.
        /// </summary>
        IGCStaticTextControl GetSightingControl();

        /// <summary>
        /// Gets the trunnion label control
        /// </summary>
        /// <returns>The trunnion label control.</returns>
        IGCStaticTextControl GetTrunnionLabelControl();
        /// <summary>
        /// Gets the sighting label control.
        /// </summary>
        IGCStaticTextControl GetSightingLabelControl();
        /// <summary>
        /// The compensator status has a separate label, and its value is a radio button group that
        /// can be chosen.
        /// </summary>
        IGCStaticTextControl GetCompensatorStatusLabelControl();
        IGCRadioButtonGroupControl GetCompensatorStatusControl();
        /// <summary>
        /// The laser plummet setting is picked from a combo box.
        /// </summary>
        IGCComboBoxControl GetLaserPlummetControl();
        #endregion

        /// <summary>
        /// Sets the instrument's trunnion and sighting tilts (radians) and moves the bubbles.
        /// </summary>
        void SetTiltData(double trunnion, double sighting);

        /// <summary>
        /// The last sighting tilt set (radians).
        /// </summary>
        double Sighting { get; }

        /// <summary>
        /// The last trunnion tilt set (radians).
        /// </summary>
        double Trunnion { get; }
    }
}
