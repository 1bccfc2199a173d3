/*
 * Invisible spacer control that holds a place in layouts. It is hidden at construction and its
 * public Visible setter ignores assignments. RefreshDisplay stretches it to its maximum width with
 * a height of one pixel. Its IGCUIControl members forward to the base control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Brimeto.CSharp.Common;
using Brimeto.SCS900.Testing.API;
 
namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// Summary description for VGASpacerControl.
	/// </summary>
	public class VGASpacerControl : VGAUIBaseControl, IGCStaticSpacerControl
	{
		private System.ComponentModel.Container components = null;  // Required designer variable.

		/// <summary>
		/// Gets the name for the UI Automation peer.
		/// </summary>
		/// <remarks>
		/// The name cannot be defaulted because this control is not visible.
		/// </remarks>
		/// <returns>null</returns>
		protected override string GetDefaultAutomationName()
		{
			return null;
		}

		public new bool Visible
		{
			get { return base.Visible; }
			// Assignments are dropped, so showing the control through this property leaves it
			// hidden; reads still come from the base.
			set { } // Hide this control.
		}

		public VGASpacerControl()
		{
			InitializeComponent();

			/* Setup visual properties */
			BorderStyle = BorderStyle.None;
			// These settings run after InitializeComponent, so they override its FixedSingle
			// border. base.Visible is set directly because this class's Visible setter discards
			// values.
			base.Visible = false;
			TabStop = false;
		}

		public override void RefreshDisplay()
		{

			// Width follows MaximumSize, whose default of Size.Empty gives a zero-width spacer.
			// Height stays at one pixel, matching the designer size.
			Width = this.MaximumSize.Width;
			Height = 1;
			
		}



		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			// 
			// VGASpacerControl
			// 
			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(96, 96);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.White;
			this.BorderStyle = BorderStyle.FixedSingle;
			this.Name = "VGASpacerControl";
			this.Size = new System.Drawing.Size(0, 1);
			this.ResumeLayout(false);
		}
		#endregion

		#region IGCUIControl Members

		/// <summary>
		/// The explicit interface properties forward each read and write unchanged to the base
		/// control.
		/// </summary>
		Point IGCUIControl.Location
		{
			get
			{
				return base.Location;
			}
			set
			{
				base.Location = value;
			}
		}

		Size IGCUIControl.Size
		{
			get
			{
				return base.Size;
			}
			set
			{
				base.Size = value;
			}
		}

		Rectangle IGCUIControl.Bounds
		{
			get
			{
				return base.Bounds;
			}
			set
			{
				base.Bounds = value;
			}
		}

		int IGCUIControl.Width
		{
			get
			{
				return base.Width;
			}
			set
			{
				base.Width = value;
			}
		}

		int IGCUIControl.Height
		{
			get
			{
				return base.Height;
			}
			set
			{
				base.Height = value;
			}
		}

		Boolean IGCUIControl.Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				base.Enabled = value;
			}
		}

		Boolean IGCUIControl.Capture
		{
			get
			{
				return base.Capture;
			}
			set
			{
				base.Capture = value;
			}
		}

		Boolean IGCUIControl.TabStop
		{
			get
			{
				return base.TabStop;
			}
			set
			{
				base.TabStop = value;
			}
		}

		int IGCUIControl.TabIndex
		{
			get
			{
				return base.TabIndex;
			}
			set
			{
				base.TabIndex = value;
			}
		}

		Rectangle IGCUIControl.ClientRectangle
		{
			get
			{
				return base.ClientRectangle;
			}
		}

		/// <summary>
		/// The interface event accessors attach and detach handlers on the base control's events,
		/// so those handlers fire as ordinary Control events.
		/// </summary>
		event PaintEventHandler IGCUIControl.Paint
		{
			add
			{
				base.Paint += value;
			}
			remove
			{
				base.Paint -= value;
			}
		}

		event MouseEventHandler IGCUIControl.MouseMove
		{
			add
			{
				base.MouseMove += value;
			}
			remove
			{
				base.MouseMove -= value;
			}
		}

		event MouseEventHandler IGCUIControl.MouseDown
		{
			add
			{
				base.MouseDown += value;
			}
			remove
			{
				base.MouseDown -= value;
			}
		}

		event MouseEventHandler IGCUIControl.MouseUp
		{
			add
			{
				base.MouseUp += value;
			}
			remove
			{
				base.MouseUp -= value;
			}
		}

		event KeyEventHandler IGCUIControl.KeyDown
		{
			add
			{
				base.KeyDown += value;
			}
			remove
			{
				base.KeyDown -= value;
			}
		}

		event KeyEventHandler IGCUIControl.KeyUp
		{
			add
			{
				base.KeyUp += value;
			}
			remove
			{
				base.KeyUp -= value;
			}
		}
		#endregion
	}
}
