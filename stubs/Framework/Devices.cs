// Stands in for the host's GPS driver (Brimeto.SCS900.Driver.GPS): the connected receivers and the
// GNSS tilt sensor's state.
// Plain stand-in for the device: it holds what the host (or a test) sets and reports it back.
using Brimeto.Notelib;
using Brimeto.SCS900.Driver.GPS.Workflows.Tilt;

namespace Brimeto.SCS900.Driver.GPS
{
    /// <summary>The GPS receivers the host is connected to.</summary>
    public class GPSReceivers
    {
        public GPSReceivers()
        {
            TiltState = new GnssSensorTiltState();
        }

        /// <summary>The tilt sensor state of the rover receiver.</summary>
        public GnssSensorTiltState TiltState { get; set; }
    }

    /// <summary>The host's access to the GPS receivers.</summary>
    public static class GPSInterface
    {
        private static GPSReceivers s_receivers = new GPSReceivers();

        public static GPSReceivers TheReceivers
        {
            get { return s_receivers; }
            set { s_receivers = value ?? new GPSReceivers(); }
        }

        /// <summary>Whether the rover's tilt is out of tolerance (written by the tilt bubble).</summary>
        public static bool isOutOfTiltTolerance;
    }
}

namespace Brimeto.SCS900.Driver.GPS.Workflows.Tilt
{
    /// <summary>The GNSS tilt sensor's state: calibration, and the last tilt angle and error.</summary>
    public class GnssSensorTiltState
    {
        private static NLSmartString s_tiltAngleText = NLSmartString.Empty;
        private static NLSmartString s_tiltErrorText = NLSmartString.Empty;

        /// <summary>True once the e-bubble has been calibrated.</summary>
        public bool BubbleCalibrated { get; set; }

        public bool eBubbleIsCalibrated()
        {
            return BubbleCalibrated;
        }

        /// <summary>Horizontal position error the tilt causes, metres.</summary>
        public static double TiltErrorInMeters { get; set; }

        /// <summary>The tilt angle as shown.</summary>
        public static NLSmartString TiltAngleText
        {
            get { return s_tiltAngleText; }
            set { s_tiltAngleText = value ?? NLSmartString.Empty; }
        }

        /// <summary>The tilt error as shown.</summary>
        public static NLSmartString TiltErrorText
        {
            get { return s_tiltErrorText; }
            set { s_tiltErrorText = value ?? NLSmartString.Empty; }
        }
    }
}
