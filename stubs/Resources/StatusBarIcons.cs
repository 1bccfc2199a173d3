// Stand-in for the status-bar icon resources `Resources.Icons.StatusBar.StatusBar` (a generated resource
// class in the global namespace; not in the repo). The art is missing: each image is a blank (opaque,
// SCS900Bitmaps' blank) 40x34 status-bar placeholder, made once and cached; each access returns
// a new Bitmap, as a resource does. Never null.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace Resources.Icons.StatusBar
{
    /// <summary>The status-bar icon resources (blank placeholders).</summary>
    public static class StatusBar
    {
        private static readonly Dictionary<string, Bitmap> s_art = new Dictionary<string, Bitmap>();
        private static readonly object s_lock = new object();

        private static Bitmap Get(string name, int width, int height)
        {
            lock (s_lock)
            {
                Bitmap art;
                if (!s_art.TryGetValue(name, out art))
                {
                    art = Brimeto.SCS900.Resources.SCS900Bitmaps.Blank(width, height);
                    s_art[name] = art;
                }
                return new Bitmap(art);
            }
        }

        /// <summary>The battery icon.</summary>
        public static Bitmap batteries
        {
            get { return Get("batteries", 40, 34); }
        }

        /// <summary>The internal controller (instrument) battery icon.</summary>
        public static Bitmap internalController
        {
            get { return Get("internalController", 40, 34); }
        }
    }
}
