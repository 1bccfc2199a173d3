/*
 * Builds a file browser control with a drive combo, an up-level button, a current-folder label, a
 * filter combo, a detailed list of folders and matching files, and a file-name box. The current
 * folder is held only in the text of the mFilename label. The drive, up, root and folder
 * double-click handlers rewrite that label, call ListFiles to refill the shared fileItems list,
 * and call DisplayFiles to rebuild the rows from it, using icons from a system image list that
 * must already exist. Each filter is a display name plus a semicolon-separated wildcard string
 * kept at the same index as its combo entry; it decides which files are listed and which extension
 * SelectedFilePath appends. Folder changes and row selections are reported through
 * OnSelectedItemChange, name edits through OnFileNameChange, and automation overrides let scripted
 * tests pick rows, count them and type a name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;

using System.Windows.Forms;

using Brimeto.SCS900.Resources;
using Brimeto.Notelib;
using Brimeto.SCS900.UI.VGA;
using UseSysImageList;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// The VGA File control.
	/// Allows navigation and selection of a command-separated list of file extensions.
	/// </summary>
	public class VGAFileControl : VGAUIBaseControl, IGCUIControl, IGCFileControl
	{
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Combo of filter names; entry i pairs with mFilterExtensions[i], and its selection picks the
    /// patterns ListFiles applies.
    /// </summary>
    private VGAWorkflowComboBoxControl mFilterList;
    private VGAUIEditableTextControl mFullFilename;
    private SmartLabel mFilterLabel;
    private SmartLabel mFilenameLabel;
    private SmartListView mFileList;
    /// <summary>
    /// Shows the current folder; its Text is the only place the current directory is kept, read by
    /// every relisting, by the up and root moves and by SelectedFilePath.
    /// </summary>
    private SmartLabel mFilename;
    private VGABitmapButton mDriveSelector;
    private VGABitmapButton mFileControlUpButton;
    private VGADriveComboBoxControl mDriveComboBox;
    /// <summary>
    /// Created once the list view has a handle; DisplayFiles dereferences it for row icons, so the
    /// filter and drive handlers skip relisting while it is still null.
    /// </summary>
    private SysImageList mSystemImageListObj;
    private string mInitialPath;
    /// <summary>
    /// Size right after InitializeComponent; RefreshDisplay restores the height from it each time.
    /// </summary>
    protected Size m_OriginalSize;
    /// <summary>
    /// Optional handler asked whether to swallow an exception raised while opening a list entry;
    /// when it is null, every such exception propagates.
    /// </summary>
    private FileBrowserExceptionDelegate mFileBrowserExceptionDelegate;

		public event FileControlSelectItemEvent OnSelectedItemChange;
    public event Action OnFileNameChange;

    /// <summary>
    /// Text of the name box's label and, in US English, the automation name; the label copies it
    /// once in the constructor, so later changes reach automation only.
    /// </summary>
    public NLSmartString LabelText { get; set; }

    /// <summary>
    /// Unsubscribes from the language controller's event so it no longer holds and calls this
    /// control after disposal; removal with a new delegate over the same method works because
    /// delegates with the same target and method compare equal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      if (disposing)
      {
        MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 -= new LanguageChangedHandler( languageController_ControlObserver );
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the child controls, places them with fixed points or factory layout values and wires
    /// their events; the drive combo, up button, drive selector and folder label all start at top
    /// 3, and RefreshDisplay later moves all but the combo below it.
    /// </summary>
    private void InitializeComponent()
    {
      mFilterList = new VGAWorkflowComboBoxControl();
      mFullFilename = new VGAUIEditableTextControl(false);
      mFilterLabel = new SmartLabel();
      mFilenameLabel = new SmartLabel();
      mFileList = new SmartListView();
      mFilename = new SmartLabel();
      mFileControlUpButton = new VGABitmapButton();
      mDriveSelector = new VGABitmapButton();
      mDriveComboBox = new VGADriveComboBoxControl();
      this.SuspendLayout();
      // 
      // mFilterList
      // 
      this.mFilterList.Location = BaseUIControlFactory.FileComboLocation;
      this.mFilterList.Name = "mFilterList";
      this.mFilterList.Size = BaseUIControlFactory.FileComboSize;
      this.mFilterList.TabIndex = 23;
      this.mFilterList.IsCompactView = true;
      this.mFilterList.OnSelectedItemChanged += new System.EventHandler(this.mFilterList_SelectedIndexChanged);
      // 
      // mFullFilename
      // 
      this.mFullFilename.Location = BaseUIControlFactory.FileNameLocation;
      this.mFullFilename.Name = "mFullFilename";
      this.mFullFilename.Size = new System.Drawing.Size(278, 41);
      this.mFullFilename.TabIndex = 22;
      // 
      // mFilterLabel
      // 
      this.mFilterLabel.FontCategory = GUISettings.FontRole.Label;
      this.mFilterLabel.Location = BaseUIControlFactory.FileTypeLabelLocation;
      this.mFilterLabel.Name = "mFilterLabel";
      this.mFilterLabel.Size = BaseUIControlFactory.FileTypeLabelSize;
      // 
      // mFilenameLabel
      // 
      this.mFilenameLabel.FontCategory = GUISettings.FontRole.Label;
      this.mFilenameLabel.Location = BaseUIControlFactory.FileNameLabelLocation;
      this.mFilenameLabel.Name = "mFilenameLabel";
      this.mFilenameLabel.Size = new System.Drawing.Size(293, 31);
      // 
      // mFileList
      // 
      this.mFileList.FullRowSelect = true;
      this.mFileList.Location = new System.Drawing.Point(3, 68);
      this.mFileList.Name = "mFileList";
      this.mFileList.Size = BaseUIControlFactory.FileListSize;
      this.mFileList.FontSettings = GUISettings.FontRole.ListView;
      this.mFileList.TabIndex = 21;
      this.mFileList.View = View.Details;
      this.mFileList.SelectedIndexChanged += new System.EventHandler(this.lstFiles_SelectedIndexChanged);
      this.mFileList.ColumnClick += new ColumnClickEventHandler(this.lstFiles_ColumnClick);
      // 
      // mFilename
      // 
      this.mFilename.FontCategory = GUISettings.FontRole.Label;
      this.mFilename.Location = new System.Drawing.Point(91, 3);
      this.mFilename.Name = "mFilename";
      this.mFilename.Size = new System.Drawing.Size(350, 62);
      // 
      // mFileControlUpButton
      // 
      this.mFileControlUpButton.BackColor = GUISettings.ControlBackgroundColor;
      this.mFileControlUpButton.HasBorder = false;
      this.mFileControlUpButton.Location = new System.Drawing.Point(3, 3);
      this.mFileControlUpButton.Name = "mFileControlUpButton";
      this.mFileControlUpButton.Size = new System.Drawing.Size(40, 40);
      this.mFileControlUpButton.IsTransparentImage = true;
      this.mFileControlUpButton.SetBitmap( Notelib.NLGraphics.ResizePicture(SCS900.Resources.SCS900Bitmaps.upLevelPictureBox, new Size(40, 40), true), "x_green_40.bmp", true);
      this.mFileControlUpButton.TabIndex = 31;
      this.mFileControlUpButton.Click += new System.EventHandler(this.fileControlUpButton_SelectButtonPressEvent);
      // 
      // mDriveSelector
      // 
      this.mDriveSelector.BackColor = GUISettings.ControlBackgroundColor;
      this.mDriveSelector.HasBorder = false;
      this.mDriveSelector.Location = new System.Drawing.Point(49, 3);
      this.mDriveSelector.Name = "mDriveSelector";
      this.mDriveSelector.Size = new System.Drawing.Size(40, 40);
      this.mDriveSelector.IsTransparentImage = true;
      this.mDriveSelector.SetBitmap( Notelib.NLGraphics.ResizePicture(SCS900.Resources.SCS900Bitmaps.searchFilePictureBox, new Size(40, 40), true), "search_green_40.bmp", true);

      // 
      // mDriveComboBox
      // 
      this.mDriveComboBox.Location = new System.Drawing.Point(3, 3);
      this.mDriveComboBox.Name = "mDriveComboBox";
      this.mDriveComboBox.Size = new System.Drawing.Size((int)(331 * BaseUIControlFactory.WidthScalar),(int)( 41 *BaseUIControlFactory.HeightScalar));
      this.mDriveComboBox.TabIndex = 20;
      this.mDriveComboBox.OnSelectedItemChanged += new EventHandler( mDriveComboBox_SelectedIndexChanged);

      // 
      // VGAFileControl
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.BackColor = GUISettings.ControlBackgroundColor;
      this.Controls.Add(mFilterList);
      this.Controls.Add(mFullFilename);
      this.Controls.Add(mFilterLabel);
      this.Controls.Add(mFilenameLabel);
      this.Controls.Add(mFileList);
      this.Controls.Add(mFilename);
      this.Controls.Add(mDriveSelector);
      this.Controls.Add(mFileControlUpButton);
      this.Controls.Add(mDriveComboBox);
      this.Name = "VGAFileControl";
      this.Size = BaseUIControlFactory.FileListControlSize;
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Appends a filter name to the combo and its pattern string, for example "*.dxf;*.ttm", to
    /// mFilterExtensions at the same position, so GetToken can index one by the other; filters must
    /// be added in display order.
    /// </summary>
    public void AddFilter( NLSmartString filterText, string extensions)
		{
			mFilterList.AddItem( filterText );
			
      mFilterExtensions.Add(extensions);
			
      // The first added filter becomes selected; the index is set only after the pattern is
      // stored, so a lookup through GetToken already finds it.
      if (mFilterList.SelectedIndex < 0) mFilterList.SelectedIndex = 0;
		}
		/// <summary>
		/// Empties both parallel lists; with no filter selected, GetToken returns an empty string
		/// and ListFiles lists folders only.
		/// </summary>
		public void RemoveAllFilters()
		{
			mFilterExtensions.Clear();
			mFilterList.RemoveAll();
		}

		/// <summary>
		/// Write-only: sets the folder label, which is the folder listed when the handle is created
		/// or the control first paints with an image list.
		/// </summary>
		public string InitialPath { set { mInitialPath = value; mFilename.SmartText = NLSmartString.FromFixedText( mInitialPath ); } }

    // Saved file full path
    private string mSelectedFilepath = "";
    /// <summary>
    /// The getter builds the path from the folder label and the typed name, not from
    /// mSelectedFilepath; an empty name gives an empty string.
    /// </summary>
    public string SelectedFilePath
		{
			get
			{
        string currentFolder = mFilename.Text;
        string outFileName = mFullFilename.ValueText.ToString();

        if (string.IsNullOrEmpty(outFileName)) return String.Empty;

        // The selected filter's pattern string; with no filter selected, no extension is added.
        string desiredFilter = GetToken();
        bool hasFilter = !string.IsNullOrEmpty(desiredFilter);

        if (hasFilter)
        {
          string[] tokens = desiredFilter.Split(';');
          string fileToSave = null;
          string extension = Path.GetExtension(outFileName);
          if (!string.IsNullOrEmpty(extension))
            extension = extension.Remove(0, 1);
          else
            extension = "";

          // Each token such as "*.dxf" is trimmed and loses its first character, leaving ".dxf"; a
          // bare "*.*" becomes ".*" and is skipped, so it neither sets the default nor matches.
          foreach (string s in tokens)
          {
            string t = s.Trim().Remove(0, 1);

            if (t != ".*")// The wildcard filter gives no extension
            {
              if (fileToSave == null) // The first extension of the filter is the default one
              {
                fileToSave = t;
              }

              // Example: folder "C:\Jobs\" with filter "*.dxf;*.ttm" and typed "site.TTM" matches
              // ".ttm" ignoring case and is returned as "C:\Jobs\site.TTM".
              if (outFileName.EndsWith(t, StringComparison.OrdinalIgnoreCase))// If the currently typed extension matches the desired extension save it. 
              {
                return Path.Combine(currentFolder, outFileName);
              }
            }
          }

          // Append the default extension when the typed name has none
          if (!string.IsNullOrEmpty(fileToSave) && (extension.Length == 0))
          {
            // Typed "site" has no extension and gets the first non-wildcard one, giving
            // "C:\Jobs\site.dxf"; "site.txt" already has an extension, so it is kept as typed even
            // though it matches no token.
            outFileName += fileToSave;
          }
        }

        // Path.Combine inserts a separator only when the folder text does not already end with
        // one, so both "C:\" and "C:\Jobs" combine correctly.
        return Path.Combine(currentFolder, outFileName);
			}
			set
			{
				// A path to a file that does not exist is ignored without error. An existing one
				// moves the folder label to its directory and puts its name in the text box, but
				// does not relist the files.
				if( File.Exists( value ))
				{
					mSelectedFilepath = value;
					mInitialPath = Path.GetDirectoryName( mSelectedFilepath );
					mFilename.SmartText = NLSmartString.FromFixedText( mInitialPath );
					mFullFilename.ValueText = NLSmartString.FromFixedText( Path.GetFileName( mSelectedFilepath ) );
				}
			}
		}
		/// <summary>
		/// Raw text of the name box, without folder or added extension; setting it replaces that
		/// text.
		/// </summary>
		public string SelectedFileName { get { return mFullFilename.ValueText.ToString(); } set { mFullFilename.ValueText = NLSmartString.FromFixedText( value ); } }

		/// <summary>
		/// The loop runs once per selected row but always tests the first selected index, so the
		/// result depends only on that row; no selection gives false.
		/// </summary>
		public bool IsFolderSelected()
		{
			for ( int ii = mFileList.SelectedIndices.Count; ii >0; ii-=1)
			{
				if (((sFile)mFileList.Items[mFileList.SelectedIndices[0]].Tag).IsFolder)
					return true;
			}

			return false;
		}

    /// <summary>
    /// Opens the selected folder as a double-click would; a selected file is left alone.
    /// </summary>
    public void SelectCurrentFolder()
    {
      if ( IsFolderSelected())
        fileListView_DoubleClick();
    }

    /// <summary>
    /// Runs the up button handler directly; it ignores its sender and arguments, so nulls are
    /// passed.
    /// </summary>
    public void UpDirectory()
    {
      fileControlUpButton_SelectButtonPressEvent( null, null);
    }
    /// <summary>
    /// Cuts the folder text one level at a time until OnlyDriveSelected holds, then lists that
    /// root; unlike the up button, it raises no selection event and leaves the name box as is.
    /// </summary>
    public void ToRootDirectory()
    {
      mSelectedFilepath = "";
      string s = mFilename.Text;
      if (OnlyDriveSelected(s))
        return;

      while (true)
      {
        // Each pass keeps the text up to and including the last separator that is not the final
        // character. Example: "C:\Data\Jobs" becomes "C:\Data\" and then "C:\", which is shorter
        // than four characters and ends the loop; text with no separator becomes empty and also
        // ends it.
        int end = 0;
        int pos = s.IndexOf(Path.DirectorySeparatorChar, end);
        while ((pos != -1) && (pos < s.Length - 1))
        {
          end = pos + 1;
          pos = s.IndexOf(Path.DirectorySeparatorChar, end);
        }
        s = s.Substring(0, end);
        if (OnlyDriveSelected(s))
        {
          break;
        }
      }

      mFilename.SmartText = NLSmartString.FromFixedText( s );
      Cursor.Current = Cursors.WaitCursor;
      ListFiles(ref fileItems, s);
      DisplayFiles(mFileList, fileItems);
      if (Cursor.Current != null)
        Cursor.Current = Cursors.Default;
    }

    /// <summary>
    /// Shared backing list of sFile entries for the current folder: ListFiles refills it,
    /// DisplayFiles and column sorting rebuild rows from it, and new folders are appended to it.
    /// </summary>
    ArrayList fileItems = new ArrayList();
    /// <summary>
    /// One flag serves all columns and is flipped after every header click, so clicks alternate
    /// ascending and descending whichever column is clicked.
    /// </summary>
    Boolean sort_order_asc = true;
    // In order to show the files of a particular type user the mFilterExtensions. The user can choose a particular filter from the mFilterList Combo


    List<string> mFilterExtensions = new List<string>();
    // An object to allow for common display code between the selectors
    protected FixedControlLayouts m_Layouts = new FixedControlLayouts();
    protected FixedGuiControlLayouts m_GuiLayouts = new FixedGuiControlLayouts();

    /// <summary>
    /// The exception handler is stored before InitializeComponent, and m_OriginalSize is taken
    /// after it, so it records the factory control size.
    /// </summary>
    public VGAFileControl(FileBrowserExceptionDelegate fileBrowserExceptionHandler)
    {
      AutomationID = "FileControl";
      LabelText = SCS900Strings.Lbl_Filename_Abbr;
      mFileBrowserExceptionDelegate = fileBrowserExceptionHandler;
      InitializeComponent();
      #region GuiCreation().

      // mFilterLabel
      mFilterLabel.SmartText = SCS900Strings.ValueLabelFormat( SCS900Strings.Lbl_FileType_Abbr );
      // mFilenameLabel
      mFilenameLabel.SmartText = SCS900Strings.ValueLabelFormat( LabelText );
      // Starts with an empty folder; ListFiles returns early for a folder that does not exist, so
      // the list stays empty until InitialPath, SelectedFilePath or a drive choice sets one.
      mInitialPath = "";
      // mFilename
      mFilename.SmartText = NLSmartString.FromFixedText( mInitialPath );

      // add events
      this.Paint += new PaintEventHandler( VGAFileControl_Paint);
      this.HandleCreated += new System.EventHandler(VGAFileControl_HandleCreated);
      this.HandleDestroyed += new EventHandler(VGAFileControl_HandleDestroyed);

      mFullFilename.TextChanged += new System.EventHandler(mFullFilename_TextChanged);

      m_OriginalSize = Size;

      // moved controls
      m_Layouts.AddControl(mDriveSelector);
      // Controls registered here are repositioned by the layout helpers on each RefreshDisplay;
      // the name box, drive combo and filter combo go to m_GuiLayouts and are set to full width.
      m_Layouts.AddControl(mFileControlUpButton);
      m_Layouts.AddControl(mFilterLabel);
      m_Layouts.AddControl(mFilenameLabel);
      m_Layouts.AddControl(mFileList);
      m_Layouts.AddControl(mFilename);
      m_GuiLayouts.AddControl(mFullFilename, 50);
      mFullFilename.ValueWidthType = UIControlWidthType.Full;

      m_GuiLayouts.AddControl(mDriveComboBox, 50);
      m_GuiLayouts.AddControl(mFilterList, 50);
      mFilterList.WidthType = UIControlWidthType.Full;

      #endregion

      // Hooks the list view's window procedure for the given message so
      // fileListView_MouseDoubleClickProcCallback handles double-clicks on rows.
      NLWndProcHooker.HookWndProc(mFileList, fileListView_MouseDoubleClickProcCallback, 0x203);
      // Column headers are rebuilt when the display language changes; Dispose removes this
      // subscription.
      MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 += new LanguageChangedHandler( languageController_ControlObserver );
    }

    /// <summary>
    /// The automation name is the label text in US English, the same text FindMatchingControls and
    /// AutomationSetItemValue match against.
    /// </summary>
    protected override string GetDefaultAutomationName()
    {
      return this.LabelText.ToUSEnglish();
    }

    // Clear info and fire event for upper layer
    private void ClearInfoAndFireEvent()
    {
      // Called after every folder change: clears the typed name, then reports DirChanged.
      mFullFilename.ValueText = NLSmartString.Empty;
      OnSelectedItemChange(FileControlSelectType.DirChanged);
    }

    // Update info and fire event
    private void UpdateInfoAndFire(sFile item)
    {
      // A folder row reports ChangeToBoth and a file row FileChanged; in both cases the row's name
      // is copied into the name box first, so subscribers reading SelectedFileName see it.
      FileControlSelectType selectType;

      if (item.IsFolder)
      {
        selectType = FileControlSelectType.ChangeToBoth;
      }
      else
      {
        selectType = FileControlSelectType.FileChanged;
      }
      mFullFilename.ValueText = NLSmartString.FromFixedText(item.Name);

      OnSelectedItemChange(selectType);      
    }

    // When doubleclick and enter key, do the things.
    protected void fileListView_DoubleClick()
    {
      // If nothing selected, return.
      if (mFileList.SelectedIndices.Count <= 0)
      {
        return;
      }

      // The path is read before the try so the catch block can pass it to
      // mFileBrowserExceptionDelegate.
      string path = ((sFile)mFileList.Items[mFileList.SelectedIndices[0]].Tag).FullName;

			try
			{
  			if (((sFile)mFileList.Items[mFileList.SelectedIndices[0]].Tag).IsFolder)
  			{
  				Cursor.Current = Cursors.WaitCursor;
  				// The folder is listed before the label changes, so if the scan throws, the label
  				// still shows the previous folder.
  				ListFiles( ref fileItems, path);
                DisplayFiles(mFileList, fileItems);
  				if (Cursor.Current != null)
  					Cursor.Current = Cursors.Default;
  				mFilename.SmartText = NLSmartString.FromFixedText( path );
  				ClearInfoAndFireEvent();
  			}
  			else
  			{
					// Opening a file only records its path and shows its name; no selection event
					// is raised here.
					mSelectedFilepath = path;
					mFullFilename.ValueText = NLSmartString.FromFixedText( Path.GetFileName( mSelectedFilepath ) );
				}
			}
			catch (Exception e)
			{
				// If the file is invalid, maybe the user will happily continue using it
				if (mFileBrowserExceptionDelegate != null)
				{
          // A true return from the handler swallows the exception; false, or no handler, rethrows
          // it with its original stack.
          if (mFileBrowserExceptionDelegate(e, path))
          {
						return;
					}
				}
        // Otherwise, we'll throw up the dialogue
				throw;
			}

      return;
    }

    /// <summary>
    /// When the user double-clicks on a list item, the listbox is resetting its layout information, which causes a click on 
    /// an item because the mouse doesn't move.  Since we based the file type on the mouse position, we did click on an item.
    /// The intent of this callback is prevent the listbox from resetting the state after a double-click when the double-clicking
    /// is expected to move clear up the directory tree.  This method does the ListView's processing, so in any case, DO NOT set
    /// the handled boolean, EXCEPT if you want to swallow up the double-click.
    /// </summary>
    /// <param name="hwnd">hwnd of the control that was double-clicked</param>
    /// <param name="msg">the message handled, double-click in this case</param>
    /// <param name="wParam">A message parameter</param>
    /// <param name="lParam">A message parameter, in this case the mouse position when the double click occurred</param>
    /// <param name="handled">MODIFY ONLY TO SWALLOW THE DOUBLE-CLICK TO PREVENT THE LIST VIEW FROM RESSETTING BACK TO THE CLICKED STATE</param>
    /// <returns>The result of the callback.  As a rule, unless you really know what you're doing, set this to zero.</returns>
    protected int fileListView_MouseDoubleClickProcCallback(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled)
    {
      // lParam carries the click point; the hit test finds which row, if any, lies under it.
      System.Drawing.Point mousePos = NLWinAPI.LParamToPoint(lParam);
      NLWinAPI.ListViewHitTestInfo info = NLWinAPI.HitTest(mFileList, mousePos);
      if (info.Item >= 0)
      {
        // BeginInvoke queues the open so it runs after the list view finishes its own handling of
        // the message; a double-click on empty space does nothing. Returning 0 with handled left
        // false lets the list view process the message normally.
        this.mFileList.BeginInvoke(new Action(this.fileListView_DoubleClick));
      }
      return 0;
    }

    /// <summary>
    /// Once the list view has a handle, the system image list is attached and the current folder is listed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void VGAFileControl_Paint( object sender, PaintEventArgs e)
    {
      // Reading the list view's Handle creates it if needed. The image list is built and the
      // folder listed only while mSystemImageListObj is still null, so once HandleCreated has run,
      // painting skips this.
      if ((mFileList.Handle != IntPtr.Zero) && (null == mSystemImageListObj))
      {
        mSystemImageListObj = new SysImageList(SysImageListSize.smallIcons);
        SysImageListHelper.SetListViewImageList(mFileList, mSystemImageListObj, false);
        Cursor.Current = Cursors.WaitCursor;
        ListFiles(ref fileItems, mFilename.Text);
        DisplayFiles(mFileList, fileItems);
        if (Cursor.Current != null)
          Cursor.Current = Cursors.Default;
      }
    }

    /// <summary>
    /// Called when the control is blown away, we don't get theImage list freed unless we remember to call this function.
    /// </summary>
    public void ClearImageList()
    {
      // Detaches the system image list from the list view; nothing happens if the handle reads as
      // zero.
      if (mFileList.Handle != IntPtr.Zero)
      {
        SysImageListHelper.ClearListViewImageList(mFileList);
      }
    }

    /// <summary>
    /// Frees the image list of the list view when the handle goes away.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void VGAFileControl_HandleDestroyed( object sender,  EventArgs e)
    {
      // Same detach as ClearImageList, run when the control's handle goes away;
      // mSystemImageListObj keeps its value.
      if (mFileList.Handle != IntPtr.Zero)
      {
        SysImageListHelper.ClearListViewImageList(mFileList);
      }
    }

    protected void VGAFileControl_HandleCreated(object sender, EventArgs e)
    {
      if ((mFileList.Handle != IntPtr.Zero) && (null == mSystemImageListObj))
      {
        mSystemImageListObj = new SysImageList(SysImageListSize.smallIcons);
        SysImageListHelper.SetListViewImageList(mFileList, mSystemImageListObj, false);
      }
		// Unlike the paint path, the folder is listed on every handle creation, including when a
		// handle is recreated.
		Cursor.Current = Cursors.WaitCursor;
        ListFiles(ref fileItems, mFilename.Text);
        DisplayFiles(mFileList, fileItems);
      if (Cursor.Current != null)
        Cursor.Current = Cursors.Default;
    }
	
    public override void RefreshDisplay()
    {
      // Height returns to the original size and width to MaximumSize before the layout helpers
      // place the children.
      int delta;

      // always be original size
      Height = m_OriginalSize.Height;

      // force X back to a preselected value
      Size maxSize = MaximumSize;
      Width = maxSize.Width;

      // do the adjustments for the gui guys.
      m_Layouts.RefreshDisplay();
      m_GuiLayouts.RefreshDisplay();

      // With the drive combo on top, delta is the distance from the up button's top to 2 pixels
      // below the combo. Example with scalars of 1: the combo at top 3 and height 41 has Bottom
      // 44, and the button at top 3 gives delta 43. The list then moves from 68 to 111 and loses
      // 43 pixels of height, keeping its bottom edge fixed.
      mDriveComboBox.Visible = true;

      // determine adjustment delda for up button
      delta = mDriveComboBox.Bottom -mFileControlUpButton.Top + 2;

      // adjust up button location
      mFileControlUpButton.Top = mFileControlUpButton.Top + delta ;
      mDriveSelector.Top=mDriveSelector.Top+ delta;

      // adjust filename location
      mFilename.Top = mFilename.Top + delta;

      // adjust the list control
      mFileList.Top = mFileList.Top + delta;

      // adjust the listbox
      mFileList.Height = mFileList.Height - delta;
    }


    #region functions

    /// <summary>
    /// Treats any text shorter than four characters as a drive root: "C:\" (3) is one, "C:\A" (4)
    /// is not, and an empty string also counts.
    /// </summary>
    private bool OnlyDriveSelected(string s)
    {
      return s.Length < 4;
    }

    /// <summary>
    /// Returns the pattern string paired with the selected filter, or empty when none is selected;
    /// relies on the combo and mFilterExtensions having the same order and length.
    /// </summary>
    private string GetToken()
    {
      if (mFilterList.SelectedIndex < 0)
        return "";
      else
        return mFilterExtensions[mFilterList.SelectedIndex];
    }

    /// <summary>
    /// Checks the directory and sorts the entries into the list of objects.
    /// </summary>
    /// <param name="entries"></param>
    /// <param name="folder"></param>
    private void ListDirectories(ref ArrayList entries, string folder)
    {
      // A missing folder leaves entries unchanged.
      if (!Directory.Exists(folder))
        return;
      
      // Directory

      string[] Dirs = Directory.GetDirectories(folder);
      // Subfolders of one folder sorted by full path come out in name order, and they are added
      // ahead of any files ListFiles appends.
      Array.Sort(Dirs);

      // files info ^^ (name, ext, len, date)

      for (int n = 0; n < Dirs.Length; n++)
      {

        sFile entry = new sFile();
        entry.IsFolder = true;
        entry.FullName = Dirs[n];
        entry.Type = SysImageList.SHGetFileType(Dirs[n]);
        entry.Modified = Directory.GetLastWriteTime(Dirs[n]).ToString();
        // The name is the text after the last separator, so "C:\Jobs\Site1" gives "Site1". Size
        // stays null, which FormatSize shows as empty.
        entry.Name = Dirs[n].Substring(Dirs[n].LastIndexOf(Path.DirectorySeparatorChar) + 1, Dirs[n].Length - 1 - Dirs[n].LastIndexOf(Path.DirectorySeparatorChar));
        entries.Add(entry);

      }
    }

    /// <summary>
    /// This function will list the folders and the files of the selected filter and then update an array with their information.
    /// </summary>
    /// <param name="entries"></param>
    /// <param name="folder"></param>
    private void ListFiles(ref ArrayList entries, string folder)
    {
      // Entries are cleared first, so a missing folder leaves nothing and a missing filter leaves
      // folders only.
      entries.Clear();
      if (Directory.Exists(folder) == false)
        return;

      ListDirectories(ref entries, folder);

      string f = GetToken();
      if (string.IsNullOrEmpty(f))
        return;

      string file;
      sFile entry;
      FileInfo fileInfo;
      foreach (string filter in GetToken().Split(';'))
      {
        if (string.IsNullOrEmpty(filter))
          continue;

        // Each wildcard pattern becomes an anchored regex: Regex.Escape turns * and ? into \* and
        // \?, which are replaced by .* and a single dot. So "*.dxf" becomes ^.*\.dxf$ and, with
        // case ignored, matches "a.DXF".
        string[] files = Array.FindAll(Directory.GetFiles(folder), x => Regex.IsMatch(Path.GetFileName(x), "^" + Regex.Escape(filter).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase)); // without case, as the device's file system
        for (int n = 0; n < files.Length; n++)
        {
          file = files[n];
          entry = new sFile();
          entry.IsFolder = false;
          entry.FullName = file;
          fileInfo = new FileInfo(file);

          // Size is kept as byte-count text, which FormatSize and the size sorters parse later;
          // Modified is DateTime text that the date sorters parse back.
          entry.Size = fileInfo.Length.ToString();
          entry.Modified = File.GetLastWriteTime(file).ToString();
          entry.Name = file.Substring(file.LastIndexOf(Path.DirectorySeparatorChar) + 1, file.Length - 1 - file.LastIndexOf(Path.DirectorySeparatorChar));
          entry.Type = SysImageList.SHGetFileType(file);
          entries.Add(entry);

        }
      }
    }

    /// <summary>
    /// Columns are in this order in the listview: Filename,Type,Size,ModifiedDate
    /// </summary>
    /// <param name="lw"></param>
    private static void SetupDefaultColumns(SmartListView lw)
    {
      // Columns are added as name, size, type and modified date, matching the subitem order in
      // DisplayFiles and the column numbers in SortListView. Widths are 1/3, 1/5, 1/5 and 4/15 of
      // the list width, which add up to the whole: a 450-pixel list gives 150, 90, 90 and 120.
      lw.Columns.Clear();
      lw.Columns.Add(SCS900Strings.Col_Filename.ToString(), lw.Width / 3,
                     HorizontalAlignment.Left);
      lw.Columns.Add(SCS900Strings.Col_FileSize.ToString(), lw.Width / 5, HorizontalAlignment.Left);
      lw.Columns.Add(SCS900Strings.Col_FileType.ToString(), lw.Width/5, HorizontalAlignment.Left);
      lw.Columns.Add(SCS900Strings.Col_ModifiedDate.ToString(), 4 * lw.Width / 15, HorizontalAlignment.Left);
    }
    /// <summary>
    /// Rebuilds every row from the entries in list order; Clear removes columns as well as items,
    /// hence the column setup. mSystemImageListObj must already exist.
    /// </summary>
    private void DisplayFiles(SmartListView lw, ArrayList al)
    {
      ListViewItem lvItemIndex = null;
      string FileIcon;


      lw.Clear();
      SetupDefaultColumns(lw);
      
      // Loop thru items
      foreach (sFile it in al)
      {
        lvItemIndex = new ListViewItem(it.Name);
        lvItemIndex.SubItems.Add(FormatSize(it.Size));
        lvItemIndex.SubItems.Add(it.Type);
        lvItemIndex.SubItems.Add(it.Modified);

        FileIcon = "";
        // The icon lookup uses the full path; a name with no separator gets a trailing backslash
        // before the lookup.
        if (it.FullName.IndexOf(Path.DirectorySeparatorChar) != -1)
          FileIcon = it.FullName;
        else if (it.FullName.EndsWith("\\"))
          FileIcon = it.FullName;
        else
        {
          FileIcon = it.FullName + "\\";
        }
        lvItemIndex.Tag = it;
        lvItemIndex.ImageIndex = mSystemImageListObj.IconIndex(FileIcon, true);

        // Move cursor to next item and display on screen..
        lw.Items.Add(lvItemIndex);
      }
    }
    /// <summary>
    /// Sorts the backing list in place: column 0 by name, 1 by size, 2 by type, 3 by modified date;
    /// any other column index leaves it unchanged.
    /// </summary>
    private void SortListView(ref ArrayList lw, int Column, bool Ascending)
    {
      //'for sorting data in a columnheader of listview.

      switch (Column)
      {
        case 0:
          if (Ascending == true)
          {
            lw.Sort(new SortNameAsc());
          }
          else
          {
            lw.Sort(new SortNameDesc());
          }
          break;

        case 1:
          if (Ascending == true)
          {
            lw.Sort(new SortSizeAsc());
          }
          else
          {
            lw.Sort(new SortSizeDesc());
          }
          break;

        case 2:
          if (Ascending == true)
          {
            lw.Sort(new SortTypeAsc());
          }
          else
          {
            lw.Sort(new SortTypeDesc());
          }
          break;

        case 3:
          if (Ascending == true)
          {
            lw.Sort(new SortModifiedAsc());
          }
          else
          {
            lw.Sort(new SortModifiedDesc());
          }
          break;

      }
    }

    #region SorterClasses
    /// <summary>
    /// Each comparer casts both objects to sFile, and each descending one swaps the arguments of
    /// its ascending twin. Names, full names and types compare case-insensitively.
    /// </summary>
    public class SortNameDesc : IComparer
    {
      int IComparer.Compare(Object x, Object y)
      {
        return (new CaseInsensitiveComparer()).Compare(((sFile)y).Name, ((sFile)x).Name);
      }
    }

    public class SortNameAsc : IComparer
    {
      int IComparer.Compare(Object x, Object y)
      {
        return (new CaseInsensitiveComparer()).Compare(((sFile)x).Name, ((sFile)y).Name);
      }
    }

    public class SortFullNmeAsc : IComparer
    {
      int IComparer.Compare(Object x, Object y)
      {
        return (new CaseInsensitiveComparer()).Compare(((sFile)x).FullName, ((sFile)y).FullName);
      }
    }

    public class SortFullNameDesc : IComparer
    {
      int IComparer.Compare(Object x, Object y)
      {
        return (new CaseInsensitiveComparer()).Compare(((sFile)y).FullName, ((sFile)x).FullName);
      }
    }

    public class SortTypeDesc : IComparer
    {
      int IComparer.Compare(Object x, Object y)
      {       
        return (new CaseInsensitiveComparer()).Compare(((sFile)y).Type, ((sFile)x).Type);
      }
    }
    public class SortTypeAsc : IComparer
    {
      int IComparer.Compare(Object x, Object y)
      {
        return (new CaseInsensitiveComparer()).Compare(((sFile)x).Type, ((sFile)y).Type);
      }
    }
   

    /// <summary>
    /// Identical size strings, including two nulls for folders, compare equal. An empty size sorts
    /// before any file size, so folders lead when ascending. Other sizes are parsed as numbers, so
    /// "900" sorts before "1200".
    /// </summary>
    public class SortSizeAsc : IComparer
    {
      int IComparer.Compare(Object x, Object y)
      {
        if (((sFile)y).Size == ((sFile)x).Size)
          return 0;
        if (string.IsNullOrEmpty(((sFile)x).Size))
            return -1;
        if (string.IsNullOrEmpty(((sFile)y).Size))
            return 1;
        if (double.Parse(((sFile)x).Size) > double.Parse(((sFile)y).Size))
        {
          return 1;
        }
        else
        {
          if (double.Parse(((sFile)x).Size) == double.Parse(((sFile)y).Size))
          {
            return 0;
          }
          else
          {
            return -1;
          }
        }
      }
    }

    /// <summary>
    /// Mirror of SortSizeAsc: empty sizes sort last and larger sizes first.
    /// </summary>
    public class SortSizeDesc : IComparer
    {
      int IComparer.Compare(Object x, Object y)
      {
        if (((sFile)y).Size == ((sFile)x).Size)
          return 0;
        if (string.IsNullOrEmpty(((sFile)x).Size))
          return 1;
        if (string.IsNullOrEmpty(((sFile)y).Size))
          return -1;
        if (double.Parse(((sFile)y).Size) > double.Parse(((sFile)x).Size))
        {
          return 1;
        }
        else
        {
          if (double.Parse(((sFile)x).Size) == double.Parse(((sFile)y).Size))
          {
            return 0;
          }
          else
          {
            return -1;
          }
        }
      }
    }
   

    /// <summary>
    /// Parses the stored Modified text back into dates, so entries compare by time rather than by
    /// text.
    /// </summary>
    public class SortModifiedAsc : IComparer
    {
      int IComparer.Compare(Object x, Object y)
      {
        return DateTime.Compare(DateTime.Parse(((sFile)x).Modified), DateTime.Parse(((sFile)y).Modified));
      }
    }
    public class SortModifiedDesc : IComparer
    {
      int IComparer.Compare(Object x, Object y)
      {
        return DateTime.Compare(DateTime.Parse(((sFile)y).Modified), DateTime.Parse(((sFile)x).Modified));
      }
    }
    #endregion

    /// <summary>
    /// Null, empty or non-numeric input gives an empty string. Integer division and strict
    /// comparisons mean 1500 gives "1 KB", 1024 stays "1024 bytes", 1048576 gives "1024 KB" and
    /// 1048577 gives "1 MB".
    /// </summary>
    public static string FormatSize(string Length)
      {

          string retVal;

          long LenInByte, LenInKb;



          if (Length == null)
              return "";
          if (Length.Length == 0)
              return "";

          try
          {

              try
              {
                  LenInByte = long.Parse(Length);
              }
              catch { return ""; }
              if (LenInByte > 1048576)
              {
                  LenInKb = LenInByte / 1048576;
                  retVal = LenInKb.ToString() + " MB";

              }
              else if (LenInByte > 1024)
              {
                  LenInKb = LenInByte / 1024;
                  retVal = LenInKb.ToString() + " KB";

              }
              else
              {
                  retVal = LenInByte.ToString() + " bytes";

              }


          }
          catch
          {
              // Falls back to the localized unknown-size text if formatting throws.
              retVal = SCS900Strings.Col_FileSize_Unknown.ToString();
          }
          return retVal;

      }

      /// <summary>
      /// Relists the current folder under the newly selected filter. Before the image list exists,
      /// the change is only stored, and the first listing uses it.
      /// </summary>
      private void mFilterList_SelectedIndexChanged(object sender, EventArgs e)
      {
      if (mSystemImageListObj == null)
        return;

      Cursor.Current = Cursors.WaitCursor;
      ListFiles(ref fileItems, mFilename.Text);
      DisplayFiles(mFileList, fileItems);
      if (Cursor.Current != null)
        Cursor.Current = Cursors.Default;
    }
    /// <summary>
    /// Moves to the parent folder with one pass of the cut in ToRootDirectory, so "C:\Data\Jobs"
    /// becomes "C:\Data\"; at a drive root nothing happens. The name box is then cleared and
    /// DirChanged raised.
    /// </summary>
    private void fileControlUpButton_SelectButtonPressEvent(object sender, EventArgs e)
    {
      mSelectedFilepath = "";
      string path = mFilename.Text;
      if (OnlyDriveSelected(path))
        return;

      int endPos = 0;
      int pos = path.IndexOf(Path.DirectorySeparatorChar, endPos);
      while ((pos != -1) && (pos < path.Length - 1))
      {
        endPos = pos + 1;
        pos = path.IndexOf(Path.DirectorySeparatorChar, endPos);
      }
      path = path.Substring(0, endPos);
      mFilename.SmartText = NLSmartString.FromFixedText( path );
      Cursor.Current = Cursors.WaitCursor;
      ListFiles(ref fileItems, path);
      DisplayFiles(mFileList, fileItems);
      if (Cursor.Current != null)
        Cursor.Current = Cursors.Default;
      ClearInfoAndFireEvent();
    }

    private void mDriveComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      string path;

      // Lists the root of the chosen drive, clears the name box and reports DirChanged; ignored
      // until the image list exists, since DisplayFiles needs it.
      if (mSystemImageListObj == null)
        return;

      mSelectedFilepath = "";
      // Get proper drive
      path = mDriveComboBox.SelectedDrive;

      // File name
      mFilename.SmartText = NLSmartString.FromFixedText( path );

      // Cursor
      Cursor.Current = Cursors.WaitCursor;
      // List files
      ListFiles(ref fileItems, path);
      DisplayFiles(mFileList, fileItems);
      // Cursor
      if (Cursor.Current != null)
        Cursor.Current = Cursors.Default;

      ClearInfoAndFireEvent();
    }

    // Makes a new folder in the current folder
    private void mFileList_CreateNewFolderMethod(object sender, EventArgs e)
    {
      // Creates a folder in the current folder and adds it to the backing list and the list view
      // without a full relist; any exception is swallowed.
      string path = mFilename.Text;
      try
      {
        int i = 1;
        string folderName = "NewFolder";
        string fullName = Path.Combine(path, folderName);
        // Tries "NewFolder", then "NewFolder_1", "NewFolder_2" and so on until a name is free.
        while (Directory.Exists(fullName))
        {
          folderName = String.Format("NewFolder_{0}", i++);
          fullName = Path.Combine(path, folderName);
        }
        Directory.CreateDirectory(fullName);

        sFile f = new sFile();
        f.IsFolder = true;
        f.FullName = fullName;
        f.Type = SysImageList.SHGetFileType(fullName);
        f.Modified = Directory.GetLastWriteTime(fullName).ToString();
        f.Name = folderName;
        fileItems.Add(f);
        ListViewItem i2 = new ListViewItem(f.Name);
        i2.Tag = f;
        i2.SubItems.Add(FormatSize(f.Size));
        i2.SubItems.Add(f.Type);
        i2.SubItems.Add(f.Modified);
        i2.ImageIndex = mSystemImageListObj.IconIndex(fullName, true);
        mFileList.Items.Add(i2);
        // Scrolls to the new row at the end of the list.
        mFileList.EnsureVisible(mFileList.Items.Count - 1);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Switches the list to small icons.
    /// </summary>
    private void VGAEditableBitmapButton3_SelectButtonPressEvent(object sender, EventArgs e)
    {
      mFileList.View = View.SmallIcon;
    }

    /// <summary>
    /// Switches the list back to the detailed view with columns.
    /// </summary>
    private void VGAEditableBitmapButton2_SelectButtonPressEvent(object sender, EventArgs e)
    {
      mFileList.View = View.Details;
    }

    /// <summary>
    /// This function sorts on a column header click.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void lstFiles_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      // Sorts the backing list in the current direction, flips the direction for the next click
      // and rebuilds only the rows; the columns are kept.
      ListViewItem temp;
      int clmnIndx = e.Column;
      bool Asc = sort_order_asc;

      SortListView(ref fileItems, clmnIndx, Asc);
      sort_order_asc = !sort_order_asc;
      mFileList.Items.Clear();

      foreach (sFile t in fileItems)
      {
        temp = new ListViewItem(t.Name);
        temp.Tag = t;
        temp.SubItems.Add(FormatSize(t.Size));
        temp.SubItems.Add(t.Type);
        temp.SubItems.Add(t.Modified);
        string FileIcon = "";
        // The icon path follows the same rule as in DisplayFiles.
        if (t.FullName.IndexOf(Path.DirectorySeparatorChar) != -1)
          FileIcon = t.FullName;
        else
        {
          FileIcon = t.FullName + "\\";
        }

        temp.ImageIndex = mSystemImageListObj.IconIndex(FileIcon, true);
        mFileList.Items.Add(temp);
      }



    }



    /// <summary>
    /// Passes along the selected item up to the user.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void lstFiles_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Reports the first selected row; a change that leaves nothing selected raises no event.
      if (mFileList.SelectedIndices.Count <= 0)
      {
        return;
      }

      UpdateInfoAndFire((sFile)mFileList.Items[mFileList.SelectedIndices[0]].Tag);
    }

    #endregion

		public override bool AutomationSelectListItem( TestElementReference reference, string itemInEnglish )
		{
			// Only answers references to "DirectoryListView"; selects the first row whose name
			// equals the text ignoring case, after focusing the list.
			if (!TestElementReference.IsMatchNoCounter(reference.Id, "DirectoryListView"))
				return false;

			for (int ii = 0; ii < mFileList.Items.Count; ii++)
			{
				sFile file = (sFile)(mFileList.Items[ii].Tag);
        if (String.Compare(file.Name, itemInEnglish, true) == 0)
				{
          mFileList.Focus();
					mFileList.Items[ii].Selected = true;
					return true;
				}
			}

			// not found
			return false;
		}


    /// <summary>
    /// Gives the row count, 0 when empty; null only if the list or its items are missing.
    /// </summary>
    public override int? AutomationListCount(TestElementReference reference)
		{
			// Return how many items can be selected
        if (mFileList != null)
        {
          if (null != mFileList.Items)
          {
            if (mFileList.Items.Count >= 1)
              return mFileList.Items.Count;
            else
              return 0;
          }
        }

			// this operation failed
			return null;
		}


		public override bool AutomationOptionNotInList( TestElementReference reference, string itemInEnglish )
		{
			// Returns true for references to other controls, and also when no row name matches
			// ignoring case.
			if (!TestElementReference.IsMatchNoCounter(reference.Id, "DirectoryListView"))
				return true;

			for (int ii = 0; ii < mFileList.Items.Count; ii++)
			{
				sFile file = (sFile)(mFileList.Items[ii].Tag);
        if (String.Compare(file.Name, itemInEnglish, true) == 0)
					return false;
			}

			// not found
			return true;
		}

    public override IEnumerable<ITestElementReference> FindMatchingControls( string id )
    {
      // A grid cell id is converted from 1-based to 0-based row and column and checked against the
      // list; row 2, column 1 becomes row 1, column 0. Row 0 becomes -1 and passes the check,
      // while AutomationSetFocus rejects it.
      GridTestElementReference cell = GridTestElementReference.CreateIfValid( id, this, null );
      if (null != cell)
      {
        if (cell.IsActiveCellReference)
        {
          throw new ArgumentOutOfRangeException( "Active cell is not supported in the file list" );
        }
        cell.RowNum--;
        cell.ColNum--;
        if ((cell.ColNum < 0) || (cell.ColNum >= this.mFileList.Columns.Count) ||
          (-1 > cell.RowNum) || (cell.RowNum >= this.mFileList.Items.Count))
        {
          throw new ArgumentOutOfRangeException( "Invalid row or column in Cell control" );
        }
        yield return cell;
        yield break;
      }
      // Otherwise this control matches either the fixed list id or the US-English label text,
      // followed by whatever the base class finds.
      string[] stringMatches = { "DirectoryListView", LabelText.ToUSEnglish() };
      if (TestElementReference.IsMatch( id, stringMatches ))
      {
        yield return TestElementReference.Create( this, id );
      }
      foreach (ITestElementReference testElem in base.FindMatchingControls( id ))
      {
        yield return testElem;
      }
    }

    #region MiscGUI

    public override bool AutomationSetItemValue( TestElementReference reference, string value )
    {
      // Only a reference matching the label text is handled: the control takes focus and the value
      // replaces the name box text.
      if (!reference.IsMatch( LabelText ))
      {
        return false;
      }
      this.Focus();
      mFullFilename.ValueText = NLSmartString.FromFixedText( value );
      return true;
    }

    #endregion

    /// <summary>
    /// The explicit IGCUIControl members below each forward to the same-named base Control member.
    /// </summary>
    bool IGCUIControl.Visible {
      get {
        return base.Visible;
      }

      set {
        base.Visible = value;
      }
    }

    bool IGCUIControl.Enabled {
      get {
        return base.Enabled;
      }

      set {
        base.Enabled = value;
      }
    }

    int IGCUIControl.Height {
      get {
        return base.Height;
      }

      set {
        base.Height = value;
      }
    }

    System.Drawing.Rectangle IGCUIControl.Bounds {
      get {
        return base.Bounds;
      }

      set {
        base.Bounds = value;
      }
    }

    bool IGCUIControl.Capture { 
      get {
        return base.Capture;
      } 
      
      set {
        base.Capture = value;
      } 
    }

    System.Drawing.Point IGCUIControl.Location {
      get {
        return base.Location;
      }

      set {
        base.Location = value;
      }
    }

    System.Drawing.Size IGCUIControl.Size {
      get {
        return base.Size;
      }

      set {
        base.Size = value;
      }
    }

    public override bool AutomationSetFocus(TestElementReference reference)
    {
      // A grid reference focuses the list and selects the row by its 0-based index; row -1 is
      // refused with an exception.
      GridTestElementReference asGridRef = reference as GridTestElementReference;
      if (null != asGridRef)
      {
        if (-1 == asGridRef.RowNum)
        {
          throw new ArgumentOutOfRangeException( "cannot have a row of -1" );
        }
        this.mFileList.Focus();
        this.mFileList.Items[asGridRef.RowNum].Selected = true;
        return true;
      }
      return base.AutomationSetFocus(reference);
    }

    System.Drawing.Rectangle IGCUIControl.ClientRectangle {
      get {
        return base.ClientRectangle;
      }
    }

    bool IGCUIControl.TabStop {
      get {
        return base.TabStop;
      }

      set {
        base.TabStop = value;
      }
    }

    int IGCUIControl.TabIndex {
      get {
        return base.TabIndex;
      }
      set {
        base.TabIndex = value;
      }
    }

    int IGCUIControl.Width {
      get {
        return base.Width;
      }

      set {
        base.Width = value;
      }
    }

    event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseMove { 
      add {
        base.MouseMove += value;
      } 
      
      remove {
        base.MouseMove -= value;
      }
    }

    event MouseEventHandler IGCUIControl.MouseDown { 
      add {
        base.MouseDown += value;
      } 
      
      remove {
        base.MouseDown -= value;
      }
    }

    event MouseEventHandler IGCUIControl.MouseUp { 
      add {
        base.MouseUp += value;
      } 
      
      remove {
        base.MouseUp -= value;
      }
    }

    event KeyEventHandler IGCUIControl.KeyDown { 
      add {
        base.KeyDown += value;
      } 
      
      remove {
        base.KeyDown -= value;
      }
    }

    event KeyEventHandler IGCUIControl.KeyUp { 
      add {
        base.KeyUp += value;
      } 
      
      remove {
        base.KeyUp -= value;
      }
    }

    event PaintEventHandler IGCUIControl.Paint { 
      add {
        base.Paint += value;
      } 
      
      remove {
        base.Paint -= value;
      }
    }

    private void languageController_ControlObserver(object sender, ILanguageChangedArgs e)
    {
      // Rebuilds the headers in the new language; SetupDefaultColumns clears and re-adds columns
      // only, so the rows remain.
      SetupDefaultColumns(mFileList);
    }

    private void mFullFilename_TextChanged(object sender, EventArgs e)
    {
      // Forwards each text change of the name box to OnFileNameChange when it has subscribers.
      if(this.OnFileNameChange != null)
        this.OnFileNameChange();
    }

    /// <summary>
    /// Value-type record stored boxed in fileItems and in each row's Tag; Size is null for folders,
    /// and Size and Modified hold text that is parsed again for display and sorting.
    /// </summary>
    public struct sFile
    {
      public bool IsFolder;
      public string FullName;
      public string Name;
      public string Size;
      public string Modified;
      public string Type;
    }
  }
}
