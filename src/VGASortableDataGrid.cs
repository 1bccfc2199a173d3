/*
 * A Windows Forms control wraps an inner data grid and binds it to a caller's list or DataTable
 * through a BindingSource. Callers add typed, read-only columns to the grid's single table style,
 * and can sort by header clicks, toggle checkbox cells and drive the grid from test automation. A
 * header click goes from Grid_MouseDown to HandleColumnHeaderClick, where a ColumnHeaderClicked
 * subscriber may cancel it. Otherwise it goes to ToggleColumnSort, run through ActionRunner, and
 * then to InternalSetSortColumn, which writes BindingSource.Sort and raises SortingChanged.
 * Columns and DataSource must be set, and ActionRunner assigned, before sorting or calling
 * RefreshDisplay, which measures header and cell text to size every column.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using Brimeto.SCS900.Data.DataManagement;
using Brimeto.SCS900.Framework.Data;
using Brimeto.SCS900.Framework.Workflow;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Testing.API;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
  /// <summary>
  /// Composite control: the inner grid is the only child, and this class adds sorting, checkbox
  /// toggling, automation lookup and width layout on top of it.
  /// </summary>
  public class VGASortableDataGrid : VGAMainControl, IGCUIControl, IDisposable, ITestableElement, IGCSortableDataGrid
  {
    /// <summary>
    /// Shared by every instance and loaded once by the first InitializeComponent call;
    /// RecalculateColumnWidth uses the checked image's width to size checkbox columns.
    /// </summary>
    private static NLSmartBitmap checkedBitmap;
    private static NLSmartBitmap uncheckedBitmap;
    private SmartDataGrid grid;
    private DataGridTableStyle tableStyle;
    /// <summary>
    /// Maps a checkbox column's index to its mapping name. The index is the number of column styles
    /// at the moment the column was added, and Grid_MouseDown only toggles cells in these indices.
    /// </summary>
    private Dictionary<int, string> checkBoxColumns;
    /// <summary>
    /// When true, a mouse down on a data cell also makes that cell current through SelectCell.
    /// </summary>
    private bool selectRowOnMouseDown = true;
    private UIControlWidthType widthType = UIControlWidthType.Custom;
    private UIControlHeightType heightType = UIControlHeightType.Custom;
    private Action<int> currentRowChanged;
    private Action<IGCSortableDataGridColumn> sortingChanged;
    private Action<ColumnHeaderClickedEventArgs> columnHeaderClicked;
    private DataGridCheckBoxEventHandler checkBoxClicked;
    /// <summary>
    /// ToggleColumnSort calls this directly, so it must be assigned before any header click or
    /// automated header click sorts the grid.
    /// </summary>
    private IActionRunner actionRunner;
    private bool useAvgWidth = false;
    /// <summary>
    /// Created by the DataSource setter over the same data. Sorting, row counts and CurrentRow all
    /// go through it.
    /// </summary>
    private BindingSource bindingSource;

    /// <summary>
    /// Exposes the shared images to other classes in this assembly, such as the column styles that
    /// draw checkbox cells.
    /// </summary>
    internal static NLSmartBitmap CheckedBitmapImage
    {
      get
      {
        return VGASortableDataGrid.checkedBitmap;
      }
    }

    internal static NLSmartBitmap UncheckedBitmapImage
    {
      get
      {
        return VGASortableDataGrid.uncheckedBitmap;
      }
    }

    public UIControlWidthType WidthType
    {
      get
      {
        return this.widthType;
      }
      set
      {
        this.widthType = value;
      }
    }

    public UIControlHeightType HeightType
    {
      get
      {
        return this.heightType;
      }
      set
      {
        this.heightType = value;
      }
    }

    public event Action<int> CurrentRowChanged
    {
      add
      {
        this.currentRowChanged += value;
      }
      remove
      {
        this.currentRowChanged -= value;
      }
    }

    public event Action<IGCSortableDataGridColumn> SortingChanged
    {
      add
      {
        this.sortingChanged += value;
      }
      remove
      {
        this.sortingChanged -= value;
      }
    }

    public event Action<ColumnHeaderClickedEventArgs> ColumnHeaderClicked
    {
      add
      {
        this.columnHeaderClicked += value;
      }
      remove
      {
        this.columnHeaderClicked -= value;
      }
    }

    public IActionRunner ActionRunner
    {
      get
      {
        return this.actionRunner;
      }
      set
      {
        this.actionRunner = value;
      }
    }

    /// <summary>
    /// Padding of 20 pixels that RecalculateColumnWidth adds to measured header, text and checkbox
    /// widths.
    /// </summary>
    protected override int XMargin
    {
      get
      {
        return 20;
      }
    }

    public Func<int, object, IGCSortableDataGridColumn, bool> TapAndHoldHandler;

    /// <summary>
    /// When true and the measured columns are narrower than the grid, RefreshDisplay spreads the
    /// spare width toward an equal average per column instead of giving it all to the last column.
    /// </summary>
    public bool ShouldColumnsUseAvgWidthWhenPossible
    {
      get
      {
        return this.useAvgWidth;
      }
      set
      {
        this.useAvgWidth = value;
      }
    }

    /// <summary>
    /// Reads and writes the inverse of the grid's ColumnHeadersVisible. When true,
    /// RecalculateColumnWidth skips measuring header text.
    /// </summary>
    public bool HideColumnHeadings
    {
      get
      {
        return !this.grid.ColumnHeadersVisible;
      }
      set
      {
        this.grid.ColumnHeadersVisible = !value;
      }
    }

    public void SetTapAndHoldHandler(Func<int, object, IGCSortableDataGridColumn, bool> handler)
    {
      this.TapAndHoldHandler = handler;
    }

    /// <summary>
    /// Returns null when no column style has this mapping name or when the matching style is not an
    /// IGCSortableDataGridColumn.
    /// </summary>
    public IGCSortableDataGridColumn GetColumnByMapping(string columnMappingName)
    {
      return (this.tableStyle.GridColumnStyles.Contains(columnMappingName)) ? this.tableStyle.GridColumnStyles[columnMappingName] as IGCSortableDataGridColumn : null;
    }

    /// <summary>
    /// Write-only switch for selectRowOnMouseDown.
    /// </summary>
    public bool SetSelectedRowOnGridMouseDown
    {
      set
      {
        this.selectRowOnMouseDown = value;
      }
    }

    /// <summary>
    /// The grid reports a negative current row index when no row is current.
    /// </summary>
    public bool IsRowSelected
    {
      get
      {
        return this.grid.CurrentRowIndex >= 0;
      }
    }

    /// <summary>
    /// Null when no row is current; otherwise indexes the BindingSource with the grid's current row
    /// index.
    /// </summary>
    public object CurrentRow
    {
      get
      {
        if (this.grid.CurrentRowIndex < 0)
        {
          return null;
        }
        return this.BindingSource[this.grid.CurrentRowIndex];
      }
    }

    protected int CurrentRowIndex
    {
      get
      {
        return this.grid.CurrentRowIndex;
      }
    }

    /// <summary>
    /// Builds one automation text item for a cell. Formattable values keep their smart string, and
    /// others become fixed text. The fit flag compares the measured width of value.ToString() in
    /// the control font with the column width, using strict less-than: text measuring 80 pixels in
    /// an 80-pixel column counts as not fitting.
    /// </summary>
    private void AddDisplayedTextItem(Graphics graphics, object value, int width, List<ITestDisplayedStringItem> items)
    {
      NLSmartString nlsmartString;
      if (value is INLFormattableSmartString)
      {
        nlsmartString = ((INLFormattableSmartString)value).ToSmartString();
      }
      else
      {
        nlsmartString = NLSmartString.FromFixedText(value.ToString());
      }
      Size size = CFString.MeasureString(graphics, this.Font, value.ToString());
      ITestDisplayedStringItem item = FittedTextItem.Create(nlsmartString, Rectangle.Empty, this.Font, size.Width < width);
      items.Add(item);
    }

    /// <summary>
    /// Rejects references that are not grid references, then makes the referenced row and column
    /// current exactly as a user click would.
    /// </summary>
    public override bool AutomationSetFocus(TestElementReference reference)
    {
      GridTestElementReference gridTestElementReference = reference as GridTestElementReference;
      if (gridTestElementReference == null)
      {
        throw new ArgumentOutOfRangeException(Labels.BadTestElementReference);
      }
      this.SelectCell(gridTestElementReference.RowNum, gridTestElementReference.ColNum);
      return true;
    }

    /// <summary>
    /// Row -1 addresses the header row and returns the column's header text in US English. For data
    /// rows, checkbox columns return the raw cell value's ToString. Other custom columns return
    /// their own FormatText output, so distance and elevation cells read as displayed. Plain column
    /// styles fall back to ToString.
    /// </summary>
    public override string AutomationGetItemValue(TestElementReference reference)
    {
      GridTestElementReference gridTestElementReference = reference as GridTestElementReference;
      if (gridTestElementReference == null)
      {
        throw new ArgumentOutOfRangeException(Labels.BadTestElementReference);
      }
      int rowNum = gridTestElementReference.RowNum;
      if (rowNum == -1)
      {
        int colNum = gridTestElementReference.ColNum;
        SortableDataGridCustomColumnBase sortableDataGridCustomColumnBase = this.tableStyle.GridColumnStyles[colNum] as SortableDataGridCustomColumnBase;
        return sortableDataGridCustomColumnBase.SmartHeaderText.ToUSEnglish();
      }
      int colNum2 = gridTestElementReference.ColNum;
      SortableDataGridCustomColumnBase sortableDataGridCustomColumnBase2 = this.tableStyle.GridColumnStyles[colNum2] as SortableDataGridCustomColumnBase;
      if (sortableDataGridCustomColumnBase2 is SortableDataGridCustomCheckBoxColumn)
      {
        SortableDataGridCustomCheckBoxColumn sortableDataGridCustomCheckBoxColumn = (SortableDataGridCustomCheckBoxColumn)sortableDataGridCustomColumnBase2;
        return this.grid[rowNum, colNum2].ToString();
      }
      if (sortableDataGridCustomColumnBase2 != null)
      {
        return sortableDataGridCustomColumnBase2.FormatText(this.grid[rowNum, colNum2]);
      }
      return this.grid[rowNum, colNum2].ToString();
    }

    /// <summary>
    /// As an iterator, this method runs, and throws, only when the caller enumerates the result. A
    /// grid-style id yields one reference after its coordinates are made 0-based or replaced by the
    /// current cell. Any other id yields a plain reference for each column whose header matches,
    /// followed by the base class's matches.
    /// </summary>
    public override IEnumerable<ITestElementReference> FindMatchingControls(string id)
    {
      GridTestElementReference gridTestElementReference = GridTestElementReference.CreateIfValid(id, this, null);
      if (gridTestElementReference != null)
      {
        if (gridTestElementReference.IsActiveCellReference)
        {
          // An active-cell reference takes both coordinates from the grid's current cell, and
          // fails when either is negative because no cell is current.
          DataGridCell currentCell = this.grid.CurrentCell;
          gridTestElementReference.RowNum = currentCell.RowNumber;
          currentCell = this.grid.CurrentCell;
          gridTestElementReference.ColNum = currentCell.ColumnNumber;
          if (gridTestElementReference.RowNum < 0 || gridTestElementReference.ColNum < 0)
          {
            throw new ArgumentOutOfRangeException(Labels.OutsideReference);
          }
        }
        else
        {
          // Converts 1-based automation coordinates to 0-based grid indices. Row 0 therefore
          // becomes -1, the header row: a reference to row 1, column 2 ends up as RowNum 0, ColNum
          // 1.
          gridTestElementReference.RowNum = gridTestElementReference.RowNum - 1;
          gridTestElementReference.ColNum = gridTestElementReference.ColNum - 1;
        }
        // Rejects rows below -1 (the header row) and columns below 0, and any index greater than
        // the row count or the column count.
        if (gridTestElementReference.RowNum < -1 || gridTestElementReference.RowNum > this.BindingSource.Count || gridTestElementReference.ColNum < 0 || gridTestElementReference.ColNum > this.tableStyle.GridColumnStyles.Count)
        {
          throw new ArgumentOutOfRangeException(Labels.OutsideReference);
        }
        yield return gridTestElementReference;
      }
      else
      {
        foreach (SortableDataGridCustomColumnBase column in this.tableStyle.GridColumnStyles)
        {
          if (TestElementReference.IsMatch(id, new NLSmartString[] { column.SmartHeaderText }))
          {
            yield return TestElementReference.Create(this, id);
          }
        }
        foreach (ITestElementReference match in base.FindMatchingControls(id))
        {
          yield return match;
        }
      }
    }

    /// <summary>
    /// Automation can click only column headers. A non-grid reference is resolved by matching its
    /// id against header texts, and the first match's ordinal is used. A grid reference must name
    /// one column, and it may name a data row only when it covers all rows.
    /// </summary>
    public override bool AutomationClickButton(TestElementReference reference, int itemNo)
    {
      int? sortColumnIndex;
      GridTestElementReference gridTestElementReference = reference as GridTestElementReference;
      if (gridTestElementReference == null)
      {
        sortColumnIndex = null;
        foreach (SortableDataGridCustomColumnBase column in this.tableStyle.GridColumnStyles)
        {
          if (TestElementReference.IsMatch(reference.Id, new NLSmartString[] { column.SmartHeaderText }))
          {
            sortColumnIndex = column.ColumnOrdinal;
            break;
          }
        }
      }
      else
      {
        int rowNum = gridTestElementReference.RowNum;
        sortColumnIndex = gridTestElementReference.ColNum;
        // A single data-row reference is not a header, so it is refused.
        if (!gridTestElementReference.AllRows && rowNum >= 0)
        {
          throw new ArgumentOutOfRangeException(Labels.OutsideReference);
        }
        if (sortColumnIndex == -1 || gridTestElementReference.AllColumns)
        {
          throw new ArgumentOutOfRangeException(Labels.OutsideReference);
        }
      }
      // A non-grid reference whose id matched no header text leaves the index null.
      if (!sortColumnIndex.HasValue)
      {
        throw new ArgumentOutOfRangeException(Labels.BadTestElementReference);
      }
      // Queues the header click on the control's message loop, so this method returns true before
      // the sort and its events run.
      base.BeginInvoke(new EventHandler(delegate
      {
        this.HandleColumnHeaderClick(sortColumnIndex.Value);
      }));
      return true;
    }

    /// <summary>
    /// Adds the base class's items, then one item per cell for every column except checkbox-style
    /// ones. Each item is checked against that column's current width, and one Graphics is shared
    /// for all measurements and disposed at the end.
    /// </summary>
    public override void GetDisplayedText(List<ITestDisplayedStringItem> textErrors)
    {
      base.GetDisplayedText(textErrors);
      using (Graphics graphics = base.CreateGraphics())
      {
        for (int i = 0; i < tableStyle.GridColumnStyles.Count; i++)
        {
          DataGridColumnStyle style = tableStyle.GridColumnStyles[i];
          // Cells in DataGridCustomCheckBoxColumn styles add no text items.
          var checkBoxStyle = style as DataGridCustomCheckBoxColumn;
          if (checkBoxStyle == null)
          {
            for (int j = 0; j < BindingSource.Count; j++)
            {
              AddDisplayedTextItem(graphics, grid[j, i].ToString(), style.Width, textErrors);
            }
          }
        }
      }
    }

    public BindingSource BindingSource
    {
      get
      {
        return this.bindingSource;
      }
      set
      {
        this.bindingSource = value;
      }
    }

    /// <summary>
    /// Setting a new source disposes the previous BindingSource, binds the grid and wraps the value
    /// in a fresh BindingSource with no data member. Setting null unbinds the grid and leaves
    /// BindingSource null. The table style's MappingName is updated each time, because a grid table
    /// style only applies to a list whose name matches it.
    /// </summary>
    public object DataSource
    {
      get
      {
        return this.grid.DataSource;
      }
      set
      {
        if (this.DataSource != null)
        {
          this.BindingSource.Dispose();
          this.BindingSource = null;
        }
        this.grid.DataSource = value;
        if (value != null)
        {
          this.BindingSource = new BindingSource(value, null);
          if (value is DataTable)
          {
            // DataTables get their table name as the mapping name. Their default view refuses new
            // rows but allows edits, which lets Grid_MouseDown write toggled checkbox states back
            // into cells.
            DataTable dataTable = value as DataTable;
            dataTable.DefaultView.AllowNew = false;
            dataTable.DefaultView.AllowEdit = true;
            this.tableStyle.MappingName = dataTable.TableName;
            return;
          }
          // Other lists are matched by their runtime type name.
          this.tableStyle.MappingName = value.GetType().Name;
        }
      }
    }

    /// <summary>
    /// Builds the grid with one table style and no row headers, wires the current-cell and
    /// mouse-down handlers, and loads the shared checkbox images only while they are still null.
    /// The table style is added before the grid joins Controls, all inside SuspendLayout and
    /// ResumeLayout.
    /// </summary>
    private void InitializeComponent()
    {
      this.grid = new SmartDataGrid();
      this.tableStyle = new DataGridTableStyle();
      this.ShouldColumnsUseAvgWidthWhenPossible = false;
      this.grid.Preset = GUISettings.FontRole.GridText;
      this.checkBoxColumns = new Dictionary<int, string>();
      this.SuspendLayout();
      this.grid.Location = new Point(0, 0);
      this.grid.Name = "_Grid";
      this.grid.TabIndex = 1;
      this.grid.RowHeadersVisible = false;
      this.grid.CurrentCellChanged += this.Grid_CurrentCellChanged;
      base.SetObjectProperty(this.tableStyle, "AllowSorting", false);
      base.SetObjectProperty(this.tableStyle, "ColumnHeadersVisible", true);
      base.SetObjectProperty(this.tableStyle, "RowHeadersVisible", false);
      base.SetObjectProperty(this.grid, "AllowSorting", false);
      base.SetObjectProperty(this.grid, "HueBorderStyle", BorderStyle.FixedSingle);
      if (VGASortableDataGrid.checkedBitmap == null)
      {
        VGASortableDataGrid.checkedBitmap = SCS900Bitmaps.Datagrid_Checked;
      }
      if (VGASortableDataGrid.uncheckedBitmap == null)
      {
        VGASortableDataGrid.uncheckedBitmap = SCS900Bitmaps.Datagrid_Unchecked;
      }
      this.grid.TableStyles.Add(this.tableStyle);
      this.grid.MouseDown += this.Grid_MouseDown;
      base.Controls.Add(this.grid);
      this.ResumeLayout();
    }

    /// <summary>
    /// All setup happens in InitializeComponent; columns and data are added afterwards by the
    /// caller.
    /// </summary>
    public VGASortableDataGrid()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Runs its cleanup whatever the value of disposing. It releases the BindingSource and unbinds
    /// the grid before disposing each column style, each table style and then the grid. Nulling
    /// grid makes a second call skip this block.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (this.grid != null)
      {
        object dataSource = this.grid.DataSource;
        if (dataSource != null)
        {
          this.BindingSource.Dispose();
          this.grid.DataSource = null;
          this.BindingSource = null;
        }
        foreach (DataGridTableStyle dataGridTableStyle in this.grid.TableStyles)
        {
          foreach (DataGridColumnStyle dataGridColumnStyle in dataGridTableStyle.GridColumnStyles)
          {
            dataGridColumnStyle.Dispose();
          }
          dataGridTableStyle.Dispose();
        }
        base.Controls.Remove(this.grid);
        this.grid.Dispose();
        this.grid = null;
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Thin wrappers that pick the column type for AddSortableColumn.
    /// </summary>
    public IGCSortableDataGridColumn AddTextColumn(INLFormattableSmartString headerText, string mappingName, bool sortable)
    {
      return this.AddSortableColumn(VGASortableDataGrid.SortableDataGridColumnType.Text, headerText, mappingName, sortable);
    }

    public IGCSortableDataGridColumn AddDistanceColumn(INLFormattableSmartString headerText, string mappingName, bool sortable)
    {
      return this.AddSortableColumn(VGASortableDataGrid.SortableDataGridColumnType.Distance, headerText, mappingName, sortable);
    }

    public IGCSortableDataGridColumn AddElevationColumn(INLFormattableSmartString headerText, string mappingName, bool sortable)
    {
      return this.AddSortableColumn(VGASortableDataGrid.SortableDataGridColumnType.Elevation, headerText, mappingName, sortable);
    }

    /// <summary>
    /// The cast holds because AddSortableColumn always creates a SortableDataGridCustomDrawnColumn
    /// for CustomDrawn. The drawer is attached after the column is already in the table style.
    /// </summary>
    public IGCSortableDataGridColumn AddCustomDrawnColumn(INLFormattableSmartString headerText, string mappingName, bool sortable, IGCDataGridColumnDrawer drawer)
    {
      var sortableDataGridCustomDrawnColumn = (SortableDataGridCustomDrawnColumn)this.AddSortableColumn(VGASortableDataGrid.SortableDataGridColumnType.CustomDrawn, headerText, mappingName, sortable);
      sortableDataGridCustomDrawnColumn.ColumnDrawer = drawer;
      return sortableDataGridCustomDrawnColumn;
    }

    /// <summary>
    /// mappingName drives display and sorting, while valueMappingName is stored separately on the
    /// checkbox column. Null comes back only if the created column is not a checkbox column.
    /// </summary>
    public IGCSortableDataGridColumn AddCheckBoxColumn(INLFormattableSmartString headerText, string mappingName, string valueMappingName, bool sortable)
    {
      var sortableDataGridCustomCheckBoxColumn = this.AddSortableColumn(VGASortableDataGrid.SortableDataGridColumnType.CheckBox, headerText, mappingName, sortable) as SortableDataGridCustomCheckBoxColumn;
      if (sortableDataGridCustomCheckBoxColumn == null)
      {
        return null;
      }
      sortableDataGridCustomCheckBoxColumn.ValueMappingName = valueMappingName;
      return sortableDataGridCustomCheckBoxColumn;
    }

    /// <summary>
    /// Creates the style for the requested type, points it at the inner grid and appends it to the
    /// table style. Every column is read-only and uses the same name for data mapping and sorting.
    /// An enum value without a case adds nothing and returns null. headerText must not be null,
    /// because ToSmartString is called on it.
    /// </summary>
    public IGCSortableDataGridColumn AddSortableColumn(VGASortableDataGrid.SortableDataGridColumnType eColumnType, INLFormattableSmartString headerText, string mappingName, bool sortable)
    {
      SortableDataGridCustomColumnBase sortableDataGridCustomColumnBase = null;
      switch (eColumnType)
      {
        case VGASortableDataGrid.SortableDataGridColumnType.Text:
          sortableDataGridCustomColumnBase = new SortableDataGridCustomTextBoxColumn();
          break;
        case VGASortableDataGrid.SortableDataGridColumnType.CheckBox:
          sortableDataGridCustomColumnBase = new SortableDataGridCustomCheckBoxColumn();
          // The count before Add equals the index the new column receives: with two columns
          // already present, the checkbox is recorded under index 2.
          this.checkBoxColumns[this.tableStyle.GridColumnStyles.Count] = mappingName;
          break;
        case VGASortableDataGrid.SortableDataGridColumnType.Distance:
          sortableDataGridCustomColumnBase = new SortableDataGridCustomDistanceColumn();
          break;
        case VGASortableDataGrid.SortableDataGridColumnType.Elevation:
          sortableDataGridCustomColumnBase = new SortableDataGridCustomElevationColumn();
          break;
        case VGASortableDataGrid.SortableDataGridColumnType.CustomDrawn:
          sortableDataGridCustomColumnBase = new SortableDataGridCustomDrawnColumn();
          break;
      }
      if (sortableDataGridCustomColumnBase == null)
      {
        return null;
      }
      sortableDataGridCustomColumnBase.Owner = this.grid;
      sortableDataGridCustomColumnBase.SmartHeaderText = headerText.ToSmartString();
      sortableDataGridCustomColumnBase.SortMappingName = mappingName;
      sortableDataGridCustomColumnBase.Sortable = sortable;
      sortableDataGridCustomColumnBase.ReadOnly = true;
      sortableDataGridCustomColumnBase.MappingName = mappingName;
      this.tableStyle.GridColumnStyles.Add(sortableDataGridCustomColumnBase);
      return sortableDataGridCustomColumnBase;
    }

    /// <summary>
    /// Sorting more than 2500 rows asks ActionRunner to show a wait indicator. A column that is not
    /// sortable ignores clicks. An unsorted column starts ascending and a sorted one flips
    /// direction, so successive clicks give ascending, descending, ascending. A sorted column whose
    /// order is neither value stays unchanged and raises no event.
    /// </summary>
    private void ToggleColumnSort(int columnIndex)
    {
      bool showWaitIndicator = false;
      if (BindingSource.Count > 2500)
      {
        showWaitIndicator = true;
      }
      ActionRunner.PerformAction(delegate
      {
        SortableDataGridCustomColumnBase sortableDataGridCustomColumnBase =
          this.tableStyle.GridColumnStyles[columnIndex] as SortableDataGridCustomColumnBase;
        if (!sortableDataGridCustomColumnBase.Sortable)
        {
          return;
        }
        if (sortableDataGridCustomColumnBase.Sorted)
        {
          GCSortOrders sortOrder = sortableDataGridCustomColumnBase.SortOrder;
          if (sortOrder == GCSortOrders.Ascending)
          {
            sortableDataGridCustomColumnBase.SortOrder = GCSortOrders.Descending;
            this.InternalSetSortColumn(sortableDataGridCustomColumnBase);
          }
          else if (sortOrder == GCSortOrders.Descending)
          {
            sortableDataGridCustomColumnBase.SortOrder = GCSortOrders.Ascending;
            this.InternalSetSortColumn(sortableDataGridCustomColumnBase);
          }
        }
        else
        {
          sortableDataGridCustomColumnBase.SortOrder = GCSortOrders.Ascending;
          this.InternalSetSortColumn(sortableDataGridCustomColumnBase);
        }
      }, showWaitIndicator);
    }

    /// <summary>
    /// An unknown mapping name clears sorting and raises SortingChanged with null. Unlike a header
    /// click, this does not consult the column's Sortable flag.
    /// </summary>
    public void SetSortColumn(string mappingName, GCSortOrders sortOrder)
    {
      if (!this.tableStyle.GridColumnStyles.Contains(mappingName))
      {
        this.InternalSetSortColumn(null);
        return;
      }
      SortableDataGridCustomColumnBase sortableDataGridCustomColumnBase = this.tableStyle.GridColumnStyles[mappingName] as SortableDataGridCustomColumnBase;
      sortableDataGridCustomColumnBase.SortOrder = sortOrder;
      this.InternalSetSortColumn(sortableDataGridCustomColumnBase);
    }

    /// <summary>
    /// Every column style must be a SortableDataGridCustomColumnBase, since the loop casts each
    /// one, and BindingSource must exist. All Sorted flags are cleared so at most one column shows
    /// as sorted. A column with SortMappingName Height and descending order produces the sort
    /// string "Height DESC". The cursor is reset and SortingChanged receives the column, or null
    /// after clearing.
    /// </summary>
    public void InternalSetSortColumn(SortableDataGridCustomColumnBase column)
    {
      foreach (SortableDataGridCustomColumnBase sortableDataGridCustomColumnBase in this.tableStyle.GridColumnStyles)
      {
        sortableDataGridCustomColumnBase.Sorted = false;
      }
      if (column == null)
      {
        this.BindingSource.Sort = null;
      }
      else
      {
        string arg = (column.SortOrder == GCSortOrders.Ascending) ? "ASC" : "DESC";
        string filter = string.Format("{0} {1}", column.SortMappingName, arg);
        this.BindingSource.Sort = filter;
        column.Sorted = true;
      }
      System.Windows.Forms.Cursor.Current = Cursors.Default;
      if (this.sortingChanged != null)
      {
        this.sortingChanged.Invoke(column);
      }
    }

    /// <summary>
    /// Subscribers see the click first and can set Handled to stop the built-in sort. When a row is
    /// current, CurrentRowChanged is raised again with that index after sorting.
    /// </summary>
    private void HandleColumnHeaderClick(int columnIndex)
    {
      if (this.columnHeaderClicked != null)
      {
        var args = new ColumnHeaderClickedEventArgs(tableStyle.GridColumnStyles[columnIndex] as SortableDataGridCustomColumnBase);
        columnHeaderClicked(args);
        if (args.Handled) return;
      }

      this.ToggleColumnSort(columnIndex);
      if (this.grid.CurrentRowIndex < 0)
      {
        return;
      }
      if (this.currentRowChanged != null)
      {
        this.currentRowChanged(this.grid.CurrentRowIndex);
      }
    }

    /// <summary>
    /// Header hits go straight to HandleColumnHeaderClick and return before the control's own
    /// MouseDown is raised. Hits outside data rows are ignored. In a recorded checkbox column, a
    /// CheckBoxState cell flips between checked and unchecked. Any other state is left unchanged,
    /// but the click event still fires.
    /// </summary>
    private void Grid_MouseDown(object sender, MouseEventArgs e)
    {
      DataGrid.HitTestInfo hitTestInfo = this.grid.HitTest(e.X, e.Y);
      if (hitTestInfo.Type == DataGrid.HitTestType.ColumnHeader)
      {
        this.HandleColumnHeaderClick(hitTestInfo.Column);
        return;
      }
      if (hitTestInfo.Column < 0 || hitTestInfo.Row < 0 || hitTestInfo.Row >= this.BindingSource.Count)
      {
        return;
      }
      if (this.checkBoxColumns.ContainsKey(hitTestInfo.Column))
      {
        object obj = this.grid[hitTestInfo.Row, hitTestInfo.Column];
        if (obj is CheckBoxState)
        {
          if ((CheckBoxState)obj == CheckBoxState.CheckBoxChecked)
          {
            this.grid[hitTestInfo.Row, hitTestInfo.Column] = CheckBoxState.CheckBoxUnchecked;
          }
          else if ((CheckBoxState)obj == CheckBoxState.CheckBoxUnchecked)
          {
            this.grid[hitTestInfo.Row, hitTestInfo.Column] = CheckBoxState.CheckBoxChecked;
          }
          if (this.checkBoxClicked != null)
          {
            this.checkBoxClicked(this, new DataGridCheckBoxEventArgs(hitTestInfo.Row, hitTestInfo.Column));
            // The clicked row becomes current only when someone listens for checkbox clicks.
            this.SetCurrentRow(hitTestInfo.Row);
          }
        }
      }
      // Raises this control's own MouseDown, so handlers attached through IGCUIControl.MouseDown
      // see clicks on data cells.
      base.OnMouseDown(e);
      if (this.selectRowOnMouseDown)
      {
        this.SelectCell(hitTestInfo.Row, hitTestInfo.Column);
      }
    }

    /// <summary>
    /// Sets both the current cell and the current row index, then repaints this control and the
    /// inner grid.
    /// </summary>
    private void SelectCell(int rowNum, int colNum)
    {
      this.grid.CurrentCell = new DataGridCell(rowNum, colNum);
      this.grid.CurrentRowIndex = rowNum;
      base.Invalidate();
      ((Control)this.grid).Invalidate();
    }

    /// <summary>
    /// Overridable per-cell image; this class returns null for every cell.
    /// </summary>
    protected virtual NLSmartBitmap GetCellBitmap(int rowNum, int colNum)
    {
      return null;
    }

    /// <summary>
    /// Each column's width is the larger of its header text width plus XMargin, measured with the
    /// grid header font when headers are visible, and a width from its content. Custom-drawn
    /// columns use their MinimumColumnWidth. Checkbox columns use the image width plus XMargin, and
    /// other columns use their longest text plus XMargin. Each width is written into the style and
    /// appended to the list, and the sum is returned.
    /// </summary>
    protected int RecalculateColumnWidth(ref List<int> columnWidthList)
    {
      int totalWidth = 0;
      for (int i = 0; i < this.tableStyle.GridColumnStyles.Count; i++)
      {
        int columnWidth = 0;
        DataGridColumnStyle dataGridColumnStyle = this.tableStyle.GridColumnStyles[i];
        if (!this.HideColumnHeadings)
        {
          Graphics graphics = base.CreateGraphics();
          Size gcsize;
          try
          {
            gcsize = CFString.MeasureString(graphics, false, BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.GridHeader), dataGridColumnStyle.HeaderText, Rectangle.Empty, false);
          }
          finally
          {
            if (graphics != null)
            {
              graphics.Dispose();
            }
          }
          // For example, a 60-pixel header gives 80; if the cells then need 100 pixels, the column
          // ends at 120.
          columnWidth = Math.Max(columnWidth, gcsize.Width + this.XMargin);
        }
        if (dataGridColumnStyle is SortableDataGridCustomDrawnColumn)
        {
          SortableDataGridCustomDrawnColumn sortableDataGridCustomDrawnColumn = dataGridColumnStyle as SortableDataGridCustomDrawnColumn;
          columnWidth = Math.Max(columnWidth, sortableDataGridCustomDrawnColumn.MinimumColumnWidth);
        }
        else if (dataGridColumnStyle is SortableDataGridCustomCheckBoxColumn)
        {
          columnWidth = Math.Max(columnWidth, checkedBitmap.Width + this.XMargin);
          for (int j = 0; j < BindingSource.Count; j++)
          {
            Size gcsize2 = new Size(0, 0);
            columnWidth = Math.Max(columnWidth, gcsize2.Width + checkedBitmap.Width + this.XMargin);
          }
        }
        else
        {
          int val = this.CalcMaxWidthFromMappingName(i, dataGridColumnStyle);
          columnWidth = Math.Max(columnWidth, val + this.XMargin);
        }
        this.tableStyle.GridColumnStyles[i].Width = columnWidth;
        columnWidthList.Add(columnWidth);
        totalWidth += columnWidth;
      }
      return totalWidth;
    }

    /// <summary>
    /// Picks the longest cell text by character count. Null cells are skipped, and the first of
    /// equally long texts wins. Distance and elevation cells are formatted as displayed and
    /// measured as they are. For other columns, the method also measures strings of zeros and of
    /// dots with the same length and returns the widest of the three. For "ab" it measures "ab",
    /// "00" and "..", and an empty column measures empty strings.
    /// </summary>
    private int CalcMaxWidthFromMappingName(int iCol, DataGridColumnStyle gridStyle)
    {
      string longestText = string.Empty;
      for (int i = 0; i < this.BindingSource.Count; i++)
      {
        object value = this.grid[i, iCol];
        if (value == null)
        {
          continue;
        }
        string cellText;
        SortableDataGridCustomDistanceColumn sortableDataGridCustomDistanceColumn;
        SortableDataGridCustomElevationColumn sortableDataGridCustomElevationColumn;
        if (gridStyle is SortableDataGridCustomDistanceColumn)
        {
          sortableDataGridCustomDistanceColumn = (gridStyle as SortableDataGridCustomDistanceColumn);
          cellText = sortableDataGridCustomDistanceColumn.FormatText(value);
        }
        else if (gridStyle is SortableDataGridCustomElevationColumn)
        {
          sortableDataGridCustomElevationColumn = (gridStyle as SortableDataGridCustomElevationColumn);
          cellText = sortableDataGridCustomElevationColumn.FormatText(value);
        }
        else
        {
          cellText = value.ToString();
        }
        if (cellText.Length > longestText.Length)
        {
          longestText = cellText;
        }
      }
      if (gridStyle is SortableDataGridCustomDistanceColumn || gridStyle is SortableDataGridCustomElevationColumn)
      {
        Graphics graphics = base.CreateGraphics();
        Size gcsize;
        try
        {
          gcsize = CFString.MeasureString(graphics, false, base.Font, longestText, Rectangle.Empty, false);
        }
        finally
        {
          if (graphics != null)
          {
            graphics.Dispose();
          }
        }
        return gcsize.Width;
      }
      Graphics graphics2 = base.CreateGraphics();
      Size textSize;
      Size dotsSize;
      Size zerosSize;
      try
      {
        textSize = CFString.MeasureString(graphics2, false, this.Font, longestText, Rectangle.Empty, false);
        string zeros = string.Empty;
        string dots = string.Empty;
        for (int j = 0; j < longestText.Length; j++)
        {
          zeros += "0";
          dots += ".";
        }
        dotsSize = CFString.MeasureString(graphics2, false, this.Font, dots, Rectangle.Empty, false);
        zerosSize = CFString.MeasureString(graphics2, false, this.Font, zeros, Rectangle.Empty, false);
      }
      finally
      {
        if (graphics2 != null)
        {
          graphics2.Dispose();
        }
      }
      int width = Math.Max(textSize.Width, dotsSize.Width);
      return Math.Max(width, zerosSize.Width);
    }

    /// <summary>
    /// A custom height of 0 collapses the control and skips layout. Otherwise the width comes from
    /// MaximumSize. The height type sets a fraction of MaximumSize.Height: with 400, Auto gives
    /// 100, Half 200, ThreeFourths 300 and Full 350. A custom height then replaces that. Column
    /// widths are laid out after the scroll bar's room is subtracted.
    /// </summary>
    public override void RefreshDisplay()
    {
      if (this.IsCustomHeight)
      {
        if (this.CustomHeight == 0)
        {
          base.Height = 0;
          return;
        }
      }
      int width = this.MaximumSize.Width;
      base.Width = width;
      switch (this.HeightType)
      {
        case UIControlHeightType.Auto:
          this.grid.Height = this.MaximumSize.Height / 4;
          break;
        case UIControlHeightType.Half:
          this.grid.Height = this.MaximumSize.Height / 2;
          break;
        case UIControlHeightType.ThreeFourths:
          this.grid.Height = this.MaximumSize.Height * 3 / 4;
          break;
        case UIControlHeightType.Full:
          this.grid.Height = this.MaximumSize.Height * 7 / 8;
          break;
        case UIControlHeightType.Custom:
          break;
      }
      if (this.grid.Width != base.Width)
      {
        this.grid.Width = base.Width;
      }
      if (this.IsCustomHeight && this.grid.Height != this.CustomHeight)
      {
        this.grid.Height = this.CustomHeight;
      }
      int availableWidth = this.grid.Width;
      const string scrollBarFieldName = "vert_scrollbar"; // Mono's name of the DataGrid's vertical scroll bar
      const BindingFlags bindingAttr = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField;
      // The runtime's DataGrid must have this private field; otherwise field is null and GetValue
      // throws.
      FieldInfo field = typeof(System.Windows.Forms.DataGrid).GetField(scrollBarFieldName, bindingAttr);
      var scrollBar = (ScrollBar)field.GetValue(this.grid);
      scrollBar.Width = 31;
      // With a 480-pixel grid, a visible 31-pixel scroll bar leaves 445 pixels and a hidden one
      // leaves 469.
      availableWidth -= (scrollBar.Visible) ? (scrollBar.Width + 4) : 11;
      List<int> list = new List<int>();
      int columnsWidth = this.RecalculateColumnWidth(ref list);
      // Here the total width gets 7 extra pixels and is divided by the column count. Every column
      // but the last may grow to the average. The widened widths are used only if the remainder
      // still exceeds the last column's own width, and the last column gets whatever is left. With
      // 452 pixels and widths 100, 150 and 80, the average is 150, so the result is 150, 150 and
      // 152. Both branches index the last column, so at least one column is required.
      if (this.ShouldColumnsUseAvgWidthWhenPossible && availableWidth > columnsWidth)
      {
        availableWidth += 7;
        int widthBeforeLast = 0;
        int averageWidth = availableWidth / list.Count;
        for (int i = 0; i < list.Count - 1; i++)
        {
          widthBeforeLast += Math.Max(list[i], averageWidth);
        }
        if (availableWidth - widthBeforeLast > list[list.Count - 1])
        {
          columnsWidth = 0;
          for (int i = 0; i < list.Count - 1; i++)
          {
            tableStyle.GridColumnStyles[i].Width = Math.Max(list[i], averageWidth);
            columnsWidth += tableStyle.GridColumnStyles[i].Width;
          }
        }
        else
        {
          columnsWidth = 0;
          for (int i = 0; i < list.Count - 1; i++)
          {
            tableStyle.GridColumnStyles[i].Width = list[i];
            columnsWidth += tableStyle.GridColumnStyles[i].Width;
          }
        }
        tableStyle.GridColumnStyles[list.Count - 1].Width = availableWidth - columnsWidth;
      }
      else
      {
        // Each column keeps its measured width, and any slack goes to the last column. When the
        // columns are wider than the grid, no column is narrowed.
        for (int i = 0; i < list.Count; i++)
        {
          tableStyle.GridColumnStyles[i].Width = list[i];
        }
        if (columnsWidth < availableWidth)
        {
          tableStyle.GridColumnStyles[tableStyle.GridColumnStyles.Count - 1].Width += availableWidth - columnsWidth;
        }
      }
      // Without a custom height, the grid is fixed at 200 pixels and the control matches it,
      // replacing the height chosen from HeightType above.
      if (this.IsCustomHeight)
      {
        base.Height = this.CustomHeight;
        if (this.grid.Height != base.Height)
        {
          this.grid.Height = base.Height;
        }
      }
      else
      {
        if (this.grid.Height != 200)
        {
          this.grid.Height = 200;
        }
        base.Height = this.grid.Height;
      }
    }

    /// <summary>
    /// Invalidates only this control, not the inner grid.
    /// </summary>
    public void RedrawGrids()
    {
      base.Invalidate();
    }

    public event DataGridCheckBoxEventHandler OnCheckBoxClicked
    {
      add
      {
        this.checkBoxClicked += value;
      }
      remove
      {
        this.checkBoxClicked -= value;
      }
    }

    /// <summary>
    /// Negative indices are ignored. Otherwise the row is highlighted, made current and repainted.
    /// </summary>
    public void SetCurrentRow(int iRow)
    {
      if (iRow >= 0)
      {
        this.grid.Select(iRow);
        this.grid.CurrentRowIndex = iRow;
        ((Control)this.grid).Invalidate();
      }
    }

    /// <summary>
    /// Fires on every current-cell change, so moving between columns in the same row also reports
    /// that row's index.
    /// </summary>
    private void Grid_CurrentCellChanged(object sender, EventArgs e)
    {
      if (this.currentRowChanged != null)
      {
        this.currentRowChanged(this.grid.CurrentRowIndex);
      }
    }

    protected override string GetDefaultAutomationName()
    {
      return null;
    }

    /// <summary>
    /// After any unhandled key release, the current row is selected again so its highlight follows
    /// keyboard navigation. The event is then marked handled before the base class sees it.
    /// </summary>
    public override void HandleKeyUp(KeyEventArgs e)
    {
      if (!e.Handled)
      {
        this.SetCurrentRow(this.grid.CurrentRowIndex);
        e.Handled = true;
      }
      base.HandleKeyUp(e);
    }

    /// <summary>
    /// The IGCUIControl members below forward straight to the matching Control members of this
    /// control.
    /// </summary>
    Point IGCUIControl.Location
    {
      get
      {
        return base.Location;
      }
      set
      {
        base.Location = value;
      }
    }

    Size IGCUIControl.Size
    {
      get
      {
        return base.Size;
      }
      set
      {
        base.Size = value;
      }
    }

    Rectangle IGCUIControl.Bounds
    {
      get
      {
        return base.Bounds;
      }
      set
      {
        base.Bounds = value;
      }
    }

    int IGCUIControl.Width
    {
      get
      {
        return base.Width;
      }
      set
      {
        base.Width = value;
      }
    }

    int IGCUIControl.Height
    {
      get
      {
        return base.Height;
      }
      set
      {
        base.Height = value;
      }
    }

    bool IGCUIControl.Visible
    {
      get
      {
        return base.Visible;
      }
      set
      {
        base.Visible = value;
      }
    }

    bool IGCUIControl.Enabled
    {
      get
      {
        return base.Enabled;
      }
      set
      {
        base.Enabled = value;
      }
    }

    bool IGCUIControl.Capture
    {
      get
      {
        return base.Capture;
      }
      set
      {
        base.Capture = value;
      }
    }

    bool IGCUIControl.TabStop
    {
      get
      {
        return base.TabStop;
      }
      set
      {
        base.TabStop = value;
      }
    }

    int IGCUIControl.TabIndex
    {
      get
      {
        return base.TabIndex;
      }
      set
      {
        base.TabIndex = value;
      }
    }

    Rectangle IGCUIControl.ClientRectangle
    {
      get
      {
        return base.ClientRectangle;
      }
    }

    event PaintEventHandler IGCUIControl.Paint
    {
      add
      {
        base.Paint += value;
      }
      remove
      {
        base.Paint -= value;
      }
    }

    event MouseEventHandler IGCUIControl.MouseMove
    {
      add
      {
        base.MouseMove += value;
      }
      remove
      {
        base.MouseMove -= value;
      }
    }

    event MouseEventHandler IGCUIControl.MouseDown
    {
      add
      {
        base.MouseDown += value;
      }
      remove
      {
        base.MouseDown -= value;
      }
    }

    event MouseEventHandler IGCUIControl.MouseUp
    {
      add
      {
        base.MouseUp += value;
      }
      remove
      {
        base.MouseUp -= value;
      }
    }

    event KeyEventHandler IGCUIControl.KeyDown
    {
      add
      {
        base.KeyDown += value;
      }
      remove
      {
        base.KeyDown -= value;
      }
    }

    event KeyEventHandler IGCUIControl.KeyUp
    {
      add
      {
        base.KeyUp += value;
      }
      remove
      {
        base.KeyUp -= value;
      }
    }

    /// <summary>
    /// Each value selects one case in AddSortableColumn.
    /// </summary>
    public enum SortableDataGridColumnType
    {
      Text,
      CheckBox,
      Distance,
      Elevation,
      CustomDrawn
    }
  }
}
