using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Brimeto.SCS900.UI.VGA {
    /// <summary>
    /// Static class container for useful string drawing functions.
    /// 
    /// Consider using this object when drawing Cf style text.
    /// </summary>
    public static class CFString {

        /// <summary>
        /// This method draws the String with the given font.
        /// </summary>
        /// <param name="g">Graphics to draw on</param>
        /// <param name="drawingToScreen">Indicates if canvas is the screen</param>
        /// <param name="text">String to draw</param> 
        /// <param name="font">Font to draw text</param>
        /// <param name="color">Color of the text</param>
        /// <param name="textRect">Rect to draw the text</param>
        /// <param name="isMultiLine">If the text consists of 2 or more lines</param> 
        public static void DrawCenteredString(Graphics g, bool drawingToScreen, string text, Font font, SolidBrush color,
                                               Rectangle textRect, bool isMultiLine) {

            VGATextDrawerFlags flags = VGATextDrawerFlags.CenterAlignment;
            if(isMultiLine) {
                flags |= VGATextDrawerFlags.VertCenter;
            } else {
                flags |= VGATextDrawerFlags.SingleLine;
            }

            DrawString(g, drawingToScreen, text, font, color, textRect, flags);
        }
        /// <summary>
        /// This method draws the string.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="drawingToScreen"></param>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <param name="color"></param>
        /// <param name="textRect"></param>
        /// <param name="flags"></param>
        public static void DrawString(Graphics g, bool drawingToScreen, string text, Font font, SolidBrush color,
                                      Rectangle textRect, VGATextDrawerFlags flags) {

            MainUIClass.TextDrawer.DrawText(g, drawingToScreen, text, font, textRect, color, flags);
        }
        /// <summary>
        /// Measures a string on a control with without multi-line option.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="font"></param>
        /// <param name="text"></param>
        /// <param name="rect"></param>
        /// <returns></returns> 
        public static Size MeasureString(Control control, Font font, string text, Rectangle rect, bool isMultiLine) {
            return MeasureString(BaseUIControlFactory.Instance.ControlGraphics, control is TextBox, font, text, rect, isMultiLine);
        }
        /// <summary>
        /// Measures a string on a control with font and without multi-line option.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="text"></param>
        /// <param name="rect"></param>
        /// <returns></returns> 
        public static Size MeasureString(Control control, string text, Rectangle rect, bool isMultiLine) {
            return MeasureString(control, control.Font, text, rect, isMultiLine);
        }
        /// <summary>
        /// Measures a string on a drawing surface.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="isTextBox"></param>
        /// <param name="font"></param>
        /// <param name="text"></param>
        /// <param name="rect"></param>
        /// <param name="isMultiLine"></param>
        /// <returns></returns>
        public static Size MeasureString(Graphics g, bool isTextBox, Font font, string text, Rectangle rect, bool isMultiLine) {
            return MeasureString(g, true, isTextBox, font, text, rect, isMultiLine);
        }
        /// <summary>
        /// This method measures a string on a drawing surface.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="drawingToScreen"></param>
        /// <param name="isTextBox"></param>
        /// <param name="font"></param>
        /// <param name="text"></param>
        /// <param name="rect"></param>
        /// <param name="isMultiLine"></param>
        /// <returns></returns>
        public static Size MeasureString(Graphics g, bool drawingToScreen, bool isTextBox, Font font, string text, Rectangle rect, bool isMultiLine) {
            if(string.IsNullOrEmpty(text)) {
                return new Size(0,0);
            }

            VGATextDrawerFlags flags = VGATextDrawerFlags.LeftAlignment;  
            if (!isMultiLine) {
                flags |= VGATextDrawerFlags.SingleLine;
            }
            if(isTextBox) {
                flags |= VGATextDrawerFlags.TextBoxControl;
            }

            return MainUIClass.TextDrawer.MeasureText(g, drawingToScreen, text, font, rect.Size, flags);
        }

        /// <summary>
        /// This method measures a string on a drawing surface.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="isTextBox"></param>
        /// <param name="font"></param>
        /// <param name="textItems"></param>
        /// <param name="rect"></param>
        /// <param name="isMultiLine"></param>
        /// <param name="callback"> Call back function with textItem and measured size</param>
        public static void MeasureStrings(Graphics g, bool drawingToScreen, bool isTextBox, Font font, IEnumerable<object> textItems, 
                                            Rectangle rect, bool isMultiLine, Action<object, Size> callback) {
            
            VGATextDrawerFlags flags = VGATextDrawerFlags.LeftAlignment;
            if(!isMultiLine) {
                flags |= VGATextDrawerFlags.SingleLine;
            }
            if(isTextBox) {
                flags |= VGATextDrawerFlags.TextBoxControl;
            }
            MainUIClass.TextDrawer.MeasureTextItems(g, drawingToScreen, textItems, font, rect.Size, flags, (textStr, size) => { callback(textStr, size); });

        }

        /// <summary>
        /// helpers for converting between Rect and RectF
        /// </summary>
        /// <param name="rectangleF"></param>
        /// <returns></returns>
        public static Rectangle ToRectange(RectangleF rectangleF) {
            int x = (int)Math.Round(rectangleF.X);
            int y = (int)Math.Round(rectangleF.Y);
            int width = (int)Math.Round(rectangleF.Width);
            int height = (int)Math.Round(rectangleF.Height);

            return new Rectangle(x, y, width, height);
        }

        /// <summary>
        /// helpers for converting between RectF and Rect
        /// </summary>
        /// <param name="rectangle"></param>
        /// <returns></returns>
        public static RectangleF ToRectangeF(Rectangle rectangle) {
            float x = (float)rectangle.X;
            float y = (float)rectangle.Y;
            float width = (float)rectangle.Width;
            float height = (float)rectangle.Height;

            return new RectangleF(x, y, width, height);
        }

        public static Size MeasureString(Graphics g, Font font, string text) {
            return MeasureString(g, false, font, text, new System.Drawing.Rectangle(0, 0, 10000, 10000), false);
        }

        /// <summary>
        /// Formats a (translated) format string with its arguments, in the current culture.
        /// </summary>
        public static string Format(string format, params object[] args) {
            return String.Format(System.Globalization.CultureInfo.CurrentCulture, format, args);
        }

        internal static bool IsPunctuationChar(char b) {
            return Char.IsPunctuation( b );
        }

        public static string WrapText(Graphics g, string text, Font font, ref Rectangle drawRect, StringFormat format) {
            bool needsWrapping = false;
            if (string.IsNullOrEmpty(text)) {
                return text;
            }

            text = text.TrimEnd(null);
            text = text.Replace("\r\n", "\n");

            if ((format.FormatFlags & StringFormatFlags.NoWrap) == 0) {
                if (!BaseUIControlFactory.Instance.UISettings.FontWrapsToSpaces) {
                    format.FormatFlags = format.FormatFlags | StringFormatFlags.NoWrap;
                }
                needsWrapping = true;
            }

            SizeF size = g.MeasureString(text, font);
            if (!needsWrapping || size.Width <= (float)drawRect.Width) {
                drawRect = new Rectangle(drawRect.X, drawRect.Y, (int)size.Width, (int)size.Height);
                return text;
            }

            bool contained = text.IndexOf("\r\n") >= 0;
            if (contained) {
                text.Replace("\r\n", "\n");
            }

            //
            // TSW-10422: We may need to split the string by word boundary.
            //
            bool wasSplitByWordBoundary = false;
            string wordBoundaryString = string.Empty;//building wordbound string according to the screen size
            bool lineWasSplit = false;

            while (text.Length > 0) {
                if (text[0] == '\n') {
                    wordBoundaryString += '\n';
                    text = text.Substring(1);
                    continue;
                }
                if (IsPunctuationChar(text[0]) && lineWasSplit && wordBoundaryString.Length>2) {//This is to avoid a orphaned punctuation at the beginning of next line(TSW 10628)
                    if (text.Length < 2 || !IsPunctuationChar(text[1])) {
                        char temp = wordBoundaryString[wordBoundaryString.Length - 2];
                        wordBoundaryString = wordBoundaryString.Substring(0, wordBoundaryString.Length - 2);
                        wordBoundaryString += '\n';
                        wordBoundaryString += temp;
                    }                    
                }
                
                int nRetIndexOfLinebreak = text.IndexOf('\n');
                string ret = nRetIndexOfLinebreak >= 0 ? text.Substring(0, nRetIndexOfLinebreak) : text;
                string retBackup = ret;
                lineWasSplit = false;

                while (true) {
                    size = g.MeasureString(ret, font);
                    if (size.Width <= (float)drawRect.Width) {
                        break;
                    }

                    wasSplitByWordBoundary = true;
                    lineWasSplit = true;

                    if (BaseUIControlFactory.Instance.UISettings.FontWrapsToSpaces) {
                        // chop any white space past the end.
                        while (ret.Length > 0 && Char.IsWhiteSpace(ret[ret.Length - 1])) {
                            ret = ret.Substring(0, ret.Length - 1);
                        }
                        // chop part of word until white space or no more string.
                        while (ret.Length > 0 && !Char.IsWhiteSpace(ret[ret.Length - 1])) {
                            ret = ret.Substring(0, ret.Length - 1);
                        }
                    } else {
                        // chop a character off the end.
                        ret = ret.Substring(0, ret.Length - 1);
                    }

                    if (ret.Length == 0) {
                        ret = retBackup;
                        lineWasSplit = false;
                        break;
                    }
                }
                wordBoundaryString += ret;
                if (lineWasSplit) {
                    wordBoundaryString += '\n';
                }
                
                text = text.Substring(ret.Length);
            }
            if (wasSplitByWordBoundary) {
                size = g.MeasureString(wordBoundaryString, font);
                drawRect = new Rectangle(drawRect.X, drawRect.Y, (int)size.Width, (int)size.Height);
            }

            if (contained) {
                wordBoundaryString.Replace("\n", "\r\n");
            }
            
            return wordBoundaryString;
        }
    }
}
