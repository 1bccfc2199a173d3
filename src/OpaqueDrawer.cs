/*
 * Holds two optional drawing delegates that other code installs through write-only properties, and
 * runs them when asked.
 */
namespace Brimeto.SCS900.UI.VGA
{
    public static class OpaqueDrawer
    {
        private static DrawOpaque s_drawOpaque;
        private static DrawOpaque s_drawWinAlpha;

        public static DrawOpaque DrawOpaque
        {
            set { s_drawOpaque = value; }
        }

        public static DrawOpaque DrawWinAlpha
        {
            set { s_drawWinAlpha = value; }
        }

        /// <summary>
        /// Returns true only when a delegate was installed and called, so a caller can fall back to
        /// its own drawing on false; DrawWinAlphaImage follows the same rule.
        /// </summary>
        public static bool DrawOpaqueImage(OpaqueDrawArgs args)
        {
            if( s_drawOpaque != null )
            {
                s_drawOpaque(args);
                return true;
            }

            return false;
        }

        public static bool DrawWinAlphaImage(OpaqueDrawArgs args)
        {
            if (s_drawWinAlpha != null)
            {
                s_drawWinAlpha(args);
                return true;
            }

            return false;
        }
    }
}
