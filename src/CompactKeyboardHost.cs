/*
 * Bottom-docked keyboard panel of 345 by 154. It differs from the base host only in its size and
 * its top edge, and it keeps the base left offset.
 */
using Brimeto.SCS900.UI.VGA;
using System.Windows.Forms;

class CompactKeyboardHost : KeyboardFormHost
{
	protected override int PanelWidth { get { return 345; } }

	protected override int PanelHeight { get { return 154; } }

	public override void ApplyScreenMetrics(BitmapCache metrics)
	{
		base.ApplyScreenMetrics(metrics);
		// Anchors the panel just above the screen's bottom margin. For example, ScreenHeight 600
		// and BottomMargin 85 give 600 - 85 - 154 - 0 = 361.
		this.topPosition = metrics.ScreenHeight - metrics.BottomMargin - PanelHeight - CompactKeyboardHost.bottomMargin;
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

	private static int bottomMargin = 0;

	private static int sideMargin = 0;

	private KeyboardType lastKeyboardType;
}
