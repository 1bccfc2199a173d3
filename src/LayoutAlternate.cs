using System.Windows.Forms;
using System.Drawing;

namespace Brimeto.SCS900.UI.VGA
{
    internal class LayoutAlternate : BitmapCache
    {
       public int ClientWidth { get { return 800; } }
       public int ClientHeight { get { return 480; } }
       public bool IsResizable { get { return true; } }
       public int DefaultSpacing { get { return SpacingLarge; } }
       public int SpacingLarge { get { return 67; } }
       public int PanelWidth { get { return 48; } }
       public int OriginX { get { return 0; } }
       public int BorderWidth { get { return 8; } }
       public int PanelHeight { get { return 48; } }
       public int ScaleMode { get { return 1; } }
       public int ListTop { get { return 322; } }
       public int FooterTop { get { return 459; } }
       public System.Drawing.Size BaseSize { get { return MessageFormSize; } }
       public int MarginSmall { get { return 8; } }
       public int ContentTop { get { return 367; } }
       public int LabelWidth { get { return 105; } }
       public int FieldHeight { get { return 98; } }
       public int ButtonHeight { get { return 60; } }
       public int ColumnTwoLeft { get { return 286; } }
       public int PageWidth { get { return 590; } }
       public int PageHeight { get { return 360; } }
       public int DetailHeight { get { return 240; } }
       public int HeaderHeight { get { return 34; } }
       public int RowHeight { get { return 46; } }
       public int ToolbarHeight { get { return 46; } }
       public int PanelTop { get { return 92; } }
       public int MaxHeight { get { return 710; } }
       public int ZeroOffset { get { return 0; } }
       public int IconSize { get { return 20; } }
       public int PanelBottom { get { return 92; } }
       public int GridTop { get { return 220; } }
       public int GridBottom { get { return 290; } }
       public int FooterRowTop { get { return 350; } }
       public int StatusRowTop { get { return 410; } }
       public int PaddingSmall { get { return 12; } }
       public int ColumnWidth { get { return 103; } }
       public int ButtonGap { get { return 30; } }
       public int SpacingSmall { get { return 10; } }
       public int SpacingMedium { get { return 10; } }
       public int FontHeight { get { return 9; } }
       public int LineHeight { get { return 10; } }
       public int BorderThin { get { return 2; } }
       public int BorderThick { get { return 4; } }
       public int BorderSmall { get { return 3; } }
       public int BorderMedium { get { return 3; } }
       public double ScaleHeight { get { return 1; } }
       public double ScaleWidth { get { return 1; } }
       public double ScaleHalf { get { return 1; } }
       public double ScaleThreeHalf { get { return 1; } }
       public double ScaleNormal { get { return 1; } }
       public int MinimumHeight { get { return 100; } }
       public int OffsetZero { get { return 0; } }
       public bool ShowGrid { get { return false; } }
       public double AspectRatio { get { return 1; } }
       public int ContentWidth { get { return 315; } }
       public int ContentHeightLarge { get { return 545; } }
       public Point OkLocation { get { return new Point(4, 346); } }
       public Point CancelLocation { get { return new Point(282, 346); } }
       public Point HelpLocation { get { return new Point(282, 376); } }
       public Point CloseLocation { get { return new Point(4, 376); } }
       public Size ButtonSize { get { return new Size(160, 41); } }
       public Size SmallButtonSize { get { return new Size(160, 31); } }
       public Size FormSize { get { return new Size(440, 280); } }
       public Size FormSizeTall { get { return new Size(440, 420); } }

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

        public LayoutAlternate()
        {
        }

       static Size MessageFormSize = new System.Drawing.Size(460, 500);
   }
}
