// Stands in for the host's utilities (Brimeto.SCS900.Framework.Utilities) and site settings
// (Brimeto.SCS900.Framework.Settings), and the remote-assistance state.
// Does the real work: TimerManager gives real WinForms timers (stopped, with an interval that fits
// the kind of timer; callers may set their own); the settings are real folders under the temp folder.
using System;
using System.IO;

namespace Brimeto.SCS900.Framework.Utilities
{
    /// <summary>The kinds of timer the UI layer asks the host for.</summary>
    public enum TimerType
    {
        GeneralUse,
        TestingTimer,
        OneSecondInterval,
        GPS_SWITCH,
        GPS_DISPLAY_INTERVAL,
        StatusZonePeriodicRefresh
    }

    /// <summary>Hands out the application's timers.</summary>
    public static class TimerManager
    {
        /// <summary>A new, stopped WinForms timer with the interval that fits its kind.</summary>
        public static System.Windows.Forms.Timer CreateTimer(TimerType type)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = GetDefaultInterval(type);
            timer.Enabled = false;
            return timer;
        }

        /// <summary>The interval (ms) a timer of this kind starts with.</summary>
        public static int GetDefaultInterval(TimerType type)
        {
            switch (type)
            {
                case TimerType.TestingTimer:
                    return 1;
                case TimerType.OneSecondInterval:
                case TimerType.GPS_DISPLAY_INTERVAL:
                    return 1000;
                case TimerType.GPS_SWITCH:
                    return 2000;
                case TimerType.StatusZonePeriodicRefresh:
                    return 500;
                default:
                    return 100;
            }
        }
    }

    /// <summary>The remote assistance tool: whether it runs, and a change event.</summary>
    public static class BrimetoAssistant
    {
        private static bool s_isRunning;

        public static event Action BrimetoAssistantRunningChanged;

        /// <summary>True while the remote assistance tool runs; setting it raises the change event.</summary>
        public static bool IsRunning
        {
            get { return s_isRunning; }
            set
            {
                if (s_isRunning == value)
                    return;
                s_isRunning = value;
                Action handler = BrimetoAssistantRunningChanged;
                if (handler != null)
                    handler();
            }
        }
    }

    /// <summary>Formats shared by the host's parsers and writers.</summary>
    public static class CommonParseUtilities
    {
        /// <summary>Date-time format used in file names and reports (no characters a path forbids).</summary>
        public const string dateTimeParsing = "yyyy-MM-dd-HH-mm-ss";
    }
}

namespace Brimeto.SCS900.Framework.Settings
{
    /// <summary>The folders the application keeps its files in.</summary>
    public static class AllSiteSettings
    {
        private static string s_projectPath = Path.Combine(Path.GetTempPath(), "SCS900");

        /// <summary>The project's data folder; the others lie under it.</summary>
        public static string ProjectPath
        {
            get { return s_projectPath; }
            set { s_projectPath = value; }
        }

        public static string TextReportsPath
        {
            get { return Path.Combine(ProjectPath, "Reports"); }
        }

        public static string SnapshotsPath
        {
            get { return Path.Combine(ProjectPath, "Snapshots"); }
        }
    }

    /// <summary>Keys of the options (licenses) the host can report as installed.</summary>
    public static class DriverOptionKeys
    {
        public const string FeatureManagerReportSave = "FeatureManagerReportSave";
        public const string FeatureManagerSnapshotSave = "FeatureManagerSnapshotSave";
    }
}
