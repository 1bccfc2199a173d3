/*
 * Turns a text box into a tap target. The left-button down and up window messages (0x0201, 0x0202)
 * are intercepted through NLWndProcHooker, so the box takes capture and focus on press and raises
 * Clicked on release instead of doing its own text handling. The caret is hidden while the box has
 * focus and shown again when focus leaves. Key handling goes through SmartTextBox's overridable
 * checks. A separate notification path turns the pointer position into client coordinates and
 * passes it through OnMouseClick to the standard Click event.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// ClickableTextBox is a custom made Control to handle click events.
    /// </summary>
    public class ClickableTextBox : SmartTextBox
    {
        private System.ComponentModel.IContainer components;
        public delegate void onClick(Object sender, EventArgs e);

        public event onClick Clicked;

        public ClickableTextBox()
            : base()
        {
            InitializeComponent();
            // Each hook takes a callback and the one message number it should receive, so both
            // hooks are needed for a complete press-and-release.
            Brimeto.Notelib.NLWndProcHooker.HookWndProc(this, new Brimeto.Notelib.NLWndProcHooker.WndProcCallback(WmButtonDownHandler), 0x0201);
            Brimeto.Notelib.NLWndProcHooker.HookWndProc(this, new Brimeto.Notelib.NLWndProcHooker.WndProcCallback(WmButtonUpHandler), 0x0202);
        }
        private int WmButtonDownHandler(IntPtr hwnd, uint uMsg, uint wParam, int lParam, ref bool handled)
        {
            // Capture keeps the matching button-up message coming to this control even if the
            // pointer moves off it before release.
            Capture = true;
            Focus();
            // Marking the message handled keeps the native text box from acting on the press, so
            // no caret placement or selection starts.
            handled = true;
            return 0;
        }
        private int WmButtonUpHandler(IntPtr hwnd, uint uMsg, uint wParam, int lParam, ref bool handled)
        {
            Capture = false;
            if (Clicked != null)
                Clicked(this, null);
            handled = true;
            return 0;
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Win32Helper.HideCaret(Handle);
        }
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Win32Helper.ShowCaret(Handle);
        }

        protected override bool ShouldHandleKeyPress()
        {
            return false;
        }
        protected override bool ShouldHandleKeyDown(KeyEventArgs e)
        {
            // Only the platform's Enter hardware key answers true; every other key code answers
            // false.
            if (Brimeto.Notelib.NLPlatform.Current.IsHardwareKey(Brimeto.Notelib.NLPlatform.HardwareKeys.Enter, e.KeyCode))
                return true;
            return false;
        }
        int WndProc(IntPtr hWnd, uint msg, uint wParam, int lParam, ref bool handled)
        {
            uint notifyCode;
            Brimeto.Notelib.NLWinAPI.NMHDR nmhdr = new Brimeto.Notelib.NLWinAPI.NMHDR();
            // lParam is read as a pointer to an NMHDR header, and its code field is compared with
            // the same two message numbers the hooks use.
            Marshal.PtrToStructure((IntPtr)lParam, nmhdr);
            notifyCode = nmhdr.code;
            switch (notifyCode)
            {
                case 0x0201:
                case 0x0202:
                    // GetMessagePos returns the screen position packed into one value;
                    // LParamToPoint unpacks it and PointToClient makes it relative to this
                    // control.
                    Point point = Brimeto.Notelib.NLWinAPI.LParamToPoint((int)Brimeto.Notelib.NLWinAPI.GetMessagePos());
                    point = PointToClient(point);
                    RaiseMouseClickEvent(MouseButtons.Left, point);
                    break;
            }
            return 0;
        }
        public void OnMouseClick(MouseEventArgs e)
        {
            // The button and coordinates in e are not used; only a plain Click is raised.
            OnClick(new EventArgs());
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        public void RaiseMouseClickEvent(MouseButtons button, Point coords)
        {
            MouseEventArgs args = new MouseEventArgs(button, 1, coords.X, coords.Y, 0);
            OnMouseClick(args);
        }
    }

}
