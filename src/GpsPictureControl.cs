/*
 * Paints a PictureControl image scaled to the control's size. When m_bInvertColor is set, it
 * highlights in gold either the whole control or one horizontal slice of a strip image.
 */
using System.Drawing;
using System.Windows.Forms;

using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
    public class GpsPictureControl:PictureControl
    {
        public GpsPictureControl()
        {
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            Image image = null;
            Brush b = null;
            if (Image == null) return;
            // For any item count other than 1, the image is split into m_iItemCount slices of
            // equal width. The selected slice is then drawn again over a gold fill.
            if (m_iItemCount != 1)
            {
                NLGraphics.DrawTransparentImageInFixedRatio(pe.Graphics, Image, 0, 0, base.Width, base.Height, TransparentColor, false);
                if (m_bInvertColor)
                {
                    int iOriginalImageItemWidth = Image.Width / m_iItemCount;
                    int iControlItemWidth = base.Width / m_iItemCount;
                    // Positions 0 and 1 share one double-width slice that starts at 0, and
                    // m_iClickedPosition itself is rewritten to 0. For example, with an image 300
                    // wide, a control 240 wide and three items, position 2 copies source x 200
                    // width 100 and paints it at x 160 width 80. Position 1 copies x 0 width 200
                    // and paints it at x 0 width 160.
                    if (m_iClickedPosition == 0 || m_iClickedPosition == 1)
                    {
                        m_iClickedPosition = 0;
                        iControlItemWidth *= 2;
                        iOriginalImageItemWidth *= 2;
                    }
                    Rectangle r = new Rectangle(iOriginalImageItemWidth * m_iClickedPosition, 0,
                        iOriginalImageItemWidth, Image.Height);
                    image = NLGraphics.GetRegion(Image, r);
                    b = new SolidBrush(Color.Gold);
                    pe.Graphics.FillRectangle(b, iControlItemWidth * m_iClickedPosition, 0, iControlItemWidth, base.Height);
                    b.Dispose();
                    NLGraphics.DrawTransparentImageInFixedRatio(pe.Graphics, image, iControlItemWidth * m_iClickedPosition,
                        0, iControlItemWidth, base.Height, TransparentColor, false);
                    image.Dispose();
                }
            }
            else
            {
                if (m_bInvertColor)
                {
                    pe.Graphics.Clear(Color.Gold);
                }
                NLGraphics.DrawTransparentImageInFixedRatio(pe.Graphics, Image, 0, 0, base.Width, base.Height, TransparentColor, false);
            }
        }

    }
}
