using System.Windows.Forms;
using System.Drawing;
namespace Brimeto.SCS900.UI.VGA
{
    internal class Layout411x731 : BitmapCache
    {
       public int ClientWidth { get { return 731; } }
       public int ClientHeight { get { return 411; } }
       public bool IsResizable { get { return true; } }
       public int DefaultSpacing { get { return SpacingLarge; } }
       public int SpacingLarge { get { return 67; } }
       public int PanelWidth { get { return 50; } }
       public int OriginX { get { return 0; } }
       public int BorderWidth { get { return 8; } }
       public int PanelHeight { get { return 50; } }
       public int ScaleMode { get { return 1; } }
       public int ListTop { get { return (int)(322d*ScaleWidth); } }
       public int FooterTop { get { return (int)(459d*ScaleHeight); } }
       public System.Drawing.Size BaseSize { get { return MessageFormSize; } }
       public int MarginSmall { get { return (int)(8d*ScaleHeight); } }
       public int ContentTop { get { return (int)(330d*ScaleHeight); } }
       public int LabelWidth { get { return (int)(105d*ScaleHeight); } }
       public int FieldHeight { get { return (int)(98d*ScaleWidth); } }
       public int ButtonHeight { get { return (int)(60d*ScaleHeight); } }
       public int ColumnTwoLeft { get { return (int)(286d*ScaleWidth); } }
       public int PageWidth { get { return (int)(590d*ScaleWidth); } }
       public int PageHeight { get { return (int)(360d*ScaleHeight); } }
       public int DetailHeight { get { return (int)(240d*ScaleWidth); } }
       public int HeaderHeight { get { return (int)(34d*ScaleWidth); } }
       public int RowHeight { get { return (int)(46d*ScaleHeight); } }
       public int ToolbarHeight { get { return (int)(46d*ScaleHeight); } }
       public int PanelTop { get { return (int)(92d*ScaleHeight); } }
       public int MaxHeight { get { return (int)(715d*ScaleWidth); } }
       public int ZeroOffset { get { return 0; } }
       public int IconSize { get { return (int)(20d*ScaleHeight); } }
       public int PanelBottom { get { return (int)(92d*ScaleHeight); } }
       public int GridTop { get { return (int)(220d*ScaleHeight); } }
       public int GridBottom { get { return (int)(290d*ScaleHeight); } }
       public int FooterRowTop { get { return (int)(350d*ScaleHeight); } }
       public int StatusRowTop { get { return (int)(410d*ScaleHeight); } }
       public int PaddingSmall { get { return (int)(12d*ScaleHeight); } }
       public int ColumnWidth { get { return (int)(103d*ScaleWidth); } }
       public int ButtonGap { get { return (int)(30d*ScaleHeight); } }
       public int SpacingSmall { get { return (int)(10d*ScaleWidth); } }
       public int SpacingMedium { get { return (int)(10d*ScaleHeight); } }
       public int FontHeight { get { return (int)(9d*ScaleWidth); } }
       public int LineHeight { get { return (int)(10d*ScaleHeight); } }
       public int BorderThin { get { return 2; } }
       public int BorderThick { get { return 4; } }
       public int BorderSmall { get { return 3; } }
       public int BorderMedium { get { return 3; } }
       public double ScaleHeight { get { return 0.86; } }
       public double ScaleWidth { get { return 0.91; } }
       public double ScaleHalf { get { return 0.86; } }
       public double ScaleThreeHalf { get { return 0.75; } }
       public double ScaleNormal { get { return 0.86; } }
       public int MinimumHeight { get { return 90; } }
       public int OffsetZero { get { return 0; } }
       public bool ShowGrid { get { return true; } }
       public double AspectRatio { get { return 0.9; } }
       public int ContentWidth { get { return 250; } }
       public int ContentHeightLarge { get { return 430; } }
       public Point OkLocation { get { return new Point((int)(4d*ScaleHeight), (int)(356d*ScaleWidth)); } }
       public Point CancelLocation { get { return new Point((int)(282d*ScaleHeight), (int)(356d*ScaleWidth)); } }
       public Point HelpLocation { get { return new Point((int)(282d*ScaleHeight), (int)(386d*ScaleWidth)); } }
       public Point CloseLocation { get { return new Point((int)(4d*ScaleHeight), (int)(386d*ScaleWidth)); } }
       public Size ButtonSize { get { return new Size((int)(160d*ScaleHeight), (int)(41d*ScaleWidth)); } }
       public Size SmallButtonSize { get { return new Size((int)(160d*ScaleHeight), (int)(31d*ScaleWidth)); } }
       public Size FormSize { get { return new Size((int)(440d*ScaleHeight), (int)(280d*ScaleWidth)); } }
       public Size FormSizeTall { get { return new Size((int)(440d*ScaleHeight), (int)(420d*ScaleWidth)); } }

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

       public Layout411x731()
       {
       }

       static Size MessageFormSize = new Size(395, 440);
   }
}
