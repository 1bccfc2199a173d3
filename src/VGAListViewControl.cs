/*
 * Hosts a label and a details-mode list view in one control: the label sits at the top and the
 * list goes beside or below it, sized from a viewable item count or a custom height. Each row
 * keeps its formattable strings in a RowItem tag, so the shown texts can be rebuilt when the
 * display language changes and automation can read or match them in US English. Columns are kept
 * twice, as VGALVColumn entries and as list view headers, in the same order. The language-change
 * subscription made in the constructor is removed in Dispose. Layout is done only in
 * RefreshDisplay, once MaximumSize has a bounded width.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;

using Brimeto.Notelib;
using Brimeto.SCS900.Testing.API;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Resources.Strings;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Standard list view control with an optional label shown above the list.
    /// </summary>
    public class VGAListViewControl : VGAMainControl, IGCListViewControl
    {
	    /// <summary>
	    /// Style used when headers are shown; it starts at the enum default None, so the
	    /// constructor hides the headers until ShowColumnHeaders is set to true, which upgrades
	    /// None to Nonclickable.
	    /// </summary>
	    protected System.Windows.Forms.ColumnHeaderStyle m_columnHeaderStyle;
	
        #region Windows Form Designer generated code
        /// <summary>
        /// The components collection
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The VGA label control
        /// </summary>
        private SmartLabel listBoxLabel;
        /// <summary>
        /// The Smart List view control for the container
        /// </summary>
        private SmartListView listView;

        /// <summary>
        /// Number of rows the list is sized for in RefreshDisplay when no custom height is set; the
        /// constructor sets it to 1.
        /// </summary>
        private int viewableItemCount;
        /// <summary>
        /// When false, BoxSelectedChanged and SelectItem clear other selections so that at most one
        /// row stays selected.
        /// </summary>
        private bool multiSelect;
        /// <summary>
        /// When true, RefreshDisplay adds YMargin below the list to the control height.
        /// </summary>
        private bool hasMargin;

        /// <summary>
        /// Column entry whose smart-string name is kept so the header text can be set again in a
        /// new display language and read for automation.
        /// </summary>
        public class VGALVColumn
        {
            /// <summary>
            /// Starts as NLSmartString.Empty so Name is not null before the constructor assigns it.
            /// </summary>
            private Brimeto.Notelib.NLSmartString name_ = Brimeto.Notelib.NLSmartString.Empty;

            public Brimeto.Notelib.NLSmartString Name
            {
                get
                {
                    return name_;
                }
                set
                {
                    name_ = value;
                }
            }

            public VGALVColumn(Brimeto.Notelib.NLSmartString name)
            {
                Name = name;
            }
        }

        /// <summary>
        /// The values of one list row together with the caller's tag.
        /// </summary>
        private class RowItem
        {
            /// <summary>
            /// The strings passed to AddItem in column order; index 0 is the item text and the rest
            /// are subitems, both rebuilt from here on a language change.
            /// </summary>
            private INLFormattableSmartString[] values_;
            /// <summary>
            /// Caller data for the row, reached through GetItemTag and SetItemTag; the list item's
            /// own Tag holds the RowItem itself.
            /// </summary>
            private object tag_;

            public INLFormattableSmartString[] Values
            {
                get
                {
                    return values_;
                }
                private set
                {
                    values_ = value;
                }
            }

            public object Tag
            {
                get
                {
                    return tag_;
                }
                set
                {
                    tag_ = value;
                }
            }

            public RowItem(INLFormattableSmartString[] values)
            {
                Values = values;
                // A new row has no caller data until SetItemTag is called.
                Tag = null;
            }
        }

        /// <summary>
        /// Releases the components and detaches from the language controller.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Unsubscribing stops the language controller from calling UpdateListViewItemText on a
            // disposed control and drops its reference to this handler.
            if (disposing)
            {
                MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 -=
                    new LanguageChangedHandler(theLanguageController_ActiveDisplayLanguageChangedPass1);
            }
            // The base class releases its own resources after this control's components and event
            // link are gone.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            listBoxLabel = new Brimeto.SCS900.UI.VGA.SmartLabel();
		    listView = new Brimeto.SCS900.UI.VGA.SmartListView();
		    this.SuspendLayout();
		    // 
		    // listBoxLabel
		    // 
		    this.listBoxLabel.FontCategory = GUISettings.FontRole.Label;
		    this.listBoxLabel.Location = new System.Drawing.Point(0, 0);
		    this.listBoxLabel.Name = SCS900.Resources.ResourceStrings.strVGAListBoxLabel;
		    this.listBoxLabel.Size = new System.Drawing.Size(100, 20);
		    // 
		    // listView
		    // 
		    this.listView.FontSettings = GUISettings.FontRole.List;
		    this.listView.Location = new System.Drawing.Point(196, 0);
		    this.listView.Name = SCS900.Resources.ResourceStrings.strVGAListView;
		    this.listView.Size = new System.Drawing.Size(100, 20);
		    this.listView.TabIndex = 1;
		    // 
		    // VGAListViewControl
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		    this.BackColor = System.Drawing.Color.White;
		    this.Controls.Add(this.listView);
		    this.Controls.Add(this.listBoxLabel);
		    this.Name = SCS900.Resources.ResourceStrings.strVGAListView;
		    this.Size = new System.Drawing.Size(309, 34);
		    this.ResumeLayout(false);

        }
        #endregion
        #endregion

        /// <summary>
        /// Gets or sets the size, in items, that the view of this control should be.
        /// </summary>
        public int ViewableItemCount {
            get { return viewableItemCount; }
            set { viewableItemCount = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this control allows multiselect.
        /// </summary>
        public bool MultiSelect {
            get { return multiSelect; }
            set { multiSelect = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this control has a margin.
        /// </summary>
        public bool HasMargin {
            get { return hasMargin; }
            set { hasMargin = value; }
        }

        /// <summary>
        /// Backing value of LabelText.
        /// </summary>
        private NLSmartString labelText_ = NLSmartString.Empty;

        /// <summary>
        /// The text to display in the Label component of the List View control.
        /// </summary>
        public NLSmartString LabelText
        {
            get
            {
                return labelText_;
            }
            set
            {
                labelText_ = value; 
                // The label shows the value passed through ValueLabelFormat, while labelText_
                // keeps the raw value for automation naming and the empty check in RefreshDisplay.
                listBoxLabel.SmartText = Brimeto.SCS900.Resources.SCS900Strings.ValueLabelFormat(value);
            }            
        }

        /// <summary>
        /// Returns the default name of the automation element by calling
        /// converting the LabelText to English and returning that string.
        /// </summary>
        protected override string GetDefaultAutomationName()
        {
            // US English is used so that automation names do not depend on the active display
            // language.
            return LabelText.ToUSEnglish();
        }

        /// <summary>
        /// Returns a list of all indicies that are selected.
        /// </summary>
        public List<int> SelectedIndices
        {
            get
            {
                // A fresh copy is built on each read, so changes to the returned list do not touch
                // the selection.
                List<int> indexList = new List<int>();
                for(int i=0;i<listView.SelectedIndices.Count;i++)
                {
                    indexList.Add(listView.SelectedIndices[i]);
                }
                return indexList;
            }
        }

        /// <summary>
        /// Sets the image list for the list view.
        /// </summary>
        public System.Windows.Forms.ImageList ImageList
        {
            set { listView.SmallImageList = value; }
        }

        /// <summary>
        /// Determines if the list view is enabled for use.  Setting this property modifies the
        /// background color of the list items.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                // The base property is set first so the colour test below reads the new state.
                base.Enabled = value;
                // Only rows present now are recoloured; rows added afterwards keep the list view's
                // default background.
                for(int i=0;i<listView.Items.Count;i++)
                {
                    listView.Items[i].BackColor = base.Enabled==true ? 
                        SystemColors.Window : SystemColors.InactiveCaptionText;
                }
            }
        }

        /// <summary>
        /// Sets the header style for the list view.
        /// </summary>
        public System.Windows.Forms.ColumnHeaderStyle ColumnHeaderStyle
        {
            // Only the stored style changes; the list view picks it up the next time
            // ShowColumnHeaders is set to true.
            set { m_columnHeaderStyle = value; }
        }
	    
        /// <summary>
        /// Constructor for the VGAListView.
        /// </summary>
        public VGAListViewControl()
        {
            
            // initializes the visual studio stuff.
            InitializeComponent();

            // set the defaults
            listView.FullRowSelect = true;
            // One visible row, single selection and a bottom margin are the defaults until the
            // caller changes them before RefreshDisplay.
            ViewableItemCount = 1;
            MultiSelect = false;
            HasMargin = true;

            // Going through the property also sets the label control's text, so the label starts
            // out formatted from an empty value.
            LabelText = NLSmartString.Empty;
            
            // attach to the box selected event.
            listView.SelectedIndexChanged += new EventHandler(BoxSelectedChanged);
            
            listView.View = System.Windows.Forms.View.Details;
            // m_columnHeaderStyle still holds its default None here, so the headers start hidden.
            listView.HeaderStyle = m_columnHeaderStyle;
            
            
            // Pass 1 of a display language change rebuilds the header and row texts from their
            // stored smart strings.
            MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 +=
                    new LanguageChangedHandler(theLanguageController_ActiveDisplayLanguageChangedPass1);
                   
            // sets up the member variables
            Columns = new List<VGALVColumn>();

        }

        private void theLanguageController_ActiveDisplayLanguageChangedPass1(
            object sender, ILanguageChangedArgs e)
        {
            // Returns without updating while this control's SmartText is null.
            if (this.SmartText == null)
                return;

            UpdateListViewItemText();
        }

        /// <summary>
        /// Passthrough to the list view columnclick event.
        /// </summary>
        public event System.Windows.Forms.ColumnClickEventHandler ColumnClick
        {
            // Handlers go straight to the inner list view, so the sender they receive is that list
            // view and not this control.
            add
            {
                listView.ColumnClick += value;
            }
            remove
            {
                listView.ColumnClick -= value;
            }
        }

	    #region ShowColumnHeaders Property

        /// <summary>
        /// A passthrough to the listview's HeaderStyle property so that we can enable and disable the
        /// visibility of the column headers.
        /// </summary>
        /// <value>Returns true if the column headers are visible</value>
        public bool ShowColumnHeaders
        {
            // Reads the live list view style, so it reports false while the stored style is None.
            get { return listView.HeaderStyle != System.Windows.Forms.ColumnHeaderStyle.None; }
            set
            {
                // Showing headers needs a visible style, so a stored None is changed to
                // Nonclickable; a stored Clickable or Nonclickable is kept.
                if (value && m_columnHeaderStyle == System.Windows.Forms.ColumnHeaderStyle.None)
                {
                    m_columnHeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
                }

                listView.HeaderStyle = value ? 
                    m_columnHeaderStyle: 
                    System.Windows.Forms.ColumnHeaderStyle.None;
            }
	    }
	    #endregion

        /// <summary>
        /// Sets the event handler and behavior for ItemActivate messages.
        /// </summary>
        public void SetActivationHandler(System.Windows.Forms.ItemActivation activationType, EventHandler itemActivateHandler)
        {
            // Each call adds the handler again; calling twice with the same handler makes it run
            // twice per activation.
            listView.Activation = activationType;
            listView.ItemActivate += itemActivateHandler;
        }

        /// <summary>
        /// Handles multiple selection.
        /// </summary>
        private void BoxSelectedChanged(object send, EventArgs args)
        {
            // In single-select mode every selected index except the last one in SelectedIndices is
            // cleared; for example, with indices 1 and 4 selected, only 4 stays selected.
            if(!MultiSelect)
            {
                // unselect the other items.
                for(int i=0;i<listView.SelectedIndices.Count-1;i++)
                {
                    listView.Items[listView.SelectedIndices[i]].Selected = false;
                }
            }
        }

        /// <summary>
        /// Entries are kept in the same order as listView.Columns; other methods index both lists
        /// by the same position.
        /// </summary>
        private List<VGALVColumn> _columns = null;

        public List<VGALVColumn> Columns
        {
            get { return _columns; }
            private set { _columns = value; }
        }

        public void AddColumn(NLSmartString columnName)
        {
            // The VGALVColumn keeps the smart string for later language changes, while the header
            // gets its text rendered now.
            Columns.Add(new VGALVColumn(columnName));
            ColumnHeader ch;
            ch = new ColumnHeader();
            ch.Text = columnName.ToString();
            listView.Columns.Add(ch);
        }

        /// <summary>
        /// A list of all columns
        /// </summary>
        public List<NLSmartString> ColumnHeaders
        {
            get
            {
                List<NLSmartString> ret = new List<NLSmartString>();
                // Names are copied into a new list in column order; RefreshDisplay pairs them by
                // index with listView.Columns.
                foreach (VGALVColumn item in Columns)
                    ret.Add(item.Name);

                return ret;
            }
        }

        public override IEnumerable<ITestElementReference> FindMatchingControls(string id)
        {
            // An id that does not describe a grid cell is passed on to the base class search.
            GridTestElementReference gridReference = GridTestElementReference.CreateIfValid(id, this, null);

            if (gridReference == null)
            {
                foreach (ITestElementReference r in base.FindMatchingControls(id))
                    yield return r;

                yield break;
            }

            // A reference to the active cell is rejected; only explicit row and column positions
            // are taken.
            if (gridReference.IsActiveCellReference)
                throw new System.ArgumentOutOfRangeException("id");

            // Row and column come in 1-based and are made 0-based here; row 0 then becomes -1,
            // which stands for the header row. For example, row 1, column 2 becomes item 0, column
            // 1.
            gridReference.RowNum = gridReference.RowNum - 1;
            gridReference.ColNum = gridReference.ColNum - 1;

            if (gridReference.RowNum < -1)
                throw new System.ArgumentOutOfRangeException("id");

            // The header row can only be addressed while headers are shown.
            if (gridReference.RowNum == -1 && !ShowColumnHeaders)
                throw new System.ArgumentOutOfRangeException("id");

            if (gridReference.RowNum > listView.Items.Count)
                throw new System.ArgumentOutOfRangeException("id");

            if (gridReference.ColNum < 0 || gridReference.ColNum > Columns.Count)
                throw new System.ArgumentOutOfRangeException("id");

            // The returned reference carries the 0-based row and column that
            // AutomationGetItemValue uses.
            yield return gridReference;
        }

        public override string AutomationGetItemValue(TestElementReference reference)
        {
            GridTestElementReference grReference = reference as GridTestElementReference;
            if (grReference == null)
                throw new System.ArgumentOutOfRangeException(CFString.Format(
                    Resources.Localization.NLR(CFStringIDs.strParamIsNull, GridTestElementReference.ksParameterIsNull),
                    Resources.ResourceStrings.strReference));

            int iRow = grReference.RowNum;
            int iCol = grReference.ColNum;

            // Row -1 is the header row, so the column name is returned instead of a cell value.
            if (iRow == -1)
            {
                return Columns[grReference.ColNum].Name.ToUSEnglish();
            }

            // Every item must carry a RowItem tag, as AddItem sets it; the value is read from the
            // stored string rather than from the displayed text.
            RowItem tagInfo = 
                (RowItem)listView.Items[iRow].Tag;

            return tagInfo.Values[iCol].ToSmartString().ToUSEnglish();           
        }

        public override bool AutomationSetFocus(TestElementReference reference)
        {
            // Calls this class's Focus, which also marks the first selected item as focused; the
            // result is ignored and true is returned.
            Focus();
            return true;
        }

        public override void RefreshDisplay()
        {
            // Earlier text-fit reports are removed first, so only checks from this layout pass
            // remain.
            RemoveTextFitReports();

            // Layout needs a bounded width: a zero, negative or Int32.MaxValue maximum width
            // leaves the control as it is.
            if (MaximumSize.Width <= 0)
            {
                return;
            }

            if (MaximumSize.Width == Int32.MaxValue)
            {
                return;
            }

            // A custom height of zero collapses the control and skips all other layout.
            if(this.IsCustomHeight && this.CustomHeight == 0)
            {
                this.Height = 0;
                return;
            }

            this.SuspendLayout();

            listView.SuspendLayout();

            // When nothing is selected the first row is selected, so a non-empty list always shows
            // a selection after layout.
            if (listView.SelectedIndices.Count == 0)
            {
                if (listView.Items.Count > 0)
                    listView.Items[0].Selected = true;
            }

            Size m = MaximumSize;
            Width = m.Width;

            // With text, the label is measured inside the full control width and reported as
            // fitting when its measured width is smaller than that width.
            if (!LabelText.IsEmpty())
            {
                Rectangle rec = new Rectangle(listBoxLabel.Left, listBoxLabel.Top, 
                    Width, 0);
                listBoxLabel.Size = CFString.MeasureString(listBoxLabel, listBoxLabel.Text, rec, false);
                // This line sets the size just measured again without changing it.
                listBoxLabel.Size = new Size(listBoxLabel.Size.Width, listBoxLabel.Size.Height);
                ReportTextFitFlagged(listBoxLabel.SmartText, rec, listBoxLabel.Width < Width);
            }
            else
            {
                // An empty label gets zero size, which sends the list to the top of the control
                // below.
                listBoxLabel.Size = new Size(0, 0);
            }
            
            // The list spans the full control width, so the X position computed below is
            // Size.Width minus that width, which is zero when the size matches Width.
            this.listView.Width = Width;
            
            if(listBoxLabel.Width == 0 || listBoxLabel.Height == 0)
            {
                listView.Location = new Point(this.Size.Width - listView.Size.Width, 0);
            }
            else
            {
                Point location = listBoxLabel.Location;
                // With a non-negative XInterval the list cannot sit beside a label of any width,
                // because it already spans the full width; for example, with a label 80 wide and
                // Width 300, 0 + 80 + XInterval + 300 exceeds 300, so the list moves YInterval
                // below the label.
                if (location.X + listBoxLabel.Width + XInterval + listView.Width > Width)
                {
                    listView.Location = new Point(this.Size.Width - listView.Size.Width, 
                        listBoxLabel.Location.Y + listBoxLabel.Height + YInterval);
                }
                else
                {
                    listView.Location = new Point(this.Size.Width - listView.Size.Width, listBoxLabel.Location.Y + YMargin);
                }   
            }

            

            // A custom height fixes the control height, and the list fills what remains below its
            // top, minus YMargin when HasMargin is true.
            if(this.IsCustomHeight)
            {
                this.Height = this.CustomHeight;
                listView.Height = Height - listView.Location.Y - (HasMargin ? YMargin : 0);
            }
            else
            {
                // Each row's height is 34 scaled by HeightScalar; for the de and ja display
                // cultures it is 38 scaled. For example, with a scalar of 1.0 and
                // ViewableItemCount 3, the list is 102 high and the control is the list's Y plus
                // 102 plus YMargin.
                int itemHeight = (int)(34 * BaseUIControlFactory.HeightScalar);
                // adjust for higher res devices
                if(BaseUIControlFactory.Instance.Application.LanguageController.ActiveDisplayLanguage.CultureName == "de" ||
                    BaseUIControlFactory.Instance.Application.LanguageController.ActiveDisplayLanguage.CultureName == "ja")
                {
                    itemHeight = (int)(38 * BaseUIControlFactory.HeightScalar);
                }

                listView.Height = itemHeight * ViewableItemCount;
                listView.MaxItemCountInView = ViewableItemCount;
                Height = listView.Location.Y + listView.Height + (HasMargin ? YMargin : 0);
            }

            // Columns are sized to their content before scrolling to the selected row.
            this.listView.AutoResizeColumns();
            // after the height is set: Mono's ListView throws scrolling a list still at its designer height
            if (listView.SelectedIndices.Count > 0)
                this.listView.EnsureVisible(listView.SelectedIndices[0]);

            this.listView.ResumeLayout();
            this.ResumeLayout();

            // With headers hidden there is no header text to check, so layout ends here.
            if (this.ShowColumnHeaders == false)
            {
                return;
            }

            List<NLSmartString> headers = ColumnHeaders;
            for (int i = 0; i < headers.Count; ++i)
            {
                int columnWidth = listView.Columns[i].Width;

                // Columns of zero or negative width are skipped.
                if (columnWidth <= 0) continue;

                // Each header is measured against the list bounds and reported as fitting when its
                // width is no more than the column width.
                Size size = CFString.MeasureString(listView, headers[i].ToString(),
                    listView.Bounds, false);

                ReportTextFitFlagged(headers[i],
                    new Rectangle(0, 0, columnWidth, size.Height),
                    size.Width <= columnWidth);
            }
        }

        public override bool AutomationSelectListItem(TestElementReference reference, string itemInEnglish)
        {
        
            GridTestElementReference grReference = reference as GridTestElementReference;

            if (grReference == null)
                throw new System.ArgumentOutOfRangeException(CFString.Format(
                    Resources.Localization.NLR(CFStringIDs.strParamIsNull, GridTestElementReference.ksParameterIsNull),
                    Resources.ResourceStrings.strReference));

            // Without columns there is no first column to match, so the call fails.
            if (Columns.Count < 1)
                return false;

            for (int i = 0; i < listView.Items.Count; i++)
            {
                RowItem tagInfo =
                    (RowItem)listView.Items[i].Tag;

                // Rows whose value array is empty are skipped.
                if (tagInfo.Values.Length == 0)
                    continue;

                // Only the first column is compared, in US English and without regard to case; the
                // first matching row is selected and the rest are not checked.
                if (String.Compare(tagInfo.Values[0].ToSmartString().ToUSEnglish(),
                        itemInEnglish, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
                    continue;

                SelectItem(i);
                // Selecting a row in code does not activate it, so under one-click activation the
                // activation is raised here to act like a user click.
                if (listView.Activation == ItemActivation.OneClick)
                {
                    // Do it manually
                    listView.RaiseItemActivate();
                }

                return true;
            }

            return false;
        }

        public override int? AutomationListCount(TestElementReference reference)
        {
            GridTestElementReference grReference = reference as GridTestElementReference;
            if (grReference == null)
                throw new System.ArgumentOutOfRangeException(CFString.Format(
                    Resources.Localization.NLR(CFStringIDs.strParamIsNull, GridTestElementReference.ksParameterIsNull),
                    Resources.ResourceStrings.strReference));

            // Returns null only when the list view or its item collection is missing.
            if (listView != null && listView.Items != null)
                return listView.Items.Count;

            return null;
        }

        /// <summary>
        /// Returns whether itemInEnglish is NOT available in the grid.
        /// Returns true if itemInEnglish is not found.
        /// </summary>
        /// <param name="reference">grid reference</param>
        /// <param name="itemInEnglish">item to check</param>
        public override bool AutomationOptionNotInList(TestElementReference reference, string itemInEnglish)
        {
            GridTestElementReference grReference = reference as GridTestElementReference;

            if (grReference == null)
                throw new System.ArgumentOutOfRangeException(CFString.Format(
                    Resources.Localization.NLR(CFStringIDs.strParamIsNull, GridTestElementReference.ksParameterIsNull),
                    Resources.ResourceStrings.strReference));

            // With no columns, nothing can match, so the item counts as absent.
            if (Columns.Count < 1)
                return true;

            for (int i = 0; i < listView.Items.Count; i++)
            {
                RowItem tagInfo =
                    (RowItem)listView.Items[i].Tag;

                if (tagInfo.Values.Length == 0)
                    continue;

                // Uses the same first-column, case-insensitive US English match as
                // AutomationSelectListItem, so the two give opposite answers for the same text.
                if (String.Compare(tagInfo.Values[0].ToSmartString().ToUSEnglish(),
                        itemInEnglish, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                    return false;
            }

            return true;
        }


        /// <summary>
        /// Adds an item to the list view control.
        /// </summary>
        public int AddItem(params INLFormattableSmartString[] itemRow)
        {
            // Null or empty input adds nothing and returns -1.
            if (itemRow == null || itemRow.Length == 0) return -1;

            // The first value becomes the item text and each further value a subitem, rendered in
            // the current display language.
            ListViewItem item = new ListViewItem(itemRow[0].ToString());

            for (int i = 1; i < itemRow.Length; ++i)
                item.SubItems.Add(itemRow[i].ToString());
            
            // The original strings are kept so the row can be rendered again in a new language and
            // matched in US English by automation.
            item.Tag = new RowItem(itemRow);

            listView.Items.Add(item);

            // The new row is appended, so its index is the last one.
            return listView.Items.Count-1;
        }

        /// <summary>
        /// Gets the number of items in the list.
        /// </summary>
        public int GetItemCount()
        {
            return listView.Items.Count;
        }

        /// <summary>
        /// Gets the Item at the specified index.
        /// </summary>
        public System.Windows.Forms.ListViewItem GetItem(int iIndex)
        {
            return listView.Items[iIndex];
        }

        /// <summary>
        /// Returns the caller data stored by SetItemTag, or null if none was set; an index out of
        /// range is not checked here.
        /// </summary>
        public object GetItemTag(int iIndex)
        {
            RowItem tagInfo =
                (RowItem)listView.Items[iIndex].Tag;
            return tagInfo.Tag;
        }

        /// <summary>
        /// The index is not checked, unlike in SetItemImage and SetItemForeColor.
        /// </summary>
        public void SetItemTag(int iIndex, object tag)
        {
            RowItem tagInfo =
                (RowItem)listView.Items[iIndex].Tag;
            tagInfo.Tag = tag;
        }

        public void SetItemImage(int iIndex, int imageIndex)
        {
            // Indexes outside the list are ignored without error.
            if (iIndex < 0 || iIndex >= listView.Items.Count)
                return;

            listView.Items[iIndex].ImageIndex = imageIndex;
        }

        public void SetItemForeColor(int iIndex, System.Drawing.Color color)
        {
            if (iIndex < 0 || iIndex >= listView.Items.Count)
                return;

            listView.Items[iIndex].ForeColor = color;
        }

        /// <summary>
        /// Sets the column header texts and the displayed item texts again from the stored
        /// NLSmartString values, so that they follow a change of the display language.
        /// </summary>
        private void UpdateListViewItemText()
        {
            // Columns and listView.Columns are walked by the same index, which relies on AddColumn
            // having added to both in order.
            for (int i = 0; i < Columns.Count; i++ )
                listView.Columns[i].Text = Columns[i].Name.ToString();

            foreach(ListViewItem item in listView.Items)
            {
                RowItem tag = item.Tag as RowItem;

                // The as cast yields null for an item without a RowItem tag, so every row must
                // come from AddItem.
                item.Text = tag.Values[0].ToString();
                
                // Subitem 0 is the item's own text column, so values are written to subitems by
                // the same index as in AddItem.
                for (int i=0;i<tag.Values.Length;++i)
                    item.SubItems[i].Text = tag.Values[i].ToString();
            }
        }

        /// <summary>
        /// Removes the item at the specified index from the list view control.
        /// </summary>
        public void RemoveItem(int iIndex)
        {
            // Unlike SetItemImage, this passes any index straight to the collection without a
            // range check.
            listView.Items.RemoveAt(iIndex);
        }

        public void SelectItem(int iIndex)
        {
            // Indexes outside the list are ignored without error.
            if (iIndex < 0 || iIndex >= listView.Items.Count)
                return;

            // In single-select mode only the first selected row is cleared, which is enough when
            // at most one row is selected.
            if(!MultiSelect)
            {
                if (listView.SelectedIndices.Count > 0)
                {
                    listView.Items[listView.SelectedIndices[0]].Selected = false;
                }
            }
            
            listView.Items[iIndex].Selected = true;
        }
        /// <summary>
        /// Removes all the items from the list view.
        /// </summary>
        public void RemoveAll()
        {
            // Clears rows only; the columns and their header texts stay.
            listView.Items.Clear();
        }

        public void EnsureVisible(int index)
        {
            this.listView.EnsureVisible(index);
        }

        protected override void OnGotFocus(System.EventArgs e)
        {
            // Focus given to this control is passed on to the inner list, which handles the keys.
            listView.Focus();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Puts the focus on the list view and on its first selected item.
        /// </summary>
        /// <returns>true if the focus is set correctly, false otherwise</returns>
        public bool Focus()
        {
            // This hides the base Focus; the first selected item is marked focused only when the
            // list view accepts focus.
            bool ret = listView.Focus();
            if(ret)
            {
                if(SelectedIndices.Count > 0)
                {
                    listView.Items[SelectedIndices[0]].Focused = true;
                }
            }
            return ret;
        }

        public override void GetDisplayedText(List<ITestDisplayedStringItem> textErrors)
        {
            if (listView.Items != null)
            {
                // Get displayed text of individual items
                for (int i = 0; i < listView.Items.Count; i++)
                {
                    // Each row's text is reported as fixed text, to be checked against the list
                    // view's bounds, font and size.
                    textErrors.Add(FittedTextItem.CreateFittingSize(
                       NLSmartString.FromFixedText(listView.Items[i].Text),
                       listView.Items[i].ListView.Bounds,
                       listView.Items[i].ListView.Font,
                       listView.Items[i].ListView.Size
                       ));
                }
            }

            // Get displayed text of the grid itself
            base.GetDisplayedText(textErrors);
        }
    }
}
