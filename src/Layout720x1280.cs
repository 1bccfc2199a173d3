using System.Windows.Forms;
using System.Drawing;

namespace Brimeto.SCS900.UI.VGA
{
    internal class Layout720x1280 : BitmapCache
    {
       public int ClientWidth { get { return 1280; } }
       public int ClientHeight { get { return 720; } }
       public bool IsResizable { get { return true; } }
       public int DefaultSpacing { get { return SpacingLarge; } }
       public int SpacingLarge { get { return 100; } }
       public int PanelWidth { get { return 77; } }
       public int OriginX { get { return 0; } }
       public int BorderWidth { get { return 12; } }
       public int PanelHeight { get { return 77; } }
       public int ScaleMode { get { return 1; } }
       public int ListTop { get { return 515; } }
       public int FooterTop { get { return 689; } }
       public System.Drawing.Size BaseSize { get { return MessageFormSize; } }
       public int MarginSmall { get { return 20; } }
       public int ContentTop { get { return 551; } }
       public int LabelWidth { get { return 105; } }
       public int FieldHeight { get { return 157; } }
       public int ButtonHeight { get { return 90; } }
       public int ColumnTwoLeft { get { return 457; } }
       public int PageWidth { get { return 700; } }
       public int PageHeight { get { return 480; } }
       public int DetailHeight { get { return 360; } }
       public int HeaderHeight { get { return 54; } }
       public int RowHeight { get { return 69; } }
       public int ToolbarHeight { get { return 69; } }
       public int PanelTop { get { return 138; } }
       public int MaxHeight { get { return 1146; } }
       public int ZeroOffset { get { return 0; } }
       public int IconSize { get { return 30; } }
       public int PanelBottom { get { return 138; } }
       public int GridTop { get { return 330; } }
       public int GridBottom { get { return 435; } }
       public int FooterRowTop { get { return 525; } }
       public int StatusRowTop { get { return 615; } }
       public int PaddingSmall { get { return 10; } }
       public int ColumnWidth { get { return 160; } }
       public int ButtonGap { get { return 45; } }
       public int SpacingSmall { get { return 10; } }
       public int SpacingMedium { get { return 10; } }
       public int FontHeight { get { return 9; } }
       public int LineHeight { get { return 10; } }
       public int BorderThin { get { return 3; } }
       public int BorderThick { get { return 6; } }
       public int BorderSmall { get { return 3; } }
       public int BorderMedium { get { return 3; } }
       public double ScaleHeight { get { return 1.5; } }
       public double ScaleWidth { get { return 1.6; } }
       public double ScaleHalf { get { return 1.5; } }
       public double ScaleThreeHalf { get { return 1.5; } }
       public double ScaleNormal { get { return 1.0; } }
       public int MinimumHeight { get { return 158; } }
       public int OffsetZero { get { return 0; } }
       public bool ShowGrid { get { return false; } }
       public double AspectRatio { get { return 1.5; } }
       public int ContentWidth { get { return 550; } }
       public int ContentHeightLarge { get { return 880; } }
       public Point OkLocation { get { return new Point(6, 553); } }
       public Point CancelLocation { get { return new Point(423, 553); } }
       public Point HelpLocation { get { return new Point(423, 601); } }
       public Point CloseLocation { get { return new Point(6, 601); } }
       public Size ButtonSize { get { return new Size(240, 66); } }
       public Size SmallButtonSize { get { return new Size(240, 50); } }
       public Size FormSize { get { return new Size(660, 448); } }
       public Size FormSizeTall { get { return new Size(660, 672); } }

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
             case 7:
             case 8:
             case 9:
             case 10:
             default:
                 return 3;
         }
    }

        public Layout720x1280()
        {
        }

       static Size MessageFormSize = new System.Drawing.Size(690, 800);
   }
}
