// Stands in for the host's position data types (Brimeto.SCS900.Framework.Position): what the GPS
// receiver and the total station report (satellites, correction source, solution, EDM and lock
// state, measure mode, antenna and prism models).
// Plain stand-ins for the device data: they only hold what the host (or a test) fills in.
using System;
using System.Collections.Generic;

namespace Brimeto.SCS900.Framework.Position
{
    /// <summary>The constellation a satellite belongs to.</summary>
    public enum rtkSvType
    {
        rtk_SATELLITE_TYPE_GPS = 0,
        rtk_SATELLITE_TYPE_GALILEO,
        rtk_SATELLITE_TYPE_COMPASS,
        rtk_SATELLITE_TYPE_QZSS
    }

    /// <summary>One tracked satellite.</summary>
    public class gpsSvInfo
    {
        public int m_iPrn;
        public rtkSvType m_svType;
        /// <summary>Elevation, radians.</summary>
        public double m_dElev;
        /// <summary>Azimuth, radians.</summary>
        public double m_dAzi;
        public bool m_bUsedInPos;
        public bool m_bHealthy = true;
    }

    /// <summary>The receiver's satellite report. A value type, as the receiver hands it over; its list
    /// is created on first use, so a default value is ready to fill.</summary>
    public struct gpsSvOutputData
    {
        public bool m_bValidData;
        public int m_iNumSatsLocked;
        public int m_iNumSatsUsedInFix;
        public int m_iNumSatsUsedInPos;
        private List<gpsSvInfo> m_list;

        public List<gpsSvInfo> m_svList
        {
            get
            {
                if (m_list == null)
                    m_list = new List<gpsSvInfo>();
                return m_list;
            }
        }

        public void AddSvInfo(gpsSvInfo svInfo)
        {
            m_svList.Add(svInfo);
        }
    }

    /// <summary>Where the receiver's corrections come from.</summary>
    public enum GPSCorrectionTypes
    {
        GPS_CORRECTION_NONE = 0,
        GPS_RADIO_CORRECTION,
        GPS_CMR_RADIO_CORRECTION,
        GPS_RTCM_RADIO_CORRECTION,
        GPS_CMR_NETWORK,
        GPS_RTCM3_NETWORK,
        GPS_Wi_FI_CORRECTION,
        GPS_CORRECTION_RTK,
        GPS_SBAS_CORRECTION,
        GPS_WAAS_CORRECTION,
        GPS_OMNISTAR_CORRECTION
    }

    /// <summary>The receiver's solution.</summary>
    public enum rtkSolutionType
    {
        RTK_SOLUTION_AUTONOMOUS = 0,
        RTK_SOLUTION_FLOAT,
        RTK_SOLUTION_FIXED,
        RTK_SOLUTION_FIXED_WHDGPS
    }

    /// <summary>The total station's distance measuring mode.</summary>
    public enum EDMMODE
    {
        STANDARD = 0,
        TRACKING
    }

    /// <summary>The total station's state, as flags.</summary>
    [Flags]
    public enum TSStatusMode
    {
        NONE = 0,
        CONNECTED = 0x1,
        LOCKED = 0x2,
        LOST = 0x4,
        AUTOLOCK = 0x8,
        HAS_LASER = 0x10
    }

    /// <summary>How a position is measured.</summary>
    public enum MEASUREMODE
    {
        Standing = 0,
        StandingDynamicTilt,
        Walking,
        Vehicle,
        Static,
        StaticPrism,
        DRScanning,
        DRTarget,
        AveragedDRTarget,
        TotalStationDR
    }

    /// <summary>The GNSS antenna models.</summary>
    public enum SUPPORTEDANTENNAS
    {
        GAXXX = 0,
        GBASE,
        GA510,
        GA530,
        GA530Geo,
        GA810,
        GA830,
        SNR934,
        SNM940,
        ZephyrM2,
        ZephyrM2MSR,
        ZephyrM2Geo,
        ZephyrM2GeoMsr,
        ZephyrGeo3,
        ZephyrM3,
        Zephyr2Rugged,
        Zephyr3Rugged
    }

    /// <summary>The total station target (prism) models.</summary>
    public enum PrismTypes
    {
        t_normal_prism = 0,
        t_custom_prism,
        t_custom_mini_prism,
        t_rmt602,
        t_rmt603,
        t_rmt606,
        t_mttod,
        t_360,
        t_360id,
        t_tt_prism,
        t_acrylic_target,
        t_ad360_target,
        t_lighthouse_target,
        t_mt900_target,
        t_measure_up_tool,
        t_mast_measure_up_tool,
        t_calbar_in,
        t_brimeto_mini_amp_prism,
        t_brimeto_mini_amt_prism,
        t_leica_360,
        t_leica_circular_360,
        t_leica_hds,
        t_leica_mini,
        t_leica_mini360,
        t_leica_mini_zero,
        t_leica_reflector
    }
}
