// Stand-ins for the host's buttons, bitmaps and bars contracts (Brimeto.SCS900.UI, outside this repository).
// Plain contracts: each carries the members the library implements explicitly or calls through it.
using System;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI
{
    /// <summary>A button drawn with bitmaps.</summary>
    public interface IGCBitmapButtonControl : IGCUIControl
    {
        event EventHandler Click;
        NLSmartString Text { get; set; }
        bool Pressed { get; set; }
        bool IsDisposed { get; }
    }

    /// <summary>A bitmap button that stays pressed.</summary>
    public interface IGCStickyBitmapButtonControl : IGCBitmapButtonControl
    {
    }

    /// <summary>A scroll (up/down) button.</summary>
    public interface IGCScrollButton : IGCUIControl
    {
        event EventHandler Click;
    }

    /// <summary>A control that shows a bitmap.</summary>
    public interface IGCBitmapControl : IGCUIControl
    {
    }

    /// <summary>A bitmap control that can be clicked.</summary>
    public interface IGCClickableBitmapControl : IGCBitmapControl
    {
        void SetBitmap(NLSmartClickableBitmap clickableBitmap, bool disposeOfBitmap, string bitmapID);
    }

    /// <summary>A group of buttons.</summary>
    public interface IGCButtonGroupControl : IGCUIControl
    {
    }

    /// <summary>A button of the joystick control.</summary>
    public interface IGCJoystickButton : IGCUIControl
    {
    }

    /// <summary>A smart (text/bitmap) button.</summary>
    public interface IGCSmartButton
    {
    }

    /// <summary>A toolbar or topbar.</summary>
    public interface IGCToolbar : IGCUIControl
    {
    }

    /// <summary>A track bar.</summary>
    public interface IGCTrackBar : IGCUIControl
    {
    }
}
