/*
 * A dialog form that covers the full VGA screen and paints a waiting screen. At load it forces its
 * bounds to the factory's screen size before the base load runs, and then calls
 * EnsureVGAResolution. Its background paint fills the client area with the workflow colour, tiles
 * the workflow background image over it, and draws the loading message.
 */
using System;
using System.Windows.Forms;
using Brimeto.SCS900.UI.VGA;
using System.Drawing;
using Brimeto.Notelib;

class FullScreenForm : VGABaseForm
{
    public FullScreenForm()
    {
        TurnOnCompositeDrawingForTopLevelForm();
        
        FormBorderStyle = FormBorderStyle.FixedDialog;
    }

    protected override void OnLoad(EventArgs e)
    {
        // Explicitly specify the bounds to ensure we are using the VGA window dimensions.
        this.Bounds = new Rectangle(0, 0, BaseUIControlFactory.ScreenWidth, BaseUIControlFactory.ScreenHeight);
        base.OnLoad(e);
        EnsureVGAResolution();

    }

    /// <summary>
    /// Draw a blank background with the waiting messages
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
        // Draw a blank background
        e.Graphics.FillRectangle(BaseUIControlFactory.Instance.UISettings.WorkflowBackgroundColor, base.ClientRectangle);

        BaseUIControlFactory.Instance.UISettings.RenderBitmapTiles(e.Graphics, BaseUIControlFactory.Instance.UISettings.GetWorkflowBackgroundImage());

        Font messageFont = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.GeneralMediumBoldStdColor);
        Brush brush = BaseUIControlFactory.Instance.UISettings.BlackBrush;
        // The text is drawn last, so it sits on top of the fill and the tiles, 10 pixels right of
        // and 20 pixels below the client origin.
        e.Graphics.DrawString(Brimeto.SCS900.Resources.SCS900Strings.Wait_Loading.ToString(), messageFont, brush, base.ClientRectangle.Left + 10, base.ClientRectangle.Top + 20);
    }

    protected override Brimeto.Notelib.NLSmartString GetDialogName()
    {
        return null;
    }
}
