/*
 * Provides a sticky toolbar button of fixed FXL size that paints either a short text label or an
 * image, with a one-pixel black border. OnPaint skips zero-sized areas, calls DrawButton with the
 * pressed state and then DrawBorders. When drawn pressed, the button clears to mPressedBackColor,
 * gold by default, and shows PressedImage if one is set; otherwise it uses BackColor and Image.
 * Text takes priority over the image whenever it is not empty.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Brimeto.SCS900.Driver.GPS;
using Brimeto.SCS900.Map;
using Brimeto.SCS900.Data.DataManagement;
using Brimeto.Notelib;
using Brimeto.SCS900.Testing.API;
using Brimeto.SCS900.TestHarness;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// Summary description for VGAFxlStickyButton.
	/// </summary>
    public class VGAFxlStickyButton : VGABitmapButton, IGCUIControl, ITestableElement, IGCBitmapButtonControl
    {
        private System.ComponentModel.IContainer components;

		private bool m_HasBorder = false;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.BackColor = GUISettings.MapButtonBackgroundColor;
        }

		/// <summary>
		/// Write-only; the value is read only by DrawButton as the clear color for the pressed
		/// state.
		/// </summary>
		private Color mPressedBackColor = Color.Gold;
		public Color PressedBackColor
		{
			set
			{
				mPressedBackColor = value;
			}
		}

        public VGAFxlStickyButton()
            : base()
        {
            // This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			this.IsStickyButton = true;
			m_bitmapButtonType = UIBitmapButton.TEXT_ONLY_CENTERED;
			this.Size = new Size(BaseUIControlFactory.FXLButtonWidth, BaseUIControlFactory.MapToolbarButtonHeight);
			m_hasBorder = true;
        }

		public override Brimeto.Notelib.NLSmartString Text
		{ 
			get
			{
                return m_text;
			}
			set
			{
				// Invalidating forces a repaint so the new label appears right away.
				m_text = value;
				this.Invalidate();
			}
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);
		}
        		
		protected override void OnImageChanged(Brimeto.Notelib.NLSmartBitmap image)
		{
			base.OnImageChanged (image);
		}
		
        protected override void OnPressedImageChanged(Brimeto.Notelib.NLSmartBitmap image)
		{
			base.OnPressedImageChanged (image);
		}

		protected void DrawButton(Graphics g, bool drawPressed)
		{
			// Earlier reports are cleared on every draw, so when the text is empty and the image
			// branch runs, no report is left behind.
			RemoveTextFitReports();

			g.Clear((drawPressed? mPressedBackColor : this.BackColor) );

			Font fontToUse = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.Sylfaen12);
			if (!Text.IsEmpty())
			{
				RectangleF clRectangle = new RectangleF(0, 0, Width, Height);
				string toDraw = Text.ToString();
				// For example "ABCDEF" becomes "ABCD"; a shorter string is kept whole.
				toDraw = toDraw.Substring(0, Math.Min(4, toDraw.Length)); //we don't want more than 4 chars.
				SizeF toDrawSize = g.MeasureString(toDraw, fontToUse);
				StringFormat strFormat = new StringFormat();
				strFormat.Alignment = StringAlignment.Center;

				// When the single-line width is too wide, a string of three or four characters is
				// split after its second character, so "ABCD" becomes "AB\nCD" and is drawn from
				// the top. Text that fits is centered vertically as well.
				if (toDrawSize.Width > clRectangle.Width)
				{
					if (toDraw.Length > 2)
					{
						toDraw = toDraw.Substring(0, 2) + "\n" + toDraw.Substring(2);
					}
				}
				else
				{
					strFormat.LineAlignment = StringAlignment.Center;
				}

				using (Brush textBrush = new SolidBrush(m_textColor))
				{
					g.DrawString(toDraw, fontToUse, textBrush, clRectangle, strFormat);
				}
				strFormat.Dispose();
				// The reported size is the one measured before any line split.
				ReportTextFitMeasured(Text, new Rectangle(0, 0, this.Width, this.Height), toDrawSize);
			}
			else
			{
				// Image
				NLSmartBitmap curImage = null;
				// The pressed image is used only when drawing pressed and one exists; otherwise
				// the normal image is shown.
				if (!drawPressed || PressedImage == null)
				{
					curImage = Image;
				}
				else
				{
					curImage = PressedImage;
				}
				if (curImage != null)
				{
					curImage.DrawTransparentInFixedRatio(g, 0, 0, Width, Height, this.BackColor, false);
				}
			}

			if (m_hasBorder)
			{
				Rectangle bounds = this.ClientRectangle;
				
				// DrawRectangle covers width plus one pixels, so shrinking by one keeps the right
				// and bottom edges inside the client area.
				bounds.Width -= 1;
				bounds.Height -= 1;
				g.DrawRectangle(BaseUIControlFactory.Instance.UISettings.BlackPen, bounds);
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			// Nothing is drawn while either dimension is zero.
			if (this.ClientSize.Width == 0 || this.ClientSize.Height == 0)
			{
				return;
			}

			DrawButton(pe.Graphics, ShowPressedButton);
			
            DrawBorders(pe.Graphics);
		}
	}
}
