/*
 * A Windows CE grid control that wraps one SmartDataGrid holding a single DataGridTableStyle,
 * binds it to a DataTable and sizes itself and its columns from measured text. Callers add columns
 * through the Add*Column methods, which all go through CreateColumn and AddColumn, then set
 * DataSource, then call RefreshDisplay. RefreshDisplay relies on RecalculateColumnWidth for the
 * natural width of each column. Checkbox cells are DataTable values of type CheckBoxState, found
 * through a map from column position to column name. Mouse clicks and the automation setters both
 * toggle these cells and raise OnCheckBoxClicked. The highlighted row and its colours are kept in
 * fields and copied into every column, so the columns paint the selection themselves.
 */
namespace Brimeto.SCS900.UI.VGA
{
    using Microsoft.WindowsCE.Forms;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using Brimeto.Notelib;
    using Brimeto.SCS900.Resources.Strings;
    using Brimeto.SCS900.Testing.API;

    /// <summary>
    /// Besides the grid behaviour, the Automation* overrides and FindMatchingControls let test code
    /// read and change cells through a GridTestElementReference that holds a 0-based row and
    /// column.
    /// </summary>
    public class VGADataGrid : VGAMainControl, IGCUIControl, IDisposable, ITestableElement, IGCDataGrid
    {
        /// <summary>
        /// The grid has exactly one table style, created in InitializeGrid, and every added column
        /// goes into it, so column positions in m_dataGridTableStyle.GridColumnStyles are the
        /// column numbers used everywhere else.
        /// </summary>
        protected SmartDataGrid m_dataGrid;
        protected DataGridTableStyle m_dataGridTableStyle;
        /// <summary>
        /// Selection colours are kept here so that columns created later by AddColumn get the same
        /// brushes that SetSelectedRowColor last pushed into the existing columns.
        /// </summary>
        private Color m_selectedForeColor = Color.Black;
        private Color m_selectedBackColor = Color.Gold;
        /// <summary>
        /// Maps a column position to the DataTable column name whose cells hold a CheckBoxState;
        /// the entry is written in CreateColumn before the column is added, so the key equals the
        /// position the new column will take.
        /// </summary>
        private Dictionary<int, string> m_checkBoxColumnMappings;
        /// <summary>
        /// When set, a mouse click on a cell also makes that cell current and highlights its row.
        /// </summary>
        private bool m_bSetSelectedRowOnMouseDown;
        private UIControlWidthType m_widthType = UIControlWidthType.Percent_25to40;
        private UIControlHeightType m_heightType = UIControlHeightType.Default;
        private DataGridGetHeaderTextsEventHandler m_getHeaderTextsHandler;
        private DataGridCheckBoxEventHandler m_checkBoxClickedHandler;
        /// <summary>
        /// The highlighted row, where -1 means none; CurrentRow returns this, and it can differ
        /// from the grid's own current row returned by ActivatedRow.
        /// </summary>
        protected int m_iSelectedRow = -1;
        /// <summary>
        /// Row being edited and the text of its cells at StartEditingRow; EndEditingRow compares
        /// against this snapshot and then resets both to -1 and null.
        /// </summary>
        private int m_iEditingRow = -1;
        private List<string> m_editingRowValues;
        /// <summary>
        /// Read by RefreshDisplay to spread spare width evenly across columns instead of giving all
        /// of it to the last column.
        /// </summary>
        private bool m_bUseAvgColumnWidth;

        public event DataGridCheckBoxEventHandler OnCheckBoxClicked
        {
            add
            {
                // Adding and removing under the same lock keeps concurrent subscribers from losing
                // each other's changes to the combined delegate.
                lock (this)
                {
                    this.m_checkBoxClickedHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.m_checkBoxClickedHandler -= value;
                }
            }
        }

        public event DataGridGetHeaderTextsEventHandler OnGetHeaderTextsWhenCellChanged
        {
            add
            {
                // The handler is called on every current-cell change; it returns fresh header
                // texts, one per column in column order.
                lock (this)
                {
                    this.m_getHeaderTextsHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.m_getHeaderTextsHandler -= value;
                }
            }
        }

        public VGADataGrid()
        {
            this.InitializeGrid();
        }

        /// <summary>
        /// Column and table styles are disposed before the base dispose, inner styles first,
        /// because the grid's TableStyles collection is walked here while the grid is still alive.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            foreach (DataGridTableStyle style in this.m_dataGrid.TableStyles)
            {
                foreach (DataGridColumnStyle style2 in style.GridColumnStyles)
                {
                    style2.Dispose();
                }
                style.Dispose();
            }
            base.Dispose(disposing);
        }

        public UIControlWidthType WidthType
        {
            get
            {
                return this.m_widthType;
            }
            set
            {
                this.m_widthType = value;
            }
        }

        public UIControlHeightType HeightType
        {
            get
            {
                return this.m_heightType;
            }
            set
            {
                this.m_heightType = value;
            }
        }

        /// <summary>
        /// Write-only switch read by OnGridMouseDown.
        /// </summary>
        public bool SetSelectedRowOnGridMouseDown
        {
            set
            {
                this.m_bSetSelectedRowOnMouseDown = value;
            }
        }

        public bool ShouldColumnsUseAvgWidthWhenPossible
        {
            get
            {
                return this.m_bUseAvgColumnWidth;
            }
            set
            {
                this.m_bUseAvgColumnWidth = value;
            }
        }

        /// <summary>
        /// Returns 1 when the checkbox cell is CheckBoxChecked and 0 for any other CheckBoxState.
        /// The reference must be a GridTestElementReference, otherwise ArgumentOutOfRangeException
        /// is thrown.
        /// </summary>
        public override int? AutomationGetCheckbox(TestElementReference reference)
        {
            GridTestElementReference gridReference = reference as GridTestElementReference;
            if (gridReference == null)
            {
                throw new ArgumentOutOfRangeException("reference");
            }
            int rowNum = gridReference.RowNum;
            int colNum = gridReference.ColNum;
            // Fails when the column is not a registered checkbox column or the mapped cell does
            // not hold a CheckBoxState, for example a DBNull cell in a row that was never filled
            // in.
            if (!this.m_checkBoxColumnMappings.ContainsKey(colNum) 
                ||  DataSource.Rows[rowNum][this.m_checkBoxColumnMappings[colNum]] is CheckBoxState == false)
            {
                throw new InvalidOperationException("This has no checkboxes");
            }
            return ((((CheckBoxState)this.DataSource.Rows[rowNum][this.m_checkBoxColumnMappings[colNum]]) == CheckBoxState.CheckBoxChecked) ? 1 : 0);
        }

        public override string AutomationGetItemValue(TestElementReference reference)
        {
            GridTestElementReference gridReference = reference as GridTestElementReference;
            if (gridReference == null)
            {
                throw new ArgumentOutOfRangeException("reference");
            }
            int rowNum = gridReference.RowNum;
            int colNum = gridReference.ColNum;
            // RowNum -1 addresses the header; this matches FindMatchingControls, which turns a
            // 1-based row 0 into -1.
            DataGridCustomColumnBase customColumn = this.m_dataGridTableStyle.GridColumnStyles[colNum] as DataGridCustomColumnBase;
            if (rowNum == -1)
            {
                return customColumn.SmartHeaderText.ToUSEnglish();
            }
            // A checkbox column shows the text of its ValueMappingName field, while MappingName
            // holds the state, so the displayed text is read from the value column.
            if (customColumn is DataGridCustomCheckBoxColumn)
            {
                DataGridCustomCheckBoxColumn column = (DataGridCustomCheckBoxColumn)customColumn;
                return this.DataSource.Rows[rowNum][column.ValueMappingName].ToString();
            }
            return this.DataSource.Rows[rowNum][customColumn.MappingName].ToString();
        }

        /// <summary>
        /// The value 0 unchecks and 1 checks, and each acts only when the cell is in the opposite
        /// state. Any other value, or a cell already in the target state, leaves the cell alone,
        /// but the clicked event is still raised and true is returned, just as for a mouse click.
        /// </summary>
        public override bool AutomationSetCheckbox(TestElementReference reference, int value)
        {
            GridTestElementReference gridReference = reference as GridTestElementReference;
            if (gridReference == null)
            {
                throw new ArgumentOutOfRangeException("reference");
            }
            int rowNum = gridReference.RowNum;
            int colNum = gridReference.ColNum;
            if (!this.m_checkBoxColumnMappings.ContainsKey(colNum) 
                || DataSource.Rows[rowNum][this.m_checkBoxColumnMappings[colNum]] is CheckBoxState == false)
            {
                throw new InvalidOperationException("This has no checkboxes");
            }
            CheckBoxState state = (CheckBoxState)this.DataSource.Rows[rowNum][this.m_checkBoxColumnMappings[colNum]];
            if ((0 == value) && (state == CheckBoxState.CheckBoxChecked))
            {
                this.DataSource.Rows[rowNum][this.m_checkBoxColumnMappings[colNum]] = CheckBoxState.CheckBoxUnchecked;
            }
            else if ((1 == value) && (state == CheckBoxState.CheckBoxUnchecked))
            {
                this.DataSource.Rows[rowNum][this.m_checkBoxColumnMappings[colNum]] = CheckBoxState.CheckBoxChecked;
            }
            // The current row is moved to the clicked row only when someone handles the event, the
            // same order OnGridMouseDown uses.
            if (this.m_checkBoxClickedHandler != null)
            {
                this.m_checkBoxClickedHandler(this, new DataGridCheckBoxEventArgs(rowNum, colNum));
                this.m_dataGrid.CurrentRowIndex = rowNum;
            }
            return true;
        }

        public override bool AutomationSetFocus(TestElementReference reference)
        {
            GridTestElementReference gridReference = reference as GridTestElementReference;
            if (gridReference == null)
            {
                throw new ArgumentOutOfRangeException("reference");
            }
            // Focus for automation means highlighting the row with the current selection colours
            // and making it the grid's current row.
            this.SetSelectedRowColor(gridReference.RowNum, this.m_selectedForeColor, this.m_selectedBackColor, true);
            return true;
        }

        public virtual void EnsureRowVisible(int iRow)
        {
            // Out-of-range rows are ignored, including when the table is empty, but DataSource
            // must already be set or Rows cannot be read.
            if ((iRow >= 0) && (iRow < this.DataSource.Rows.Count))
            {
                this.m_dataGrid.CurrentRowIndex = iRow;
            }
        }

        private void InitializeGrid()
        {
            this.m_dataGrid = new SmartDataGrid();
            this.m_dataGridTableStyle = new DataGridTableStyle();
            // Average-width layout is off by default; callers turn it on through the property
            // after construction.
            ShouldColumnsUseAvgWidthWhenPossible = false;
            // Layout stays suspended while the grid and style are configured and the grid is added
            // as a child, so the control lays out once at ResumeLayout.
            base.SuspendLayout();
            this.m_dataGrid.TableStyles.Add(this.m_dataGridTableStyle);
            this.SetObjectProperty(this.m_dataGrid, "AllowSorting", false);
            this.SetObjectProperty(this.m_dataGridTableStyle, "AllowSorting", false);
            this.SetObjectProperty(this.m_dataGridTableStyle, "ForeColor", Color.Black);
            this.SetObjectProperty(this.m_dataGridTableStyle, "ColumnHeadersVisible", true);
            base.Controls.Add(this.m_dataGrid);
            // Row headers are turned off on both the table style and the grid, because the style's
            // setting applies once the style is bound to a table, while the grid's own setting
            // applies before that.
            this.SetObjectProperty(this.m_dataGridTableStyle, "RowHeadersVisible", false);
            this.m_dataGrid.RowHeadersVisible = false;
            this.m_checkBoxColumnMappings = new Dictionary<int, string>();
            this.SetObjectProperty(this.m_dataGrid, "BorderStyle", BorderStyle.FixedSingle);
            this.m_dataGrid.TabIndex = 1;
            // A current-cell change is the point where header texts are pulled again from
            // OnGetHeaderTextsWhenCellChanged.
            this.m_dataGrid.CurrentCellChanged += new EventHandler(this.OnGridCurrentCellChanged);
            this.m_dataGrid.Location = new Point(0, 0);
            this.SetObjectProperty(this.m_dataGridTableStyle, "HeaderBackColor", Color.White);
            this.m_dataGrid.Preset = GUISettings.FontRole.Standard;
            this.m_dataGrid.Name = "m_SCS900GridGeneric";
            // Mouse clicks are handled here to toggle checkbox cells and, optionally, to select
            // the clicked row.
            this.m_dataGrid.MouseDown += new MouseEventHandler(this.OnGridMouseDown);
            base.ResumeLayout();
        }

        /// <summary>
        /// Each column's width is the largest of its header width, when headers are shown, and the
        /// width of every cell. Widths are appended to columnWidthList in column order and their
        /// sum is returned. The list is appended to, not cleared, so callers pass a fresh list.
        /// Example: header 40, cell text 30 with a 16-pixel bitmap and XMargin 4 gives 30+16+4+2 =
        /// 52, so the column gets 52.
        /// </summary>
        protected int RecalculateColumnWidth(ref List<int> columnWidthList)
        {
            int totalWidth = 0;
            for (int i = 0; i < this.m_dataGridTableStyle.GridColumnStyles.Count; i++)
            {
                DataGridColumnStyle style = this.m_dataGridTableStyle.GridColumnStyles[i];
                int columnWidth = 0;
                if (!this.HideColumnHeadings)
                {
                    using (Graphics graphics = base.CreateGraphics())
                    {
                        // Header text is measured with the checkbox font role, while cell text
                        // below uses the standard font role.
                        Size headerSize = CFString.MeasureString(graphics, false,  BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.CheckBoxFont), style.HeaderText, Rectangle.Empty, false);
                        columnWidth = Math.Max(columnWidth, headerSize.Width);
                    }
                }
                if (this.DataSource == null)
                {
                    // a cleared grid (no table) has no rows to measure
                }
                else if (style is DataGridCustomCheckBoxColumn)
                {
                    DataGridCustomCheckBoxColumn column = (DataGridCustomCheckBoxColumn)style;
                    foreach (DataRow row in this.DataSource.Rows)
                    {
                        // Checkbox cells need room for the check image next to their value text.
                        Size textSize = CFString.MeasureString(this, row[column.ValueMappingName].ToString(), Rectangle.Empty, false);
                        columnWidth = Math.Max(columnWidth, textSize.Width + BaseUIControlFactory.Instance.UISettings.CheckBoxCheckImage.Width + this.XMargin);
                    }
                }
                else
                {
                    int rowIndex = 0;
                    foreach (DataRow row in this.DataSource.Rows)
                    {
                        // A Graphics object is created and disposed for each row; rowIndex counts
                        // rows in table order so GetCellBitmap receives the same row numbers the
                        // subclass uses.
                        using (Graphics graphics = base.CreateGraphics())
                        {
                            Size cellSize = CFString.MeasureString(graphics, false,  BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.Standard), row[style.MappingName].ToString(), Rectangle.Empty, false);
                            NLSmartBitmap cellBitmap = this.GetCellBitmap(rowIndex, i);
                            columnWidth = Math.Max(columnWidth, cellSize.Width + ((cellBitmap != null) ? cellBitmap.Width : 0) + this.XMargin + 2);
                        }
                        rowIndex++;
                    } 
                }
                // Each column adds exactly one entry, so the list index matches the column
                // position used in RefreshDisplay.
                columnWidthList.Add(columnWidth);
                totalWidth += columnWidth;
            }
            return totalWidth;
        }

        public void RedrawGrids()
        {
            base.Invalidate();
        }

        /// <summary>
        /// Header texts are matched to columns by position, so the sequence must hold at least one
        /// text per column of each table style. Headers are assigned only where the text differs,
        /// and the return value tells the caller whether a relayout is needed. A null sequence
        /// changes nothing and returns false.
        /// </summary>
        public bool RefreshHeaderTexts(IEnumerable<NLSmartString> headerTextsEnum)
        {
            if (headerTextsEnum == null)
            {
                return false;
            }
            bool changed = false;
            List<NLSmartString> list = new List<NLSmartString>(headerTextsEnum);
            foreach (DataGridTableStyle current in this.m_dataGrid.TableStyles)
            {
                for (int i = 0; i < current.GridColumnStyles.Count; i++)
                {
                    DataGridColumnStyle style = current.GridColumnStyles[i];
                    if (!style.HeaderText.Equals(list[i].ToString()))
                    {
                        style.HeaderText = list[i].ToString();
                        changed = true;
                    }
                }
            }
            return changed;
        }


        /// <summary>
        /// The control takes its full maximum width, and the usable width for columns is that minus
        /// the vertical scroll bar allowance. Column widths are then fitted to it. Height comes
        /// either from CustomHeight or from the HeightType fraction of MaximumSize.Height. At least
        /// one column is expected, because the last column's index is computed from the column
        /// count.
        /// </summary>
        public override void RefreshDisplay()
        {
            // A custom height of zero collapses the control and skips all column layout.
            if (IsCustomHeight && (CustomHeight == 0))
            {
                base.Height = 0;
                return;
            }
            base.Width = this.MaximumSize.Width;
            // A height type other than the four fractions keeps the fixed 200 pixels.
            int gridHeight = 200;
            switch (this.HeightType)
            {
                case UIControlHeightType.H1Of4:
                    {
                        gridHeight = this.MaximumSize.Height / 4;
                        break;
                    }
                case UIControlHeightType.H2Of4:
                    {
                        gridHeight = this.MaximumSize.Height / 2;
                        break;
                    }
                case UIControlHeightType.H3Of4:
                    {
                        // The division happens first, so a maximum height of 302 gives 75*3 = 225,
                        // not 226.
                        gridHeight = this.MaximumSize.Height / 4 * 3;
                        break;
                    }
                case UIControlHeightType.H4Of4:
                    {
                        gridHeight = this.MaximumSize.Height;
                        break;
                    }
            }
            if (this.m_dataGrid.Width != base.Width)
            {
                this.m_dataGrid.Width = base.Width;
            }
            if (IsCustomHeight && (this.m_dataGrid.Height != CustomHeight))
            {
                this.m_dataGrid.Height = CustomHeight;
            }
            int width = this.m_dataGrid.Width;
            string scrollBarFieldName = "vert_scrollbar"; // Mono's name of the DataGrid's vertical scroll bar (CE: "m_vScrollBar")
            // The scroll bar is reached through a non-public field of DataGrid by reflection and
            // forced to 31 pixels wide.
            ScrollBar scrollBar = (ScrollBar)typeof(DataGrid).GetField(scrollBarFieldName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField).GetValue(this.m_dataGrid);
            scrollBar.Width = 0x1f;
            // Example: grid width 240 with the scroll bar visible leaves 240-(31+4) = 205 pixels
            // for columns; without the scroll bar it leaves 240-11 = 229.
            width -= scrollBar.Visible ? (scrollBar.Width + 4) : 11;
            List<int> columnWidthList = new List<int>();
            int columnsWidth = this.RecalculateColumnWidth(ref columnWidthList);
            // Even spreading is used only when the natural widths already fit. Every column but
            // the last is widened to at least the average, and the last takes whatever remains.
            if (ShouldColumnsUseAvgWidthWhenPossible && (width > columnsWidth))
            {
                // The even-spread branch works with 7 extra pixels beyond the fitted width.
                width += 7;
                int averageWidth = width / columnWidthList.Count;
                int widthBeforeLast = 0;
                for (int i = 0; i < (columnWidthList.Count - 1); i++)
                {
                    widthBeforeLast += Math.Max(columnWidthList[i], averageWidth);
                }
                // Example: width 205+7 = 212, natural widths [50, 60], average 106. The first
                // column becomes max(50,106) = 106, leaving 106, which exceeds 60, so widened
                // widths are used and the last column gets 212-106 = 106. If the remainder were
                // smaller than the last natural width, the other columns would keep their natural
                // widths instead.
                if ((width - widthBeforeLast) > columnWidthList[columnWidthList.Count - 1])
                {
                    columnsWidth = 0;
                    for (int j = 0; j < (columnWidthList.Count - 1); j++)
                    {
                        this.m_dataGridTableStyle.GridColumnStyles[j].Width = Math.Max(columnWidthList[j], averageWidth);
                        columnsWidth += this.m_dataGridTableStyle.GridColumnStyles[j].Width;
                    }
                }
                else
                {
                    columnsWidth = 0;
                    for (int k = 0; k < (columnWidthList.Count - 1); k++)
                    {
                        this.m_dataGridTableStyle.GridColumnStyles[k].Width = columnWidthList[k];
                        columnsWidth += this.m_dataGridTableStyle.GridColumnStyles[k].Width;
                    }
                }
                // The last column absorbs the rounding and the remainder, so the columns fill the
                // width exactly.
                this.m_dataGridTableStyle.GridColumnStyles[columnWidthList.Count - 1].Width = width - columnsWidth;
            }
            else
            {
                for (int m = 0; m < columnWidthList.Count; m++)
                {
                    this.m_dataGridTableStyle.GridColumnStyles[m].Width = columnWidthList[m];
                }
                // Leftover width goes to the last column. Example: natural [50, 60] in 205 pixels
                // gives the last column 60+95 = 155. When the columns are too wide, they keep
                // their natural widths and the grid scrolls.
                if (columnsWidth < width)
                {
                    this.m_dataGridTableStyle.GridColumnStyles[this.m_dataGridTableStyle.GridColumnStyles.Count - 1].Width += width - columnsWidth;
                }
            }
            // With a custom height the control and the grid both take CustomHeight. Otherwise the
            // grid takes the computed height and the control follows the grid.
            if (IsCustomHeight)
            {
                base.Height = CustomHeight;
                if (this.m_dataGrid.Height != base.Height)
                {
                    this.m_dataGrid.Height = base.Height;
                }
            }
            else 
            {
                if (this.m_dataGrid.Height != gridHeight)
                {
                    this.m_dataGrid.Height = gridHeight;
                }
                base.Height = this.m_dataGrid.Height;
            }
        }

        /// <summary>
        /// Subclasses return an image drawn in a cell so RecalculateColumnWidth can reserve room
        /// for it; null means no image.
        /// </summary>
        protected virtual NLSmartBitmap GetCellBitmap(int rowNum, int colNum)
        {
            return null;
        }

        /// <summary>
        /// Returns null for column types without a case, such as DynamicControl, and AddColumn then
        /// adds nothing. Registering a checkbox mapping here relies on AddColumn adding the column
        /// right after, at position Count.
        /// </summary>
        protected virtual DataGridCustomColumnBase CreateColumn(DataGridColumnType eColumnType, string mappingName)
        {
            DataGridCustomColumnBase customColumn = null;
            switch (eColumnType)
            {
                case DataGridColumnType.Text:
                    customColumn = new DataGridCustomTextBoxColumn();
                    break;

                case DataGridColumnType.CheckBox:
                    customColumn = new DataGridCustomCheckBoxColumn();
                    this.m_checkBoxColumnMappings[this.m_dataGridTableStyle.GridColumnStyles.Count] = mappingName;
                    break;

                case DataGridColumnType.ComboBox:
                    customColumn = new DataGridCustomComboBoxColumn();
                    break;

                case DataGridColumnType.BitmapControl:
                    customColumn = new DataGridCustomBitmapControlBoxColumn();
                    break;
            }
            return customColumn;
        }

        public bool HideColumnHeadings
        {
            get
            {
                return (!m_dataGrid.ColumnHeadersVisible);
            }
            set 
            {
                m_dataGrid.ColumnHeadersVisible = !value;
            }
        }

        public IGCDataGridColumn AddTextColumn(INLFormattableSmartString headerText, string mappingName)
        {
            return this.AddTextColumn(headerText, mappingName, true);
        }

        public IGCDataGridColumn AddTextColumn(INLFormattableSmartString headerText, string mappingName, bool bReadonly)
        {
            return this.AddColumn(DataGridColumnType.Text, headerText, mappingName, bReadonly);
        }

        public IGCDataGridColumn AddCheckBoxColumn(INLFormattableSmartString headerText, string mappingName, string valueMappingName)
        {
            return this.AddCheckBoxColumn(headerText, mappingName, valueMappingName, true);
        }

        /// <summary>
        /// The column's MappingName is the DataTable column holding the CheckBoxState, and
        /// valueMappingName is the column whose text is shown beside the box.
        /// </summary>
        public IGCDataGridColumn AddCheckBoxColumn(INLFormattableSmartString headerText, string mappingName, string valueMappingName, bool bReadonly)
        {
            DataGridCustomCheckBoxColumn column = this.AddColumn(DataGridColumnType.CheckBox, headerText, mappingName, bReadonly) as DataGridCustomCheckBoxColumn;
            if (column == null)
            {
                return null;
            }
            column.ValueMappingName = valueMappingName;
            return column;
        }

        public IGCDataGridColumn AddComboBoxColumn(INLFormattableSmartString headerText, string mappingName, bool bReadonly)
        {
            return AddColumn(DataGridColumnType.ComboBox, headerText, mappingName, bReadonly);
        }

        public IGCDataGridColumn AddBitmapControlColumn(INLFormattableSmartString headerText, string mappingName)
        {
            return AddColumn(DataGridColumnType.BitmapControl, headerText, mappingName, true);
        }

        /// <summary>
        /// Each new column is tied to the grid and receives the current selection row and fresh
        /// brushes of the current selection colours, so it paints the highlight like the columns
        /// before it. It is appended last, which fixes its column number.
        /// </summary>
        public IGCDataGridColumn AddColumn(DataGridColumnType eColumnType, INLFormattableSmartString headerText, string mappingName, bool bReadonly)
        {
            DataGridCustomColumnBase column = this.CreateColumn(eColumnType, mappingName);
            if (column == null)
            {
                return null;
            }
            column.Owner = this.m_dataGrid;
            column.SelectedRow = this.m_iSelectedRow;
            column.SmartHeaderText = headerText.ToSmartString();
            column.SelectedForgroundBrush = new SolidBrush(this.m_selectedForeColor);
            column.MappingName = mappingName;
             column.SelectedBackGroundBrush = new SolidBrush(this.m_selectedBackColor);
            column.ReadOnly = bReadonly;
            this.m_dataGridTableStyle.GridColumnStyles.Add(column);
            return column;
        }

        /// <summary>
        /// Without a subscriber, cell changes leave headers untouched. A relayout happens only when
        /// some header text actually changed, since new text can change column widths.
        /// </summary>
        private void OnGridCurrentCellChanged(object sender, EventArgs e)
        {
            if (this.m_getHeaderTextsHandler != null)
            {
                if (this.RefreshHeaderTexts(this.m_getHeaderTextsHandler()))
                {
                    this.RefreshDisplay();
                }
            }
        }

        private void OnGridMouseDown(object sender, MouseEventArgs e)
        {
            // Clicks outside data cells, such as on headers, empty space or beyond the last row,
            // are ignored entirely, including the selection step. DataSource must be set for the
            // row check.
            DataGrid.HitTestInfo info = this.m_dataGrid.HitTest(e.X, e.Y);
            if ((info.Column < 0) || (info.Row < 0) || (info.Row >= this.DataSource.Rows.Count))
            {
                return;
            }
            if (this.m_checkBoxColumnMappings.ContainsKey(info.Column))
            {
                object obj2 = this.DataSource.Rows[info.Row][this.m_checkBoxColumnMappings[info.Column]];
                // Only cells that hold a CheckBoxState react; the two known states swap, and any
                // other state is left as is while the event is still raised.
                if (obj2 is CheckBoxState)
                {
                    CheckBoxState state = (CheckBoxState)obj2;
                    switch (state)
                    {
                        case CheckBoxState.CheckBoxUnchecked:
                            this.DataSource.Rows[info.Row][this.m_checkBoxColumnMappings[info.Column]] = CheckBoxState.CheckBoxChecked;
                            break;

                        case CheckBoxState.CheckBoxChecked:
                            this.DataSource.Rows[info.Row][this.m_checkBoxColumnMappings[info.Column]] = CheckBoxState.CheckBoxUnchecked;
                            break;
                    }
                    if (this.m_checkBoxClickedHandler != null)
                    {
                        this.m_checkBoxClickedHandler(this, new DataGridCheckBoxEventArgs(info.Row, info.Column));
                        this.m_dataGrid.CurrentRowIndex = info.Row;
                    }
                }
            }
            // The control's own MouseDown is raised only after the checkbox toggle, so its
            // listeners see the updated cell.
            base.OnMouseDown(e);
            if (this.m_bSetSelectedRowOnMouseDown)
            {
                // CurrentCell is set before highlighting so that SetSelectedRowColor saves and
                // restores this clicked cell.
                this.m_dataGrid.CurrentCell = new DataGridCell(info.Row, info.Column);
                this.SetSelectedRowColor(info.Row, this.m_selectedForeColor, this.m_selectedBackColor, true);
            }
        }

        /// <summary>
        /// Column indexes outside the range, or columns that are not bitmap columns, are ignored;
        /// the row index is passed to the column unchecked.
        /// </summary>
        public void SetCellBitmap(int iRow, int iCol, NLSmartBitmap bitmap)
        {
            if ((iCol >= 0) && (iCol < this.m_dataGridTableStyle.GridColumnStyles.Count))
            {
                DataGridCustomBitmapControlBoxColumn column = this.m_dataGridTableStyle.GridColumnStyles[iCol] as DataGridCustomBitmapControlBoxColumn;
                if (column != null)
                {
                    column.SetCellBitmap(iRow, bitmap);
                }
            }
        }

        /// <summary>
        /// Only custom columns keep per-cell colours; an out-of-range column index is ignored.
        /// </summary>
        public void SetCellForeColor(int iRow, int iCol, Color foreColor)
        {
            if ((iCol >= 0) && (iCol < this.m_dataGridTableStyle.GridColumnStyles.Count))
            {
                DataGridCustomColumnBase customColumn = this.m_dataGridTableStyle.GridColumnStyles[iCol] as DataGridCustomColumnBase;
                if (customColumn != null)
                {
                    customColumn.SetCellForeColor(iRow, foreColor);
                }
            }
        }

        public void SetCurrentRow(int iRow)
        {
            this.m_dataGrid.CurrentRowIndex = iRow;
        }

        /// <summary>
        /// Stores the row and colours as the new defaults for later columns and pushes fresh
        /// brushes and the row into every column. Each column style must be a
        /// DataGridCustomColumnBase, as AddColumn ensures, or the foreach cast fails. Passing -1
        /// clears the highlight without moving the current row.
        /// </summary>
        public void SetSelectedRowColor(int iRow, Color forColor, Color backColor, bool bSetCurrent)
        {
            this.m_iSelectedRow = iRow;
            this.m_selectedForeColor = forColor;
            this.m_selectedBackColor = backColor;
            // The current cell is saved first and set again before CurrentRowIndex, so the cell
            // keeps its column when the current row moves.
            DataGridCell currentCell = this.m_dataGrid.CurrentCell;
            foreach (DataGridCustomColumnBase customColumn in this.m_dataGridTableStyle.GridColumnStyles)
            {
                customColumn.SelectedForgroundBrush = new SolidBrush(forColor);
                customColumn.SelectedRow = iRow;
                customColumn.SelectedBackGroundBrush = new SolidBrush(backColor);
            }
            if (iRow != -1)
            {
                if (bSetCurrent)
                {
                    this.m_dataGrid.CurrentCell = currentCell;
                    this.m_dataGrid.CurrentRowIndex = iRow;
                }
            }
            // Both the inner grid and this control are repainted so the new highlight shows at
            // once.
            this.m_dataGrid.Invalidate();
            base.Invalidate();
        }

        /// <summary>
        /// Takes a text snapshot of every cell of the row, in DataTable column order, for
        /// EndEditingRow to compare. Rows outside the table leave any earlier snapshot in place.
        /// </summary>
        public void StartEditingRow(int iRow)
        {
            if ((iRow < 0) || (iRow >= this.DataSource.Rows.Count))
            {
                return;
            }
            this.m_iEditingRow = iRow;
            this.m_editingRowValues = new List<string>();
            object[] itemArray = this.DataSource.Rows[iRow].ItemArray;
            for (int i = 0; i < itemArray.Length; i++)
            {
                object obj2 = itemArray[i];
                this.m_editingRowValues.Add(obj2.ToString());
            }
        }

        /// <summary>
        /// Only the row passed to StartEditingRow counts. The first cell whose new text measures
        /// wider than its old text triggers one RefreshDisplay, since narrower or equal text never
        /// needs wider columns. The snapshot is cleared either way, so a second call does nothing.
        /// </summary>
        public void EndEditingRow(int iRow)
        {
            if ((iRow == this.m_iEditingRow) && (this.m_editingRowValues != null))
            {
                Size size2 = new Size();
                Rectangle layoutRectangle = new Rectangle();
                int index = 0;
                while (index < this.m_editingRowValues.Count)
                {
                    size2 = CFString.MeasureString(this.m_dataGrid, this.m_editingRowValues[index], layoutRectangle, false);
                    // Cells are read by ordinal, in the same order as the ItemArray snapshot.
                    Size size3 = CFString.MeasureString(this.m_dataGrid, this.DataSource.Rows[iRow][index].ToString(), layoutRectangle, false);
                    if (size3.Width > size2.Width)
                    {
                        this.RefreshDisplay();
                        break;
                    }
                    index++;
                }
                this.m_iEditingRow = -1;
                this.m_editingRowValues = null;
            }
        }

        protected override string GetDefaultAutomationName()
        {
            return null;
        }

        public override bool ShouldHaveFocusWhenCancelling
        {
            get
            {
                return false;
            }
        }

        public int CurrentRow
        {
            get
            {
                return this.m_iSelectedRow;
            }
        }

        /// <summary>
        /// The grid's own current row, which moves with keyboard and scrolling and can differ from
        /// the highlighted CurrentRow.
        /// </summary>
        public int ActivatedRow
        {
            get
            {
                return this.m_dataGrid.CurrentRowIndex;
            }
        }

        public DataTable DataSource
        {
            get
            {
                return (this.m_dataGrid.DataSource as DataTable);
            }
            // The table style's MappingName is set to the table name so the grid applies the
            // style, and with it the custom columns, to this table. The default view is made
            // read-only for editing and adding rows. Setting null unbinds the grid and leaves the
            // style alone.
            set
            {
                DataTable table = value;
                this.m_dataGrid.DataSource = table;
                if (table != null)
                {
                    this.m_dataGridTableStyle.MappingName = table.TableName;
                    table.DefaultView.AllowEdit = false;
                    table.DefaultView.AllowNew = false;
                }
            }
        }

        /// <summary>
        /// Reports, for test checks, every cell value that is a formattable smart string, together
        /// with whether its text fits the column's current width. Other cell values are skipped in
        /// AddDisplayedText.
        /// </summary>
        public override void GetDisplayedText(List<ITestDisplayedStringItem> textErrors)
        {
            base.GetDisplayedText(textErrors);
            Graphics graphics = base.CreateGraphics();
            for (int i = 0; i < this.m_dataGridTableStyle.GridColumnStyles.Count; i++)
            {
                DataGridColumnStyle style = this.m_dataGridTableStyle.GridColumnStyles[i];
                DataGridCustomCheckBoxColumn column = style as DataGridCustomCheckBoxColumn;
                if (this.DataSource == null)
                {
                    // a cleared grid (no table) shows no cell text
                }
                else if (column != null)
                {
                    foreach (DataRow row in this.DataSource.Rows)
                    {
                        // Checkbox columns report their displayed value column, not the
                        // CheckBoxState column.
                        this.AddDisplayedText(graphics, row[column.ValueMappingName], style.Width, textErrors);
                    }
                }
                else
                {
                    foreach (DataRow row in this.DataSource.Rows)
                    {
                        this.AddDisplayedText(graphics, row[style.MappingName], style.Width, textErrors);
                    }
                }
            }
            graphics.Dispose();
        }

        /// <summary>
        /// Ids that parse as grid references return exactly one reference; any other id is passed
        /// to the base search.
        /// </summary>
        public override IEnumerable<ITestElementReference> FindMatchingControls(string id)
        {
            GridTestElementReference reference = GridTestElementReference.CreateIfValid(id, this, null);
            if (reference != null)
            {
                // An active-cell reference takes the grid's current cell and fails when there is
                // none.
                if (reference.IsActiveCellReference)
                {
                    reference.RowNum = this.m_dataGrid.CurrentCell.RowNumber;
                    reference.ColNum = this.m_dataGrid.CurrentCell.ColumnNumber;
                    if ((reference.RowNum < 0) || (reference.ColNum < 0))
                    {
                        throw new ArgumentOutOfRangeException("AccessibableName");
                    }
                }
                else
                {
                    // Explicit ids are 1-based, so subtracting one gives 0-based indexes, and row
                    // 0 becomes -1, the header.
                    reference.RowNum--;
                    reference.ColNum--;
                }
                // Rows from -1 (header) and columns from 0 pass; the bounds are checked against
                // the DataTable's row and column counts.
                if ((reference.RowNum < -1) || (reference.RowNum > this.DataSource.Rows.Count)
                    || (reference.ColNum < 0) || (reference.ColNum > this.DataSource.Columns.Count))
                {
                    throw new ArgumentOutOfRangeException("SCS900Exceptions:SetInvalidColInDataGrid");
                }
                yield return reference;
            }
            else
            {
                foreach (ITestElementReference childReference in base.FindMatchingControls(id))
                {
                    yield return childReference;
                }
            }
        }

        private void AddDisplayedText(Graphics graphics, object value, int columnWidth, List<ITestDisplayedStringItem> items)
        {
            INLFormattableSmartString str = value as INLFormattableSmartString;
            if (str != null)
            {
                Size size = CFString.MeasureString(graphics, this.Font, value.ToString());
                // The text counts as fitting only when its measured width, in this control's font,
                // is strictly less than the column width.
                ITestDisplayedStringItem item = FittedTextItem.Create(str.ToSmartString(), Rectangle.Empty, this.Font, size.Width < columnWidth);
                items.Add(item);
            }
        }

        /// <summary>
        /// Selects which column class CreateColumn builds; DynamicControl has no case there, so
        /// AddColumn returns null for it.
        /// </summary>
        public enum DataGridColumnType
        {
            Text = 0,
            CheckBox = 1,
            ComboBox = 2,
            BitmapControl = 3,
            DynamicControl = 4,
        }
    }
}
