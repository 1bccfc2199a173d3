using System;
using Brimeto.SCS900.Framework.Converter;
using Brimeto.Notelib.Units;
using Brimeto.Notelib;
using Brimeto.SCS900.Resources;


namespace Brimeto.SCS900.UI.VGA
{
    //! Touchscreen control to enter a direction either as an azimuth or as a quadrant bearing.
    /*! Built like VGAEnterTemperatureControl: the drop-down menu picks the display unit, which is the
        shared GUISettings.AngleDirectionUnit; a change of it re-shows the last valid value in every live
        control.
    */
    public class VGAEnterBearingOrAzimuthControl : VGAUIEditableTextControl, IGCEnterBearingOrAzimuthControl
    {
        //! The last valid value (radians).
        double lastValidValue;

        //! Constructor; the control starts with the current direction unit of the settings.
        public VGAEnterBearingOrAzimuthControl()
            : base(true)
        {
            AddDropDownMenuItem(SCS900Strings.Item_Azimuth, SetUnit, DirectionsUnits.DegreesMinutesSeconds);
            AddDropDownMenuItem(SCS900Strings.Item_Bearing, SetUnit, DirectionsUnits.QuadrantBearings);
            // The unit is not kept per control. The menu shows the shared
            // GUISettings.AngleDirectionUnit, so a control created after a unit change opens in
            // that unit.
            SelectDropDownMenuByData(BaseUIControlFactory.Instance.UISettings.AngleDirectionUnit);
            BaseUIControlFactory.Instance.UISettings.AngleDirectionUnitChanged += new Action(DirectionUnitChanged);
            // take the height of the textbox
            dropdownMenuControl.TextBoxHeight = textBox.Height;
        }

        //! Dispose the object.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The settings object outlives this control. Without this removal, a disposed
                // control would still be reformatted on every unit change.
                BaseUIControlFactory.Instance.UISettings.AngleDirectionUnitChanged -= new Action(DirectionUnitChanged);
            }
            base.Dispose(disposing);
        }

        //! Get the current unit.
        public DirectionsUnits GetCurrentUnit()
        {
            return BaseUIControlFactory.Instance.UISettings.AngleDirectionUnit;
        }

        //! true while the value is shown as a bearing, false as an azimuth.
        public bool IsBearing
        {
            get { return GetCurrentUnit() == DirectionsUnits.QuadrantBearings; }
        }

        //! Return the current direction formatter.
        protected IDoubleFormatter CurrentFormatter
        {
            get
            {
                // The shared Formatters instance is switched to the settings unit on every read.
                // The formatter then matches the setting even if other code changed Formatters in
                // between.
                Formatters.Instance.ChangeDirectionsUnit(BaseUIControlFactory.Instance.UISettings.AngleDirectionUnit); return Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.DIRECTION);
            }
        }

        //! Set value (radians), shown in the current unit.
        public void SetValue(double value)
        {
            lastValidValue = value;
            ValueText = CurrentFormatter.ToString(value, true);
        }

        //! Parse the value (radians) from the text box.
        /*! \return True if able to parse out of the text box. false otherwise.
        */
        public bool Parse(out double value)
        {
            try
            {
                value = CurrentFormatter.FromString(ValueText.ToString());
                return true;
            }
            catch
            {
                // On failure the out value is the missing marker -9.99e+27. Callers must check the
                // return value.
                value = -9.99e+27;
                return false;
            }
        }

        #region direction unit

        //! Called when a unit is picked: parse with the old unit, then switch.
        void SetUnit(int i, object data)
        {
            // This parse must come before the setting changes, because the text is still in the
            // old unit and the change handler reformats lastValidValue in the new one. If parsing
            // fails, the previous valid value is shown in place of the typed text.
            double curValue;
            if (Parse(out curValue))
            {
                lastValidValue = curValue;
            }

            BaseUIControlFactory.Instance.UISettings.AngleDirectionUnit = (DirectionsUnits)data;
        }

        /// <summary>
        /// This runs in every live control whenever the unit changes, whichever control caused the
        /// change.
        /// </summary>
        void DirectionUnitChanged()
        {
            SetValue(lastValidValue);
        }

        #endregion


        //! Get the textbox height (see VGAEnterTemperatureControl).
        public override int GetTextBoxHeight()
        {
            if (TextBoxHeight == -1)
                return textBox.Height;
            return TextBoxHeight;
        }
        public int TextBoxHeight = -1;
    }
}
