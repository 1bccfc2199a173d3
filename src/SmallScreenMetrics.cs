/*
 * Fixed layout constants for a 1024 by 600 landscape screen, read through BitmapCache as the
 * keyboard hosts do with ScreenWidth, ScreenHeight, BottomMargin and MainformMarginTop. Nearly
 * every member returns a literal. StatusbarTop and MapToolbarButtonHeight are derived from other
 * members, and GetColumnSpan maps an item count to a column count.
 */
using System.Drawing;
using Brimeto.SCS900.UI.VGA;

class SmallScreenMetrics : BitmapCache
{
	/// <summary>
	/// Shared static size handed out by FxlWindowSize; Size is a struct, so each caller gets a
	/// copy.
	/// </summary>
	private static Size referenceSize = new Size(961, 425);

	public static int DesignWidth = 600;

	public int ScreenHeight
	{
		get { return 600; }
	}

	public int ScreenWidth
	{
		get { return 1024; }
	}

	public bool Portrait
	{
		get { return false; }
	}

	public int MapTextBuffer
	{
		get { return 18; }
	}

	public int FXLButtonWidth
	{
		get { return 60; }
	}

	/// <summary>
	/// Tied to the width so that toolbar buttons stay square, 61 by 61 here.
	/// </summary>
	public int MapToolbarButtonHeight
	{
		get { return MapToolbarButtonWidth; }
	}

	public int MapToolbarButtonWidth
	{
		get { return 61; }
	}

	public int MapDetailedModeOffset
	{
		get { return 0; }
	}

	public int ToolbarHeightAdjustment
	{
		get { return 2; }
	}

	/// <summary>
	/// int.MaxValue leaves the toolbar width effectively uncapped; only the height is limited.
	/// </summary>
	public int MaxToolbarWidth
	{
		get { return int.MaxValue; }
	}

	public int MaxToolbarHeight
	{
		get { return 424; }
	}

	public Size FxlWindowSize
	{
		get { return referenceSize; }
	}

	public int FxlWindowLeft
	{
		get { return 45; }
	}

	public int FxlComboWidth
	{
		get { return 415; }
	}

	public int FxlWindowOffset
	{
		get { return 0; }
	}

	/// <summary>
	/// Bottom-docked keyboard hosts subtract this when anchoring, so the compact panel gets 600 -
	/// 85 - 154 = 361.
	/// </summary>
	public int BottomMargin
	{
		get { return 85; }
	}

	public int SplashScreenLeft
	{
		get { return 375; }
	}

	public int SplashScreenTextTop
	{
		get { return 225; }
	}

	public int SplashScreenCopyTop
	{
		get { return 350; }
	}

	public int SplashScreenCopyWidth
	{
		get { return 360; }
	}

	public int SplashScreenCopyHeight
	{
		get { return 240; }
	}

	public int StatusbarHeight
	{
		get { return 34; }
	}

	public int StatusbarDefaultWidth
	{
		get { return 46; }
	}

	public int StatusbarBatteryWidth
	{
		get { return 64; }
	}

	/// <summary>
	/// The connection field starts at 335 and is 92 wide, so it ends at 427, before the battery
	/// field at 470.
	/// </summary>
	public int StatusbarConnectionWidth
	{
		get { return 92; }
	}

	/// <summary>
	/// Puts the status bar 20 pixels above the bottom: 600 - (34 + 20) = 546.
	/// </summary>
	public int StatusbarTop
	{
		get { return ScreenHeight - (StatusbarHeight + 20); }
	}

	public int StatusbarTextOffset
	{
		get { return 0; }
	}

	public int StatusbarModeLeft
	{
		get { return 240; }
	}

	public int StatusbarConnectionLeft
	{
		get { return 335; }
	}

	public int StatusbarBatteryLeft
	{
		get { return 470; }
	}

	public int StatusbarWanLeft
	{
		get { return 560; }
	}

	public int StatusbarFeatureLeft
	{
		get { return 640; }
	}

	public int StatusbarFeature1Left
	{
		get { return 720; }
	}

	public int FlowlayoutMargin
	{
		get { return 20; }
	}

	public int FlowlayoutBottomMargin
	{
		get { return 80; }
	}

	public int FlowlayoutScrollWidth
	{
		get { return 30; }
	}

	public int MainformMarginTop
	{
		get { return 10; }
	}

	public int MainformMarginLeft
	{
		get { return 14; }
	}

	public int MainformMarginBottom
	{
		get { return 14; }
	}

	public int MainformMarginRight
	{
		get { return 16; }
	}

	public int MainformHorizontalInterval
	{
		get { return 2; }
	}

	public int MainformVerticalInterval
	{
		get { return 16; }
	}

	public int FeatureMenuItemsPerRow
	{
		get { return 4; }
	}

	/// <summary>
	/// All scale factors are 1 here, so sizes are used unscaled.
	/// </summary>
	public double WidthScalar
	{
		get { return 1; }
	}

	public double HeightScalar
	{
		get { return 1; }
	}

	public double TextScalar
	{
		get { return 1; }
	}

	public double GPSIconScalar
	{
		get { return 1; }
	}

	public double DropDownScalar
	{
		get { return 1; }
	}

	public int LeftBarYOffset
	{
		get { return 129; }
	}

	public int ViewTextOffset
	{
		get { return 0; }
	}

	public bool ShrinkStatusBarText
	{
		get { return false; }
	}

	public double NorthArrowScale
	{
		get { return 1.2; }
	}

	public int LevelBubbleX
	{
		get { return 790; }
	}

	public int LevelBubbleY
	{
		get { return 370; }
	}

	public Point FileComboLocation
	{
		get { return new Point(297, 305); }
	}

	public Size FileComboSize
	{
		get { return new Size(285, 41); }
	}

	public Point FileNameLocation
	{
		get { return new Point(3, 305); }
	}

	/// <summary>
	/// Labels at y 271 that are 31 high end at 302, which leaves 3 pixels above the combo and name
	/// row at 305.
	/// </summary>
	public Size FileTypeLabelSize
	{
		get { return new Size(285, 31); }
	}

	public Point FileTypeLabelLocation
	{
		get { return new Point(297, 271); }
	}

	public Point FileNameLabelLocation
	{
		get { return new Point(3, 271); }
	}

	/// <summary>
	/// The list starts at the name column, x 3, and its width of 581 ends one pixel short of the
	/// combo's right edge at 297 + 285 = 582.
	/// </summary>
	public Size FileListSize
	{
		get { return new Size(581, 203); }
	}

	public Size FileListControlSize
	{
		get { return new Size(585, 346); }
	}

	/// <summary>
	/// Returns 2 for 1, 2 or 4 items and 4 for 7, 8 or 10. Every other count gives 3, including 3,
	/// 5, 6 and 9, zero, negatives and anything above 10. For example, 4 items give 2 columns.
	/// </summary>
	public int GetColumnSpan(int itemCount)
	{
		switch (itemCount)
		{
		case 1:
		case 2:
		case 4: {
			return 2;
		}
		case 3:
		case 5:
		case 6:
		case 9: {
			return 3;
		}
		case 7:
		case 8:
		case 10: {
			return 4;
		}
		default: {
			return 3;
		}
		}
	}
}
