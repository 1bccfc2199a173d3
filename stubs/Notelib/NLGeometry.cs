// Stand-in for Brimeto.Notelib's geometry and numeric helpers: NLLocation, NLLineSegment, NLBoundary,
// NLExtents, NLMath, NLConstants. Does the real work (plane geometry: x = east, y = north, azimuths in
// radians counter-clockwise from east (+x), as the library's callers use them: the tilt bubble and the
// stakeout guide (north = pi/2); the missing-value convention -9.99e27).
using System;
using System.Drawing;

namespace Brimeto.Notelib
{
    public static class NLConstants
    {
        /// <summary>The value that stands for "no value".</summary>
        public const double NL_MISSING_VALUE = -9.99E+27;

        /// <summary>The smart string shown for a missing value (compared by reference).</summary>
        public static readonly NLSmartString NL_MISSING_SMARTSTRING = new NLFixedTextSmartString(string.Empty);

        public static readonly Color NL_GREENCOLOR = Color.FromArgb(0, 192, 0);

        public static bool IsMissingValue(double value)
        {
            return double.IsNaN(value) || value <= NL_MISSING_VALUE * 0.999;
        }
    }

    /// <summary>A point (x east, y north, z height).</summary>
    public class NLLocation
    {
        public double x;
        public double y;
        public double z;

        public NLLocation()
        {
        }

        public NLLocation(double x, double y) : this(x, y, 0.0)
        {
        }

        public NLLocation(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static NLLocation GetInvalidLoc()
        {
            return new NLLocation(NLConstants.NL_MISSING_VALUE, NLConstants.NL_MISSING_VALUE, NLConstants.NL_MISSING_VALUE);
        }

        public bool IsValid()
        {
            return !NLConstants.IsMissingValue(x) && !NLConstants.IsMissingValue(y);
        }

        public bool IsEqual2d(NLLocation other)
        {
            return other != null && NLMath.IsZeroDistance(x - other.x) && NLMath.IsZeroDistance(y - other.y);
        }

        /// <summary>The plane distance to another point (missing value if either is invalid).</summary>
        public double Inverse(NLLocation other)
        {
            if (other == null || !IsValid() || !other.IsValid())
            {
                return NLConstants.NL_MISSING_VALUE;
            }
            double dx = other.x - x;
            double dy = other.y - y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>The plane distance and the azimuth from this point to another.</summary>
        public double Inverse(NLLocation other, out double azimuth)
        {
            double d = Inverse(other);
            azimuth = NLConstants.IsMissingValue(d) ? NLConstants.NL_MISSING_VALUE : NLMath.Mod2PI(NLMath.RobustAtan2(other.y - y, other.x - x));
            return d;
        }

        /// <summary>The point at that distance along that azimuth.</summary>
        public NLLocation Traverse2D(double azimuth, double distance)
        {
            return new NLLocation(x + distance * Math.Cos(azimuth), y + distance * Math.Sin(azimuth), z);
        }

        /// <summary>This vector scaled to length 1 in the plane (z = 0); the zero vector stays zero.</summary>
        public NLLocation GetNormal2D()
        {
            double len = Math.Sqrt(x * x + y * y);
            return len == 0 ? new NLLocation(0, 0) : new NLLocation(x / len, y / len);
        }

        /// <summary>The point at distance along the direction (dx, dy).</summary>
        public NLLocation Offset(double distance, double dx, double dy)
        {
            return new NLLocation(x + distance * dx, y + distance * dy, z);
        }

        public static NLLocation operator -(NLLocation a, NLLocation b)
        {
            return new NLLocation(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static NLLocation operator *(NLLocation a, double f)
        {
            return new NLLocation(a.x * f, a.y * f, a.z * f);
        }

        public override string ToString()
        {
            return string.Format("({0}, {1}, {2})", x, y, z);
        }
    }

    /// <summary>A straight (or arc) segment between two points.</summary>
    public class NLLineSegment
    {
        public NLLineSegment(NLLocation startLocation, NLLocation endLocation, bool isArc, double radius, double deltaAngle)
        {
            StartLocation = startLocation;
            EndLocation = endLocation;
            IsArc = isArc;
            Radius = radius;
            DeltaAngle = deltaAngle;
        }

        public NLLocation StartLocation { get; private set; }
        public NLLocation EndLocation { get; private set; }
        public bool IsArc { get; private set; }
        public double Radius { get; private set; }
        public double DeltaAngle { get; private set; }
    }

    /// <summary>A bounding box.</summary>
    public class NLBoundary
    {
        public NLBoundary(NLLocation minLoc, NLLocation maxLoc)
        {
            MinLoc = minLoc;
            MaxLoc = maxLoc;
        }

        public NLLocation MinLoc { get; set; }
        public NLLocation MaxLoc { get; set; }
    }

    /// <summary>The extents of a map (a bounding box in world coordinates).</summary>
    public class NLExtents : NLBoundary
    {
        public NLExtents(NLLocation minLoc, NLLocation maxLoc) : base(minLoc, maxLoc)
        {
        }
    }

    public static class NLMath
    {
        public enum SideType
        {
            Left,
            Right,
            Straight
        }

        private const double DistanceTolerance = 1e-6;
        private const double AngleTolerance = 1e-9;

        public static double DEG2RAD(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        public static double RAD2GON(double radians)
        {
            return radians * 200.0 / Math.PI;
        }

        /// <summary>The angle brought into [0, 2π).</summary>
        public static double Mod2PI(double angle)
        {
            double twoPi = 2.0 * Math.PI;
            double r = angle % twoPi;
            if (r < 0)
            {
                r += twoPi;
            }
            return r >= twoPi ? 0.0 : r;
        }

        /// <summary>Atan2 that gives 0 for (0, 0).</summary>
        public static double RobustAtan2(double y, double x)
        {
            if (x == 0.0 && y == 0.0)
            {
                return 0.0;
            }
            return Math.Atan2(y, x);
        }

        public static bool IsZeroAngle(double angle)
        {
            return Math.Abs(angle) < AngleTolerance;
        }

        public static bool IsZeroDistance(double distance)
        {
            return Math.Abs(distance) < DistanceTolerance;
        }

        public static double Abs(double value)
        {
            return Math.Abs(value);
        }

        /// <summary>The pixel distance between two points, rounded.</summary>
        public static int Distance(int x1, int y1, int x2, int y2)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            return (int)Math.Round(Math.Sqrt(dx * dx + dy * dy));
        }

        /// <summary>The side of the line lineStart→lineEnd on which the point lies.</summary>
        public static SideType GetSideOfLine(NLLocation point, NLLocation lineStart, NLLocation lineEnd)
        {
            double cross = (lineEnd.x - lineStart.x) * (point.y - lineStart.y) - (lineEnd.y - lineStart.y) * (point.x - lineStart.x);
            double len = Math.Sqrt((lineEnd.x - lineStart.x) * (lineEnd.x - lineStart.x) + (lineEnd.y - lineStart.y) * (lineEnd.y - lineStart.y));
            if (len == 0 || IsZeroDistance(cross / len))
            {
                return SideType.Straight;
            }
            return cross > 0 ? SideType.Left : SideType.Right;
        }

        /// <summary>The crossing of two lines given by a point and an azimuth; false when parallel.</summary>
        public static bool LineXLine(NLLocation p1, double azimuth1, NLLocation p2, double azimuth2, out NLLocation intersection)
        {
            double d1x = Math.Cos(azimuth1), d1y = Math.Sin(azimuth1);
            double d2x = Math.Cos(azimuth2), d2y = Math.Sin(azimuth2);
            double denom = d1x * d2y - d1y * d2x;
            if (Math.Abs(denom) < 1e-12)
            {
                intersection = NLLocation.GetInvalidLoc();
                return false;
            }
            double t = ((p2.x - p1.x) * d2y - (p2.y - p1.y) * d2x) / denom;
            intersection = new NLLocation(p1.x + t * d1x, p1.y + t * d1y, p1.z);
            return true;
        }

        /// <summary>Where the user stands from the target as seen from the instrument: down = along the line
        /// of sight (positive beyond the target, away from the instrument), out = across it (positive right).</summary>
        public static bool ComputeDownAndOut(NLLocation user, NLLocation instrument, NLLocation target, out double down, out double outOffset)
        {
            down = NLConstants.NL_MISSING_VALUE;
            outOffset = NLConstants.NL_MISSING_VALUE;
            if (user == null || instrument == null || target == null || !user.IsValid() || !instrument.IsValid() || !target.IsValid())
            {
                return false;
            }
            double ux = target.x - instrument.x;
            double uy = target.y - instrument.y;
            double len = Math.Sqrt(ux * ux + uy * uy);
            if (len == 0)
            {
                return false;
            }
            ux /= len;
            uy /= len;
            double dx = user.x - target.x;
            double dy = user.y - target.y;
            down = dx * ux + dy * uy;
            outOffset = dx * uy - dy * ux;
            return true;
        }
    }
}
