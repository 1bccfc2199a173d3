/*
 * Shows a navigable list of the subfolders of one current folder; the path of that folder is held
 * as the text of the m_Sfile label and read back by SelectedFilePath. Navigation (handle creation,
 * first paint, drive change, double-click, folder-up, SelectCurrentFolder) follows one sequence:
 * set a wait cursor, rebuild m_FileList from disk with sPopulate_ListItem, redraw the list view
 * with DisplayFile, then restore the cursor. DisplayFile and the column sort both look up icons in
 * m_SysImageList, so that image list must exist first; it is created lazily on handle creation or
 * first paint. Column clicks re-sort m_FileList with one of the nested comparers, and selection
 * changes are reported through OnSelectedItemChange.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Collections;
using System.IO;
using UseSysImageList;

using System.Drawing;
using System.Windows.Forms;
using Brimeto.SCS900.Resources;
using Brimeto.Notelib;
using Brimeto.SCS900.Data.DataManagement;
using Brimeto.SCS900.TestHarness;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    public class VGAFolderControl : VGAUIBaseControl, IGCUIControl, IGCFolderControl
    {
        #region Events
        /// <summary>
        /// Forwards subscriptions to the private delegate that fileListView_SelectItem invokes on
        /// every selection change.
        /// </summary>
        public event FileControlSelectItemEvent OnSelectedItemChange
        {
            add { m_OnSelectedItemChange += value; }
            remove { m_OnSelectedItemChange -= value; }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Sets the current folder shown in the label without checking that it exists; the list
        /// itself is rebuilt from the label text only by the handlers that repopulate, such as
        /// handle creation.
        /// </summary>
        public string InitialPath { set { m_InitialPath = value; m_Sfile.SmartText = NLSmartString.FromFixedText(m_InitialPath); } }
        public string SelectedFilePath
        {
            set
            {
                // A path that does not exist as a directory is ignored, leaving the current folder
                // unchanged.
                bool p = Directory.Exists(value);
                if (p)
                {
                    m_InitialPath = value;
                    m_Sfile.SmartText = NLSmartString.FromFixedText(m_InitialPath);
                }
            }
            get
            {
                // Returns the label text, which navigation keeps updated, so this is the folder
                // being shown rather than the value last assigned.
                return m_Sfile.Text;
            }
        }
        #endregion

        #region Members
        protected override string GetDefaultAutomationName()
        {
            // Returning null gives this control no default automation name.
            return null;
        }
        /// <summary>
        /// Windows message for a left-button double-click, the only message the list view hook
        /// below is asked to intercept.
        /// </summary>
        private const uint WM_LBUTTONDBLCLK = 0x0203;
        private System.ComponentModel.IContainer components;
        private SmartListView fileListView;
        private SmartLabel m_Sfile;
        private VGABitmapButton folderUpButton;
        private VGABitmapButton rootFolderButton;
        /// <summary>
        /// Holds boxed sFile entries for the folder on display; it is rebuilt on navigation and
        /// re-sorted in place by column clicks.
        /// </summary>
        private ArrayList m_FileList = new ArrayList();
        /// <summary>
        /// Sort direction for the next column click, shared by all columns: true means ascending,
        /// and each click flips it.
        /// </summary>
        private bool m_SortDir = true;
        private VGADriveComboBoxControl driveComboBox;
        private UseSysImageList.SysImageList m_SysImageList;
        private string m_InitialPath;
        private List<string> m_FilterType = new List<string>();
        private FileControlSelectItemEvent m_OnSelectedItemChange;
        /// <summary>
        /// Layout helpers registered in the constructor and refreshed by RefreshDisplay.
        /// </summary>
        protected FixedControlLayouts m_Layouts = new FixedControlLayouts();
        protected FixedGuiControlLayouts m_GuiLayouts = new FixedGuiControlLayouts();
        /// <summary>
        /// Size right after InitializeComponent; RefreshDisplay restores its height.
        /// </summary>
        protected Size m_OriginalSize;
        #endregion

        #region Constructor

        public VGAFolderControl() : base()
        {
            InitializeComponent();

            m_Layouts.AddControl(fileListView);
            m_Layouts.AddControl(folderUpButton);
            // The drive combo box goes into the GUI layout set with its own argument, unlike the
            // other child controls.
            m_GuiLayouts.AddControl(driveComboBox, 50);
            m_Layouts.AddControl(rootFolderButton);
            m_Layouts.AddControl(m_Sfile);

            // Starts at the root folder, given by the platform directory separator alone.
            m_InitialPath = Path.DirectorySeparatorChar.ToString();
            m_Sfile.SmartText = NLSmartString.FromFixedText(m_InitialPath);

            this.HandleDestroyed += new System.EventHandler(this.VGAFileControl_HandleDestroyed);
            this.HandleCreated += new System.EventHandler(this.VGAFileControl_HandleCreated);

            this.Paint += new PaintEventHandler(this.VGAFileControl_Paint);
            // Captured after InitializeComponent has assigned
            // BaseUIControlFactory.FileListControlSize, so it records the designed size.
            m_OriginalSize = this.Size;

            // Routes double-click messages on the list view to fileListView_ProcCallback instead
            // of using the DoubleClick event.
            NLWndProcHooker.HookWndProc(fileListView, new NLWndProcHooker.WndProcCallback(fileListView_ProcCallback), WM_LBUTTONDBLCLK);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Detaches the language-change handler so the language controller no longer calls into
            // a disposed control.
            if (disposing)
            {
                MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 -= new LanguageChangedHandler(OnDisplayLanguageChanged);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child controls; the list view columns are not added here but by
        /// initializeListView when DisplayFile runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VGAFolderControl));
            this.fileListView = new SmartListView();
            this.m_Sfile = new SmartLabel();
            this.rootFolderButton = new VGABitmapButton();
            this.folderUpButton = new VGABitmapButton();
            this.driveComboBox = new VGADriveComboBoxControl();
            this.SuspendLayout();
            // 
            // fileListView
            // 
            this.fileListView.FullRowSelect = true;
            this.fileListView.Location = new System.Drawing.Point(3, 92);
            this.fileListView.Name = "fileListView";
            this.fileListView.Size = BaseUIControlFactory.FileListSize;
            this.fileListView.FontSettings = GUISettings.FontRole.ListView;
            this.fileListView.TabIndex = 21;
            this.fileListView.View = System.Windows.Forms.View.Details;
            this.fileListView.SelectedIndexChanged += new System.EventHandler(this.fileListView_SelectedIndexChanged);
            this.fileListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.fileListView_ColumnClick);
            // 
            // m_Sfile
            // 
            this.m_Sfile.FontCategory = GUISettings.FontRole.Label;
            this.m_Sfile.Location = new System.Drawing.Point(91, 3);
            this.m_Sfile.Name = "m_Sfile";
            this.m_Sfile.Size = new System.Drawing.Size(600, 84);
            // 
            // rootFolderButton
            // 
            this.rootFolderButton.BackColor = GUISettings.ControlBackgroundColor;
            this.rootFolderButton.HasBorder = false;
            this.rootFolderButton.Size = new System.Drawing.Size(40, 40);
            this.rootFolderButton.IsTransparentImage = true;
            this.rootFolderButton.SetBitmap(NLGraphics.ResizePicture(SCS900Bitmaps.searchFilePictureBox, new System.Drawing.Size(40, 40), true), "rootFolderButton", true);
            this.rootFolderButton.Location = new System.Drawing.Point(49, 3);
            this.rootFolderButton.Name = "rootFolderButton";
            // 
            // folderUpButton
            // 
            this.folderUpButton.BackColor = GUISettings.ControlBackgroundColor;
            this.folderUpButton.HasBorder = false;
            this.folderUpButton.Size = new System.Drawing.Size(40, 40);
            this.folderUpButton.IsTransparentImage = true;
            this.folderUpButton.SetBitmap(NLGraphics.ResizePicture(SCS900Bitmaps.upLevelPictureBox, new System.Drawing.Size(40, 40), true), "folderUpButton", true);
            this.folderUpButton.Location = new System.Drawing.Point(3, 3);
            this.folderUpButton.Name = "folderUpButton";
            this.folderUpButton.TabIndex = 31;
            this.folderUpButton.Click += new System.EventHandler(this.folderUpButton_Click);
            // 
            // driveComboBox
            // 
            this.driveComboBox.Location = new System.Drawing.Point(3, 3);
            this.driveComboBox.Name = "driveComboBox";
            this.driveComboBox.Size = new System.Drawing.Size(331, 41);
            this.driveComboBox.TabIndex = 20;
            this.driveComboBox.OnSelectedItemChanged += new System.EventHandler(this.driveComboBox_OnSelectedItemChanged);
            // 
            // VGAFolderControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = GUISettings.ControlBackgroundColor;
            this.Controls.Add(this.fileListView);
            this.Controls.Add(this.m_Sfile);
            this.Controls.Add(this.rootFolderButton);
            this.Controls.Add(this.folderUpButton);
            this.Controls.Add(this.driveComboBox);
            this.Name = "VGAFolderControl";
            this.Size = BaseUIControlFactory.FileListControlSize;
            this.ResumeLayout(false);
        }

        #endregion

        #region ListView
        /// <summary>
        /// Opens the first selected item if it is a folder: repopulates the list from its full path
        /// and then shows that path in the label; a file or no selection does nothing.
        /// </summary>
        protected void fileListView_DoubleClick()
        {
            int length = fileListView.SelectedIndices.Count;
            if (length > 0)
            {
                // The Tag holds a boxed sFile, so each cast unboxes a copy of the entry stored by
                // DisplayFile.
                string dir = ((sFile)(fileListView.Items[fileListView.SelectedIndices[0]].Tag)).FullName;
                bool isFolder = ((sFile)(fileListView.Items[fileListView.SelectedIndices[0]].Tag)).IsFolder;
                if (isFolder == true)
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    sPopulate_ListItem(ref m_FileList, dir);
                    DisplayFile(ref fileListView, m_FileList);
                    if (System.Windows.Forms.Cursor.Current != null)
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }

                    m_Sfile.SmartText = NLSmartString.FromFixedText(dir);
                }
            }
        }
        /// <summary>
        /// Hook for WM_LBUTTONDBLCLK: converts lParam to client coordinates and hit-tests the list
        /// view, so double-clicks on empty space are ignored.
        /// </summary>
        protected int fileListView_ProcCallback(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled)
        {
            System.Drawing.Point point = NLWinAPI.LParamToPoint(lParam);
            NLWinAPI.ListViewHitTestInfo hti = NLWinAPI.HitTest(fileListView, point);
            if (hti.Item >= 0)
            {
                // BeginInvoke queues the navigation to run after this message has been handled,
                // rather than inside the hook.
                fileListView.BeginInvoke(new System.Action(fileListView_DoubleClick));
            }
            // Leaves handled unchanged and returns 0.
            return 0;
        }

        /// <summary>
        /// Restores the original height and maximum width, reapplies both layout sets, then pushes
        /// the buttons, label and list down below the drive combo box.
        /// </summary>
        public override void RefreshDisplay()
        {
            this.Height = m_OriginalSize.Height;
            this.Width = this.MaximumSize.Width;
            m_Layouts.RefreshDisplay();
            m_GuiLayouts.RefreshDisplay();
            driveComboBox.Visible = true;
            // Gap that places the buttons 2 pixels under the combo box; with the designer values
            // (combo Top 3, height 41, so Bottom 44, and button Top 3) diff is 44 - 3 + 2 = 43.
            int diff = driveComboBox.Bottom - folderUpButton.Top + 2;
            folderUpButton.Top = folderUpButton.Top + diff;
            rootFolderButton.Top = rootFolderButton.Top + diff;
            this.m_Sfile.Top = this.m_Sfile.Top + diff;
            fileListView.Top = fileListView.Top + diff;
            // The list shrinks by the same amount it moved down, so its bottom edge stays where
            // the layouts put it.
            fileListView.Height = fileListView.Height - diff;
        }

        /// <summary>
        /// On the first paint with no image list yet, creates the small system icon list, attaches
        /// it to the list view and loads the current folder; later paints do nothing.
        /// </summary>
        protected void VGAFileControl_Paint(object sender, PaintEventArgs e)
        {
            // Reading Handle on a WinForms control creates the handle if needed.
            if (fileListView.Handle != IntPtr.Zero)
            {
                if (m_SysImageList == null)
                {
                    m_SysImageList = new UseSysImageList.SysImageList(UseSysImageList.SysImageListSize.smallIcons);

                    UseSysImageList.SysImageListHelper.SetListViewImageList(fileListView, this.m_SysImageList, false);

                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    sPopulate_ListItem(ref m_FileList, m_Sfile.Text);
                    DisplayFile(ref fileListView, m_FileList);
                    if (System.Windows.Forms.Cursor.Current != null)
                    {
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// Detaches the system image list from the list view; m_SysImageList itself is kept.
        /// </summary>
        public void ClearImageList()
        {
            if (fileListView.Handle != IntPtr.Zero)
            {
                UseSysImageList.SysImageListHelper.ClearListViewImageList(fileListView);
            }
        }

        /// <summary>
        /// Detaches the image list from the list view when this control's handle goes away.
        /// </summary>
        protected void VGAFileControl_HandleDestroyed(object sender, System.EventArgs e)
        {
            if (fileListView.Handle != IntPtr.Zero)
            {
                UseSysImageList.SysImageListHelper.ClearListViewImageList(fileListView);
            }
        }

        /// <summary>
        /// Creates and attaches the image list if missing, then always reloads the list from the
        /// label path, so a path set before the handle exists is shown here.
        /// </summary>
        protected void VGAFileControl_HandleCreated(object sender, System.EventArgs e)
        {
            if (fileListView.Handle != IntPtr.Zero)
            {
                if (m_SysImageList == null)
                {
                    m_SysImageList = new UseSysImageList.SysImageList(UseSysImageList.SysImageListSize.smallIcons);

                    UseSysImageList.SysImageListHelper.SetListViewImageList(fileListView, this.m_SysImageList, false);
                }
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            sPopulate_ListItem(ref m_FileList, m_Sfile.Text);
            DisplayFile(ref fileListView, m_FileList);
            if (System.Windows.Forms.Cursor.Current != null)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        #endregion


        /// <summary>
        /// Returns true for any text shorter than 4 characters, such as a drive root like C:\;
        /// folderUpButton_Click goes up only when this is false.
        /// </summary>
        private bool IsValidPath(string changed) { if (changed.Length >= 4) return false; else return true; }

        /// <summary>
        /// Appends one folder entry per subfolder of dir to dirInfo; files are not listed, and a
        /// dir that does not exist adds nothing.
        /// </summary>
        private void sAddSubFolders(ref ArrayList dirInfo, string dir)
        {
            //populate list with new dir info
            if (Directory.Exists(dir))
            {
                // An exception from Directory.GetDirectories, such as for a folder without access,
                // is not caught here and reaches the caller.
                String[] subFoldersInDirectory = Directory.GetDirectories(dir);
                string[] listOfFile = subFoldersInDirectory;
                int i = 0;
                string selDir;
                while (i < listOfFile.Length)
                {
                    sFile dirinfo = new sFile();

                    selDir = listOfFile[i];

                    dirinfo.IsFolder = true;

                    // Takes the text after the last separator: for C:\Data\Sub the last separator
                    // is at 7, so the substring starts at 8 with length 10 - 7 = 3, giving Sub.
                    dirinfo.Name = selDir.Substring((selDir).LastIndexOf(Path.DirectorySeparatorChar) + 1, (selDir.Length - 1) - (selDir).LastIndexOf(Path.DirectorySeparatorChar));
                    dirinfo.FullName = selDir;

                    DateTime myday = Directory.GetLastWriteTime(selDir);
                    // Stored as text in the current culture; the Modified comparers parse it back
                    // with DateTime.Parse.
                    dirinfo.Modified = myday.ToString();

                    dirinfo.Type = UseSysImageList.SysImageList.SHGetFileType(selDir);

                    dirInfo.Add(dirinfo);

                    i++;
                }
            }
        }

        /// <summary>
        /// Clears dirInfo first, so a missing folder leaves an empty list rather than the previous
        /// one.
        /// </summary>
        private void sPopulate_ListItem(ref ArrayList dirInfo, string dir)
        {
            dirInfo.Clear();
            sAddSubFolders(ref dirInfo, dir);
        }

        /// <summary>
        /// Only the columns are rebuilt, so their headers pick up the new language; the rows are
        /// not reloaded.
        /// </summary>
        private void OnDisplayLanguageChanged(object sender, ILanguageChangedArgs e)
        {
            initializeListView(fileListView);
        }

        /// <summary>
        /// Turns a byte count held as text into a display string: null, empty or non-numeric text
        /// gives an empty string, above 1048576 whole MB, above 1024 whole KB, otherwise bytes.
        /// </summary>
        public static string FormatSize(string Length)
        {
            string FileSize;
            if (Length == null || Length.Length == 0)
                return "";
            else
            {
                try
                {
                    long compareSupFileType;
                    try
                    {
                        compareSupFileType = long.Parse(Length);
                    }
                    catch
                    {
                        return "";
                    }
                    long lFileSize;
                    // Tests are strictly greater, so 5242880 gives 5 MB, 2048 gives 2 KB and 1024
                    // stays 1024 Bytes; the divisions truncate, so 1048577 gives 1 MB.
                    if (compareSupFileType > 1048576L)
                    {
                        // file size in MB
                        lFileSize = compareSupFileType / 1048576L;
                        FileSize = lFileSize.ToString() + " MB";
                    }
                    else
                    {
                        if (compareSupFileType > 1024L)
                        {
                            lFileSize = compareSupFileType / 1024L;
                            FileSize = lFileSize.ToString() + " KB";
                        }
                        else
                            FileSize = compareSupFileType.ToString() + " Bytes";
                    }
                }
                catch
                {
                    FileSize = "Invalid";
                }
                return FileSize;
            }
        }

        /// <summary>
        /// Reports only the first selected item; a change to no selection raises nothing.
        /// </summary>
        private void fileListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (fileListView.SelectedIndices.Count > 0)
            {
                fileListView_SelectItem((sFile)(fileListView.Items[fileListView.SelectedIndices[0]].Tag));
            }
        }

        /// <summary>
        /// Maps the entry to a selection type: VALID_FOLDER for a folder, INVALID_FILE otherwise.
        /// </summary>
        private void fileListView_SelectItem(sFile Value)
        {
            FileControlSelectType e = FileControlSelectType.INVALID_FILE;
            if (Value.IsFolder)
            {
                e = FileControlSelectType.VALID_FOLDER;
            }
            m_OnSelectedItemChange(e);
        }

        /// <summary>
        /// Returns true when at least one item is selected and the first selected item is a folder;
        /// no selection gives false.
        /// </summary>
        public bool IsFolderSelected()
        {
            int length = fileListView.SelectedIndices.Count;
            for (int i = 0; i < length; i++)
            {
                if (((sFile)(fileListView.Items[fileListView.SelectedIndices[0]].Tag)).IsFolder == true)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Opens the selected folder as a double-click would.
        /// </summary>
        public void SelectCurrentFolder()
        {
            if (IsFolderSelected() == true)
            {
                this.fileListView_DoubleClick();
            }
        }

        /// <summary>
        /// Re-sorts m_FileList by the clicked column and rebuilds the rows without clearing the
        /// columns.
        /// </summary>
        private void fileListView_ColumnClick(object o, ColumnClickEventArgs e)
        {
            ListViewItem item;
            string dir;

            int clickedCol = e.Column;
            // Uses the current direction, then flips it for the next click: a click on column 0
            // sorts ascending, a following click on column 2 sorts descending.
            bool bAscending = this.m_SortDir;
            this.m_SortDir = !this.m_SortDir;

            fileListView.Items.Clear();

            sGetDirAndFilename(ref this.m_FileList, clickedCol, bAscending);

            foreach (sFile strFile in this.m_FileList)
            {
                // A full path containing a dot is passed to the icon lookup as is; any other gets
                // a separator appended, even if it already ends with one.
                if (strFile.FullName.IndexOf(".") != -1)
                {
                    dir = strFile.FullName;
                }
                else
                {
                    dir = strFile.FullName + Path.DirectorySeparatorChar;
                }

                item = new ListViewItem(strFile.Name);
                item.Tag = strFile;
                item.SubItems.Add(FormatSize(strFile.Size));
                item.SubItems.Add(strFile.Type);
                item.SubItems.Add(strFile.Modified);
                // Needs m_SysImageList, which exists once the handle has been created or the
                // control painted.
                item.ImageIndex = m_SysImageList.IconIndex(dir, true);

                fileListView.Items.Add(item);
            }
        }

        /// <summary>
        /// Case-insensitive name comparer with the arguments swapped, giving Z to A order.
        /// </summary>
        public class SortNameDesc : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                return (new CaseInsensitiveComparer()).Compare(((sFile)y).Name, ((sFile)x).Name);
            }
        }

        public class SortNameAsc : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                return (new CaseInsensitiveComparer()).Compare(((sFile)x).Name, ((sFile)y).Name);
            }
        }

        /// <summary>
        /// Case-insensitive comparers on the full path, ascending here and descending below.
        /// </summary>
        public class SortFullNmeAsc : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                return (new CaseInsensitiveComparer()).Compare(((sFile)x).FullName, ((sFile)y).FullName);
            }
        }
        public class SortFullNameDesc : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                return (new CaseInsensitiveComparer()).Compare(((sFile)y).FullName, ((sFile)x).FullName);
            }
        }
        /// <summary>
        /// Case-insensitive comparers on the shell type string, descending here and ascending
        /// below.
        /// </summary>
        public class SortTypeDesc : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                return (new CaseInsensitiveComparer()).Compare(((sFile)y).Type, ((sFile)x).Type);
            }
        }
        public class SortTypeAsc : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                return (new CaseInsensitiveComparer()).Compare(((sFile)x).Type, ((sFile)y).Type);
            }
        }

        /// <summary>
        /// Orders by Size as a number, with null or empty sizes first; equal strings, including two
        /// nulls, compare equal before any parsing.
        /// </summary>
        public class SortSizeAsc : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                if (((sFile)y).Size == ((sFile)x).Size)
                    return 0;

                if (string.IsNullOrEmpty(((sFile)x).Size))
                {
                    return -1;                    
                }
                if (string.IsNullOrEmpty(((sFile)y).Size))
                {
                    return 1;
                }
                // Double.Parse throws on non-numeric text, which ArrayList.Sort reports as an
                // InvalidOperationException.
                if (Double.Parse(((sFile)x).Size) > Double.Parse(((sFile)y).Size))
                    return 1;

                if (Double.Parse(((sFile)x).Size) == Double.Parse(((sFile)y).Size))
                    return 0;

                return -1;
            }
        }

        /// <summary>
        /// Largest size first, with null or empty sizes placed last.
        /// </summary>
        public class SortSizeDesc : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                if (((sFile)y).Size == ((sFile)x).Size)
                    return 0;

                if (string.IsNullOrEmpty(((sFile)x).Size))
                {
                    return 1;
                }
                if (string.IsNullOrEmpty(((sFile)y).Size))
                {
                    return -1;
                }
                if (Double.Parse(((sFile)y).Size) > Double.Parse(((sFile)x).Size))
                    return 1;

                if (Double.Parse(((sFile)x).Size) == Double.Parse(((sFile)y).Size))
                    return 0;

                return -1;
            }
        }

        /// <summary>
        /// Parses both Modified strings back into dates so the order is chronological rather than
        /// alphabetical, oldest first here and newest first below.
        /// </summary>
        public class SortModifiedAsc : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                return System.DateTime.Compare(System.DateTime.Parse(((sFile)x).Modified), System.DateTime.Parse(((sFile)y).Modified));
            }
        }

        public class SortModifiedDesc : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                return System.DateTime.Compare(System.DateTime.Parse(((sFile)y).Modified), System.DateTime.Parse(((sFile)x).Modified));
            }
        }

        /// <summary>
        /// Value type, so the copy stored in a ListViewItem Tag is boxed and later changes to an
        /// entry in m_FileList do not reach it.
        /// </summary>
        public struct sFile
        {
            public bool IsFolder; // Directory Or File
            public String FullName; //full path with name
            public String Name;  //Just name
            /// <summary>
            /// Left null for every folder entry built in this control, so FormatSize shows an empty
            /// cell.
            /// </summary>
            public String Size;
            public String Modified;
            public String Type;
        }

        /// <summary>
        /// Sorts in place by column index: 0 name, 1 size, 2 type, 3 modified; any other index
        /// sorts with the default comparer.
        /// </summary>
        private void sGetDirAndFilename(ref ArrayList dirInfo, int iType, bool bAscending)
        {
            switch (iType)
            {
                case 0:
                    if (bAscending)
                    {
                        dirInfo.Sort(new SortNameAsc());
                    }
                    else
                    {
                        dirInfo.Sort(new SortNameDesc());
                    }
                    break;
                case 1:
                    if (bAscending)
                    {
                        dirInfo.Sort(new SortSizeAsc());
                    }
                    else
                    {
                        dirInfo.Sort(new SortSizeDesc());
                    }
                    break;
                case 2:
                    if (bAscending)
                    {
                        dirInfo.Sort(new SortTypeAsc());
                    }
                    else
                    {
                        dirInfo.Sort(new SortTypeDesc());
                    }
                    break;
                case 3:
                    if (bAscending)
                    {
                        dirInfo.Sort(new SortModifiedAsc());
                    }
                    else
                    {
                        dirInfo.Sort(new SortModifiedDesc());
                    }
                    break;
                default:
                    dirInfo.Sort(null);
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the four columns in the current language, sized from the list width: for width
        /// 600 they are 300, 0, 120 and 160 (4 * 600 / 15), 580 in all.
        /// </summary>
        private void initializeListView(SmartListView lView)
        {
            lView.Columns.Clear();
            lView.Columns.Add(SCS900Strings.Col_Filename.ToString(), lView.Width / 2, HorizontalAlignment.Left);
            lView.Columns.Add(SCS900Strings.Col_FileSize.ToString(), 0, HorizontalAlignment.Left); // a folder has no size: its column is kept hidden
            lView.Columns.Add(SCS900Strings.Col_FileType.ToString(), lView.Width / 5, HorizontalAlignment.Left);
            lView.Columns.Add(SCS900Strings.Col_ModifiedDate.ToString(), 4 * lView.Width / 15,
                              HorizontalAlignment.Left);
        }

        /// <summary>
        /// ListView.Clear removes columns as well as items, so the columns are rebuilt before the
        /// rows are added in m_FileList order.
        /// </summary>
        private void DisplayFile(ref SmartListView vg, ArrayList dirInfo)
        {
            vg.Clear();
            initializeListView(vg);
            foreach (sFile strFile in dirInfo)
            {
                string dir;
                if (strFile.FullName.IndexOf(".") != -1)
                {
                    dir = strFile.FullName;
                }
                else
                {
                    // Appends a separator only when missing, so C:\Data\Sub is looked up as
                    // C:\Data\Sub\ and C:\ stays C:\.
                    dir = strFile.FullName.EndsWith(Path.DirectorySeparatorChar.ToString()) ? strFile.FullName : strFile.FullName + Path.DirectorySeparatorChar;
                }

                ListViewItem item;
                item = new ListViewItem(strFile.Name);
                item.Tag = strFile;
                item.SubItems.Add(FormatSize(strFile.Size));
                item.SubItems.Add(strFile.Type);
                item.SubItems.Add(strFile.Modified);
                // Needs m_SysImageList; the drive and back handlers check it for null before
                // calling here.
                item.ImageIndex = m_SysImageList.IconIndex(dir, true);

                vg.Items.Add(item);
            }
        }

        /// <summary>
        /// Moves to the parent by keeping the text up to and including the last separator that is
        /// not the final character.
        /// </summary>
        private void folderUpButton_Click(System.Object sender, System.EventArgs e)
        {
            string txtdir = this.m_Sfile.Text;
            if (!IsValidPath(txtdir))
            {
                int idx;
                int i = 0;
                // Finds the last such separator; for C:\Data\Sub\ the scan stops at 2 and 7 (i
                // becomes 8), then finds 11, which is the final character, and stops.
                do
                {
                    idx = txtdir.IndexOf(Path.DirectorySeparatorChar, i);
                    if (idx == -1 || idx >= txtdir.Length - 1)
                    {
                        break;
                    }
                    i = idx + 1;
                } while (true);

                // For C:\Data\Sub\ or C:\Data\Sub this keeps C:\Data\; text with no separator
                // becomes empty, since i stays 0.
                txtdir = txtdir.Substring(0, i);

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                sPopulate_ListItem(ref m_FileList, txtdir);
                m_Sfile.SmartText = NLSmartString.FromFixedText(txtdir);
                DisplayFile(ref fileListView, m_FileList);
                if (System.Windows.Forms.Cursor.Current != null)
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Shows the root of the chosen drive; ignored until the image list exists, as DisplayFile
        /// needs it.
        /// </summary>
        private void driveComboBox_OnSelectedItemChanged(Object sender, System.EventArgs e)
        {
            if (m_SysImageList != null)
            {
                string selectedDrive = driveComboBox.SelectedDrive;
                m_Sfile.SmartText = NLSmartString.FromFixedText(selectedDrive);

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                sPopulate_ListItem(ref m_FileList, selectedDrive);

                DisplayFile(ref fileListView, m_FileList);
                if (System.Windows.Forms.Cursor.Current != null)
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
         
        }

        /// <summary>
        /// Creates a uniquely named subfolder in the current folder and appends it to the list
        /// without re-sorting.
        /// </summary>
        private void createNewFolderButton_Click(object sender, System.EventArgs e)
        {
            string txtdir = this.m_Sfile.Text;
            string newdir;

            try
            {
                sFile strFileInfo;
                ListViewItem item;
                string strDateTime;
                string folderName;
                int i = 1;

                folderName = "New Folder";
                newdir = Path.Combine(txtdir, folderName);
                // Tries New Folder, then New Folder (1), New Folder (2) and so on until a name is
                // free.
                while (Directory.Exists(newdir))
                {
                    folderName = string.Format("New Folder ({0})", i++);
                    newdir = Path.Combine(txtdir, folderName);
                }
                Directory.CreateDirectory(newdir);
                strFileInfo = new sFile();
                strFileInfo.IsFolder = true;
                strFileInfo.FullName = newdir;
                strFileInfo.Type = UseSysImageList.SysImageList.SHGetFileType(newdir);
                strDateTime = Directory.GetLastWriteTime(newdir).ToString();
                strFileInfo.Modified = strDateTime;
                strFileInfo.Name = folderName;

                // Added to m_FileList too, so a later column sort includes the new folder.
                m_FileList.Add(strFileInfo);
                item = new ListViewItem(strFileInfo.Name);
                item.Tag = strFileInfo;
                item.SubItems.Add(FormatSize(strFileInfo.Size));
                item.SubItems.Add(strFileInfo.Type);
                item.SubItems.Add(strDateTime);
                item.ImageIndex = m_SysImageList.IconIndex(newdir, true);
                fileListView.Items.Add(item);

                // Scrolls to the new row, which is always last.
                fileListView.EnsureVisible(fileListView.Items.Count - 1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Switches the list to small-icon view.
        /// </summary>
        private void largeIconbutton_Click(System.Object sender, System.EventArgs e)
        {
            fileListView.View = View.SmallIcon;
        }

        /// <summary>
        /// Switches the list to details view, the only view that shows the columns.
        /// </summary>
        private void smallIconbutton_Click(System.Object sender, System.EventArgs e)
        {
            fileListView.View = View.Details;
        }

        /// <summary>
        /// Reloads the folder shown in the label, once the image list exists.
        /// </summary>
        private void VGAFolderControl_BackButtonBeforeNavigate(System.Object sender, System.EventArgs e)
        {
            if (m_SysImageList != null)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                sPopulate_ListItem(ref m_FileList, m_Sfile.Text);
                DisplayFile(ref fileListView, m_FileList);
                if (System.Windows.Forms.Cursor.Current != null)
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
        }

        #region IGCUIControls implementation

        #region IGCUIControl

        // resolution for the possible compiler warning CS3003
        Point IGCUIControl.Location { get { return this.Location; } set { this.Location = value; } }
        /// <summary>
        /// Each IGCUIControl member forwards to the matching Control member of this control.
        /// </summary>
        Size IGCUIControl.Size { get { return this.Size; } set { this.Size = value; } }
        Rectangle IGCUIControl.Bounds { get { return this.Bounds; } set { this.Bounds = value; } }
        int IGCUIControl.Width { get { return this.Width; } set { this.Width = value; } }
        int IGCUIControl.Height { get { return this.Height; } set { this.Height = value; } }
        bool IGCUIControl.Visible { get { return this.Visible; } set { this.Visible = value; } }
        bool IGCUIControl.Enabled { get { return this.Enabled; } set { this.Enabled = value; } }
        bool IGCUIControl.Capture { get { return this.Capture; } set { this.Capture = value; } }
        bool IGCUIControl.TabStop { get { return this.TabStop; } set { this.TabStop = value; } }
        int IGCUIControl.TabIndex { get { return this.TabIndex; } set { this.TabIndex = value; } }
        Rectangle IGCUIControl.ClientRectangle { get { return this.ClientRectangle; } }

        /// <summary>
        /// Interface events subscribe straight to the control's own events, so handlers receive
        /// this control as sender.
        /// </summary>
        event PaintEventHandler IGCUIControl.Paint
        {
            add { this.Paint += value; }
            remove { this.Paint -= value; }
        }
        event MouseEventHandler IGCUIControl.MouseMove
        {
            add {  this.MouseMove += value;  }
            remove {  this.MouseMove -= value;  }
        }
        event MouseEventHandler IGCUIControl.MouseDown
        {
            add {  this.MouseDown += value;  }
            remove {  this.MouseDown -= value;  }
        }
        event MouseEventHandler IGCUIControl.MouseUp
        {
            add {  this.MouseUp += value;  }
            remove {  this.MouseUp -= value;  }
        }

        event KeyEventHandler IGCUIControl.KeyDown
        {
            add {  this.KeyDown += value;  }
            remove {  this.KeyDown -= value;  }
        }
        event KeyEventHandler IGCUIControl.KeyUp
        {
            add {  this.KeyUp += value;  }
            remove {  this.KeyUp -= value;  }
        }

        #endregion // IGCUIControl

        #endregion
    }
}
