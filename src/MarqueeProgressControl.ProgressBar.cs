using System;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;

internal partial class MarqueeProgressControl
{
    /// <summary>
    /// The skinned progress bar of the marquee control: a background picture, a foreground picture for
    /// the filled part (or, as a marquee, a block of <see cref="MarqueeWidth"/> that moves one step per
    /// <see cref="MarqueeUpdate"/>) and an overlay picture over the whole bar. Each picture is drawn by its
    /// <see cref="DrawMethod"/>; with Stretch its leading and trailing pixels (the rounded ends) keep their
    /// size and only the middle is stretched.
    /// </summary>
    private class ProgressBar : Control
    {
        /// <summary>How a picture is fitted to its part of the bar.</summary>
        public enum DrawMethod
        {
            /// <summary>The ends (leading/trailing sizes) keep their width, the middle is stretched.</summary>
            Stretch,
            /// <summary>The middle is repeated instead of stretched.</summary>
            Tile
        }

        /// <summary>How the marquee block moves.</summary>
        public enum MarqueeStyle
        {
            /// <summary>The block leaves at the right end and comes back in at the left.</summary>
            BlockWrap,
            /// <summary>The block goes back and forth between the ends.</summary>
            BlockBounce
        }

        /// <summary>Whether the bar shows a value or runs as a marquee.</summary>
        public enum BarType
        {
            Progress,
            Marquee
        }

        private int m_minimum = 0;
        private int m_maximum = 100;
        private int m_value = 0;
        private int m_marqueePosition = 0;
        private int m_marqueeStep = 1;

        public ProgressBar()
        {
            // All drawing happens in OnPaint on a double buffer with no separate background erase,
            // so the repaint on every marquee step does not flash.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Type = BarType.Progress;
            Marquee = MarqueeStyle.BlockWrap;
            MarqueeWidth = 20;
            MarqueeStepSize = 4;
        }

        public int Minimum
        {
            get { return m_minimum; }
            // Raising Minimum above Maximum drags Maximum up with it. Value is then reassigned so
            // it is clamped into the new range. For example, with 0..100 and Value 80, setting
            // Minimum to 90 makes Value 90.
            set { m_minimum = value; if (m_maximum < value) m_maximum = value; Value = m_value; }
        }

        public int Maximum
        {
            get { return m_maximum; }
            // Lowering Maximum below Minimum drags Minimum down with it, then re-clamps Value. For
            // example, with 0..100 and Value 80, setting Maximum to 50 makes Value 50.
            set { m_maximum = value; if (m_minimum > value) m_minimum = value; Value = m_value; }
        }

        /// <summary>The value, kept between Minimum and Maximum.</summary>
        public int Value
        {
            get { return m_value; }
            set
            {
                // Clamp into the range. For example, with 0..100, setting 130 gives 100. The bar
                // repaints only when the clamped value actually changes.
                int newValue = Math.Max(m_minimum, Math.Min(m_maximum, value));
                if (newValue != m_value)
                {
                    m_value = newValue;
                    Invalidate();
                }
            }
        }

        public BarType Type { get; set; }
        public MarqueeStyle Marquee { get; set; }
        public int MarqueeWidth { get; set; }
        /// <summary>Pixels the marquee block moves per update.</summary>
        public int MarqueeStepSize { get; set; }

        public DrawMethod BackgroundDrawMethod { get; set; }
        public int BackgroundLeadingSize { get; set; }
        public int BackgroundTrailingSize { get; set; }
        public NLSmartBitmap BackgroundPicture { get; set; }

        public DrawMethod ForegroundDrawMethod { get; set; }
        public int ForegroundLeadingSize { get; set; }
        public int ForegroundTrailingSize { get; set; }
        public NLSmartBitmap ForegroundPicture { get; set; }

        public DrawMethod OverlayDrawMethod { get; set; }
        public int OverlayLeadingSize { get; set; }
        public int OverlayTrailingSize { get; set; }
        public NLSmartBitmap OverlayPicture { get; set; }

        /// <summary>The left edge of the marquee block (pixels).</summary>
        public int MarqueePosition
        {
            get { return m_marqueePosition; }
        }

        /// <summary>
        /// Moves the marquee block one step and repaints.
        /// </summary>
        public void MarqueeUpdate()
        {
            // Progress bars ignore marquee updates.
            if (Type != BarType.Marquee)
            {
                return;
            }

            int width = ClientSize.Width;
            if (Marquee == MarqueeStyle.BlockWrap)
            {
                // The block moves right until its left edge reaches the width, then restarts at
                // -MarqueeWidth so it slides back in from the left. For example, with width 200,
                // step 4 and block 40, position 196 goes to 200 and then to -40.
                m_marqueePosition += MarqueeStepSize;
                if (m_marqueePosition >= width)
                {
                    m_marqueePosition = -MarqueeWidth;
                }
            }
            else
            {
                // m_marqueeStep is +1 or -1. On reaching either end the direction flips and the
                // position is clamped to 0..width-MarqueeWidth. If the bar is narrower than the
                // block, the clamp gives 0.
                m_marqueePosition += m_marqueeStep * MarqueeStepSize;
                if (m_marqueePosition + MarqueeWidth >= width || m_marqueePosition <= 0)
                {
                    m_marqueeStep = -m_marqueeStep;
                    m_marqueePosition = Math.Max(0, Math.Min(width - MarqueeWidth, m_marqueePosition));
                }
            }
            Invalidate();
        }

        /// <summary>The part of the bar the foreground covers: the filled part, or the marquee block.</summary>
        public Rectangle ForegroundBounds
        {
            get
            {
                Rectangle client = ClientRectangle;
                if (Type == BarType.Marquee)
                {
                    // The block may start left of 0 or run past the right edge; OnPaint clips it
                    // to the bar.
                    return new Rectangle(m_marqueePosition, 0, MarqueeWidth, client.Height);
                }
                int range = m_maximum - m_minimum;
                // The product is taken as long so a wide bar times a large range cannot overflow
                // int. An empty range gives no fill. For example, width 300 with range 0..100 and
                // value 25 fills 75 pixels.
                int filled = range > 0 ? (int)((long)client.Width * (m_value - m_minimum) / range) : 0;
                return new Rectangle(0, 0, filled, client.Height);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle client = ClientRectangle;
            // A null picture is skipped by DrawPicture, which leaves BackColor showing.
            g.Clear(BackColor);

            DrawPicture(g, BackgroundPicture, client, BackgroundDrawMethod, BackgroundLeadingSize, BackgroundTrailingSize);

            Rectangle fore = ForegroundBounds;
            if (fore.Width > 0)
            {
                // The clip is saved here and restored after the foreground, so the overlay is
                // drawn with the caller's clip.
                Region clip = g.Clip;
                g.SetClip(client);
                DrawPicture(g, ForegroundPicture, fore, ForegroundDrawMethod, ForegroundLeadingSize, ForegroundTrailingSize);
                if (Type == BarType.Marquee && Marquee == MarqueeStyle.BlockWrap && fore.Right > client.Width)
                {
                    // the part that left at the right comes back in at the left
                    fore.Offset(-client.Width, 0);
                    DrawPicture(g, ForegroundPicture, fore, ForegroundDrawMethod, ForegroundLeadingSize, ForegroundTrailingSize);
                }
                g.Clip = clip;
            }

            // The overlay goes last so it lies over both the background and the filled part.
            DrawPicture(g, OverlayPicture, client, OverlayDrawMethod, OverlayLeadingSize, OverlayTrailingSize);
            base.OnPaint(e);
        }

        /// <summary>
        /// Draws a picture into dest: its leading and trailing columns unscaled at the ends, its middle
        /// stretched (or tiled) over the rest; the height is always stretched.
        /// </summary>
        private static void DrawPicture(Graphics g, NLSmartBitmap picture, Rectangle dest, DrawMethod method, int leading, int trailing)
        {
            // Nothing is drawn for a missing picture or for a zero or negative size on either
            // side.
            if (picture == null || dest.Width <= 0 || dest.Height <= 0 || picture.Width <= 0 || picture.Height <= 0)
            {
                return;
            }

            int srcW = picture.Width;
            int srcH = picture.Height;
            // Leading is capped at half the source width and trailing at what is left, so the
            // source middle is never negative. For example, a 20 pixel picture with 12/12 ends
            // becomes 10/10 with no middle.
            leading = Math.Max(0, Math.Min(leading, srcW / 2));
            trailing = Math.Max(0, Math.Min(trailing, srcW - leading));
            // a part narrower than its ends squeezes the ends
            int destLeading = Math.Min(leading, dest.Width / 2);
            // The same caps apply to the destination. For example, a 20 pixel block with 12/12
            // ends gives 10/10 and a middle of 0.
            int destTrailing = Math.Min(trailing, dest.Width - destLeading);
            int destMiddle = dest.Width - destLeading - destTrailing;
            int srcMiddle = srcW - leading - trailing;

            if (destLeading > 0)
            {
                picture.Draw(g, new Rectangle(dest.X, dest.Y, destLeading, dest.Height), new Rectangle(0, 0, leading, srcH), GraphicsUnit.Pixel);
            }
            // With no source middle, the space between the ends stays undrawn.
            if (destMiddle > 0 && srcMiddle > 0)
            {
                if (method == DrawMethod.Tile)
                {
                    for (int x = 0; x < destMiddle; x += srcMiddle)
                    {
                        // The last tile is cut in both source and destination so it is not
                        // squeezed. For example, a middle of 50 with 20 pixel tiles gives 20, 20
                        // and 10.
                        int w = Math.Min(srcMiddle, destMiddle - x);
                        picture.Draw(g, new Rectangle(dest.X + destLeading + x, dest.Y, w, dest.Height), new Rectangle(leading, 0, w, srcH), GraphicsUnit.Pixel);
                    }
                }
                else
                {
                    picture.Draw(g, new Rectangle(dest.X + destLeading, dest.Y, destMiddle, dest.Height), new Rectangle(leading, 0, srcMiddle, srcH), GraphicsUnit.Pixel);
                }
            }
            if (destTrailing > 0)
            {
                picture.Draw(g, new Rectangle(dest.Right - destTrailing, dest.Y, destTrailing, dest.Height), new Rectangle(srcW - trailing, 0, trailing, srcH), GraphicsUnit.Pixel);
            }
        }
    }
}
