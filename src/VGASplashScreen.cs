#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Microsoft.WindowsCE.Forms;

using Brimeto.Notelib;
using Brimeto.SCS900.Data.DataManagement;

#endregion


namespace Brimeto.SCS900.UI.VGA
{
    public class VGASplashScreen : VGABaseForm
    {
        #region Data members

        SmartPictureBox m_picturebox;
        NLSmartBitmap m_splashImage;
        private System.ComponentModel.IContainer components;

        #endregion


        #region Constructors / Destructors

        /// <summary>
        /// The bitmap is only stored here; text is drawn onto it later, in OnLoad.
        /// </summary>
        public VGASplashScreen(NLSmartBitmap splashImage)
        {
            InitializeComponent();
            m_splashImage = splashImage;
        }

        #endregion


        #region MinimalAIFormUI virtual overrides

        /// <summary>
        /// The splash screen returns null as its dialog name.
        /// </summary>
        protected override NLSmartString GetDialogName()
        {
            return null;
        }

        /// <summary>
        ///   Handler on load of the form
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.DrawSplashScreenText();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {

            base.OnClosing(e);
        }

        private void DrawSplashScreenText()
        {
            Version appVersion = MainUIClass.Application.ProgramVersion;

            string copyrightText = MainUIClass.Application.SplashScreenCopyrightNotice.ToString();
            
            string versionNumber = Properties.Resources.Strings.kVGAProductVersionDisplay;
            // The four version parts, Major, Minor, Build and Revision, are passed as format
            // arguments 0 to 3 of the resource format string.
            versionNumber = string.Format(versionNumber, appVersion.Major, appVersion.Minor, appVersion.Build, appVersion.Revision);

            // BNA builds wrap the version number in their own display format.
            if (GCDocumentManager.Instance.IsBNABuild)
            {
                versionNumber = string.Format(Properties.Resources.Strings.kVGAProductVersionDisplayBNA, versionNumber);
            }
            


            Graphics gr = this.m_splashImage.CreateGraphics();

            int textLeft = BaseUIControlFactory.SplashScreenLeft;
            int textTop = BaseUIControlFactory.SplashScreenTextTop;
            
            StringFormat stringFormat = new StringFormat();
            SolidBrush brush = new SolidBrush(Color.White);
            gr.DrawString(versionNumber, BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.SplashScreen), brush, textLeft, textTop);

            Rectangle layoutRectangle = new Rectangle(textLeft, BaseUIControlFactory.SplashScreenCopyTop, BaseUIControlFactory.SplashScreenCopyWidth, BaseUIControlFactory.SplashScreenCopyHeight);

            gr.DrawString(copyrightText, BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.AppCopyright), brush, layoutRectangle);
            
            brush.Dispose();
            stringFormat.Dispose();

            gr.Dispose();

            // The picture box receives the bitmap only after drawing and disposal of the Graphics,
            // so it shows the finished image.
            this.m_picturebox.SetBitmap(this.m_splashImage, true);

        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // This runs on every activation, not only the first.
            EnsureVGAResolution();
        }
        #endregion // MinimalAIForm virtual overrides
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The picture box is docked to fill the form. The form's ClientSize is set from the
        /// factory's screen size, but Bounds is set afterwards to the primary screen's bounds, so
        /// the screen bounds decide the final size.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_picturebox = new SmartPictureBox();
            this.SuspendLayout();

            #region m_pictureBox setup
            this.m_picturebox.Size = new Size(640, 480);

            this.m_picturebox.SizeMode = PictureBoxSizeMode.Normal;
            //! Dock inside control
            this.m_picturebox.Dock = DockStyle.Fill;
            //! Location 0,0
            this.m_picturebox.Location = new Point(0, 0);
            this.m_picturebox.Name = "SplashScreenPictureBox";

            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.AutoScaleDimensions = new SizeF(96F, 96F);
            base.ClientSize = new System.Drawing.Size(BaseUIControlFactory.ScreenWidth, BaseUIControlFactory.ScreenHeight);
            this.BackColor = Color.Black;

            this.Controls.Add(this.m_picturebox);
            this.Name = Properties.Resources.Strings.kVGASplashScreenName;
            this.Location = new System.Drawing.Point(0, 0);

            this.Bounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            this.TopMost = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.ControlBox = false;
            this.MinimizeBox = false;
            this.Text = Properties.Resources.Strings.kVGASplashScreenName;

            //! Cleanup
            this.ResumeLayout(false);
            #endregion
        }
    }
}
