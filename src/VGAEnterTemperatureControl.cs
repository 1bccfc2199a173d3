using System;
using Brimeto.SCS900.Framework.Converter;
using Brimeto.Notelib.Units;
using Brimeto.Notelib;
using Brimeto.SCS900.Resources;


namespace Brimeto.SCS900.UI.VGA
{
    //! Touchscreen version of the enter temperature control.
    public class VGAEnterTemperatureControl : VGAUIEditableTextControl, IGCEnterTemperatureControl
    {
        //! The last valid value.
        double lastValidValue;

        //! Constructor
        /*! \param unit The unit to use when the control gets instantiated.
        */
        public VGAEnterTemperatureControl(TemperatureUnits unit)
            : base(true)
        {
            AddDropDownMenuItem(SCS900Strings.Item_Centigrade, SetUnit, TemperatureUnits.Celsius);
            AddDropDownMenuItem(SCS900Strings.Item_Fahrenheit, SetUnit, TemperatureUnits.Fahrenheit);
            // Writes the unit into the shared UISettings, so creating this control sets the
            // temperature unit for every other listener as well.
            BaseUIControlFactory.Instance.UISettings.TemperatureUnit = unit;
            SelectDropDownMenuByData(BaseUIControlFactory.Instance.UISettings.TemperatureUnit);
            // Subscribes to a shared, long-lived settings object. Dispose must remove this handler
            // or the settings keep a reference to the disposed control.
            BaseUIControlFactory.Instance.UISettings.TempUnitChanged += new Action(TempUnitChanged);
            // take the height of the textbox
            dropdownMenuControl.TextBoxHeight = textBox.Height;
        }

        //! Dispose the object.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate works for removal because delegates compare equal by target and
                // method.
                BaseUIControlFactory.Instance.UISettings.TempUnitChanged -= new Action(TempUnitChanged);
            }
            base.Dispose(disposing);
        }

        //! Get the current unit.
        public TemperatureUnits GetCurrentUnit()
        {
            return BaseUIControlFactory.Instance.UISettings.TemperatureUnit;
        }

        //! Return the current temp formatter.
        protected IDoubleFormatter CurrentFormatter
        {
            get
            {
                // Sets the shared formatter's unit to the UI setting on every read, so the
                // formatter always matches the current unit even if other code switched the unit
                // on the shared Formatters instance.
                Formatters.Instance.ChangeTemperatureUnit(BaseUIControlFactory.Instance.UISettings.TemperatureUnit); return Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.TEMPERATURE);
            }
        }

        //! Set value.
        /*! This sets the text in the text box based on the current set unit.
            \param value the new value to display.
        */
        public void SetValue(double value)
        {
            // Stored before formatting so a later unit change can redisplay the same value
            // converted to the new unit.
            lastValidValue = value;
            ValueText = CurrentFormatter.ToString(value, true);
        }

        //! Parse the value from the text box.
        /*! \param value the new value to display.
            \return True if able to parse out of the text box. false otherwise.
            Out the value that was retrieved from the textbox.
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
                // Callers must rely on the return value. On failure the out value is a fixed
                // number, not a parsed reading.
                value = -9.99e+27;
                return false;
            }
        }

        #region temperature unit

        //! This function is called to set the new unit.
        /*! Call back function called when the a new unit is set.
            \param i the index of the item within the control that was
            selected.
            \param data extra data that was passed in with the item.
        */
        void SetUnit(int i, object data)
        {
            double curValue;
            // The text must be parsed before the unit changes, because it was formatted in the old
            // unit and CurrentFormatter follows the setting. If parsing fails, the previous
            // lastValidValue is kept.
            if (Parse(out curValue))
            {
                lastValidValue = curValue;
            }
            
            BaseUIControlFactory.Instance.UISettings.TemperatureUnit = (TemperatureUnits)data;
        }

        void TempUnitChanged()
        {
            // Redisplays the remembered value with the formatter of the newly selected unit.
            SetValue(lastValidValue);
        }

        #endregion


        //! Get the textbox height.
        /*
            This implimentation will return the height that was specified by the 
            constructor, unless none was specified then it returns the actual 
            height of the textbox.
        */
        public override int GetTextBoxHeight()
        {
            // -1 means no height was set, so the live textbox height is used.
            if (TextBoxHeight == -1)
                return textBox.Height;
            return TextBoxHeight;
        }
        public int TextBoxHeight = -1;
    }
}
