using System.Drawing;

namespace Microsoft.Drawing
{
    /// <summary>
    /// Vertex with position and color information used by GradientFill.
    /// </summary>
    public struct TRIVERTEX
    {
        public int x;
        public int y;
        public ushort Red;
        public ushort Green;
        public ushort Blue;
        public ushort Alpha;

        public TRIVERTEX(int x, int y, Color color)
            : this(x, y, (ushort)color.R, (ushort)color.G, (ushort)color.B, (ushort)color.A)
        {
        }

        public TRIVERTEX(int x, int y, ushort red, ushort green, ushort blue, ushort alpha)
        {
            this.x = x;
            this.y = y;
            this.Red = (ushort)(red << 8);
            this.Green = (ushort)(green << 8);
            this.Blue = (ushort)(blue << 8);
            this.Alpha = (ushort)(alpha << 8);
        }
    }

    /// <summary>
    /// Indexes of the upper left and lower right vertices of a gradient rectangle.
    /// </summary>
    public struct GRADIENT_RECT
    {
        public uint UpperLeft;
        public uint LowerRight;

        public GRADIENT_RECT(uint ul, uint lr)
        {
            UpperLeft = ul;
            LowerRight = lr;
        }
    }
}
