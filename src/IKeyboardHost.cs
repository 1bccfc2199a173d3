using System.Windows.Forms;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// The on-screen keyboard the factory drives (KeyboardFormHost and its docked variants, or
    /// KeyboardDefault when the device has none).
    /// </summary>
    internal interface IKeyboardHost
    {
        /// <summary>True when the keyboard's caps key is on.</summary>
        bool IsCapsKeyOn();

        /// <summary>Toggles the keyboard's caps key.</summary>
        void ToggleCapsKey();

        /// <summary>Width kept free for the keyboard docked on the side (BaseUIControlFactory.FixedKeyboardWidth).</summary>
        int ReservedWidth { get; }

        /// <summary>Height kept free for the keyboard docked at the bottom (BaseUIControlFactory.FixedKeyboardHeight).</summary>
        int ContentHeight { get; }

        /// <summary>Width the shown keyboard takes now, 0 when hidden (BaseUIControlFactory.KeyboardWidth).</summary>
        int VisibleWidth { get; }

        /// <summary>Height the shown keyboard takes now, 0 when hidden (BaseUIControlFactory.KeyboardHeight).</summary>
        int VisibleHeight { get; }

        /// <summary>Top of the keyboard on the screen.</summary>
        int KeyboardTop { get; }

        /// <summary>True while the keyboard is shown (BaseUIControlFactory.ShowingKeyboard).</summary>
        bool IsVisible { get; }

        /// <summary>False when the device has no on-screen keyboard.</summary>
        bool IsEnabled { get; }

        /// <summary>Hides the keyboard until the forms come back to the foreground.</summary>
        void SetToBackground();

        /// <summary>Shows the keyboard again after SetToBackground.</summary>
        void SetToForeground();

        /// <summary>Hides the keyboard.</summary>
        void Hide();

        /// <summary>First showing: creates the keyboard on the form, placed by the screen layout.</summary>
        void Attach(KeyboardType type, BitmapCache metrics, Form form);

        /// <summary>Moves the keyboard onto another form.</summary>
        void PushForm(KeyboardType type, Form form);

        /// <summary>Shows the keyboard with the given key set.</summary>
        void Open(KeyboardType type);
    }
}
