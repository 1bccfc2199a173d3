using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Base of the columns of <see cref="VGADataGrid"/> (the plain, non-sortable grid): draws each cell on
    /// white, or with the selected-row brushes on the row the grid marks as selected, in the cell's own
    /// text colour if one was set, and can host an editing control over the current cell.
    /// Sibling of SortableDataGridCustomColumnBase.
    /// </summary>
    public class DataGridCustomColumnBase : DataGridTextBoxColumn, IGCDataGridColumn
    {
        /// <summary>
        /// Shared by every column and handed out by UpdatePaintColors, so callers must not dispose
        /// them.
        /// </summary>
        protected static readonly Brush BLACK_BRUSH = new SolidBrush(Color.Black);
        protected static readonly Brush WHITE_BRUSH = new SolidBrush(Color.White);

        /// <summary>Row drawn with the selected-row brushes (-1: none).</summary>
        protected int m_iSelectedRow = -1;
        protected Brush m_selectedForgroundBrush = new SolidBrush(Color.Black);
        protected Brush m_selectedBackgroundBrush = new SolidBrush(Color.Gold);

        private StringFormat _format;
        private SmartDataGrid _owner;
        private int _ordinal = (-1);
        private Control _hostedControl;
        private bool _readOnly = false;
        private NLSmartString _headerText = NLSmartString.Empty;

        /// <summary>Text colour per row, set by <see cref="SetCellForeColor"/>.</summary>
        private readonly Dictionary<int, Brush> _cellForeBrushes = new Dictionary<int, Brush>();

        #region IGCDataGridColumn Members

        public NLSmartString SmartHeaderText
        {
            get
            {
                return _headerText;
            }
            set
            {
                _headerText = value;
                // The grid paints the string HeaderText; the smart string is kept alongside it.
                base.HeaderText = _headerText.ToString();
            }
        }

        /// <summary>
        /// Row drawn with the selected-row colours.
        /// </summary>
        public int SelectedRow
        {
            get { return m_iSelectedRow; }
            set
            {
                // Repaints only on a change; -1 selects no row.
                if (m_iSelectedRow != value)
                {
                    m_iSelectedRow = value;
                    Invalidate();
                }
            }
        }

        public Brush SelectedForgroundBrush
        {
            get { return m_selectedForgroundBrush; }
            set { m_selectedForgroundBrush = value; }
        }

        public Brush SelectedBackGroundBrush
        {
            get { return m_selectedBackgroundBrush; }
            set { m_selectedBackgroundBrush = value; }
        }

        public override bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                if (_readOnly != value)
                {
                    _readOnly = value;
                    // Keeps the base column's flag in step with this one.
                    base.ReadOnly = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Draws the text of the given row in the given colour (the selected row keeps the selection colour).
        /// </summary>
        public void SetCellForeColor(int iRow, Color foreColor)
        {
            // Keyed by row index, so the colour stays with the index if rows are reordered or
            // removed. A later call for the same row replaces the brush.
            _cellForeBrushes[iRow] = new SolidBrush(foreColor);
            Invalidate();
        }

        #endregion

        /// <summary>
        /// Gets or sets the alignment of the text in the cells.
        /// </summary>
        public override HorizontalAlignment Alignment
        {
            get
            {
                switch (this.StringFormat.Alignment)
                {
                    case StringAlignment.Center:
                        return HorizontalAlignment.Center;

                    case StringAlignment.Far:
                        return HorizontalAlignment.Right;
                }
                // Near, or any unmapped alignment, reads as Left.
                return HorizontalAlignment.Left;
            }
            set
            {
                if (Alignment != value)
                {
                    // Left and any other value map to Near.
                    this.StringFormat.Alignment = value == HorizontalAlignment.Right ? StringAlignment.Far : value == HorizontalAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
                    this.Invalidate();
                }
            }
        }

        public StringFormat StringFormat
        {
            get
            {
                // Made on first use with Near (left) alignment.
                if (_format == null)
                {
                    _format = new StringFormat();
                    _format.Alignment = StringAlignment.Near;
                }
                return _format;
            }
        }

        public virtual object NullValue
        {
            get
            {
                return this.NullText;
            }
            set
            {
                // value must not be null; its ToString() is stored as NullText.
                this.NullText = value.ToString();
            }
        }

        /// <summary>
        /// Index of this column in the owner's table styles.
        /// </summary>
        public int ColumnOrdinal
        {
            get
            {
                // Searches all table styles until one contains this column. A found index is
                // cached and never refreshed; -1 is searched again on each read.
                if (_ordinal == -1 && _owner != null)
                {
                    foreach (DataGridTableStyle style in _owner.TableStyles)
                    {
                        _ordinal = style.GridColumnStyles.IndexOf(this);
                        if (_ordinal != -1) break;
                    }
                }
                return _ordinal;
            }
        }

        public SmartDataGrid Owner
        {
            get
            {
                if (_owner != null)
                {
                    return _owner;
                }
                throw new InvalidOperationException("Column not assigned to an owner");
            }
            set
            {
                // The owner can be set only once; a second assignment throws even with the same
                // grid.
                if (_owner != null)
                {
                    throw new InvalidOperationException("Column owner already assigned (cannot switch owners)");
                }
                _owner = value;
            }
        }

        /// <summary>
        /// The control that edits the current cell of an editable column, made on first use and bound to
        /// the column's data.
        /// </summary>
        public Control HostedControl
        {
            get
            {
                // Nothing is created before the owner is set; the getter then returns null.
                if (_hostedControl == null && _owner != null)
                {
                    _hostedControl = CreateHostedControl();
                    // Stays hidden until updateHostedControl places it over the current row.
                    _hostedControl.Visible = false;
                    _hostedControl.Name = HeaderText;
                    _hostedControl.Font = Owner.Font;

                    Owner.Controls.Add(_hostedControl);
                    // The base GetBoundPropertyName and CreateHostedControl throw, so a hosting
                    // column must override both. With OnValidation, the data source is written
                    // when the control validates, and a null value shows as NullValue.
                    if (GetBoundPropertyName().Length > 0)
                        _hostedControl.DataBindings.Add(GetBoundPropertyName(), Owner.DataSource, MappingName, true, DataSourceUpdateMode.OnValidation, this.NullValue);
                }
                return _hostedControl;
            }
        }

        protected virtual string GetBoundPropertyName()
        {
            throw new InvalidOperationException("Column must override Control name if not using TextBox for display");
        }

        /// <summary>
        /// View control created for hosting column contents.
        /// </summary>
        protected virtual Control CreateHostedControl()
        {
            throw new InvalidOperationException("Column must override if not using TextBox for display");
        }

        /// <summary>
        /// Places the hosted control over the cell of the current row of an editable column, and hides it
        /// when the current row is elsewhere. Read-only columns host nothing.
        /// </summary>
        protected virtual void updateHostedControl(int rowNum)
        {
            if (ReadOnly || _owner == null)
            {
                return;
            }

            // A call for a row that is not current leaves the control where it is, over the
            // current row's cell. It is hidden only when the grid has no current row.
            if (rowNum == Owner.CurrentRowIndex)
            {
                Rectangle cell = Owner.GetCellBounds(rowNum, ColumnOrdinal);
                HostedControl.Bounds = cell;
                HostedControl.Visible = true;
                HostedControl.BringToFront();
            }
            else if (_hostedControl != null && Owner.CurrentRowIndex < 0)
            {
                _hostedControl.Visible = false;
            }
        }

        #region Paint Related

        /// <summary>
        /// Picks the brushes of a row: the selection brushes on the selected row, otherwise the cell's own
        /// text colour (black by default) on white.
        /// </summary>
        protected void UpdatePaintColors(int rowNum, ref Brush foregroundBrush, ref Brush backgroundBrush)
        {
            if (rowNum == m_iSelectedRow)
            {
                foregroundBrush = m_selectedForgroundBrush;
                backgroundBrush = m_selectedBackgroundBrush;
            }
            else
            {
                Brush cellBrush;
                foregroundBrush = _cellForeBrushes.TryGetValue(rowNum, out cellBrush) ? cellBrush : BLACK_BRUSH;
                backgroundBrush = WHITE_BRUSH;
            }
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            // The grid's brushes are replaced entirely by the column's own colours.
            UpdatePaintColors(rowNum, ref foreBrush, ref backBrush);

            DrawBackground(g, bounds, rowNum, backBrush);
            // Leaves a 2-pixel margin. A 100x20 cell draws its text in a 96x16 box at (x+2, y+2).
            bounds.Inflate(-2, -2);

            object value = PropertyDescriptor.GetValue(source.List[rowNum]);
            RectangleF bnds = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
            g.DrawString(FormatText(value), Owner.Font, foreBrush, bnds, this.StringFormat);
        }

        /// <summary>
        /// Fills the cell with the background brush.
        /// </summary>
        protected virtual void DrawBackground(Graphics g, Rectangle bounds, int rowNum, Brush backBrush)
        {
            g.FillRectangle(backBrush, bounds);
        }

        /// <summary>
        /// Formats the cell data; null data shows the NullText.
        /// </summary>
        public virtual string FormatText(object cellData)
        {
            string result;
            // DBNull counts as null, so database nulls also show NullText.
            if (cellData == null || DBNull.Value == cellData)
            {
                result = NullText;
            }
            else if (cellData is IFormattable)
            {
                // Format and FormatInfo apply only to IFormattable values; IConvertible values use
                // FormatInfo alone.
                result = ((IFormattable)cellData).ToString(base.Format, base.FormatInfo);
            }
            else if (cellData is IConvertible)
            {
                result = ((IConvertible)cellData).ToString(base.FormatInfo);
            }
            else
            {
                result = cellData.ToString();
            }
            return result;
        }

        /// <summary>
        /// Repaints the whole owning grid, not just this column; before an owner is set it does
        /// nothing.
        /// </summary>
        protected new void Invalidate()
        {
            if (_owner != null)
            {
                _owner.Invalidate();
            }
        }

        #endregion
    }

    /// <summary>
    /// A text column; an editable one is edited by the grid's own TextBox (DataGridTextBoxColumn).
    /// </summary>
    public class DataGridCustomTextBoxColumn : DataGridCustomColumnBase
    {
        /// <summary>
        /// Never calls HostedControl, so no control is created and the throwing base members are
        /// not reached.
        /// </summary>
        protected override void updateHostedControl(int rowNum)
        {
            // the grid's own TextBox edits the cell: nothing to host
        }
    }

    /// <summary>
    /// A column whose cells are chosen or typed in a combo box when the column is editable.
    /// </summary>
    public class DataGridCustomComboBoxColumn : DataGridCustomColumnBase
    {
        public virtual ComboBox ComboBox
        {
            get
            {
                // Null until the owner is assigned.
                return base.HostedControl as ComboBox;
            }
        }

        protected override string GetBoundPropertyName()
        {
            return "Text";
        }

        protected override Control CreateHostedControl()
        {
            ComboBox cb = new ComboBox();
            // DropDown lets the user type a value as well as pick one.
            cb.DropDownStyle = ComboBoxStyle.DropDown;
            return cb;
        }

        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string displayText, bool cellIsVisible)
        {
            // The combo box placed by updateHostedControl edits the cell, not the grid's TextBox.
            if (ReadOnly)
                return;
            updateHostedControl(rowNum);
        }
    }

    /// <summary>
    /// A column that draws a bitmap at the left of each cell (set per row by <see cref="SetCellBitmap"/>)
    /// followed by the cell's text.
    /// </summary>
    public class DataGridCustomBitmapControlBoxColumn : DataGridCustomColumnBase
    {
        private readonly Dictionary<int, NLSmartBitmap> _cellBitmaps = new Dictionary<int, NLSmartBitmap>();

        /// <summary>
        /// Sets the bitmap of a row's cell (null removes it).
        /// </summary>
        public void SetCellBitmap(int iRow, NLSmartBitmap bitmap)
        {
            // A null bitmap removes the row's entry.
            if (bitmap == null)
                _cellBitmaps.Remove(iRow);
            else
                _cellBitmaps[iRow] = bitmap;
            Invalidate();
        }

        /// <summary>
        /// The bitmap of a row's cell, or null.
        /// </summary>
        public NLSmartBitmap GetCellBitmap(int iRow)
        {
            NLSmartBitmap bitmap;
            return _cellBitmaps.TryGetValue(iRow, out bitmap) ? bitmap : null;
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            UpdatePaintColors(rowNum, ref foreBrush, ref backBrush);

            DrawBackground(g, bounds, rowNum, backBrush);
            bounds.Inflate(-2, -2);

            NLSmartBitmap bitmap = GetCellBitmap(rowNum);
            if (bitmap != null)
            {
                // Centres the bitmap vertically; Math.Max keeps a bitmap taller than the cell at
                // the top. A 16-high cell and a 12-high bitmap give an offset of 2.
                NLGraphics.DrawImage(g, bitmap, bounds.X, bounds.Y + Math.Max(0, (bounds.Height - bitmap.Height) / 2));
                // Text starts 2 pixels after the bitmap.
                bounds.X += bitmap.Width + 2;
                bounds.Width -= bitmap.Width + 2;
            }

            object value = PropertyDescriptor.GetValue(source.List[rowNum]);
            // A bitmap wider than the cell would make the width negative; it is held at 0.
            RectangleF bnds = new RectangleF(bounds.X, bounds.Y, Math.Max(0, bounds.Width), bounds.Height);
            g.DrawString(FormatText(value), Owner.Font, foreBrush, bnds, this.StringFormat);
        }
    }
}
