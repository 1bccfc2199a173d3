// Stand-in for Brimeto.Notelib's smart strings (NLSmartString and its kinds, INLFormattableSmartString).
// Does the real work: each smart string holds its value and formats it for a culture; resource strings
// are looked up in the resource managers registered with NLResourceSmartString (falling back to the
// default text given, then to the resource id).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace Brimeto.Notelib
{
    /// <summary>Anything that can give a smart string.</summary>
    public interface INLFormattableSmartString
    {
        NLSmartString ToSmartString();
    }

    /// <summary>A string whose text is formed when it is shown, in the culture asked for.</summary>
    public abstract class NLSmartString : INLFormattableSmartString
    {
        public static readonly NLSmartString Empty = new NLFixedTextSmartString(string.Empty);

        public static NLSmartString FromFixedText(string text)
        {
            return new NLFixedTextSmartString(text ?? string.Empty);
        }

        public static bool IsNullOrEmpty(NLSmartString s)
        {
            return s == null || s.IsEmpty();
        }

        public static string SafeToString(NLSmartString s)
        {
            return s == null ? string.Empty : s.ToString();
        }

        public virtual bool IsEmpty()
        {
            return string.IsNullOrEmpty(ToString(CultureInfo.InvariantCulture));
        }

        public string ToUSEnglish()
        {
            return ToString(CultureInfo.GetCultureInfo("en-US"));
        }

        public abstract string ToString(CultureInfo culture);

        public override string ToString()
        {
            return ToString(NLResourceSmartString.ResourceCulture ?? CultureInfo.CurrentUICulture);
        }

        public NLSmartString ToSmartString()
        {
            return this;
        }

        /// <summary>Smart strings are equal when they hold the same text.</summary>
        public override bool Equals(object obj)
        {
            return obj is INLFormattableSmartString other && other.ToSmartString() is NLSmartString s && s.ToString() == ToString();
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        /// <summary>The comparison the callers write (a smart string or a choice against a smart string): by text.</summary>
        public static bool operator ==(INLFormattableSmartString a, NLSmartString b)
        {
            return a is null ? b is null : a.ToSmartString() is NLSmartString s && s.Equals(b);
        }

        public static bool operator !=(INLFormattableSmartString a, NLSmartString b)
        {
            return !(a == b);
        }

        public static implicit operator string(NLSmartString s)
        {
            return s == null ? null : s.ToString();
        }
    }

    /// <summary>A fixed, untranslated text.</summary>
    public class NLFixedTextSmartString : NLSmartString
    {
        public NLFixedTextSmartString(string value)
        {
            Value = value ?? string.Empty;
        }

        public string Value { get; private set; }

        public override bool IsEmpty()
        {
            return Value.Length == 0;
        }

        public override string ToString(CultureInfo culture)
        {
            return Value;
        }
    }

    /// <summary>A text taken from the string resources by its id.</summary>
    public class NLResourceSmartString : NLSmartString
    {
        private static readonly List<ResourceManager> s_managers = new List<ResourceManager>();
        private readonly string m_defaultText;

        public NLResourceSmartString(string resourceId) : this(resourceId, null)
        {
        }

        public NLResourceSmartString(string resourceId, string defaultText)
        {
            ResourceId = resourceId ?? string.Empty;
            m_defaultText = defaultText;
        }

        /// <summary>The culture in which resource strings are shown (the display language).</summary>
        public static CultureInfo ResourceCulture { get; set; } = CultureInfo.CurrentUICulture;

        public string ResourceId { get; private set; }

        /// <summary>Adds a resource manager in which resource strings are looked up.</summary>
        public static void RegisterResourceManager(ResourceManager manager)
        {
            if (manager != null && !s_managers.Contains(manager))
            {
                s_managers.Add(manager);
            }
        }

        /// <summary>The resource string of that id in that culture, or null when there is none.</summary>
        public static string GetString(string resourceId, CultureInfo culture)
        {
            foreach (ResourceManager manager in s_managers)
            {
                try
                {
                    string s = manager.GetString(resourceId, culture);
                    if (s != null)
                    {
                        return s;
                    }
                }
                catch (MissingManifestResourceException)
                {
                }
            }
            return null;
        }

        public override bool IsEmpty()
        {
            return ResourceId.Length == 0 && string.IsNullOrEmpty(m_defaultText);
        }

        public override string ToString(CultureInfo culture)
        {
            return GetString(ResourceId, culture) ?? m_defaultText ?? ResourceId;
        }
    }

    /// <summary>A double shown with a .NET format string and a decimal separator.</summary>
    public class NLDoubleSmartString : NLSmartString
    {
        public NLDoubleSmartString(double value) : this(value, "F3")
        {
        }

        public NLDoubleSmartString(double value, string format) : this(value, format, null)
        {
        }

        public NLDoubleSmartString(double value, string format, string decimalText)
        {
            Value = value;
            Format = format ?? string.Empty;
            DecimalText = decimalText;
        }

        public double Value { get; private set; }
        public string Format { get; private set; }
        public string DecimalText { get; private set; }

        public override bool IsEmpty()
        {
            return false;
        }

        public override string ToString(CultureInfo culture)
        {
            if (string.IsNullOrEmpty(DecimalText))
            {
                return Value.ToString(Format, culture);
            }
            NumberFormatInfo nfi = (NumberFormatInfo)(culture ?? CultureInfo.InvariantCulture).NumberFormat.Clone();
            nfi.NumberDecimalSeparator = DecimalText;
            return Value.ToString(Format, nfi);
        }
    }

    /// <summary>An int shown in the culture.</summary>
    public class NLIntSmartString : NLSmartString
    {
        public NLIntSmartString(int value)
        {
            Value = value;
        }

        public int Value { get; private set; }

        public override bool IsEmpty()
        {
            return false;
        }

        public override string ToString(CultureInfo culture)
        {
            return Value.ToString(culture);
        }
    }

    /// <summary>An unsigned int shown in the culture.</summary>
    public class NLUIntSmartString : NLSmartString
    {
        public NLUIntSmartString(uint value)
        {
            Value = value;
        }

        public uint Value { get; private set; }

        public override bool IsEmpty()
        {
            return false;
        }

        public override string ToString(CultureInfo culture)
        {
            return Value.ToString(culture);
        }
    }

    /// <summary>A date and time shown with a .NET format string.</summary>
    public class NLDateTimeSmartString : NLSmartString
    {
        public NLDateTimeSmartString(DateTime value) : this(value, "G")
        {
        }

        public NLDateTimeSmartString(DateTime value, string format)
        {
            Value = value;
            Format = format ?? string.Empty;
        }

        public DateTime Value { get; private set; }
        public string Format { get; private set; }

        public override bool IsEmpty()
        {
            return false;
        }

        public override string ToString(CultureInfo culture)
        {
            return Value.ToString(Format, culture);
        }
    }

    /// <summary>A composite format ("{0} of {1}") whose formatter and arguments are smart strings.</summary>
    public class NLCompoundSmartString : NLSmartString
    {
        public NLCompoundSmartString(NLSmartString formatter, params NLSmartString[] subStrings)
        {
            Formatter = formatter ?? Empty;
            SubStrings = subStrings ?? new NLSmartString[0];
        }

        public NLSmartString Formatter { get; private set; }
        public NLSmartString[] SubStrings { get; private set; }

        /// <summary>A compound string of a fixed-text formatter and its arguments.</summary>
        public static NLCompoundSmartString ConvertFixedText(string formatter, params NLSmartString[] subStrings)
        {
            return new NLCompoundSmartString(FromFixedText(formatter), subStrings);
        }

        public override bool IsEmpty()
        {
            return Formatter.IsEmpty() && SubStrings.Length == 0;
        }

        public override string ToString(CultureInfo culture)
        {
            string format = Formatter.ToString(culture);
            object[] args = new object[SubStrings.Length];
            for (int i = 0; i < args.Length; i++)
            {
                args[i] = SubStrings[i] == null ? string.Empty : SubStrings[i].ToString(culture);
            }
            try
            {
                return string.Format(culture, format, args);
            }
            catch (FormatException)
            {
                // a format naming more arguments than given: fill what there is, leave the rest empty
                int max = -1;
                System.Text.RegularExpressions.MatchCollection ms =
                    System.Text.RegularExpressions.Regex.Matches(format, @"\{(\d+)");
                foreach (System.Text.RegularExpressions.Match m in ms)
                {
                    max = Math.Max(max, int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture));
                }
                object[] padded = new object[Math.Max(max + 1, args.Length)];
                for (int i = 0; i < padded.Length; i++)
                {
                    padded[i] = i < args.Length ? args[i] : string.Empty;
                }
                try
                {
                    return string.Format(culture, format, padded);
                }
                catch (FormatException)
                {
                    return format;
                }
            }
        }
    }
}
