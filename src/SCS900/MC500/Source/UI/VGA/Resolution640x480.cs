using System.Windows.Forms;
using System.Drawing;

namespace Brimeto.SCS900.UI.VGA
{
    internal class Layout1024x640 : BitmapCache
    {
       public int ClientWidth { get { return 640; } }
       public int MaxWidth { get { return 1024; } }
       public bool IsResizable { get { return false; } }
       public int TitleBarHeight { get { return 18; } }
       public int MinimumHeight { get { return 60; } }
       public int DefaultSpacing { get { return SpacingLarge; } }
       public int SpacingLarge { get { return 65; } }
       public int OriginX { get { return 0; } }
       public int BorderWidth { get { return 2; } }
       public int NoLimit { get { return int.MaxValue; } }
       public int PanelHeight { get { return 454; } }
       public System.Drawing.Size BaseSize { get { return MessageFormSize; } }
       public int ButtonHeight { get { return 45; } }
       public int ListTop { get { return 415; } }
       public int OriginY { get { return 0; } }
       public int LabelWidth { get { return 85; } }
       public int FooterTop { get { return 375; } }
       public int ColumnTwoLeft { get { return 225; } }
       public int ColumnThreeLeft { get { return 350; } }
       public int ContentTop { get { return 360; } }
       public int PageWidth { get { return 240; } }
       public int HeaderHeight { get { return 34; } }
       public int RowHeight { get { return 46; } }
       public int ToolbarHeight { get { return 64; } }
       public int StatusBarTop { get { return 92; } }
       public int ContentHeight { get { return ClientWidth - (HeaderHeight + 20); } }
       public int ZeroOffset { get { return 0; } }
       public int PanelLeft { get { return 240; } }
       public int GridTop { get { return 335; } }
       public int FieldLeft { get { return 470; } }
       public int FieldRight { get { return 560; } }
       public int ClientRight { get { return 640; } }
       public int SideColumnLeft { get { return 720; } }
       public int MarginSmall { get { return 20; } }
       public int MarginLarge { get { return 80; } }
       public int IconSize { get { return 30; } }
       public int PaddingSmall { get { return 10; } }
       public int FontHeight { get { return 14; } }
       public int LineHeight { get { return 14; } }
       public int ItemHeight { get { return 16; } }
       public int GapSmall { get { return 2; } }
       public int TextHeight { get { return 16; } }
       public int GapTiny { get { return 4; } }
       public double ScaleNormal { get { return 1.0; } }
       public double ScaleWide { get { return 1.07; } }
       public double ScaleFlat { get { return 1; } }
       public double ScaleUnit { get { return 1; } }
       public double ScaleBase { get { return 1; } }
       public int ButtonWidth { get { return 129; } }
       public int MinimumWidth { get { return 0; } }
       public bool ShowGrid { get { return false; } }
       public double AspectRatio { get { return 1.2; } }
       public int SplitterPosition { get { return 578 + 207; } }
       public int DetailHeight { get { return 405; } }
       public Point KeypadLocation { get { return new Point(297, 305); } }
       public Size KeypadSize { get { return new Size(285, 41); } }
       public Point CancelLocation { get { return new Point(3, 305); } }
       public Size CancelSize { get { return new Size(285, 31); } }
       public Point OkLocation { get { return new Point(297, 271); } }
       public Point BackLocation { get { return new Point(3, 271); } }
       public Size LargePanelSize { get { return new Size(581, 203); } }
       public Size FullPanelSize { get { return new Size(585, 346); } }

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
