// Stands in for the host's settings arguments (Brimeto.SCS900.Framework.WorkflowArgs): the typed
// setting values (Param) of the map options, the stakeout settings, the open-work-order settings
// the tilt-bubble, measurement and slope-display settings, and the WorkflowArgs class that gathers them.
// Does the real work of holding values: each Param holds a value that the host (or a test) sets and
// the UI layer reads; the defaults are the host's usual ones.
using System;

namespace Brimeto.SCS900.Framework.WorkflowArgs
{
    /// <summary>A setting value; IsValid is false until a value is set.</summary>
    public class Param
    {
        private object m_value;

        public Param()
        {
        }

        public Param(object value)
        {
            m_value = value;
        }

        public bool IsValid
        {
            get { return m_value != null; }
        }

        public object Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public int IntValue
        {
            get { return m_value == null ? 0 : Convert.ToInt32(m_value); }
            set { m_value = value; }
        }

        public double DoubleValue
        {
            get { return m_value == null ? 0.0 : Convert.ToDouble(m_value); }
            set { m_value = value; }
        }

        public bool BoolValue
        {
            get { return m_value != null && Convert.ToBoolean(m_value); }
            set { m_value = value; }
        }

        /// <summary>Clears the value (IsValid becomes false).</summary>
        public void Invalidate()
        {
            m_value = null;
        }
    }

    /// <summary>The map options.</summary>
    public static class MapOptionArgs
    {
        /// <summary>Stakeout guide: 0 = none, 1 = guide arrows, 2 = detail (north/east) mode.</summary>
        public static readonly Param StakeoutGuideType = new Param(1);
        /// <summary>Decimals of the cut/fill shown, less one.</summary>
        public static readonly Param CutFillPrecision = new Param(2);
        public static readonly Param ShowLightBar = new Param(true);
        public static readonly Param PlayLightBar = new Param(false);
    }

    /// <summary>The open-work-order settings.</summary>
    public static class OpenWOWorkflowArgs
    {
        /// <summary>Grid coordinate order: 1 = north-east, 2 = east-north.</summary>
        public static readonly Param GridCoord = new Param(1);
    }

    /// <summary>The stakeout settings.</summary>
    public class StakeoutSettingArgs
    {
        /// <summary>What a stake is marked with.</summary>
        public enum StakeMarkingTypes
        {
            CutFill,
            Offset,
            OffsetAndCutFill
        }

        public StakeoutSettingArgs()
        {
            HorizontalTolerance = new Param(0.05);
        }

        /// <summary>Horizontal stakeout tolerance, metres.</summary>
        public Param HorizontalTolerance { get; private set; }
    }

    /// <summary>The measurement settings: the on-grade tolerances (magnitudes, metres).</summary>
    public static class MeasurementSettingWorkflowArgs
    {
        /// <summary>How far below grade (fill) still counts as on grade.</summary>
        public static readonly Param LowTolerance = new Param(0.03);
        /// <summary>How far above grade (cut) still counts as on grade.</summary>
        public static readonly Param HighTolerance = new Param(0.03);
    }

    /// <summary>How a slope is shown.</summary>
    public enum SlopeDisplayMethodType
    {
        Percentage = 0,
        Ratio,
        Angle,
        VDistance
    }

    /// <summary>Which vertical value goes with a slope shown by vertical distance.</summary>
    public enum VDistanceMethodType
    {
        VDistance = 0,
        Elevation,
        RefSurface,
        TwoD
    }

    /// <summary>Which way round a slope ratio is shown.</summary>
    public enum DisplayRatioType
    {
        RiseToRun = 0,
        RunToRise
    }

    /// <summary>The slope display settings (values of the enums above).</summary>
    public static class DisplaySlopeValueSettingsArgs
    {
        public static readonly Param DisplaySlopeFormatType = new Param((int)SlopeDisplayMethodType.Percentage);
        public static readonly Param DisplayVDistanceMethodType = new Param((int)VDistanceMethodType.VDistance);
        public static readonly Param DisplaySlopeRatioType = new Param((int)DisplayRatioType.RiseToRun);
    }

    /// <summary>Changes settings values of one settings-args class.</summary>
    public class WorkflowArgsQuickModifier
    {
        public WorkflowArgsQuickModifier(Type argsType)
        {
            ArgsType = argsType;
        }

        /// <summary>The settings-args class whose values are changed.</summary>
        public Type ArgsType { get; private set; }

        public void SetIntValue(Param param, int value)
        {
            if (param == null)
                throw new ArgumentNullException("param");
            param.IntValue = value;
        }
    }

    /// <summary>The heartbeat status item's blink timing (milliseconds).</summary>
    public static class HeartbeatArgs
    {
        /// <summary>How long the error icon stays shown in each blink.</summary>
        public const uint ErrorBlinkDuration = 1500;
        /// <summary>How long the error icon stays hidden in each blink.</summary>
        public const int ErrorBlinkInterval = 500;
    }

    /// <summary>The GNSS tilt-bubble settings.</summary>
    public class BubbleSettingsArgs
    {
        public BubbleSettingsArgs()
        {
            eBubbleSensitivity = new Param(2);
            eBubbleTiltTolerance = new Param(0.03);
        }

        /// <summary>Bubble sensitivity step (1 = coarse .. 4 = fine).</summary>
        public Param eBubbleSensitivity { get; private set; }
        /// <summary>Tilt tolerance, metres.</summary>
        public Param eBubbleTiltTolerance { get; private set; }
    }
}

namespace Brimeto.SCS900
{
    using Brimeto.SCS900.Framework.WorkflowArgs;

    /// <summary>The settings arguments of the running workflows.</summary>
    public static class WorkflowArgs
    {
        private static StakeoutSettingArgs s_stakeout = new StakeoutSettingArgs();
        private static BubbleSettingsArgs s_bubble = new BubbleSettingsArgs();

        public static StakeoutSettingArgs StakeoutSettingArgs
        {
            get { return s_stakeout; }
            set { s_stakeout = value ?? new StakeoutSettingArgs(); }
        }

        public static BubbleSettingsArgs eBubbleSettingsArgs
        {
            get { return s_bubble; }
            set { s_bubble = value ?? new BubbleSettingsArgs(); }
        }
    }
}
