/*
 * Exercises the file, folder, select-file, camera, image-view, bitmap and bitmap-button controls
 * by building each through the UI factory and adding it to the live main form. Each test does its
 * work on the UI thread through Ui.Run, then checks control state, raised events and screenshot
 * pixels. Each test instance gets its own temporary folder of generated files and pictures. Every
 * placed control is recorded so Dispose can take it off the form and free it. Any errors the
 * controls report are cleared at the start and checked with Ui.AssertNoErrors at the end.
 */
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
using Brimeto.SCS900.Resources;
using Xunit;

namespace Brimeto.SCS900.UI.VGA.Tests
{
    /// <summary>File and folder browsing, camera, images and bitmap buttons, on the shown main form.</summary>
    public class FileImageTests : IDisposable
    {
        /// <summary>
        /// Per-instance scratch folder under the system temp path, holding only the files a test
        /// makes, so listings are exactly what the test expects.
        /// </summary>
        private readonly string m_dir;
        /// <summary>
        /// Every control Place added to the form, in placing order; Dispose removes and disposes
        /// each one.
        /// </summary>
        private readonly List<Control> m_placed = new List<Control>();

        public FileImageTests()
        {
            // The name is "fit-" plus the first 8 hex digits of a new GUID, e.g. "fit-3f2a9c1b",
            // so no two instances share a folder.
            m_dir = Path.Combine(Path.GetTempPath(), "fit-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(m_dir);
            // The shared error list is cleared under a lock on itself, so AssertNoErrors later
            // sees only errors raised during this test.
            lock (Ui.Errors) Ui.Errors.Clear(); // what earlier tests' controls threw is theirs
        }

        public void Dispose()
        {
            // Removal runs on the UI thread because the form's control collection belongs to it;
            // each control is taken off its parent before it is disposed.
            Ui.Run(() => { foreach (Control c in m_placed) { c.Parent.Controls.Remove(c); c.Dispose(); } });
            // The recursive delete may fail if a file is still open, for example a picture the
            // camera or viewer loaded; such an IOException is swallowed so cleanup never fails the
            // test.
            try { Directory.Delete(m_dir, true); } catch (IOException) { }
        }

        /// <summary>Creates controls (as the host does, through the factory) and puts them on the main form
        /// in the same turn of the UI thread, laid out as a dialog lays them out (width given, RefreshDisplay).</summary>
        private T Place<T>(Func<T> create, int width = 600)
        {
            // The form is read before entering Ui.Run so the lambda only touches it on the UI
            // thread.
            VGAMainForm form = Ui.MainForm;
            T created = Ui.Run(() =>
            {
                T result = create();
                // T is either one control or a Control[]; a single result is cast through object
                // because T has no constraint, then wrapped in a one-element array so both cases
                // share the loop.
                foreach (Control control in (result as Control[]) ?? new[] { (Control)(object)result })
                {
                    // Every control goes to the same spot, so several placed together overlap
                    // unless a test moves them.
                    control.Location = new Point(10, 40);
                    VGAUIBaseControl vga = (VGAUIBaseControl)control;
                    // Each control must be a VGAUIBaseControl, or the cast throws; the maximum
                    // size carries the width a dialog would give, with height capped at 440.
                    vga.MaximumSize = new Size(width, 440);
                    form.Controls.Add(control);
                    control.BringToFront();
                    // RefreshDisplay runs after the control is on the form, so its layout sees its
                    // parent.
                    vga.RefreshDisplay();
                    m_placed.Add(control);
                }
                // Activating and refreshing the form brings it forward and redraws it with the new
                // controls before any screenshot or simulated tap.
                form.Activate();
                form.Refresh();
                return result;
            });
            // Pumping happens after Ui.Run returns, letting the UI thread paint before the test
            // reads pixels or list items.
            Ui.Pump(150);
            return created;
        }

        /// <summary>A real double tap.</summary>
        private static void DoubleClick(Control control, Point point)
        {
            // Time is let pass first, so an earlier single tap on the same control is not joined
            // to these two clicks.
            Ui.Pump(600);
            Point screen = Ui.Run(() => control.PointToScreen(point));
            // The command string moves the pointer to the screen point and clicks button 1 twice,
            // 80 ms apart, which the control receives as real input.
            Ui.XDo("mousemove " + screen.X + " " + screen.Y + " click --repeat 2 --delay 80 1");
            Ui.Pump(150);
        }

        private static Point Middle(Rectangle r)
        {
            // Integer halves round down, e.g. Rectangle(10, 20, 101, 30) gives (60, 35).
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        private void MakeFile(string name, long length)
        {
            // SetLength gives the file its exact byte count without writing content, so the size
            // column can be checked against known lengths.
            using (FileStream f = File.Create(Path.Combine(m_dir, name)))
                f.SetLength(length);
        }

        private string MakePicture(string name, int w, int h)
        {
            string file = Path.Combine(m_dir, name);
            // The picture is solid red at the given size and saved as PNG, so the viewer's loaded
            // image size can be compared exactly.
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
            // The first ListView among the control's direct children is taken.
            ListView list = Ui.Run(() => c.Controls.OfType<ListView>().First());
            // Waits until the control has filled its list, so callers can index items straight
            // away.
            Ui.WaitFor(() => list.Items.Count > 0);
            return list;
        }

        /// <summary>The middle of a column's header.</summary>
        private static Point Header(ListView list, int col)
        {
            // The x coordinate adds the widths of the columns to the left, then half of this
            // column's width; e.g. widths 200 and 100 with col 1 give x = 250. The y coordinate is
            // half the first row's top, which lies inside the header band above the rows.
            return Ui.Run(() =>
            {
                int x = 0;
                for (int i = 0; i < col; i++) x += list.Columns[i].Width;
                return new Point(x + list.Columns[col].Width / 2, list.Items[0].Bounds.Top / 2);
            });
        }

        private static string[] Names(ListView list)
        {
            // Item texts in display order, read on the UI thread, so sort and filter results
            // compare as one array.
            return Ui.Run(() => list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
        }

        // ---------------------------------------------------------------- browse for a file

        [Fact]
        public void FileControl_ListsFoldersThenFilteredFiles_TapSelects_DoubleTapOpens()
        {
            // "beta" and "Alpha" differ in case so the listing shows whether names are ordered
            // without regard to case.
            Directory.CreateDirectory(Path.Combine(m_dir, "beta"));
            Directory.CreateDirectory(Path.Combine(m_dir, "Alpha"));
            MakeFile("small.txt", 10);
            MakeFile("plan.DXF", 3000); // the filter's extension in another case: the device's file system matched without case
            MakeFile("skip.log", 5);
            // 2 * 1048576 + 7 bytes inside "beta" is listed only once that folder is opened, and
            // is shown in megabytes.
            MakeFile(Path.Combine("beta", "inner.txt"), 2 * 1048576 + 7);
            List<FileControlSelectType> events = new List<FileControlSelectType>();
            var fc = (VGAFileControl)Place(() =>
            {
                var c = (VGAFileControl)Ui.Factory.CreateFileControl((e, path) => true);
                c.AddFilter(NLSmartString.FromFixedText("Text and DXF"), "*.txt;*.dxf");
                c.InitialPath = m_dir;
                // Each selection change type is recorded, so a test can count events per action.
                c.OnSelectedItemChange += t => events.Add(t);
                return c;
            });
            ListView list = ListOf(fc);
            // Nothing may have failed while the control built and painted its first listing.
            Ui.AssertNoErrors();
            // Its labels, lines taller than the labels, show clipped on the screen.
            foreach (string label in new[] { "mFilenameLabel", "mFilterLabel" })
                Assert.True(Ui.Count(Ui.Run(() => fc.Controls.Find(label, true)[0]), Rectangle.Empty, c => c.GetBrightness() < 0.4f) > 20, label + " not on the screen");

            // Folders come first, then files; "Alpha" sorts before "beta" without regard to case,
            // and skip.log is left out because it matches neither pattern.
            Assert.Equal(new[] { "Alpha", "beta", "small.txt", "plan.DXF" }, Names(list));
            // Folders have no size text. 10 bytes shows as bytes; 3000 bytes is 2.93 KB, expected
            // as "2 KB", so sizes show in whole units rounded down.
            Assert.Equal(new[] { "", "", "10 bytes", "2 KB" }, Ui.Run(() => list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray()));

            // A single tap on row 2 (small.txt) must raise exactly one FileChanged and make that
            // file the selected path.
            Ui.Click(list, Ui.Run(() => Middle(list.Items[2].Bounds)));
            Assert.Equal(FileControlSelectType.FileChanged, Assert.Single(events));
            Assert.Equal(Path.Combine(m_dir, "small.txt"), Ui.Run(() => fc.SelectedFilePath));

            events.Clear();
            // Double-tapping row 1, the "beta" folder, opens it; the wait covers the list
            // refilling with the one file inside.
            DoubleClick(list, Ui.Run(() => Middle(list.Items[1].Bounds)));
            Ui.WaitFor(() => list.Items.Count == 1);
            Assert.Equal(new[] { "inner.txt" }, Names(list));
            // 2 MB plus 7 bytes shows as "2 MB", rounded down like the KB case.
            Assert.Equal("2 MB", Ui.Run(() => list.Items[0].SubItems[1].Text));
            Assert.Contains(FileControlSelectType.DirChanged, events);

            // A typed name that does not exist still gives a path, joined to the folder now shown.
            Ui.Run(() => fc.SelectedFileName = "new.txt");
            Assert.Equal(Path.Combine(m_dir, "beta", "new.txt"), Ui.Run(() => fc.SelectedFilePath));
            // Going up returns to the test folder, whose listing again has two folders and two
            // files.
            Ui.Run(() => fc.UpDirectory());
            Assert.Equal(4, Ui.Run(() => list.Items.Count));
            // an existing file set by the program is the one read back, its name in the box
            Ui.Run(() => fc.SelectedFilePath = Path.Combine(m_dir, "beta", "inner.txt"));
            Assert.Equal(Path.Combine(m_dir, "beta", "inner.txt"), Ui.Run(() => fc.SelectedFilePath));
            Assert.Equal("inner.txt", Ui.Run(() => fc.SelectedFileName));
            Ui.AssertNoErrors();
        }

        [Fact]
        public void FileControl_HeaderTapSortsFirstAscendingThenFlips_AndTypedNameGetsTheFilterExtension()
        {
            // Sizes 3000, 20 and 100 are in an order unlike the name order, so name and size sorts
            // give different results.
            MakeFile("b.txt", 3000);
            MakeFile("a.txt", 20);
            MakeFile("C.txt", 100);
            Directory.CreateDirectory(Path.Combine(m_dir, "dir"));
            var fc = (VGAFileControl)Place(() =>
            {
                var c = (VGAFileControl)Ui.Factory.CreateFileControl((e, path) => true);
                c.AddFilter(NLSmartString.FromFixedText("Text"), "*.txt");
                c.InitialPath = m_dir;
                return c;
            });
            ListView list = ListOf(fc);
            // Header(list, col) is evaluated on each tap, so it uses the column widths at that
            // time.
            Func<int, Point> header = col => Header(list, col);

            Ui.Click(list, header(0));
            // The first tap on the name header sorts ascending without regard to case, with the
            // folder placed among the files by name ("dir" after "C.txt").
            Assert.Equal(new[] { "a.txt", "b.txt", "C.txt", "dir" }, Names(list));
            Ui.Click(list, header(0));
            // A second tap on the same header reverses the order.
            Assert.Equal(new[] { "dir", "C.txt", "b.txt", "a.txt" }, Names(list));
            // the size column: the folder (no size) first when ascending, then by number of bytes
            Ui.Click(list, header(1));
            // Ascending by size: the folder with no size first, then 20, 100 and 3000 bytes.
            Assert.Equal(new[] { "dir", "a.txt", "C.txt", "b.txt" }, Names(list));
            // each header stands over its own data: the size column is the one sorted by size
            Assert.Equal(new[] { SCS900Strings.Col_Filename.ToString(), SCS900Strings.Col_FileSize.ToString(), SCS900Strings.Col_FileType.ToString(), SCS900Strings.Col_ModifiedDate.ToString() },
                Ui.Run(() => list.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray()));

            // A name with no extension gets the filter's ".txt" added.
            Ui.Run(() => fc.SelectedFileName = "report");
            Assert.Equal(Path.Combine(m_dir, "report.txt"), Ui.Run(() => fc.SelectedFilePath));
            // A name that already has an extension keeps it, even one the filter does not list.
            Ui.Run(() => fc.SelectedFileName = "report.csv");
            Assert.Equal(Path.Combine(m_dir, "report.csv"), Ui.Run(() => fc.SelectedFilePath));
            Ui.AssertNoErrors();
        }

        // ---------------------------------------------------------------- browse for a folder

        [Fact]
        public void FolderControl_ListsSubfolders_DoubleTapOpens_UpGoesBack_ADriveChangeListsThatDrive()
        {
            // Two folders, one with a subfolder, and one file; only folders are expected in the
            // list.
            Directory.CreateDirectory(Path.Combine(m_dir, "b"));
            Directory.CreateDirectory(Path.Combine(m_dir, "A", "inner"));
            MakeFile("file.txt", 1);
            List<FileControlSelectType> events = new List<FileControlSelectType>();
            var fc = (VGAFolderControl)Place(() =>
            {
                var c = (VGAFolderControl)Ui.Factory.CreateFolderControl();
                // The folder control takes its starting folder through SelectedFilePath.
                c.SelectedFilePath = m_dir;
                c.OnSelectedItemChange += t => events.Add(t);
                return c;
            });
            ListView list = ListOf(fc);

            // Tapping the name header sorts ascending, giving "A" before "b" without regard to
            // case; "file.txt" is not listed.
            Ui.Click(list, Header(list, 0));
            Assert.Equal(new[] { "A", "b" }, Names(list));
            // each header names what is under it: the name first, the folder's date under "Modified", drawn on screen
            string[] headers = Ui.Run(() => list.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray());
            // The Modified column is located by its header text, so the check does not depend on
            // column order past the first.
            int modified = Array.IndexOf(headers, SCS900Strings.Col_ModifiedDate.ToString());
            Assert.Equal(SCS900Strings.Col_Filename.ToString(), headers[0]);
            // The cell text must equal the folder's last-write time formatted with
            // DateTime.ToString in the current culture.
            Assert.Equal(Directory.GetLastWriteTime(Path.Combine(m_dir, "A")).ToString(), Ui.Run(() => list.Items[0].SubItems[modified].Text));
            // The date cell's rectangle: x is the sum of widths of the columns before Modified, y
            // and height are those of the first row.
            Rectangle date = Ui.Run(() => new Rectangle(list.Columns.Cast<ColumnHeader>().Take(modified).Sum(c => c.Width), list.Items[0].Bounds.Y, list.Columns[modified].Width, list.Items[0].Bounds.Height));
            // Along the cell's middle line, clipped to the screenshot width, at least one pixel
            // must be dark, meaning the date was drawn rather than left blank.
            using (Bitmap shot = Ui.Shot(list))
                Assert.Contains(Enumerable.Range(date.X, date.Width).Where(x => x < shot.Width), x => shot.GetPixel(x, date.Y + date.Height / 2).GetBrightness() < 0.4f);
            // A single tap on folder "A" must raise exactly one VALID_FOLDER event.
            Ui.Click(list, Ui.Run(() => Middle(list.Items[0].Bounds)));
            Assert.Equal(FileControlSelectType.VALID_FOLDER, Assert.Single(events));
            // The double tap opens "A", whose only entry is "inner", and the selected path becomes
            // that folder.
            DoubleClick(list, Ui.Run(() => Middle(list.Items[0].Bounds)));
            Ui.WaitFor(() => list.Items.Count == 1 && list.Items[0].Text == "inner");
            Assert.Equal(Path.Combine(m_dir, "A"), Ui.Run(() => fc.SelectedFilePath));

            // The up button is found among the direct children by its event id.
            VGABitmapButton up = Ui.Run(() => fc.Controls.OfType<VGABitmapButton>().First(b => b.EventID == "folderUpButton"));
            Ui.Click(up, new Point(20, 20));
            // After going up, the path comes back with a trailing directory separator, and the
            // list again shows the two folders.
            Assert.Equal(m_dir + Path.DirectorySeparatorChar, Ui.Run(() => fc.SelectedFilePath));
            Assert.Equal(2, Ui.Run(() => list.Items.Count));

            // the drive selector's first drive is the root of the storage
            VGADriveComboBoxControl drives = Ui.Run(() => fc.Controls.OfType<VGADriveComboBoxControl>().First());
            // Another drive is selected first, so the next assignment is a change of drive to the
            // root.
            Ui.Run(() => drives.SelectedDrive = "\\SmartDrive");
            Ui.Run(() => drives.SelectedDrive = Path.DirectorySeparatorChar.ToString());
            Assert.Equal(Path.DirectorySeparatorChar.ToString(), Ui.Run(() => fc.SelectedFilePath));
            // Selecting the root lists the root's folders, and a folder named "tmp" is expected
            // among them.
            Assert.Contains("tmp", Names(list));
            Ui.AssertNoErrors();
        }

        // ---------------------------------------------------------------- select-file field

        [Fact]
        public void SelectFileControl_ATapOnTheNameBoxAsksToBrowse_AndTheBoxShowsTheChosenName()
        {
            // The chosen file does not need to exist; only its name and path are checked.
            string chosen = Path.Combine(m_dir, "design.ttm");
            int browsed = 0;
            var sf = (VGASelectFileControl)Place(() =>
            {
                var c = (VGASelectFileControl)Ui.Factory.CreateSelectFileControl();
                c.LabelText = NLSmartString.FromFixedText("Design");
                // The browse handler counts calls and sets the path on the sender, as a host's
                // browse dialog would.
                c.BrowseHandler += sender => { browsed++; ((VGASelectFileControl)sender).SelectedFilePath = chosen; };
                return c;
            });
            // The name box is the first ClickableTextBox among the control's direct children.
            Control box = Ui.Run(() => sf.Controls.OfType<ClickableTextBox>().First());

            Ui.Click(box, new Point(10, 10));
            // Tapping the box must run the browse handler exactly once.
            Ui.WaitFor(() => browsed == 1);
            // The box shows only the file name, while SelectedFilePath keeps the full path.
            Assert.Equal("design.ttm", Ui.Run(() => box.Text));
            Assert.Equal(chosen, Ui.Run(() => sf.SelectedFilePath));
            Ui.AssertNoErrors();
        }

        [Fact]
        public void SelectFileControl_WithACheckBox_GivesNoFileWhileUnticked()
        {
            string chosen = Path.Combine(m_dir, "design.ttm");
            var sf = (VGASelectFileControl)Place(() =>
            {
                var c = (VGASelectFileControl)Ui.Factory.CreateSelectFileControl();
                // The check box starts unticked, given by the false argument.
                c.SetCheckBoxText(NLSmartString.FromFixedText("Use a design"), false);
                c.SelectedFilePath = chosen;
                return c;
            });
            // While unticked, the path set earlier reads back as an empty string.
            Assert.Equal("", Ui.Run(() => sf.SelectedFilePath));
            // Ticking the box makes the stored path visible again, unchanged.
            Ui.Run(() => sf.SetCheck(true));
            Assert.Equal(chosen, Ui.Run(() => sf.SelectedFilePath));
            Ui.AssertNoErrors();
        }

        // ---------------------------------------------------------------- take a picture

        [Fact]
        public void CameraControl_TakesARealPicture_PreviewsItFitted_AndGoesBackToTheStream()
        {
            string file = Path.Combine(m_dir, "snap.png");
            List<string> taken = new List<string>();
            var cam = (VGACameraControl)Place(() =>
            {
                var c = (VGACameraControl)Ui.Factory.CreateCameraControl();
                c.PictureTaken += (s, e) => taken.Add(e.Filename);
                return c;
            });
            // The control built here uses the EmulatedCamera, so the picture is made without
            // hardware.
            Assert.IsType<EmulatedCamera>(cam.Camera);

            bool completed = false;
            // StartTakingPicture returns true, and completed must be true on return, so the
            // picture is taken in this call.
            Assert.True(Ui.Run(() => cam.StartTakingPicture(file, ImageFormat.Png, out completed)));
            Assert.True(completed);
            // PictureTaken fires once, with the path the call was given.
            Assert.Equal(new[] { file }, taken);
            // The application's sound manager is the StandInSoundManager, which records what it
            // played; the last entry must be the camera snap.
            var sounds = (StandInSoundManager)BaseUIControlFactory.Instance.Application.SoundManager;
            Assert.Equal(SoundType.CameraSnap, sounds.Played.Last());
            using (Image img = Image.FromFile(file))
            {
                // The file must really be PNG, by format GUID, and 640 by 480 pixels.
                Assert.Equal(ImageFormat.Png.Guid, img.RawFormat.Guid);
                Assert.Equal(new Size(640, 480), img.Size);
            }

            // Preview mode shows the saved file in place of the live stream.
            Ui.Run(() => cam.EnterPreviewMode(file));
            Assert.True(Ui.Run(() => cam.IsInSnapshotPreviewMode));
            Size client = Ui.Run(() => cam.ClientSize);
            Size shown = Ui.Run(() => cam.Controls.OfType<PictureBox>().First().Size);
            // The preview fits inside the client area and touches it on at least one side, so it
            // is scaled as large as fits.
            Assert.True(shown.Width <= client.Width && shown.Height <= client.Height);
            Assert.True(shown.Width == client.Width || shown.Height == client.Height);
            // Width over height must match 640/480, about 1.33, to one decimal place, so the
            // picture is not stretched.
            Assert.Equal(640.0 / 480, (double)shown.Width / shown.Height, 1);
            // the whole picture is shown, fitted: on screen the box's bottom corners show the picture's (the ground)
            Ui.Pump(200);
            using (Bitmap screen = Ui.Shot(Ui.Run(() => cam.Controls.OfType<PictureBox>().First())))
            using (Bitmap picture = new Bitmap(file))
                foreach (int x in new[] { 2, shown.Width - 3 })
                {
                    // Each preview pixel near the bottom corners is mapped back to the picture: x
                    // scales by 640 / shown width, and y is 477, three rows above the bottom of
                    // 480; e.g. shown width 320 and x = 317 give picture x 634.
                    Color s = screen.GetPixel(x, shown.Height - 3), p = picture.GetPixel(x * 640 / shown.Width, 477);
                    // The summed RGB difference must stay under 60, which allows for smoothing
                    // from scaling.
                    Assert.True(Math.Abs(s.R - p.R) + Math.Abs(s.G - p.G) + Math.Abs(s.B - p.B) < 60, "preview at " + x + ": " + s + " picture: " + p);
                }

            // Leaving preview returns true and clears the preview flag.
            Assert.True(Ui.Run(() => cam.ExitSnapshotPreviewMode()));
            Assert.False(Ui.Run(() => cam.IsInSnapshotPreviewMode));
            Ui.Pump(200);
            Ui.AssertNoErrors();
        }

        // ---------------------------------------------------------------- view an image

        [Fact]
        public void ViewImageControl_ShowsThePictureZoomed_AndClears()
        {
            string file = MakePicture("photo.png", 200, 100);
            var view = (VGAViewImageControl)Place(() => (VGAViewImageControl)Ui.Factory.CreateViewImageControl());
            // The view's height after layout is expected to be 456.
            Assert.Equal(456, Ui.Run(() => view.Height));

            // SetImage returns true for a loadable picture.
            Assert.True(Ui.Run(() => view.SetImage(file)));
            Ui.Run(() => view.Refresh());
            PictureBox box = Ui.Run(() => view.Controls.OfType<PictureBox>().First());
            // Zoom mode keeps the picture's aspect ratio inside the box.
            Assert.Equal(PictureBoxSizeMode.Zoom, Ui.Run(() => box.SizeMode));
            // The loaded image keeps its own 200 by 100 size; scaling happens only when drawn.
            Assert.Equal(new Size(200, 100), Ui.Run(() => box.Image.Size));
            // The picture box fills the whole view.
            Assert.Equal(Ui.Run(() => view.Size), Ui.Run(() => box.Size));

            // Clearing and repainting must leave no errors recorded.
            Ui.Run(() => view.ClearImage());
            Ui.Run(() => view.Refresh());
            Ui.Pump(100);
            Ui.AssertNoErrors();
        }

        // ---------------------------------------------------------------- bitmap controls

        [Fact]
        public void BitmapControls_FromTheFactory_ShowTheirPicture_AndTheStakeReportDrawsItsValues()
        {
            var controls = Place(() => new Control[]
            {
                (VGABitmapControl)Ui.Factory.CreateJoystickBitmapControl(),
                (VGABitmapControl)Ui.Factory.CreateTargetBitmapControl(),
                (VGABitmapControl)Ui.Factory.CreateAntennaBitmapControl(),
                (VGABitmapControl)Ui.Factory.CreateSetTargetIdBitmap1Control(),
                (VGABitmapControl)Ui.Factory.CreateSetTargetIdBitmap2Control(),
            });
            // Heights are checked in the same order as the factory calls that built them.
            Assert.Equal(new[] { 90, 263, 250, 250, 250 }, controls.Select(c => c.Height));
            Assert.Equal(new[] { "joystick", "target", "AntennaBitmap", "SetId1", "SetId2" }, controls.Select(c => ((VGABitmapControl)c).EventID));
            // one without a bitmap yet still names itself, and is laid out in the compact view
            Assert.NotNull(Ui.Run(() =>
            {
                // This control is never placed on the form; it is built, laid out and disposed
                // inside the one UI-thread call.
                using (var lone = (VGABitmapControl)Ui.Factory.CreateBitmapControl())
                {
                    // The compact view is turned on before RefreshDisplay so layout runs in that
                    // mode with no bitmap set.
                    lone.IsCompactView = true;
                    lone.RefreshDisplay();
                    return lone.ToString();
                }
            }));

            // The stake report is placed 300 wide, with values -0.25 and 1.5 and the
            // offset-and-cut/fill marking type.
            var stake = (VGABitmapControl)Place(() => (VGABitmapControl)Ui.Factory.GetStakeReportBitmapControl(
                StakeoutSettingArgs.StakeMarkingTypes.OffsetAndCutFill, -0.25, 1.5), 300);
            // the values are drawn in black on the picture
            Assert.True(Ui.Count(stake, Rectangle.Empty, c => c.GetBrightness() < 0.3f) > 20, "no text drawn");
            Ui.AssertNoErrors();
        }

        [Fact]
        public void ClickableBitmap_ATapOnAnEnabledRegionRaisesItsEvent_ADisabledOneDoesNot()
        {
            // One counter per region shows which handlers ran.
            int clicks0 = 0, clicks1 = 0;
            var ctl = (VGAClickableBitmapControl)Place(() =>
            {
                // Each image is a solid-colour 60 by 40 bitmap of the colour given.
                Func<Color, NLSmartBitmap> img = c => new NLSmartBitmap(60, 40, c);
                // Region 0 at (10, 10) is built with true, region 1 at (100, 10) with false, and a
                // tap on each tells whether its handler runs.
                var regions = new[]
                {
                    new NLBitmapRegion(img(Color.Gold), new[] { img(Color.Blue) }, new Point(10, 10), 0, true),
                    new NLBitmapRegion(img(Color.Gold), new[] { img(Color.Green) }, new Point(100, 10), 0, false),
                };
                // The base bitmap is blank, 200 by 80; only the regions carry images.
                var bmp = new NLSmartClickableBitmap(new Bitmap(200, 80), "pad", null, regions);
                var c2 = (VGAClickableBitmapControl)Ui.Factory.CreateClickableBitmapControl(bmp, "pad");
                // Handlers are set by region index, matching each region's place in the array.
                c2.SetRegionClickEventHandler(0, (s, e) => clicks0++);
                c2.SetRegionClickEventHandler(1, (s, e) => clicks1++);
                return c2;
            });
            // The child controls are taken in order, one per region, so parts[0] is region 0 and
            // parts[1] is region 1.
            Control[] parts = Ui.Run(() => ctl.Controls.Cast<Control>().ToArray());

            // Both taps land inside a region's 60 by 40 area; only the enabled one counts.
            Ui.Click(parts[0], new Point(20, 20));
            Ui.Click(parts[1], new Point(20, 20));
            Assert.Equal(1, clicks0);
            Assert.Equal(0, clicks1);

            // another bitmap with one region: only its region is shown, and region 0 is that one
            int clicksNew = 0;
            Ui.Run(() =>
            {
                var region = new NLBitmapRegion(new NLSmartBitmap(60, 40, Color.Gold), new[] { new NLSmartBitmap(60, 40, Color.Red) }, new Point(50, 10), 0, true);
                // SetBitmap swaps in a bitmap with one region, so the control must drop the
                // earlier two regions' children.
                ctl.SetBitmap(new NLSmartClickableBitmap(new Bitmap(200, 80), "pad2", null, new[] { region }), true, "pad2");
                // Region index 0 now means the new region, and its handler is set after the swap.
                ctl.SetRegionClickEventHandler(0, (s, e) => clicksNew++);
                ctl.RefreshDisplay();
            });
            parts = Ui.Run(() => ctl.Controls.Cast<Control>().ToArray());
            // Only one child is left, the new region's.
            Assert.Single(parts);
            Ui.Click(parts[0], new Point(20, 20));
            Assert.Equal(1, clicksNew);
            Ui.AssertNoErrors();
        }

        // ---------------------------------------------------------------- bitmap buttons

        [Fact]
        public void BitmapButtons_FromTheFactory_ShowTheirImage_AndATapRaisesClick()
        {
            // The counter counts Click events, from both the real tap and the automation call.
            int clicks = 0;
            var buttons = Place(() => new Control[]
            {
                (Control)Ui.Factory.CreatePointListButtonControl(),
                (Control)Ui.Factory.CreateReverseLineButtonControl(),
                (Control)Ui.Factory.CreateEnterButton(),
                (Control)Ui.Factory.CreateUpButton(),
                (Control)Ui.Factory.CreateDownButton(),
                (Control)Ui.Factory.CreateCancelButton(),
                (Control)Ui.Factory.CreateHomeButton(),
                (Control)Ui.Factory.CreateFeatureButton(),
                (Control)Ui.Factory.CreateSelectExistingLineButton(),
                (Control)Ui.Factory.CreateRoadCustomFeatureStartPointButton(),
                (Control)Ui.Factory.CreateRoadCustomFeatureEndPointButton(),
                (Control)Ui.Factory.CreateRoadCustomFeatureSelectSegmentButton(),
                (Control)Ui.Factory.CreateBitmapButtonControl(UIBitmapButton.Help),
            });
            // The button checked is the last one in the array, the Help button.
            VGABitmapButton first = (VGABitmapButton)buttons[buttons.Length - 1];
            Ui.Run(() => ((IGCBitmapButtonControl)first).Click += (s, e) => clicks++);
            // A bitmap button takes its image's size.
            Assert.Equal(Ui.Run(() => first.Image.Size), Ui.Run(() => first.Size));
            Ui.Click(first, new Point(5, 5));
            Assert.Equal(1, clicks);
            // the test automation's click taps the button the same way
            Ui.Run(() => ((Brimeto.SCS900.Testing.API.ITestableControl)first).AutomationClickButton(null, 0));
            Ui.WaitFor(() => clicks == 2);

            // The inspection buttons come without an image: each shows the caption the host gives it.
            var inspection = Place(() => new[] { Ui.Factory.CreateInspectionPassButton(), Ui.Factory.CreateInspectionFailButton() }
                .Select((b, i) => { b.Text = NLSmartString.FromFixedText(i == 0 ? "Pass" : "Fail"); return (Control)b; }).ToArray());
            // Both inspection buttons are placed at the same spot, so the first is moved right by
            // the second's width plus 10 to keep them apart on screen.
            Ui.Run(() => inspection[0].Left += inspection[1].Width + 10);
            Ui.Pump(150);
            // Each caption must give at least 20 dark pixels, but no more than a quarter of the
            // button's area, so text is drawn without the whole button going dark.
            foreach (Control b in inspection)
                Assert.InRange(Ui.Count(b, Rectangle.Empty, c => c.GetBrightness() < 0.25), 20, Ui.Run(() => b.Width * b.Height) / 4);
            // a top divider runs along the top edge
            Ui.Run(() => { ((VGABitmapButton)inspection[0]).HasTopDivider = true; inspection[0].Refresh(); });
            Ui.Pump(150);
            int width = Ui.Run(() => inspection[0].Width);
            // Over the top two rows, 2 × width pixels, more than width must be grey 96,96,96, so
            // the divider covers most of the top edge.
            Assert.True(Ui.Count(inspection[0], new Rectangle(0, 0, width, 2), c => c.ToArgb() == Color.FromArgb(96, 96, 96).ToArgb()) > width);
            Ui.AssertNoErrors();
        }

        [Theory]
        [InlineData(UIBitmapButton.Cogo_More, "Cogo_More")]     // a map-toolbar button, no text of its own
        [InlineData(UIBitmapButton.PlusIcon, "PlusIcon")]       // a button with its own pressed image
        [InlineData(UIBitmapButton.MeasurePoint, "S62814")]     // a builder name that is a text-lookup name too
        public void BitmapButtonControl_EachKindIsBuiltWithItsImageAndEventId(UIBitmapButton type, string eventId)
        {
            // Each inline case gives a button type and the event id its button must report.
            var b = (VGABitmapButton)Place(() => (VGABitmapButton)Ui.Factory.CreateBitmapButtonControl(type));
            Assert.Equal(type, b.ButtonType);
            Assert.Equal(eventId, b.EventID);
            // As with the other bitmap buttons, the size follows the image.
            Assert.Equal(b.Image.Size, b.Size);
            Ui.AssertNoErrors();
        }

        [Fact]
        public void StickyButton_ShowsGoldWhileTheHostHoldsItPressed_AndATapRaisesClick()
        {
            int clicks = 0;
            var b = (VGAStickyBitmapButton)Place(() =>
            {
                // The factory hands back, through changeBitmap, a callback that replaces the
                // button's image.
                Action<NLSmartBitmap> changeBitmap;
                var button = (VGAStickyBitmapButton)Ui.Factory.CreateCurvePointButton(out changeBitmap);
                // art drawn on the map-button background, as the device's images are
                changeBitmap(new NLSmartBitmap(button.Width, button.Height, GUISettings.MapButtonBackgroundColor));
                ((IGCBitmapButtonControl)button).Click += (s, e) => clicks++;
                return button;
            });
            // Pixel (2, 2) lies on the image, drawn in the map-button background colour, and is
            // not gold while unpressed.
            Assert.NotEqual(Color.Gold.ToArgb(), Pixel(b, 2, 2));
            Ui.Run(() => b.Pressed = true);
            // Setting Pressed from code turns the same pixel gold.
            Assert.Equal(Color.Gold.ToArgb(), Pixel(b, 2, 2));
            Ui.Click(b, new Point(5, 5));
            Assert.Equal(1, clicks);
            // A tap raises one Click but leaves the button pressed; only the host releases it.
            Assert.True(Ui.Run(() => b.Pressed));
            Ui.Run(() => b.Pressed = false);
            // Releasing it removes the gold.
            Assert.NotEqual(Color.Gold.ToArgb(), Pixel(b, 2, 2));
            // its image taken away, the (transparent-image) button shows its background
            Ui.Run(() => { b.SetBitmap(null, "none", false); b.Refresh(); });
            Ui.Pump(100);
            // With no image, the pixel equals the button's BackColor.
            Assert.Equal(Ui.Run(() => b.BackColor.ToArgb()), Pixel(b, 2, 2));
            Ui.AssertNoErrors();
        }

        private static int Pixel(Control c, int x, int y)
        {
            // Takes a screenshot of the control and returns the ARGB value at (x, y); the bitmap
            // is disposed after the read.
            using (Bitmap bmp = Ui.Shot(c))
                return bmp.GetPixel(x, y).ToArgb();
        }
    }
}
