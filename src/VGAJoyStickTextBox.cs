/*
 * Draws a text string inside a fixed rectangle with the title-bar font and a black brush, and
 * tells the parent control whether the measured text fits that rectangle's width. Alignment and
 * MultiLine choose the drawing flags, and the constructor sets them to centered and single-line.
 * m_text must be set before Draw, because Draw converts it to a string.
 */
using Brimeto.Notelib;
using Brimeto.SCS900.Resources;
using System.Drawing;

namespace Brimeto.SCS900.UI.VGA
{
    public class VGAJoyStickTextBox : VGAGraphicControl
    {
        public Point m_Position;    //Position
        public int m_iWidth = 0;
        public int m_iHeight = 0;
        public NLSmartString m_text;
        public bool MultiLine;
        public StringAlignment Alignment
        {
            get { return m_alignment; }
            set { m_alignment = value; }
        }
        private StringAlignment m_alignment;

        public VGAJoyStickTextBox()
        {
            Alignment = StringAlignment.Center;
            MultiLine = false;
        }

        public override Rectangle GetBoundary()
        {
            return new Rectangle(m_Position.X, m_Position.Y, m_iWidth, m_iHeight);
        }

        public override bool IsPointInside(Point point)
        {
            if (point.X < m_Position.X) return false;
            if (point.X > m_Position.X + m_iWidth) return false;
            if (point.Y < m_Position.Y) return false;
            if (point.Y > m_Position.Y + m_iHeight) return false;

            return true;
        }

        public override void Draw(Graphics g, VGAUIBaseControl parentControl)
        {
            
           Font font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.TitleBar);
           SolidBrush brush = BaseUIControlFactory.Instance.UISettings.BlackBrush;
           VGATextDrawerFlags flags = 0;
           switch (this.Alignment)
           {
               // Only Near maps to left alignment; Center and Far both fall to the default and are
               // centered horizontally.
               case StringAlignment.Near:
                   flags |= VGATextDrawerFlags.HorzLeft;
                   break;
               default:
                   flags |= VGATextDrawerFlags.HorzCenter;
                   break;
           }
           if (MultiLine == false)
           {
               flags |= VGATextDrawerFlags.SingleLine;
           } 
            Rectangle bound = this.GetBoundary();

            Size size = CFString.MeasureString(g, true, false, font, m_text.ToString(), bound, MultiLine);
            // This shrinks the bound vertically to about the text height: a 30-pixel box with
            // 18-pixel text gives offset 7, so the bound keeps its width, moves 7 pixels down and
            // becomes 16 pixels high.
            int offset = ((bound.Height - size.Height) / 2) + 1;
            bound.Inflate(0, -offset);

            // The text is drawn into the full boundary; the shrunk bound is used only for the fit
            // report below.
            CFString.DrawString(g, true, m_text.ToString(), font, brush, GetBoundary(), flags);

            parentControl.ReportTextFitFlagged(m_text, bound, size.Width <= bound.Width);

        }

    }
}
