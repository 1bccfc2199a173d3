using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.SCS900.UI;

namespace Brimeto.SCS900.UI.VGA
{
    public partial class VGAMapButtons : VGAUIBaseControl
    {
        private System.ComponentModel.IContainer components;

        public VGABitmapButton buttonZoomWindow;
        public VGABitmapButton buttonZoomAll;        
        public VGABitmapButton buttonZoomHere;
        public VGABitmapButton buttonBlank1;
        public VGABitmapButton buttonZoomIn;
        public VGABitmapButton buttonZoomOut;
        public VGABitmapButton buttonZoomSetting;
        public VGASwitchViewButton buttonXSection;
        public VGASwitchViewButton buttonVProfile;
        public VGABitmapButton buttonBlank2;
        public SmartPictureBox m_leftBorderContainer;
        public SmartPictureBox m_bottomBorderContainer;
        public Func<MapButtonAction, bool> MapButtonClicked = null;
        protected bool m_bAllControlsVisible = false;
        protected bool m_RectangleIsSet = false;
        protected System.Drawing.Rectangle m_vgaMapButtonsRectangle = new Rectangle();

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VGAMapButtons));

            if (HasZoomToHereButton)
                buttonZoomHere = new VGABitmapButton();
            else
                buttonBlank1 = new VGABitmapButton();

            buttonZoomAll = new VGABitmapButton();
            buttonZoomIn = new VGABitmapButton();
            m_bottomBorderContainer = new SmartPictureBox();
            buttonZoomOut = new VGABitmapButton();
            buttonZoomWindow = new VGABitmapButton();
            buttonZoomSetting = new VGABitmapButton();
            m_leftBorderContainer = new SmartPictureBox();

            //
            // buttonXSection
            //
            if (HasXSectionButton)
                buttonXSection = new VGASwitchViewButton(BaseUIControlFactory.Instance.UISettings.SwitchToXSectionImage, BaseUIControlFactory.Instance.UISettings.SwitchToPlanImage);

            if (HasVProfileButton)
                buttonVProfile = new VGASwitchViewButton(BaseUIControlFactory.Instance.UISettings.SwitchToVProfileImage, BaseUIControlFactory.Instance.UISettings.SwitchVProfileToPlanImage);

            buttonBlank2 = new VGABitmapButton();
            this.SuspendLayout();

            if (HasZoomToHereButton)
            {
                //
                // buttonZoomHere
                //
                this.buttonZoomHere.BackColor = GUISettings.MapButtonBackgroundColor;
                this.buttonZoomHere.IsStickyButton = false;
                this.buttonZoomHere.Name = "buttonZoomHere";
                this.buttonZoomHere.Click += new System.EventHandler(this.ButtonZoomHere_Click);
                this.buttonZoomHere.SetBitmap(BaseUIControlFactory.Instance.UISettings.ZoomHereImage, "ZoomHere", false);
                this.buttonZoomHere.Pressed = false;
            }
            else
            {
                //
                // buttonBlank1
                //
                this.buttonBlank1.BackColor = GUISettings.MapButtonBackgroundColor;
                this.buttonBlank1.Pressed = false;
                this.buttonBlank1.SetBitmap(BaseUIControlFactory.Instance.UISettings.ZoomBlankImage, "blank", false);
                this.buttonBlank1.IsStickyButton = false;
                this.buttonBlank1.Name = "buttonBlank1";
            }
            //
            // buttonZoomAll
            //
            this.buttonZoomAll.BackColor = GUISettings.MapButtonBackgroundColor;
            this.buttonZoomAll.IsStickyButton = false;
            this.buttonZoomAll.Name = "buttonZoomAll";
            this.buttonZoomAll.Click += new System.EventHandler(this.ButtonZoomAll_Click);
            this.buttonZoomAll.SetBitmap(BaseUIControlFactory.Instance.UISettings.ZoomAllImage, "ZoomAll", false);
            this.buttonZoomAll.Pressed = false;
            //
            // buttonZoomIn
            //
            this.buttonZoomIn.BackColor = GUISettings.MapButtonBackgroundColor;
            this.buttonZoomIn.IsStickyButton = false;
            this.buttonZoomIn.Name = "buttonZoomIn";
            this.buttonZoomIn.Click += new System.EventHandler(this.ButtonZoomIn_Click);
            this.buttonZoomIn.SetBitmap(BaseUIControlFactory.Instance.UISettings.ZoomInImage, "ZoomIn", false);
            this.buttonZoomIn.Pressed = false;
            //
            // buttonZoomOut
            //
            this.buttonZoomOut.BackColor = GUISettings.MapButtonBackgroundColor;
            this.buttonZoomOut.IsStickyButton = false;
            this.buttonZoomOut.Name = "buttonZoomOut";
            this.buttonZoomOut.Click += new System.EventHandler(this.ButtonZoomOut_Click);
            this.buttonZoomOut.SetBitmap(BaseUIControlFactory.Instance.UISettings.ZoomOutImage, "ZoomOut", false);
            this.buttonZoomOut.Pressed = false;
            //
            // buttonZoomWindow
            //
            this.buttonZoomWindow.BackColor = GUISettings.MapButtonBackgroundColor;
            this.buttonZoomWindow.IsStickyButton = true;
            this.buttonZoomWindow.Name = "buttonZoomWindow";
            this.buttonZoomWindow.Click += new System.EventHandler(this.ButtonZoomWindow_Click);
            this.buttonZoomWindow.SetBitmap(BaseUIControlFactory.Instance.UISettings.ZoomWindowImage, "ZoomWindow", false);
            this.buttonZoomWindow.Pressed = false;
            //
            // buttonZoomSetting
            //
            this.buttonZoomSetting.BackColor = GUISettings.MapButtonBackgroundColor;
            this.buttonZoomSetting.IsStickyButton = false;
            this.buttonZoomSetting.Name = "buttonZoomSetting";
            this.buttonZoomSetting.Click += new System.EventHandler(this.ButtonZoomSetting_Click);
            this.buttonZoomSetting.SetBitmap(BaseUIControlFactory.Instance.UISettings.ZoomSettingImage, "Setting", false);
            this.buttonZoomSetting.Pressed = false;

            if (HasXSectionButton)
            {
                this.buttonXSection.BackColor = GUISettings.MapButtonBackgroundColor;
                this.buttonXSection.IsStickyButton = false;
                this.buttonXSection.Name = "buttonXSection";
                this.buttonXSection.Click += new System.EventHandler(this.ButtonXSection_Click);
                this.buttonXSection.Pressed = false;
            }

            if (HasVProfileButton)
            {
                this.buttonVProfile.BackColor = GUISettings.MapButtonBackgroundColor;
                this.buttonVProfile.IsStickyButton = false;
                this.buttonVProfile.Name = "buttonVProfile";
                this.buttonVProfile.Click += new System.EventHandler(this.ButtonVProfile_Click);
                this.buttonVProfile.Pressed = false;
            }

            this.buttonBlank2.BackColor = GUISettings.MapButtonBackgroundColor;
            this.buttonBlank2.IsStickyButton = false;
            this.buttonBlank2.Name = "buttonBlank2";
            this.buttonBlank2.SetBitmap(BaseUIControlFactory.Instance.UISettings.ZoomBlankImage, "blank", false);
            this.buttonBlank2.Pressed = false;
            this.m_leftBorderContainer.Location = new System.Drawing.Point(0, 0);

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

            if (HasZoomToHereButton)
            {
                this.Controls.Add(this.buttonZoomHere);
            }
            else
            {
                this.Controls.Add(this.buttonBlank1);
            }
            this.Controls.Add(this.buttonZoomAll);
            this.Controls.Add(this.buttonZoomWindow);
            this.Controls.Add(this.buttonZoomIn);
            this.Controls.Add(this.buttonZoomOut);
            this.Controls.Add(this.buttonZoomSetting);
            this.Controls.Add(this.m_leftBorderContainer);
            this.Controls.Add(this.m_bottomBorderContainer);
            if (HasXSectionButton)
                this.Controls.Add(this.buttonXSection);
            if (HasVProfileButton)
                this.Controls.Add(this.buttonVProfile);
            this.Controls.Add(this.buttonBlank2);
            this.Name = "ucMapButtons";

            this.ResumeLayout(false);
        }
        #endregion
    }
}
