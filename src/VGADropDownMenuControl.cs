/*
 * Implements a drop-down menu control that shows its value in a borderless text box styled as a
 * label and passes clicks on the arrow box on to its own OnClickOnArrowButton event. The
 * constructor subscribes that relay handler and Dispose unsubscribes it. Automation callers can
 * toggle or close the popup held by m_listControl, and the layout height can be fixed through
 * TextBoxHeight.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Brimeto.SCS900.Driver.GPS;
using Brimeto.SCS900.Map;
using Brimeto.SCS900.Data.DataManagement;
using Brimeto.SCS900.Testing.API;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Summary description for DropDownMenuControl.
    /// </summary>
    public class VGADropDownMenuControl : VGAWorkflowComboBoxControl, IGCUIControl, ITestableElement, IGCComboBoxControl, IGCDropDownMenuControl
    {
        public event EventHandler OnClickOnArrowButton;
        public NLSmartString ValueText
        {
            get
            {
                return textBox.SmartText;
            }
            set
            {
                textBox.SmartText = value;
            }
        }
        /// <summary>
        /// A value of -1 means no fixed height, so GetTextBoxHeight falls back to the text box's
        /// own height; any other value is returned as set.
        /// </summary>
        public int TextBoxHeight = -1;

		public new Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				// The text box is given the same color so the label-styled value blends into the
				// control's background.
				textBox.BackColor = value;
			}
		}

        public VGADropDownMenuControl() :
            base()
        {
            this.TabStop = false;
            this.OnClickArrowBox += new EventHandler(VGADropDownMenuControl_OnClickArrowBox);

            this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;

			this.textBox.FontSetting = GUISettings.FontRole.Normal;
			// Copies the background color the control already has, because the BackColor setter
			// has not run for the text box yet.
			this.textBox.BackColor = this.BackColor;
            this.ShouldShowTextBoxAsLabel = true;
        }

        protected override void Dispose(bool disposing)
        {
            this.OnClickArrowBox -= new EventHandler(VGADropDownMenuControl_OnClickArrowBox);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hides the popup if it is open and opens it otherwise, and reports true in both cases.
        /// </summary>
        public override bool AutomationToggleDropDown(TestElementReference reference)
        {
            if (m_listControl.IsShowingPopup)
            {
                m_listControl.HidePopup(false);
            }
            else            
            {
                ShowDropdown();
            }

            return true;
        }

        public void AutoCloseDropDown()
        {
            if (m_listControl.IsShowingPopup)
            {
                m_listControl.HidePopup(false);
            }
        }
        #region "events"

        public void VGADropDownMenuControl_OnClickArrowBox(object sender, System.EventArgs e)
        {
            // Checked first because the event is null while nobody has subscribed.
            if (OnClickOnArrowButton != null)
            {
                OnClickOnArrowButton(sender, e);
            }
        }
        #endregion
        #region >Layout


        public override int GetTextBoxHeight()
        {
            if (TextBoxHeight == -1)
            {
                return textBox.Height;
            }
            else
            {
                return TextBoxHeight;
            }
        }
        #endregion
    }
}
