using System;
using System.Data;
using System.Drawing;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// A <see cref="VGADataGrid"/> whose rows change while it is shown: rows are added and removed through
    /// the control, which then lays itself out again (column widths follow the new values), and the
    /// column widths take the bitmaps of bitmap columns into account.
    /// </summary>
    public class VGADynamicDataGrid : VGADataGrid, IGCDynamicDataGrid
    {
        public VGADynamicDataGrid()
            : base()
        {
        }

        /// <summary>
        /// Adds a row with the given column values to the data source and shows it.
        /// </summary>
        /// <returns>the index of the new row</returns>
        public int AddRow(params object[] values)
        {
            DataTable table = this.DataSource;
            if (table == null)
            {
                throw new InvalidOperationException("The grid has no data source");
            }
            // The new row is appended last, so its index is Count - 1; with 3 rows beforehand this
            // returns 3. More values than columns make Rows.Add throw.
            table.Rows.Add(values);
            this.RefreshDisplay();
            return table.Rows.Count - 1;
        }

        /// <summary>
        /// Removes the row at the given index.
        /// </summary>
        public void RemoveRow(int iRow)
        {
            DataTable table = this.DataSource;
            // With no data source or an out-of-range index nothing happens and the display is not
            // refreshed.
            if (table == null || iRow < 0 || iRow >= table.Rows.Count)
            {
                return;
            }
            table.Rows.RemoveAt(iRow);
            this.RefreshDisplay();
        }

        /// <summary>
        /// Removes all rows.
        /// </summary>
        public void RemoveAllRows()
        {
            DataTable table = this.DataSource;
            if (table == null)
            {
                return;
            }
            table.Rows.Clear();
            this.RefreshDisplay();
        }

        /// <summary>
        /// The bitmap drawn in a cell of a bitmap column, so that the column is wide enough for it.
        /// </summary>
        protected override NLSmartBitmap GetCellBitmap(int rowNum, int colNum)
        {
            // Out-of-range and non-bitmap columns yield null, so they contribute no bitmap width.
            if (colNum < 0 || colNum >= this.m_dataGridTableStyle.GridColumnStyles.Count)
            {
                return null;
            }
            DataGridCustomBitmapControlBoxColumn column = this.m_dataGridTableStyle.GridColumnStyles[colNum] as DataGridCustomBitmapControlBoxColumn;
            return column != null ? column.GetCellBitmap(rowNum) : null;
        }
    }
}
