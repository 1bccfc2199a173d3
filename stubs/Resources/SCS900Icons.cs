// Stand-in for Brimeto.SCS900.Resources.SCS900Icons, the host's icon resources (not in the repo).
// The art is missing: each icon is a blank (opaque, SCS900Bitmaps' blank) placeholder, 16x16
// for the map's point and flag symbols, 32x32 for page icons. The icon file is built once per name and
// cached; like a resource, each access returns a new Icon (callers dispose what they get). Never null.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Brimeto.SCS900.Resources
{
    /// <summary>The host's icon resources (blank placeholders).</summary>
    public static class SCS900Icons
    {
        private static readonly Dictionary<string, byte[]> s_art = new Dictionary<string, byte[]>();
        private static readonly object s_lock = new object();

        /// <summary>A new icon made from the cached blank icon file of that name and size.</summary>
        private static Icon Get(string name, int size)
        {
            byte[] data;
            lock (s_lock)
            {
                if (!s_art.TryGetValue(name, out data))
                {
                    data = BlankIconFile(size);
                    s_art[name] = data;
                }
            }
            return new Icon(new MemoryStream(data, false));
        }

        /// <summary>A .ico file holding one blank 32-bit image of that size.</summary>
        private static byte[] BlankIconFile(int size)
        {
            int xorBytes = size * size * 4;
            int maskStride = ((size + 31) / 32) * 4;
            int andBytes = maskStride * size;
            int imageBytes = 40 + xorBytes + andBytes;
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(ms))
            {
                // ICONDIR
                w.Write((ushort)0);
                w.Write((ushort)1);
                w.Write((ushort)1);
                // ICONDIRENTRY
                w.Write((byte)size);
                w.Write((byte)size);
                w.Write((byte)0);
                w.Write((byte)0);
                w.Write((ushort)1);
                w.Write((ushort)32);
                w.Write(imageBytes);
                w.Write(6 + 16);
                // BITMAPINFOHEADER (height counts the XOR and AND images)
                w.Write(40);
                w.Write(size);
                w.Write(size * 2);
                w.Write((ushort)1);
                w.Write((ushort)32);
                w.Write(0);
                w.Write(xorBytes + andBytes);
                w.Write(0);
                w.Write(0);
                w.Write(0);
                w.Write(0);
                // XOR image: the blank placeholder's pixels (rows bottom up, BGRA)
                using (Bitmap blank = SCS900Bitmaps.Blank(size, size))
                {
                    for (int y = size - 1; y >= 0; y--)
                    {
                        for (int x = 0; x < size; x++)
                        {
                            w.Write(blank.GetPixel(x, y).ToArgb());
                        }
                    }
                }
                // AND mask: all bits clear (opaque)
                w.Write(new byte[andBytes]);
                w.Flush();
                return ms.ToArray();
            }
        }

        public static Icon CtlPoint
        {
            get { return Get("CtlPoint", 16); }
        }

        public static Icon CtlPointSolid
        {
            get { return Get("CtlPointSolid", 16); }
        }

        public static Icon GeneralIssueReport_Map
        {
            get { return Get("GeneralIssueReport_Map", 16); }
        }

        public static Icon catch_point
        {
            get { return Get("catch_point", 16); }
        }

        public static Icon checkflag_blue
        {
            get { return Get("checkflag_blue", 16); }
        }

        public static Icon checkflag_green
        {
            get { return Get("checkflag_green", 16); }
        }

        public static Icon checkflag_grey
        {
            get { return Get("checkflag_grey", 16); }
        }

        public static Icon checkflag_orange
        {
            get { return Get("checkflag_orange", 16); }
        }

        public static Icon checkflag_red
        {
            get { return Get("checkflag_red", 16); }
        }

        public static Icon checkflag_yellow
        {
            get { return Get("checkflag_yellow", 16); }
        }

        public static Icon fitting_icon
        {
            get { return Get("fitting_icon", 16); }
        }

        public static Icon headwall_icon
        {
            get { return Get("headwall_icon", 16); }
        }

        public static Icon junctionbox_icon
        {
            get { return Get("junctionbox_icon", 16); }
        }

        public static Icon manhole_icon
        {
            get { return Get("manhole_icon", 16); }
        }

        public static Icon new_point
        {
            get { return Get("new_point", 16); }
        }

        public static Icon new_point_curve
        {
            get { return Get("new_point_curve", 16); }
        }

        public static Icon old_point
        {
            get { return Get("old_point", 16); }
        }

        public static Icon old_point_curve
        {
            get { return Get("old_point_curve", 16); }
        }

        public static Icon stakefin
        {
            get { return Get("stakefin", 16); }
        }

        public static Icon stakeflag_blue
        {
            get { return Get("stakeflag_blue", 16); }
        }

        public static Icon stakeflag_gray
        {
            get { return Get("stakeflag_gray", 16); }
        }

        public static Icon stakeflag_green
        {
            get { return Get("stakeflag_green", 16); }
        }

        public static Icon stakeflag_red
        {
            get { return Get("stakeflag_red", 16); }
        }

        public static Icon stakeflag_yellow
        {
            get { return Get("stakeflag_yellow", 16); }
        }

        public static Icon staking
        {
            get { return Get("staking", 32); }
        }

        #region Sky plot satellites (10x10, drawn centred on the satellite's position)
        public static Icon SatelliteIcon
        {
            get { return Get("SatelliteIcon", 10); }
        }

        public static Icon Satellite2Icon
        {
            get { return Get("Satellite2Icon", 10); }
        }

        public static Icon Satellite3Icon
        {
            get { return Get("Satellite3Icon", 10); }
        }

        public static Icon GlonassIcon
        {
            get { return Get("GlonassIcon", 10); }
        }

        public static Icon Glonass2Icon
        {
            get { return Get("Glonass2Icon", 10); }
        }

        public static Icon Glonass3Icon
        {
            get { return Get("Glonass3Icon", 10); }
        }

        public static Icon WaasSatIcon
        {
            get { return Get("WaasSatIcon", 10); }
        }

        public static Icon Waas2SatIcon
        {
            get { return Get("Waas2SatIcon", 10); }
        }

        public static Icon Waas3SatIcon
        {
            get { return Get("Waas3SatIcon", 10); }
        }

        public static Icon CompassIcon
        {
            get { return Get("CompassIcon", 10); }
        }

        public static Icon Compass2Icon
        {
            get { return Get("Compass2Icon", 10); }
        }

        public static Icon Compass3Icon
        {
            get { return Get("Compass3Icon", 10); }
        }

        public static Icon GalileoIcon
        {
            get { return Get("GalileoIcon", 10); }
        }

        public static Icon Galileo2Icon
        {
            get { return Get("Galileo2Icon", 10); }
        }

        public static Icon Galileo3Icon
        {
            get { return Get("Galileo3Icon", 10); }
        }

        public static Icon QzssIcon
        {
            get { return Get("QzssIcon", 10); }
        }

        public static Icon Qzss2Icon
        {
            get { return Get("Qzss2Icon", 10); }
        }

        public static Icon Qzss3Icon
        {
            get { return Get("Qzss3Icon", 10); }
        }
        #endregion
    }
}
