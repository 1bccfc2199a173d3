// Stand-in for Brimeto.Notelib.Units: the unit enums of the host's formatting settings.
// Plain value types (the formatting itself is done by the Formatters stand-in in stubs/Framework).
namespace Brimeto.Notelib.Units
{
    public enum AngleUnits
    {
        Degrees = 0,
        Gons = 1,
        Radians = 2,
        Mils = 3
    }

    /// <summary>How directions are shown: azimuths in degrees/minutes/seconds or quadrant bearings.</summary>
    public enum DirectionsUnits
    {
        DegreesMinutesSeconds = 0,
        QuadrantBearings = 1
    }

    public enum CoordinateOrders
    {
        NorthingEasting = 0,
        EastingNorthing = 1
    }

    public enum TemperatureUnits
    {
        Celsius = 0,
        Fahrenheit = 1
    }

    public enum PressureUnits
    {
        Millibar = 0,
        InchesHg = 1,
        MmHg = 2
    }
}
