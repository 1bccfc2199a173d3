using System.Drawing;

namespace Brimeto.SCS900.UI.VGA.Properties
{
    /// <summary>
    /// The library's own resources: the main form's icon and the splash screen's texts.
    /// </summary>
    internal static class Resources
    {
        /// <summary>The main form's icon (the application icon; the device art was not kept).</summary>
        internal static Icon MainFormIcon
        {
            // Each read builds a new 32x32 icon from the system application icon, so every caller
            // owns the returned icon and should dispose it.
            get { return new Icon(SystemIcons.Application, 32, 32); }
        }

        /// <summary>The splash screen's texts.</summary>
        internal static class Strings
        {
            /// <summary>The version line; {0}..{3} are the major, minor, build and revision numbers.</summary>
            internal const string kVGAProductVersionDisplay = "Version {0}.{1}.{2}.{3}";

            /// <summary>The version line of BNA builds; {0} is the version line.</summary>
            internal const string kVGAProductVersionDisplayBNA = "{0} BNA";

            /// <summary>Name and title of the splash screen form.</summary>
            internal const string kVGASplashScreenName = "VGASplashScreen";
        }
    }
}
