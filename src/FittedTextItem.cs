/*
 * Records a piece of text placed in a screen rectangle, together with its font and whether its
 * measured size fits inside that rectangle, and can write all of this out as XML. Callers pass a
 * measured size to one of the two fitting factories, which compare it with the area's width and
 * height and pass the verdict to Create, the only route to the private constructor.
 */
using System.Drawing;
using Brimeto.Notelib;
using Brimeto.SCS900.Testing.API;

internal class FittedTextItem : ITestDisplayedStringItem
{
    public ITestDisplayedString DisplayedText { get; private set; }

    public Rectangle DisplayArea { get; private set; }

    private Brimeto.Notelib.NLGraphics.NLFontInfo FontInfo { get; set; }

    public bool DoesTextFit { get; private set; }

    public string FontName
    {
        get
        {
            return FontInfo.Name;
        }
    }

    public FontStyle FontStyle
    {
        get
        {
            return FontInfo.Style;
        }
    }

    public float FontSize
    {
        get
        {
            return FontInfo.Size;
        }
    }

    private FittedTextItem(NLSmartString text, Rectangle area, Font font, bool textFits)
    {
        DisplayedText = new DisplayedString(text);
        FontInfo = new Brimeto.Notelib.NLGraphics.NLFontInfo(font);
        DisplayArea = area;
        DoesTextFit = textFits;
    }

    public static FittedTextItem CreateFittingSizeF(NLSmartString text, Rectangle area, Font font, SizeF textMeasure)
    {
        // Each measured dimension is truncated toward zero before the comparison, so a width of
        // 100.7 counts as 100 and still fits an area 100 wide; both width and height must fit.
        bool doesTextFit = (int)textMeasure.Width <= area.Width && (int)textMeasure.Height <= area.Height;
        return Create(text, area, font, doesTextFit);
    }

    public static FittedTextItem CreateFittingSize(NLSmartString text, Rectangle area, Font font, Size textMeasure)
    {
        // This is the same test with integer sizes, so nothing is truncated, and a size equal to
        // the area counts as fitting.
        bool doesTextFit = textMeasure.Width <= area.Width && textMeasure.Height <= area.Height;
        return Create(text, area, font, doesTextFit);
    }

    public static FittedTextItem Create(NLSmartString text, Rectangle area, Font font, bool textFits)
    {
        return new FittedTextItem(text, area, font, textFits);
    }

    public void ToXmlElement(System.Xml.XmlWriter xmlWriter, string elementName)
    {
        xmlWriter.WriteStartElement(elementName);
        // XmlConvert writes the flag as lowercase true or false.
        xmlWriter.WriteAttributeString("DoesTextFit", System.Xml.XmlConvert.ToString(DoesTextFit));
        Brimeto.Notelib.NLGraphics.WriteElementToXml(xmlWriter, "FontInfo", FontInfo);
        Brimeto.Notelib.NLGraphics.WriteElementToXml(xmlWriter, "DisplayArea", DisplayArea);
        DisplayedText.ToXmlElement(xmlWriter, "DisplayedText");
        xmlWriter.WriteEndElement();
    }

    public override string ToString()
    {
        if (DisplayedText != null)
        {
            return DisplayedText.ToString();
        }
        else
        {
            return base.ToString(); 
        }
    }
}
