/*
 * Draws a cut or fill reading as text on a bitmap-backed control and, for marked-off stakes, a
 * second value lower down. UpdateStakeMarking stores both values and the marking type, sets where
 * each text goes as divisors of the client size, and creates the bitmap on its first call. OnPaint
 * reads those fields to measure, place and draw the text, then reports how the text fits.
 * UpdateStakeMarking has to run before the first paint, since OnPaint divides by the locations it
 * sets and uses the bitmap it creates.
 */
using System.Drawing;
using System.Windows.Forms;

using Brimeto.SCS900.UI.VGA;
using Brimeto.SCS900.Resources;

using Brimeto.SCS900.UI;

using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Converter;
using Brimeto.SCS900.Framework.WorkflowArgs;

namespace Brimeto.SCS900.UI.VGA
{
class StakeMarkingLabel : VGABitmapControl, IGCUIControl, IGCBitmapControl
{
    /// <summary>
    /// Both values start far below zero until UpdateStakeMarking runs, and OnPaint picks the cut
    /// label whenever the offset is negative.
    /// </summary>
    private double m_LastOffset = -9.99e+27;
    private double m_LastCutFillValue = -9.99e+27;
    StakeoutSettingArgs.StakeMarkingTypes m_StakeMarkingType;
    NLLocation m_centerPointText;
    NLLocation m_centerPointOffset;
    IDoubleFormatter formatter = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.eDefault);

    public StakeMarkingLabel() : base()
    {
    }

    public void UpdateStakeMarking(double offset, StakeoutSettingArgs.StakeMarkingTypes markingType, double cutFill)
    {
        // (the first commit has this body empty) keep the values the paint draws: the first under the
        // cut/fill label, the second at the offset point when the stake is marked off too
        m_LastOffset = offset;
        m_StakeMarkingType = markingType;
        m_LastCutFillValue = cutFill;
        // Any marking type other than CutFill counts as marked off and gets the second value
        // drawn.
        bool markedOff = markingType != StakeoutSettingArgs.StakeMarkingTypes.CutFill;
        // The location holds divisors, not pixels: (2, 3) puts the text centre at half the width
        // and a third of the height, and (2, 2) puts it at the exact centre. With a 120 by 90
        // client area, a marked-off stake centres at (60, 30).
        m_centerPointText = new NLLocation(2, markedOff ? 3 : 2);
        // A null offset location tells OnPaint to skip the second text; (2, 1.5) centres it at two
        // thirds of the height, 60 for a 90-pixel client area.
        m_centerPointOffset = markedOff ? new NLLocation(2, 1.5) : null;
        // The bitmap is made once, sized to the control at the first call; later calls keep it
        // even if the control has since been resized.
        if (SmartBitmap == null)
            SetBitmap(new NLSmartBitmap(Width, Height, "StakeMarking"), true, "StakeMarking");
    }

    protected override void OnPaint(PaintEventArgs pe)
    {
        base.OnPaint(pe);

        Brush brushText = new SolidBrush(Color.Black);

        string s;
        // Zero and positive offsets read as fill, negative as cut; the same offset value is then
        // printed after the label.
        if (m_LastOffset < 0)
            s = SCS900Strings.Lbl_Cut.ToString();
        else
            s = SCS900Strings.Lbl_Fill.ToString();

        s = s + ": " + formatter.ToString(m_LastOffset);

        System.Drawing.Font font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.OfflineModetitleFont);
        SizeF textSize = pe.Graphics.MeasureString(s, font);

        Rectangle textRectangle;
        Size ctrlSize;

        ctrlSize = this.ClientSize;
        // Subtracting half the measured text size centres the string on the chosen point. With
        // client 120 by 90, location (2, 3) and text 40 by 12, x = 60 - 20 = 40 and y = 30 - 6 =
        // 24.
        int x = (int)((ctrlSize.Width / this.m_centerPointText.x) - (textSize.Width/2));
        int y = (int)((ctrlSize.Height / this.m_centerPointText.y) - (textSize.Height/2));

        // The rectangle is five pixels wider than the measured text, giving the drawn string some
        // slack beyond its measured width.
        textRectangle = new Rectangle(x, y, (int)textSize.Width + 5, (int)textSize.Height);

        pe.Graphics.DrawString(s, font, brushText, textRectangle);

        if (this.m_centerPointOffset != null)
        {
            s = formatter.ToString(m_LastCutFillValue).ToString();
            textSize = pe.Graphics.MeasureString(s, font);

            ctrlSize = this.ClientSize;
            x = (int)((ctrlSize.Width / this.m_centerPointOffset.x) - (textSize.Width/2));
            y = (int)((ctrlSize.Height / this.m_centerPointOffset.y) - (textSize.Height/2));

            textRectangle = new Rectangle(x, y, (int)textSize.Width + 5, (int)textSize.Height);

            pe.Graphics.DrawString(s, font, brushText, textRectangle);
        }

        brushText.Dispose();
        

        // Earlier fit reports are removed before the new one is made. At this point textRectangle
        // is the last one drawn: the offset text's when it was drawn, otherwise the label's.
        RemoveTextFitReports();

        ReportTextFitAgainstSize(this.Text, textRectangle, this.SmartBitmap.Size);
    }

    #region IGCUIControl Members

    /// <summary>
    /// Each explicit IGCUIControl member below forwards to the inherited member of the same name,
    /// so code holding the interface sees the base control's state and events.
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

    #endregion
}
}
