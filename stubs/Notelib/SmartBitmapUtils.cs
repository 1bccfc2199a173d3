// Stand-in for Brimeto.Notelib.SmartBitmapUtils (resizing smart bitmaps). Does the real work:
// every overload returns a new NLSmartBitmap drawn from the source at the new size.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Brimeto.Notelib
{
    public static class SmartBitmapUtils
    {
        /// <summary>The scale of this screen against the layout the images were drawn for (VGA = 1.0);
        /// the one-argument ResizeBitmap scales by it. Set by the host.</summary>
        public static double ScaleFactor { get; set; } = 1.0;

        /// <summary>The bitmap scaled by ScaleFactor (the same object when the factor is 1).</summary>
        public static NLSmartBitmap ResizeBitmap(NLSmartBitmap source)
        {
            if (source == null || ScaleFactor == 1.0)
            {
                return source;
            }
            return ResizeBitmap(source, (int)Math.Round(source.Width * ScaleFactor), (int)Math.Round(source.Height * ScaleFactor));
        }

        public static NLSmartBitmap ResizeBitmap(NLSmartBitmap source, int newWidth, int newHeight)
        {
            return ResizeBitmap(source, newWidth, newHeight, false);
        }

        public static NLSmartBitmap ResizeBitmap(NLSmartBitmap source, int newWidth, int newHeight, bool disposeOfOriginal)
        {
            return ResizeBitmap(source, newWidth, newHeight, disposeOfOriginal, false, Color.Transparent);
        }

        public static NLSmartBitmap ResizeBitmap(NLSmartBitmap source, int newWidth, int newHeight, bool disposeOfOriginal,
            bool shouldCenterSource, Color backgroundColor)
        {
            NLSmartBitmapStringInfo[] strings = null;
            if (source != null && source.Width > 0 && source.Height > 0)
            {
                strings = ScaleStrings(source.Strings, (double)newWidth / source.Width, (double)newHeight / source.Height);
            }
            return ResizeBitmap(source, newWidth, newHeight, disposeOfOriginal, shouldCenterSource, backgroundColor, strings, false);
        }

        /// <summary>A new bitmap of the new size on the background colour: the source stretched to it, or
        /// (shouldCenterSource) fitted keeping its aspect ratio and centred. The text areas given are put on
        /// it; with drawTransparent the background colour is the new bitmap's transparent colour.</summary>
        public static NLSmartBitmap ResizeBitmap(NLSmartBitmap source, int newWidth, int newHeight, bool disposeOfOriginal,
            bool shouldCenterSource, Color backgroundColor, NLSmartBitmapStringInfo[] strings, bool drawTransparent)
        {
            if (source == null)
            {
                return null;
            }
            NLSmartBitmap result = new NLSmartBitmap(newWidth, newHeight, source.ID);
            using (Graphics g = result.CreateGraphics())
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.Clear(backgroundColor);
                if (source.HasImage)
                {
                    Rectangle dest = new Rectangle(0, 0, result.Width, result.Height);
                    if (shouldCenterSource)
                    {
                        dest = NLGraphics.FitInRatio(dest, source.Size);
                    }
                    if (!source.TransparentColor.IsEmpty)
                    {
                        NLGraphics.DrawTransparentImage(g, source.InternalImage, dest.X, dest.Y, dest.Width, dest.Height, source.TransparentColor, true);
                    }
                    else
                    {
                        g.DrawImage(source.InternalImage, dest); // (libgdiplus' source-rectangle overload does not widen a picture kept at its height)
                    }
                }
            }
            result.Strings = strings ?? NLSmartBitmap.CloneStrings(source.Strings);
            result.TransparentColor = drawTransparent ? backgroundColor : source.TransparentColor;
            if (disposeOfOriginal)
            {
                source.Dispose();
            }
            return result;
        }

        private static NLSmartBitmapStringInfo[] ScaleStrings(NLSmartBitmapStringInfo[] strings, double sx, double sy)
        {
            NLSmartBitmapStringInfo[] copy = new NLSmartBitmapStringInfo[strings.Length];
            for (int i = 0; i < strings.Length; i++)
            {
                NLSmartBitmapStringInfo s = strings[i];
                if (s == null)
                {
                    continue;
                }
                Rectangle r = s.Rectangle;
                copy[i] = new NLSmartBitmapStringInfo(
                    new Rectangle((int)(r.X * sx), (int)(r.Y * sy), (int)(r.Width * sx), (int)(r.Height * sy)),
                    s.StringValue, s.AlignmentType, s.LineAlignmentType, s.FontSize, s.TextColor);
            }
            return copy;
        }
    }
}
