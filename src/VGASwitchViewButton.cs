/*
 * Shows one of two images on a bitmap button, and a single flag decides which one. The constructor
 * stores both images, sets the background colour and loads the first image. SetFirstView,
 * SetSecondView and SwitchView change the flag, reload the matching image and repaint straight
 * away. The remaining interface members pass the IGCUIControl and IGCBitmapButtonControl
 * properties and events through to the inherited Control members.
 */
using System;
using System.Windows.Forms;
using Brimeto.SCS900.Testing.API;
using Brimeto.Notelib;
using Brimeto.SCS900.Map;

namespace Brimeto.SCS900.UI.VGA
{
	public class VGASwitchViewButton:VGABitmapButton,IGCUIControl,IGCBitmapButtonControl,ISwitchViewButton

	{
		private System.ComponentModel.IContainer components;
		protected NLSmartBitmap	m_firstImage;    
		protected NLSmartBitmap m_secondImage;
        /// <summary>
        /// False means the first image is shown, and each view change goes through LoadButtonImage
        /// so the picture stays in step with this flag.
        /// </summary>
        protected bool			m_IsSecondView;
	
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.BackColor = GUISettings.MapButtonBackgroundColor;
        }
		
		#region ISwitchView Deligate
		public bool IsFirstView()
		{
			return !m_IsSecondView;
		}
	
		public void SetFirstView()
		{
			m_IsSecondView = false;
			LoadButtonImage();
			// Invalidate marks the control for repainting and Update paints it right away, so the
			// new image appears without waiting for the message loop.
			Invalidate();
			Update();
		}

		public void SetSecondView()
		{
			m_IsSecondView = true;
			LoadButtonImage();
			Invalidate();
			Update();
		}

		public void SwitchView()
		{
			// Flipping the flag alternates the views, so calling this twice returns to the
			// starting image.
			m_IsSecondView = !m_IsSecondView;
			LoadButtonImage();
			Invalidate();	
			Update();
		}
		#endregion 
		public VGASwitchViewButton(NLSmartBitmap firstImage,NLSmartBitmap secondImage)
		{
			// Both images must be set before LoadButtonImage below, because it reads these fields
			// to choose the bitmap.
			m_firstImage = firstImage;
			m_secondImage = secondImage;
			InitializeComponent();
			m_IsSecondView = false;
			LoadButtonImage();
		}

        protected void LoadButtonImage()
        {
            // False selects the first image and true selects the second.
            NLSmartBitmap image = m_IsSecondView ? m_secondImage : m_firstImage;

            SetBitmap(image, StringLookup.Decrypt("", 58661), false);
            // The button takes the size of the loaded image, so two images of different sizes make
            // the button resize on every switch.
            Size = Image.Size;
        }
		
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
		}


		#region IGCBitmapButtonController Members
		event System.EventHandler Brimeto.SCS900.UI.IGCBitmapButtonControl.Click
		{
			add { base.Click += value; }
			remove { base.Click -= value; }
		}
		#endregion
		#region IGCUIControl Members

		System.Drawing.Point Brimeto.SCS900.UI.IGCUIControl.Location
		{
			// Inside an explicit interface implementation, this.Location resolves to the inherited
			// Control property, so the accessor forwards the value instead of calling itself; the
			// other properties below work the same way.
			get { return this.Location; }
			set { this.Location = value; }
		}

		System.Drawing.Size Brimeto.SCS900.UI.IGCUIControl.Size
		{
			get { return this.Size; }
			set { this.Size = value; }
		}

		System.Drawing.Rectangle Brimeto.SCS900.UI.IGCUIControl.Bounds
		{
			get { return this.Bounds; }
			set { this.Bounds = value; }
		}

		int Brimeto.SCS900.UI.IGCUIControl.Width
		{
			get { return this.Width; }
			set { this.Width = value; }
		}

		int Brimeto.SCS900.UI.IGCUIControl.Height
		{
			get { return this.Height; }
			set { this.Height = value; }
		}

		bool Brimeto.SCS900.UI.IGCUIControl.Visible
		{
			get { return this.Visible; }
			set { this.Visible = value; }
		}

		bool Brimeto.SCS900.UI.IGCUIControl.Enabled
		{
			get { return this.Enabled; }
			set { this.Enabled = value; }
		}

		bool Brimeto.SCS900.UI.IGCUIControl.Capture
		{
			get { return this.Capture; }
			set { this.Capture = value; }
		}

		bool Brimeto.SCS900.UI.IGCUIControl.TabStop
		{
			get { return this.TabStop; }
			set { this.TabStop = value; }
		}

		int Brimeto.SCS900.UI.IGCUIControl.TabIndex
		{
			get { return this.TabIndex; }
			set { this.TabIndex = value; }
		}

		System.Drawing.Rectangle Brimeto.SCS900.UI.IGCUIControl.ClientRectangle
		{
			get { return this.ClientRectangle; }
		}

		event System.Windows.Forms.PaintEventHandler Brimeto.SCS900.UI.IGCUIControl.Paint
		{
			add { base.Paint += value; }
			remove { base.Paint -= value; }
		}

		event System.Windows.Forms.MouseEventHandler Brimeto.SCS900.UI.IGCUIControl.MouseMove
		{
			add { base.MouseMove += value; }
			remove { base.MouseMove -= value; }
		}

		event System.Windows.Forms.MouseEventHandler Brimeto.SCS900.UI.IGCUIControl.MouseDown
		{
			add { base.MouseDown += value; }
			remove { base.MouseDown -= value; }
		}

		event System.Windows.Forms.MouseEventHandler Brimeto.SCS900.UI.IGCUIControl.MouseUp
		{
			add { base.MouseUp += value; }
			remove { base.MouseUp -= value; }
		}

		event System.Windows.Forms.KeyEventHandler Brimeto.SCS900.UI.IGCUIControl.KeyDown
		{
			// The unqualified KeyDown names the inherited Control event, because explicit
			// interface members cannot be reached by their simple name.
			add { KeyDown += value; }
			remove { KeyDown -= value; }
		}

		event System.Windows.Forms.KeyEventHandler Brimeto.SCS900.UI.IGCUIControl.KeyUp
		{
			add { KeyUp += value; }
			remove { KeyUp -= value; }
		}

		#endregion
	}
}
