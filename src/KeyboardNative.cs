using System;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// The calls into the device's native on-screen keyboard.
    /// There is no native keyboard here: the calls keep the keyboard's state (owner window,
    /// placement, key set, shown, caps) so that the host side reads back what it set.
    /// </summary>
    internal static class KeyboardNative
    {
        /// <summary>
        /// IntPtr.Zero means no window owns the keyboard. SetOwner with IntPtr.Zero also clears the
        /// shown flag.
        /// </summary>
        static IntPtr s_owner = IntPtr.Zero;
        static int s_type;
        static bool s_shown;
        static bool s_capsOn;
        static System.Drawing.Rectangle s_bounds;

        /// <summary>Creates the keyboard for a window with the screen's scale factors.</summary>
        public static void Create(int type, IntPtr owner, double widthScalar, double heightScalar, bool portrait)
        {
            s_type = type;
            s_owner = owner;
        }

        /// <summary>Places the keyboard.</summary>
        public static void SetBounds(int left, int top, int width, int height)
        {
            s_bounds = new System.Drawing.Rectangle(left, top, width, height);
        }

        /// <summary>Shows the keyboard with a key set.</summary>
        public static void Show(int type)
        {
            // This replaces the key set given to Create, so the last call wins.
            s_type = type;
            s_shown = true;
        }

        /// <summary>Hides the keyboard.</summary>
        public static void Hide()
        {
            s_shown = false;
        }

        /// <summary>Gives the keyboard to another window (IntPtr.Zero: none).</summary>
        public static void SetOwner(IntPtr owner)
        {
            s_owner = owner;
            // Clearing the owner hides the keyboard. Setting a window again later does not show
            // it.
            if (owner == IntPtr.Zero)
            {
                s_shown = false;
            }
        }

        /// <summary>True when the caps key is on.</summary>
        public static bool IsCapsOn()
        {
            return s_capsOn;
        }

        /// <summary>Toggles the caps key.</summary>
        public static void ToggleCaps()
        {
            // Create and Hide never reset caps, so it lasts across show and hide.
            s_capsOn = !s_capsOn;
        }
    }
}
