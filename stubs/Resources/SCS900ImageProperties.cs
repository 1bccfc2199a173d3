// Stand-in for Brimeto.SCS900.Resources.SCS900ImageProperties, the host's image conventions (not in the
// repo): the colour that is drawn transparent in the product's images. A plain value.
using System;
using System.Drawing;

namespace Brimeto.SCS900.Resources
{
    /// <summary>Conventions of the host's images.</summary>
    public static class SCS900ImageProperties
    {
        /// <summary>The colour drawn transparent in images (magenta, the product's key colour).</summary>
        public static Color ImageTransparencyColor
        {
            get { return Color.Magenta; }
        }
    }
}
