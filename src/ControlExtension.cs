using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Brimeto.SCS900.UI.VGA
{
    public static class ControlExtension
    {
        #region Private constants and imports

        public const string Kernel32 = "user32.dll";

        // User style constants
        private const int WS_BORDER = 0x00800000;
        public static uint SWP_NOSIZE = 0x0001;
        public static uint SWP_NOMOVE = 0x0002;
        public static uint SWP_NOZORDER = 0x0004;
        public static uint SWP_NOREDRAW = 0x0008;
        public static uint SWP_NOACTIVATE = 0x0010;
        public static uint SWP_FRAMECHANGED = 0x0020;

        /// <summary>
        /// User32.dll call that sets the long value
        /// at the specified memory location offset
        /// </summary>
        [DllImport(Kernel32, SetLastError = true)]
        private static extern int SetWindowLong(IntPtr p_Hwnd, int p_Offset,
            int p_Value);

        /// <summary>
        /// User32.dll call that returns the long value
        /// at the specified memory location
        /// </summary>
        [DllImport(Kernel32, SetLastError = true)]
        private static extern IntPtr GetWindowLong(IntPtr p_Hwnd,
            int p_Offset);

        /// <summary>
        /// User32.dll call that repositions Win32 controls
        /// </summary>
        [DllImport(Kernel32)]
        private static extern bool SetWindowPos(IntPtr p_Handle, IntPtr p_HandleAfter,
            int p_X, int p_Y, int p_Width, int p_Height, UInt32 p_Flags);
        #endregion

        /// <summary>
        /// Extension method to show or hide the window border of a control
        /// </summary>
        public static void ShowBorder(this Control control, bool value)
        {
            // Get window style
            int flags = (Int32)GetWindowLong(control.Handle, -16);

            if (value == true)
            {
                // Show border
                flags |= WS_BORDER;
            }
            else
            {
                // Hide border
                flags = (Int32)GetWindowLong(control.Handle, -16);
                flags &= ~WS_BORDER;
            }

            SetWindowLong(control.Handle, -16, flags);

            // Update
            SetWindowPos(control.Handle, IntPtr.Zero, 0, 0, control.Width, control.Height,
                SWP_NOSIZE | SWP_NOACTIVATE | SWP_NOMOVE | SWP_FRAMECHANGED);
        }
    }
}
