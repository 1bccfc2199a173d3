namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// What the device chosen in BaseUIControlFactory.Init supports besides its screen layout.
    /// </summary>
    internal interface ControlCache
    {
        /// <summary>True when the device can drive a total station (BaseUIControlFactory.SupportsTS).</summary>
        bool SupportsTS { get; }
    }

    /// <summary>A device that supports total stations.</summary>
    internal class TrueOption : ControlCache
    {
        /// <summary>
        /// Fixed per class, so a device's support is chosen by which class is created, not by
        /// changing an instance.
        /// </summary>
        public bool SupportsTS { get { return true; } }
    }

    /// <summary>A device without total-station support (option GEO-XH4).</summary>
    internal class FalseOption : ControlCache
    {
        public bool SupportsTS { get { return false; } }
    }
}
