using System.Drawing;
using Brimeto.SCS900.UI.VGA;

class SmallScreenMetrics : BitmapCache
{
	private static Size referenceSize = new Size(961, 425);

	public static int DesignWidth = 600;

	public int ScreenWidth
	{
		get { return 600; }
	}

	public int ScreenHeight
	{
		get { return 1024; }
	}

	public bool SupportsRotation
	{
		get { return false; }
	}

	public int StatusBarHeight
	{
		get { return 18; }
	}

	public int KeyRowHeight
	{
		get { return 60; }
	}

	public int PreferredKeyHeight
	{
		get { return KeyHeight; }
	}

	public int KeyHeight
	{
		get { return 61; }
	}

	public int OriginX
	{
		get { return 0; }
	}

	public int BorderWidth
	{
		get { return 2; }
	}

	public int UnlimitedExtent
	{
		get { return int.MaxValue; }
	}

	public int PanelTop
	{
		get { return 424; }
	}

	public Size ReferenceSize
	{
		get { return referenceSize; }
	}

	public int ButtonWidth
	{
		get { return 45; }
	}

	public int SecondaryTop
	{
		get { return 415; }
	}

	public int SecondaryLeft
	{
		get { return 0; }
	}

	public int KeyWidth
	{
		get { return 85; }
	}

	public int LabelTop
	{
		get { return 375; }
	}

	public int SmallKeyWidth
	{
		get { return 225; }
	}

	public int WideKeyWidth
	{
		get { return 350; }
	}

	public int TopRowWidth
	{
		get { return 360; }
	}

	public int MidRowWidth
	{
		get { return 240; }
	}

	public int MarginLeft
	{
		get { return 34; }
	}

	public int MarginRight
	{
		get { return 46; }
	}

	public int MarginTop
	{
		get { return 64; }
	}

	public int MarginBottom
	{
		get { return 92; }
	}

	public int ContentWidth
	{
		get { return ScreenWidth - (MarginLeft + 20); }
	}

	public int ContentOffset
	{
		get { return 0; }
	}

	public int KeyColumnWidth
	{
		get { return 240; }
	}

	public int HalfPanelWidth
	{
		get { return 335; }
	}

	public int PanelWidthLarge
	{
		get { return 470; }
	}

	public int PanelWidthXL
	{
		get { return 560; }
	}

	public int ScreenWidthVga
	{
		get { return 640; }
	}

	public int ScreenWidthHd
	{
		get { return 720; }
	}

	public int Padding
	{
		get { return 20; }
	}

	public int ToolbarHeight
	{
		get { return 80; }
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

	public int LineWidth
	{
		get { return 2; }
	}

	public int CaptionSize
	{
		get { return 16; }
	}

	public int ShadowSize
	{
		get { return 4; }
	}

	public double ScaleX
	{
		get { return 1; }
	}

	public double ScaleY
	{
		get { return 1; }
	}

	public double ZoomFactor
	{
		get { return 1; }
	}

	public double DpiScale
	{
		get { return 1; }
	}

	public double FontScale
	{
		get { return 1; }
	}

	public int MenuHeight
	{
		get { return 129; }
	}

	public int MenuOffset
	{
		get { return 0; }
	}

	public bool IsDarkMode
	{
		get { return false; }
	}

	public double LineSpacing
	{
		get { return 1.2; }
	}

	public int ContentBottom
	{
		get { return 790; }
	}

	public int FooterTop
	{
		get { return 370; }
	}

	public Point PrimaryButtonLocation
	{
		get { return new Point(297, 305); }
	}

	public Size PrimaryButtonSize
	{
		get { return new Size(285, 41); }
	}

	public Point SecondaryButtonLocation
	{
		get { return new Point(3, 305); }
	}

	public Size SecondaryButtonSize
	{
		get { return new Size(285, 31); }
	}

	public Point TertiaryButtonLocation
	{
		get { return new Point(297, 271); }
	}

	public Point QuaternaryButtonLocation
	{
		get { return new Point(3, 271); }
	}

	public Size ListSize
	{
		get { return new Size(581, 203); }
	}

	public Size FormSize
	{
		get { return new Size(585, 346); }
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
