#pragma warning disable 1591

namespace Brimeto.SCS900.UI.VGA
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.WindowsCE.Forms;

    using Brimeto.Notelib;
    using Brimeto.SCS900.Resources;
    using Brimeto.SCS900.Resources.Strings;

    /// <summary>
    /// <see cref="BaseUIControlFactory"/> is the <see cref="IGCUIFactory"/> implementation for WM VGA platform.
    /// </summary>
    public partial class BaseUIControlFactory : IGCUIFactory
    {
        /// <summary>
        /// Creates <see cref="VGAStatusBarMeasureCtrlPtItem"/> object.
        /// </summary>
        /// <param name="feature1">A value indicating whether the first feature is supported or not.</param>
        /// <returns>A <see cref="IGCStatusBarMeasurePointItem"/> object of <see cref="VGAStatusBarMeasureCtrlPtItem"/> object.</returns>
        public IGCStatusBarMeasurePointItem CreateMeasureCtrlPtStatusItem(bool feature1)
        {
            // With feature1 set, the item becomes a Control-type status item. Otherwise it keeps
            // whatever type its constructor gives it.
            VGAStatusBarMeasureCtrlPtItem statusbarPointItem = new VGAStatusBarMeasureCtrlPtItem();
            if (feature1)
            {
                statusbarPointItem.m_StatusItemType = StatusItemType.Control;
            }

            return statusbarPointItem;
        }

        /// <summary>
        /// Creates <see cref="VGAStatusBarStakeRoadTypeItem"/> object for features.
        /// </summary>
        /// <param name="feature1">A value indicating whether the first feature is supported or not.</param>
        /// <returns>A <see cref="IGCStatusBarMeasurePointItem"/> object of <see cref="VGAStatusBarStakeRoadTypeItem"/> object.</returns>
        public IGCStatusBarMeasurePointItem CreateStakeoutRoadFeatureStatusItem(bool feature1)
        {
            // Follows the same feature1 rule as CreateMeasureCtrlPtStatusItem. The road stakeout
            // type is fixed per factory method, here feature.
            VGAStatusBarStakeRoadTypeItem statusbarPointItem = new VGAStatusBarStakeRoadTypeItem(RoadStakeoutType.feature);
            if (feature1)
            {
                statusbarPointItem.m_StatusItemType = StatusItemType.Control;
            }

            return statusbarPointItem;
        }

        /// <summary>
        /// Creates <see cref="VGAStatusBarStakeRoadTypeItem"/> object for catch points.
        /// </summary>
        /// <param name="feature1">A value indicating whether the first feature is supported or not.</param>
        /// <returns>A <see cref="IGCStatusBarMeasurePointItem"/> object of <see cref="VGAStatusBarStakeRoadTypeItem"/> object.</returns>
        public IGCStatusBarMeasurePointItem CreateStakeoutRoadCatchPointStatusItem(bool feature1)
        {
            // Road stakeout variant for catch points, with the same feature1 rule.
            VGAStatusBarStakeRoadTypeItem statusbarPointItem = new VGAStatusBarStakeRoadTypeItem(RoadStakeoutType.catchpoint);
            if (feature1)
            {
                statusbarPointItem.m_StatusItemType = StatusItemType.Control;
            }

            return statusbarPointItem;
        }

        /// <summary>
        /// Creates <see cref="VGAStatusBarStakeRoadTypeItem"/> object for locations.
        /// </summary>
        /// <param name="feature1">A value indicating whether the first feature is supported or not.</param>
        /// <returns>A <see cref="IGCStatusBarMeasurePointItem"/> object of <see cref="VGAStatusBarStakeRoadTypeItem"/> object.</returns>
        public IGCStatusBarMeasurePointItem CreateStakeoutRoadLocationStatusItem(bool feature1)
        {
            // Road stakeout variant for locations, with the same feature1 rule.
            VGAStatusBarStakeRoadTypeItem statusbarPointItem = new VGAStatusBarStakeRoadTypeItem(RoadStakeoutType.location);
            if (feature1)
            {
                statusbarPointItem.m_StatusItemType = StatusItemType.Control;
            }

            return statusbarPointItem;
        }

        /// <summary>
        /// Creates <see cref="VGAStatusBarStakeTypeItem"/> object for features.
        /// </summary>
        /// <param name="feature1">A value indicating whether the first feature is supported or not.</param>
        /// <returns>A <see cref="IGCStatusBarMeasurePointItem"/> object of <see cref="VGAStatusBarStakeTypeItem"/> object.</returns>
        public IGCStatusBarMeasurePointItem CreateStakeoutFeatureStatusItem(bool feature1)
        {
            // Non-road stakeout item. feature1 switches it to Control type, as for the road items.
            VGAStatusBarStakeTypeItem statusbarPointItem = new VGAStatusBarStakeTypeItem(StakeoutType.feature);
            if (feature1)
            {
                statusbarPointItem.m_StatusItemType = StatusItemType.Control;
            }

            return statusbarPointItem;
        }

        /// <summary>
        /// Creates <see cref="VGAStatusBarStakeTypeItem"/> object for catch points.
        /// </summary>
        /// <param name="feature1">A value indicating whether the first feature is supported or not.</param>
        /// <returns>A <see cref="IGCStatusBarMeasurePointItem"/> object of <see cref="VGAStatusBarStakeTypeItem"/> object.</returns>
        public IGCStatusBarMeasurePointItem CreateStakeoutCatchPointStatusItem(bool feature1)
        {
            // Catch-point stakeout item, with the same feature1 rule.
            VGAStatusBarStakeTypeItem statusbarPointItem = new VGAStatusBarStakeTypeItem(StakeoutType.catchpoint);
            if (feature1)
            {
                statusbarPointItem.m_StatusItemType = StatusItemType.Control;
            }

            return statusbarPointItem;
        }

        /// <summary>
        /// Creates <see cref="VGAStatusBarStakeTypeItem"/> object for sideslopes.
        /// </summary>
        /// <param name="feature1">A value indicating whether the first feature is supported or not.</param>
        /// <returns>A <see cref="IGCStatusBarMeasurePointItem"/> object of <see cref="VGAStatusBarStakeTypeItem"/> object.</returns>
        public IGCStatusBarMeasurePointItem CreateStakeoutSideSlopeStatusItem(bool feature1)
        {
            // Side-slope stakeout item, with the same feature1 rule.
            VGAStatusBarStakeTypeItem statusbarPointItem = new VGAStatusBarStakeTypeItem(StakeoutType.sideslope);
            if (feature1)
            {
                statusbarPointItem.m_StatusItemType = StatusItemType.Control;
            }

            return statusbarPointItem;
        }

        /// <summary>
        /// Creates <see cref="VGAStatusBarCheckMeasurementTypeItem"/> object.
        /// </summary>
        /// <param name="feature1">A value indicating whether the first feature is supported or not.</param>
        /// <param name="checkMeasureType">The CheckMeasurementType reference.</param>
        /// <returns>A <see cref="VGAStatusBarCheckMeasurementTypeItem"/> object.</returns>
        public IGCCheckMeasurementTypeItem CreateCheckFeatureStatusItem(bool feature1, CheckMeasurementType checkMeasureType)
        {
            // Unlike the stakeout items, no Control type is applied here. The item is built from
            // checkMeasureType.
            return new VGAStatusBarCheckMeasurementTypeItem(checkMeasureType);
        }

        /// <summary>
        /// Create a new <see cref="VGAStatusbarNoConnectionItem"/> object.
        /// </summary>
        /// <returns>An IGCStatusBarItem object of <see cref="VGAStatusbarNoConnectionItem"/> object.</returns>
        public IGCStatusBarItem CreateNoConnectionItem()
        {
            return new VGAStatusbarNoConnectionItem();
        }

        /// <summary>
        /// Creates a new <see cref="VGAUITitleTextControl"/> object.
        /// </summary>
        /// <returns>An <see cref="IGCTitleTextControl"/> object of <see cref="VGAUITitleTextControl"/> object.</returns>
        public IGCTitleTextControl CreateTitleTextControl()
        {
            return new VGAUITitleTextControl();
        }

        /// <summary>
        /// Create a new <see cref="VGAMapFrame"/> object.
        /// </summary>
        /// <returns>An <see cref="IGCMapFrame"/> object of <see cref="VGAMapFrame"/> object.</returns>
        public IGCMapFrame CreateMapFrame()
        {
            return new VGAMapFrame();
        }

        /// <summary>
        /// Create a new <see cref="VGAPanelMapControl"/> object.
        /// </summary>
        /// <param name="bHasZoomToHereButton">Flag indicating whether the 'Zoom to Here' button is enabled.</param>
        /// <param name="bHasXSectionButton">Flag indicating whether the 'Cross Section' button is enabled.</param>
        /// <param name="bHasVProfileButton">Flag indicating whether the 'Vertical Profile' button is enabled.</param>
        /// <returns>An <see cref="IGCPanelMapControl"/> object of <see cref="VGAPanelMapControl"/> object.</returns>
        public IGCPanelMapControl CreatePanelMapControl(bool bHasZoomToHereButton, bool bHasXSectionButton, bool bHasVProfileButton)
        {
            // Flags pass straight through in the order zoom-to-here, cross-section, vertical
            // profile.
            return new VGAPanelMapControl(bHasZoomToHereButton, bHasXSectionButton, bHasVProfileButton);
        }

        /// <summary>
        /// Create a new <see cref="VGAPanel3DMapControl"/> object.
        /// </summary>
        /// <param name="panelImpl">PanelImpl object of Map frame 3D</param>
        /// <returns>An <see cref="IGCPanel3DMapControl"/> object of <see cref="VGAPanel3DMapControl"/> object.</returns>
        public IGCPanel3DMapControl CreatePanel3DMapControl(IGC3DViewMapFrame panelImpl)
        {
            return new VGAPanel3DMapControl(panelImpl);
        }

        /// <summary>
        /// Creates a new <see cref="VGABitmapButton"/> object for the Enter button.
        /// </summary>
        /// <returns>An <see cref="IGCBitmapButtonControl"/> object of <see cref="VGABitmapButton"/> object.</returns>
        public IGCBitmapButtonControl CreateEnterButton()
        {
            VGABitmapButton enterButton = new VGABitmapButton();
            // Normal and pressed images both come from UISettings, and the button text is empty.
            enterButton.SetBitmaps(
                Instance.UISettings.GetEnteryKeyImage(),
                Instance.UISettings.GetPressedEnterKeyImage(),
                string.Empty,
                false);

            enterButton.FontSizeSetting = GUISettings.FontRole.Normal;
            // Size is taken from the normal image after SetBitmaps, so SetBitmaps must come first.
            enterButton.Size = enterButton.Image.Size;
            enterButton.BackColor = GUISettings.ButtonBackgroundColor;
            enterButton.HasBorder = false;
            // White text on the shared button background, the same styling as the Cancel button
            // below.
            enterButton.TextColor = Color.White;

            return enterButton;
        }

        /// <summary>
        /// Creates a new <see cref="VGABitmapButton"/> object for the Cancel button.
        /// </summary>
        /// <returns>An <see cref="IGCBitmapButtonControl"/> object of <see cref="VGABitmapButton"/> object.</returns>
        public IGCBitmapButtonControl CreateCancelButton()
        {
            VGABitmapButton cancelButton = new VGABitmapButton();
            cancelButton.SetBitmaps(
                Instance.UISettings.GetCancelKeyImage(),
                Instance.UISettings.GetPressedCancelKeyImage(),
                string.Empty,
                false);

            cancelButton.FontSizeSetting = GUISettings.FontRole.Normal;
            // Same ordering rule as the Enter button: images first, then size.
            cancelButton.Size = cancelButton.Image.Size;
            cancelButton.BackColor = GUISettings.ButtonBackgroundColor;
            cancelButton.HasBorder = false;
            cancelButton.TextColor = Color.White;

            return cancelButton;
        }

        /// <summary>
        /// Creates a new <see cref="VGABitmapButton"/> object for the Home button.
        /// </summary>
        /// <returns>An <see cref="IGCBitmapButtonControl"/> object of <see cref="VGABitmapButton"/> object.</returns>
        public IGCBitmapButtonControl CreateHomeButton()
        {
            VGABitmapButton homeButton = new VGABitmapButton();
            // Home and Feature buttons carry no text, so only image, size, background and border
            // are set.
            homeButton.SetBitmap(UISettings.GetHomeImage(), string.Empty, false);

            homeButton.Size = homeButton.Image.Size;
            homeButton.BackColor = GUISettings.ButtonBackgroundColor;
            homeButton.HasBorder = false;

            return homeButton;
        }

        /// <summary>
        /// Creates a new <see cref="VGABitmapButton"/> object for the Feature button.
        /// </summary>
        /// <returns>An <see cref="IGCBitmapButtonControl"/> object of <see cref="VGABitmapButton"/> object.</returns>
        public IGCBitmapButtonControl CreateFeatureButton()
        {
            VGABitmapButton featureButton = new VGABitmapButton();
            // The settings image backs the Feature button.
            featureButton.SetBitmap(UISettings.GetSettingsImage(), string.Empty, false);

            featureButton.Size = featureButton.Image.Size;
            featureButton.BackColor = GUISettings.ButtonBackgroundColor;
            featureButton.HasBorder = false;

            return featureButton;
        }

        /// <summary>
        /// Creates a new <see cref="VGABitmapButton"/> object for the Up button.
        /// </summary>
        /// <returns>An <see cref="IGCBitmapButtonControl"/> object of <see cref="VGABitmapButton"/> object.</returns>
        public IGCBitmapButtonControl CreateUpButton()
        {
            VGABitmapButton upButton = new VGABitmapButton();
            // Up and Down pass a text label and true to SetBitmap, unlike Home and Feature. Their
            // background is white rather than the shared button color.
            upButton.SetBitmap(SCS900Bitmaps.UpArrow, SCS900Strings.Btn_Up, true);
            upButton.Size = upButton.Image.Size;
            upButton.BackColor = Color.White;

            return upButton;
        }

        /// <summary>
        /// Creates a new <see cref="VGABitmapButton"/> object for the Down button.
        /// </summary>
        /// <returns>An <see cref="IGCBitmapButtonControl"/> object of <see cref="VGABitmapButton"/> object.</returns>
        public IGCBitmapButtonControl CreateDownButton()
        {
            VGABitmapButton downButton = new VGABitmapButton();
            downButton.SetBitmap(SCS900Bitmaps.DownArrow, SCS900Strings.Btn_Down, true);
            downButton.Size = downButton.Image.Size;
            downButton.BackColor = Color.White;

            return downButton;
        }

        /// <summary>
        /// Creates a new <see cref="TSPointListButtonControl"/> object.
        /// </summary>
        /// <returns>An <see cref="IGCUIControl"/> object of <see cref="TSPointListButtonControl"/> object.</returns>
        public IGCBitmapButtonControl CreatePointListButtonControl()
        {
            // Unscaled variant, the same as CreatePointListButtonControl(false).
            return this.CreateBitmapButtonControl(UIBitmapButton.Point_List, false);
        }

        /// <summary>
        /// Creates a new <see cref="TSPointListButtonControl"/> object.
        /// </summary>
        /// <param name="scaleImage">Scale the image for touch screen or not.</param>
        /// <returns>An <see cref="IGCUIControl"/> object of <see cref="TSPointListButtonControl"/> object.</returns>
        public IGCBitmapButtonControl CreatePointListButtonControl(bool scaleImage)
        {
            return this.CreateBitmapButtonControl(UIBitmapButton.Point_List, scaleImage);
        }

        /// <summary>
        /// Creates a new <see cref="TSReverseLineButtonControl"/> object.
        /// </summary>
        /// <returns>An <see cref="IGCUIControl"/> object of <see cref="TSReverseLineButtonControl"/> object.</returns>
        public IGCBitmapButtonControl CreateReverseLineButtonControl()
        {
            return this.CreateBitmapButtonControl(UIBitmapButton.Reverse_Line);
        }

        /// <summary>
        /// Menu bitmaps are cached by menu id. On the first request a PlaceHolder bitmap is
        /// labelled with imageText, stored unscaled and returned. Later requests return the stored
        /// bitmap, so changed text for an existing id is never applied.
        /// </summary>
        private NLSmartBitmap ResolveMenuBitmap(string imageURI, NLSmartString imageText)
        {
            if (!this.cachedBitmaps.ContainsKey(imageURI))
            {
                // Strings must hold at least one entry for the label to be written.
                NLSmartBitmap newImage = SCS900Bitmaps.PlaceHolder;
                newImage.Strings[0].StringValue = imageText;
                this.cachedBitmaps[imageURI] = newImage;
                return newImage;
            }

            // lastMenuBitmap is updated only on a cache hit, not when the placeholder is first
            // created.
            lastMenuBitmap = this.cachedBitmaps[imageURI] as NLSmartBitmap;

            return this.cachedBitmaps[imageURI] as NLSmartBitmap;
        }

        /// <summary>
        /// Create a new <see cref="VGAUIMenu"/> object.
        /// </summary>
        /// <param name="item">The text of the menu item.</param>
        /// <param name="menuId">The menu item id.</param>
        /// <param name="fontSize">The font size of the menu item.</param>
        /// <param name="onClick">The onClick event handler of the menu item.</param>
        /// <returns>An <see cref="IGCMenuItem"/> object of <see cref="VGAUIMenu"/> object.</returns>
        public IGCMenuItem CreateMenuItem(NLSmartString item, string menuId, int fontSize, EventHandler onClick)
        {
            // menuId serves both as the bitmap cache key and as the item's id.
            return new VGAUIMenu(this.ResolveMenuBitmap(menuId, item), menuId, onClick);
        }

        /// <summary>
        /// Creates a new <see cref="VGAButtonGroupControl"/> object.
        /// </summary>
        /// <returns>An <see cref="IGCButtonGroupControl"/> object of <see cref="VGAButtonGroupControl"/> object.</returns>
        public IGCButtonGroupControl CreateButtonGroupControl()
        {
            return new VGAButtonGroupControl();
        }

        /// <summary>
        /// Create a new <see cref="VGAUIStaticTextControl"/> object.
        /// </summary>
        /// <returns>An <see cref="IGCStaticTextControl"/> object of <see cref="VGAUIStaticTextControl"/> object.</returns>
        public IGCStaticTextControl CreateDialogStaticTextControl()
        {
            return new VGAUIStaticTextControl();
        }

        /// <summary>
        /// Create a new <see cref="VGAUIEditableTextControl"/> object.
        /// </summary>
        /// <returns>An <see cref="IGCEditableTextControl"/> object of <see cref="VGAUIEditableTextControl"/> object.</returns>
        public IGCEditableTextControl CreateDialogEditableTextControl()
        {
            // Dialog editable text is always non-numeric.
            return new VGAUIEditableTextControl(false);
        }

        /// <summary>
        /// Create a new <see cref="VGAWorkflowButton"/> object.
        /// </summary>
        /// <returns>An <see cref="IGCClickableTextControl"/> object of <see cref="VGAWorkflowButton"/> object.</returns>
        public IGCClickableTextControl CreateClickableTextControl()
        {
            return new VGAWorkflowButton();
        }

        /// <summary>
        /// Creates a new <see cref="VGAListboxControl"/> object.
        /// </summary>
        /// <returns>An <see cref="IGCListBoxControl"/> object of <see cref="VGAListboxControl"/> object.</returns>
        public IGCListBoxControl CreateListBoxControl()
        {
            return new VGAListboxControl();
        }

        /// <summary>
        /// Creates a new <see cref="VGAListViewControl"/> object.
        /// </summary>
        /// <returns>An <see cref="IGCListViewControl"/> object of <see cref="VGAListViewControl"/> object.</returns>
        public IGCListViewControl CreateListViewControl()
        {
            return new VGAListViewControl();
        }

        /// <summary>
        /// Create a new <see cref="VGAWorkflowComboBoxControl"/> object.
        /// </summary>
        /// <returns>An <see cref="IGCComboBoxControl"/> object of <see cref="VGAWorkflowComboBoxControl"/> object.</returns>
        public IGCComboBoxControl CreateComboBoxControl()
        {
            return new VGAWorkflowComboBoxControl();
        }

        /// <summary>
        /// Creates a new <see cref="VGADropDownMenuControl"/> object.
        /// </summary>
        /// <returns>An <see cref="IGCDropDownMenuControl"/> object of <see cref="VGADropDownMenuControl"/> object.</returns>
        public IGCDropDownMenuControl CreateDropDownMenuControl()
        {
            return new VGADropDownMenuControl();
        }

        /// <summary>
        /// Create a new <see cref="VGARadioButtonGroupControl"/> object.
        /// </summary>
        /// <returns>An <see cref="IGCRadioButtonGroupControl"/> object of <see cref="VGARadioButtonGroupControl"/> object.</returns>
        public IGCRadioButtonGroupControl CreateRadioButtonGroupControl()
        {
            return new VGARadioButtonGroupControl();
        }

        /// <summary>
        /// Create a new <see cref="VGACheckBoxGroupControl"/> object.
        /// </summary>
        /// <returns>An <see cref="IGCCheckBoxGroupControl"/> object of <see cref="VGACheckBoxGroupControl"/> object.</returns>
        public IGCCheckBoxGroupControl CreateCheckBoxGroupControl()
        {
            return new VGACheckBoxGroupControl();
        }

        /// <summary>
        /// Create a new <see cref="VGACheckBoxGroupControl"/> object.
        /// </summary>
        /// <param name="switchToggleAction">If toggle the checkbox via focus change</param>
        /// <returns>An <see cref="IGCCheckBoxGroupControl"/> object of <see cref="VGACheckBoxGroupControl"/> object.</returns>
        public IGCCheckBoxGroupControl CreateCheckBoxGroupControl(bool switchToggleAction)
        {
            // With switchToggleAction true, a focus change toggles the checkbox.
            return new VGACheckBoxGroupControl(switchToggleAction);
        }

        /// <summary>
        /// Create a new <see cref="VGACheckBoxGroupControl"/> object.
        /// </summary>
        /// <param name="controlCache">How many check boxes the group makes ahead</param>
        /// <returns>An <see cref="IGCCheckBoxGroupControl"/> object of <see cref="VGACheckBoxGroupControl"/> object.</returns>
        public IGCCheckBoxGroupControl CreateCheckBoxGroupControl(int controlCache)
        {
            // Inside this method the parameter name hides the controlCache field. The value is the
            // number of check boxes the group creates ahead.
            return new VGACheckBoxGroupControl(controlCache);
        }

        /// <summary>
        /// Create a new <see cref="VGACameraControl"/> object.
        /// </summary>
        /// <returns>An <see cref="IGCCameraControl"/> object of <see cref="VGACameraControl"/> object.</returns>
        public IGCCameraControl CreateCameraControl()
        {
            return new VGACameraControl();
        }

        /// <summary>
        /// Create a new <see cref="VGASelectFileControl"/> object.
        /// </summary>
        /// <returns>An <see cref="IGCSelectFileControl"/> object of <see cref="VGASelectFileControl"/> object.</returns>
        public IGCSelectFileControl CreateSelectFileControl()
        {
            return new VGASelectFileControl();
        }

        /// <summary>
        /// Create a new <see cref="VGASimpleChoiceDialog"/> object.
        /// </summary>
        /// <returns>An <see cref="IGCSimpleChoiceDialog"/> object of <see cref="VGASimpleChoiceDialog"/> object.</returns>
        public IGCSimpleChoiceDialog CreateSimpleChoiceDialog()
        {
            // The parameterless form leaves number-key shortcuts off.
            return new VGASimpleChoiceDialog(false);
        }

        /// <summary>
        /// Creates a new <see cref="VGASimpleMenuDialog"/> object.
        /// </summary>
        /// <returns>An <see cref="IGCSimpleMenuDialog"/> object of <see cref="VGASimpleMenuDialog"/> object.</returns>
        public IGCSimpleMenuDialog CreateSimpleMenuDialog()
        {
            return new VGASimpleMenuDialog();
        }

        /// <summary>
        /// Create a new <see cref="VGASimpleChoiceDialog"/> object.
        /// </summary>
        /// <param name="bEnableNumKeyShortcut">Flag indicating whether to enable or disable the numerical key's shortcut.</param>
        /// <returns>An <see cref="IGCSimpleChoiceDialog"/> object of <see cref="VGASimpleChoiceDialog"/> object.</returns>
        public IGCSimpleChoiceDialog CreateSimpleChoiceDialog(bool bEnableNumKeyShortcut)
        {
            return new VGASimpleChoiceDialog(bEnableNumKeyShortcut);
        }

        /// <summary>
        /// Create a new <see cref="VGATSStatusDialogControlButton"/> object for the DR control panel button.
        /// </summary>
        /// <returns>An <see cref="IGCBitmapButtonControl"/> object of <see cref="VGATSStatusDialogControlButton"/> object.</returns>
        public IGCBitmapButtonControl CreateDRControlPanelButton()
        {
            // Control panel buttons set an image and its gray disabled counterpart. The label goes
            // into PromptText while Text is set empty, with black text color.
            VGATSStatusDialogControlButton controlPanelButton = new VGATSStatusDialogControlButton();
            controlPanelButton.Image = SCS900Bitmaps.dr;
            controlPanelButton.DisabledImage = SCS900Bitmaps.dr_gray_vga;
            controlPanelButton.PromptText = SCS900Strings.Btn_DR;
            controlPanelButton.Text = NLSmartString.Empty;
            controlPanelButton.TextColor = Color.Black;

            return controlPanelButton;
        }

        /// <summary>
        /// Create a new <see cref="VGATSStatusDialogControlButton"/> object for the EDM mode control panel button.
        /// </summary>
        /// <returns>An <see cref="IGCBitmapButtonControl"/> object of <see cref="VGATSStatusDialogControlButton"/> object.</returns>
        public IGCBitmapButtonControl CreateEdmModeControlPanelButton()
        {
            // Same setup as the DR button; only the bitmap pair and the prompt string differ.
            VGATSStatusDialogControlButton controlPanelButton = new VGATSStatusDialogControlButton();
            controlPanelButton.Image = SCS900Bitmaps.edm;
            controlPanelButton.DisabledImage = SCS900Bitmaps.edm_gray_vga;
            controlPanelButton.PromptText = SCS900Strings.Btn_EdmMode;
            controlPanelButton.Text = NLSmartString.Empty;
            controlPanelButton.TextColor = Color.Black;

            return controlPanelButton;
        }

        /// <summary>
        /// Create a new <see cref="VGATSStatusDialogControlButton"/> object for the tracklight control panel button.
        /// </summary>
        /// <returns>An <see cref="IGCBitmapButtonControl"/> object of <see cref="VGATSStatusDialogControlButton"/> object.</returns>
        public IGCBitmapButtonControl CreateTracklightControlPanelButton()
        {
            // Same setup again, with the tracklight bitmaps and prompt.
            VGATSStatusDialogControlButton controlPanelButton = new VGATSStatusDialogControlButton();
            controlPanelButton.Image = SCS900Bitmaps.tracklight;
            controlPanelButton.DisabledImage = SCS900Bitmaps.tracklight_gray_vga;
            controlPanelButton.PromptText = SCS900Strings.Btn_Tracklight;
            controlPanelButton.Text = NLSmartString.Empty;
            controlPanelButton.TextColor = Color.Black;

            return controlPanelButton;
        }

        /// <summary>
        /// Create a new <see cref="VGATSStatusDialogControlButton"/> object for the level control panel button.
        /// </summary>
        /// <returns>An <see cref="IGCBitmapButtonControl"/> object of <see cref="VGATSStatusDialogControlButton"/> object.</returns>
        public IGCBitmapButtonControl CreateLevelControlPanelButton()
        {
            // Same setup, with the level bitmaps and prompt.
            VGATSStatusDialogControlButton controlPanelButton = new VGATSStatusDialogControlButton();
            controlPanelButton.Image = SCS900Bitmaps.elevel;
            controlPanelButton.DisabledImage = SCS900Bitmaps.elevel_gray_vga;
            controlPanelButton.PromptText = SCS900Strings.Btn_Level;
            controlPanelButton.Text = NLSmartString.Empty;
            controlPanelButton.TextColor = Color.Black;

            return controlPanelButton;
        }

        /// <summary>
        /// Create a new <see cref="VGATSStatusDialogControlButton"/> object for the turn to control panel button.
        /// </summary>
        /// <returns>An <see cref="IGCBitmapButtonControl"/> object of <see cref="VGATSStatusDialogControlButton"/> object.</returns>
        public IGCBitmapButtonControl CreateTurnToControlPanelButton()
        {
            // Same setup, with the turn-to bitmaps and prompt.
            VGATSStatusDialogControlButton controlPanelButton = new VGATSStatusDialogControlButton();
            controlPanelButton.Image = SCS900Bitmaps.turn_to;
            controlPanelButton.DisabledImage = SCS900Bitmaps.turn_to_gray_vga;
            controlPanelButton.PromptText = SCS900Strings.Btn_TurnTo;
            controlPanelButton.Text = NLSmartString.Empty;
            controlPanelButton.TextColor = Color.Black;

            return controlPanelButton;
        }

        /// <summary>
        /// Create a new <see cref="VGATSStatusDialogControlButton"/> object for the autolock control panel button.
        /// </summary>
        /// <returns>An <see cref="IGCBitmapButtonControl"/> object of <see cref="VGATSStatusDialogControlButton"/> object.</returns>
        public IGCBitmapButtonControl CreateAutoLockControlPanelButton()
        {
            // Same setup, with the autolock bitmaps and prompt.
            VGATSStatusDialogControlButton controlPanelButton = new VGATSStatusDialogControlButton();
            controlPanelButton.Image = SCS900Bitmaps.autolock;
            controlPanelButton.DisabledImage = SCS900Bitmaps.autolock_gray_vga;
            controlPanelButton.PromptText = SCS900Strings.Btn_Autolock;
            controlPanelButton.Text = NLSmartString.Empty;
            controlPanelButton.TextColor = Color.Black;

            return controlPanelButton;
        }

        /// <summary>
        /// Create a new <see cref="VGATSStatusDialogControlButton"/> object for the search control panel button.
        /// </summary>
        /// <returns>An <see cref="IGCBitmapButtonControl"/> object of <see cref="VGATSStatusDialogControlButton"/> object.</returns>
        public IGCBitmapButtonControl CreateSearchControlPanelButton()
        {
            // Same setup, with the search bitmaps and prompt.
            VGATSStatusDialogControlButton controlPanelButton = new VGATSStatusDialogControlButton();
            controlPanelButton.Image = SCS900Bitmaps.search;
            controlPanelButton.DisabledImage = SCS900Bitmaps.search_gray_vga;
            controlPanelButton.PromptText = SCS900Strings.Btn_Search;
            controlPanelButton.Text = NLSmartString.Empty;
            controlPanelButton.TextColor = Color.Black;

            return controlPanelButton;
        }

        /// <summary>
        /// Create a new <see cref="VGATSStatusDialogControlButton"/> object for the laser control panel button.
        /// </summary>
        /// <returns>An <see cref="IGCBitmapButtonControl"/> object of <see cref="VGATSStatusDialogControlButton"/> object.</returns>
        public IGCBitmapButtonControl CreateLaserControlPanelButton()
        {
            // Same setup, with the laser bitmaps and prompt.
            VGATSStatusDialogControlButton controlPanelButton = new VGATSStatusDialogControlButton();
            controlPanelButton.Image = SCS900Bitmaps.laser;
            controlPanelButton.DisabledImage = SCS900Bitmaps.laser_gray_vga;
            controlPanelButton.PromptText = SCS900Strings.Btn_Laser;
            controlPanelButton.Text = NLSmartString.Empty;
            controlPanelButton.TextColor = Color.Black;

            return controlPanelButton;
        }
    }
}
