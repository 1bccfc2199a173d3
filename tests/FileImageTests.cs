using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Sounds;
using Brimeto.SCS900.Framework.WorkflowArgs;
using Xunit;

namespace Brimeto.SCS900.UI.VGA.Tests
{
    /// <summary>File and folder browsing, camera, images and bitmap buttons, on the shown main form.</summary>
    public class FileImageTests : IDisposable
    {
        private readonly string m_dir;
        private readonly List<Control> m_placed = new List<Control>();

        public FileImageTests()
        {
            m_dir = Path.Combine(Path.GetTempPath(), "fit-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Ui.Run(() => { foreach (Control c in m_placed) { c.Parent.Controls.Remove(c); c.Dispose(); } });
            try { Directory.Delete(m_dir, true); } catch (IOException) { }
        }

        /// <summary>Puts a control on the main form as a dialog would lay it out (width given, RefreshDisplay).</summary>
        private T Place<T>(T control, int width = 600) where T : Control
        {
            VGAMainForm form = Ui.MainForm;
            Ui.Run(() =>
            {
                control.Location = new Point(10, 40);
                VGAUIBaseControl vga = (VGAUIBaseControl)(object)control;
                vga.MaximumSize = new Size(width, 440);
                form.Controls.Add(control);
                control.BringToFront();
                form.Activate();
                vga.RefreshDisplay();
                control.Refresh();
            });
            m_placed.Add(control);
            Ui.Pump(150);
            return control;
        }

        private static void DoubleClick(Control control, Point point)
        {
            Point screen = Ui.Run(() => control.PointToScreen(point));
            foreach (string args in new[] { "mousemove " + screen.X + " " + screen.Y, "click --repeat 2 --delay 80 1" })
                using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
                    p.WaitForExit();
            Ui.Pump(300);
        }

        private static Point Middle(Rectangle r)
        {
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        private void MakeFile(string name, long length)
        {
            using (FileStream f = File.Create(Path.Combine(m_dir, name)))
                f.SetLength(length);
        }

        private string MakePicture(string name, int w, int h)
        {
            string file = Path.Combine(m_dir, name);
            using (Bitmap b = new Bitmap(w, h))
            {
                using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.Red);
                b.Save(file, ImageFormat.Png);
            }
            return file;
        }

        /// <summary>The control's list view, once the first paint has filled it.</summary>
        private static ListView ListOf(Control c)
        {
            ListView list = Ui.Run(() => c.Controls.OfType<ListView>().First());
            Ui.WaitFor(() => list.Items.Count > 0);
            return list;
        }

        private static string[] Names(ListView list)
        {
            return Ui.Run(() => list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
        }

        // ---------------------------------------------------------------- 1. browse for a file

        [Fact]
        public void FileControl_ListsFoldersThenFilteredFiles_TapSelects_DoubleTapOpens()
        {
            Directory.CreateDirectory(Path.Combine(m_dir, "beta"));
            Directory.CreateDirectory(Path.Combine(m_dir, "Alpha"));
            MakeFile("small.txt", 10);
            MakeFile("plan.dxf", 3000);
            MakeFile("skip.log", 5);
            MakeFile(Path.Combine("beta", "inner.txt"), 2 * 1048576 + 7);
            List<FileControlSelectType> events = new List<FileControlSelectType>();
            var fc = (VGAFileControl)Ui.Run(() =>
            {
                var c = (VGAFileControl)Ui.Factory.CreateFileControl((e, path) => true);
                c.AddFilter(NLSmartString.FromFixedText("Text and DXF"), "*.txt;*.dxf");
                c.InitialPath = m_dir;
                c.OnSelectedItemChange += t => events.Add(t);
                return c;
            });
            Place(fc);
            ListView list = ListOf(fc);
            Ui.AssertNoErrors();

            Assert.Equal(new[] { "Alpha", "beta", "small.txt", "plan.dxf" }, Names(list));
            Assert.Equal(new[] { "", "", "10 bytes", "2 KB" }, Ui.Run(() => list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray()));

            Ui.Click(list, Ui.Run(() => Middle(list.Items[2].Bounds)));
            Assert.Equal(FileControlSelectType.FileChanged, Assert.Single(events));
            Assert.Equal(Path.Combine(m_dir, "small.txt"), Ui.Run(() => fc.SelectedFilePath));

            events.Clear();
            DoubleClick(list, Ui.Run(() => Middle(list.Items[1].Bounds)));
            Ui.WaitFor(() => list.Items.Count == 1);
            Assert.Equal(new[] { "inner.txt" }, Names(list));
            Assert.Equal("2 MB", Ui.Run(() => list.Items[0].SubItems[1].Text));
            Assert.Contains(FileControlSelectType.DirChanged, events);

            Ui.Run(() => fc.UpDirectory());
            Assert.Equal(4, Ui.Run(() => list.Items.Count));
            Ui.AssertNoErrors();
        }

        [Fact]
        public void FileControl_HeaderTapSortsFirstAscendingThenFlips_AndTypedNameGetsTheFilterExtension()
        {
            MakeFile("b.txt", 3000);
            MakeFile("a.txt", 20);
            MakeFile("C.txt", 100);
            Directory.CreateDirectory(Path.Combine(m_dir, "dir"));
            var fc = (VGAFileControl)Ui.Run(() =>
            {
                var c = (VGAFileControl)Ui.Factory.CreateFileControl((e, path) => true);
                c.AddFilter(NLSmartString.FromFixedText("Text"), "*.txt");
                c.InitialPath = m_dir;
                return c;
            });
            Place(fc);
            ListView list = ListOf(fc);
            Func<int, Point> header = col => Ui.Run(() =>
            {
                int x = 0;
                for (int i = 0; i < col; i++) x += list.Columns[i].Width;
                return new Point(x + list.Columns[col].Width / 2, list.Items[0].Bounds.Top / 2);
            });

            Ui.Click(list, header(0));
            Assert.Equal(new[] { "a.txt", "b.txt", "C.txt", "dir" }, Names(list));
            Ui.Click(list, header(0));
            Assert.Equal(new[] { "dir", "C.txt", "b.txt", "a.txt" }, Names(list));
            // the size column: the folder (no size) first when ascending, then by number of bytes
            Ui.Click(list, header(1));
            Assert.Equal(new[] { "dir", "a.txt", "C.txt", "b.txt" }, Names(list));
            Assert.Equal(new[] { "Filename", "FileSize", "FileType", "ModifiedDate" }.Length, Ui.Run(() => list.Columns.Count));

            Ui.Run(() => fc.SelectedFileName = "report");
            Assert.Equal(Path.Combine(m_dir, "report.txt"), Ui.Run(() => fc.SelectedFilePath));
            Ui.Run(() => fc.SelectedFileName = "report.csv");
            Assert.Equal(Path.Combine(m_dir, "report.csv"), Ui.Run(() => fc.SelectedFilePath));
            Ui.AssertNoErrors();
        }

        // ---------------------------------------------------------------- 3. select-file field

        [Fact]
        public void SelectFileControl_TapOnTheNameBoxAsksToBrowse_AndShowsTheChosenName()
        {
            string chosen = Path.Combine(m_dir, "design.ttm");
            int browsed = 0;
            var sf = (VGASelectFileControl)Ui.Run(() =>
            {
                var c = (VGASelectFileControl)Ui.Factory.CreateSelectFileControl();
                c.LabelText = NLSmartString.FromFixedText("Design");
                c.BrowseHandler += sender => { browsed++; ((VGASelectFileControl)sender).SelectedFilePath = chosen; };
                return c;
            });
            Place(sf);
            Control box = Ui.Run(() => sf.Controls.OfType<ClickableTextBox>().First());

            Ui.Pump(600);
            Ui.Click(box, new Point(10, 10));
            Ui.WaitFor(() => browsed == 1);
            Assert.Equal("design.ttm", Ui.Run(() => box.Text));
            Assert.Equal(chosen, Ui.Run(() => sf.SelectedFilePath));
            Ui.Run(() => { box.KeyDown += (s1, e1) => Console.WriteLine("KD " + e1.KeyCode); box.KeyPress += (s1, e1) => Console.WriteLine("KP " + (int)e1.KeyChar); });
            Console.WriteLine("FOCUSED " + Ui.Run(() => box.Focused) + " active " + Ui.Run(() => Form.ActiveForm) + " en " + Ui.Run(() => box.Enabled));
            Ui.Keys("Return");
            Console.WriteLine("after return " + browsed);
            Ui.Keys("space");
            Console.WriteLine("after space " + browsed);
            Ui.Keys("space");
            Console.WriteLine("after space " + browsed);
            Assert.Equal(2, browsed);
            Ui.Keys("a");
            Assert.Equal(2, browsed);
            Ui.AssertNoErrors();
        }

        // ---------------------------------------------------------------- 4. take a picture

        [Fact]
        public void CameraControl_TakesARealPicture_PreviewsItFitted_AndGoesBackToTheStream()
        {
            string file = Path.Combine(m_dir, "snap.png");
            List<string> taken = new List<string>();
            var cam = (VGACameraControl)Ui.Run(() =>
            {
                var c = (VGACameraControl)Ui.Factory.CreateCameraControl();
                c.PictureTaken += (s, e) => taken.Add(e.Filename);
                return c;
            });
            Place(cam);
            Assert.IsType<EmulatedCamera>(cam.Camera);

            bool completed = false;
            Assert.True(Ui.Run(() => cam.StartTakingPicture(file, ImageFormat.Png, out completed)));
            Assert.True(completed);
            Assert.Equal(new[] { file }, taken);
            var sounds = (StandInSoundManager)BaseUIControlFactory.Instance.Application.SoundManager;
            Assert.Equal(SoundType.CameraSnap, sounds.Played.Last());
            using (Image img = Image.FromFile(file))
            {
                Assert.Equal(ImageFormat.Png.Guid, img.RawFormat.Guid);
                Assert.Equal(new Size(640, 480), img.Size);
            }

            Ui.Run(() => cam.EnterPreviewMode(file));
            Assert.True(Ui.Run(() => cam.IsInSnapshotPreviewMode));
            Size client = Ui.Run(() => cam.ClientSize);
            Size shown = Ui.Run(() => cam.Controls.OfType<PictureBox>().First().Size);
            Assert.True(shown.Width <= client.Width && shown.Height <= client.Height);
            Assert.True(shown.Width == client.Width || shown.Height == client.Height);
            Assert.Equal(640.0 / 480, (double)shown.Width / shown.Height, 1);

            Assert.True(Ui.Run(() => cam.ExitSnapshotPreviewMode()));
            Assert.False(Ui.Run(() => cam.IsInSnapshotPreviewMode));
            Ui.Pump(200);
            Ui.AssertNoErrors();
        }

        // ---------------------------------------------------------------- 5. view an image

        [Fact]
        public void ViewImageControl_ShowsThePictureZoomed_AndClears()
        {
            string file = MakePicture("photo.png", 200, 100);
            var view = (VGAViewImageControl)Ui.Run(() => (VGAViewImageControl)Ui.Factory.CreateViewImageControl());
            Place(view);
            Assert.Equal(456, Ui.Run(() => view.Height));

            Assert.True(Ui.Run(() => view.SetImage(file)));
            Ui.Run(() => view.Refresh());
            PictureBox box = Ui.Run(() => view.Controls.OfType<PictureBox>().First());
            Assert.Equal(PictureBoxSizeMode.Zoom, Ui.Run(() => box.SizeMode));
            Assert.Equal(new Size(200, 100), Ui.Run(() => box.Image.Size));
            Assert.Equal(Ui.Run(() => view.Size), Ui.Run(() => box.Size));

            Ui.Run(() => view.ClearImage());
            Ui.Run(() => view.Refresh());
            Ui.Pump(100);
            Ui.AssertNoErrors();
        }

        // ---------------------------------------------------------------- 6. bitmap controls

        [Fact]
        public void ClickableBitmap_ATapOnAnEnabledRegionRaisesItsEvent_ADisabledOneDoesNot()
        {
            int clicks0 = 0, clicks1 = 0;
            var ctl = (VGAClickableBitmapControl)Ui.Run(() =>
            {
                Func<Color, NLSmartBitmap> img = c => new NLSmartBitmap(60, 40, c);
                var regions = new[]
                {
                    new NLBitmapRegion(img(Color.Gold), new[] { img(Color.Blue) }, new Point(10, 10), 0, true),
                    new NLBitmapRegion(img(Color.Gold), new[] { img(Color.Green) }, new Point(100, 10), 0, false),
                };
                var bmp = new NLSmartClickableBitmap(new Bitmap(200, 80), "pad", null, regions);
                var c2 = (VGAClickableBitmapControl)Ui.Factory.CreateClickableBitmapControl(bmp, "pad");
                c2.SetRegionClickEventHandler(0, (s, e) => clicks0++);
                c2.SetRegionClickEventHandler(1, (s, e) => clicks1++);
                return c2;
            });
            Place(ctl);
            Control[] parts = Ui.Run(() => ctl.Controls.Cast<Control>().ToArray());

            Ui.Pump(600);
            Ui.Click(parts[0], new Point(20, 20));
            Ui.Pump(600);
            Ui.Click(parts[1], new Point(20, 20));
            Assert.Equal(1, clicks0);
            Assert.Equal(0, clicks1);
            Ui.AssertNoErrors();
        }

        // ---------------------------------------------------------------- 7. bitmap buttons

        [Fact]
        public void BitmapButtons_FromTheFactory_ShowTheirImage_AndATapRaisesClick()
        {
            int clicks = 0;
            var buttons = Ui.Run(() => new IGCBitmapButtonControl[]
            {
                Ui.Factory.CreateBitmapButtonControl(UIBitmapButton.Help),
                Ui.Factory.CreatePointListButtonControl(),
                Ui.Factory.CreateReverseLineButtonControl(),
                Ui.Factory.CreateEnterButton(),
                Ui.Factory.CreateUpButton(),
            });
            Assert.DoesNotContain(null, buttons);
            VGABitmapButton first = (VGABitmapButton)buttons[0];
            Ui.Run(() => first.Click += (s, e) => clicks++);
            Place(first);
            Assert.Equal(Ui.Run(() => first.Image.Size), Ui.Run(() => first.Size));
            Ui.Pump(600);
            Ui.Click(first, new Point(5, 5));
            Assert.Equal(1, clicks);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void StickyButton_ShowsGoldWhileTheHostHoldsItPressed_AndATapRaisesClick()
        {
            int clicks = 0;
            var b = (VGAStickyBitmapButton)Ui.Run(() =>
            {
                Action<NLSmartBitmap> changeBitmap;
                var button = (VGAStickyBitmapButton)Ui.Factory.CreateCurvePointButton(out changeBitmap);
                // art drawn on the map-button background, as the device's images are
                changeBitmap(new NLSmartBitmap(button.Width, button.Height, GUISettings.MapButtonBackgroundColor));
                ((IGCBitmapButtonControl)button).Click += (s, e) => clicks++;
                return button;
            });
            Place(b);
            Assert.NotEqual(Color.Gold.ToArgb(), Ui.Run(() => Pixel(b, 2, 2)));
            Ui.Run(() => b.Pressed = true);
            Assert.Equal(Color.Gold.ToArgb(), Ui.Run(() => Pixel(b, 2, 2)));
            Ui.Pump(600);
            Ui.Click(b, new Point(5, 5));
            Assert.Equal(1, clicks);
            Assert.True(Ui.Run(() => b.Pressed));
            Ui.Run(() => b.Pressed = false);
            Assert.NotEqual(Color.Gold.ToArgb(), Ui.Run(() => Pixel(b, 2, 2)));
            Ui.AssertNoErrors();
        }

        private static int Pixel(Control c, int x, int y)
        {
            using (Bitmap bmp = new Bitmap(c.Width, c.Height))
            {
                c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
                return bmp.GetPixel(x, y).ToArgb();
            }
        }
    }
}
