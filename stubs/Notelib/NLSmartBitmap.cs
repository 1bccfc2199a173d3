// Stand-in for Brimeto.Notelib's smart bitmaps (NLSmartBitmap, NLSmartBitmapStringInfo,
// NLSmartClickableBitmap, NLBitmapRegion). Does the real work: an NLSmartBitmap wraps a real
// System.Drawing.Bitmap that is drawn, resized, cut into regions and keyed transparent.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Brimeto.Notelib
{
    /// <summary>A bitmap with an id and the text areas drawn over it.</summary>
    public class NLSmartBitmap : IDisposable
    {
        private Bitmap m_image;
        private NLSmartBitmapStringInfo[] m_strings = new NLSmartBitmapStringInfo[0];

        /// <summary>A blank bitmap of that size.</summary>
        public NLSmartBitmap(int width, int height, string id)
        {
            m_image = new Bitmap(Math.Max(1, width), Math.Max(1, height), PixelFormat.Format32bppArgb);
            ID = id ?? string.Empty;
        }

        /// <summary>A bitmap of that size filled with a colour.</summary>
        public NLSmartBitmap(int width, int height, Color fill)
            : this(width, height, string.Empty)
        {
            using (Graphics g = Graphics.FromImage(m_image))
            {
                g.Clear(fill);
            }
        }

        /// <summary>A bitmap of that size showing an image (stretched to the size).</summary>
        public NLSmartBitmap(int width, int height, Image image)
            : this(width, height, string.Empty)
        {
            if (image != null)
            {
                using (Graphics g = Graphics.FromImage(m_image))
                {
                    g.DrawImage(image, new Rectangle(0, 0, m_image.Width, m_image.Height));
                }
            }
        }

        /// <summary>The picture in a file; that colour is drawn transparent.</summary>
        public NLSmartBitmap(string fileName, Color transparentColor)
            : this(fileName, System.IO.Path.GetFileName(fileName ?? string.Empty))
        {
            TransparentColor = transparentColor;
        }

        /// <summary>The picture in a file, with an id.</summary>
        public NLSmartBitmap(string fileName, string id)
        {
            using (Image img = Image.FromFile(fileName))
            {
                m_image = new Bitmap(img);
            }
            ID = id ?? string.Empty;
        }

        /// <summary>A copy of an image, with an id.</summary>
        public NLSmartBitmap(Image image, string id)
        {
            m_image = image == null ? new Bitmap(1, 1, PixelFormat.Format32bppArgb) : new Bitmap(image);
            ID = id ?? string.Empty;
        }

        /// <summary>A copy of an image.</summary>
        public NLSmartBitmap(Image image) : this(image, string.Empty)
        {
        }

        /// <summary>A copy of another smart bitmap (image, id, strings and transparent colour).</summary>
        public NLSmartBitmap(NLSmartBitmap source)
        {
            m_image = source == null || source.m_image == null
                ? new Bitmap(1, 1, PixelFormat.Format32bppArgb)
                : new Bitmap(source.m_image);
            if (source != null)
            {
                ID = source.ID;
                TransparentColor = source.TransparentColor;
                m_strings = CloneStrings(source.m_strings);
            }
        }

        /// <summary>An image with its text areas.</summary>
        public NLSmartBitmap(Image image, string id, NLSmartBitmapStringInfo[] strings)
            : this(image, id)
        {
            m_strings = strings ?? new NLSmartBitmapStringInfo[0];
        }

        public string ID { get; set; }

        /// <summary>The colour drawn transparent by DrawTransparent without a colour (empty: none).</summary>
        public Color TransparentColor { get; set; } = Color.Empty;

        public Bitmap InternalImage
        {
            get { return m_image; }
        }

        public bool HasImage
        {
            get { return m_image != null; }
        }

        public int Width
        {
            get { return m_image == null ? 0 : m_image.Width; }
        }

        public int Height
        {
            get { return m_image == null ? 0 : m_image.Height; }
        }

        public Size Size
        {
            get { return new Size(Width, Height); }
        }

        /// <summary>The text areas of the bitmap (never null).</summary>
        public NLSmartBitmapStringInfo[] Strings
        {
            get { return m_strings; }
            set { m_strings = value ?? new NLSmartBitmapStringInfo[0]; }
        }

        public Graphics CreateGraphics()
        {
            return Graphics.FromImage(m_image);
        }

        public void Draw(Graphics g, int x, int y)
        {
            g.DrawImage(m_image, new Rectangle(x, y, Width, Height), 0, 0, Width, Height, GraphicsUnit.Pixel);
        }

        public void Draw(Graphics g, Rectangle destRect, Rectangle srcRect, GraphicsUnit unit)
        {
            g.DrawImage(m_image, destRect, srcRect, unit);
        }

        /// <summary>Draws the source part at (x, y) at its own size.</summary>
        public void Draw(Graphics g, int x, int y, Rectangle srcRect, GraphicsUnit unit)
        {
            g.DrawImage(m_image, new Rectangle(x, y, srcRect.Width, srcRect.Height), srcRect, unit);
        }

        /// <summary>Draws fitted into (x, y, width, height) keeping the aspect ratio, centred, with that
        /// colour left out.</summary>
        public void DrawTransparentInFixedRatio(Graphics g, int x, int y, int width, int height, Color transparentColor, bool stretch)
        {
            NLGraphics.DrawTransparentImageInFixedRatio(g, m_image, x, y, width, height, transparentColor, stretch);
        }

        /// <summary>Draws the source part into the destination keeping its aspect ratio, centred.</summary>
        public void DrawInFixedRatio(Graphics g, Rectangle destRect, Rectangle srcRect, GraphicsUnit unit)
        {
            g.DrawImage(m_image, NLGraphics.FitInRatio(destRect, srcRect.Size), srcRect, unit);
        }

        /// <summary>Draws with the bitmap's transparent colour (if any) left out.</summary>
        public void DrawTransparent(Graphics g, int x, int y, bool stretch)
        {
            if (TransparentColor.IsEmpty)
            {
                Draw(g, x, y);
            }
            else
            {
                NLGraphics.DrawTransparentImage(g, m_image, x, y, Width, Height, TransparentColor, stretch);
            }
        }

        /// <summary>Draws with that colour left out.</summary>
        [Obsolete("Use DrawTransparent(Graphics, int, int, bool)")]
        public void DrawTransparent(Graphics g, int x, int y, Color transparentColor, bool stretch)
        {
            NLGraphics.DrawTransparentImage(g, m_image, x, y, Width, Height, transparentColor, stretch);
        }

        /// <summary>Draws into that size with that colour left out.</summary>
        public void DrawTransparent(Graphics g, int x, int y, int width, int height, Color transparentColor, bool stretch)
        {
            NLGraphics.DrawTransparentImage(g, m_image, x, y, width, height, transparentColor, stretch);
        }

        /// <summary>A new smart bitmap holding that part of this one.</summary>
        public NLSmartBitmap GetRegion(Rectangle region)
        {
            return new NLSmartBitmap(NLGraphics.GetRegion(m_image, region), ID);
        }

        /// <summary>Adds this bitmap, at the list's image size, to an image list.</summary>
        public void AddToImageList(ImageList imageList)
        {
            imageList.Images.Add(new Bitmap(m_image, imageList.ImageSize));
        }

        public void Dispose()
        {
            if (m_image != null)
            {
                m_image.Dispose();
                m_image = null;
            }
        }

        public override string ToString()
        {
            return ID;
        }

        internal static NLSmartBitmapStringInfo[] CloneStrings(NLSmartBitmapStringInfo[] strings)
        {
            if (strings == null)
            {
                return new NLSmartBitmapStringInfo[0];
            }
            NLSmartBitmapStringInfo[] copy = new NLSmartBitmapStringInfo[strings.Length];
            for (int i = 0; i < strings.Length; i++)
            {
                copy[i] = strings[i] == null ? null : strings[i].ScaleRect(1.0);
            }
            return copy;
        }
    }

    /// <summary>A text area of a smart bitmap: where the text goes, how it is aligned, its size and colour.</summary>
    public class NLSmartBitmapStringInfo
    {
        public enum FontSizes
        {
            Small,
            Medium,
            Large
        }

        public enum TextColors
        {
            Black,
            White,
            Gray,
            Yellow
        }

        public NLSmartBitmapStringInfo()
        {
            StringValue = NLSmartString.Empty;
        }

        public NLSmartBitmapStringInfo(Rectangle rectangle, NLSmartString stringValue, StringAlignment alignment,
            StringAlignment lineAlignment, FontSizes fontSize, TextColors textColor)
        {
            Rectangle = rectangle;
            StringValue = stringValue ?? NLSmartString.Empty;
            AlignmentType = alignment;
            LineAlignmentType = lineAlignment;
            FontSize = fontSize;
            TextColor = textColor;
        }

        public Rectangle Rectangle { get; set; }
        public NLSmartString StringValue { get; set; }
        public StringAlignment AlignmentType { get; set; }
        public StringAlignment LineAlignmentType { get; set; }
        public FontSizes FontSize { get; set; }
        public TextColors TextColor { get; set; }

        /// <summary>A copy whose rectangle is scaled by the factor.</summary>
        public NLSmartBitmapStringInfo ScaleRect(double factor)
        {
            Rectangle r = Rectangle;
            return new NLSmartBitmapStringInfo(
                new Rectangle((int)(r.X * factor), (int)(r.Y * factor), (int)(r.Width * factor), (int)(r.Height * factor)),
                StringValue, AlignmentType, LineAlignmentType, FontSize, TextColor);
        }
    }

    /// <summary>A clickable area of a smart bitmap: its images, the pushed image and where it sits.</summary>
    public class NLBitmapRegion
    {
        public NLBitmapRegion(NLSmartBitmap pushedBitmap, NLSmartBitmap[] bitmaps, Point regionPos,
            int initialBitmapIndex, bool isClickEnabled)
        {
            PushedBitmap = pushedBitmap;
            Bitmaps = bitmaps ?? new NLSmartBitmap[0];
            RegionPos = regionPos;
            InitialBitmapIndex = initialBitmapIndex;
            IsClickEnabled = isClickEnabled;
        }

        public NLSmartBitmap PushedBitmap { get; private set; }
        public NLSmartBitmap[] Bitmaps { get; private set; }
        public Point RegionPos { get; private set; }
        public int InitialBitmapIndex { get; private set; }
        public bool IsClickEnabled { get; private set; }

        /// <summary>The image the region shows first.</summary>
        public NLSmartBitmap InitialBitmap
        {
            get
            {
                return InitialBitmapIndex >= 0 && InitialBitmapIndex < Bitmaps.Length ? Bitmaps[InitialBitmapIndex] : null;
            }
        }
    }

    /// <summary>A smart bitmap with clickable regions.</summary>
    public class NLSmartClickableBitmap : NLSmartBitmap
    {
        public NLSmartClickableBitmap(Image image, string id, NLSmartBitmapStringInfo[] strings, NLBitmapRegion[] regions)
            : base(image, id, strings)
        {
            BitmapRegions = regions ?? new NLBitmapRegion[0];
        }

        public NLBitmapRegion[] BitmapRegions { get; private set; }
    }
}
