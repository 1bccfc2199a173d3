using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// A picture box that supports transparency.
	/// </summary>
	public class TransparentPictureBox : PictureBox
	{
		private Color transparentcolor;

		/// <summary>
		/// Get/set the color to draw as transparent.
		/// </summary>
		public Color TransparentColor
		{
			get
			{
				return transparentcolor;
			}
			set
			{
				transparentcolor = value;
			}
		}

		/// <summary>
		/// Paints the picture with the specified transparency.
		/// </summary>
		/// <param name="e">A PaintEventArgs object that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (Image == null)
				return;

			using (ImageAttributes ia = new ImageAttributes())
			{
				ia.SetColorKey(TransparentColor, TransparentColor);

				e.Graphics.DrawImage(
					Image, ClientRectangle, 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, ia);
			}
		}

		/// <summary>
		/// Fills the control's background with the parent's background color.
		/// </summary>
		/// <param name="e">A PaintEventArgs object that contains the event data.</param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			using (SolidBrush backgroundbrush = new SolidBrush(Parent.BackColor))
				e.Graphics.FillRectangle(backgroundbrush, ClientRectangle);
		}
	}
}
