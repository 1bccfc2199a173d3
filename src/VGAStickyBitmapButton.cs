/*
 * Bitmap button whose pressed state is a stored flag set through Pressed; the flag holds whatever
 * value was last assigned. Setting Pressed repaints immediately. HandleButtonState swaps the
 * bitmap for a gold-backed copy when the flag and the base class's _Pushed state differ. The
 * explicit IGCBitmapButtonControl and IGCUIControl members forward to the base control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Brimeto.CSharp.Common;
using Brimeto.Notelib;
 
namespace Brimeto.SCS900.UI.VGA
{

	/// <summary>
	/// This class simulates a button control with bitmaps.
	/// </summary>
	public class VGAStickyBitmapButton : VGABitmapButton, IGCBitmapButtonControl, IGCStickyBitmapButtonControl
	{
		private System.ComponentModel.Container components = null;  // Required designer variable.

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.components = new System.ComponentModel.Container();
			this.BackColor = GUISettings.MapButtonBackgroundColor;
		}
		#endregion

		// Overrides the background color handling
		protected bool m_bButtonPressed = false;
		/// <summary>
		/// Gets or sets whether or not the button is pressed. Overrides the base.
		/// </summary>
		public override bool Pressed
		{
			get
			{
				return m_bButtonPressed;
			}
			set
			{
				m_bButtonPressed = value;
				// Refresh repaints synchronously, so the new state shows before the setter
				// returns.
				Refresh();
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public VGAStickyBitmapButton()
			: base()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Replaces bmp only when exactly one of m_bButtonPressed and _Pushed is set. When both or
		/// neither are set, the bitmap passes through unchanged. Both branches build the same
		/// gold-backed image.
		/// </summary>
		public override void HandleButtonState(ref NLSmartBitmap bmp)
		{
			if (m_bButtonPressed && !_Pushed)
			{
				// Draws the source over a gold fill with BackColor as the transparent key, so
				// pixels in the background color show gold in the new image.
				Bitmap mapBitmap = new Bitmap(bmp.Width, bmp.Height);
				Graphics mapGraphics = Graphics.FromImage(mapBitmap);
				using(Graphics g = mapGraphics)
				{
					g.Clear(Color.Gold);
					bmp.DrawTransparent(g, 0, 0, BackColor, false);
				}
				// The old bitmap is disposed before the ref parameter is pointed at the
				// replacement, so the caller is left holding only the new image.
				if(bmp != null)
				{
					bmp.Dispose();
				}
				// mapBitmap is handed to the new NLSmartBitmap rather than disposed here.
				bmp = new NLSmartBitmap(mapBitmap, RC.W("2800"));
			}
			else if (_Pushed && !m_bButtonPressed)
			{
				// Mirror case: a live push while the sticky flag is clear gets the same
				// gold-backed image.
				Bitmap mapBitmap = new Bitmap(bmp.Width, bmp.Height);
				Graphics mapGraphics = Graphics.FromImage(mapBitmap);
				using(Graphics g = mapGraphics)
				{
					g.Clear(Color.Gold);
					bmp.DrawTransparent(g, 0, 0, BackColor, false);
				}
				if(bmp != null)
				{
					bmp.Dispose();
				}
				bmp = new NLSmartBitmap(mapBitmap, RC.W("2800"));
			}
		}

		#region IGCBitmapButtonControl Members

		/// <summary>
		/// Click handlers added through the interface attach to the base button's Click event.
		/// </summary>
		event EventHandler IGCBitmapButtonControl.Click
		{
			add
			{
				base.Click += value;
			}
			remove
			{
				base.Click -= value;
			}
		}

		#endregion

		#region IGCUIControl Members

		/// <summary>
		/// Each IGCUIControl property forwards unchanged to the base control; unlike the spacer,
		/// Visible is passed through here as well.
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

		Boolean IGCUIControl.Visible
		{
			get
			{
				return base.Visible;
			}
			set
			{
				base.Visible = value;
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
		/// Interface event accessors add and remove handlers on the base control's events.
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
