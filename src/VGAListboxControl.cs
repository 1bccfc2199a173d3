using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;


using Brimeto.Notelib;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Testing.API;
using Brimeto.SCS900.TestHarness;
using System.Drawing;
using Brimeto.SCS900.Map;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// This is a control that supports displaying multiple label and 
    /// value strings in three columns: the label, current value and 
    /// available selection value (if appropriate)
    /// </summary>
    public class VGAListboxControl : VGAMainControl, IGCListBoxControl
    {
        private IContainer components = null;
        private SmartLabel label;
        private SmartListView listView;

        private IList<INLFormattableSmartString> listItemsFromDataSource = new List<INLFormattableSmartString>();
        private List<INLFormattableSmartString> columnHeaders = new List<INLFormattableSmartString>();
        private ColumnClickEventHandler columnClick;
        private int zviewableRowCount;

        public VGAListboxControl()
        {
            InitializeComponent();

            AutoHeight = false;
            LabelText = NLSmartString.Empty;
            ViewableRowCount = 1;
            listView.FullRowSelect = true;
            listView.View = View.Details;

            ColumnHeader column = new ColumnHeader();
            column.Text = "";
            listView.Columns.Add(column);

            MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 += new LanguageChangedHandler(
                OnLanguageChanged);
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            if (disposing)
                MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 -= new LanguageChangedHandler(
                    OnLanguageChanged);

            base.Dispose(disposing);
        }



        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label = new SmartLabel();
            this.listView = new SmartListView();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.FontCategory = GUISettings.FontRole.ElementRightSize;
            this.label.Location = new System.Drawing.Point(0, 0);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(84, 20);
            // 
            // listView
            // 
            this.listView.FontSettings = GUISettings.FontRole.ElementLeftItemSize;
            this.listView.Location = new System.Drawing.Point(103, 3);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(87, 16);
            this.listView.ColumnClick += new ColumnClickEventHandler(this.listView_ColumnClick);
            this.listView.TabIndex = 1;
            // 
            // VGAListboxControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.listView);
            this.Controls.Add(this.label);
            this.Name = "VGAListboxControl";
            this.Size = new System.Drawing.Size(202, 30);
            this.ResumeLayout(false);
        }
#endregion

        /// <summary>
        /// Number of rows of data that can be shown on the device in this control at one time
        /// </summary>
        public int ViewableRowCount
        {
            get { return zviewableRowCount; }
            set { zviewableRowCount = value; }
        }

        /// <summary>
        /// Column click event handler for list view
        /// </summary>
        public event ColumnClickEventHandler ColumnClick
        {
            add { columnClick += value; }
            remove { columnClick -= value; }
        }

        private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (columnClick != null)
                columnClick(sender, e);
        }

        /// <summary>
        /// Get the current number of rows in this control
        /// </summary>
        public int RowCount
        {
            get { return listView.Items.Count; }
        }

        /// <summary>
        /// Get or Set the column headers
        /// </summary>
        public List<INLFormattableSmartString> ColumnHeaders
        {
            get
            {
                return columnHeaders;
            }
            set
            {
                listView.Columns.Clear();

                columnHeaders = new List<INLFormattableSmartString>(value.Count);
                foreach (INLFormattableSmartString itemStr in value)
                {
                    ColumnHeader column = new ColumnHeader();
                    column.Text = itemStr.ToSmartString().ToString();
                    // set column header string
                    listView.Columns.Add(column);
                    columnHeaders.Add(itemStr);
                }
            }
        }

        /// <summary>
        /// Indicates whether to control resize to vertical space needed to accommodate rows added
        /// Default is false.  If true, control resizes itself as rows are added or removed.
        /// The rows to show count can be set with the property ViewableRowCount
        /// </summary>
        public bool AutoHeight
        {
            get { return zautoHeight; }
            set { zautoHeight = value; }
        }

        private bool zautoHeight;

        /// <summary>
        /// Get or Set the Label shown on the left side of the control
        /// </summary>
        private NLSmartString zlabelText;
        private NLSmartString LabelStringProperty
        {
            get { return zlabelText; }
            set { zlabelText = value; }
        }
        /// <summary>
        /// Get or Set the Label shown on the left side of the control using a SmartString
        /// </summary>
        public NLSmartString LabelText
        {
            get
            {
                return LabelStringProperty;
            }
            set
            {
                LabelStringProperty = value;
                this.label.SmartText = SCS900Strings.ValueLabelFormat(value);
            }
        }

        protected override string GetDefaultAutomationName()
        {
            return LabelText.ToUSEnglish();
        }
        
        /// <summary>
        /// Get or Set the selected item in the list
        /// </summary>
        public INLFormattableSmartString SelectedItem
        {
            get
            {
                if (listView.SelectedIndices.Count > 0)
                    return listItemsFromDataSource[listView.SelectedIndices[0]];
                else
                    return null;
            }
            set
            {
                int checkItemIndex = 0;
                foreach (INLFormattableSmartString item in listItemsFromDataSource)
                {
                    if (item == value)
                    {
                        SelectedIndex = checkItemIndex;
                        break;
                    }
                    checkItemIndex++;
                }
            }
        }

        /// <summary>
        /// Get the object attached to the selected item
        /// </summary>
        public object SelectedItemTag
        {
            get
            {
                if (listView.SelectedIndices.Count > 0)
                    return listView.Items[listView.SelectedIndices[0]].Tag;
                else
                    return null;
            }
        }

        /// <summary>
        /// Get or Set the selected item in the drop down list
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                if (listView.SelectedIndices.Count > 0)
                    return listView.SelectedIndices[0];
                else
                    return -1;
            }
            set
            {
                while (listView.SelectedIndices.Count > 0)
                {
                    ListViewItem item = listView.Items[listView.SelectedIndices[0]];
                    item.Selected = false;
                }
                if (value >= 0)
                    listView.Items[value].Selected = true;

            }
        }

        /// <summary>
        /// Get or Set the items in the drop-down list
        /// </summary>
        public IList<INLFormattableSmartString> DataSource
        {
            get
            {
                return listItemsFromDataSource;

            }
            set
            {
                listItemsFromDataSource = value;
                listView.Items.Clear();
                foreach (INLFormattableSmartString item in value)
                    listView.Items.Add(new ListViewItem(item.ToString()));
            }

        }

        /// <summary>
        /// Get the TVGA height of a row
        /// </summary>
        public int RowHeight
        {
            get { return 22; }
        }

        public override IEnumerable<ITestElementReference> FindMatchingControls(string id)
        {
            GridTestElementReference cellReference = GridTestElementReference.CreateIfValid(id, this, null);
            if (cellReference != null)
            {
                if (cellReference.IsActiveCellReference)
                    throw new ArgumentOutOfRangeException("An active cell reference is not supported by this list.");

                cellReference.RowNum = cellReference.RowNum - 1;
                cellReference.ColNum = cellReference.ColNum - 1;

                int rowNum = cellReference.RowNum;
                int colNum = cellReference.ColNum;

                if (rowNum < -1 || rowNum > RowCount || (!ShowColumnHeaders && rowNum == -1))
                    throw new ArgumentOutOfRangeException("Should not call AutomationSetFocus with a cell reference that has row = -1");

                if (colNum < 0 || colNum >= columnHeaders.Count)
                    throw new ArgumentOutOfRangeException("Column number is out of range for this list.");

                yield return cellReference;
            }
            else
            {
                foreach (ITestElementReference reference in base.FindMatchingControls(id))
                    yield return reference;
            }
        }

        public override string AutomationGetItemValue(TestElementReference reference)
        {
            GridTestElementReference cellReference = reference as GridTestElementReference;
            if (cellReference == null)
                throw new ArgumentOutOfRangeException("This method should not have been called with a non-cell GridTestElementReference");

            int rowNum = cellReference.RowNum;
            int column = cellReference.ColNum;
            if (rowNum == -1) // Column header
            {
                if (column >= columnHeaders.Count)
                    return string.Empty;
                
                return columnHeaders[column].ToSmartString().ToUSEnglish();
            }
            else if (column != 0)
                return listView.Items[rowNum].SubItems[column].Text;
            else
                return listView.Items[rowNum].Text;
        }

        private void OnLanguageChanged(object sender, ILanguageChangedArgs e)
        {
            ColumnHeaders = this.columnHeaders;
        }        

        public override void RefreshDisplay()
        {
            RemoveTextFitReports();
            Size maximum = MaximumSize;
            if (maximum.Width <= 0 || maximum.Width >= int.MaxValue)
                return;

            if (this.CustomHeight == 0 && IsCustomHeight)
            {
                Height = CustomHeight;
                return;
            }
            if (SelectedItem == null && listView.Items.Count > 0)
                SelectedIndex = 0;

            SuspendLayout();
            listView.SuspendLayout();

            this.Width = maximum.Width;

            if (LabelText.IsEmpty())
                label.Size = new Size(0, 0);
            else
            {
                Rectangle labelbounds = new Rectangle(label.Left, label.Top, Width, 0);
                Size labelsize = CFString.MeasureString(label, label.Text, labelbounds, false);
                label.Size = labelsize;
                label.Size = new Size(label.Size.Width, label.Size.Height);
                ReportTextFitAgainstSize(this.SmartText, label.ClientRectangle, MaximumSize);
            }

            listView.Width = Width;

            if (label.Width == 0 || label.Height == 0)
                listView.Location = new Point(this.Size.Width - listView.Size.Width, 0);
            else
            {
                Point labelLocation = label.Location;
                if (labelLocation.X + label.Width + XInterval + listView.Width > Width)
                    listView.Location = new Point(Width - listView.Size.Width,
                        label.Location.Y + label.Height + YInterval);
                else
                    listView.Location = new Point(Width - listView.Size.Width,
                        label.Location.Y + YMargin);
            }

            if (IsCustomHeight)
            {
                Height = CustomHeight;
                listView.Height = Height - listView.Location.Y - YMargin;
            }
            else
            {
                listView.Height = RowHeight * ViewableRowCount;
                listView.MaxItemCountInView = ViewableRowCount;
                Height = listView.Location.Y
                    + listView.Height
                    + YMargin;
            }

            listView.AutoResizeColumns();
            if (ShowColumnHeaders)
            {
                List<INLFormattableSmartString> columns = ColumnHeaders;
                Size textSize;
                for (int loop = 0; loop < columns.Count; loop++)
                {
                    int columnWidth = listView.Columns[loop].Width;
                    if (columnWidth > 0)
                    {
                        textSize = CFString.MeasureString(listView, columns[loop].ToString(), listView.Bounds, false);
                        ReportTextFitFlagged(columns[loop].ToSmartString(), new Rectangle(0, 0, columnWidth, textSize.Height),
                            textSize.Width <= columnWidth);
                    }
                }
            }
            Handle.ToString();

            BeginInvoke(new EventHandler(listView_SelectedIndexChanged));

            listView.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Select the provided item in this list box control.
        /// </summary>
        /// <param name="reference">The object that represents the list</param>
        /// <param name="itemInEnglish">The string in English to select in the list</param>
        /// <returns>True if the item was selected, false otherwise.</returns>
        public override bool AutomationSelectListItem(TestElementReference reference, string itemInEnglish)
        {
            GridTestElementReference cellReference = reference as GridTestElementReference;
            if (cellReference != null)
                throw new ArgumentOutOfRangeException("VGAListboxControl.AutomationSelectListItem should not have been called with a non-cell reference.");

            int checkItemIndex = 0;
            foreach (INLFormattableSmartString item in listItemsFromDataSource)
            {
                if (string.Compare(item.ToSmartString().ToUSEnglish(), itemInEnglish, true,
                    System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    SelectedIndex = checkItemIndex;
                    return true;
                }
                checkItemIndex++;
            }
            return base.AutomationSelectListItem(reference, itemInEnglish);
        }

        /// <summary>
        /// Get the list count for inherited classes that implement IAutomatableList
        /// </summary>
        /// <param name="reference">The object that represents the list</param>
        /// <returns>The count of items in the list</returns>
        public override int? AutomationListCount(TestElementReference reference)
        {
            GridTestElementReference cellReference = reference as GridTestElementReference;
            if (cellReference != null)
                throw new ArgumentOutOfRangeException("VGAListboxControl.AutomationSelectListItem should not have been called with a non-cell reference.");
            
            if(listItemsFromDataSource != null)
            {
                if (listItemsFromDataSource.Count < 1)
                    return 0;

                return listItemsFromDataSource.Count;
            }
            return base.AutomationListCount(reference);
        }

        /// <summary>
        /// Verifies that an item is NOT in the list.
        /// </summary>
        /// <param name="reference">The object that represents the list</param>
        /// <param name="itemInEnglish">The string in English to look for in the list</param>
        /// <returns>True if the item were found, false otherwise.</returns>
        public override bool AutomationOptionNotInList(TestElementReference reference, string itemInEnglish)
        {
            GridTestElementReference cellReference = reference as GridTestElementReference;
            if (cellReference != null)
                throw new ArgumentOutOfRangeException("VGAListboxControl.AutomationSelectListItem should not have been called with a non-cell reference.");

            int checkItemIndex = 0;
            foreach (INLFormattableSmartString item in listItemsFromDataSource)
            {
                if (string.Compare(item.ToSmartString().ToUSEnglish(), itemInEnglish, true,
                    System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    return false;
                }
                checkItemIndex++;
            }
            return base.AutomationOptionNotInList(reference, itemInEnglish);
        }

        /// <summary>
        /// Sets the focus on the associated list
        /// </summary>
        /// <param name="reference">The object that represents the list</param>
        /// <returns>True if the list was found and focus set, false otherwise.</returns>
        public override bool AutomationSetFocus(TestElementReference reference)
        {
            GridTestElementReference cellReference = reference as GridTestElementReference;
            if (cellReference == null)
            {
                // No control has been lassoed and no particular item in the list has been
                // specified, so just put the focus in the list box and return.
                this.Focus();

                return true;
            }
            if (cellReference.RowNum < 0)
                throw new ArgumentOutOfRangeException("Should not call AutomationSetFocus with a cell reference that has row = -1");

            SelectedIndex = cellReference.RowNum;
            BeginInvoke(new EventHandler(listView_SelectedIndexChanged));
            return true;
        }
        
        /// <summary>
        /// Indicates whether to show column headers or not
        /// </summary>
        public bool ShowColumnHeaders
        {
            get
            {
                return !(listView.HeaderStyle == ColumnHeaderStyle.None);
            }
            set
            {

                listView.HeaderStyle = (value) ? ColumnHeaderStyle.Nonclickable : ColumnHeaderStyle.None;
            }
        }

        /// <summary>
        /// Add a new row to the control.  At this time only the first item in the row is actually stored and used.
        /// Return the index of the new item.
        /// </summary>
        public int AddRow(INLFormattableSmartString item)
        {
            INLFormattableSmartString[] items = { item };
            return AddRow(items);
        }

        /// <summary>
        /// Remove a row from the control
        /// </summary>
        public void RemoveItem(INLFormattableSmartString item)
        {
            int index = 0;
            foreach (INLFormattableSmartString itm in listItemsFromDataSource)
            {
                if (itm == item)
                {
                    listItemsFromDataSource.RemoveAt(index);
                    listView.Items.RemoveAt(index);
                    return;
                }
                index++;
            }
        }

        /// <summary>
        /// Add a new row to the control with an object attached.
        /// </summary>
        public int AddRow(INLFormattableSmartString[] items, object tagObject)
        {
            listItemsFromDataSource.Add(items[0]);

            string[] itemStrings = new string[items.Length];

            for (int loop = 0; loop < items.Length; loop++)
            {
                itemStrings[loop] = items[loop].ToString();
            }

            ListViewItem newListItem = new ListViewItem(itemStrings);
            
            newListItem.Tag = tagObject;

            listView.Items.Add(newListItem);

            return listView.Items.Count - 1;
        }

        /// <summary>
        /// Add a new row to the control with an object attached.
        /// </summary>
        public int AddRow(INLFormattableSmartString item, object tagObject)
        {
            INLFormattableSmartString[] items = { item };
            return AddRow(items, tagObject);
        }

        /// <summary>
        /// removes all items from the list.
        /// </summary>
        public void RemoveAll()
        {
            listView.Items.Clear();
            listItemsFromDataSource.Clear();
        }

        /// <summary>
        /// Add a new row of items to the control
        /// </summary>
        public int AddRow(INLFormattableSmartString[] item)
        {
            return AddRow(item, null);
        }

        /// <summary>
        /// After changing the selected index of the list view, the control has not yet updated itself to move
        /// the selected item to the top of the list.  This event handler does it properly. 
        /// </summary>
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView.SelectedIndices.Count == 0)
                return;

            if (SelectedIndex > 0)
            {
                listView.EnsureVisible(SelectedIndex);
            }
        }

        public void BeginUpdate()
        {
            listView.BeginUpdate();
        }

        public void EndUpdate()
        {
            listView.EndUpdate();
        }

        #region IGCListBoxControl Members

        Point IGCUIControl.Location
        {
            get { return base.Location; }
            set { base.Location = value; }
        }

        Size IGCUIControl.Size
        {
            get { return base.Size; }
            set { base.Size = value; }
        }

        Rectangle IGCUIControl.Bounds
        {
            get { return base.Bounds; }
            set { base.Bounds = value; }
        }

        int IGCUIControl.Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        }

        int IGCUIControl.Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }

        bool IGCUIControl.Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; }
        }

        bool IGCUIControl.Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        bool IGCUIControl.Capture
        {
            get { return base.Capture; }
            set { base.Capture = value; }
        }

        bool IGCUIControl.TabStop
        {
            get { return base.TabStop; }
            set { base.TabStop = value; }
        }

        int IGCUIControl.TabIndex
        {
            get { return base.TabIndex; }
            set { base.TabIndex = value; }
        }

        Rectangle IGCUIControl.ClientRectangle
        {
            get { return ClientRectangle ; }
        }

        event PaintEventHandler IGCUIControl.Paint
        {
            add { Paint += value; }
            remove { Paint -= value; }
        }

        event MouseEventHandler IGCUIControl.MouseMove
        {
            add { MouseMove += value; }
            remove { MouseMove -= value; }
        }

        event MouseEventHandler IGCUIControl.MouseDown
        {
            add { MouseDown += value; }
            remove { MouseDown -= value; }
        }

        event MouseEventHandler IGCUIControl.MouseUp
        {
            add { MouseUp += value; }
            remove { MouseUp -= value; }
        }

        event KeyEventHandler IGCUIControl.KeyDown
        {
            add { KeyDown += value; }
            remove { KeyDown -= value; }
        }

        event KeyEventHandler IGCUIControl.KeyUp
        {
            add { KeyUp += value; }
            remove { KeyUp -= value; }
        }

        #endregion
    }
}
