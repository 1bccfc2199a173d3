using System.Windows.Forms;

namespace Brimeto.SCS900.UI.VGA
{
    internal class KeyboardDefault : IKeyboardHost
    {
        public void OnKeyboardShown(KeyboardType keyboardType, BitmapCache cache, Form form)
        {
        }

        public void OnKeyboardHidden(KeyboardType keyboardType)
        {
        }

        public void OnKeyboardAttached(KeyboardType keyboardType, Form form)
        {
        }

        public bool IsActive { get { return false; } }

        public void Reset()
        {
        }

        public bool TryValidate()
        {
            return false;
        }

        public void Activate()
        {
        }

        public int KeyCount { get { return 0; } }
        public int RowCount { get { return 0; } }
        public int ColumnCount { get { return 0; } }
        public int SelectedIndex { get { return 0; } }
        public int Offset { get { return 0; } }

        public void Deactivate()
        {
        }

        public void OnKeyboardTypeChanged(KeyboardType keyboardType)
        {
        }

        public bool IsEnabled { get { return false; } }

        public void ClearInput()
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
