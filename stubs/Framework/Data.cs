// Stands in for the host's job data types (Brimeto.SCS900.Framework.Data): point record kinds and
// groups, a polyline and the 3D view's map objects.
// SCS900Polyline does the real work (keeps its segments, its extents, closes, tests points inside);
// the rest are plain value types the host fills in.
using System;
using System.Collections.Generic;
using Brimeto.Notelib;

namespace Brimeto.SCS900.Framework.Data
{
    /// <summary>The kind of a job point record.</summary>
    public enum jobPointRecType
    {
        jrtMeasuredPoint = 0,
        jrtControlPoint,
        jrtStakeoutDesignPoint
    }

    /// <summary>The group a job point belongs to.</summary>
    public enum jobDataGroup
    {
        jdgOriginalPoints = 0,
        jdgJobStakeoutPoints,
        jdgJobGeneralIssueReportPoints
    }

    /// <summary>A chain of line segments, open or closed.</summary>
    public class SCS900Polyline
    {
        private readonly List<NLLineSegment> m_segments = new List<NLLineSegment>();

        public void AddSegment(NLLineSegment segment)
        {
            if (segment == null)
                throw new ArgumentNullException("segment");
            m_segments.Add(segment);
        }

        public int SegmentCount
        {
            get { return m_segments.Count; }
        }

        public NLLineSegment GetSegment(int index)
        {
            return m_segments[index];
        }

        /// <summary>The first location of the chain (null when empty).</summary>
        public NLLocation InitialHLocation()
        {
            return m_segments.Count == 0 ? null : m_segments[0].StartLocation;
        }

        /// <summary>The last location of the chain (null when empty).</summary>
        public NLLocation FinalHLocation()
        {
            return m_segments.Count == 0 ? null : m_segments[m_segments.Count - 1].EndLocation;
        }

        /// <summary>True when the chain ends where it starts.</summary>
        public bool Closed
        {
            get
            {
                if (m_segments.Count < 2)
                    return false;
                NLLocation a = InitialHLocation();
                NLLocation b = FinalHLocation();
                return Math.Abs(a.x - b.x) < 1e-9 && Math.Abs(a.y - b.y) < 1e-9;
            }
        }

        /// <summary>The extents of the chain's points.</summary>
        public NLBoundary Boundary
        {
            get
            {
                if (m_segments.Count == 0)
                    return new NLBoundary(new NLLocation(0, 0), new NLLocation(0, 0));
                double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
                foreach (NLLineSegment s in m_segments)
                {
                    foreach (NLLocation l in new NLLocation[] { s.StartLocation, s.EndLocation })
                    {
                        minX = Math.Min(minX, l.x);
                        minY = Math.Min(minY, l.y);
                        maxX = Math.Max(maxX, l.x);
                        maxY = Math.Max(maxY, l.y);
                    }
                }
                return new NLBoundary(new NLLocation(minX, minY), new NLLocation(maxX, maxY));
            }
        }

        /// <summary>True when the point lies inside the area the segments enclose (even-odd rule).</summary>
        public bool IsPointInside(NLLocation point)
        {
            bool inside = false;
            foreach (NLLineSegment s in m_segments)
            {
                NLLocation a = s.StartLocation;
                NLLocation b = s.EndLocation;
                if ((a.y > point.y) != (b.y > point.y))
                {
                    double xCross = a.x + (point.y - a.y) * (b.x - a.x) / (b.y - a.y);
                    if (point.x < xCross)
                        inside = !inside;
                }
            }
            return inside;
        }
    }

    /// <summary>An object the host hands the 3D map view to show.</summary>
    public class View3D_MapObject
    {
        public string Name { get; set; }
    }
}
