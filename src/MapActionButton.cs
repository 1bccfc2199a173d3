using System.Windows.Forms;
using Brimeto.SCS900.UI.VGA;
using Brimeto.SCS900.Map;
using Brimeto.SCS900.Data.DataManagement;

/// <summary>
/// Button with empty text that carries a MapButtonAction fixed at construction and exposed
/// read-only.
/// </summary>
internal class MapActionButton : OpaqueButton
{
	public MapActionButton(MapButtonAction action)
		: base("")
	{
		buttonAction = action;
	}

	MapButtonAction buttonAction;

	public MapButtonAction MapAction
	{
		get
		{
			return buttonAction;
		}
	}
}
