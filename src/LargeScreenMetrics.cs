using System.Drawing;
using Brimeto.SCS900.UI.VGA;

class LargeScreenMetrics : BitmapCache
{
	private static Size referenceSize = new Size(1061, 567);

	public static int DesignWidth = 800;

	public int ClientWidth
	{
		get { return 800; }
	}

	public int ClientHeight
	{
		get { return 1280; }
	}

	public bool IsResizable
	{
		get { return false; }
	}

	public int BorderWidth
	{
		get { return 23; }
	}

	public int SpacingLarge
	{
		get { return 75; }
	}

	public int PanelHeight
	{
		get { return PanelWidth; }
	}

	public int PanelWidth
	{
		get { return 81; }
	}

	public int OriginX
	{
		get { return 81; }
	}

	public int ScaleMode
	{
		get { return 2; }
	}

	public int FooterTop
	{
		get { return int.MaxValue; }
	}

	public int ListTop
	{
		get { return 565; }
	}

	public Size BaseSize
	{
		get { return referenceSize; }
	}

	public int MarginSmall
	{
		get { return 100; }
	}

	public int ContentTop
	{
		get { return 519; }
	}

	public int LabelWidth
	{
		get { return 0; }
	}

	public int FieldHeight
	{
		get { return 113; }
	}

	public int ButtonHeight
	{
		get { return 469; }
	}

	public int ColumnTwoLeft
	{
		get { return 293; }
	}

	public int PageWidth
	{
		get { return 437; }
	}

	public int PageHeight
	{
		get { return 540; }
	}

	public int DetailHeight
	{
		get { return 360; }
	}

	public int HeaderHeight
	{
		get { return 44; }
	}

	public int RowHeight
	{
		get { return 58; }
	}

	public int ToolbarHeight
	{
		get { return 80; }
	}

	public int PanelTop
	{
		get { return 115; }
	}

	public int MaxHeight
	{
		get { return ClientWidth - (HeaderHeight + 20); }
	}

	public int ZeroOffset
	{
		get { return 20; }
	}

	public int IconSize
	{
		get { return 300; }
	}

	public int PanelBottom
	{
		get { return 419; }
	}

	public int GridTop
	{
		get { return 588; }
	}

	public int GridBottom
	{
		get { return 700; }
	}

	public int FooterRowTop
	{
		get { return 800; }
	}

	public int StatusRowTop
	{
		get { return 900; }
	}

	public int PaddingSmall
	{
		get { return 20; }
	}

	public int ColumnWidth
	{
		get { return 106; }
	}

	public int ButtonGap
	{
		get { return 30; }
	}

	public int SpacingSmall
	{
		get { return 10; }
	}

	public int SpacingMedium
	{
		get { return 14; }
	}

	public int FontHeight
	{
		get { return 14; }
	}

	public int LineHeight
	{
		get { return 16; }
	}

	public int BorderThin
	{
		get { return 3; }
	}

	public int BorderThick
	{
		get { return 21; }
	}

	public int BorderSmall
	{
		get { return 4; }
	}

	public double ScaleHeight
	{
		get { return 1.25; }
	}

	public double ScaleWidth
	{
		get { return 1.35; }
	}

	public double ScaleHalf
	{
		get { return 1.25; }
	}

	public double ScaleThreeHalf
	{
		get { return 1.25; }
	}

	public double ScaleNormal
	{
		get { return 1; }
	}

	public int MinimumHeight
	{
		get { return 129; }
	}

	public int OffsetZero
	{
		get { return 20; }
	}

	public bool ShowGrid
	{
		get { return false; }
	}

	public double AspectRatio
	{
		get { return 1.25; }
	}

	public int ContentWidth
	{
		get { return 1025; }
	}

	public int ContentHeightLarge
	{
		get { return 525; }
	}

	public Point HelpLocation
	{
		get { return new Point(371, 407); }
	}

	public Size ButtonSize
	{
		get { return new Size(356, 55); }
	}

	public Point CloseLocation
	{
		get { return new Point(4, 407); }
	}

	public Size SmallButtonSize
	{
		get { return new Size(356, 41); }
	}

	public Point CancelLocation
	{
		get { return new Point(371, 361); }
	}

	public Point OkLocation
	{
		get { return new Point(4, 361); }
	}

	public Size FormSize
	{
		get { return new Size(726, 271); }
	}

	public Size FormSizeTall
	{
		get { return new Size(731, 461); }
	}

	public int GetColumnSpan(int itemCount)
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
