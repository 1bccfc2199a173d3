// Stand-in for Brimeto.Notelib.NLWinAPI (coredll/user32/gdi P/Invokes on Windows CE), written managed.
// What has a managed equivalent does it: SendMouseTap raises the tap on the control under the point,
// HitTest uses ListView.HitTest, GetKeyState reads the modifier keys, GetWindowRect reads the control's
// screen bounds, SendMessage/PostMessage hand the message to the control's window target, CreateProcess
// starts a System.Diagnostics.Process. What only the device does (fonts by handle, alpha blending
// on HDCs, thread messages) is a plain stand-in; GetDC(0) gives a Graphics handle on the screen. The
// device's fixed-pitch font "StatusFont" is stood in for by a fontconfig alias of DejaVu Sans Mono.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Brimeto.Notelib
{
    public static class NLWinAPI
    {
        #region Structures and enums

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>Header of a WM_NOTIFY message.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public class NMHDR
        {
            public IntPtr hwndFrom;
            public uint idFrom;
            public uint code;
        }

        public struct ListViewHitTestInfo
        {
            public Point pt;
            public uint flags;
            /// <summary>Index of the item hit, -1 for none.</summary>
            public int Item;
            public int SubItem;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct BlendFunction
        {
            public byte BlendOp;
            public byte BlendFlags;
            public byte SourceConstantAlpha;
            public byte AlphaFormat;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct ProcessInfo
        {
            public IntPtr hProcess;
            public IntPtr hThread;
            public int ProcessId;
            public int ThreadId;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct CopyDataStruct
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        public enum TernaryRasterOperations : uint
        {
            SRCCOPY = 0x00CC0020,
            SRCPAINT = 0x00EE0086,
            SRCAND = 0x008800C6,
            SRCINVERT = 0x00660046,
            SRCERASE = 0x00440328,
            NOTSRCCOPY = 0x00330008,
            BLACKNESS = 0x00000042,
            WHITENESS = 0x00FF0062
        }

        public enum SystemMetricFlags
        {
            CXSCREEN = 0,
            CYSCREEN = 1,
            CXVSCROLL = 2,
            CYHSCROLL = 3
        }

        public enum FontCharSet : byte
        {
            ANSI_CHARSET = 0,
            DEFAULT_CHARSET = 1,
            SYMBOL_CHARSET = 2,
            SHIFTJIS_CHARSET = 128,
            HANGEUL_CHARSET = 129,
            GB2312_CHARSET = 134,
            CHINESEBIG5_CHARSET = 136,
            GREEK_CHARSET = 161,
            TURKISH_CHARSET = 162,
            HEBREW_CHARSET = 177,
            ARABIC_CHARSET = 178,
            BALTIC_CHARSET = 186,
            RUSSIAN_CHARSET = 204,
            THAI_CHARSET = 222,
            EASTEUROPE_CHARSET = 238,
            OEM_CHARSET = 255
        }

        public enum FontPrecision : byte
        {
            DEFAULT_PRECIS = 0,
            STRING_PRECIS = 1,
            CHARACTER_PRECIS = 2,
            STROKE_PRECIS = 3,
            TT_PRECIS = 4,
            DEVICE_PRECIS = 5,
            RASTER_PRECIS = 6,
            TT_ONLY_PRECIS = 7,
            OUTLINE_PRECIS = 8
        }

        public enum FontClipPrecision : byte
        {
            CLIP_DEFAULT_PRECIS = 0,
            CLIP_CHARACTER_PRECIS = 1,
            CLIP_STROKE_PRECIS = 2,
            CLIP_MASK = 0xf,
            CLIP_LH_ANGLES = 16,
            CLIP_TT_ALWAYS = 32,
            CLIP_EMBEDDED = 128
        }

        public enum FontQuality : byte
        {
            DEFAULT_QUALITY = 0,
            DRAFT_QUALITY = 1,
            PROOF_QUALITY = 2,
            NONANTIALIASED_QUALITY = 3,
            ANTIALIASED_QUALITY = 4,
            CLEARTYPE_QUALITY = 5
        }

        public enum FontPitchAndFamily : byte
        {
            DEFAULT_PITCH = 0,
            FIXED_PITCH = 1,
            VARIABLE_PITCH = 2,
            FF_DONTCARE = 0,
            FF_ROMAN = 16,
            FF_SWISS = 32,
            FF_MODERN = 48,
            FF_SCRIPT = 64,
            FF_DECORATIVE = 80
        }

        public enum FontWeight
        {
            FW_DONTCARE = 0,
            FW_THIN = 100,
            FW_EXTRALIGHT = 200,
            FW_LIGHT = 300,
            FW_NORMAL = 400,
            FW_MEDIUM = 500,
            FW_SEMIBOLD = 600,
            FW_BOLD = 700,
            FW_EXTRABOLD = 800,
            FW_HEAVY = 900
        }

        /// <summary>A logical font as GDI describes it.</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class LOGFONT
        {
            public int lfHeight;
            public int lfWidth;
            public int lfEscapement;
            public int lfOrientation;
            public FontWeight lfWeight;
            [MarshalAs(UnmanagedType.U1)] public bool lfItalic;
            [MarshalAs(UnmanagedType.U1)] public bool lfUnderline;
            [MarshalAs(UnmanagedType.U1)] public bool lfStrikeOut;
            public FontCharSet lfCharSet;
            public FontPrecision lfOutPrecision;
            public FontClipPrecision lfClipPrecision;
            public FontQuality lfQuality;
            public FontPitchAndFamily lfPitchAndFamily;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string lfFaceName;
        }

        #endregion

        #region Fonts (a handle stands for the LOGFONT it was made from)

        private static readonly Dictionary<IntPtr, LOGFONT> s_fonts = new Dictionary<IntPtr, LOGFONT>();
        private static int s_nextFont = 0x1000;

        /// <summary>The device's fixed-pitch font "StatusFont" (the soft panel's display), which this machine lacks:
        /// an alias of DejaVu Sans Mono for fontconfig, through which Mono finds a font by its name. Loaded with
        /// this class (GUISettings makes its fonts here before any control is shown).</summary>
        private static readonly bool s_statusFont = FcConfigParseAndLoadFromMemory(FcConfigGetCurrent(), System.Text.Encoding.UTF8.GetBytes(
            "<fontconfig><alias binding=\"same\"><family>StatusFont</family><prefer><family>DejaVu Sans Mono</family></prefer></alias></fontconfig>\0"), false);

        [DllImport("libfontconfig.so.1")]
        private static extern IntPtr FcConfigGetCurrent();

        [DllImport("libfontconfig.so.1")]
        private static extern bool FcConfigParseAndLoadFromMemory(IntPtr config, byte[] xml, bool complain);

        public static IntPtr CreateFontIndirect(LOGFONT logFont)
        {
            lock (s_fonts)
            {
                IntPtr h = new IntPtr(Interlocked.Increment(ref s_nextFont));
                s_fonts[h] = logFont;
                return h;
            }
        }

        /// <summary>The LOGFONT a handle from CreateFontIndirect was made from, or null.</summary>
        public static LOGFONT GetLogFont(IntPtr hFont)
        {
            lock (s_fonts)
            {
                LOGFONT lf;
                return s_fonts.TryGetValue(hFont, out lf) ? lf : null;
            }
        }

        public static bool DeleteObject(IntPtr hObject)
        {
            lock (s_fonts)
            {
                return s_fonts.Remove(hObject);
            }
        }

        #endregion

        #region Colours, metrics, DCs

        /// <summary>A colour as a COLORREF (0x00BBGGRR).</summary>
        public static int ColorToRGB(Color color)
        {
            return color.R | (color.G << 8) | (color.B << 16);
        }

        public static int GetSystemMetrics(SystemMetricFlags flag)
        {
            switch (flag)
            {
                case SystemMetricFlags.CXSCREEN:
                    return Screen.PrimaryScreen.Bounds.Width;
                case SystemMetricFlags.CYSCREEN:
                    return Screen.PrimaryScreen.Bounds.Height;
                case SystemMetricFlags.CXVSCROLL:
                    return SystemInformation.VerticalScrollBarWidth;
                case SystemMetricFlags.CYHSCROLL:
                    return SystemInformation.HorizontalScrollBarHeight;
            }
            return 0;
        }

        private static Graphics s_screenGraphics;

        /// <summary>The screen's device context (hWnd IntPtr.Zero, the one use): a handle Graphics.FromHdc
        /// takes, from a Graphics on the screen kept for the program's life. Other windows: IntPtr.Zero.</summary>
        public static IntPtr GetDC(IntPtr hWnd)
        {
            if (hWnd != IntPtr.Zero)
            {
                return IntPtr.Zero;
            }
            if (s_screenGraphics == null)
            {
                s_screenGraphics = Graphics.FromHwnd(IntPtr.Zero);
            }
            IntPtr hdc = s_screenGraphics.GetHdc();
            s_screenGraphics.ReleaseHdc(hdc);
            return hdc;
        }

        /// <summary>Releases a handle from GetDC: the screen's Graphics is kept for the program's life, so nothing
        /// is left to free; returns 1 (released).</summary>
        public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
        {
            return 1;
        }

        /// <summary>Device stand-in: alpha blending between HDCs is not done; returns false.</summary>
        public static bool AlphaBlend(IntPtr hdcDest, int xDest, int yDest, int wDest, int hDest,
            IntPtr hdcSrc, int xSrc, int ySrc, int wSrc, int hSrc, BlendFunction blendFunction)
        {
            return false;
        }

        #endregion

        #region Windows

        private static readonly Dictionary<KeyValuePair<IntPtr, int>, int> s_windowLongs = new Dictionary<KeyValuePair<IntPtr, int>, int>();

        /// <summary>Stand-in: returns what SetWindowLong stored for that window and index (0 at first).</summary>
        public static int GetWindowLong(IntPtr hWnd, int nIndex)
        {
            lock (s_windowLongs)
            {
                int v;
                return s_windowLongs.TryGetValue(new KeyValuePair<IntPtr, int>(hWnd, nIndex), out v) ? v : 0;
            }
        }

        /// <summary>Stand-in: stores the value; returns the previous one.</summary>
        public static int SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
        {
            lock (s_windowLongs)
            {
                int old = GetWindowLong(hWnd, nIndex);
                s_windowLongs[new KeyValuePair<IntPtr, int>(hWnd, nIndex)] = dwNewLong.ToInt32();
                return old;
            }
        }

        /// <summary>The screen rectangle of the window of that handle.</summary>
        public static bool GetWindowRect(IntPtr hWnd, ref RECT rect)
        {
            Control c = Control.FromHandle(hWnd);
            if (c == null)
            {
                return false;
            }
            Rectangle r = c.Parent == null || c is Form ? c.Bounds : c.Parent.RectangleToScreen(c.Bounds);
            rect.left = r.Left;
            rect.top = r.Top;
            rect.right = r.Right;
            rect.bottom = r.Bottom;
            return true;
        }

        /// <summary>Brings the form of that handle to the front and activates it.</summary>
        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            Control c = Control.FromHandle(hWnd);
            Form f = c == null ? null : c.FindForm();
            if (f == null)
            {
                return false;
            }
            f.Activate();
            return true;
        }

        #endregion

        #region Keys and mouse

        /// <summary>The state of a virtual key: high bit (negative) while down; low bit for a toggled lock key.</summary>
        public static short GetKeyState(uint nVirtKey)
        {
            Keys key = (Keys)nVirtKey;
            short state = 0;
            Keys mods = Control.ModifierKeys;
            if ((key == Keys.ShiftKey || key == Keys.LShiftKey || key == Keys.RShiftKey) && (mods & Keys.Shift) != 0)
            {
                state = unchecked((short)0x8000);
            }
            else if ((key == Keys.ControlKey || key == Keys.LControlKey || key == Keys.RControlKey) && (mods & Keys.Control) != 0)
            {
                state = unchecked((short)0x8000);
            }
            else if (key == Keys.Menu && (mods & Keys.Alt) != 0)
            {
                state = unchecked((short)0x8000);
            }
            else if (key == Keys.CapsLock || key == Keys.NumLock || key == Keys.Scroll)
            {
                try
                {
                    if (Control.IsKeyLocked(key))
                    {
                        state = 1;
                    }
                }
                catch (Exception)
                {
                    // not known on this platform: off
                }
            }
            return state;
        }

        /// <summary>The point packed in an LPARAM (x in the low word, y in the high word, both signed).</summary>
        public static Point LParamToPoint(int lParam)
        {
            return new Point((short)(lParam & 0xFFFF), (short)((lParam >> 16) & 0xFFFF));
        }

        /// <summary>The cursor position (screen) packed as GetMessagePos gives it.</summary>
        public static uint GetMessagePos()
        {
            Point p = Cursor.Position;
            return unchecked((uint)((p.X & 0xFFFF) | ((p.Y & 0xFFFF) << 16)));
        }

        /// <summary>Which item of a list view is at a client point.</summary>
        public static ListViewHitTestInfo HitTest(ListView listView, Point clientPoint)
        {
            ListViewHitTestInfo info = new ListViewHitTestInfo();
            info.pt = clientPoint;
            info.Item = -1;
            info.SubItem = -1;
            if (listView != null)
            {
                System.Windows.Forms.ListViewHitTestInfo hit = listView.HitTest(clientPoint);
                if (hit.Item != null)
                {
                    info.Item = hit.Item.Index;
                    info.SubItem = hit.SubItem == null ? 0 : hit.Item.SubItems.IndexOf(hit.SubItem);
                }
            }
            return info;
        }

        /// <summary>A tap at a screen point: the visible, enabled control under it gets mouse down, click,
        /// mouse click and mouse up (after holding for holdMilliseconds), as a finger tap would give.</summary>
        public static void SendMouseTap(Point screenPoint, int holdMilliseconds)
        {
            Control target = ControlAtScreenPoint(screenPoint);
            if (target == null)
            {
                return;
            }
            Point client = target.PointToClient(screenPoint);
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 1, client.X, client.Y, 0);
            if (target.CanFocus)
            {
                target.Focus();
            }
            Invoke(target, "OnMouseDown", args);
            if (holdMilliseconds > 0)
            {
                Application.DoEvents();
                Thread.Sleep(Math.Min(holdMilliseconds, 500));
            }
            Invoke(target, "OnClick", EventArgs.Empty);
            Invoke(target, "OnMouseClick", args);
            Invoke(target, "OnMouseUp", args);
        }

        /// <summary>Types the text into the focused control, one key press per character; "\r" is the Enter key
        /// (key down, then its character, which a text box does not take).</summary>
        public static void SendKeyboardAsciiString(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            Control focused = FocusedControl();
            if (focused == null)
            {
                return;
            }
            foreach (char ch in text)
            {
                if (ch == '\r')
                {
                    Invoke(focused, "OnKeyDown", new KeyEventArgs(Keys.Return));
                }
                KeyPressEventArgs kp = new KeyPressEventArgs(ch);
                Invoke(focused, "OnKeyPress", kp);
                if (!kp.Handled && focused is TextBoxBase && !char.IsControl(ch))
                {
                    TextBoxBase tb = (TextBoxBase)focused;
                    if (!tb.ReadOnly)
                    {
                        tb.SelectedText = ch.ToString();
                    }
                }
            }
        }

        /// <summary>The control with the keyboard focus, in whichever open form holds it (without a window
        /// manager no form is the active one).</summary>
        private static Control FocusedControl()
        {
            foreach (Form form in Application.OpenForms)
            {
                Control c = form;
                while (c != null && !c.Focused)
                {
                    Control inner = null;
                    foreach (Control child in c.Controls)
                    {
                        if (child.ContainsFocus)
                        {
                            inner = child;
                        }
                    }
                    c = inner;
                }
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        private static Control ControlAtScreenPoint(Point screenPoint)
        {
            List<Form> forms = new List<Form>();
            if (Form.ActiveForm != null)
            {
                forms.Add(Form.ActiveForm);
            }
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                Form f = Application.OpenForms[i];
                if (!forms.Contains(f))
                {
                    forms.Add(f);
                }
            }
            foreach (Form f in forms)
            {
                if (!f.Visible || !f.Bounds.Contains(screenPoint))
                {
                    continue;
                }
                Control c = f;
                while (true)
                {
                    Control child = c.GetChildAtPoint(c.PointToClient(screenPoint), GetChildAtPointSkip.Invisible | GetChildAtPointSkip.Disabled);
                    if (child == null)
                    {
                        break;
                    }
                    c = child;
                }
                return c;
            }
            return null;
        }

        private static void Invoke(Control target, string method, EventArgs args)
        {
            MethodInfo mi = typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic,
                null, new Type[] { args.GetType() == typeof(EventArgs) ? typeof(EventArgs) : args.GetType() }, null);
            if (mi != null)
            {
                mi.Invoke(target, new object[] { args });
            }
        }

        #endregion

        #region Messages

        /// <summary>Hands the message to the control of that handle the way its window does (through the
        /// control's window target, so hooks see it, then WndProc); returns its result.</summary>
        public static int SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            Control c = Control.FromHandle(hWnd);
            if (c == null)
            {
                return 0;
            }
            Message m = Message.Create(hWnd, unchecked((int)msg), wParam, lParam);
            c.WindowTarget.OnMessage(ref m);
            return unchecked((int)m.Result.ToInt64());
        }

        /// <summary>WM_COPYDATA and the like: the structure is passed by pointer for the call.</summary>
        public static int SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, ref CopyDataStruct data)
        {
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CopyDataStruct)));
            try
            {
                Marshal.StructureToPtr(data, p, false);
                return SendMessage(hWnd, msg, wParam, p);
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }

        /// <summary>Queues the message for the control of that handle (BeginInvoke).</summary>
        public static bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            Control c = Control.FromHandle(hWnd);
            if (c == null || !c.IsHandleCreated)
            {
                return false;
            }
            c.BeginInvoke(new Action(() => SendMessage(hWnd, msg, wParam, lParam)));
            return true;
        }

        /// <summary>Device stand-in: no thread message queues here; returns false.</summary>
        public static bool PostThreadMessage(uint threadId, uint msg, IntPtr wParam, IntPtr lParam)
        {
            return false;
        }

        #endregion

        #region Processes

        private static readonly Dictionary<IntPtr, Process> s_processes = new Dictionary<IntPtr, Process>();
        private static int s_nextProcess = 0x2000;

        /// <summary>Starts a program; false if it cannot be started.</summary>
        public static bool CreateProcess(string fileName, string arguments, out ProcessInfo processInfo)
        {
            processInfo = new ProcessInfo();
            try
            {
                Process p = Process.Start(new ProcessStartInfo(fileName, arguments ?? string.Empty) { UseShellExecute = false });
                if (p == null)
                {
                    return false;
                }
                IntPtr h = new IntPtr(Interlocked.Increment(ref s_nextProcess));
                lock (s_processes)
                {
                    s_processes[h] = p;
                }
                processInfo.hProcess = h;
                processInfo.ProcessId = p.Id;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static Process ProcessOf(IntPtr h)
        {
            lock (s_processes)
            {
                Process p;
                return s_processes.TryGetValue(h, out p) ? p : null;
            }
        }

        /// <summary>Waits for the process to end; 0 when it ended, 0x102 (timeout) otherwise.</summary>
        public static uint WaitForSingleObject(IntPtr hHandle, uint milliseconds)
        {
            Process p = ProcessOf(hHandle);
            if (p == null)
            {
                return 0xFFFFFFFF;
            }
            return p.WaitForExit(unchecked((int)Math.Min(milliseconds, int.MaxValue))) ? 0u : 0x102u;
        }

        /// <summary>The exit code, or 259 (STILL_ACTIVE) while it runs.</summary>
        public static bool GetExitCodeProcess(IntPtr hProcess, out uint exitCode)
        {
            Process p = ProcessOf(hProcess);
            exitCode = 0;
            if (p == null)
            {
                return false;
            }
            exitCode = p.HasExited ? unchecked((uint)p.ExitCode) : 259u;
            return true;
        }

        public static bool TerminateProcess(IntPtr hProcess, IntPtr exitCode)
        {
            Process p = ProcessOf(hProcess);
            if (p == null)
            {
                return false;
            }
            try
            {
                if (!p.HasExited)
                {
                    p.Kill();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
