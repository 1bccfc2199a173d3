/*
 * Renders a grid column in which each cell shows a check box image and a text value. Paint reads a
 * CheckBoxState from the column's bound property. It draws the checked or unchecked bitmap, then
 * draws the text of a second row property, named by ValueMappingName, to the right of the image.
 * Cells whose state is null, DBNull, another type or CheckBoxHide show only their background. The
 * hosted control is a two-state CheckBox, and changing NullValue repaints the column.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	///	 Summary
	///	     Display CheckBox in SortableDataGrid.
	///	 How to use custom column in your SortableDataGrid
	///	     1. new SortableDataGridCustomCheckBoxColumn.
	///	     2. Set custom settings.
	///	     3. SortableDataGrid.TableStyle.GridColumnStyles.add
	///	 Example
	///	   SortableDataGrid _mygrid;
	///	   SortableDataGridCustomCheckBoxColumn c = new SortableDataGridCustomCheckBoxColumn();
	///	   c.HeaderText = "Checked";
	///	   c.MappingName = "Checked";
	///	   c.Width = 40;
	///	   c.ValueMappingName = "CheckedValue"; e.g. DataColumn("CheckBox", typeof(CheckBoxState), "");
	///	   _mygrid.TableStyles[0].GridColumnStyles.Add(c);
	/// </summary>
	public class SortableDataGridCustomCheckBoxColumn : SortableDataGridCustomColumnBase
	{
        /// <summary>
        /// Name of the row property whose value Paint draws as text beside the image; it is looked
        /// up by name on each painted row.
        /// </summary>
        public string ValueMappingName { get; set; }

		public override object NullValue 
		{ 
			get { return nullval; }
			// Repaints only on change, but object != compares references, so a new boxed copy of
			// an equal value still triggers Invalidate.
			set { if (nullval!=value) { nullval=value; Invalidate(); } }
		}

		/// <summary>
		/// Yields null when the hosted control is not a CheckBox.
		/// </summary>
		public virtual CheckBox CheckBox { get { return HostedControl as CheckBox; } }
		
		private object nullval = DBNull.Value;

		public SortableDataGridCustomCheckBoxColumn() 
		{
		}

		protected override string GetBoundPropertyName()
		{
			return "";
		}

		protected override Control CreateHostedControl()
		{
			// With ThreeState off, the hosted box has only checked and unchecked states, matching
			// the two images Paint can draw.
			return new CheckBox() { ThreeState = false };
		}
	
		// Draw the check box image followed by the checked value text.
		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, 
			Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			UpdatePaintColors(rowNum, ref foreBrush, ref backBrush);
			RectangleF textbounds;
			PropertyDescriptor pdCheckedValue;
			object checkedvalue;

			DrawBackground(g, bounds, rowNum, backBrush);

			object val = PropertyDescriptor.GetValue(source.List[rowNum]);
			if (val == null || val == DBNull.Value)
				return;
			if (val.GetType() != typeof(CheckBoxState))
				return;
			if ((CheckBoxState) val == CheckBoxState.CheckBoxHide)
				return;

			// Every state other than CheckBoxChecked is drawn with the unchecked image.
			DrawCheckBoxUI(g, bounds, ((CheckBoxState)val) == CheckBoxState.CheckBoxChecked ? CheckState.Checked : CheckState.Unchecked);

			// For a cell at X=10 with width 100, Inflate gives X=12 and width 96, and the shift
			// gives X=40 and width 68, leaving room for the image.
			bounds.Inflate(-2, -2);
			bounds.X += 28;
			bounds.Width -= 28;

			textbounds = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
			// ValueMappingName must name a property on every row item, or GetValue is called on a
			// null descriptor.
			pdCheckedValue = TypeDescriptor.GetProperties(source.List[rowNum])[ValueMappingName];
			checkedvalue = pdCheckedValue.GetValue(source.List[rowNum]);
			g.DrawString(FormatText(checkedvalue), Owner.Font, foreBrush, textbounds, this.StringFormat);
			this.Owner.GetCellBounds(this.Owner.CurrentCell.RowNumber, this.Owner.CurrentCell.ColumnNumber);
		}

		private void DrawCheckBoxUI(Graphics g, Rectangle bounds, CheckState checkState)
		{
			// The image is drawn at the cell's top-left corner without scaling.
			int top = bounds.Y;
			if (checkState == CheckState.Checked)
			{
				VGASortableDataGrid.CheckedBitmapImage.Draw(g, bounds.X, top);
			}
			else
			{
				VGASortableDataGrid.UncheckedBitmapImage.Draw(g, bounds.X, top);
			}
		}
	}
}
