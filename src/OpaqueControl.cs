/*
 * Composites the control offscreen: an optional Background is drawn first, the control's own
 * bitmap is cleared to BackColor and filled by the overridable DrawObjects, then blended over it
 * at the m_iOpaque level and framed before copying to the screen. OnResize replaces the bitmap
 * whenever its size differs from the control's, which OnPaint needs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
	public class OpaqueControl : SmartPictureBox
	{
		private NLSmartBitmap m_background;
		/// <summary>
		/// Opacity level handed to OpaqueDrawer for the blend.
		/// </summary>
		public byte m_iOpaque = 192;

		public OpaqueControl()
		{
			
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (m_background != null)
					m_background.Dispose();
				m_background = null;
			}
			base.Dispose( disposing );
		}
		
		protected override void OnResize(EventArgs e)
		{
			if (base.SmartBitmap == null || base.SmartBitmap.Width != base.Width || base.SmartBitmap.Height != base.Height)
				base.SetBitmap(new NLSmartBitmap(base.Width, base.Height, "PocketPC"), true);
		}

		public NLSmartBitmap Background
		{
			get
			{
				return m_background;
			}
			set
			{
				// The control owns its Background: replacing it disposes the previous bitmap.
				if (m_background != null)
					m_background.Dispose();
				m_background = value;
			}
		}

		public virtual void DrawObjects(System.Drawing.Graphics g)
		{
		}

		/// <summary>
		/// Left empty because OnPaint paints the whole client area itself.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (SmartBitmap == null)
			{
				base.OnPaint(e);
				return;
			}
			Bitmap adj_opquebitmap = new Bitmap(base.Width, base.Height);
			using (Graphics adj_g = Graphics.FromImage(adj_opquebitmap))
			{
				if (Background != null)
					NLGraphics.DrawImage(adj_g, Background, 0, 0);

				using (Graphics g = Graphics.FromImage(base.Image))
				{
					using (Brush bkg_brush = new SolidBrush(this.BackColor))
					{
						g.FillRectangle(bkg_brush, new Rectangle(0, 0, base.Width, base.Height));	
						// Subclasses draw here after the bitmap has been cleared to BackColor.
						DrawObjects(g);
					}
				}

				OpaqueDrawer.DrawOpaqueImage(new OpaqueDrawArgs(adj_g, base.SmartBitmap, 0, 0, base.SmartBitmap.Width, base.SmartBitmap.Height, m_iOpaque));
				adj_g.DrawRectangle(BaseUIControlFactory.Instance.UISettings.BlackPen, new Rectangle(0, 0, base.SmartBitmap.Width-1, base.SmartBitmap.Height-2));
			}
			NLGraphics.DrawImage(e.Graphics, adj_opquebitmap, 0, 0);
			adj_opquebitmap.Dispose();
		}
	}
}
