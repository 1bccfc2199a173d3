namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Values of IApplication.PlatformInternalName that the VGA layer tells apart. The first three
    /// are the platform names the library compares elsewhere ("CE", "GD", "WM"); which layout each
    /// one means is inferred from the heights the factory gives them.
    /// </summary>
    internal static class VGAConstants
    {
        /// <summary>The standard Windows CE handheld.</summary>
        public const string StandardPlatformInternalName = "CE";

        /// <summary>The landscape handheld.</summary>
        public const string LandscapePlatformInternalName = "GD";

        /// <summary>The landscape Windows Mobile handheld with soft keys.</summary>
        public const string LandscapeWithSoftkeyPlatformInternalName = "WM";

        /// <summary>The tall VGA screen.</summary>
        public const string VGAPlatformInternalName = "VGA";
    }
}
