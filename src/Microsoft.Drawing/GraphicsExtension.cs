using System;
using System.Drawing;

namespace Microsoft.Drawing
{
	/// <summary>
	/// Direction of a GradientFill; the values are the GDI GRADIENT_FILL_RECT_H/V modes (Win32Helper).
	/// </summary>
	public enum FillDirection
	{
		/// <summary>From the left edge to the right edge.</summary>
		LeftToRight = 0x00000000,

		/// <summary>From the top edge to the bottom edge.</summary>
		TopToBottom = 0x00000001
	}

	/// <summary>
	/// Drawing helpers the Compact Framework's Graphics lacks.
	/// </summary>
	public static class GraphicsExtension
	{
		/// <summary>
		/// Fills a rectangle with rounded corners and draws its border.
		/// </summary>
		/// <param name="g">The graphics to draw on.</param>
		/// <param name="borderColor">Colour of the border line.</param>
		/// <param name="fillColor">Colour of the inside.</param>
		/// <param name="rect">The rectangle; the border runs on its edges.</param>
		/// <param name="roundSize">Width and height of the ellipse that rounds each corner.</param>
		public static void DrawRoundedRectangle(this Graphics g, Color borderColor, Color fillColor, Rectangle rect, Size roundSize)
		{
			// Corner sizes are kept at least 1 so every arc has a positive size, and at most the
			// rectangle size. For example, a 20 high corner on a 10 high rectangle uses 10, and
			// 0x0 gives 1x1, which is almost square.
			int w = Math.Min(Math.Max(roundSize.Width, 1), Math.Max(rect.Width, 1));
			int h = Math.Min(Math.Max(roundSize.Height, 1), Math.Max(rect.Height, 1));
			using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
			{
				// The arcs run clockwise from top-left (180°) through top-right (270°),
				// bottom-right (0°) and bottom-left (90°). The straight edges are the lines that
				// join them, and CloseFigure adds the last one.
				path.AddArc(rect.Left, rect.Top, w, h, 180, 90);
				path.AddArc(rect.Right - w, rect.Top, w, h, 270, 90);
				path.AddArc(rect.Right - w, rect.Bottom - h, w, h, 0, 90);
				path.AddArc(rect.Left, rect.Bottom - h, w, h, 90, 90);
				path.CloseFigure();
				using (SolidBrush brush = new SolidBrush(fillColor))
				{
					// Filling comes first so the border line stays on top of the fill.
					g.FillPath(brush, path);
				}
				using (Pen pen = new Pen(borderColor))
				{
					g.DrawPath(pen, path);
				}
			}
		}
	}
}
