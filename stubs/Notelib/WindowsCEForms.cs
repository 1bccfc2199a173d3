// Stand-in for Microsoft.WindowsCE.Forms (the .NET Compact Framework's device assembly): only the
// LogFont description that the library builds. A plain value holder: desktop Windows Forms (and Mono)
// make fonts from Font(name, size, style), not from a LogFont.
namespace Microsoft.WindowsCE.Forms
{
    public enum LogFontCharSet
    {
        ANSI = 0,
        Default = 1,
        Symbol = 2
    }

    public enum LogFontClipPrecision
    {
        Default = 0,
        Character = 1,
        Stroke = 2
    }

    public enum LogFontPitchAndFamily
    {
        Default = 0,
        Fixed = 1,
        Variable = 2
    }

    public enum LogFontPrecision
    {
        Default = 0,
        String = 1,
        Character = 2,
        Stroke = 3,
        TrueType = 4
    }

    public enum LogFontQuality
    {
        Default = 0,
        Draft = 1,
        Proof = 2,
        NonAntiAliased = 3,
        AntiAliased = 4,
        ClearType = 5
    }

    /// <summary>A GDI logical font description.</summary>
    public class LogFont
    {
        public int Height;
        public int Escapement;
        public int Orientation;
        public LogFontCharSet CharSet;
        public LogFontPrecision OutPrecision;
        public LogFontClipPrecision ClipPrecision;
        public LogFontQuality Quality;
        public LogFontPitchAndFamily PitchAndFamily;
        public string FaceName;
    }
}
