using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using Brimeto.Notelib;
using Brimeto.SCS900.Testing.API;


/// <summary>
/// This is an implementation class for the interface <see cref="ITestDisplayedString"/>
/// </summary>
internal class DisplayedString : ITestDisplayedString
{
    private static Hashtable cultureToResourceIdOrdering = new Hashtable();
    
    
    /// <summary>
    /// The smart string represented by the instance.
    /// </summary>
    private NLSmartString smartString;

    /// <summary>
    /// The culture that is used for the evaluation of <see cref="IsDirty"/>. As of me writing there is no mechanism
    /// to change this.
    /// </summary>
    private CultureInfo culture;

    /// <summary>
    /// Gets or sets the smart string.
    /// </summary>
    public NLSmartString SmartString
    {
        get { return this.smartString; }

        private set { this.smartString = value; }
    }

    private CultureInfo FilterCulture
    {
        get { return this.culture; }

        set { this.culture = value; }
    }

    internal static List<string> GetCultureStrings(CultureInfo culture)
    {
        if (culture.Name == "")
        {
            return new List<string>();
        }

        List<string> result;
        if ((result= (List<string>)cultureToResourceIdOrdering[culture.Name])==null)
        {
            result = new List<string>();
            for (int fileIdx = 1; ; fileIdx++)
            {
                string resourceIds = NLResourceSmartString.GetString("_MUI_RESOURCE_MAPPING_" + fileIdx, culture);
                if (resourceIds == null)
                {
                    break;
                }

                string[] allIdsStrings = resourceIds.Split(';');
                foreach (string thisString in allIdsStrings)
                {
                    if (thisString.Length != 0)
                    {
                        result.Add(thisString);
                    }
                }
            }
            result.Sort();
            cultureToResourceIdOrdering[culture.Name] = result;
        }
        
        return result;

    }


    /// <summary>
    /// Creates an instance of DisplayedString
    /// </summary>
    /// <param name="smartString"></param>
    public DisplayedString(NLSmartString smartString)
    {
        this.SmartString = smartString;
        this.FilterCulture = NLResourceSmartString.ResourceCulture;
    }

    /// <summary>
    /// Gets the translation for the current passed language as a string.
    /// </summary>
    /// <param name="languageToTranslateTo">Language to be translated to.</param>
    /// <returns></returns>
    public string Translate(ITestLanguage languageToTranslateTo)
    {
        return this.SmartString.ToString(languageToTranslateTo.ResourceManagerCulture);
    }

    /// <summary>
    /// Gets the US-English tranlsation of the string. This is used for logging.
    /// </summary>
    /// <returns></returns>
    public string TranslateToUSEnglish()
    {
        return this.SmartString.ToUSEnglish();
    }

    /// <summary>
    /// Gets the substrings of the current translateable sting.
    /// </summary>
    public ITestDisplayedString[] SubStrings
    {
        get
        {
            NLCompoundSmartString temp = this.SmartString as NLCompoundSmartString;
            if (temp != null)
            {
                ITestDisplayedString[] returnValue = new ITestDisplayedString[temp.SubStrings.Length + 1];
                for (int idx = 0; idx < temp.SubStrings.Length; idx++)
                {
                    returnValue[idx + 1] = new DisplayedString(temp.SubStrings[idx]);
                }

                returnValue[0] = new DisplayedString(temp.Formatter);

                return returnValue;
            }

            return null;
        }
    }

    /// <summary>
    /// Returns a value that indicates if the current instance has substrings which can be translated.
    /// </summary>
    public bool HasSubStrings
    {
        get
        {
            NLCompoundSmartString temp = this.SmartString as NLCompoundSmartString;
            if (temp != null)
            {
                return temp.SubStrings.Length > 0;
            }

            return false;
        }
    }

    /// <summary>
    /// Gets the type of the current translatable string.
    /// </summary>
    public ITestTranslationStringTypes Type
    {
        get
        {
            if (this.SmartString is NLResourceSmartString)
            {
                return ITestTranslationStringTypes.Resource;
            }

            if (this.SmartString is NLDoubleSmartString)
            {
                return ITestTranslationStringTypes.Double;
            }

            if (this.SmartString is NLFixedTextSmartString)
            {
                return ITestTranslationStringTypes.FixedText;
            }

            if (this.SmartString is NLCompoundSmartString)
            {
                return ITestTranslationStringTypes.CompoundString;
            }

            // Note that we are not recursing NLCompoundSmartStrings.
            if (this.SmartString is NLUIntSmartString)
            {
                return ITestTranslationStringTypes.UInt;
            }

            if (this.SmartString is NLIntSmartString)
            {
                return ITestTranslationStringTypes.Int;
            }

            if (this.SmartString is NLDateTimeSmartString)
            {
                return ITestTranslationStringTypes.DateTime;
            }

            return ITestTranslationStringTypes.FixedText;
        }
    }

    /// <summary>
    /// Gets the formatter used tp format the string
    /// </summary>
    public string Formatter
    {
        get
        {
            NLDoubleSmartString d = this.SmartString as NLDoubleSmartString;
            if (d != null)
            {
                return ((NLDoubleSmartString)this.SmartString).Format;
            }

            if (this.SmartString is NLDateTimeSmartString)
            {
                return ((NLDateTimeSmartString)this.SmartString).Format;
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Gets the decimal seperator used to seperate double types
    /// </summary>
    public string DecimalSeperator
    {
        get
        {
            NLDoubleSmartString d = this.SmartString as NLDoubleSmartString;
            if (d != null)
            {
                return d.DecimalText;
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Gets the value of the current translatalbe string (if its a leaf).
    /// </summary>
    public object Value
    {
        get
        {
            switch (this.Type)
            {
                case ITestTranslationStringTypes.Resource:
                    return ((NLResourceSmartString)this.SmartString).ResourceId;

                    case ITestTranslationStringTypes.FixedText:
                    return ((NLFixedTextSmartString)this.SmartString).Value;

                    case ITestTranslationStringTypes.UInt:
                    return ((NLUIntSmartString)this.SmartString).Value;

                    case ITestTranslationStringTypes.Int:
                    return ((NLIntSmartString)this.SmartString).Value;

                    case ITestTranslationStringTypes.Double:
                    return ((NLDoubleSmartString)this.SmartString).Value;

                    case ITestTranslationStringTypes.DateTime:
                    return ((NLDateTimeSmartString)this.SmartString).Value;

                    case ITestTranslationStringTypes.CompoundString:
                    DisplayedString formatter = new DisplayedString(((NLCompoundSmartString)this.SmartString).Formatter);
                    return formatter;
            }

            return this.SmartString.ToString();
        }
    }

    /// <summary>
    /// Converts the instance into its xml representation and return the XML element as a string.
    /// </summary>
    /// <param name="xmlWriter"><see cref="XmlWriter"/> that buffers the XML data of the instance.</param>
    /// <param name="elementName">XML element name to use.</param>
    public void ToXmlElement(XmlWriter xmlWriter, string elementName)
    {
        string formatter = this.Formatter;
        string decimalSeperator = this.DecimalSeperator;
        ITestTranslationStringTypes type = this.Type;
        
        string valueType;
        switch (type)
        {
                case ITestTranslationStringTypes.DateTime:
                valueType = "dateTime";
                break;

                case ITestTranslationStringTypes.Double:
                valueType = "double";
                break;

                case ITestTranslationStringTypes.FixedText:
                valueType = "fixedText";
                break;

                case ITestTranslationStringTypes.Int:
                valueType = "int";
                break;

                case ITestTranslationStringTypes.Resource:
                valueType = "resource";
                break;

                case ITestTranslationStringTypes.UInt:
                valueType = "uInt";
                break;

                case ITestTranslationStringTypes.CompoundString:
                valueType = "compoundString";
                break;

            default:
                valueType = "fixedText";
                break;
        }

        string value;
        switch (this.Type)
        {
            case ITestTranslationStringTypes.Resource:
                value = ((NLResourceSmartString)this.SmartString).ResourceId;
                break;

            case ITestTranslationStringTypes.FixedText:
                value = ((NLFixedTextSmartString)this.SmartString).Value;
                break;

            case ITestTranslationStringTypes.UInt:
                value = XmlConvert.ToString(((NLUIntSmartString)this.SmartString).Value);
                break;

            case ITestTranslationStringTypes.Int:
                value = XmlConvert.ToString(((NLIntSmartString)this.SmartString).Value);
                break;

            case ITestTranslationStringTypes.Double:
                value = XmlConvert.ToString(((NLDoubleSmartString)this.SmartString).Value);
                break;

            case ITestTranslationStringTypes.DateTime:
                value = XmlConvert.ToString(((NLDateTimeSmartString)this.SmartString).Value, "s");
                break;

            case ITestTranslationStringTypes.CompoundString:
                // handled separately
                value = ((NLCompoundSmartString)this.SmartString).Formatter.ToString();
                break;

            default:
                value = ((NLSmartString)this.SmartString).ToString();
                break;
        }
        
        string englishText = this.SmartString.ToUSEnglish();

        xmlWriter.WriteStartElement(elementName);
        xmlWriter.WriteAttributeString("type", valueType);
        xmlWriter.WriteAttributeString("isDirty", XmlConvert.ToString(this.IsDirty));

        if (!string.IsNullOrEmpty(formatter))
        {
            xmlWriter.WriteAttributeString("formatter", formatter);
        }

        if (!string.IsNullOrEmpty(decimalSeperator))
        {
            xmlWriter.WriteAttributeString("decimalseperator", decimalSeperator);
        }

        xmlWriter.WriteStartElement("value");

        // Leaf node need these attributes stored
        xmlWriter.WriteElementString("objecttype", this.SmartString.ToString());
        xmlWriter.WriteElementString("text", englishText);

        // value
        xmlWriter.WriteEndElement();

        xmlWriter.WriteElementString("translatedvalue", value);

        // These attributes make up a  compound string
        ITestDisplayedString[] children = this.SubStrings;
        if (children != null)
        {
            xmlWriter.WriteStartElement("children");
            foreach (ITestDisplayedString child in children)
            {
                child.ToXmlElement(xmlWriter, "child");
            }

            xmlWriter.WriteEndElement();
        }

        // xml node
        xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Gets a value that indicates if the current translatable string is "dirty". A dirty translatable string is
    /// one whose resource id is listed in the resource mapping of the filter culture.
    /// </summary>
    public bool IsDirty
    {
        get
        {
            return this.IsDirtySmartString(SmartString);
        }
    }

    private bool IsDirtySmartString(NLSmartString ss)
    {
        NLResourceSmartString srss = ss as NLResourceSmartString;
        if (srss != null)
        {                
            string id=((NLResourceSmartString)ss).ResourceId;
            return GetCultureStrings(this.FilterCulture).BinarySearch(id) >= 0;
        }

        NLCompoundSmartString c = ss as NLCompoundSmartString;
        if (c != null)
        {
            if (this.IsDirtySmartString(c.Formatter) == true)
            {
                return true;
            }

            foreach (NLSmartString item in c.SubStrings)
            {
                if (this.IsDirtySmartString(item) == true)
                {
                    return true;
                }
            }
        }

        return false;
    }


    /// <summary>
    /// Implicit string converter
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        if (!NLSmartString.IsNullOrEmpty(this.SmartString))
        {
            string englishText = this.SmartString.ToUSEnglish();
            string value = this.SmartString.ToString();
            if (englishText == value)
            {
                return englishText;
            }

            return string.Format(
                        "{0} [English Translation: {1}]",
                        this.SmartString.ToString(),
                        this.SmartString.ToUSEnglish());
        }

        return string.Empty;
    }
}
