using Brimeto.SCS900.Resources;
using System.Drawing;

/// <summary>
/// this class defines some constant variable for VGA light bars
/// </summary>
internal class LightbarDefaults
{
    /// <summary>
    /// Heights of the light bars as fractions of the control height
    /// </summary>
    public static double[] BarFractions = { 0.45, 0.3, 0.15 };
    /// <summary>
    /// Light bar outer inset scale
    /// </summary>
    public static double InsetOuter = (0.035);
    /// <summary>
    /// Light bar middle inset scale
    /// </summary>
    public static double InsetMiddle = (0.085);
    /// <summary>
    /// Light bar inner inset scale
    /// </summary>
    public static double InsetInner = (0.113);
    /// <summary>
    /// Light bar small inset scale
    /// </summary>
    public static double InsetSmall = (0.055);
    /// <summary>
    /// Margin between rectangles of light bar
    /// </summary>
    public static int GapWidth = 2;
    /// <summary>
    /// VGA standard red color
    /// </summary>
    public static System.Drawing.Color FillColor = Color.Red;
    /// <summary>
    /// VGA standard blue color
    /// </summary>
    public static System.Drawing.Color CutColor = Color.Blue;
    /// <summary>
    /// VGA standard green color
    /// </summary>
    public static System.Drawing.Color OnGradeColor = Color.FromArgb(0, 255, 0);

    /// <summary>
    /// VGA Flash interval in milli sec
    /// </summary>
    public static uint DisplayIntervalBase = 500;
}
