using Brimeto.SCS900.UI.VGA;
namespace Brimeto.SCS900.UI.VGA
{
	public partial class VGARadioButtonGroupControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.sampleButton = new SmartRadioButton();
            this.SuspendLayout();
            // 
            // sampleButton
            // 
            this.sampleButton.FontSetting = GUISettings.FontRole.Normal;
            this.sampleButton.Location = new System.Drawing.Point(4, 4);
            this.sampleButton.Name = "sampleButton";
            this.sampleButton.Size = new System.Drawing.Size(121, 30);
            this.sampleButton.TabIndex = 0;
            this.sampleButton.Click += new System.EventHandler(this.AddRadioButtonClick);
            // 
            // VGARadioButtonGroupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = GUISettings.ControlBackgroundColor;
            this.Controls.Add(this.sampleButton);
            this.Name = "VGARadioButtonGroupControl";
            this.Size = new System.Drawing.Size(154, 46);
            this.ResumeLayout(false);
		}

        #endregion

        private SmartRadioButton sampleButton;
    }
}
