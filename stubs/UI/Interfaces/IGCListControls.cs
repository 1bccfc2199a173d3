// Stand-ins for the host's list, grid and choice controls contracts (Brimeto.SCS900.UI, outside this repository).
// Plain contracts: each carries the members the library implements explicitly or calls through it.
using System.Drawing;

namespace Brimeto.SCS900.UI
{
    /// <summary>A combo box.</summary>
    public interface IGCComboBoxControl : IGCUIControl
    {
        bool AutoPopupInTask { get; set; }
    }

    /// <summary>A drop-down menu.</summary>
    public interface IGCDropDownMenuControl : IGCComboBoxControl
    {
    }

    /// <summary>A combo box of drives.</summary>
    public interface IGCDriveComboBoxControl : IGCUIControl
    {
    }

    /// <summary>A list view.</summary>
    public interface IGCListViewControl : IGCUIControl
    {
    }

    /// <summary>A list box.</summary>
    public interface IGCListBoxControl : IGCUIControl
    {
    }

    /// <summary>A group of radio buttons.</summary>
    public interface IGCRadioButtonGroupControl : IGCUIControl
    {
    }

    /// <summary>A group of check boxes.</summary>
    public interface IGCCheckBoxGroupControl : IGCUIControl
    {
    }

    /// <summary>A report control.</summary>
    public interface IGCReportControl : IGCUIControl
    {
    }

    /// <summary>A data grid.</summary>
    public interface IGCDataGrid : IGCUIControl
    {
    }

    /// <summary>A data grid that sorts by column.</summary>
    public interface IGCSortableDataGrid : IGCUIControl
    {
    }

    /// <summary>A data grid whose rows change while shown.</summary>
    public interface IGCDynamicDataGrid : IGCUIControl
    {
    }

    /// <summary>A column of a data grid.</summary>
    public interface IGCDataGridColumn
    {
    }

    /// <summary>A column of a sortable data grid.</summary>
    public interface IGCSortableDataGridColumn
    {
    }

    /// <summary>Draws the cells of a custom-drawn column.</summary>
    public interface IGCDataGridColumnDrawer
    {
        int MinimumColumnWidth { get; }
        void PaintCell(Graphics g, Rectangle bounds, object value, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight);
    }

    /// <summary>Edits an FXL code list.</summary>
    public interface IGCFxlCodeListEditControl : IGCUIControl
    {
    }

    /// <summary>Edits the FXL favourites.</summary>
    public interface IGCFxlFavoriteEditControl : IGCUIControl
    {
    }
}
