namespace Brimeto.SCS900.UI.VGA
{
	partial class VGAFloatingMessageBox
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}

			if( disposing )
			{
				MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass3 -= PopupDisplayLanguageChanged;
			}

			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.statusLabel = new Brimeto.SCS900.UI.VGA.VGAUIStaticTextControl();
			this.titleLabel = new Brimeto.SCS900.UI.VGA.SmartLabel();
			this.SuspendLayout();
			// 
			// statusLabel
			// 
			this.statusLabel.Location = new System.Drawing.Point( 0, 23 );
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size( 432, 141 );
			this.statusLabel.TabIndex = 0;
			this.statusLabel.BackColor = System.Drawing.Color.WhiteSmoke;
			this.statusLabel.FontSizeSetting = GUISettings.FontRole.Font8;
			this.statusLabel.HasBorder = false;
			this.statusLabel.IsMultiLine = true;
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = GUISettings.ControlBackgroundColor;
			this.titleLabel.FontCategory = GUISettings.FontRole.Font6;
			this.titleLabel.Location = new System.Drawing.Point( 0, 0 );
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size( 435, 20 );
			// 
			// VGAFloatingMessageBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = GUISettings.ControlBackgroundColor;
			this.ClientSize = new System.Drawing.Size( BaseUIControlFactory.ScreenWidth, BaseUIControlFactory.ScreenHeight );
			this.Location = new System.Drawing.Point( 0, 0 );
			this.Controls.Add( this.statusLabel );
			this.Controls.Add( this.titleLabel );
			this.ShowBorder( true );
			this.Name = "VGAFloatingMessageBox";
			this.ResumeLayout( false );
		}
		#endregion

		#region Data Members
		protected VGAUIStaticTextControl statusLabel;
		protected SmartLabel titleLabel;

		#endregion

	}
}
