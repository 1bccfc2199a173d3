/*
 * Acts as a keyboard host that never shows a keyboard. Every action method returns at once with no
 * effect. IsVisible, IsEnabled and IsCapsKeyOn report false, and every size and position query
 * reports 0. Callers reading this host therefore see a keyboard that is hidden, disabled and takes
 * up no screen space.
 */
using System.Windows.Forms;

namespace Brimeto.SCS900.UI.VGA
{
    internal class KeyboardDefault : IKeyboardHost
    {
        public void Attach(KeyboardType keyboardType, BitmapCache cache, Form form)
        {
        }

        public void OnKeyboardHidden(KeyboardType keyboardType)
        {
        }

        public void PushForm(KeyboardType keyboardType, Form form)
        {
        }

        public bool IsVisible { get { return false; } }

        public void Hide()
        {
        }

        public bool IsCapsKeyOn()
        {
            return false;
        }

        public void SetToForeground()
        {
        }

        public int ReservedWidth { get { return 0; } }
        public int ContentHeight { get { return 0; } }
        public int VisibleWidth { get { return 0; } }
        public int VisibleHeight { get { return 0; } }
        public int KeyboardTop { get { return 0; } }

        public void SetToBackground()
        {
        }

        public void Open(KeyboardType keyboardType)
        {
        }

        public bool IsEnabled { get { return false; } }

        /// <summary>
        /// Changes no state, so IsCapsKeyOn still returns false after a call.
        /// </summary>
        public void ToggleCapsKey()
        {
        }

        public void Refresh()
        {
        }

        public KeyboardDefault()
        {
        }
    }
}
