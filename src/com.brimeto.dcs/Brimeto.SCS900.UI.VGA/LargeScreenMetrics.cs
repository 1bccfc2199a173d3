using System.Drawing;
using Brimeto.SCS900.UI.VGA;

class LargeScreenMetrics : BitmapCache
{
	private static Size referenceSize = new Size(1061, 567);

	public static int DesignWidth = 800;

	public int ScreenWidth
	{
		get { return 800; }
	}

	public int ScreenHeight
	{
		get { return 1280; }
	}

	public bool IsCompact
	{
		get { return false; }
	}

	public int TitleBarHeight
	{
		get { return 23; }
	}

	public int KeyRowHeight
	{
		get { return 75; }
	}

	public int SecondaryRowHeight
	{
		get { return PrimaryRowHeight; }
	}

	public int PrimaryRowHeight
	{
		get { return 81; }
	}

	public int FunctionRowHeight
	{
		get { return 81; }
	}

	public int BorderWidth
	{
		get { return 2; }
	}

	public int UnlimitedExtent
	{
		get { return int.MaxValue; }
	}

	public int ContentBottom
	{
		get { return 565; }
	}

	public Size ReferenceSize
	{
		get { return referenceSize; }
	}

	public int PanelTop
	{
		get { return 100; }
	}

	public int PanelBottom
	{
		get { return 519; }
	}

	public int OriginX
	{
		get { return 0; }
	}

	public int SecondaryTop
	{
		get { return 113; }
	}

	public int TertiaryTop
	{
		get { return 469; }
	}

	public int QuaternaryTop
	{
		get { return 293; }
	}

	public int ListTop
	{
		get { return 437; }
	}

	public int FooterTop
	{
		get { return 540; }
	}

	public int KeyRowWidth
	{
		get { return 360; }
	}

	public int ButtonWidth
	{
		get { return 44; }
	}

	public int ButtonHeight
	{
		get { return 58; }
	}

	public int MarginTop
	{
		get { return 80; }
	}

	public int MarginBottom
	{
		get { return 115; }
	}

	public int ContentWidth
	{
		get { return ScreenWidth - (ButtonWidth + 20); }
	}

	public int Padding
	{
		get { return 20; }
	}

	public int MidPanelWidth
	{
		get { return 300; }
	}

	public int PanelWidthLarge
	{
		get { return 419; }
	}

	public int PanelWidthXL
	{
		get { return 588; }
	}

	public int ScreenWidthHd
	{
		get { return 700; }
	}

	public int ScreenWidthFull
	{
		get { return 800; }
	}

	public int ScreenWidthMax
	{
		get { return 900; }
	}

	public int ToolbarPadding
	{
		get { return 20; }
	}

	public int ToolbarHeight
	{
		get { return 106; }
	}

	public int RowSpacing
	{
		get { return 30; }
	}

	public int GridSpacing
	{
		get { return 10; }
	}

	public int FontSize
	{
		get { return 14; }
	}

	public int LabelFontSize
	{
		get { return 14; }
	}

	public int IconSize
	{
		get { return 16; }
	}

	public int ColumnCount
	{
		get { return 3; }
	}

	public int ColumnSpacing
	{
		get { return 21; }
	}

	public int LineWidth
	{
		get { return 4; }
	}

	public double ScaleX
	{
		get { return 1.25; }
	}

	public double ScaleY
	{
		get { return 1.35; }
	}

	public double FontScale
	{
		get { return 1.25; }
	}

	public double ZoomFactor
	{
		get { return 1.25; }
	}

	public double DpiScale
	{
		get { return 1; }
	}

	public int MenuHeight
	{
		get { return 129; }
	}

	public int MenuOffset
	{
		get { return 20; }
	}

	public bool IsDarkMode
	{
		get { return false; }
	}

	public double LineSpacing
	{
		get { return 1.25; }
	}

	public int ScreenWidthLarge
	{
		get { return 1025; }
	}

	public int ScreenHeightSmall
	{
		get { return 525; }
	}

	public Point PrimaryButtonLocation
	{
		get { return new Point(371, 407); }
	}

	public Size PrimaryButtonSize
	{
		get { return new Size(356, 55); }
	}

	public Point SecondaryButtonLocation
	{
		get { return new Point(4, 407); }
	}

	public Size SecondaryButtonSize
	{
		get { return new Size(356, 41); }
	}

	public Point TertiaryButtonLocation
	{
		get { return new Point(371, 361); }
	}

	public Point QuaternaryButtonLocation
	{
		get { return new Point(4, 361); }
	}

	public Size ListSize
	{
		get { return new Size(726, 271); }
	}

	public Size FormSize
	{
		get { return new Size(731, 461); }
	}

	public int GetColumnCount(int itemCount)
	{
		int value = itemCount;
		switch (value)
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
