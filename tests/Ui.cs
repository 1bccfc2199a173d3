// Test helper: one long-lived UI thread with a real message loop. Every test runs its UI work
// there (Run), so forms and controls live on one thread as they do in the host application,
// and modal dialogs can be driven from the test thread while their own loop runs (Begin).
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Brimeto.SCS900.UI.VGA;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: Brimeto.SCS900.UI.VGA.Tests.CloseWhatTheTestLeftOpen]

namespace Brimeto.SCS900.UI.VGA.Tests
{
    /// <summary>After each test: closes the forms and dialogs it left open, so the next test's clicks
    /// reach the main form and its own windows.</summary>
    public class CloseWhatTheTestLeftOpenAttribute : Xunit.Sdk.BeforeAfterTestAttribute
    {
        public override void After(System.Reflection.MethodInfo methodUnderTest)
        {
            Ui.CloseAllButMainForm();
        }
    }

    public static class Ui
    {
        private static readonly Form s_pump;
        private static VGAMainForm s_mainForm;

        /// <summary>Exceptions thrown on the UI thread by event handlers (paint, clicks, timers …).</summary>
        public static readonly System.Collections.Generic.List<Exception> Errors = new System.Collections.Generic.List<Exception>();

        static Ui()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Form pump = null;
            Thread thread = new Thread(() =>
            {
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += (sender, e) => { lock (Errors) Errors.Add(e.Exception); };
                pump = new Form();
                IntPtr handle = pump.Handle;
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            s_pump = pump;
        }

        /// <summary>The main form, started once as the example (the host's part) starts it, and shown.</summary>
        public static VGAMainForm MainForm
        {
            get
            {
                if (s_mainForm == null)
                {
                    s_mainForm = Run(() =>
                    {
                        VGAMainForm form = Example.Program.Start();
                        form.Show();
                        return form;
                    });
                    Pump(200);
                }
                return s_mainForm;
            }
        }

        /// <summary>The factory, as the host holds it after the start.</summary>
        public static BaseUIControlFactory Factory
        {
            get { return MainForm != null ? BaseUIControlFactory.Instance : null; }
        }

        internal static void CloseAllButMainForm()
        {
            Run(() =>
            {
                foreach (Form form in new System.Collections.Generic.List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (form != s_pump && form != s_mainForm && !form.IsDisposed)
                    {
                        try { form.Close(); } catch (Exception) { }
                    }
                }
            });
            Pump(100);
            lock (Errors) Errors.Clear();
        }

        /// <summary>Fails with the first exception the UI thread's handlers threw since the last call.</summary>
        public static void AssertNoErrors()
        {
            lock (Errors)
            {
                Exception first = Errors.Count > 0 ? Errors[0] : null;
                Errors.Clear();
                Assert.True(first == null, "UI thread threw: " + first);
            }
        }

        public static T Run<T>(Func<T> func)
        {
            return (T)s_pump.Invoke(func);
        }

        public static void Run(Action action)
        {
            s_pump.Invoke(action);
        }

        /// <summary>Starts work on the UI thread without waiting (e.g. a modal ShowDialog).</summary>
        public static IAsyncResult Begin(Action action)
        {
            return s_pump.BeginInvoke(action);
        }

        /// <summary>Lets the UI thread process its messages for the given time.</summary>
        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Run(() => Application.DoEvents());
                Thread.Sleep(10);
            }
        }

        /// <summary>Waits (pumping) until the condition holds on the UI thread, or fails after the timeout.</summary>
        public static void WaitFor(Func<bool> condition, int timeoutMilliseconds = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMilliseconds);
            while (!Run(condition))
            {
                Assert.True(DateTime.Now < end, "timed out waiting on the UI");
                Thread.Sleep(20);
            }
        }

        private static DateTime s_lastClick = DateTime.MinValue;

        /// <summary>A real mouse click (X server events, as a user gives them) at a point of a control.
        /// Clicks are kept apart by more than the double-click time, so that each one is a click.</summary>
        public static void Click(Control control, Point point)
        {
            Point screen = Run(() => control.PointToScreen(point));
            int wait = 600 - (int)Math.Min(600, (DateTime.Now - s_lastClick).TotalMilliseconds); // the first click's span overflows an int
            if (wait > 0)
            {
                Pump(wait);
            }
            XDo("mousemove " + screen.X + " " + screen.Y + " click 1");
            s_lastClick = DateTime.Now;
        }

        /// <summary>Real key presses, in xdotool's names (Return, Escape, Tab, a, 1 …), to the form that holds
        /// the focused control (or the active form).</summary>
        public static void Keys(params string[] keys)
        {
            Form target = Run(() =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.ContainsFocus && form != s_pump)
                    {
                        return form;
                    }
                }
                return Form.ActiveForm;
            });
            if (target != null)
            {
                Keys(target, keys);
            }
            else
            {
                XDo("key " + string.Join(" ", keys));
            }
        }

        /// <summary>Real key presses to a window: it is given the X input focus first, as the device gives it
        /// to a new form (Xvfb has no window manager to do so).</summary>
        public static void Keys(Form window, params string[] keys)
        {
            string handle = Run(() => window.Handle).ToInt64().ToString();
            for (int i = 0; i < 40 && XDo("windowfocus " + handle + " getwindowfocus") != handle; i++)
            {
                Pump(50);
            }
            XDo("key " + string.Join(" ", keys));
        }

        /// <summary>What a control shows on the real screen (the X display's pixels over its area), as a bitmap.</summary>
        public static Bitmap Shot(Control c)
        {
            return Run(() =>
            {
                Bitmap b = new Bitmap(c.Width, c.Height);
                using (Graphics g = Graphics.FromImage(b))
                    g.CopyFromScreen(c.PointToScreen(Point.Empty), Point.Empty, b.Size);
                return b;
            });
        }

        /// <summary>How many pixels of the area (all if empty), on the real screen over the control, match the test.</summary>
        public static int Count(Control c, Rectangle area, Func<Color, bool> test)
        {
            using (Bitmap shot = Shot(c))
            {
                int n = 0;
                area = area.IsEmpty ? new Rectangle(Point.Empty, shot.Size) : Rectangle.Intersect(area, new Rectangle(Point.Empty, shot.Size));
                for (int x = area.Left; x < area.Right; x++)
                    for (int y = area.Top; y < area.Bottom; y++)
                        if (test(shot.GetPixel(x, y))) n++;
                return n;
            }
        }

        /// <summary>Raw xdotool input (e.g. holding a modifier around a click); returns what it prints.</summary>
        public static string XDo(string arguments)
        {
            string output;
            using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(
                new System.Diagnostics.ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                output = process.StandardOutput.ReadToEnd().Trim();
                process.WaitForExit();
            }
            Pump(150);
            return output;
        }
    }
}
