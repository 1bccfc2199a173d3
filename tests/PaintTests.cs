// Painting under Mono (issue P10).
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brimeto.Notelib;
using Xunit;

namespace Brimeto.SCS900.UI.VGA.Tests
{
    public class PaintTests
    {
        private static void Shot(string file)
        {
            using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("import", "-window root " + file) { UseShellExecute = false }))
                p.WaitForExit();
        }

        [System.Runtime.InteropServices.DllImport("libX11")]
        static extern int XGetGeometry(IntPtr display, IntPtr d, out IntPtr root, out int x, out int y, out int w, out int h, out int bw, out int depth);
        static IntPtr XDisp() { return (IntPtr)typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetProperty("Display", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null); }

        [Fact]
        public void Probe2()
        {
            Form f = null; Label a = null, b = null, c = null;
            Ui.Run(() => { f = new Form { Bounds = new Rectangle(0, 0, 400, 300), BackColor = Color.Red, StartPosition = FormStartPosition.Manual };
                a = new Label { Text = "huge then small", Bounds = new Rectangle(10, 10, 300, 24), BackColor = Color.White };
                b = new Label { Text = "zero then small", Bounds = new Rectangle(10, 50, 300, 24), BackColor = Color.White };
                c = new Label { Text = "plain", Bounds = new Rectangle(10, 90, 300, 24), BackColor = Color.White };
                f.Controls.AddRange(new Control[] { a, b, c }); f.Show(); });
            Ui.Pump(300);
            Ui.Run(() => { a.Height = int.MaxValue; b.Height = 0; });
            Ui.Pump(300);
            Ui.Run(() => { a.Height = 24; b.Height = 24; });
            Ui.Pump(300);
            Shot("/tmp/p10/probe2.png");
            Ui.Run(() => f.Close());
        }

        [Fact]
        public void Probe()
        {
            VGAMainForm main = Ui.MainForm;
            Ui.Begin(() => Ui.Factory.ShowMessageBox(NLSmartString.FromFixedText("Delete the point?"), MessageBoxType.YesNo));
            Ui.WaitFor(() => Ui.Factory.IsShowingMessageBox());
            Ui.Pump(500);
            Shot("/tmp/p10/mb.png");
            string info = Ui.Run(() => {
                var mb = Application.OpenForms.OfType<VGAMessageBox>().First(f => f.Visible);
                var sb = new System.Text.StringBuilder();
                Action<Control, string> dump = null;
                var ht = typeof(Control).Assembly.GetType("System.Windows.Forms.Hwnd");
                var ofh = ht.GetMethod("ObjectFromHandle", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                Func<object, string, object> F = (o, n) => ht.GetField(n, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(o);
                dump = (c, ind) => { object h = ofh.Invoke(null, new object[] { c.Handle }); sb.AppendLine(ind + c.GetType().Name + " " + c.Name + " " + c.Bounds + " vis=" + c.Visible + " mapped=" + F(h, "mapped") + " zero=" + F(h, "zero_sized") + " hvis=" + F(h, "visible") + " ep=" + F(h, "expose_pending") + " w=" + F(h, "width") + "x" + F(h, "height") + " whole=0x" + ((IntPtr)F(h, "whole_window")).ToString("x") + " client=0x" + ((IntPtr)F(h, "client_window")).ToString("x")); foreach (Control k in c.Controls) dump(k, ind + "  "); };
                dump(mb, "");
                for (object h = ofh.Invoke(null, new object[] { mb.Handle }); h != null; h = F(h, "parent"))
                {
                    Control owner = Control.FromHandle((IntPtr)ht.GetProperty("Handle").GetValue(h));
                    sb.AppendLine("chain: " + (owner == null ? "?" : owner.GetType().Name + " " + owner.Name + " vis=" + owner.Visible) + " mapped=" + F(h, "mapped") + " zero=" + F(h, "zero_sized") + " hvis=" + F(h, "visible") + " w=" + F(h, "width") + "x" + F(h, "height"));
                }
                return sb.ToString();
            });
            System.IO.File.WriteAllText("/tmp/p10/tree.txt", info);
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(info, "(whole|client)=(0x[0-9a-f]+)"))
                using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("sh", "-c 'xwininfo -id " + m.Groups[2].Value + " | grep -E \"Window id|Width|Height|Map State|Absolute\" >> /tmp/p10/xwin.txt'") { UseShellExecute = false }))
                    p.WaitForExit();
            int paints = 0;
            Ui.Run(() => { var mb = Application.OpenForms.OfType<VGAMessageBox>().First(f => f.Visible); foreach (Control c in mb.Controls[0].Controls) c.Paint += (s, e) => { paints++; System.IO.File.AppendAllText("/tmp/p10/paint.txt", ((Control)s).Name + " clip=" + e.ClipRectangle + "\n"); };
              using (var b = new Bitmap(mb.Width, mb.Height)) { mb.DrawToBitmap(b, new Rectangle(0, 0, mb.Width, mb.Height)); b.Save("/tmp/p10/dtb.png"); }
              var sl0 = (VGAUIStaticTextControl)mb.Controls[0].Controls["statusLabel"];
              sl0.label.Paint += (s, e) => System.IO.File.AppendAllText("/tmp/p10/paint.txt", "inner label clip=" + e.ClipRectangle + " gclip=" + e.Graphics.ClipBounds + " vis=" + e.Graphics.VisibleClipBounds + "\n");
              mb.Invalidate(true); typeof(Control).GetMethod("DisposeBackBuffer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(sl0.label, null); sl0.label.Refresh();
              foreach (Control c in new Control[] { sl0.label, sl0, mb.Controls[0], mb.Controls[0].Controls["noButton"] }) {
                var bbf = typeof(Control).GetField("backbuffer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                object bb = bbf.GetValue(c);
                string g = "none";
                if (bb != null) { object pm = bb.GetType().GetField("back_buffer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(bb);
                  IntPtr root; int x, y, w, h, bw, d; int ok = XGetGeometry(XDisp(), (IntPtr)pm, out root, out x, out y, out w, out h, out bw, out d); g = "pm=0x" + ((IntPtr)pm).ToString("x") + " ok=" + ok + " " + w + "x" + h + " depth=" + d; }
                IntPtr r2; int x2, y2, w2, h2, bw2, d2; XGetGeometry(XDisp(), c.Handle, out r2, out x2, out y2, out w2, out h2, out bw2, out d2);
                System.IO.File.AppendAllText("/tmp/p10/paint.txt", c.Name + " handle=0x" + c.Handle.ToString("x") + " " + w2 + "x" + h2 + " d=" + d2 + " backbuffer " + g + "\n"); } Control tl = mb.Controls[0].Controls["titleLabel"]; tl.Refresh();
              using (var b = new Bitmap(tl.Width, tl.Height)) { tl.DrawToBitmap(b, new Rectangle(0, 0, tl.Width, tl.Height)); b.Save("/tmp/p10/title-dtb.png"); }
              var sl = (VGAUIStaticTextControl)mb.Controls[0].Controls["statusLabel"];
              using (var b = new Bitmap(sl.Width, sl.Height)) { sl.DrawToBitmap(b, new Rectangle(0, 0, sl.Width, sl.Height)); b.Save("/tmp/p10/status-dtb.png"); }
              using (var b = new Bitmap(sl.label.Width, sl.label.Height)) { sl.label.DrawToBitmap(b, new Rectangle(0, 0, sl.label.Width, sl.label.Height)); b.Save("/tmp/p10/label-dtb.png"); }
              System.IO.File.AppendAllText("/tmp/p10/paint.txt", "title fore=" + tl.ForeColor + " font=" + tl.Font + " text=" + tl.Text + "; label fore=" + sl.label.ForeColor + " back=" + sl.label.BackColor + " font=" + sl.label.Font + " text=" + sl.label.Text + "\n");
              var gs = typeof(Control).GetMethod("GetStyle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
              System.IO.File.AppendAllText("/tmp/p10/paint.txt", "dbl title=" + gs.Invoke(tl, new object[] { ControlStyles.OptimizedDoubleBuffer }) + " status=" + gs.Invoke(mb.Controls[0].Controls["statusLabel"], new object[] { ControlStyles.OptimizedDoubleBuffer }) + " panel=" + gs.Invoke(mb.Controls[0], new object[] { ControlStyles.OptimizedDoubleBuffer }) + "\n"); System.IO.File.AppendAllText("/tmp/p10/paint.txt", "after refresh " + paints + "\n"); });
            Ui.Pump(300);
            Shot("/tmp/p10/mb2.png");
            using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("sh", "-c 'xwininfo -root -tree > /tmp/p10/tree-x.txt'") { UseShellExecute = false })) p.WaitForExit();
            lock (Ui.Errors) System.IO.File.WriteAllText("/tmp/p10/errors.txt", string.Join("\n----\n", Ui.Errors.Select(e => e.ToString())));
            Ui.Keys("Escape");
        }
    }
}
