using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Brimeto.Notelib;
using Microsoft.WindowsCE.Forms;

using Brimeto.SCS900.Resources;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// Summary description for VGALightbarControl.
	/// </summary>
	public class VGALightbarControl : VGAUIBaseControl
	{
		private System.ComponentModel.IContainer components;
		protected List<Rectangle> m_Rectangles;
		protected Color m_ActiveColor;	// The color for the lightbar when active
		private bool m_bLightActive;
		private bool m_bFlashActive;
		private uint m_dwLastTicks;
		private ushort m_nFlashHighlight;
		private Bitmap m_pBitmapLightActive;
		private Bitmap m_pBitmapLightNotActive;

		/// <summary>
		/// VGALightbarControl
		/// </summary>
		public VGALightbarControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_Rectangles = new List<Rectangle>();
			m_ActiveColor = Color.White;
			m_bLightActive = false;
			m_bFlashActive = false;
			m_nFlashHighlight = 0;
			m_dwLastTicks = 0;
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		}
		#endregion

		protected override string GetDefaultAutomationName()
		{
			// No need for automation names for this control.
			return null;
		}

		protected bool IsFlashOn
		{
			get
			{
				return (m_nFlashHighlight == 0 ? false : true);
			}
		}
		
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
		
		/// <summary>
		/// Frees up resources for the two control bitmaps.
		/// </summary>
		public void DestroyControlBitmaps()
		{
			if (m_pBitmapLightActive != null)
			{
				m_pBitmapLightActive.Dispose();
				m_pBitmapLightActive = null;
			}

			if (m_pBitmapLightNotActive != null)
			{
				m_pBitmapLightNotActive.Dispose();
				m_pBitmapLightNotActive = null;
			}
		}

		/// <summary>
		/// Sets up the two control bitmaps used for when the lightbar is
		/// active and when the lightbar is not active.
		/// </summary>
		private void DrawControlBitmaps()
		{
			DestroyControlBitmaps();

			if (m_Rectangles != null && m_Rectangles.Count > 0)
			{
				m_pBitmapLightActive = new Bitmap(this.Width, this.Height);
				m_pBitmapLightNotActive = new Bitmap(this.Width, this.Height);

				using (Graphics g = Graphics.FromImage( m_pBitmapLightActive ))
				{
					DrawBitmap(g, true);
				}
			
				using (Graphics g0 = Graphics.FromImage( m_pBitmapLightNotActive ))
				{
					DrawBitmap(g0, false);
				}
			}
		}

		/// <summary>
		/// Gets/Sets whether the lightbar is active
		/// </summary>
		public bool LightActive
		{
			get
			{
				return m_bLightActive;
			}
			set
			{
				m_bLightActive = value;
				m_dwLastTicks = 0;
				if (!m_bLightActive)
				{
					m_bFlashActive = false;
				}
				OnLightActive();
				Invalidate();
			}
		}

		/// <summary>
		/// Gets/Sets flashing of the lightbar.
		/// </summary>
		public bool FlashActive
		{
			get
			{
				return m_bFlashActive;
			}
			set
			{
				m_bFlashActive = value;
				m_nFlashHighlight = 0;
				if (m_bFlashActive)
				{
					m_bLightActive = true;
				}
				Invalidate();
			}
		}

		protected virtual uint DisplayInterval
		{
			get	{ return LightbarDefaults.DisplayIntervalBase; }
		}
		
		/// <summary>
		/// Override OnResize method for redraw.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			// Has the lightbar control been resized? Need to redraw if it has.
			if ( (m_pBitmapLightActive != null && m_pBitmapLightActive.Width != this.Width) ||
				(m_pBitmapLightActive != null && m_pBitmapLightActive.Height != this.Height) ||
				(m_pBitmapLightNotActive != null && m_pBitmapLightNotActive.Width != this.Width) ||
				(m_pBitmapLightNotActive != null && m_pBitmapLightNotActive.Height != this.Height) )
			{
                DrawControlBitmaps();
			}
		}
		
		protected virtual void OnLightActive()
		{
		}

		protected virtual void ProcessSound()
		{
		}
		
		/// <summary>
		/// Do not paint background here, because this control is painted in OnPaint
		/// </summary>
		/// <param name="e">PaintEventArgs</param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// Either the ctor isn't called or the control in the currently
			//	active scn has not been resized yet.
			if (m_pBitmapLightNotActive == null || m_pBitmapLightActive == null)
			{
				DrawControlBitmaps();
				return;
			}

            if (this.LightActive)
			{
				if (this.FlashActive)
				{
					uint dwServerTicks = NLHelpers.SafeGetTickCount();
					if( dwServerTicks - m_dwLastTicks > DisplayInterval )
					{
						// XScale devices do not handle this flash output method correctly -- so instead
						//		we use a tick counter window to pass.

						// get next interval
						m_nFlashHighlight = (ushort) (++m_nFlashHighlight % 2);

						e.Graphics.DrawImage( (m_nFlashHighlight != 0 ? m_pBitmapLightActive : m_pBitmapLightNotActive), 0, 0 );
						m_dwLastTicks = dwServerTicks;
						ProcessSound();
					}
					else
					{
						e.Graphics.DrawImage( (m_nFlashHighlight != 0 ? m_pBitmapLightActive : m_pBitmapLightNotActive), 0 , 0 );
					}
				}
				else
				{
					e.Graphics.DrawImage( m_pBitmapLightActive, 0 , 0 );
				}
			}
			else
			{
				e.Graphics.DrawImage( m_pBitmapLightNotActive, 0, 0 );			
			}
		}

		/// <summary>
		/// Draws the lightbar into the given graphics.
		/// </summary>
		/// <param name="g">graphics to draw into</param>
		/// <param name="bLightActive">whether the lightbar is drawn as active</param>
		private void DrawBitmap(Graphics g, bool bLightActive)
		{
			if (g == null)
			{
				return;
			}
			g.FillRectangle(BaseUIControlFactory.Instance.UISettings.LightGrayBrush, new Rectangle(0, 0, this.Width, this.Height));
			Brush fillBrush = (bLightActive ? (Brush)new SolidBrush(this.m_ActiveColor) : BaseUIControlFactory.Instance.UISettings.WhiteBrush);

			foreach( Rectangle r in m_Rectangles )
			{
				g.FillRectangle(fillBrush, r);
				// Draw the borders for each lightbar rectangle.
				g.DrawRectangle(BaseUIControlFactory.Instance.UISettings.BlackPen, r);
			}
			if (bLightActive)
			{
				fillBrush.Dispose();
			}
		}

		/// <summary>
		///  This method sets the sizes of the lightbar rectangles and 
		///  relevant to the size of the lightbar.
		/// </summary>
		/// <param name="nWidth">width of lightbar control</param>
		/// <param name="nHeight">height of lightbar control</param>
		public virtual void RepositionControl(int nWidth, int nHeight)
		{
			m_Rectangles.Clear();
		}
		
		/// <summary>
		///  Gets the number of rectangles in the lightbar - including
		///	 the center rectangle.
		/// </summary>
		public virtual int NumLightbarRect
		{
			get { return 0;}
		}
	}
}
