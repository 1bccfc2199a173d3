namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Base of the groups of device settings the UI keeps (the keyboard host is one).
    /// Nothing of it is read by the library, so it carries no members.
    /// </summary>
    internal abstract class SettingsGroupBase
    {
    }
}
