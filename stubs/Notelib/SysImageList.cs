// Stand-in for UseSysImageList (the shell's system image list through SHGetFileInfo on Windows).
// Does the work managed: a real ImageList with a drawn folder icon and a drawn file icon, and fixed
// type names ("File folder", "TXT File", "File") so listings sort the same on every machine.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace UseSysImageList
{
    public enum SysImageListSize
    {
        largeIcons = 0,
        smallIcons = 1,
        extraLargeIcons = 2
    }

    public class SysImageList : IDisposable
    {
        public const int FolderIconIndex = 0;
        public const int FileIconIndex = 1;

        private readonly ImageList m_imageList;

        public SysImageList(SysImageListSize size)
        {
            int px = size == SysImageListSize.smallIcons ? 16 : size == SysImageListSize.largeIcons ? 32 : 48;
            m_imageList = new ImageList();
            m_imageList.ImageSize = new Size(px, px);
            m_imageList.ColorDepth = ColorDepth.Depth32Bit;
            m_imageList.Images.Add(DrawFolder(px));
            m_imageList.Images.Add(DrawFile(px));
        }

        public ImageList ImageList
        {
            get { return m_imageList; }
        }

        /// <summary>The icon index for a path: the folder icon for a folder, else the file icon.</summary>
        public int IconIndex(string path, bool forceLoadFromDisk)
        {
            // In this stub, forceLoadFromDisk is ignored, and every path that is not an existing
            // folder gets index 1, whether or not it exists. The shell's system image list, read
            // through SHGetFileInfo, gives each file type its own icon index.
            if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
            {
                return FolderIconIndex;
            }
            return FileIconIndex;
        }

        /// <summary>The type name of a path as the shell shows it.</summary>
        public static string SHGetFileType(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "File";
            }
            if (Directory.Exists(path))
            {
                return "File folder";
            }
            string ext = Path.GetExtension(path);
            if (string.IsNullOrEmpty(ext) || ext == ".")
            {
                return "File";
            }
            return ext.Substring(1).ToUpperInvariant() + " File";
        }

        public void Dispose()
        {
            m_imageList.Dispose();
        }

        private static Bitmap DrawFolder(int px)
        {
            Bitmap b = new Bitmap(px, px);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.Transparent);
                int tab = Math.Max(2, px / 3);
                g.FillRectangle(Brushes.Goldenrod, 1, px / 5, tab, px / 6 + 1);
                g.FillRectangle(Brushes.Gold, 1, px / 4 + 1, px - 2, px - px / 4 - 3);
                g.DrawRectangle(Pens.DarkGoldenrod, 1, px / 4 + 1, px - 3, px - px / 4 - 4);
            }
            return b;
        }

        private static Bitmap DrawFile(int px)
        {
            Bitmap b = new Bitmap(px, px);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.Transparent);
                Rectangle r = new Rectangle(px / 5, 1, px - 2 * (px / 5), px - 3);
                g.FillRectangle(Brushes.White, r);
                g.DrawRectangle(Pens.Gray, r);
                for (int y = r.Top + px / 4; y < r.Bottom - 1; y += Math.Max(2, px / 6))
                {
                    g.DrawLine(Pens.LightGray, r.Left + 2, y, r.Right - 2, y);
                }
            }
            return b;
        }
    }

    public static class SysImageListHelper
    {
        public static void SetListViewImageList(ListView listView, SysImageList imageList, bool forLargeIcons)
        {
            if (listView == null || imageList == null)
            {
                return;
            }
            if (forLargeIcons)
            {
                listView.LargeImageList = imageList.ImageList;
            }
            else
            {
                listView.SmallImageList = imageList.ImageList;
            }
        }

        public static void ClearListViewImageList(ListView listView)
        {
            if (listView != null)
            {
                listView.SmallImageList = null;
                listView.LargeImageList = null;
            }
        }
    }
}
