/*
 * Right-docked keyboard panel of 388 by 691 that takes width rather than height from the layout.
 * It always reserves its width, reports that width as visible only while shown, and reports zero
 * content and visible height.
 */
using Brimeto.SCS900.UI.VGA;
using System.Windows.Forms;

class TallKeyboardHost : KeyboardFormHost
{
	protected override int PanelWidth { get { return 388; } }

	protected override int PanelHeight { get { return 691; } }

	public override int ReservedWidth { get { return PanelWidth; } }

	public override int ContentHeight { get { return 0; } }

	public override int VisibleWidth { get { return this.IsVisible ? PanelWidth : 0; } }

	public override int VisibleHeight { get { return 0; } }

	public override void ApplyScreenMetrics(BitmapCache metrics)
	{
		base.ApplyScreenMetrics(metrics);
		// The right edge sits 20 pixels in from the screen edge, so ScreenWidth 1280 gives 1280 -
		// 388 - 20 = 872; the top follows MainformMarginTop.
		this.leftPosition = metrics.ScreenWidth - PanelWidth - TallKeyboardHost.rightMargin;
		this.topPosition = metrics.MainformMarginTop;
	}

	public override void Attach(KeyboardType type, BitmapCache metrics, Form form)
	{
		base.Attach(type, metrics, form);
		this.lastKeyboardType = type;
	}

	public override void Open(KeyboardType type)
	{
		this.lastKeyboardType = type;
		base.Open(type);
	}

	public override void PushForm(KeyboardType type, Form form)
	{
		this.lastKeyboardType = type;
		base.PushForm(type, form);
	}

	private KeyboardType lastKeyboardType;

	private static int rightMargin = 20;
}
