namespace Brimeto.SCS900.UI.VGA
{
    using System.Drawing;

    /// <summary>
    /// Geometry shared by the camera control and the cameras.
    /// </summary>
    public static class CameraHelper
    {
        /// <summary>
        /// The size of a picture of <paramref name="bitmapSize"/> shown at its aspect ratio,
        /// as large as <paramref name="clientSize"/> allows.
        /// </summary>
        public static Size ComputeStreamWndSize(Size clientSize, Size bitmapSize)
        {
            // A non-positive picture size would divide by zero, so the whole client area is used
            // instead.
            if (bitmapSize.Width <= 0 || bitmapSize.Height <= 0)
            {
                return clientSize;
            }
            // The tighter axis decides the scale. For a client of 800x600, a 1000x500 picture
            // gives min(0.8, 1.2) = 0.8, so the result is 800x400. Results are truncated.
            double scale = System.Math.Min((double)clientSize.Width / bitmapSize.Width, (double)clientSize.Height / bitmapSize.Height);
            return new Size((int)(bitmapSize.Width * scale), (int)(bitmapSize.Height * scale));
        }
    }
}
