using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// A button drawn like an <see cref="OpaqueControl"/> (see-through over its <see cref="OpaqueControl.Background"/>):
    /// its caption centred, filled gold while it is pressed. A tap raises the usual Click.
    /// </summary>
    public class OpaqueButton : OpaqueControl
    {
        private string m_caption;
        private bool m_bPressed;

        /// <param name="text">the caption</param>
        public OpaqueButton(string text)
        {
            // A null caption is stored as empty, so DrawObjects can read Length without a check.
            m_caption = text == null ? string.Empty : text;
        }

        /// <summary>The caption of the button.</summary>
        public override string Text
        {
            get { return m_caption; }
            set
            {
                m_caption = value == null ? string.Empty : value;
                Invalidate();
            }
        }

        /// <summary>true while the button is held down.</summary>
        public bool Pressed
        {
            get { return m_bPressed; }
        }

        /// <summary>
        /// The control paints only the gold fill while pressed and the centred caption. Anything
        /// else it covers stays see-through.
        /// </summary>
        public override void DrawObjects(Graphics g)
        {
            Rectangle bounds = new Rectangle(0, 0, Width, Height);
            if (m_bPressed)
            {
                using (Brush pressedBrush = new SolidBrush(Color.Gold))
                {
                    g.FillRectangle(pressedBrush, bounds);
                }
            }

            if (m_caption.Length > 0)
            {
                using (StringFormat format = new StringFormat())
                using (Brush textBrush = new SolidBrush(ForeColor))
                {
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;
                    g.DrawString(m_caption, Font, textBrush, bounds, format);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Pressed is set before the base raises MouseDown, so MouseDown handlers already see
            // it as true.
            m_bPressed = true;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Pressed is cleared before MouseUp handlers run.
            m_bPressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }
    }
}
