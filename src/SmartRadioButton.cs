/*
 * A radio button whose caption comes from an NLSmartString and whose font comes from a font role
 * looked up in the shared UI settings font cache. Setting SmartText stores it and pushes its
 * string into the base Text, and setting FontSetting stores the role and pushes the cached font
 * into the base Font. The constructor subscribes to the language controller's first-pass language
 * change, whose handler re-applies both font and text, and Dispose removes that subscription.
 */
using Brimeto.Notelib;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace Brimeto.SCS900.UI.VGA
{
    public class SmartRadioButton : RadioButton
    {
		/// <summary>
		/// Defaults to Caption, so the Font getter and the language handler resolve a font even if
		/// FontSetting is never assigned.
		/// </summary>
		private GUISettings.FontRole fontType = GUISettings.FontRole.Caption;

		internal virtual GUISettings.FontRole FontSetting
		{
			get
			{
				return fontType;
			}
			set
			{
				fontType = value;
				Font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(value);
			}
		}

        private System.ComponentModel.IContainer components;

        private NLSmartString smartText = NLSmartString.Empty;

        public NLSmartString SmartText
        {
            get
            {
                return smartText;
            }
            set
            {
                smartText = value;

                Text = value.ToString();
            }
        }

        /// <summary>
        /// Reads from smartText rather than base.Text; the private setter leaves SmartText and the
        /// language handler as the only writers of the displayed string.
        /// </summary>
        public new string Text
        {
            get
            {
                return smartText.ToString();
            }
            private set
            {
                base.Text = value;
            }
        }

        public new Font Font
        {
            get
            {
                // Looks the font up again on every read from the current role instead of returning
                // base.Font.
                return BaseUIControlFactory.Instance.UISettings.GetCachedFont(FontSetting);
            }
            private set
            {
                base.Font = value;
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Removing the handler stops the language controller from calling into a disposed
            // control and from keeping a reference to it.
            if (disposing)
            {
                // unsubscribe from language change events
                MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1
                    -= this.handleActivedisplayLanguageChangedPass1;
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public SmartRadioButton()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 += handleActivedisplayLanguageChangedPass1;
        }

        private void handleActivedisplayLanguageChangedPass1(object sender, ILanguageChangedArgs e)
        {
			base.Font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(FontSetting);

            if (SmartText == null)
            {
                return;
            }

            Text = SmartText.ToString();
        }
    }
}
