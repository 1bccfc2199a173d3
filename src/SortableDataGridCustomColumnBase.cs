using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Data;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Extension to support the VGA specific controls.
    /// </summary>
    public class SortableDataGridCustomColumnBase : DataGridTextBoxColumn, IGCSortableDataGridColumn
    {
        private StringFormat _format;

        private SmartDataGrid _owner;
        private int _ordinal = (-1);

        private Control _hostedControl;

        private Rectangle _invalidateBoundsCache = new Rectangle(-10000, -10000, 0, 0);
        private bool _readOnly = false;

        // headertext
        private NLSmartString _headerText;


        private System.Windows.Forms.TextBox HostedGridColumnEditingControl
        {
            get
            {
                // Gets the TextBox that the user is editing if any.
                // It reads the TextBox property of the base type by reflection.
                PropertyInfo p = this.GetType().BaseType.GetProperty("TextBox");
                return (TextBox)p.GetValue(this, null);
            }
        }

        #region IGCSortableDataGridColumn Members

        public new string MappingName
        {
            get
            {
                return base.MappingName;
            }
            set
            {
                base.MappingName = value;
            }
        }

        public NLSmartString SmartHeaderText
        {
            get
            {
                return _headerText;
            }
            set
            {
                _headerText = value;
                HeaderText = _headerText.ToString();
            }
        }

        public new string HeaderText
        {
            get
            {
                return _headerText.ToString();
            }
            private set
            {
                base.HeaderText = value;
            }
        }

        private bool _sorted = false;

        public bool Sorted
        {
            get
            {
                return _sorted;
            }
            internal set
            {
                _sorted = value;
            }
        }


        private bool _sortable = false;

        public bool Sortable
        {
            get
            {
                return _sortable;
            }
            set
            {
                _sortable = value;
            }
        }


        private GCSortOrders _sortOrder;

        public GCSortOrders SortOrder
        {
            get
            {
                return _sortOrder;
            }
            set
            {
                _sortOrder = value;
            }
        }


        private string _sortMappingName;

        public string SortMappingName
        {
            get
            {
                return _sortMappingName;
            }
            set
            {
                _sortMappingName = value;
            }
        }


        #endregion

        // For now we delegate the SelectionColors to the Datagrid
        public Color SelectedForegroundColor
        {
            get
            {
                return Owner.SelectionForeColor; 
            }
        }

        public Color SelectedBackgroundColor
        {
            get
            {
                return Owner.SelectionBackColor;
            }
        }


        #region Public APIs

        /// <summary>
        /// Gets or sets the alignment of the text in host cell.
        /// </summary>
        /// <value>
        /// One of the HorizontalAlignment values. The default is Left.
        /// </value>
        public virtual HorizontalAlignment Alignment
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
                return HorizontalAlignment.Left;
            }
            set
            {
                if (Alignment != value)
                {
                    this.StringFormat.Alignment = value == HorizontalAlignment.Right ? StringAlignment.Far : value == HorizontalAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
                    this.Invalidate();
                }
            }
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
                    Invalidate();
                }
            }
        }


        public StringFormat StringFormat
        {
            get
            {
                if (_format == null)
                {
                    _format = new StringFormat();
                    Alignment = HorizontalAlignment.Left;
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
                if (_owner != null)
                {
                    throw new InvalidOperationException("Column owner already assigned (cannot switch owners)");
                }
                _owner = value;
            }
        }

        public Control HostedControl
        {
            get
            {
                if (_hostedControl == null && Owner != null)
                {
                    _hostedControl = CreateHostedControl();
                    _hostedControl.Visible = false;
                    _hostedControl.Name = HeaderText;

                    // Set the font to the owner font from the start
                    // This is required as the hosted control may be displayed before any paint operation
                    _hostedControl.Font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(Owner.Preset);

                    Owner.Controls.Add(_hostedControl);                    
                    _hostedControl.DataBindings.Add(GetBoundPropertyName(), Owner.DataSource, MappingName, true, DataSourceUpdateMode.OnValidation, this.NullValue);

                    foreach (Control c in Owner.Controls)
                    {
                        HScrollBar _scrollbar = c as HScrollBar;
                        if (_scrollbar != null)
                        {
                            _scrollbar.ValueChanged += new EventHandler(HScrollBar_ValueChanged);
                            break;
                        }
                    }

                }
                return _hostedControl;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 -= new LanguageChangedHandler(OnLanguageChangePass1);
                BaseUIControlFactory.Instance.UISettings.FontsChanging -= new LanguageChangedHandler(OnFontsChanging);
                BaseUIControlFactory.Instance.UISettings.FontsChanged -= new LanguageChangedHandler(OnFontsChanged);
            }
            base.Dispose(disposing);
        }

        private void OnFontsChanging(object sender, ILanguageChangedArgs e)
        {
            if (_hostedControl != null)
            {
                this.HostedControl.Font = new Font("Arial", 9f);
            }
        }

        private void OnFontsChanged(object sender, ILanguageChangedArgs e)
        {
            if (_hostedControl != null)
            {
                this.HostedControl.Font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(Owner.Preset);
            }
        }

        private void OnLanguageChangePass1(object sender, ILanguageChangedArgs e)
        {
            if (NLSmartString.IsNullOrEmpty(this.SmartHeaderText) == false)
            {
                HeaderText = this.SmartHeaderText.ToString();
            }
        }


        private void OnTextBox_Leave(object sender, EventArgs e)
        {
            Owner.Focus();
            HostedGridColumnEditingControl.Hide();
        }


        protected virtual string GetBoundPropertyName()
        {
            throw new InvalidOperationException("Column must override Control name if not using TextBox for display");
        }


        /// <summary>
        /// View control created for hosting column contents.
        /// </summary>
        /// <returns></returns>
        protected virtual Control CreateHostedControl()
        {
            throw new InvalidOperationException("Column must override if not using TextBox for display");
        }

        #endregion

        #region Paint Related

        /// <summary>
        /// Picks the paint colors based on the grid state.
        /// </summary>
        /// <param name="rowNum"></param>
        /// <param name="foregroundBrush"></param>
        /// <param name="backgroundBrush"></param>
        protected void UpdatePaintColors(int rowNum, ref Brush foregroundBrush, ref Brush backgroundBrush)
        {
            foregroundBrush = BaseUIControlFactory.Instance.UISettings.BlackBrush;
            if (Owner.CurrentRowIndex == rowNum)
            {
                backgroundBrush = BaseUIControlFactory.Instance.UISettings.YellowBrush;
            }
            else
            {
                backgroundBrush = BaseUIControlFactory.Instance.UISettings.WhiteBrush;
            }
        }

        /// <summary>
        /// Mirrors the position and bounds of the view element in the grid.
        /// This method should get overridden if Paint is overridden and not
        /// invoked for some row.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="bounds"></param>
        /// <param name="source"></param>
        /// <param name="rowNum"></param>
        /// <param name="backBrush"></param>
        /// <param name="foreBrush"></param>
        /// <param name="alignToRight"></param>
        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            UpdatePaintColors(rowNum, ref foreBrush, ref backBrush);

            DrawBackground(g, bounds, rowNum, backBrush);
            bounds.Inflate(-2, -2);

            object value = PropertyDescriptor.GetValue(source.List[rowNum]);
            RectangleF bnds = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);
            g.DrawString(FormatText(value), Owner.Font, foreBrush, bnds, this.StringFormat);
        }

        /// <summary>
        /// Code to draw the backdround of the grid cell. By default, it just fills the bounds with 
        /// the background brush.
        /// </summary>
        /// <param name="g">Graphics object that will do the drawing</param>
        /// <param name="bounds">Rectangle that represents the grid cell to be filled</param>
        /// <param name="rowNum">Row the cell belongs with. Primarily for checking if 
        /// </param>
        /// <param name="backBrush">Background brush to use</param>
        protected virtual void DrawBackground(Graphics g, Rectangle bounds, int rowNum, Brush backBrush)
        {
            g.FillRectangle(backBrush, bounds);
        }

        /// <summary>
        /// Base method to format text. Override to handle the types of your cellData
        /// </summary>
        /// <param name="cellData">The type depends on the underlying type the column is hosting.
        /// Column implementations should type cast to their appropriate type first. Null data
        /// is handled in the base class to show the NullText property.
        /// </param>
        /// <returns></returns>
        public virtual string FormatText(object cellData)
        {
            string result;
            if (cellData == null)
            {
                result = NullText;
            }
            else if (DBNull.Value == cellData)
            {
                // Display the null value.
                result = NullText;
            }
            else if (cellData is IFormattable)
            {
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

        protected void Invalidate()
        {
            if (_owner != null)
            {
                _owner.Invalidate();
            }
        }

        #endregion


        private void HScrollBar_ValueChanged(object sender, EventArgs e)
        {

        }
    }

    /// <summary>
    /// An extension of SortableDataGridCustomColumnBase that hosts a TextBox in which to edit
    /// its values.
    /// </summary>
    public class SortableDataGridCustomTextBoxColumn : SortableDataGridCustomColumnBase
    {
        /// <summary>
        /// The TextBox used by the column.
        /// </summary>
        /// <value></value>
        public virtual TextBox TextBox
        {
            get
            {
                return base.HostedControl as TextBox;
            }
        }

        protected override string GetBoundPropertyName()
        {
            return "Text";
        }

        /// <summary>
        /// Creates the TextBox which will eventually be hosted in an embedded control in the grid.
        /// </summary>
        /// <returns></returns>
        protected override Control CreateHostedControl()
        {
            TextBox tb = new TextBox();
            tb.Multiline = true;
            tb.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tb.TextAlign = Alignment;
            return tb;
        }

    }

    /// <summary>
    /// An extension of SortableDataGridCustomColumnBase that returns back the distance 
    /// </summary>
    public class SortableDataGridCustomDistanceColumn : SortableDataGridCustomColumnBase
    {
        private Brimeto.SCS900.Framework.Converter.IDoubleFormatter _distanceFormatter;

        public SortableDataGridCustomDistanceColumn()
            : base()
        {
            // Get the formatter
            _distanceFormatter = Framework.Converter.Formatters.Instance.GetDoubleFormatter(Framework.Converter.DoubleFormatTypes.DistanceWithDecimals);
        }


        public override string FormatText(object cellData)
        {
            double value = (Double)cellData;

            // Hide if the value is unknown (null elevation)
            if (Math.Abs(value) == Math.Abs(-9.99e+27))
                return string.Empty;

            return _distanceFormatter.ToString(value,true,false);
        }

    }

    /// <summary>
    /// An extension of SortableDataGridCustomColumnBase that returns back the formatted elevation 
    /// value, based on the user display settings. This column should be used if the data
    /// being shown can be generated by conventional entry (where the user will not be confused by
    /// the lack of a unit)
    /// </summary>
    public class SortableDataGridCustomElevationColumn : SortableDataGridCustomColumnBase
    {
        private Brimeto.SCS900.Framework.Converter.IDoubleFormatter _elevationFormatter;

        public SortableDataGridCustomElevationColumn()
            : base()
        {
            // Get the formatter. Must show units because the user can specify a
            // Conventional CoordSystem which means horizontal is meters and vertical
            // is feet. Which one is which would be confusing unless we labelled
            // it.
            _elevationFormatter = Framework.Converter.Formatters.Instance.GetDoubleFormatter(Framework.Converter.DoubleFormatTypes.ElevationWithDecimalsAndUnits);
        }


        public override string FormatText(object cellData)
        {
            double value = (Double)cellData;

            // Hide if the value is unknown (null elevation)
            if (Math.Abs(value) == Math.Abs(-9.99e+27))
                return string.Empty;

            return _elevationFormatter.ToString(value, true, false);
        }

    }



    /// <summary>
    /// An extension of SortableDataGridCustomColumnBase that can host a class implementing
    /// IGCDataGridColumnDrawer, which handles reading and drawing the column contents, as well as
    /// suggesting minimum size for the column.
    /// </summary>
    public class SortableDataGridCustomDrawnColumn : SortableDataGridCustomColumnBase
    {
        private IGCDataGridColumnDrawer _drawer;

        internal IGCDataGridColumnDrawer ColumnDrawer
        {
            get
            {
                return _drawer;
            }
            set
            {
                _drawer = value;
            }
        }

        /// <summary>
        /// This is the delegated job to the drawer.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="bounds"></param>
        /// <param name="source"></param>
        /// <param name="rowNum"></param>
        /// <param name="backBrush"></param>
        /// <param name="foreBrush"></param>
        /// <param name="alignToRight"></param>
        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            UpdatePaintColors(rowNum, ref foreBrush, ref backBrush);

            DrawBackground(g, bounds, rowNum, backBrush);

            object value = PropertyDescriptor.GetValue(source.List[rowNum]);
            ColumnDrawer.PaintCell(g, bounds, value, rowNum, backBrush, foreBrush, alignToRight);
        }

        public int MinimumColumnWidth
        {
            get
            {
                return ColumnDrawer.MinimumColumnWidth;
            }
        }
    }
}
