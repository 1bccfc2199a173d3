using System;
using System.Windows.Forms;
using System.ComponentModel;

using Brimeto.Notelib;
using Brimeto.Notelib.Units;

using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Framework.Position;

using Brimeto.SCS900.Data.DataManagement;


namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Base Factory class than can create most SCS900 IGCUIControls
    /// </summary>
    public partial class BaseUIControlFactory : IGCUIFactory
    {
        /// <summary>
        /// private exposed data member so the GUI classes can access the settings as is necessary for platform specifics.  This member variable is 
        /// not exposed as a general property since it should not be accessed by outside code.
        /// </summary>
        internal GUISettings UISettings
        {
            get { return guiSettings; }
            // The setter is private, so only this factory can replace the settings object handed
            // out by UISettings and GetGUISettings.
            private set { guiSettings = value; }
        }

        /// <summary>
        /// Returns the GUI settings for the current platform
        /// </summary>
        IGUISettings IGCUIFactory.GetGUISettings()
        {
            // This is the only way callers outside this assembly reach the settings, and they see
            // them through the IGUISettings interface. The internal GUISettings type stays hidden.
            return UISettings;
        }

        #region Member Variables
        /// <summary>
        /// Constructs a image control that is used to display a joystick in order for the People to know how to navigate the GUI
        /// </summary>
        /// <returns>Appropriate IGCUIControl</returns>
        /// <remarks>
        /// <Returns>
        /// A wrapped bitmap control so that it knows how to scale the joystick for the current platform and adjust values for the width and height
        /// </Returns>
        /// </remarks>
        public IGCBitmapControl CreateJoystickBitmapControl()
        {
            VGABitmapControl jsControl = new VGABitmapControl();

            jsControl.SetBitmap(SCS900Bitmaps.joystick, true, "joystick");
            // The joystick control uses AutoWidth with a fixed Height of 90, while the other
            // bitmap controls in this class set only Height.
            jsControl.AutoWidth = 20;
            jsControl.Height = 90;

            return jsControl;
        }

        /// <summary>
        /// Constructs an image conrol that is used to display a picture of the target based on the given prism type from the sideshot 
        /// or station setup screen
        /// </summary>
        /// <returns>Appropriate IGCUIControl</returns>
        /// <remarks>
        /// <Returns>
        /// A wrapped bitmap control so that it knows how to scale the image for the current platform and adjust values for the width and height
        /// </Returns>
        /// </remarks>
        public IGCBitmapControl CreateTargetBitmapControl()
        {
            VGABitmapControl targetControl = new VGABitmapControl();

            targetControl.SetBitmap(SCS900Bitmaps.CustomPrism, true, "target");
            // The target image gets a taller fixed height, 263, than the antenna and Set Id
            // images, which use 250.
            targetControl.Height = 263;

            return targetControl;
        }

        /// <summary>
        /// Constructs an angle control that is used to display a picture of zephyr M2 on the antenna connection screen
        /// </summary>
        /// <returns>Appropriate IGCUIControl</returns>
        /// <remarks>
        /// <Returns>
        /// A wrapped bitmap control so that it knows how to scale the image for the current platform and adjust values for the width and height
        /// </Returns>
        /// </remarks>
        public IGCBitmapControl CreateAntennaBitmapControl()
        {
            VGABitmapControl antennaControl = new VGABitmapControl();

            antennaControl.SetBitmap(SCS900Bitmaps.zephyr_m2, true, "AntennaBitmap");
            antennaControl.Height = 250;

            return antennaControl;
        }

        /// <summary>
        /// Constructs a clickable bitmap control
        /// </summary>
        /// <returns>Appropriate IGCUIControl</returns>
        /// <remarks>
        /// <Returns>
        /// A wrapped clickable bitmap control so that it knows how to scale the image for the current platform and adjust values for the width and height
        /// </Returns>
        /// </remarks>
        public IGCClickableBitmapControl CreateClickableBitmapControl(NLSmartClickableBitmap clickableBitmap, string eventId)
        {
            // The control is held as the interface type, so SetBitmap here takes the caller's
            // NLSmartClickableBitmap and eventId. The caller chooses the identifier instead of a
            // fixed string.
            IGCClickableBitmapControl clickablebitmapControl = new VGAClickableBitmapControl();

            clickablebitmapControl.SetBitmap(clickableBitmap, true, eventId);

            return clickablebitmapControl;
        }

        /// <summary>
        /// Constructs a ImageBrowser UI Control that displays Base and Rover targets on the image
        /// </summary>
        /// <returns>Appropriate IGCUIControl</returns>
        /// <remarks>
        /// <Returns>
        /// A wrapped view image UI control so that it knows how to scale the targets and reset the image for the current platform and adjust values for 
        /// the width and height
        /// </Returns>
        /// </remarks>
        public IGCViewImageControl CreateViewImageControl()
        {
            VGAViewImageControl viewImageControl = new VGAViewImageControl();

            // Each platform gets a fixed view height. Landscape and LandscapeWithSoftkey share
            // 458, and VGA gets 640. Any other name, including a null PlatformInternalName, falls
            // to the default of 456, since a C# string switch with no null case sends null to
            // default.
            switch (Application.PlatformInternalName)
            {
                case VGAConstants.StandardPlatformInternalName:
                    viewImageControl.Height = 368;
                    break;
                case VGAConstants.LandscapePlatformInternalName:
                    viewImageControl.Height = 458;
                    break;
                case VGAConstants.LandscapeWithSoftkeyPlatformInternalName:
                    viewImageControl.Height = 458;
                    break;
                case VGAConstants.VGAPlatformInternalName:
                    viewImageControl.Height = 640;
                    break;
                default:
                    // This is the height for platforms not named above. It is 456, slightly less
                    // than the 458 used by the landscape layouts.
                    viewImageControl.Height = 456;
                    break;
            }

            return viewImageControl;

        }

        /// <summary>
        /// Constructs an image conrol that is used to display a picture1 on the Set Id screen
        /// </summary>
        /// <returns>Appropriate IGCUIControl</returns>
        /// <remarks>
        /// <Returns>
        /// A wrapped bitmap control so that it knows how to scale the image for the current platform and adjust values for the width and height
        /// </Returns>
        /// </remarks>
        public IGCBitmapControl CreateSetTargetIdBitmap1Control()
        {
            VGABitmapControl targetControl = new VGABitmapControl();

            // Set Id images 1 and 2 differ only in the bitmap and the "SetId1"/"SetId2" name. Both
            // use a height of 250.
            targetControl.SetBitmap(SCS900Bitmaps.JunctionBoxConnect_1, true, "SetId1");
            targetControl.Height = 250;

            return targetControl;
        }

        /// <summary>
        /// Constructs an image control that is used to display a picture2 on the Set Id screen
        /// </summary>
        /// <returns>Appropriate IGCUIControl</returns>
        /// <remarks>
        /// <Returns>
        /// A wrapped bitmap control so that it knows how to scale the image for the current platform and adjust values for the width and height
        /// </Returns>
        /// </remarks>
        public IGCBitmapControl CreateSetTargetIdBitmap2Control()
        {
            VGABitmapControl targetControl = new VGABitmapControl();

            targetControl.SetBitmap(SCS900Bitmaps.JunctionBoxConnect_2, true, "SetId2");
            targetControl.Height = 250;

            return targetControl;
        }

        /// <summary>
        /// Constructs a map image control that is a generic map screen used to present a graphical view of stake points, grade points, etc.
        /// </summary>
        /// <returns>Appropriate IGCSatelliteViewControl.</returns>
        /// <remarks>
        /// <Returns>
        /// A wrapped satellie view control so that it knows how to scale and process override commands for the current platform 
        /// </Returns>
        /// </remarks>
        public IGCSatelliteViewControl CreateSatelliteViewControl()
        {
            return new VGASatelliteViewControl();
        }
        #endregion

        #region Factory Method Members
        #region NEW UI CONTROLS
        /// <summary>
        /// This method creates a file control which can be used to browse for the file based on the type of control that is being used.
        /// </summary>
        /// <returns>Appropriate IGCUIControl.</returns>
        /// <remarks>
        /// <Returns>
        /// A wrapped file control so that it knows how to scale and process override commands for the current platform 
        /// </Returns>
        /// </remarks>
        public IGCFileControl CreateFileControl(FileBrowserExceptionDelegate fileBrowserExceptionHandler)
        {
            return new VGAFileControl(fileBrowserExceptionHandler);
        }

        /// <summary>
        /// This method creates a folder control which can be used to browse for the folder based on the type of control that is being used.
        /// </summary>
        /// <returns>Appropriate IGCUIControl.</returns>
        /// <remarks>
        /// <Returns>
        /// A wrapped folder control so that it knows how to scale and process override commands for the current platform 
        /// </Returns>
        /// </remarks>
        public IGCFolderControl CreateFolderControl()
        {
            return new VGAFolderControl();
        }

        /// <summary>
        /// This method creates an IGCDataGrid control based on the type of control that is being used.
        /// </summary>
        /// <returns>Appropriate IGCDataGrid.</returns>
        /// <remarks>
        /// <Returns>
        /// A wrapped DataGrid control so that it knows how to scale and process override commands for the current platform 
        /// </Returns>
        /// </remarks>
        public IGCDataGrid CreateDataGrid()
        {
            return new VGADataGrid();
        }

        /// <summary>
        /// This method creates an IGCDynamicDataGrid control based on the type of control that is being used.
        /// </summary>
        /// <returns>Appropriate IGCDynamicDataGrid.</returns>
        /// <remarks>
        /// A wrapped DynamicDataGrid control is create which provides platform specific scaling and processing of device commands
        /// </remarks>
        public IGCDynamicDataGrid CreateDynamicDataGrid()
        {
            return new VGADynamicDataGrid();
        }

        /// <summary>
        /// This method creates an IGCSortableDataGridControl control based on the type of control that is being used.
        /// </summary>
        /// <returns>Appropriate IGCSortableDataGridControl control.</returns>
        /// <remarks>
        /// <Returns>
        /// A wrapped VGASortableDataGrid control which provides platform specific scaling and processing of device commands
        /// </Returns>
        /// </remarks>
        public IGCSortableDataGrid CreateSortableDataGrid()
        {
            return new VGASortableDataGrid();
        }
        #endregion

        #region Complex Controls
        /// <summary>
        /// This method creates a slope control based on the given boolean variable.
        /// </summary>
        /// <param name="allowNegativeSlopes">boolean value indicating whether the slope control is allowing the use of a negative number value</param>
        /// <returns>Appropriate IGCEnterSlopeControl control.</returns>
        /// <remarks>
        /// <Returns>
        /// A Wrapped slope control with adjustments to resize based on the parent control and its height and width based on the current platform 
        /// and resolution
        /// </Returns>
        /// </remarks>
        public IGCEnterSlopeControl CreateEnterSlopeControl(bool allowNegativeSlopes)
        {
            // This overload is the full six-flag constructor with every option after
            // allowNegativeSlopes turned off.
            return new VGAEnterSlopeControl(allowNegativeSlopes, false, false, false, false, false);
        }

        /// <summary>
        /// This method creates a slope control based on the given boolean variable.
        /// </summary>
        /// <param name="allowNegativeSlopes">boolean value indicating whether the slope control is allowing the use of a negative number value</param>
        /// <param name="useVDist">boolean value indicating whether the slope control displays Vertical Distance instead of Horizontal distance</param>
        /// <returns>Appropriate IGCEnterSlopeControl control.</returns>
        /// <remarks>
        /// <Returns>
        /// A Wrapped slope control with adjustments to resize based on the parent control and its height and width based on the current platform 
        /// and resolution
        /// </Returns>
        /// </remarks>
        public IGCEnterSlopeControl CreateEnterSlopeControl(bool allowNegativeSlopes, bool useVDist)
        {
            // Only allowNegativeSlopes and useVDist are configurable here. Elevation, surface, 2D
            // and design-option hiding stay off.
            return new VGAEnterSlopeControl(allowNegativeSlopes, useVDist, false, false, false, false);
        }

        /// <summary>
        /// This method creates a slope control based on the given boolean variables.
        /// </summary>
        /// <param name="allowNegativeSlopes">boolean value indicating whether the slope control is allowing the use of a negative number value</param>
        /// <param name="useVDist">boolean value indicating whether the slope control displays Vertical Distance instead of Horizontal distance</param>
        /// <param name="useElevation">boolean value indicating whether to show elevation control</param>
        /// <param name="useSurface">boolean value indicating whether the slope control displays Surface Design instead of Road Design</param>
        /// <param name="allow2D">boolean value indicating whether to allow 2D calculations</param>
        /// <param name="bHideAllDesignOptions">boolean value indicating whether to hide the Road and Surface design options</param>
        /// <returns>Appropriate IGCEnterSlopeControl control.</returns>
        /// <remarks>
        /// <Returns>
        /// A Wrapped slope control with adjustments to resize based on the parent control and its height and width based on the current platform 
        /// and resolution
        /// </Returns>
        /// </remarks>
        public IGCEnterSlopeControl CreateEnterSlopeControl(bool allowNegativeSlopes, bool useVDist, bool useElevation, bool useSurface, bool allow2D, bool bHideAllDesignOptions)
        {
            // All six flags are passed in the same order as the parameters, so a reordering in
            // either signature silently swaps options.
            return new VGAEnterSlopeControl(allowNegativeSlopes, useVDist, useElevation, useSurface, allow2D, bHideAllDesignOptions);
        }

        /// <summary>
        /// This method creates a station control.
        /// </summary>
        /// <returns>Appropriate IGCEnterStationControl control.</returns>
        /// <remarks>
        /// <Returns>
        /// A Wrapped station control with adjustments to resize based on the parent control and its height and width based on the current platform 
        /// and resolution
        /// </Returns>
        /// </remarks>
        public IGCEnterStationControl CreateEnterStationControl()
        {
            return new VGAEnterStationControl();
        }

        /// <summary>
        /// This method creates a CompoundControl
        /// </summary>
        /// <returns>Appropriate IGCCompountControl control.</returns>
        /// <remarks>
        /// <Returns>
        /// A Wrapped compound control with adjustments to resize based on the parent control and its height and width based on the current platform 
        /// and resolution
        /// </Returns>
        /// </remarks>
        public IGCCompoundControl CreateCompoundControl()
        {
            return new VGACompoundControl();
        }

        /// <summary>
        /// creates an IGCLabledValueControl
        /// </summary>
        /// <param name="labelText">reference bubble formatted text for the labeled control</param>
        /// <param name="valueControl">Control to attach to the labeled value control</param>
        /// <returns>Appropriate IGCUIControl.</returns>
        public IGCLabeledValueControl CreateLabeledValueControl(NLSmartString labelText, IGCUIControl valueControl)
        {
            VGALabelValueControl labelControl = new VGALabelValueControl();
            // Init must run before the control is returned, since it is what attaches valueControl
            // and the label.
            labelControl.Init(labelText, valueControl);
            return labelControl;
        }

        /// <summary>
        /// Creates an IGCEnterBearingOrAzimuthControl
        /// </summary>
        /// <returns>Appropriate IGCEnterBearingOrAzimuthControl.</returns>
        /// <remarks>
        /// <Returns>
        /// A Wrapped EnterBearingsControl control with adjustments to resize based on the parent control and its height and width based on the current platform 
        /// and resolution
        /// </Returns>
        /// </remarks>
        public IGCEnterBearingOrAzimuthControl CreateEnterBearingOrAzimuthControl()
        {
            return new VGAEnterBearingOrAzimuthControl();
        }

        /// <summary>
        /// Creates an IGCEnterPressureControl
        /// </summary>
        /// <param name="currentUnit">units for the pressure control (Pa, hPa, inHg, mmHg) </param>
        /// <returns>Appropriate IGCEnterPressureControl</returns>
        /// <remarks>
        /// <Returns>
        /// A Wrapped pressure control control with adjustments to resize based on the parent control and its height and width based on the current platform 
        /// and resolution
        /// </Returns>
        /// </remarks>
        public IGCEnterPressureControl CreateEnterPressureControl(PressureUnits currentUnit)
        {
            return new VGAEnterPressureControl(currentUnit);
        }

        /// <summary>
        /// creates an IGCEnterTemperatureControl
        /// </summary>
        /// <param name="currentUnit">units for the temperature control (Kelvin, Centigrade, Fahrenheit) </param>
        /// <returns>Appropriate IGCEnterTemperatureControl</returns>
        /// <remarks>
        /// <Returns>
        /// A Wrapped Temeparature Control with adjustments to resize based on the parent control and its height and width based on the current platform 
        /// and resolution
        /// </Returns>
        /// </remarks>
        public IGCEnterTemperatureControl CreateEnterTemperatureControl(TemperatureUnits currentUnit)
        {
            return new VGAEnterTemperatureControl(currentUnit);
        }

        /// <summary>
        /// Creates an IGCEnterHeightOrElevationControl
        /// </summary>
        /// <param name="currentType">type either specifying what the control is used for as far as Height or Elevation</param>
        /// <returns>Appropriate IGCEnterHeightOrElevationControl</returns>
        /// <remarks>
        /// <Returns>
        /// A Wrapped EnterHeightOrElevationControl control with adjustments to resize based on the parent control and its height and width based on the current platform 
        /// and resolution
        /// </Returns>
        /// </remarks>
        public IGCEnterHeightOrElevationControl CreateEnterHeightOrElevationControl(DoubleValueType currentType)
        {
            return new VGAEnterHeightOrElevationControl(currentType);
        }
        #endregion

        #region Map Control Factory Methods
        /// <summary>
        /// Creates an IGCDetailModeDrawOperation object to draw detail mode operations.
        /// </summary>
        /// <returns>the map draw operation</returns>
        public IGCDetailModeDrawOperation CreateDetailModeDrawOperation(bool IsInRemoteMode)
        {
            // The remote-mode flag is fixed at construction; a drawer built for one mode is not
            // switched by this factory later.
            return new StakeoutGuideDrawer(IsInRemoteMode);
        }

        /// <summary>
        /// Creates an IGCTiltBubbleDrawOperation used to draw the tiltable holder on the map.
        /// </summary>
        /// <returns>the tilt bubble draw operation</returns>
        public IGCTiltBubbleDrawOperation CreateTiltBubbleDrawOperation()
        {
            return new VGATiltBubbleMapDrawOperation();
        }
        #endregion

        /// <summary>
        /// Creates an IGCTiltBubbleControl clickable control.
        /// </summary>
        /// <returns>the tilt digibubble editable control</returns>
        /// <remarks>
        /// <Returns>
        /// A Wrapped Clickable bubble control with adjustments for its height and width based on the current resolution and platform
        /// </Returns>
        /// </remarks>
        public IGCTiltBubbleControl CreateTiltEbubbleControl()
        {
            return new VGATiltBubbleControl();
        }


        /// <summary>
        /// Create a log text box.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// <Returns>
        /// A Wrapped EditableTextControl with our own UI adjustments for its height and width
        /// </Returns>
        /// </remarks>
        public IGCEditableTextControl CreateLogTextBox()
        {
            IGCEditableTextControl textCntrl = new VGAUITextBoxControl();
            // The log and EULA text boxes are configured identically except for AutomationID,
            // which is the only way to tell them apart.
            textCntrl.AutomationID = "LogTextBox";
            textCntrl.Height = 245;
            // Both fixed-height text boxes are read-only with word wrap on; only the task log box
            // lets the caller choose ReadOnly.
            textCntrl.ReadOnly = true;
            textCntrl.WordWrap = true;
            return textCntrl;
        }

        /// <summary>
        /// Creates an EulaTextBox
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// <Returns>
        /// A Wrapped EditableTextControl with our own UI adjustments for its height and width
        /// </Returns>
        /// </remarks>
        public IGCEditableTextControl CreateEulaTextBox()
        {
            IGCEditableTextControl textCntrl = new VGAUITextBoxControl();
            textCntrl.AutomationID = "EulaTextBox";
            textCntrl.Height = 245;
            textCntrl.ReadOnly = true;
            textCntrl.WordWrap = true;
            return textCntrl;
        }

        /// <summary>
        /// Creates an TaskLogTextBox
        /// </summary>
        /// <param name="label">title of the text box</param>
        /// <returns></returns>
        /// <remarks>
        /// <Returns>
        /// A Wrapped EditableTextControl with our own UI adjustments for its height and width
        /// </Returns>
        /// </remarks>
        public IGCEditableTextControl CreateTaskLogTextBox(NLSmartString label)
        {
            // A label-only call always creates a read-only box.
            return CreateTaskLogTextBox(label, true);
        }

        /// <summary>
        /// Creates an TaskLogTextBox
        /// </summary>
        /// <param name="label">title of the text box</param>
        /// <param name="bReadonly">whether the text box reads from a log file or a string of text</param>
        /// <returns></returns>
        /// <remarks>
        /// <Returns>
        /// A Wrapped EditableTextControl with our own UI adjustments for its height and width
        /// </Returns>
        /// </remarks>
        public IGCEditableTextControl CreateTaskLogTextBox(NLSmartString label, bool bReadonly)
        {
            VGAUITextBoxControl textCntrl = new VGAUITextBoxControl();
            // This box sets ControlHeight to 100 rather than Height, unlike the fixed 245 used by
            // the log and EULA text boxes.
            textCntrl.ControlHeight = 100;
            textCntrl.ReadOnly = bReadonly;
            textCntrl.WordWrap = true;
            // The task log box always spans the full width, whether or not a label is present.
            textCntrl.ValueWidthType = UIControlWidthType.FullWidth;

            // A non-null, non-empty label becomes the visible LabelText and no AutomationID is
            // assigned here. A null or empty label leaves the box unlabeled and tags it
            // "LogTextBox" instead.
            if (label != null)
            {
                if (!label.IsEmpty())
                {
                    textCntrl.LabelText = label;
                }
                else
                {
                    textCntrl.AutomationID = "LogTextBox";
                }
            }
            else
            {
                // The null case gets the same AutomationID as the empty case, so both look
                // identical to automation.
                textCntrl.AutomationID = "LogTextBox";
            }

            return textCntrl;
        }
        #endregion

        #region Setting Properties
        /// <summary>
        /// Sets the function to call when opaque drawing needs to be done
        /// for example:  BaseUIControlFactory.SetOpaqueDrawingMethod(Brimeto.SCS900.Driver.GPS.VGA.FilledRectangle);
        /// </summary>
        /// <param name="drawOpaqueMethod">The function to call when doing opaque drawing</param>
        public void SetOpaqueDrawingMethod(DrawOpaque drawOpaqueMethod)
        {
            // Only the opaque hook is replaced; the alpha-blend hook in DrawWinAlpha is left as it
            // was.
            OpaqueDrawer.DrawOpaque = drawOpaqueMethod;
        }

        /// <summary>
        /// Sets the function to call when alpha-blending drawing needs to be done
        /// for example:  BaseUIControlFactory.SetAlphaBlendDrawingMethod(Brimeto.SCS900.Driver.GPS.VGA.FilledRectangle);
        /// </summary>
        /// <param name="drawOpaqueMethod">The function to call when doing alpha-blending drawing</param>
        public void SetAlphaBlendDrawingMethod(DrawOpaque drawOpaqueMethod)
        {
            // Both hooks share the DrawOpaque delegate type, but this one is stored in
            // DrawWinAlpha, kept separate from the opaque drawing hook.
            OpaqueDrawer.DrawWinAlpha = drawOpaqueMethod;
        }

        /// <summary>
        /// Property method used to get the Create Progress Bar method
        /// </summary>
        public static CreateProgressBar CreateProgressBar
        {
            // A static property can only read static fields, so progressBarCreator is static.
            // Whatever delegate was last set through any factory instance is what every caller
            // gets here.
            get { return progressBarCreator; }
        }

        /// <summary>
        /// Sets the CreateProgressBar member variable
        /// </summary>
        /// <param name="createProgressBarMethod"></param>
        public void SetProgressBarCreationMethod(CreateProgressBar createProgressBarMethod)
        {
            // Replaces the shared static delegate for all users of CreateProgressBar, not just
            // this factory instance.
            progressBarCreator = createProgressBarMethod;
        }
        #endregion

        #region MessageBox and Other Dialog Methods

        /// <summary>
        /// This function returns a boolean value that indicates whether or not a message box dialog box is showing.  This message box dialog box does not
        /// include wait messages or messages subsequently placed on top of a wait message.
        /// </summary>
        public bool IsShowingWaitMessageBox()
        {
            // GetMainForm must return a VGABaseForm, or this explicit cast throws
            // InvalidCastException. Every message box method in this region relies on the same
            // cast.
            return ((VGABaseForm)GetMainForm()).IsShowingWaitMessageBox();
        }

        /// <summary>
        /// This function returns a boolean value that indicates whether or not a message dialog box is currently being shown.
        /// </summary>
        /// <returns></returns>
        public bool IsShowingMessageBox()
        {
            return ((VGABaseForm)GetMainForm()).IsShowingMessageBox();
        }

        /// <summary>
        /// This function shows an error message box with the specified message
        /// </summary>
        public void ShowErrorMessage(NLSmartString errorMsg)
        {
            ShowMessageBox(errorMsg, MessageBoxType.MsgBox_ErrorMessage);
        }

        /// <summary>
        /// This function shows an information message box with the specified message
        /// </summary>
        public void ShowInfoMessage(NLSmartString infoMsg)
        {
            ShowMessageBox(infoMsg, MessageBoxType.MsgBox_InfoMessage);
        }

        /// <summary>
        /// This function shows an error message box with the specified message (actually puts it at the end of pending errors)
        /// </summary>
        public void ShowErrorMessage(NLSmartString errorMsg, ref bool bMsgShown)
        {
            // While a wait message box is showing, the error is dropped: bMsgShown comes back
            // false and ShowErrorMessage is never called. This method itself does not queue or
            // retry the message.
            if (((VGABaseForm)GetMainForm()).IsShowingWaitMessageBox())
            {
                bMsgShown = false;
                return;
            }
            else
                bMsgShown = true;

            ShowErrorMessage(errorMsg);
        }

        /// <summary>
        /// This function shows an information message box with the specified message (actually puts it at the end of pending messages)
        /// </summary>
        public void ShowInfoMessage(NLSmartString errorMsg, ref bool bMsgShown)
        {
            // Same rule as the error variant. While a wait message box is showing, the info
            // message is not shown and bMsgShown is false. The parameter is named errorMsg but is
            // shown as an info message.
            if (((VGABaseForm)GetMainForm()).IsShowingWaitMessageBox())
            {
                bMsgShown = false;
                return;
            }
            else
                bMsgShown = true;

            ShowInfoMessage(errorMsg);
        }

        /// <summary>
        /// This function shows a modal dialog box with text and displays a specified set of buttons depending on the message box type.
        /// </summary>
        /// <param name="statusText">
        /// A formatted NLSmartString that is to be formatted and displayed in the message box.
        /// </param>
        /// <param name="eType">
        /// The type of message box dialog that should be presented
        /// </param>
        public MessageBoxResultType ShowMessageBox(NLSmartString statusText, MessageBoxType eType)
        {
            return ((VGABaseForm)GetMainForm()).ShowMessageBox(statusText, eType);
        }

        /// <summary>
        /// This functions shows a modal dialog box with text, an icon and three buttons.
        /// </summary>
        /// <param name="statusText">
        /// A formatted NLSmartString that is to be formatted and displayed in the message box.
        /// </param>
        /// <param name="eType">
        /// The type of message box dialog that should be presented
        /// </param>
        /// <param name="cancelText">
        /// A formatted NLSmartString that is to be displayed on the No/Cancel button (Even though the function has cancelText in its 
        /// signature, it sets it to the third button returned)
        /// </param>
        public MessageBoxResultType ShowMessageBox(NLSmartString statusText, MessageBoxType eType, NLSmartString cancelText)
        {
            // Passes cancelText straight through; which button actually shows it is decided by the
            // main form's ShowMessageBox.
            return ((VGABaseForm)GetMainForm()).ShowMessageBox(statusText, eType, cancelText);
        }

        /// <summary>
        /// This function shows a modal dialog box with text an icon and three buttons.
        /// It allows for overrides to the default text on the buttons.
        /// </summary>
        /// <param name="statusText">
        /// A formatted NLSmartString that is to be formatted and displayed in the message box.
        /// </param>
        /// <param name="eType">
        /// The type of message box dialog that should be presented
        /// </param>
        /// <param name="cancelText">
        /// A formatted NLSmartString that is to be displayed on the No/Cancel button
        /// </param>
        /// <param name="yesText">
        /// A formatted NLSmartString that is to be displayed on the Yes button
        /// </param>
        /// <param name="noText">
        /// A formatted NLSmartString that is to be displayed on the No button
        /// </param>
        public MessageBoxResultType ShowMessageBox(NLSmartString statusText, MessageBoxType eType, NLSmartString cancelText, NLSmartString yesText, NLSmartString noText)
        {
            // All three button texts are handed to the main form unchanged; this wrapper applies
            // no defaults of its own.
            return ((VGABaseForm)GetMainForm()).ShowMessageBox(statusText, eType, cancelText, yesText, noText);
        }

        /// <summary>
        /// This function shows a modal dialog box with a title, text and displays a specified set of buttons 
        /// depending on the message box type.
        /// </summary>
        /// <param name="titleText">
        /// A formatted NLSmartString that is to be displayed as the title (instead of matching the MessageBoxType)
        /// </param>
        /// <param name="statusText">
        /// A formatted NLSmartString that is to be formatted and displayed in the message box.
        /// </param>
        /// <param name="eType">
        /// The type of message box dialog that should be presented
        /// </param>
        /// <returns> The returned MessageBoxResultType</returns>
        public MessageBoxResultType ShowMessageBox(NLSmartString titleText, NLSmartString statusText, MessageBoxType eType)
        {
            return ((VGABaseForm)GetMainForm()).ShowMessageBox(titleText, statusText, eType);
        }

        /// <summary>
        /// This function shows a modal dialog box with text and displays a specified set of buttons depending on 
        /// the message box type (actually puts it at the end of pending messages)
        /// </summary>
        /// <param name="statusText">
        /// A formatted NLSmartString that is to be formatted and displayed in the message box.
        /// </param>
        /// <param name="eType">
        /// The type of message box dialog that should be presented
        /// </param>
        public MessageBoxResultType ShowMessageBox(NLSmartString sTitleText, NLSmartString statusText, MessageBoxType eType, ref bool bMsgShown)
        {
            // While a wait message box is up, nothing is shown, bMsgShown is set to false and
            // MsgBox_ResultOK is returned. Callers must test bMsgShown before trusting the result,
            // because an OK here does not mean the user answered.
            if (((VGABaseForm)GetMainForm()).IsShowingWaitMessageBox())
            {
                bMsgShown = false;
                // This OK result is a placeholder for a box that was never shown, not a user
                // choice.
                return MessageBoxResultType.MsgBox_ResultOK;
            }
            else
                bMsgShown = true;

            // Reached only when no wait message box is showing, so bMsgShown is already true
            // before the dialog opens.
            return ShowMessageBox(sTitleText, statusText, eType);
        }

        /// <summary>
        /// This function hides the current message box.
        /// </summary>
        public void HideMessageBox()
        {
            ((VGABaseForm)GetMainForm()).HideMessageBox();
        }

        /// <summary>
        /// This function returns the currently used MessageBoxType
        /// </summary>
        public MessageBoxType GetCurrentMessageBoxType()
        {
            // Like the other message box wrappers, this depends on GetMainForm returning a
            // VGABaseForm.
            return ((VGABaseForm)GetMainForm()).GetCurrentMessageBoxType();
        }
        /// <summary>
        /// This function creates a wait message box on the main form.
        /// </summary>
        /// <returns>the wait message box to use</returns>
        public IProgressDialog CreateWaitMessageBox(NLSmartString waitingInfoText, NLSmartString cancelText, CancelCallback cancelCallback)
        {
            // The wait box is always created on the main form, never on the active form, unlike
            // the floating message box.
            return ((VGABaseForm)GetMainForm()).CreateWaitMessageBox(waitingInfoText, cancelText, cancelCallback);
        }

        /// <summary>
        /// This function routes us to the form that calls us so we can get a reference onto that form
        /// </summary>
        public IFloatingMessageBox ShowFloatingMessageBox(NLSmartString statusText)
        {
            // When the active form is exactly the main form's size, the floating box goes on the
            // active form. Any other size, such as a smaller dialog, falls back to the main form.
            // Whichever form is chosen must be a VGABaseForm, or the explicit cast throws
            // InvalidCastException. A null active form throws on the Size access before any cast.
            if (GetActiveForm().Size == GetMainForm().Size)
            {
                return ((VGABaseForm)GetActiveForm()).ShowFloatingMessageBox(statusText);
            }
            return ((VGABaseForm)GetMainForm()).ShowFloatingMessageBox(statusText);
        }

        /// <summary>
        /// This function routes us to the form that calls us so we can get a reference onto that form
        /// </summary>
        public IFloatingMessageBox ShowFloatingMessageBox(NLSmartString statusText, bool bClickable)
        {
            // Same routing as the overload without bClickable. The box goes on the active form
            // only when its Size equals the main form's Size, and otherwise on the main form.
            // bClickable is passed through unchanged either way.
            if (GetActiveForm().Size == GetMainForm().Size)
            {
                return ((VGABaseForm)GetActiveForm()).ShowFloatingMessageBox(statusText, bClickable);
            }
            return ((VGABaseForm)GetMainForm()).ShowFloatingMessageBox(statusText, bClickable);
        }
        #endregion

        #region Command Hook Customizations

        #region Get Image
        /// <summary>
        /// This method returns a bitmap of the target type given dependent on whether the target is being held on a tiltable holder.
        /// This image is used by the clickable bitmap buttons on the station setup screen and on the side shot screen.  These variables
        /// can't be put into the SCS900Bitmaps as they would be created before the user decides which device they are using (Jogger or Monarch)
        /// </summary>

        public NLSmartBitmap GetTargetImage(PrismTypes prismType, bool bUsingTiltableHolder)
        {
            // Only t_rmt602 and t_rmt603 have tiltable-holder images. For every other prism type,
            // bUsingTiltableHolder is ignored.
            switch (prismType)
            {
                case PrismTypes.t_rmt602:
                    if (bUsingTiltableHolder)
                        return SCS900Bitmaps.rmt602_tiltable;
                    return SCS900Bitmaps.rmt602;
                case PrismTypes.t_rmt606:
                    return SCS900Bitmaps.rmt606;
                case PrismTypes.t_mttod:
                    return SCS900Bitmaps.rmtsmc;
                case PrismTypes.t_rmt603:
                    if (bUsingTiltableHolder)
                        return SCS900Bitmaps.rmtslr_tiltable;
                    return SCS900Bitmaps.rmtslr;
                case PrismTypes.t_normal_prism:
                    return SCS900Bitmaps.NormalPrism;
                // Custom and custom mini prisms share one image.
                case PrismTypes.t_custom_prism:
                case PrismTypes.t_custom_mini_prism:
                    return SCS900Bitmaps.CustomPrism;
                case PrismTypes.t_ad360_target:
                    return SCS900Bitmaps.AD360_Target;
                case PrismTypes.t_360:
                    return SCS900Bitmaps._360;
                case PrismTypes.t_360id:
                    return SCS900Bitmaps._360ID;
                case PrismTypes.t_acrylic_target:
                    return SCS900Bitmaps.acrylic_target;
                case PrismTypes.t_tt_prism:
                    return SCS900Bitmaps.BrimetoTraversePrism;
                case PrismTypes.t_lighthouse_target:
                    return SCS900Bitmaps.Lighthouse_target;
                case PrismTypes.t_mt900_target:
                    return SCS900Bitmaps.MT900_Target;
                case PrismTypes.t_brimeto_mini_amp_prism:
                    return SCS900Bitmaps.AMP;
                case PrismTypes.t_brimeto_mini_amt_prism:
                    return SCS900Bitmaps.AMT;
                case PrismTypes.t_calbar_in:
                    return SCS900Bitmaps.backsightprism;
                case PrismTypes.t_measure_up_tool:
                    return SCS900Bitmaps.MeasureupTool;
                case PrismTypes.t_mast_measure_up_tool:
                    return SCS900Bitmaps.MastMeasureupTool;
                case PrismTypes.t_leica_360:
                    return SCS900Bitmaps.Leica360;
                case PrismTypes.t_leica_circular_360:
                    return SCS900Bitmaps.LeicaCircular;
                case PrismTypes.t_leica_hds:
                    return SCS900Bitmaps.LeicaHDS;
                case PrismTypes.t_leica_mini:
                    return SCS900Bitmaps.LeicaMini;
                case PrismTypes.t_leica_mini360:
                    return SCS900Bitmaps.LeicaMini360;
                // Mini zero reuses the plain LeicaMini image; there is no separate bitmap for it.
                case PrismTypes.t_leica_mini_zero:
                    return SCS900Bitmaps.LeicaMini;
                case PrismTypes.t_leica_reflector:
                    return SCS900Bitmaps.LeicaRefl;
            }
            // Any prism type not listed yields null, so callers must handle a missing image.
            return null;
        }
        #endregion

        #region Common UI Image Util Method
        /// <summary>
        /// This method returns the corresponding device-dependent image given the specified type of image 
        /// Monarch chosen to give us more flexibility as to creation of more images based on the amount of images handled on a non-warehouse model
        /// </summary>
        /// <param name="imageType">Identifies the type of UI image</param>
        /// <returns>A device-dependent image that corresponds to the type of UI requested</returns>
        public NLSmartBitmap GetImage(UIImage imageType)
        {
            // Only the two offset images pass through GUISettings.ResizeBitmap. The design-type
            // and list images are returned as stored, without platform scaling.
            switch (imageType)
            {
                case UIImage.DesignTypeNoDesign:
                    return SCS900Bitmaps.DesignType_NoDesign;
                case UIImage.DesignTypeSurfaces:
                    return SCS900Bitmaps.DesignType_SurfaceDesign;
                case UIImage.DesignTypeStakeout:
                    return SCS900Bitmaps.DesignType_StakeoutDesign;
                case UIImage.DesignTypeRoad:
                    return SCS900Bitmaps.DesignType_RoadDesign;
                case UIImage.DesignTypeTunnel:
                    return SCS900Bitmaps.DesignType_TunnelDesign;
                case UIImage.DesignTypeVCLs:
                    return SCS900Bitmaps.DesignType_VclDesign;
                case UIImage.ListCollapse:
                    return SCS900Bitmaps.list_collapse;
                case UIImage.ListExpand:
                    return SCS900Bitmaps.list_expand;
                case UIImage.ListWarning:
                    return SCS900Bitmaps.list_warning;
                case UIImage.OffsetUp:
                    return GUISettings.ResizeBitmap(SCS900Bitmaps.offset_up);
                case UIImage.OffsetDown:
                    return GUISettings.ResizeBitmap(SCS900Bitmaps.offset_down);
            }
            // Image types not listed return null rather than a default bitmap.
            return null;
        }
        #endregion

        #region Spacer Controls
        /// <summary>
        /// This method creates a static spacer control
        /// </summary>
        public IGCStaticSpacerControl CreateStaticSpacerControl()
        {
            return new VGASpacerControl();
        }

        /// <summary>
        /// This method creates a static vertical spacer control
        /// </summary>
        public IGCStaticVerticalSpacerControl CreateStaticVerticalSpacerControl(int iHeight)
        {
            // The height is passed to the spacer's constructor as given; this factory does not
            // scale or check it.
            return new VGAVerticalSpacerControl(iHeight);
        }

        /// <summary>
        /// Creates an IGCLevelControl
        /// </summary>
        /// <returns>Appropriate IGCLevelControl.</returns>
        /// <remarks>
        /// <Returns>
        /// A wrapped level control control with adjustments to resize based on the parent control and its height and width based on the current platform 
        /// and resolution
        /// </Returns>
        /// </remarks>
        public IGCLevelControl CreateLevelControl()
        {
            return new VGALevelControl();
        }
        #endregion
        #endregion
    }
}
