using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Handles the drawing of an owner-drawn item (the library's own DrawItemEventArgs, not the Windows Forms one).
    /// </summary>
    public delegate void DrawItemEventHandler(object sender, DrawItemEventArgs e);

    /// <summary>
    /// Provides the data for drawing an item.
    /// </summary>
    public class DrawItemEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="DrawItemEventArgs"/> class.</summary>
        /// <param name="graphics">The <see cref="T:System.Drawing.Graphics"/> used to paint the item.</param>
        /// <param name="font">The <see cref="T:System.Drawing.Font"/> to use to draw the item.</param>
        /// <param name="rect">The <see cref="T:System.Drawing.Rectangle"/> that represents the bounds of the item that is being drawn.</param>
        /// <param name="index">The index of the item to draw in.</param>
        /// <param name="state">The current state of the item.</param>
        /// <param name="foreColor">The foreground <see cref="T:System.Drawing.Color"/> of the item.</param>
        /// <param name="backColor">The background <see cref="T:System.Drawing.Color"/> of the item.</param>
        public DrawItemEventArgs(Graphics graphics, Font font, Rectangle rect, int index, DrawItemState state, Color foreColor, Color backColor)
        {
            this.graphics = graphics;
            this.backColor = backColor;
            this.foreColor = foreColor;
            this.bounds = rect;
            this.font = font;
            this.state = state;
            this.index = index;
        }

        /// <summary>Initializes a new instance of the <see cref="DrawItemEventArgs"/> class.</summary>
        /// <param name="graphics">The <see cref="T:System.Drawing.Graphics"/> used to paint the item.</param>
        /// <param name="font">The <see cref="T:System.Drawing.Font"/> to use to draw the item.</param>
        /// <param name="rect">The <see cref="T:System.Drawing.Rectangle"/> that represents the bounds of the item that is being drawn.</param>
        /// <param name="index">The index of the item to draw in.</param>
        /// <param name="state">The current state of the item.</param>
        public DrawItemEventArgs(Graphics graphics, Font font, Rectangle rect, int index, DrawItemState state)
        {
            this.graphics = graphics;
            // Without colours, the item uses the window background and control-text colours.
            this.backColor = SystemColors.Window;
            this.foreColor = SystemColors.ControlText;
            this.bounds = rect;
            this.font = font;
            this.state = state;
            this.index = index;
        }

        /// <summary>
        /// Gets rect is the bounds of Item.
        /// </summary>
        public Rectangle Bounds
        {
            get { return this.bounds; }
        }

        /// <summary>Draws the background of the item, using the highlight color when the item is selected and its <see cref="BackColor"/> otherwise.</summary>
        public virtual void DrawBackground()
        {
            Brush b;
            // Only a state equal to Selected alone gets the highlight; Selected combined with
            // another flag uses BackColor.
            if (this.state == DrawItemState.Selected)
            {
                b = new SolidBrush(SystemColors.Highlight);
            }
            else
            {
                b = new SolidBrush(this.backColor);
            }
            // Starts 1 pixel right and 1 down and is 1 pixel shorter, with the width unchanged.
            // Bounds (0,0,100,20) fill (1,1,100,19).
            Rectangle r = new Rectangle(
                this.bounds.X + 1,
                this.bounds.Y,
                this.bounds.Width,
                this.bounds.Height - 1);
            r.Y += 1;
            this.graphics.FillRectangle(b, r);
            // A brush is made on every call, so it is disposed here.
            b.Dispose();
        }

        /// <summary>Draws the background color of the item using the the color specified.</summary>
        /// <param name="color">The <see cref="T:System.Drawing.Color"/> that specifies the color to draw the background.</param>
        public virtual void DrawBackground(Color color)
        {
            // Same rectangle as DrawBackground(): bounds (0,0,100,20) fill (1,1,100,19).
            Brush b = new SolidBrush(color);
            Rectangle r = new Rectangle(
                this.bounds.X + 1,
                this.bounds.Y,
                this.bounds.Width,
                this.bounds.Height - 1);

            r.Y += 1;
            this.graphics.FillRectangle(b, r);
            b.Dispose();
        }

        /// <summary>Draws a focus rectangle around the specified bounds using the appropriate color.</summary>
        public virtual void DrawFocusRectangle()
        {
            Rectangle r = this.bounds;
            // Bounds (0,0,100,20) become (1,0,98,20), then (1,0,97,20) after the width is reduced.
            r.Inflate(-1, 0);
                r.Width -= 1;
                Pen p = new Pen(SystemColors.Highlight);
                this.graphics.DrawRectangle(p, r);
                p.Dispose();
        }

        /// <summary>
        /// Gets the state of the item.
        /// </summary>
        public DrawItemState State
        {
            get { return this.state; }
        }

        /// <summary>
        /// Gets the <see cref="T:System.Drawing.Graphics"/> to draw on.
        /// </summary>
        public Graphics Graphics
        {
            get { return this.graphics; }
        }

        /// <summary>
        /// Gets the index of the item to draw.
        /// </summary>
        public int Index
        {
            get { return this.index; }
        }

        /// <summary>
        /// Gets the Font of the item.
        /// </summary>
        public Font Font
        {
            get { return this.font; }
        }

        /// <summary>
        /// Gets the background color of the item.
        /// </summary>
        public Color BackColor
        {
            get { return this.backColor; }
        }

        /// <summary>
        /// Gets the foreground color of the item.
        /// </summary>
        public Color ForeColor
        {
            get { return this.foreColor; }
        }

        Color backColor;
        Color foreColor;
        Font font;
        int index;
        Graphics graphics;
        Rectangle bounds;
        DrawItemState state;
    }

}
