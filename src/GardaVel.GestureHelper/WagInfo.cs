/*
 * A struct of gesture settings for a window. SetWagInfo fills its fields and passes it to
 * Native.AW_SetWagInfo.
 */
using System;
using System.Runtime.InteropServices;
using GardaVel.GestureHelper;

namespace GardaVel.GestureHelper
{
    public struct WagInfo
    {
        /// <summary>
        /// Each value is a distinct bit, so values can be combined with OR. SetWagInfo takes the
        /// combination as a uint, so callers cast it.
        /// </summary>
        public enum WAG_FLAGS : int
        {
            WAGIF_OWNERANIMATE = 0x0001,
            WAGIF_VSCROLLABLE = 0x0002,
            WAGIF_HSCROLLABLE = 0x0004,
            WAGIF_LOCKAXES = 0x0008,
            WAGIF_IGNOREPAN = 0x0010,
            WAGIF_IGNORESCROLL = 0x0020,
        }

        /// <summary>
        /// Declaration order defines the marshaled layout, so reordering or retyping these fields
        /// changes what the native call receives.
        /// </summary>
        uint cbSize;
        uint wgFlags;
        uint ownerMsg;
        IntPtr hWnd;
        uint itemHeight;
        uint itemWidth;
        byte horizontalExtent;
        byte verticalExtent;

        public void SetWagInfo(IntPtr hWnd, uint wf, uint ownerMsg, uint itemHeight, uint itemWidth, byte horizontalExtent, byte verticalExtent)
        {
            // The size is measured from the struct itself before the call, so it matches the
            // current field layout.
            cbSize = (uint)System.Runtime.InteropServices.Marshal.SizeOf(this);
            wgFlags = wf;
            this.ownerMsg = ownerMsg;
            this.hWnd = hWnd;
            this.itemHeight = itemHeight;
            this.itemWidth = itemWidth;
            this.horizontalExtent = horizontalExtent;
            this.verticalExtent = verticalExtent;
            Brimeto.SCS900.UI.VGA.Native.AW_SetWagInfo(hWnd, ref this);
        }
    };
}
