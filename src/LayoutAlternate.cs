/*
 * Supplies fixed pixel measurements for a 480 by 800 portrait screen, with every scale factor at
 * 1. Each property returns a literal except two: DefaultSpacing follows FXLButtonWidth, and
 * FxlWindowSize copies the static MessageFormSize. Reads therefore have no side effects and always
 * agree. GetColumnSpan returns 2 or 3.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Brimeto.SCS900.UI.VGA
{
    internal class LayoutAlternate : BitmapCache
    {
       public int ScreenHeight { get { return 800; } }
       public int ScreenWidth { get { return 480; } }
       public bool Portrait { get { return true; } }
       /// <summary>
       /// Follows FXLButtonWidth, so it is 67 rather than the 48 pixel toolbar button width.
       /// </summary>
       public int DefaultSpacing { get { return FXLButtonWidth; } }
       public int FXLButtonWidth { get { return 67; } }
       public int MapToolbarButtonWidth { get { return 48; } }
       public int MapDetailedModeOffset { get { return 0; } }
       public int MapTextBuffer { get { return 8; } }
       /// <summary>
       /// A literal equal to the 48 pixel width but set independently, so the buttons stay square
       /// only while the two values match.
       /// </summary>
       public int MapToolbarButtonHeight { get { return 48; } }
       public int ToolbarHeightAdjustment { get { return 1; } }
       public int MaxToolbarHeight { get { return 322; } }
       public int MaxToolbarWidth { get { return 459; } }
       public System.Drawing.Size FxlWindowSize { get { return MessageFormSize; } }
       public int FxlWindowLeft { get { return 8; } }
       public int FxlComboWidth { get { return 367; } }
       public int FxlWindowOffset { get { return 105; } }
       public int BottomMargin { get { return 98; } }
       public int SplashScreenLeft { get { return 60; } }
       public int SplashScreenTextTop { get { return 286; } }
       public int SplashScreenCopyTop { get { return 590; } }
       public int SplashScreenCopyWidth { get { return 360; } }
       public int SplashScreenCopyHeight { get { return 240; } }
       public int StatusbarHeight { get { return 34; } }
       public int StatusbarDefaultWidth { get { return 46; } }
       public int StatusbarBatteryWidth { get { return 46; } }
       public int StatusbarConnectionWidth { get { return 92; } }
       /// <summary>
       /// With the 34 pixel bar height, the bar spans 710 to 744, leaving 56 pixels at the bottom
       /// of the 800 screen.
       /// </summary>
       public int StatusbarTop { get { return 710; } }
       public int StatusbarTextOffset { get { return 0; } }
       public int StatusbarModeLeft { get { return 20; } }
       /// <summary>
       /// The connection slot, 92 + 92 = 184, ends before the battery slot at 220. The battery
       /// slot, 220 + 46 = 266, ends before WAN at 290.
       /// </summary>
       public int StatusbarConnectionLeft { get { return 92; } }
       public int StatusbarBatteryLeft { get { return 220; } }
       public int StatusbarWanLeft { get { return 290; } }
       public int StatusbarFeatureLeft { get { return 350; } }
       public int StatusbarFeature1Left { get { return 410; } }
       public int FlowlayoutMargin { get { return 12; } }
       public int FlowlayoutBottomMargin { get { return 103; } }
       public int FlowlayoutScrollWidth { get { return 30; } }
       public int MainformMarginTop { get { return 10; } }
       public int MainformMarginLeft { get { return 10; } }
       public int MainformMarginBottom { get { return 9; } }
       public int MainformMarginRight { get { return 10; } }
       public int MainformHorizontalInterval { get { return 2; } }
       public int MainformVerticalInterval { get { return 4; } }
       public int FeatureMenuItemsPerRow { get { return 3; } }
       public int BorderMedium { get { return 3; } }
       public double WidthScalar { get { return 1; } }
       public double HeightScalar { get { return 1; } }
       public double TextScalar { get { return 1; } }
       public double GPSIconScalar { get { return 1; } }
       public double DropDownScalar { get { return 1; } }
       public int LeftBarYOffset { get { return 100; } }
       public int ViewTextOffset { get { return 0; } }
       public bool ShrinkStatusBarText { get { return false; } }
       public double NorthArrowScale { get { return 1; } }
       public int LevelBubbleX { get { return 315; } }
       public int LevelBubbleY { get { return 545; } }
       /// <summary>
       /// The file dialog controls sit in two columns at x 4 and x 282. Labels are on the row at y
       /// 346, and fields sit 30 pixels lower at y 376.
       /// </summary>
       public Point FileNameLabelLocation { get { return new Point(4, 346); } }
       public Point FileTypeLabelLocation { get { return new Point(282, 346); } }
       public Point FileComboLocation { get { return new Point(282, 376); } }
       public Point FileNameLocation { get { return new Point(4, 376); } }
       public Size FileComboSize { get { return new Size(160, 41); } }
       public Size FileTypeLabelSize { get { return new Size(160, 31); } }
       /// <summary>
       /// FileListControlSize is 140 pixels taller than FileListSize, 420 against 280, with the
       /// same 440 width.
       /// </summary>
       public Size FileListSize { get { return new Size(440, 280); } }
       public Size FileListControlSize { get { return new Size(440, 420); } }

    /// <summary>
    /// Maps 1, 2 and 4 to 2. The labels 3, 5, 7, 8, 9 and 10 share the default branch, so they and
    /// every unlisted value, such as 6 or 11, return 3.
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

        public LayoutAlternate()
        {
        }

       /// <summary>
       /// Static and shared. FxlWindowSize returns a copy of this 460 by 500 size.
       /// </summary>
       static Size MessageFormSize = new System.Drawing.Size(460, 500);
   }
}
