/*
 * Fixed layout constants for a 1280 by 800 landscape screen, read through BitmapCache as the
 * keyboard hosts do with ScreenWidth, ScreenHeight, BottomMargin and MainformMarginTop. Nearly
 * every member returns a literal. StatusbarTop and MapToolbarButtonHeight are derived from other
 * members, and GetColumnSpan maps an item count to a column count.
 */
using System.Drawing;
using Brimeto.SCS900.UI.VGA;

class LargeScreenMetrics : BitmapCache
{
	/// <summary>
	/// Shared static size handed out by FxlWindowSize; Size is a struct, so each caller gets a
	/// copy.
	/// </summary>
	private static Size referenceSize = new Size(1061, 567);

	public static int DesignWidth = 800;

	public int ScreenHeight
	{
		get { return 800; }
	}

	public int ScreenWidth
	{
		get { return 1280; }
	}

	public bool Portrait
	{
		get { return false; }
	}

	public int MapTextBuffer
	{
		get { return 23; }
	}

	public int FXLButtonWidth
	{
		get { return 75; }
	}

	/// <summary>
	/// Tied to the width so that toolbar buttons stay square, 81 by 81 here.
	/// </summary>
	public int MapToolbarButtonHeight
	{
		get { return MapToolbarButtonWidth; }
	}

	public int MapToolbarButtonWidth
	{
		get { return 81; }
	}

	public int MapDetailedModeOffset
	{
		get { return 81; }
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
		get { return 565; }
	}

	public Size FxlWindowSize
	{
		get { return referenceSize; }
	}

	public int FxlWindowLeft
	{
		get { return 100; }
	}

	public int FxlComboWidth
	{
		get { return 519; }
	}

	public int FxlWindowOffset
	{
		get { return 0; }
	}

	/// <summary>
	/// Bottom-docked keyboard hosts subtract this when anchoring, so the compact panel gets 800 -
	/// 113 - 154 = 533.
	/// </summary>
	public int BottomMargin
	{
		get { return 113; }
	}

	public int SplashScreenLeft
	{
		get { return 469; }
	}

	public int SplashScreenTextTop
	{
		get { return 293; }
	}

	public int SplashScreenCopyTop
	{
		get { return 437; }
	}

	public int SplashScreenCopyWidth
	{
		get { return 540; }
	}

	public int SplashScreenCopyHeight
	{
		get { return 360; }
	}

	public int StatusbarHeight
	{
		get { return 44; }
	}

	public int StatusbarDefaultWidth
	{
		get { return 58; }
	}

	public int StatusbarBatteryWidth
	{
		get { return 80; }
	}

	/// <summary>
	/// The connection field starts at 419 and is 115 wide, so it ends at 534, before the battery
	/// field at 588.
	/// </summary>
	public int StatusbarConnectionWidth
	{
		get { return 115; }
	}

	/// <summary>
	/// Puts the status bar 20 pixels above the bottom: 800 - (44 + 20) = 736.
	/// </summary>
	public int StatusbarTop
	{
		get { return ScreenHeight - (StatusbarHeight + 20); }
	}

	public int StatusbarTextOffset
	{
		get { return 20; }
	}

	public int StatusbarModeLeft
	{
		get { return 300; }
	}

	public int StatusbarConnectionLeft
	{
		get { return 419; }
	}

	public int StatusbarBatteryLeft
	{
		get { return 588; }
	}

	public int StatusbarWanLeft
	{
		get { return 700; }
	}

	public int StatusbarFeatureLeft
	{
		get { return 800; }
	}

	public int StatusbarFeature1Left
	{
		get { return 900; }
	}

	public int FlowlayoutMargin
	{
		get { return 20; }
	}

	public int FlowlayoutBottomMargin
	{
		get { return 106; }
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
		get { return 3; }
	}

	public int MainformVerticalInterval
	{
		get { return 21; }
	}

	public int FeatureMenuItemsPerRow
	{
		get { return 4; }
	}

	/// <summary>
	/// Width and height scale by different factors here, 1.25 and 1.35.
	/// </summary>
	public double WidthScalar
	{
		get { return 1.25; }
	}

	public double HeightScalar
	{
		get { return 1.35; }
	}

	public double TextScalar
	{
		get { return 1.25; }
	}

	public double GPSIconScalar
	{
		get { return 1.25; }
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
		get { return 20; }
	}

	public bool ShrinkStatusBarText
	{
		get { return false; }
	}

	public double NorthArrowScale
	{
		get { return 1.25; }
	}

	public int LevelBubbleX
	{
		get { return 1025; }
	}

	public int LevelBubbleY
	{
		get { return 525; }
	}

	public Point FileComboLocation
	{
		get { return new Point(371, 407); }
	}

	public Size FileComboSize
	{
		get { return new Size(356, 55); }
	}

	public Point FileNameLocation
	{
		get { return new Point(4, 407); }
	}

	/// <summary>
	/// Labels at y 361 that are 41 high end at 402, which leaves 5 pixels above the combo and name
	/// row at 407.
	/// </summary>
	public Size FileTypeLabelSize
	{
		get { return new Size(356, 41); }
	}

	public Point FileTypeLabelLocation
	{
		get { return new Point(371, 361); }
	}

	public Point FileNameLabelLocation
	{
		get { return new Point(4, 361); }
	}

	/// <summary>
	/// The list starts at the name column, x 4, and its width of 726 ends one pixel short of the
	/// combo's right edge at 371 + 356 = 727.
	/// </summary>
	public Size FileListSize
	{
		get { return new Size(726, 271); }
	}

	public Size FileListControlSize
	{
		get { return new Size(731, 461); }
	}

	/// <summary>
	/// Returns 2 for 1, 2 or 4 items and 4 for 7, 8 or 10. Every other count gives 3, including 3,
	/// 5, 6 and 9, zero, negatives and anything above 10. For example, 8 items give 4 columns.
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
