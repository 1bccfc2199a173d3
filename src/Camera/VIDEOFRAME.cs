namespace Brimeto.SCS900.UI.VGA.Camera
{
    /// <summary>
    /// One video frame copied out of the DirectShow stream by <see cref="SampleGrabberCB"/>:
    /// the raw bottom-up RGB pixels and their layout.
    /// </summary>
    public struct VIDEOFRAME
    {
        /// <summary>Pixel bytes of the frame (null until a frame was grabbed).</summary>
        public byte[] pBuffer;
        /// <summary>Number of valid bytes in <see cref="pBuffer"/>.</summary>
        public int lBufferSize;
        /// <summary>
        /// Frame size in pixels. For example, 640x480 at 24 bits is 921600 bytes when rows carry no
        /// padding.
        /// </summary>
        public int lFrameWidth;
        public int lFrameHeight;
        /// <summary>Bits per pixel (24 for RGB24).</summary>
        public int lBitCount;
    }
}
