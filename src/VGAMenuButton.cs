/*
 * Draws a menu button as a picture box: a shared background picked by pressed and focus state,
 * then the item's own bitmap drawn transparently, then the item's first caption string in that
 * string's rectangle, font and alignment. The three backgrounds are static, scaled once for the
 * type and released together by DestroyStatics, so painting any button after that call would use
 * disposed bitmaps. Pressing the mouse shows the pressed look for 200 ms and then repaints
 * normally, so the feedback comes on press, not release.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Brimeto.Notelib;
using Rectangle=System.Drawing.Rectangle;

namespace Brimeto.SCS900.UI.VGA
{
  public class VGAMenuButton : SmartPictureBox
  {
    /// <summary>
    /// True only during the 200 ms window inside OnMouseDown; it selects the pressed background and
    /// white caption text.
    /// </summary>
    protected bool m_pushed;
    private NLSmartBitmap m_item;
    private static NLSmartBitmap s_background;
    private static NLSmartBitmap s_backgroundPressed;
    private static NLSmartBitmap s_backgroundSelected;
    private Rectangle m_textBounds;
    private string m_id;
    private int m_imageWidth;
    private int m_imageHeight;

    public string ID
    {
      get { return m_id; }
      private set { m_id = value; }
    }

    public int ImageWidth
    {
      get { return m_imageWidth; }
      private set { m_imageWidth = value; }
    }

    public int ImageHeight
    {
      get { return m_imageHeight; }
      private set { m_imageHeight = value; }
    }

    static VGAMenuButton()
    {
      s_background = GUISettings.ScaleBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.MenuBackground);
      s_backgroundPressed = GUISettings.ScaleBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.MenuBackgroundPress);
      s_backgroundSelected = GUISettings.ScaleBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.BackgroundSelected);
    }

    /// <summary>
    /// Disposes the backgrounds shared by every button; the static constructor runs only once, so
    /// they are not recreated afterwards.
    /// </summary>
    public static void DestroyStatics()
    {
      VGAMenuButton.s_background.Dispose();
      VGAMenuButton.s_backgroundPressed.Dispose();
      VGAMenuButton.s_backgroundSelected.Dispose();
    }

    protected bool m_showDepressed = true;
    /// <summary>
    /// Recomputed on each DrawText call; stays 0 x 0 until the first paint with a non-empty
    /// caption.
    /// </summary>
    public Size TextSize = new Size(0, 0);

    public Rectangle TextBounds
    {
      get { return m_textBounds; }
      private set { m_textBounds = value; }
    }

    public VGAMenuButton(NLSmartBitmap item, string id)
    {
      // The image size comes from the item bitmap, while StretchImage scales the drawn image to
      // the control's size.
      this.ImageWidth = item.Width;
      this.ImageHeight = item.Height;
      this.SizeMode = PictureBoxSizeMode.StretchImage;
      this.ID = id;
      this.m_item = item;
    }

    public NLSmartString Caption
    {
      get
      {
        // Only the first string of the item counts; an item with no strings gives an empty
        // caption.
        if (this.m_item.Strings.Length != 0)
          return this.m_item.Strings[0].StringValue;
        return NLSmartString.Empty;
      }
    }

    public Font TextFont
    {
      get
      {
        // Unlike Caption, this indexes Strings[0] directly, so it needs at least one string.
        return BaseUIControlFactory.Instance.UISettings.GetCachedBitmapTextFont(this.m_item.Strings[0].FontSize);
      }
    }

    public bool ShowDepressed
    {
      set { m_showDepressed = value; }
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      this.m_pushed = true;
      int millisecondsTimeout = 200;
      // Refresh repaints at once, so the pressed look is on screen before the sleep; the sleep
      // blocks the UI thread, so no other input or painting is handled for those 200 ms.
      this.Refresh();
      Thread.Sleep(millisecondsTimeout);
      this.m_pushed = false;
      this.Refresh();
    } 
    /// <summary>
    /// The base is not called, so MouseUp handlers attached to this control are not raised.
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e) { }

    protected void DrawText(System.Drawing.Graphics g)
    {
      if (this.Caption == null || this.Caption.IsEmpty())
        return;
      NLSmartBitmapStringInfo nlSmartBitmapStringInfo = this.m_item.Strings[0];
      StringFormat stringFormat = new StringFormat();
      float left = nlSmartBitmapStringInfo.Rectangle.Left;
      float top = nlSmartBitmapStringInfo.Rectangle.Top;
      float height = nlSmartBitmapStringInfo.Rectangle.Height;
      stringFormat.Alignment = nlSmartBitmapStringInfo.AlignmentType;
      // The measured size is only stored; drawing still uses the string's own rectangle.
      this.TextSize = CFString.MeasureString(g, false, BaseUIControlFactory.Instance.UISettings.GetCachedBitmapTextFont(nlSmartBitmapStringInfo.FontSize), nlSmartBitmapStringInfo.StringValue.ToString(), nlSmartBitmapStringInfo.Rectangle, true);
      float width = nlSmartBitmapStringInfo.Rectangle.Width;
      RectangleF layoutRectangle = new RectangleF(left, top, width, height);
      stringFormat.LineAlignment = nlSmartBitmapStringInfo.LineAlignmentType;
      
      Brush brush;
      if (this.m_pushed)
        brush = new SolidBrush(Color.White);
      else
        brush = new SolidBrush(Color.Black);

      g.DrawString(Convert.ToString(nlSmartBitmapStringInfo.StringValue), BaseUIControlFactory.Instance.UISettings.GetCachedBitmapTextFont(nlSmartBitmapStringInfo.FontSize), brush, layoutRectangle, stringFormat);

      
      brush.Dispose();
      stringFormat.Dispose();
      
      // The float layout rectangle is rounded to whole pixels, e.g. a left of 12.4 becomes 12.
      TextBounds = new Rectangle((int) Math.Round(layoutRectangle.Left), (int) Math.Round(layoutRectangle.Top), (int) Math.Round(layoutRectangle.Width), (int) Math.Round(layoutRectangle.Height));
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      NLSmartBitmap nlSmartBitmap = m_item;
      if (nlSmartBitmap == null)
      {
        base.OnPaint(e);
      } 
      else
      {
        int length = this.m_item.Strings.Length;
        int index = 0;
        
        // If the first string entry is null, nothing is painted, not even the background.
        if (index < length)
        {
          NLSmartBitmapStringInfo nlSmartBitmapStringInfo = this.m_item.Strings[0];
          
          if (nlSmartBitmapStringInfo == null)
            return;
        }

        // Pressed wins over focus; focus picks the selected background, otherwise the plain one.
        if (!this.m_pushed)
        {
          if (!this.Focused)
            NLGraphics.DrawImage(e.Graphics, VGAMenuButton.s_background, 0, 0);
          else
            NLGraphics.DrawImage(e.Graphics, VGAMenuButton.s_backgroundSelected, 0, 0);
        }
        else
          NLGraphics.DrawImage(e.Graphics, VGAMenuButton.s_backgroundPressed, 0, 0);

        // Order matters: background, then item bitmap, then text, so the caption stays on top.
        this.m_item.DrawTransparent(e.Graphics, 0, 0, false);
        this.DrawText(e.Graphics);
      }
    }
  }
}
