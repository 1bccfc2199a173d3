/*
 * Draws each grid cell as a checkbox image followed by text taken from another property of the
 * same row object. Paint fills the background, reads the column's bound value and draws the image
 * only when that value is a CheckBoxState other than CheckBoxHide. The label is read from the
 * property named by ValueMappingName, and the hosted control is then updated for the row.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Brimeto.Notelib;
using System.ComponentModel;

namespace Brimeto.SCS900.UI.VGA
{
public class DataGridCustomCheckBoxColumn : DataGridCustomColumnBase
{
    private object nullValue = DBNull.Value;

    public string ValueMappingName { get; set; }

    public override object NullValue
    {
        get { return nullValue; }
        set
        {
            // The comparison is by reference, and only a different object triggers a repaint.
            if (value != nullValue)
            {
                nullValue = value;
                Invalidate();
            }
        }
    }

    public virtual CheckBox CheckBox
    {
        get { return HostedControl as CheckBox; }
    }

    protected override string GetBoundPropertyName()
    {
        return "";
    }

    protected override Control CreateHostedControl()
    {
        CheckBox c = new CheckBox();
        c.ThreeState = false;
        return c;
    }

    protected override void Paint(Graphics g, Rectangle bounds,
                                  CurrencyManager source,
                                  int rowNum, Brush backBrush, Brush foreBrush,
                                  bool alignToRight)
    {
        foreBrush = BLACK_BRUSH;

        if (rowNum == m_iSelectedRow)
        {
            foreBrush = m_selectedForgroundBrush;
            backBrush = m_selectedBackgroundBrush;
        }
        else
        {
            Brush background = WHITE_BRUSH;
            backBrush = background;
        }

        DrawBackground(g, bounds, rowNum, backBrush);
        // A null, DBNull or non-CheckBoxState value leaves just the background, with no label and
        // no hosted control update.
        object value1 = PropertyDescriptor.GetValue(source.List[rowNum]);

        if (value1 == null || value1 == DBNull.Value)
        {
            return;
        }

        if (value1.GetType() != typeof(CheckBoxState))
        {
            return;
        }

        // Just do not draw if CheckBoxHide.
        if ((CheckBoxState)value1 != CheckBoxState.CheckBoxHide)
        {
            DrawCheckBox(g, bounds, 
                   ((CheckBoxState)value1) == CheckBoxState.CheckBoxChecked ? CheckState.Checked 
                      : CheckState.Unchecked);
        }
        // The rectangle shrinks by 2 on each side and then skips the image, so a cell at X=0 with
        // Width=100 becomes X=2, Width=96, then X=30, Width=68.
        bounds.Inflate(-2, -2);

        // Still need a small offset to align with HostControl.
        bounds.X += 28;
        bounds.Width -= 28;

        RectangleF rec = new RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height);

        // ValueMappingName must name a property of the row object.
        PropertyDescriptor props =
            TypeDescriptor.GetProperties(source.List[rowNum])[ValueMappingName];


        object value = props.GetValue(source.List[rowNum]);
        g.DrawString(FormatText(value), Owner.Font, foreBrush, rec, StringFormat);

        updateHostedControl(rowNum);
    }

    private void DrawCheckBox(Graphics graphics, Rectangle bounds, CheckState checkState)
    {
        int x = bounds.X;
        int y = bounds.Y;

        // Paint passes only Checked or Unchecked here.
        if (checkState != CheckState.Unchecked)
        {
            NLGraphics.DrawImage(graphics, BaseUIControlFactory.Instance.UISettings.CheckBoxCheckImage, x, y);
        }
        else
        {
            NLGraphics.DrawImage(graphics, BaseUIControlFactory.Instance.UISettings.CheckBoxUncheckImage, x, y);
        }
    }
}
}
