/*
 * Supplies fixed pixel measurements and scale factors for a 360 by 640 portrait screen. Each
 * property returns a literal except two: DefaultSpacing follows FXLButtonWidth, and FxlWindowSize
 * copies the static MessageFormSize. Reads are therefore side-effect free and repeatable. The
 * scale factors are all below 1, most of them 0.75, and GetColumnSpan picks a span of 2 or 3.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Brimeto.SCS900.UI.VGA
{
    internal class Layout360x640 : BitmapCache
    {
       public int ScreenHeight { get { return 640; } }
       public int ScreenWidth { get { return 360; } }
       public bool Portrait { get { return true; } }
       /// <summary>
       /// Tied to FXLButtonWidth, so spacing is 50 and moves with any change to the button width.
       /// </summary>
       public int DefaultSpacing { get { return FXLButtonWidth; } }
       public int FXLButtonWidth { get { return 50; } }
       public int MapToolbarButtonWidth { get { return 39; } }
       public int MapDetailedModeOffset { get { return 0; } }
       public int MapTextBuffer { get { return 6; } }
       /// <summary>
       /// Set separately from MapToolbarButtonWidth, unlike the 1024 by 640 layout. Both are 39, so
       /// changing only one makes the buttons non-square.
       /// </summary>
       public int MapToolbarButtonHeight { get { return 39; } }
       public int ToolbarHeightAdjustment { get { return 1; } }
       public int MaxToolbarHeight { get { return 258; } }
       public int MaxToolbarWidth { get { return 345; } }
       public System.Drawing.Size FxlWindowSize { get { return MessageFormSize; } }
       public int FxlWindowLeft { get { return 10; } }
       public int FxlComboWidth { get { return 275; } }
       public int FxlWindowOffset { get { return 53; } }
       public int BottomMargin { get { return 79; } }
       public int SplashScreenLeft { get { return 45; } }
       public int SplashScreenTextTop { get { return 229; } }
       public int SplashScreenCopyTop { get { return 400; } }
       public int SplashScreenCopyWidth { get { return 240; } }
       public int SplashScreenCopyHeight { get { return 240; } }
       public int StatusbarHeight { get { return 27; } }
       public int StatusbarDefaultWidth { get { return 35; } }
       public int StatusbarBatteryWidth { get { return 35; } }
       public int StatusbarConnectionWidth { get { return 69; } }
       /// <summary>
       /// A literal, not derived from ScreenHeight. With the 27 pixel bar height, the bar ends at
       /// 595, 45 pixels above the 640 bottom.
       /// </summary>
       public int StatusbarTop { get { return 568; } }
       public int StatusbarTextOffset { get { return 0; } }
       public int StatusbarModeLeft { get { return 15; } }
       /// <summary>
       /// Slots run left to right without overlap. The connection slot, 69 + 69 = 138, ends before
       /// the battery slot at 165, and the battery slot, 165 + 35 = 200, ends before WAN at 217.
       /// </summary>
       public int StatusbarConnectionLeft { get { return 69; } }
       public int StatusbarBatteryLeft { get { return 165; } }
       public int StatusbarWanLeft { get { return 217; } }
       public int StatusbarFeatureLeft { get { return 262; } }
       public int StatusbarFeature1Left { get { return 308; } }
       public int FlowlayoutMargin { get { return 5; } }
       public int FlowlayoutBottomMargin { get { return 78; } }
       public int FlowlayoutScrollWidth { get { return 23; } }
       public int MainformMarginTop { get { return 5; } }
       public int MainformMarginLeft { get { return 5; } }
       public int MainformMarginBottom { get { return 4; } }
       public int MainformMarginRight { get { return 5; } }
       public int MainformHorizontalInterval { get { return 2; } }
       public int MainformVerticalInterval { get { return 3; } }
       public int FeatureMenuItemsPerRow { get { return 3; } }
       public int BorderMedium { get { return 3; } }
       public double WidthScalar { get { return 0.75; } }
       public double HeightScalar { get { return 0.8; } }
       public double TextScalar { get { return 0.75; } }
       public double GPSIconScalar { get { return 0.75; } }
       public double DropDownScalar { get { return 0.75; } }
       public int LeftBarYOffset { get { return 78; } }
       public int ViewTextOffset { get { return 0; } }
       public bool ShrinkStatusBarText { get { return false; } }
       public double NorthArrowScale { get { return 0.75; } }
       public int LevelBubbleX { get { return 200; } }
       public int LevelBubbleY { get { return 365; } }
       public Point FileNameLabelLocation { get { return new Point(6, 553); } }
       public Point FileTypeLabelLocation { get { return new Point(423, 553); } }
       public Point FileComboLocation { get { return new Point(423, 601); } }
       public Point FileNameLocation { get { return new Point(6, 601); } }
       public Size FileComboSize { get { return new Size(240, 66); } }
       public Size FileTypeLabelSize { get { return new Size(240, 50); } }
       public Size FileListSize { get { return new Size(660, 448); } }
       public Size FileListControlSize { get { return new Size(660, 672); } }

      /// <summary>
      /// Maps 1, 2 and 4 to 2 and every other value to 3. The labels 3, 5, 7, 8, 9 and 10 share the
      /// default branch, so 6, 0, negatives and large values also give 3. Unlike the landscape
      /// layouts, no value yields 4.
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

       public Layout360x640()
       {
        }
       /// <summary>
       /// Static and shared by all instances. It is read only through FxlWindowSize, which returns
       /// a copy of this 345 by 400 size.
       /// </summary>
       static Size MessageFormSize = new System.Drawing.Size(345, 400);
   }
}
