namespace Brimeto.SCS900.UI.VGA
{
	partial class VGATopbarControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			if( disposing )
			{
				foreach( IGCUIControl cntrl in m_controls )
				{
					DestroyControl( cntrl );
				}

				m_controls.Clear();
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
			this.SuspendLayout();
			// 
			// VGATopbarControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = GUISettings.MapButtonBackgroundColor;
			this.Name = "VGATopbarControl";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
