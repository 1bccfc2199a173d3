/*
 * Draws a one-colour border, square or rounded, around a control by painting on the control's
 * parent rather than on the control itself. Attach stores the control and removes its native
 * border: a TextBox loses its BorderStyle and gets a 3 pixel gap, while other controls lose
 * WS_BORDER through ShowBorder. It then hooks the parent's Paint event, and each parent paint
 * redraws the border if it overlaps the repainted area. Changing BorderColor invalidates that area
 * so the new colour appears. The control must already have a parent when Attach runs, or the
 * border is never painted.
 */
using System.Drawing;

using System.Windows.Forms;

namespace Brimeto.SCS900.UI.VGA
{
    public class CustomBorder
    {
        public CustomBorder()
        {

          m_borderColor = System.Drawing.Color.Black;
          m_roundSize = new System.Drawing.Size();
          m_okToPaint = true;

        }

        public CustomBorder(System.Windows.Forms.Control control)
            : this()
        {
            Attach(control);
        }

        /// <summary>
        /// Can bind a control after the parameterless constructor. The order of steps matters
        /// because SetupTextBox sets m_width, which every later border rectangle depends on.
        /// </summary>
        public void Attach(System.Windows.Forms.Control control)
        {
            m_control = control;
            SetupTextBox(control);
            AttachPaint(control);
        }

        public System.Drawing.Size RoundSize { get { return m_roundSize; } set { m_roundSize = value; } }

        public System.Drawing.Color BorderColor
        {
            get { return m_borderColor; }
            set
            {
                m_borderColor = value;
                // Determine the rectangle for the border
                if (m_control?.Parent != null)
                {
                    // Adds one pixel to width and height because DrawRectangle paints one pixel
                    // past the rectangle's size. For a control at (10,20) sized 100x30 with
                    // m_width 1, this gives (9,19,102,32), which covers the drawn border from x 9
                    // to 110.
                    System.Drawing.Rectangle rect = new System.Drawing.Rectangle(
                        m_control.Left - m_width,
                        m_control.Top - m_width,
                        m_control.Width + m_width + 1,
                        m_control.Height + m_width + 1);

                    // Make sure parent updates control
                    m_control.Parent.Invalidate(rect);
                }
            }
        }

        #region Private members

        private System.Drawing.Color m_borderColor;

        private System.Drawing.Size m_roundSize;

        private System.Windows.Forms.Control m_control;

        private bool m_okToPaint;

        /// <summary>
        /// Gap in pixels between the control's edge and the border line: 1 by default, 3 for a
        /// TextBox.
        /// </summary>
        private int m_width = 1;

        private void SetupTextBox(System.Windows.Forms.Control control)
        {
            System.Windows.Forms.TextBox tb = control as System.Windows.Forms.TextBox;

            if (tb != null)
           {
                m_width = 3;
                tb.BorderStyle = System.Windows.Forms.BorderStyle.None;
            }
            else
            {
                control.ShowBorder(false);
            }
        }

        private void AttachPaint(System.Windows.Forms.Control control)
        {
            // Attach events
            if (control.Parent != null)
                control.Parent.Paint += new PaintEventHandler(OnControlPaint);
        }

        /// <summary>
        /// Paint event of the control's parent
        /// </summary>
        private void OnControlPaint(object sender, System.Windows.Forms.PaintEventArgs pea)
        {

            int borderX = m_control.Left - m_width;
            int borderY = m_control.Top - m_width;
            int borderWidth = m_control.Width + m_width;
            int borderHeight = m_control.Height + m_width;

            int InvalidatedParentLeft = pea.ClipRectangle.Left;

            // The clip area is shifted up by 10 pixels before the overlap test. For a clip at Top
            // 40 the test uses Top 30, so a border ending just above the clip still counts as
            // invalidated.
            int InvalidatedParentTop = pea.ClipRectangle.Top - 10;


            int InvalidatedParentWidth = pea.ClipRectangle.Width;
            int InvalidatedParentHeight = pea.ClipRectangle.Height;
            int offsetFromBorder = 3;

            System.Drawing.Rectangle ourInvalidatedBorder = new System.Drawing.Rectangle(borderX, borderY, borderWidth, borderHeight);
            System.Drawing.Rectangle parentInvalidatedRect = new System.Drawing.Rectangle(
                InvalidatedParentLeft,
                InvalidatedParentTop,
                InvalidatedParentWidth,
                InvalidatedParentHeight);
            bool ourBorderInvalidated = ourInvalidatedBorder.IntersectsWith(parentInvalidatedRect);


            // Skips drawing when the repainted area does not touch the border, so parent paints
            // elsewhere leave it untouched.
            if (!ourBorderInvalidated)
            {
                return;
            }

            //draw normal border
            if (m_roundSize.Height == 0 && m_roundSize.Width == 0)
            {
                // Create rectangle for bordering
                System.Drawing.Rectangle rect =
                   new System.Drawing.Rectangle(
                       m_control.Left-m_width,
                       m_control.Top-m_width,
                      m_control.Width + m_width,
                      m_control.Height + m_width);
                using (System.Drawing.Pen pen = new System.Drawing.Pen(m_borderColor))
                {
                    pea.Graphics.DrawRectangle(pen, rect);
                }
                return;
            }

            //draw rounded border
            Rectangle roundRect = new Rectangle(
                m_control.Left - m_width - offsetFromBorder,
                m_control.Top - m_width,
                m_control.Width + m_width + (offsetFromBorder+1),
                m_control.Height + m_width);
            // A nonzero RoundSize in either dimension selects this path. The rectangle starts
            // offsetFromBorder (3) pixels further left and is widened by 4 to match, and the
            // control's BackColor is passed along with the border colour.
            Microsoft.Drawing.GraphicsExtension.DrawRoundedRectangle(pea.Graphics , m_borderColor , m_control.BackColor , roundRect, m_roundSize);


        }
        #endregion
    }
}
