using System.Windows.Forms;
using System.Drawing;

namespace Brimeto.SCS900.UI.VGA
{
    internal class Layout1024x640 : BitmapCache
    {
       public int ClientWidth { get { return 640; } }
       public int ClientHeight { get { return 1024; } }
       public bool IsResizable { get { return false; } }
       public int BorderWidth { get { return 18; } }
       public int SpacingLarge { get { return 60; } }
       public int PanelHeight { get { return PanelWidth; } }
       public int PanelWidth { get { return 65; } }
       public int OriginX { get { return 0; } }
       public int ScaleMode { get { return 2; } }
       public int FooterTop { get { return int.MaxValue; } }
       public int ListTop { get { return 454; } }
       public System.Drawing.Size BaseSize { get { return MessageFormSize; } }
       public int MarginSmall { get { return 45; } }
       public int ContentTop { get { return 415; } }
       public int LabelWidth { get { return 0; } }
       public int FieldHeight { get { return 85; } }
       public int ButtonHeight { get { return 375; } }
       public int ColumnTwoLeft { get { return 225; } }
       public int PageWidth { get { return 350; } }
       public int PageHeight { get { return 360; } }
       public int DetailHeight { get { return 240; } }
       public int HeaderHeight { get { return 34; } }
       public int RowHeight { get { return 46; } }
       public int ToolbarHeight { get { return 64; } }
       public int PanelTop { get { return 92; } }
       public int MaxHeight { get { return ClientWidth - (HeaderHeight + 20); } }
       public int ZeroOffset { get { return 0; } }
       public int IconSize { get { return 240; } }
       public int PanelBottom { get { return 335; } }
       public int GridTop { get { return 470; } }
       public int GridBottom { get { return 560; } }
       public int FooterRowTop { get { return 640; } }
       public int StatusRowTop { get { return 720; } }
       public int PaddingSmall { get { return 20; } }
       public int ColumnWidth { get { return 80; } }
       public int ButtonGap { get { return 30; } }
       public int SpacingSmall { get { return 10; } }
       public int SpacingMedium { get { return 14; } }
       public int FontHeight { get { return 14; } }
       public int LineHeight { get { return 16; } }
       public int BorderThin { get { return 2; } }
       public int BorderThick { get { return 16; } }
       public int BorderSmall { get { return 4; } }
       public double ScaleHeight { get { return 1.0; } }
       public double ScaleWidth { get { return 1.07; } }
       public double ScaleHalf { get { return 1; } }
       public double ScaleThreeHalf { get { return 1; } }
       public double ScaleNormal { get { return 1; } }
       public int MinimumHeight { get { return 129; } }
       public int OffsetZero { get { return 0; } }
       public bool ShowGrid { get { return false; } }
       public double AspectRatio { get { return 1.2; } }
       public int ContentWidth { get { return 578 + 207; } }
       public int ContentHeightLarge { get { return 405; } }
       public Point HelpLocation { get { return new Point(297, 305); } }
       public Size ButtonSize { get { return new Size(285, 41); } }
       public Point CloseLocation { get { return new Point(3, 305); } }
       public Size SmallButtonSize { get { return new Size(285, 31); } }
       public Point CancelLocation { get { return new Point(297, 271); } }
       public Point OkLocation { get { return new Point(3, 271); } }
       public Size FormSize { get { return new Size(581, 203); } }
       public Size FormSizeTall { get { return new Size(585, 346); } }

      public int GetColumnSpan(int value)
      {
          switch (value)
         {
             case 1:
             case 2:
             case 4:
                 return 2;
             case 3:
             case 5:
             case 6:
             case 9:
                 return 3;
             case 7:
             case 8:
             case 10:
                 return 4;

             default:
                 return 3;
         }
      }

        public Layout1024x640()
       {
       }
       static Size MessageFormSize = new System.Drawing.Size(961, 425);
      public static int DefaultWidth = 640;
   }
}
