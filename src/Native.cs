using System;
using System.Runtime.InteropServices;
using GardaVel.GestureHelper;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Windows Mobile 6.5 auto-gesture call that WagInfo.SetWagInfo makes: it tells the window
    /// manager how a window scrolls and animates under pan and flick gestures (WAGINFO).
    /// </summary>
    internal static class Native
    {
        /// <summary>Sets the auto-gesture information of a window.</summary>
        [DllImport("coredll.dll", EntryPoint = "SetWindowAutoGesture")]
        internal static extern bool AW_SetWagInfo(IntPtr hWnd, ref WagInfo info);
    }
}
