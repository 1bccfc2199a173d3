// Stands in for the host's number formatting (Brimeto.SCS900.Framework.Converter).
// Does the real work: each formatter turns an internal value (metres, radians, a slope ratio,
// degrees Celsius, millibar) into the text shown for the current display unit and precision, and parses such
// text back (with or without its unit), throwing FormatException when the text is not a number.
using System;
using System.Globalization;
using Brimeto.Notelib;
using Brimeto.Notelib.Units;

namespace Brimeto.SCS900.Framework.Converter
{
    /// <summary>What a number is; flags may be OR-ed (a kind plus modifiers).</summary>
    [Flags]
    public enum DoubleFormatTypes
    {
        eDefault = 0,
        Distance = 0x1,
        DistanceWithDecimals = 0x2,
        Distance2Digit = 0x4,
        ElevationWithDecimalsAndUnits = 0x8,
        HeightDoubleFormat = 0x10,
        CoordsDoubleFormatNoM = 0x20,
        CutFillFormat = 0x40,
        LockcodeDoubleFormat = 0x80,
        AlwaysDisplay2Precision = 0x100,
        Degree = 0x200,
        Percentage = 0x400,
        RatioValueAngleType = 0x800,
        TEMPERATURE = 0x1000,
        DIRECTION = 0x2000,
        PRESSURE = 0x4000
    }

    /// <summary>The linear units distances are shown in.</summary>
    public enum LinearDisplayUnits
    {
        Meters,
        InternationalFeet,
        USSurveyFeet
    }

    /// <summary>Formats and parses one kind of number.</summary>
    public interface IDoubleFormatter
    {
        NLSmartString ToString(double value);
        NLSmartString ToString(double value, bool showUnits);
        NLSmartString ToString(double value, bool showUnits, bool showPlusSign);
        NLSmartString ToString(double value, bool showUnits, bool showPlusSign, int precision);
        /// <summary>The internal value of the text; throws FormatException when it is not a number.</summary>
        double FromString(string text);
    }

    /// <summary>Display settings shared by all formatters.</summary>
    public class FormatSettings
    {
        public FormatSettings()
        {
            DefaultAngleDisplayUnit = AngleUnits.Degrees;
            DistanceUnit = LinearDisplayUnits.Meters;
            DistancePrecision = 3;
            AnglePrecision = 4;
            PercentPrecision = 2;
            RatioPrecision = 3;
            TemperaturePrecision = 1;
            TemperatureUnit = TemperatureUnits.Celsius;
            DirectionsUnit = DirectionsUnits.DegreesMinutesSeconds;
            DirectionPrecision = 0;
            PressureUnit = PressureUnits.Millibar;
            PressurePrecision = 1;
        }

        public AngleUnits DefaultAngleDisplayUnit { get; set; }
        public LinearDisplayUnits DistanceUnit { get; set; }
        public int DistancePrecision { get; set; }
        public int AnglePrecision { get; set; }
        public int PercentPrecision { get; set; }
        public int RatioPrecision { get; set; }
        public int TemperaturePrecision { get; set; }
        public TemperatureUnits TemperatureUnit { get; set; }
        public DirectionsUnits DirectionsUnit { get; set; }
        /// <summary>Decimals of the seconds of a direction.</summary>
        public int DirectionPrecision { get; set; }
        public PressureUnits PressureUnit { get; set; }
        public int PressurePrecision { get; set; }
        /// <summary>True where azimuths are counted from south.</summary>
        public bool SouthAzimuth { get; set; }
    }

    /// <summary>The application's formatters.</summary>
    public class Formatters
    {
        public const double MissingValue = -9.99e27;
        private static Formatters s_instance = new Formatters();
        private readonly FormatSettings m_settings = new FormatSettings();

        public static Formatters Instance
        {
            get { return s_instance; }
            set { s_instance = value ?? new Formatters(); }
        }

        /// <summary>The display settings of the current formatters.</summary>
        public static FormatSettings FormatX
        {
            get { return Instance.m_settings; }
        }

        public FormatSettings Settings
        {
            get { return m_settings; }
        }

        public IDoubleFormatter GetDoubleFormatter(DoubleFormatTypes type)
        {
            return new DoubleFormatter(this, type);
        }

        public void ChangeTemperatureUnit(TemperatureUnits unit)
        {
            m_settings.TemperatureUnit = unit;
        }

        public void ChangeDirectionsUnit(DirectionsUnits unit)
        {
            m_settings.DirectionsUnit = unit;
        }

        public void ChangePressureUnit(PressureUnits unit)
        {
            m_settings.PressureUnit = unit;
        }

        /// <summary>An azimuth (radians) as shown for the grid direction in use.</summary>
        public double AdjustForGridDirection(double angle)
        {
            if (!m_settings.SouthAzimuth || IsMissing(angle))
                return angle;
            double a = (angle + Math.PI) % (2 * Math.PI);
            return a < 0 ? a + 2 * Math.PI : a;
        }

        internal static bool IsMissing(double value)
        {
            return double.IsNaN(value) || Math.Abs(value) >= 9.99e27 * 0.999;
        }
    }

    /// <summary>The host's unit converters (handed to the map frames); they convert by the settings
    /// of the current Formatters.</summary>
    public class Converters
    {
        private static Converters s_instance = new Converters();

        public static Converters Instance
        {
            get { return s_instance; }
            set { s_instance = value ?? new Converters(); }
        }

        /// <summary>The formatters whose settings the conversions follow.</summary>
        public Formatters Formatters
        {
            get { return Formatters.Instance; }
        }
    }

    /// <summary>Formats one kind of number by the settings of its Formatters.</summary>
    public class DoubleFormatter : IDoubleFormatter
    {
        private const double MetersPerInternationalFoot = 0.3048;
        private const double MetersPerUSSurveyFoot = 1200.0 / 3937.0;
        private readonly Formatters m_owner;
        private readonly DoubleFormatTypes m_type;

        public DoubleFormatter(Formatters owner, DoubleFormatTypes type)
        {
            m_owner = owner;
            m_type = type;
        }

        public DoubleFormatTypes FormatType
        {
            get { return m_type; }
        }

        private FormatSettings Settings
        {
            get { return m_owner.Settings; }
        }

        private bool Has(DoubleFormatTypes flag)
        {
            return (m_type & flag) == flag;
        }

        private enum Kind
        {
            Plain,
            Linear,
            Angle,
            Percent,
            Ratio,
            Temperature,
            Direction,
            Pressure
        }

        private Kind GetKind()
        {
            if (Has(DoubleFormatTypes.TEMPERATURE))
                return Kind.Temperature;
            if (Has(DoubleFormatTypes.DIRECTION))
                return Kind.Direction;
            if (Has(DoubleFormatTypes.PRESSURE))
                return Kind.Pressure;
            if (Has(DoubleFormatTypes.Degree))
                return Kind.Angle;
            if (Has(DoubleFormatTypes.Percentage))
                return Kind.Percent;
            if (Has(DoubleFormatTypes.RatioValueAngleType))
                return Kind.Ratio;
            if (m_type == DoubleFormatTypes.eDefault)
                return Kind.Plain;
            return Kind.Linear;
        }

        /// <summary>Decimals used when the caller gives none.</summary>
        public int DefaultPrecision
        {
            get
            {
                if (Has(DoubleFormatTypes.AlwaysDisplay2Precision) || Has(DoubleFormatTypes.Distance2Digit))
                    return 2;
                switch (GetKind())
                {
                    case Kind.Angle:
                        return Settings.AnglePrecision;
                    case Kind.Percent:
                        return Settings.PercentPrecision;
                    case Kind.Ratio:
                        return Settings.RatioPrecision;
                    case Kind.Temperature:
                        return Settings.TemperaturePrecision;
                    case Kind.Direction:
                        return Settings.DirectionPrecision;
                    case Kind.Pressure:
                        return Settings.PressurePrecision;
                    default:
                        return Settings.DistancePrecision;
                }
            }
        }

        /// <summary>The unit text shown after the number ("" when none).</summary>
        public string UnitText
        {
            get
            {
                switch (GetKind())
                {
                    case Kind.Linear:
                        switch (Settings.DistanceUnit)
                        {
                            case LinearDisplayUnits.InternationalFeet:
                                return "ift";
                            case LinearDisplayUnits.USSurveyFeet:
                                return "sft";
                            default:
                                return "m";
                        }
                    case Kind.Angle:
                        return IsDegrees ? "\u00b0" : "g";
                    case Kind.Percent:
                        return "%";
                    case Kind.Temperature:
                        return Settings.TemperatureUnit == TemperatureUnits.Fahrenheit ? "\u00b0F" : "\u00b0C";
                    case Kind.Pressure:
                        switch (Settings.PressureUnit)
                        {
                            case PressureUnits.InchesHg:
                                return "inHg";
                            case PressureUnits.MmHg:
                                return "mmHg";
                            default:
                                return "mbar";
                        }
                    default:
                        return string.Empty;
                }
            }
        }

        private bool IsDegrees
        {
            get { return Settings.DefaultAngleDisplayUnit == AngleUnits.Degrees; }
        }

        /// <summary>The internal value in display units.</summary>
        private double ToDisplay(double value)
        {
            switch (GetKind())
            {
                case Kind.Linear:
                    if (Settings.DistanceUnit == LinearDisplayUnits.InternationalFeet)
                        return value / MetersPerInternationalFoot;
                    if (Settings.DistanceUnit == LinearDisplayUnits.USSurveyFeet)
                        return value / MetersPerUSSurveyFoot;
                    return value;
                case Kind.Angle:
                    return IsDegrees ? value * 180.0 / Math.PI : value * 200.0 / Math.PI;
                case Kind.Percent:
                    return value * 100.0;
                case Kind.Temperature:
                    return Settings.TemperatureUnit == TemperatureUnits.Fahrenheit ? value * 9.0 / 5.0 + 32.0 : value;
                case Kind.Pressure:
                    return value / MillibarPerUnit();
                default:
                    return value;
            }
        }

        /// <summary>A display value back to the internal value.</summary>
        private double FromDisplay(double value)
        {
            switch (GetKind())
            {
                case Kind.Linear:
                    if (Settings.DistanceUnit == LinearDisplayUnits.InternationalFeet)
                        return value * MetersPerInternationalFoot;
                    if (Settings.DistanceUnit == LinearDisplayUnits.USSurveyFeet)
                        return value * MetersPerUSSurveyFoot;
                    return value;
                case Kind.Angle:
                    return IsDegrees ? value * Math.PI / 180.0 : value * Math.PI / 200.0;
                case Kind.Percent:
                    return value / 100.0;
                case Kind.Temperature:
                    return Settings.TemperatureUnit == TemperatureUnits.Fahrenheit ? (value - 32.0) * 5.0 / 9.0 : value;
                case Kind.Pressure:
                    return value * MillibarPerUnit();
                default:
                    return value;
            }
        }

        private double MillibarPerUnit()
        {
            switch (Settings.PressureUnit)
            {
                case PressureUnits.InchesHg:
                    return 33.8639;
                case PressureUnits.MmHg:
                    return 1.333224;
                default:
                    return 1.0;
            }
        }

        public NLSmartString ToString(double value)
        {
            return ToString(value, false, false, DefaultPrecision);
        }

        public NLSmartString ToString(double value, bool showUnits)
        {
            return ToString(value, showUnits, false, DefaultPrecision);
        }

        public NLSmartString ToString(double value, bool showUnits, bool showPlusSign)
        {
            return ToString(value, showUnits, showPlusSign, DefaultPrecision);
        }

        public NLSmartString ToString(double value, bool showUnits, bool showPlusSign, int precision)
        {
            return NLSmartString.FromFixedText(Format(value, showUnits, showPlusSign, precision, CultureInfo.CurrentCulture));
        }

        /// <summary>The text of a value, in a culture.</summary>
        public string Format(double value, bool showUnits, bool showPlusSign, int precision, CultureInfo culture)
        {
            if (Formatters.IsMissing(value) || double.IsInfinity(value))
                return "?";
            if (precision < 0)
                precision = 0;
            if (precision > 15)
                precision = 15;
            if (GetKind() == Kind.Direction)
                return FormatDirection(value, precision, culture);
            double display = Math.Round(ToDisplay(value), precision, MidpointRounding.AwayFromZero);
            if (display == 0)
                display = 0; // no "-0"
            // ratio values (a rise or a run) drop trailing zeros: "1", "2.5", "3.333"
            string text = GetKind() == Kind.Ratio
                ? display.ToString(precision > 0 ? "0." + new string('#', precision) : "0", culture)
                : display.ToString("F" + precision, culture);
            if (showPlusSign && display > 0)
                text = "+" + text;
            string unit = UnitText;
            if (showUnits && unit.Length > 0)
                text += (unit == "\u00b0" || unit == "%" ? string.Empty : " ") + unit;
            return text;
        }

        /// <summary>An azimuth (radians) as D°MM'SS" or as a quadrant bearing N D°MM'SS" E.</summary>
        private string FormatDirection(double value, int precision, CultureInfo culture)
        {
            double deg = value * 180.0 / Math.PI % 360.0;
            if (deg < 0)
                deg += 360.0;
            string prefix = string.Empty, suffix = string.Empty;
            if (Settings.DirectionsUnit == DirectionsUnits.QuadrantBearings)
            {
                bool north = deg <= 90.0 || deg >= 270.0;
                bool east = deg <= 180.0;
                double b = north ? (east ? deg : 360.0 - deg) : (east ? 180.0 - deg : deg - 180.0);
                prefix = north ? "N" : "S";
                suffix = east ? "E" : "W";
                deg = b;
            }
            double scale = Math.Pow(10, precision);
            double totalSeconds = Math.Round(deg * 3600.0 * scale, MidpointRounding.AwayFromZero) / scale;
            int d = (int)(totalSeconds / 3600.0);
            int m = (int)((totalSeconds - d * 3600.0) / 60.0);
            double sec = totalSeconds - d * 3600.0 - m * 60.0;
            string secText = sec.ToString((precision > 0 ? "00." + new string('0', precision) : "00"), culture);
            return prefix + d.ToString(culture) + "\u00b0" + m.ToString("00", culture) + "'" + secText + "\"" + suffix;
        }

        /// <summary>Radians from D°MM'SS", D.ddd, or a quadrant bearing.</summary>
        private static double ParseDirection(string text, CultureInfo culture)
        {
            string s = text.Trim().ToUpperInvariant();
            int quadNS = 0, quadEW = 0;
            if (s.StartsWith("N") || s.StartsWith("S"))
            {
                quadNS = s[0] == 'N' ? 1 : -1;
                s = s.Substring(1).Trim();
            }
            if (s.EndsWith("E") || s.EndsWith("W"))
            {
                quadEW = s[s.Length - 1] == 'E' ? 1 : -1;
                s = s.Substring(0, s.Length - 1).Trim();
            }
            if ((quadNS == 0) != (quadEW == 0))
                throw new FormatException("'" + text + "' is not a direction.");
            string[] parts = s.Split(new char[] { '\u00b0', '\'', '"', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts.Length > 3)
                throw new FormatException("'" + text + "' is not a direction.");
            double deg = 0;
            double factor = 1.0;
            foreach (string part in parts)
            {
                double v;
                if (!double.TryParse(part, NumberStyles.Float, culture, out v)
                    && !double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                    throw new FormatException("'" + text + "' is not a direction.");
                if (v < 0 || (factor < 1.0 && v >= 60.0))
                    throw new FormatException("'" + text + "' is not a direction.");
                deg += v * factor;
                factor /= 60.0;
            }
            if (quadNS != 0)
            {
                if (deg > 90.0)
                    throw new FormatException("'" + text + "' is not a bearing.");
                if (quadNS > 0)
                    deg = quadEW > 0 ? deg : 360.0 - deg;
                else
                    deg = quadEW > 0 ? 180.0 - deg : 180.0 + deg;
            }
            if (deg >= 360.0)
                throw new FormatException("'" + text + "' is not a direction.");
            return deg * Math.PI / 180.0;
        }

        public double FromString(string text)
        {
            return Parse(text, CultureInfo.CurrentCulture);
        }

        /// <summary>The internal value of a text in a culture; FormatException when it is not a number.</summary>
        public double Parse(string text, CultureInfo culture)
        {
            if (text == null)
                throw new FormatException("No number given.");
            if (GetKind() == Kind.Direction)
                return ParseDirection(text, culture);
            string s = text.Trim();
            string unit = UnitText;
            if (unit.Length > 0 && s.EndsWith(unit, StringComparison.OrdinalIgnoreCase))
                s = s.Substring(0, s.Length - unit.Length).TrimEnd();
            else if (GetKind() == Kind.Linear && s.EndsWith("ft", StringComparison.OrdinalIgnoreCase))
                s = s.Substring(0, s.Length - 2).TrimEnd();
            if (s.Length == 0)
                throw new FormatException("No number given.");
            double display;
            NumberStyles styles = NumberStyles.Float;
            if (!double.TryParse(s, styles, culture, out display)
                && !double.TryParse(s, styles, CultureInfo.InvariantCulture, out display))
                throw new FormatException("'" + text + "' is not a number.");
            if (double.IsNaN(display) || double.IsInfinity(display))
                throw new FormatException("'" + text + "' is not a number.");
            return FromDisplay(display);
        }
    }
}
