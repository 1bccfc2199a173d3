/*
 * Draws a joystick button as a normal or pressed background with a sign image centered on it, and
 * answers hit tests against a rectangle built from m_Position, m_iWidth and m_iHeight. Draw picks
 * the background from the inherited pressed flag.
 */
using System.Drawing;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
    public class VGAJoyStickPlusMinusButton : VGAGraphicControl
    {
        //Store 3 kinds of bitmap 
        public NLSmartBitmap m_normalBitmap; //normal icon
        public NLSmartBitmap m_pressedBitmap; //pressed icon
        public NLSmartBitmap m_signBitmap; //+ or -
        public Point m_Position;    //Position
        public bool m_IsPlus;
        /// <summary>
        /// Width and height start at 0, so the boundary is empty until the caller sets them; Draw
        /// ignores them and uses the bitmap size.
        /// </summary>
        public int m_iWidth = 0;
        public int m_iHeight = 0;

        public VGAJoyStickPlusMinusButton(NLSmartBitmap normalBitmap, NLSmartBitmap pressedBitmap, NLSmartBitmap signBitmap)
        {
            m_normalBitmap = new NLSmartBitmap(normalBitmap);
            m_pressedBitmap = new NLSmartBitmap(pressedBitmap);
            m_signBitmap = signBitmap;
        }

        public override Rectangle GetBoundary()
        {
            return new Rectangle(m_Position.X, m_Position.Y, m_iWidth, m_iHeight);   
        }

        public override bool IsPointInside(Point point)
        {
            if (point.X < m_Position.X) return false;
            // The edges are inclusive, so a point at X + width still counts as inside, one pixel
            // more than the Rectangle from GetBoundary covers.
            if (point.X > m_Position.X + m_iWidth) return false;
            if (point.Y < m_Position.Y) return false;
            if (point.Y > m_Position.Y + m_iHeight) return false;

            return true;
        }

        public override void Draw(Graphics g, VGAUIBaseControl parentControl)
        {
            NLSmartBitmap bitmap = m_normalBitmap;
            if (m_bIsPressed == true)
            {
                bitmap = m_pressedBitmap;
            }
            bitmap.DrawTransparent(g, m_Position.X, m_Position.Y, Color.White, false);
            int x, y;

            // This centers the sign on the chosen background: a 40-pixel-wide background with a
            // 10-pixel sign gives x = m_Position.X + 15.
            x = m_Position.X + (bitmap.Width - m_signBitmap.Width) / 2;
            y = m_Position.Y + (bitmap.Height - m_signBitmap.Height) / 2;

            m_signBitmap.DrawTransparent(g, x, y, Color.White, false);
        }
    }
}
