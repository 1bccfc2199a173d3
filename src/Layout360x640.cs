using System.Windows.Forms;
using System.Drawing;

namespace Brimeto.SCS900.UI.VGA
{
    internal class Layout360x640 : BitmapCache
    {
       public int ClientWidth { get { return 640; } }
       public int ClientHeight { get { return 360; } }
       public bool IsResizable { get { return true; } }
       public int DefaultSpacing { get { return SpacingLarge; } }
       public int SpacingLarge { get { return 50; } }
       public int PanelWidth { get { return 39; } }
       public int OriginX { get { return 0; } }
       public int BorderWidth { get { return 6; } }
       public int PanelHeight { get { return 39; } }
       public int ScaleMode { get { return 1; } }
       public int ListTop { get { return 258; } }
       public int FooterTop { get { return 345; } }
       public System.Drawing.Size BaseSize { get { return MessageFormSize; } }
       public int MarginSmall { get { return 10; } }
       public int ContentTop { get { return 275; } }
       public int LabelWidth { get { return 53; } }
       public int FieldHeight { get { return 79; } }
       public int ButtonHeight { get { return 45; } }
       public int ColumnTwoLeft { get { return 229; } }
       public int PageWidth { get { return 400; } }
       public int PageHeight { get { return 240; } }
       public int DetailHeight { get { return 240; } }
       public int HeaderHeight { get { return 27; } }
       public int RowHeight { get { return 35; } }
       public int ToolbarHeight { get { return 35; } }
       public int PanelTop { get { return 69; } }
       public int MaxHeight { get { return 568; } }
       public int ZeroOffset { get { return 0; } }
       public int IconSize { get { return 15; } }
       public int PanelBottom { get { return 69; } }
       public int GridTop { get { return 165; } }
       public int GridBottom { get { return 217; } }
       public int FooterRowTop { get { return 262; } }
       public int StatusRowTop { get { return 308; } }
       public int PaddingSmall { get { return 5; } }
       public int ColumnWidth { get { return 78; } }
       public int ButtonGap { get { return 23; } }
       public int SpacingSmall { get { return 5; } }
       public int SpacingMedium { get { return 5; } }
       public int FontHeight { get { return 4; } }
       public int LineHeight { get { return 5; } }
       public int BorderThin { get { return 2; } }
       public int BorderThick { get { return 3; } }
       public int BorderSmall { get { return 3; } }
       public int BorderMedium { get { return 3; } }
       public double ScaleHeight { get { return 0.75; } }
       public double ScaleWidth { get { return 0.8; } }
       public double ScaleHalf { get { return 0.75; } }
       public double ScaleThreeHalf { get { return 0.75; } }
       public double ScaleNormal { get { return 0.75; } }
       public int MinimumHeight { get { return 78; } }
       public int OffsetZero { get { return 0; } }
       public bool ShowGrid { get { return false; } }
       public double AspectRatio { get { return 0.75; } }
       public int ContentWidth { get { return 200; } }
       public int ContentHeightLarge { get { return 365; } }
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

       public Layout360x640()
       {
        }
       static Size MessageFormSize = new System.Drawing.Size(345, 400);
   }
}
