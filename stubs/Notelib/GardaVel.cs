// Stand-in for the GardaVel gesture helper's native types (Win32 scroll codes, AnimateMessageInfo),
// used by the library's gesture argument classes. Plain value types (CE gestures are a device part).
namespace GardaVel.GestureHelper
{
    public static class Win32
    {
        /// <summary>Scroll request codes (SB_*).</summary>
        public enum ScrollDirection : short
        {
            LineUp = 0,
            LineDown = 1,
            PageUp = 2,
            PageDown = 3,
            ThumbPosition = 4,
            ThumbTrack = 5,
            Top = 6,
            Bottom = 7,
            EndScroll = 8
        }
    }

    /// <summary>What the gesture animation message carries.</summary>
    public struct AnimateMessageInfo
    {
        public uint AnimationID;
        public int VPixelPosition;
        public int HPixelPosition;
    }
}
