/*
 * Supplies pixel measurements for a 411 by 731 portrait screen by scaling base figures each time a
 * property is read. Most sizes and positions multiply a base number by WidthScalar (0.86) for
 * horizontal values or HeightScalar (0.91) for vertical ones, then cast the product to int. Many
 * of the base figures equal LayoutAlternate's fixed values. Screen size, intervals, toolbar button
 * sizes, the level bubble and the left bar offset stay as unscaled literals. Because every read
 * recomputes its value, changing a scalar changes every dependent result, and GetColumnSpan
 * returns 2 or 3.
 */
using System.Windows.Forms;
using System.Drawing;
namespace Brimeto.SCS900.UI.VGA
{
    internal class Layout411x731 : BitmapCache
    {
       public int ScreenHeight { get { return 731; } }
       public int ScreenWidth { get { return 411; } }
       public bool Portrait { get { return true; } }
       public int DefaultSpacing { get { return FXLButtonWidth; } }
       public int FXLButtonWidth { get { return 67; } }
       public int MapToolbarButtonWidth { get { return 50; } }
       public int MapDetailedModeOffset { get { return 0; } }
       public int MapTextBuffer { get { return 8; } }
       public int MapToolbarButtonHeight { get { return 50; } }
       public int ToolbarHeightAdjustment { get { return 1; } }
       /// <summary>
       /// The cast truncates toward zero rather than rounding: 322 × 0.91 = 293.02 gives 293. The
       /// next line works the same way, turning 459 × 0.86 = 394.74 into 394.
       /// </summary>
       public int MaxToolbarHeight { get { return (int)(322d*HeightScalar); } }
       public int MaxToolbarWidth { get { return (int)(459d*WidthScalar); } }
       public System.Drawing.Size FxlWindowSize { get { return MessageFormSize; } }
       /// <summary>
       /// Truncation matters most on small figures: 8 × 0.86 = 6.88 becomes 6, losing almost a
       /// whole pixel.
       /// </summary>
       public int FxlWindowLeft { get { return (int)(8d*WidthScalar); } }
       public int FxlComboWidth { get { return (int)(330d*WidthScalar); } }
       public int FxlWindowOffset { get { return (int)(105d*WidthScalar); } }
       public int BottomMargin { get { return (int)(98d*HeightScalar); } }
       public int SplashScreenLeft { get { return (int)(60d*WidthScalar); } }
       public int SplashScreenTextTop { get { return (int)(286d*HeightScalar); } }
       public int SplashScreenCopyTop { get { return (int)(590d*HeightScalar); } }
       public int SplashScreenCopyWidth { get { return (int)(360d*WidthScalar); } }
       public int SplashScreenCopyHeight { get { return (int)(240d*HeightScalar); } }
       public int StatusbarHeight { get { return (int)(34d*HeightScalar); } }
       public int StatusbarDefaultWidth { get { return (int)(46d*WidthScalar); } }
       public int StatusbarBatteryWidth { get { return (int)(46d*WidthScalar); } }
       public int StatusbarConnectionWidth { get { return (int)(92d*WidthScalar); } }
       /// <summary>
       /// Top and height are truncated separately: 715 × 0.91 = 650.65 gives 650, and 34 × 0.91 =
       /// 30.94 gives 30, so the bar spans 650 to 680.
       /// </summary>
       public int StatusbarTop { get { return (int)(715d*HeightScalar); } }
       public int StatusbarTextOffset { get { return 0; } }
       public int StatusbarModeLeft { get { return (int)(20d*WidthScalar); } }
       public int StatusbarConnectionLeft { get { return (int)(92d*WidthScalar); } }
       public int StatusbarBatteryLeft { get { return (int)(220d*WidthScalar); } }
       public int StatusbarWanLeft { get { return (int)(290d*WidthScalar); } }
       public int StatusbarFeatureLeft { get { return (int)(350d*WidthScalar); } }
       public int StatusbarFeature1Left { get { return (int)(410d*WidthScalar); } }
       public int FlowlayoutMargin { get { return (int)(12d*WidthScalar); } }
       public int FlowlayoutBottomMargin { get { return (int)(103d*HeightScalar); } }
       public int FlowlayoutScrollWidth { get { return (int)(30d*WidthScalar); } }
       public int MainformMarginTop { get { return (int)(10d*HeightScalar); } }
       public int MainformMarginLeft { get { return (int)(10d*WidthScalar); } }
       /// <summary>
       /// 9 × 0.91 = 8.19 truncates to 8, while the top margin's 10 × 0.91 = 9.1 gives 9.
       /// </summary>
       public int MainformMarginBottom { get { return (int)(9d*HeightScalar); } }
       public int MainformMarginRight { get { return (int)(10d*WidthScalar); } }
       public int MainformHorizontalInterval { get { return 2; } }
       public int MainformVerticalInterval { get { return 4; } }
       public int FeatureMenuItemsPerRow { get { return 3; } }
       public int BorderMedium { get { return 3; } }
       /// <summary>
       /// This is the horizontal factor for the scaled properties above. TextScalar and
       /// DropDownScalar share the 0.86 value, while GPSIconScalar stays at 0.75.
       /// </summary>
       public double WidthScalar { get { return 0.86; } }
       public double HeightScalar { get { return 0.91; } }
       public double TextScalar { get { return 0.86; } }
       public double GPSIconScalar { get { return 0.75; } }
       public double DropDownScalar { get { return 0.86; } }
       public int LeftBarYOffset { get { return 90; } }
       public int ViewTextOffset { get { return 0; } }
       public bool ShrinkStatusBarText { get { return true; } }
       public double NorthArrowScale { get { return 0.9; } }
       public int LevelBubbleX { get { return 250; } }
       public int LevelBubbleY { get { return 430; } }
       /// <summary>
       /// Each coordinate is scaled on its own axis: (4 × 0.86, 356 × 0.91) = (3.44, 323.96)
       /// becomes (3, 323). Every read builds a new Point.
       /// </summary>
       public Point FileNameLabelLocation { get { return new Point((int)(4d*WidthScalar), (int)(356d*HeightScalar)); } }
       public Point FileTypeLabelLocation { get { return new Point((int)(282d*WidthScalar), (int)(356d*HeightScalar)); } }
       public Point FileComboLocation { get { return new Point((int)(282d*WidthScalar), (int)(386d*HeightScalar)); } }
       public Point FileNameLocation { get { return new Point((int)(4d*WidthScalar), (int)(386d*HeightScalar)); } }
       public Size FileComboSize { get { return new Size((int)(160d*WidthScalar), (int)(41d*HeightScalar)); } }
       public Size FileTypeLabelSize { get { return new Size((int)(160d*WidthScalar), (int)(31d*HeightScalar)); } }
       /// <summary>
       /// 440 × 0.86 = 378.4 and 280 × 0.91 = 254.8 give a 378 by 254 list. FileListControlSize
       /// below shares that width, and its height is 420 × 0.91 = 382.2, truncated to 382.
       /// </summary>
       public Size FileListSize { get { return new Size((int)(440d*WidthScalar), (int)(280d*HeightScalar)); } }
       public Size FileListControlSize { get { return new Size((int)(440d*WidthScalar), (int)(420d*HeightScalar)); } }

      /// <summary>
      /// Maps 1, 2 and 4 to 2. Every other value, including 6, 0, negatives and anything above 10,
      /// reaches the shared default branch and returns 3.
      /// </summary>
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

       /// <summary>
       /// Unscaled, unlike most sizes in this class. FxlWindowSize returns a copy of this fixed 395
       /// by 440 value.
       /// </summary>
       static Size MessageFormSize = new Size(395, 440);
   }
}
