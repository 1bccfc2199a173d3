/*
 * Supplies fixed pixel measurements and scale factors for a 720 by 1280 portrait screen. Each
 * property returns a literal except two: DefaultSpacing follows FXLButtonWidth, and FxlWindowSize
 * copies the static MessageFormSize. The class itself does not apply its scale factors to any of
 * its values. GetColumnSpan returns 2 or 3.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Brimeto.SCS900.UI.VGA
{
    internal class Layout720x1280 : BitmapCache
    {
       public int ScreenHeight { get { return 1280; } }
       public int ScreenWidth { get { return 720; } }
       public bool Portrait { get { return true; } }
       /// <summary>
       /// Follows FXLButtonWidth, giving 100.
       /// </summary>
       public int DefaultSpacing { get { return FXLButtonWidth; } }
       public int FXLButtonWidth { get { return 100; } }
       public int MapToolbarButtonWidth { get { return 77; } }
       public int MapDetailedModeOffset { get { return 0; } }
       public int MapTextBuffer { get { return 12; } }
       /// <summary>
       /// A separate literal equal to the width, 77, so the toolbar buttons stay square only while
       /// the two values match.
       /// </summary>
       public int MapToolbarButtonHeight { get { return 77; } }
       public int ToolbarHeightAdjustment { get { return 1; } }
       public int MaxToolbarHeight { get { return 515; } }
       public int MaxToolbarWidth { get { return 689; } }
       public System.Drawing.Size FxlWindowSize { get { return MessageFormSize; } }
       public int FxlWindowLeft { get { return 20; } }
       public int FxlComboWidth { get { return 551; } }
       public int FxlWindowOffset { get { return 105; } }
       public int BottomMargin { get { return 157; } }
       public int SplashScreenLeft { get { return 90; } }
       public int SplashScreenTextTop { get { return 457; } }
       public int SplashScreenCopyTop { get { return 700; } }
       public int SplashScreenCopyWidth { get { return 480; } }
       public int SplashScreenCopyHeight { get { return 360; } }
       public int StatusbarHeight { get { return 54; } }
       public int StatusbarDefaultWidth { get { return 69; } }
       public int StatusbarBatteryWidth { get { return 69; } }
       public int StatusbarConnectionWidth { get { return 138; } }
       /// <summary>
       /// With StatusbarHeight 54, the bar spans 1146 to 1200, leaving 80 pixels below it on the
       /// 1280 screen.
       /// </summary>
       public int StatusbarTop { get { return 1146; } }
       public int StatusbarTextOffset { get { return 0; } }
       public int StatusbarModeLeft { get { return 30; } }
       /// <summary>
       /// The connection slot, 138 + 138 = 276, ends before the battery slot at 330. The battery
       /// slot, 330 + 69 = 399, ends before WAN at 435.
       /// </summary>
       public int StatusbarConnectionLeft { get { return 138; } }
       public int StatusbarBatteryLeft { get { return 330; } }
       public int StatusbarWanLeft { get { return 435; } }
       public int StatusbarFeatureLeft { get { return 525; } }
       public int StatusbarFeature1Left { get { return 615; } }
       public int FlowlayoutMargin { get { return 10; } }
       public int FlowlayoutBottomMargin { get { return 160; } }
       public int FlowlayoutScrollWidth { get { return 45; } }
       public int MainformMarginTop { get { return 10; } }
       public int MainformMarginLeft { get { return 10; } }
       public int MainformMarginBottom { get { return 9; } }
       public int MainformMarginRight { get { return 10; } }
       public int MainformHorizontalInterval { get { return 3; } }
       public int MainformVerticalInterval { get { return 6; } }
       public int FeatureMenuItemsPerRow { get { return 3; } }
       public int BorderMedium { get { return 3; } }
       public double WidthScalar { get { return 1.5; } }
       public double HeightScalar { get { return 1.6; } }
       public double TextScalar { get { return 1.5; } }
       public double GPSIconScalar { get { return 1.5; } }
       /// <summary>
       /// Stays at 1.0, while the width, height, text and GPS icon factors and the north arrow
       /// scale are 1.5 or 1.6.
       /// </summary>
       public double DropDownScalar { get { return 1.0; } }
       public int LeftBarYOffset { get { return 158; } }
       public int ViewTextOffset { get { return 0; } }
       public bool ShrinkStatusBarText { get { return false; } }
       public double NorthArrowScale { get { return 1.5; } }
       public int LevelBubbleX { get { return 550; } }
       public int LevelBubbleY { get { return 880; } }
       /// <summary>
       /// The file dialog figures are the same literals as in Layout360x640 and are not scaled by
       /// this layout's factors.
       /// </summary>
       public Point FileNameLabelLocation { get { return new Point(6, 553); } }
       public Point FileTypeLabelLocation { get { return new Point(423, 553); } }
       public Point FileComboLocation { get { return new Point(423, 601); } }
       public Point FileNameLocation { get { return new Point(6, 601); } }
       public Size FileComboSize { get { return new Size(240, 66); } }
       public Size FileTypeLabelSize { get { return new Size(240, 50); } }
       public Size FileListSize { get { return new Size(660, 448); } }
       public Size FileListControlSize { get { return new Size(660, 672); } }

    /// <summary>
    /// Maps 1, 2 and 4 to 2. Every other value, including 6, 0, negatives and anything above 10,
    /// falls to the shared default and returns 3.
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

        public Layout720x1280()
        {
        }

       /// <summary>
       /// Static and shared by all instances. FxlWindowSize returns it by value as 690 by 800.
       /// </summary>
       static Size MessageFormSize = new System.Drawing.Size(690, 800);
   }
}
