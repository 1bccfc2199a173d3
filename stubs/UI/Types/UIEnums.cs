// Stand-in for the host application's UI enums (namespace Brimeto.SCS900.UI), which are not in the repo.
// Plain value types: written with every name the library's callers use; where several spellings mean
// the same value they are ONE value with aliases.
namespace Brimeto.SCS900.UI
{
    /// <summary>Kind of a message box: which buttons it shows and how it is titled.</summary>
    public enum MessageBoxType
    {
        /// <summary>No type (no box showing).</summary>
        MB_UNDEFINED = -1,
        /// <summary>A single OK button.</summary>
        Ok = 0,
        MB_OK_ONLY = Ok,
        /// <summary>OK and Cancel.</summary>
        OkCancel = 1,
        MB_OK_CANCEL = OkCancel,
        YesNo = 2,
        YesNoCancel = 3,
        YesNoCancelDefaultNo = 4,
        /// <summary>A single button, information/warning title.</summary>
        CancelOnlyWithWarning = 5,
        MB_INFORMATION = CancelOnlyWithWarning,
        MsgBox_InfoMessage = CancelOnlyWithWarning,
        /// <summary>A single button, error title.</summary>
        CancelOnlyWithError = 6,
        MB_ERROR = CancelOnlyWithError,
        MsgBox_ErrorMessage = CancelOnlyWithError,
        /// <summary>An error after which the application restarts.</summary>
        MB_ERROR_AND_RESTART = 7,
        /// <summary>The wait (busy) box: one Cancel button (VGAProgressDialog enables it; HideCancelButton hides it).</summary>
        MB_BUSY = CancelOnlyWithWarning,
    }

    /// <summary>The button the user pressed in a message box.</summary>
    public enum MessageBoxResultType
    {
        OK = 0,
        MsgBox_ResultOK = OK,
        Cancel = 1,
        MBR_CANCEL = Cancel,
        Yes = 2,
        No = 3,
    }

    /// <summary>What a status-bar item shows; decides its place in the status bar.</summary>
    public enum StatusItemType
    {
        /// <summary>Plain item with no fixed place.</summary>
        Default = 0,
        /// <summary>Instrument mode item.</summary>
        Mode = 1,
        modeStatus = Mode,
        ModeItem = Mode,
        /// <summary>Connection item (GPS, total station, or no connection).</summary>
        Connection = 2,
        connectionStatus = Connection,
        GPS = Connection,
        StatusItemTS = Connection,
        NoConnectionItem = Connection,
        /// <summary>Battery item.</summary>
        Battery = 3,
        batterStatus = Battery,
        eBattery = Battery,
        /// <summary>Charging item.</summary>
        Charging = 4,
        chargingStatus = Charging,
        /// <summary>Solar charging item (VGAMainForm places it as WAN, beside Battery and Charging at the battery's place).</summary>
        solarStatus = 5,
        WAN = solarStatus,
        /// <summary>Wireless WAN item (VGAMainForm places it as AutoZoom, at StatusbarWanLeft, as VGAFlowLayoutDialog places wanStatus).</summary>
        wanStatus = 7,
        Wan = wanStatus,
        AutoZoom = wanStatus,
        /// <summary>The first feature/measure item.</summary>
        ActiveFeature = 8,
        featureStatus = ActiveFeature,
        MeasurePt = ActiveFeature,
        StatusItemDynamic = ActiveFeature,
        FxlPanel = ActiveFeature,
        /// <summary>The second feature/measure item.</summary>
        ActiveFeature1 = 9,
        feature1Status = ActiveFeature1,
        Control = ActiveFeature1,
        /// <summary>Server heartbeat item (VGAMainForm places it as ActiveFeature, the place right of WAN).</summary>
        Heartbeat = ActiveFeature,
        /// <summary>Remote assistance item (the sixth place, as its name says: VGAMainForm places it as ActiveFeature1).</summary>
        StatusItem6 = ActiveFeature1,
    }

    /// <summary>A property of a control that can be switched on or off.</summary>
    public enum UIControlProperty
    {
        Visible = 0,
        BUTTON_STATE_SHOWN = Visible,
        Enabled = 1,
        Enable = Enabled,
        BUTTON_STATE_ENABLED = Enabled,
    }

    /// <summary>Width of a control relative to its form.</summary>
    public enum UIControlWidthType
    {
        DefaultWidth = 0,
        HalfWidth = 1,
        Half = HalfWidth,
        ThirdWidth = 2,
        Third = ThirdWidth,
        TwoThirdsWidth = 3,
        FullWidth = DefaultWidth,
        Full = FullWidth,
        /// <summary>A combo's width: wide enough for its chosen item, below the full width (else its box always drops to a second line).</summary>
        FULL_SCREEN = TwoThirdsWidth,
        ToolbarButtonWidth = 5,
        GCAHelpButtonWidth = 6,
        Narrow = 7,
        BigHalfWidth_TextBox = 8,
        Percent_25to40 = 9,
        DynamicFit = 10,
        Infinite = 11,
        Custom = 12,
        /// <summary>A value the decompiler could not name ((UIControlWidthType)22).</summary>
        UIControlWidthType_22 = 22,
    }

    /// <summary>Height of a control relative to its form.</summary>
    public enum UIControlHeightType
    {
        Default = 0,
        Standard = Default,
        Auto = 1,
        H1Of4 = 2,
        H2Of4 = 3,
        Half = H2Of4,
        H3Of4 = 4,
        ThreeFourths = H3Of4,
        H4Of4 = 5,
        Full = H4Of4,
        Custom = 6,
    }

    /// <summary>Font of a static text control.</summary>
    public enum UIFontType
    {
        LABEL_VALUE = 0,
        LABEL_VALUE_REVERSED = 1,
        FIELD_INPUT = 2,
        FIELD_INPUT_BOLD = 3,
    }

    /// <summary>Images the factory hands out by id.</summary>
    public enum UIImage
    {
        DesignTypeNoDesign = 0,
        DesignTypeSurfaces,
        DesignTypeStakeout,
        DesignTypeRoad,
        DesignTypeTunnel,
        DesignTypeVCLs,
        ListCollapse,
        ListExpand,
        ListWarning,
        OffsetUp,
        OffsetDown,
    }

    /// <summary>Pen widths of map drawing (SV = sky view, CI = ... , TNL = tunnel).</summary>
    public enum UIMapPenWidth
    {
        eSVThin = 0,
        eSVDashed_Thin,
        eSVDashed_Thick,
        eSVGridLines,
        eSVRoundnessLine,
        eCIThin,
        eCIDashed_Thin,
        eCIDashed_Thick,
        eCIGridLines,
        eTNLShapeLayer,
    }

    /// <summary>Kind of check measurement shown by the check status item.</summary>
    public enum CheckMeasurementType
    {
        ProfileTBC = 0,
        TBMCheckAsBuiltPipe = 1,
    }

    /// <summary>Which value a height/elevation entry edits.</summary>
    public enum DoubleValueType
    {
        BottomCap = 0,
        LeftNode = 1,
    }

    /// <summary>What a panel does when its control finishes editing.</summary>
    public enum NextPanelActionType
    {
        NONE = 0,
        None = NONE,
        CHANGE_PANELS_USING_TOUCH = 1,
        CHANGE_PANELS_USING_FORWARD_KEY = 2,
        POP_UP_COMBOBOX_DROPDOWN = 3,
        POP_UP_COMBOBOX_DROPDOWN_KEY = 4,
        INTERRUPT_EXECUTION = 5,
        MoveToNextControl = 6,
    }

    /// <summary>Direction an arrow button points.</summary>
    public enum AngleButtonDirections
    {
        Up = 0,
        A_UP = Up,
        Down = 1,
        A_DOWN = Down,
        Left = 2,
        A_LEFT = Left,
        Right = 3,
        A_RIGHT = Right,
    }

    /// <summary>How a slope is entered.</summary>
    public enum SlopeMethod
    {
        Percent = 0,
        RiseToRun,
        RunToRise,
        Degree,
        Elevation,
        VDistance,
        TwoD,
        RefSurface,
    }

    /// <summary>State of a utility shown in the utility dashboard.</summary>
    public enum UtilityDashBoardStates
    {
        NotStarted = 0,
        InUse,
        Completed,
        Redline,
    }

    /// <summary>Orientation of a toolbar.</summary>
    public enum ToolbarOrientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    /// <summary>Server heartbeat status shown in the status bar.</summary>
    public enum HeartbeatUIStatuses
    {
        Other = 0,
        Blue = 1,
        Error = 2,
    }

    /// <summary>Sort order of a data-grid column.</summary>
    public enum GCSortOrders
    {
        Ascending = 0,
        Descending = 2,
    }

    /// <summary>Where a labelled text control puts its label and text box.</summary>
    public enum TextDisplayPositionType
    {
        LABEL_AND_TEXTBOX = 0,
        TEXTBOX_AND_LABEL = 1,
        LABEL_ONLY = 2,
        Right = 3,
    }

    /// <summary>Video properties of a camera.</summary>
    public enum CameraVideoPropertyId
    {
        Brightness = 0,
        WhiteBalance = 1,
    }

    /// <summary>Camera (not video) properties.</summary>
    public enum CameraPropertyId
    {
        Flash = 0,
    }

    /// <summary>The value a check-box cell of a data grid holds.</summary>
    public enum CheckBoxState
    {
        CheckBoxUnchecked = 0,
        CheckBoxChecked = 1,
        CheckBoxHide = 2,
    }
}
