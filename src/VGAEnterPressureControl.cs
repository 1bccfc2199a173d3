using System;
using Brimeto.SCS900.Framework.Converter;
using Brimeto.Notelib.Units;
using Brimeto.Notelib;
using Brimeto.SCS900.Resources;


namespace Brimeto.SCS900.UI.VGA
{
    //! Touchscreen version of the enter pressure control (the pressure twin of VGAEnterTemperatureControl).
    public class VGAEnterPressureControl : VGAUIEditableTextControl, IGCEnterPressureControl
    {
        //! The last valid value.
        double lastValidValue;

        //! Constructor
        /*! \param unit The unit to use when the control gets instantiated.
        */
        public VGAEnterPressureControl(PressureUnits unit)
            : base(true)
        {
            AddDropDownMenuItem(SCS900Strings.Item_Millibar, SetUnit, PressureUnits.Millibar);
            AddDropDownMenuItem(SCS900Strings.Item_InchesHg, SetUnit, PressureUnits.InchesHg);
            AddDropDownMenuItem(SCS900Strings.Item_MmHg, SetUnit, PressureUnits.MmHg);
            // Writing the parameter into the shared setting switches every live pressure control
            // to this unit, not only this one.
            BaseUIControlFactory.Instance.UISettings.PressureUnit = unit;
            SelectDropDownMenuByData(BaseUIControlFactory.Instance.UISettings.PressureUnit);
            // Subscribed after the assignment, so this control's own handler takes no part in its
            // construction-time unit change.
            BaseUIControlFactory.Instance.UISettings.PressureUnitChanged += new Action(PressureUnitChanged);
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
                BaseUIControlFactory.Instance.UISettings.PressureUnitChanged -= new Action(PressureUnitChanged);
            }
            base.Dispose(disposing);
        }

        //! Get the current unit.
        public PressureUnits GetCurrentUnit()
        {
            return BaseUIControlFactory.Instance.UISettings.PressureUnit;
        }

        //! Return the current pressure formatter.
        protected IDoubleFormatter CurrentFormatter
        {
            get
            {
                // The shared Formatters instance is switched to the settings unit on every read.
                // The formatter then matches the setting even if other code changed Formatters in
                // between.
                Formatters.Instance.ChangePressureUnit(BaseUIControlFactory.Instance.UISettings.PressureUnit); return Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.PRESSURE);
            }
        }

        //! Set value.
        /*! This sets the text in the text box based on the current set unit.
            \param value the new value to display.
        */
        public void SetValue(double value)
        {
            lastValidValue = value;
            ValueText = CurrentFormatter.ToString(value, true);
        }

        //! Parse the value from the text box.
        /*! \return True if able to parse out of the text box. false otherwise.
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
                // On failure the out value is the missing marker -9.99e+27. Callers must check the
                // return value.
                value = -9.99e+27;
                return false;
            }
        }

        #region pressure unit

        //! Called when a new unit is picked in the drop-down menu.
        /*! Parses the typed value with the old unit, then switches the unit; the
            unit-changed handler shows the value again in the new unit.
        */
        void SetUnit(int i, object data)
        {
            double curValue;
            // This parse must come before the setting changes, because the text is still in the
            // old unit. If parsing fails, the previous valid value is shown in place of the typed
            // text.
            if (Parse(out curValue))
            {
                lastValidValue = curValue;
            }

            BaseUIControlFactory.Instance.UISettings.PressureUnit = (PressureUnits)data;
        }

        /// <summary>
        /// This runs in every live control whenever the unit changes, whichever control caused the
        /// change.
        /// </summary>
        void PressureUnitChanged()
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
