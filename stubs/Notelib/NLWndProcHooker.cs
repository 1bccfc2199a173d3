// Stand-in for Brimeto.Notelib.NLWndProcHooker (window-procedure subclassing through coredll on CE).
// Does the real work, managed: the control's IWindowTarget (through which Windows Forms, and Mono's
// Windows Forms, pass every window message to Control.WndProc) is wrapped, so the callback sees the
// hooked message first and can swallow it by setting 'handled'. A WM_GETDLGCODE hook is also asked
// from PreviewKeyDown (where Mono and desktop forms decide which keys a control takes), and a
// WM_LBUTTONDBLCLK hook from a two-click MouseDown when the window itself never sees the message,
// and a WM_KEYDOWN hook from PreviewKeyDown for the Tab key (which Mono's message loop takes first).
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Brimeto.Notelib
{
    public static class NLWndProcHooker
    {
        /// <summary>Called for a hooked message; set handled to keep it from the control.</summary>
        public delegate int WndProcCallback(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled);

        private class HookTarget : IWindowTarget
        {
            private readonly IWindowTarget m_inner;
            public readonly Dictionary<uint, WndProcCallback> Callbacks = new Dictionary<uint, WndProcCallback>();
            /// <summary>A double click reached the window as a message (so the MouseDown stand-in skips it).</summary>
            public bool DoubleClickSeen;
            /// <summary>A Tab key-down the hook already took from PreviewKeyDown (its message is then swallowed).</summary>
            public bool TabKeyDownTaken;

            public HookTarget(IWindowTarget inner)
            {
                m_inner = inner;
            }

            public void OnHandleChange(IntPtr newHandle)
            {
                m_inner.OnHandleChange(newHandle);
            }

            public void OnMessage(ref Message m)
            {
                WndProcCallback callback;
                if (m.Msg == WM_LBUTTONDBLCLK)
                {
                    DoubleClickSeen = true;
                }
                if (m.Msg == WM_KEYDOWN && TabKeyDownTaken && unchecked((int)m.WParam.ToInt64()) == (int)Keys.Tab)
                {
                    TabKeyDownTaken = false;
                    return;
                }
                if (Callbacks.TryGetValue((uint)m.Msg, out callback))
                {
                    bool handled = false;
                    int result = callback(m.HWnd, (uint)m.Msg, unchecked((uint)m.WParam.ToInt64()),
                        unchecked((int)m.LParam.ToInt64()), ref handled);
                    if (handled)
                    {
                        m.Result = new IntPtr(result);
                        return;
                    }
                }
                m_inner.OnMessage(ref m);
            }
        }

        /// <summary>Hooks one message of a control; a second hook of the same message replaces the first.</summary>
        public static void HookWndProc(Control control, WndProcCallback callback, uint msg)
        {
            if (control == null || callback == null)
            {
                return;
            }
            HookTarget target = control.WindowTarget as HookTarget;
            if (target == null)
            {
                target = new HookTarget(control.WindowTarget);
                control.WindowTarget = target;
            }
            if (msg == WM_GETDLGCODE && !target.Callbacks.ContainsKey(WM_GETDLGCODE))
            {
                // Windows Forms asks WM_GETDLGCODE only on Windows; elsewhere the same question is
                // PreviewKeyDown's IsInputKey, so the hooked answer is given there too.
                control.PreviewKeyDown += delegate(object sender, PreviewKeyDownEventArgs e)
                {
                    HookTarget t = ((Control)sender).WindowTarget as HookTarget;
                    WndProcCallback cb;
                    if (t == null || !t.Callbacks.TryGetValue(WM_GETDLGCODE, out cb))
                    {
                        return;
                    }
                    bool handled = false;
                    int code = cb(((Control)sender).Handle, WM_GETDLGCODE, (uint)e.KeyCode, 0, ref handled);
                    Keys k = e.KeyCode;
                    bool arrow = k == Keys.Up || k == Keys.Down || k == Keys.Left || k == Keys.Right;
                    if ((code & DLGC_WANTALLKEYS) != 0
                        || (arrow && (code & DLGC_WANTARROWS) != 0)
                        || (k == Keys.Tab && (code & DLGC_WANTTAB) != 0))
                    {
                        e.IsInputKey = true;
                    }
                };
            }
            if (msg == WM_KEYDOWN && !target.Callbacks.ContainsKey(WM_KEYDOWN))
            {
                // On CE the Tab key-down reaches the window, so its hook sees it first. Mono's message loop
                // moves the focus on Tab before the window sees it: the hook is asked from PreviewKeyDown,
                // and a Tab it takes is kept from the focus move (an untaken Tab still moves the focus).
                control.PreviewKeyDown += delegate(object sender, PreviewKeyDownEventArgs e)
                {
                    HookTarget t = ((Control)sender).WindowTarget as HookTarget;
                    WndProcCallback cb;
                    if (e.KeyCode != Keys.Tab || t == null || !t.Callbacks.TryGetValue(WM_KEYDOWN, out cb))
                    {
                        return;
                    }
                    bool handled = false;
                    cb(((Control)sender).Handle, WM_KEYDOWN, (uint)Keys.Tab, 0, ref handled);
                    if (handled)
                    {
                        t.TabKeyDownTaken = true;
                        e.IsInputKey = true;
                    }
                };
            }
            if (msg == WM_LBUTTONDBLCLK && !target.Callbacks.ContainsKey(WM_LBUTTONDBLCLK))
            {
                // Mono's composite controls (a ListView's item area) take the mouse in a child window, so
                // the control's own window never sees the double click: its MouseDown with two clicks
                // (raised on the control itself) stands for it.
                control.MouseDown += delegate(object sender, MouseEventArgs e)
                {
                    HookTarget t = ((Control)sender).WindowTarget as HookTarget;
                    WndProcCallback cb;
                    if (e.Clicks != 2 || t == null || !t.Callbacks.TryGetValue(WM_LBUTTONDBLCLK, out cb))
                    {
                        return;
                    }
                    if (t.DoubleClickSeen)
                    {
                        t.DoubleClickSeen = false;
                        return;
                    }
                    bool handled = false;
                    cb(((Control)sender).Handle, WM_LBUTTONDBLCLK, 1, (e.Y << 16) | (e.X & 0xFFFF), ref handled);
                };
            }
            target.Callbacks[msg] = callback;
        }

        private const uint WM_KEYDOWN = 0x0100;
        private const uint WM_GETDLGCODE = 0x0087;
        private const uint WM_LBUTTONDBLCLK = 0x0203;
        private const int DLGC_WANTARROWS = 0x0001;
        private const int DLGC_WANTTAB = 0x0002;
        private const int DLGC_WANTALLKEYS = 0x0004;
    }
}
