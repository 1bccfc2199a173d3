// Stand-in for Brimeto.Notelib.NLGraphics (drawing helpers). Does the real work with System.Drawing:
// unscaled drawing, colour-keyed transparent drawing, resizing, cutting regions, and writing drawing
// values (images, rectangles, font infos) to XML for the test reports. DrawTransparentImage is also
// callable as an extension of Graphics (g.DrawTransparentImage(...)), as the library calls it both ways.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;

namespace Brimeto.Notelib
{
    public static class NLGraphics
    {
        /// <summary>What a font is, as written to a test report.</summary>
        public class NLFontInfo
        {
            public NLFontInfo(Font font)
            {
                if (font != null)
                {
                    Name = font.Name;
                    Size = font.Size;
                    Style = font.Style;
                }
            }

            public string Name { get; private set; }
            public float Size { get; private set; }
            public FontStyle Style { get; private set; }
        }

        public static void DrawImage(Graphics g, NLSmartBitmap image, int x, int y)
        {
            if (image != null && image.HasImage)
            {
                image.Draw(g, x, y);
            }
        }

        /// <summary>Draws an image at its own pixel size.</summary>
        public static void DrawImage(Graphics g, Image image, int x, int y)
        {
            if (image != null)
            {
                g.DrawImage(image, new Rectangle(x, y, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
            }
        }

        /// <summary>Draws an image at its own size with one colour left out.</summary>
        public static void DrawTransparentImage(this Graphics g, Image image, int x, int y, Color transparentColor, bool stretch)
        {
            if (image != null)
            {
                DrawTransparentImage(g, image, x, y, image.Width, image.Height, transparentColor, stretch);
            }
        }

        /// <summary>Draws an image into (x, y, width, height) with one colour left out; the image is
        /// stretched to that size (stretch is kept for the device's signature).</summary>
        public static void DrawTransparentImage(this Graphics g, Image image, int x, int y, int width, int height,
            Color transparentColor, bool stretch)
        {
            if (image == null)
            {
                return;
            }
            using (ImageAttributes attr = new ImageAttributes())
            {
                if (!transparentColor.IsEmpty)
                {
                    attr.SetColorKey(transparentColor, transparentColor);
                }
                g.DrawImage(image, new Rectangle(x, y, width, height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attr);
            }
        }

        public static void DrawTransparentImage(Graphics g, NLSmartBitmap image, int x, int y, int width, int height,
            Color transparentColor, bool stretch)
        {
            if (image != null && image.HasImage)
            {
                DrawTransparentImage(g, image.InternalImage, x, y, width, height, transparentColor, stretch);
            }
        }

        /// <summary>Draws an image fitted into (x, y, width, height) keeping its aspect ratio, centred,
        /// with one colour left out.</summary>
        public static void DrawTransparentImageInFixedRatio(Graphics g, Image image, int x, int y, int width, int height,
            Color transparentColor, bool stretch)
        {
            if (image == null)
            {
                return;
            }
            Rectangle r = FitInRatio(new Rectangle(x, y, width, height), image.Size);
            DrawTransparentImage(g, image, r.X, r.Y, r.Width, r.Height, transparentColor, stretch);
        }

        public static void DrawTransparentImageInFixedRatio(Graphics g, NLSmartBitmap image, int x, int y, int width, int height,
            Color transparentColor, bool stretch)
        {
            if (image != null && image.HasImage)
            {
                DrawTransparentImageInFixedRatio(g, image.InternalImage, x, y, width, height, transparentColor, stretch);
            }
        }

        /// <summary>The largest rectangle of the source's aspect ratio that fits in dest, centred.</summary>
        public static Rectangle FitInRatio(Rectangle dest, Size source)
        {
            if (source.Width <= 0 || source.Height <= 0 || dest.Width <= 0 || dest.Height <= 0)
            {
                return dest;
            }
            double scale = Math.Min((double)dest.Width / source.Width, (double)dest.Height / source.Height);
            int w = (int)Math.Round(source.Width * scale);
            int h = (int)Math.Round(source.Height * scale);
            return new Rectangle(dest.X + (dest.Width - w) / 2, dest.Y + (dest.Height - h) / 2, w, h);
        }

        /// <summary>A new bitmap holding that part of the image (clipped to the image).</summary>
        public static Bitmap GetRegion(Image image, Rectangle region)
        {
            Rectangle r = Rectangle.Intersect(region, new Rectangle(Point.Empty, image.Size));
            Bitmap result = new Bitmap(Math.Max(1, region.Width), Math.Max(1, region.Height), PixelFormat.Format32bppArgb);
            if (r.Width > 0 && r.Height > 0)
            {
                using (Graphics g = Graphics.FromImage(result))
                {
                    g.DrawImage(image, new Rectangle(r.X - region.X, r.Y - region.Y, r.Width, r.Height), r, GraphicsUnit.Pixel);
                }
            }
            return result;
        }

        public static NLSmartBitmap GetRegion(NLSmartBitmap image, Rectangle region)
        {
            return image.GetRegion(region);
        }

        /// <summary>A new smart bitmap of the picture resized to newSize; with keepRatio the picture
        /// keeps its aspect ratio and is centred on a transparent background.</summary>
        public static NLSmartBitmap ResizePicture(NLSmartBitmap source, Size newSize, bool keepRatio)
        {
            NLSmartBitmap result = new NLSmartBitmap(newSize.Width, newSize.Height, source == null ? string.Empty : source.ID);
            if (source != null && source.HasImage)
            {
                Rectangle dest = new Rectangle(Point.Empty, newSize);
                if (keepRatio)
                {
                    dest = FitInRatio(dest, source.Size);
                }
                using (Graphics g = result.CreateGraphics())
                {
                    g.DrawImage(source.InternalImage, dest, new Rectangle(Point.Empty, source.Size), GraphicsUnit.Pixel);
                }
                result.TransparentColor = source.TransparentColor;
            }
            return result;
        }

        public static NLSmartBitmap ResizePicture(Image source, Size newSize, bool keepRatio)
        {
            using (NLSmartBitmap s = new NLSmartBitmap(source))
            {
                return ResizePicture(s, newSize, keepRatio);
            }
        }

        /// <summary>Writes a drawing value as an XML element: an image as base-64 PNG, a rectangle or
        /// point as attributes, a font info as name/size/style, anything else as its text.</summary>
        public static void WriteElementToXml(XmlWriter xmlWriter, string elementName, object value)
        {
            xmlWriter.WriteStartElement(elementName);
            if (value is NLSmartBitmap)
            {
                value = ((NLSmartBitmap)value).InternalImage;
            }
            if (value is Image)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    ((Image)value).Save(ms, ImageFormat.Png);
                    xmlWriter.WriteAttributeString("format", "png");
                    xmlWriter.WriteString(Convert.ToBase64String(ms.ToArray()));
                }
            }
            else if (value is Rectangle)
            {
                Rectangle r = (Rectangle)value;
                xmlWriter.WriteAttributeString("x", XmlConvert.ToString(r.X));
                xmlWriter.WriteAttributeString("y", XmlConvert.ToString(r.Y));
                xmlWriter.WriteAttributeString("width", XmlConvert.ToString(r.Width));
                xmlWriter.WriteAttributeString("height", XmlConvert.ToString(r.Height));
            }
            else if (value is Point)
            {
                Point p = (Point)value;
                xmlWriter.WriteAttributeString("x", XmlConvert.ToString(p.X));
                xmlWriter.WriteAttributeString("y", XmlConvert.ToString(p.Y));
            }
            else if (value is NLFontInfo)
            {
                NLFontInfo f = (NLFontInfo)value;
                xmlWriter.WriteAttributeString("name", f.Name ?? string.Empty);
                xmlWriter.WriteAttributeString("size", XmlConvert.ToString(f.Size));
                xmlWriter.WriteAttributeString("style", f.Style.ToString());
            }
            else if (value != null)
            {
                xmlWriter.WriteString(value.ToString());
            }
            xmlWriter.WriteEndElement();
        }
    }
}
