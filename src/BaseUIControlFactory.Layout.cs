/*
 * Builds the VGA user interface pieces: it creates forms, dialogs, controls and status bar items,
 * forwards layout metrics from the shared static bitmapCache, drives the pop-up keyboard through
 * keyboardHost, and tracks the open forms as a stack in activeForms. GetMainForm creates the main
 * form on first use and pushes it as the first stack entry, and Destroy later disposes it together
 * with the cached bitmaps. The keyboard methods share static state (keyboardType,
 * keyboardFormHandle, keyboardAttached): TempShowKeyboard attaches the keyboard once, then
 * switches forms by comparing window handles, and KillPopUpKeyboard clears the type and handle.
 * Each Create method returns a new instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Brimeto.Notelib;
using Brimeto.SCS900.Framework;
using Brimeto.SCS900.Framework.Workflow;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Resources.Strings;
using Brimeto.SCS900.Testing.API;
using  Brimeto.SCS900.Driver.GPS;


namespace Brimeto.SCS900.UI.VGA
{
    public partial class BaseUIControlFactory : IGCUIFactory
    {
        #region Public functions

        /// <summary>
        /// Stores the scaled copy of the bitmap rather than the bitmap passed in; a repeated key
        /// replaces the earlier dictionary entry. Destroy disposes every value held in
        /// cachedBitmaps.
        /// </summary>
        private void CacheBitmap(string key,
                                 NLSmartBitmap bitmap)
        {
            cachedBitmaps[key] = GUISettings.ScaleBitmap(bitmap);
        }
        
        /// <summary>
        /// Releases any allocated resources. 
        /// </summary>
        public void Destroy()
        {
            // The null check lets Destroy run when the main form was never created. Clearing the
            // field afterwards means a later GetMainForm call builds a new form instead of
            // returning a disposed one.
            if (_mainForm != null)
            {
                _mainForm.Dispose();
                _mainForm = null;
            }

            // Disposes every bitmap that CacheBitmap stored, each of them the scaled copy returned
            // by GUISettings.ScaleBitmap.
            foreach (NLSmartBitmap bitmap in cachedBitmaps.Values)
            {
                bitmap.Dispose();
            }

            // UISettings is destroyed last, after the form and bitmaps have been released.
            UISettings.Destroy();
        }

        /// <summary>
        /// Adjusts the scaler for the dpi since the dpi was copied from the standard to show how much bigger the screen display was with the standard true display of dpi.
        /// </summary>
        /// <param name="dpiScaler">Scale used for dpi.</param>
        public static float AdjustDpiScaler(float dpiScaler)
        {
            // Divides by a fixed factor smaller than one, so the scaler always grows. For example,
            // an input of 1.0 gives about 1.914, and an input equal to the factor gives exactly
            // 1.0. The division happens in double and is then cast to float.
            return (float)(dpiScaler / 0.5223880597014925);
        }

        /// <summary>
        /// Returns a reference to the main form, creating it if it doesn't exist yet. 
        /// </summary>
        public IGCMainForm GetMainForm()
        {
            // Lazy creation: only the first call does this work, and later calls return the same
            // form until Destroy clears it.
            if (_mainForm == null)
            {
                // Language settings are applied before the main form is constructed.
                UISettings.ApplyLanguageSettings();

                _mainForm = new VGAMainForm();
                // ControlGraphics is only assigned here, so it stays unset until the main form
                // exists. It is drawn from the main form's window.
                ControlGraphics = _mainForm.CreateGraphics();
                // Makes the main form the first entry of activeForms. PopActiveForm relies on
                // activeForms[0] being this form when it decides whether to report activation.
                PushActiveForm(_mainForm);
            }
            return _mainForm;
        }

        /// <summary>
        /// Amount of dip between the main form's top and the top edge of anything rendered on it.
        /// </summary>
        public static int TopMargin =>
            10;

        /// <summary>
        /// From here on, each layout metric is a read-only static pass-through to bitmapCache, so
        /// its value is whatever that cache computed for the current screen. TopMargin above is the
        /// one fixed constant.
        /// </summary>
        public static int ScreenHeight =>
            bitmapCache.ScreenHeight;

        #endregion

        #region Public properties

        /// <summary>
        /// These forwards read bitmapCache on every access. Nothing is copied or cached in this
        /// class, so they follow any change in the cache.
        /// </summary>
        public static int ScreenWidth =>
            bitmapCache.ScreenWidth;

        public static int FXLButtonWidth =>
    bitmapCache.FXLButtonWidth;

        public static int MapToolbarButtonHeight =>
            bitmapCache.MapToolbarButtonHeight;

        public static int MapToolbarButtonWidth =>
            bitmapCache.MapToolbarButtonWidth;

        public static int MapDetailedModeOffset =>
            bitmapCache.MapDetailedModeOffset;

        public static int MapTextBuffer =>
            bitmapCache.MapTextBuffer;

        public static int MaxToolbarHeight =>
            bitmapCache.MaxToolbarHeight;

        public static int MaxToolbarWidth =>
            bitmapCache.MaxToolbarWidth;

        public static int ToolbarHeightAdjustment =>
            bitmapCache.ToolbarHeightAdjustment;

        /// <summary>
        /// Unlike most neighbouring metrics, this one is a Size rather than a single int.
        /// </summary>
        public static Size FxlWindowSize =>
            bitmapCache.FxlWindowSize;

        public static int FxlWindowLeft =>
            bitmapCache.FxlWindowLeft;

        public static int FxlComboWidth =>
            bitmapCache.FxlComboWidth;

        public static int FxlWindowOffset =>
            bitmapCache.FxlWindowOffset;



        public static int BottomMargin =>
            bitmapCache.BottomMargin;

        public static int SplashScreenLeft =>
            bitmapCache.SplashScreenLeft;

        public static int SplashScreenTextTop =>
            bitmapCache.SplashScreenTextTop;

        public static int SplashScreenCopyTop =>
            bitmapCache.SplashScreenCopyTop;

        public static int SplashScreenCopyWidth =>
            bitmapCache.SplashScreenCopyWidth;

        public static int SplashScreenCopyHeight =>
            bitmapCache.SplashScreenCopyHeight;

        public static int StatusbarHeight =>
            bitmapCache.StatusbarHeight;

        public static int StatusbarDefaultWidth =>
            bitmapCache.StatusbarDefaultWidth;

        public static int StatusbarBatteryWidth =>
            bitmapCache.StatusbarBatteryWidth;

        public static int StatusbarConnectionWidth =>
            bitmapCache.StatusbarConnectionWidth;

        public static int StatusbarTop =>
            bitmapCache.StatusbarTop;

        public static int StatusbarTextOffset =>
            bitmapCache.StatusbarTextOffset;

        #region StatusBar

        /// <summary>
        /// Horizontal positions of the status bar items, read from bitmapCache just like the widths
        /// above.
        /// </summary>
        public static int StatusbarModeLeft =>
            bitmapCache.StatusbarModeLeft;

        public static int StatusbarConnectionLeft =>
            bitmapCache.StatusbarConnectionLeft;

        public static int StatusbarBatteryLeft =>
            bitmapCache.StatusbarBatteryLeft;

        public static int StatusbarWanLeft =>
            bitmapCache.StatusbarWanLeft;

        public static int StatusbarFeatureLeft =>
            bitmapCache.StatusbarFeatureLeft;

        public static int StatusbarFeature1Left =>
            bitmapCache.StatusbarFeature1Left;

        public static int FlowlayoutMargin =>
            bitmapCache.FlowlayoutMargin;

        public static int FlowlayoutBottomMargin =>
            bitmapCache.FlowlayoutBottomMargin;

        public static int FlowlayoutScrollWidth =>
            bitmapCache.FlowlayoutScrollWidth;

        /// <summary>
        /// The main form's outer margins and the spacing between items. Each one is a one-line
        /// forward to bitmapCache.
        /// </summary>
        public static int MainformMarginTop => bitmapCache.MainformMarginTop;
        public static int MainformMarginLeft => bitmapCache.MainformMarginLeft;
        public static int MainformMarginBottom => bitmapCache.MainformMarginBottom;
        public static int MainformMarginRight => bitmapCache.MainformMarginRight;
        public static int MainformHorizontalInterval => bitmapCache.MainformHorizontalInterval;
        public static int MainformVerticalInterval => bitmapCache.MainformVerticalInterval;

        /// <summary>
        /// Unlike the properties around it, this takes the number of menu items, so the column
        /// count can differ by item count. The answer comes from bitmapCache.GetColumnSpan.
        /// </summary>
        public static int MainMenuItemsPerRow(int count)
        {
            return bitmapCache.GetColumnSpan(count);
        }

        public static int FeatureMenuItemsPerRow => bitmapCache.FeatureMenuItemsPerRow;
        /// <summary>
        /// These are double factors rather than pixel counts. Callers multiply them into sizes
        /// themselves.
        /// </summary>
        public static double WidthScalar => bitmapCache.WidthScalar;
        public static double HeightScalar => bitmapCache.HeightScalar;
        public static double TextScalar => bitmapCache.TextScalar;
        public static double GPSIconScalar => bitmapCache.GPSIconScalar;
        public static double DropDownScalar => bitmapCache.DropDownScalar;
        public static int LeftBarYOffset => bitmapCache.LeftBarYOffset;

        public static int ViewTextOffset => bitmapCache.ViewTextOffset;

        public static bool ShrinkStatusBarText => bitmapCache.ShrinkStatusBarText;

        public static double NorthArrowScale => bitmapCache.NorthArrowScale;

        public static int LevelBubbleX => bitmapCache.LevelBubbleX;

        public static int LevelBubbleY => bitmapCache.LevelBubbleY;

        /// <summary>
        /// File dialog placement values come back as Point and Size structs taken directly from
        /// bitmapCache.
        /// </summary>
        public static Point FileComboLocation => bitmapCache.FileComboLocation;

        public static Size FileTypeLabelSize => bitmapCache.FileTypeLabelSize;

        public static Size FileComboSize => bitmapCache.FileComboSize;

        public static Point FileNameLocation => bitmapCache.FileNameLocation;
        public static Point FileTypeLabelLocation => bitmapCache.FileTypeLabelLocation;

        public static Point FileNameLabelLocation => bitmapCache.FileNameLabelLocation;

        public static Size FileListSize => bitmapCache.FileListSize;

        public static Size FileListControlSize => bitmapCache.FileListControlSize;

        #endregion

        /// <summary>
        /// Portrait and IsPortrait read the same bitmapCache value. One serves static callers and
        /// the other serves instance callers.
        /// </summary>
        public static bool Portrait => bitmapCache.Portrait;

        public bool IsPortrait => bitmapCache.Portrait;

        /// <summary>
        /// Reads controlCache rather than bitmapCache.
        /// </summary>
        public bool SupportsTS => controlCache.SupportsTS;

        /// <summary>
        /// Caps lock state lives in keyboardHost. These two methods only query and toggle it there.
        /// </summary>
        public static bool IsKeyboardCapsKeyOn()
        {
            return keyboardHost.IsCapsKeyOn();
        }

        public static void ToggleKeyboardCapsKey()
        {
            keyboardHost.ToggleCapsKey();
        }

        #region Keyboard related

		
        /// <summary>
        /// The fixed dimensions use ReservedWidth and ContentHeight, while KeyboardWidth and
        /// KeyboardHeight use the visible size. The two pairs can therefore differ.
        /// </summary>
        public static int FixedKeyboardWidth => keyboardHost.ReservedWidth;

        public static int FixedKeyboardHeight => keyboardHost.ContentHeight;

        public static int KeyboardWidth => keyboardHost.VisibleWidth;

        public static int KeyboardHeight => keyboardHost.VisibleHeight;

        public static int KeyboardTop => keyboardHost.KeyboardTop;

        public static bool ShowingKeyboard => keyboardHost.IsVisible;

        public static void SetKeyboardToBackground()
        {
            keyboardHost.SetToBackground();
        }

        public static void SetKeyboardToForeground()
        {
            keyboardHost.SetToForeground();
        }

        /// <summary>
        /// KillPopUpKeyboard repeats the IsEnabled check, and its true/false result is discarded
        /// here.
        /// </summary>
        public void KillKeyboard()
        {
            if (keyboardHost.IsEnabled)
            {
                KillPopUpKeyboard();
            }
        }
        
        /// <summary>
        /// Hides the popup if it exists. 
        /// </summary>
        /// <returns>Returns true if the pop-up keyboard is available.</returns>
        public static bool KillPopUpKeyboard()
        {
            // When the keyboard is disabled, nothing changes and false is returned.
            if(keyboardHost.IsEnabled)
            {
                // The type and handle are reset even if the keyboard is already hidden. Because
                // keyboardFormHandle becomes IntPtr.Zero while keyboardAttached stays set, the
                // next TempShowKeyboard sees a handle mismatch and calls PushForm instead of
                // Attach.
                keyboardType = KeyboardType.None;
                keyboardFormHandle = IntPtr.Zero;

                // The hide and the refresh happen only when the keyboard is showing.
                if (keyboardHost.IsVisible)
                {
                    keyboardHost.Hide();

                    // GetActiveForm reads the top of activeForms, and the result is cast to
                    // VGABaseForm before it is refreshed.
                    if (Instance.GetActiveForm() != null)
                    {
                        ((VGABaseForm)Instance.GetActiveForm()).InvokeRefresh();
                    }
                }

                // Returns true whenever the keyboard is enabled, whether or not anything was
                // hidden.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Hides the keyboard unless the form forces it to be displayed. 
        /// </summary>
        public static void HideKeyboard(VGABaseForm form)
        {
            // All three conditions must hold. A null form still hides the keyboard, but then no
            // form is refreshed.
            if (keyboardHost.IsEnabled && keyboardHost.IsVisible && (form == null || !form.ForceKeyboardDisplay))
            {
                keyboardHost.Hide();

                if (form != null)
                {
                    form.InvokeRefresh();
                }
            }
        }
        
        /// <summary>
        /// Shows the keyboard for the given form.
        /// </summary>
        /// <param name="form">The VGABaseForm that has focus.</param>
        public static void TempShowKeyboard(VGABaseForm form, KeyboardType type)
        {
            // Nothing happens if the keyboard is disabled or form is null.
            if (keyboardHost.IsEnabled)
            {
                if (form != null)
                {
                    // The first call attaches the keyboard to this form using bitmapCache and
                    // records the form's handle. Later calls skip this step because
                    // keyboardAttached is never cleared here.
                    if (!keyboardAttached)
                    {
                        keyboardHost.Attach(type, bitmapCache, form);

                        keyboardFormHandle = form.Handle;
                        keyboardAttached = true;
                    }

                    // Right after the first attach the handles match, so PushForm is skipped.
                    // Later, a different form, or a handle cleared by KillPopUpKeyboard, makes
                    // keyboardHost push the new form.
                    if (keyboardFormHandle != form.Handle)
                    {
                        keyboardHost.PushForm(type, form);

                        keyboardFormHandle = form.Handle;
                    }

                    // The requested type is recorded before the keyboard is opened with it.
                    keyboardType = type;
                    keyboardHost.Open(keyboardType);
                    // Brings the form's caps lock display in line once the keyboard is open.
                    form.SyncCapsLockState();

                    // A form that forces keyboard display is refreshed only if it asks for it.
                    // Every other form is always refreshed.
                    if (!form.ForceKeyboardDisplay || form.InvokeRefreshNeededForForceKeyboardDisplay)
                    {
                        form.InvokeRefresh();
                    }
                }
            }
        }

        #endregion

        #region IGCUIFactory Members

        /// <summary>
        /// Holds the Graphics created in GetMainForm. Only this class can replace it.
        /// </summary>
        internal Graphics ControlGraphics
        {
            get => controlGraphics;
            private set => controlGraphics = value;
        }

        /// <summary>
        /// Appends to the end of activeForms, so the last entry is the top of the stack. No check
        /// prevents the same form from being pushed twice.
        /// </summary>
        public void PushActiveForm(IGCForm form)
        {
            activeForms.Add(form);
        }

        public void PopActiveForm()
        {
            // Removes the top entry. The list must hold at least one form, because indexing at
            // Count - 1 on an empty list throws ArgumentOutOfRangeException.
            activeForms.Remove(activeForms[activeForms.Count - 1]);

            // When only the bottom form remains, it is the main form, and no menu is showing, the
            // test manager is told that the main form is active again.
            if (activeForms.Count == 1)
            {
                if (activeForms[0] is VGAMainForm)
                {
                    VGAMainForm mainform = (VGAMainForm)activeForms[0];

                    if (mainform.ShowingMenus() == false)
                    {
                        MainUIClass.theTestManager.SendEventMainFormActivated(mainform);
                    }
                }
            }

        }

        /// <summary>
        /// Returns a new array, so callers get a snapshot that later pushes and pops do not change.
        /// </summary>
        internal IGCForm[] GetActiveForms()
        {
            return activeForms.ToArray();
        }
        /// <summary>
        /// The top of the stack. Like PopActiveForm, this throws if no form has been pushed.
        /// </summary>
        public IGCForm GetActiveForm()
        {
            return activeForms[activeForms.Count - 1];
        }

        /// <summary>
        /// Backed by the separate field form, not by activeForms, so setting it does not change the
        /// stack.
        /// </summary>
        public IGCForm ActivePopupForm
        {
            get => form;
            internal set => form = value;
        }

        /// <summary>
        /// Returns the form directly below the top, or null when fewer than two forms are open.
        /// </summary>
        public IGCForm GetFormUnderActiveForm()
        {
            if (activeForms.Count > 1)
            {
                return activeForms[activeForms.Count - 2];
            }
            else
            {
                return null;
            }
        }

        public IGCFlowLayoutDialog CreateFlowLayoutDialog()
        {
            return new VGAFlowLayoutDialog();
        }

        public IGCWorkflowDialog CreateWorkflowDialog(PanelBasedWorkflow workflow, bool bCreateNewDialog)
        {
            // Constructs a new VGAWorkflowDialog on each call, passing false as the constructor's
            // second argument.
            var dialog = new VGAWorkflowDialog(workflow, false);

            return dialog;
        }

        public void DestroyWorkflowDialog(IGCWorkflowDialog dialog)
        {

            // Only VGAWorkflowDialog instances are handled. Any other implementation, or null, is
            // left untouched.
            var localDialog = dialog as VGAWorkflowDialog;
            if (localDialog != null)
            {
                // State is reset before the dialog is disposed.
                localDialog.ResetState();
                localDialog.Dispose();
            }
        }

        public IScrollingTopbarItem CreateScrollingTopbarItem()
        {
            return new VGAScrollingTopbarItem();
        }

        public IGCStaticTextControl CreateStaticTextControl()
        {
            return new VGAUIStaticTextControl();
        }

        public IGCStaticNewLineControl CreateStaticNewLineControl()
        {
            return new VGANewLineControl();
        }

        public IGCEditableTextControl CreateEditableTextControl()
        {
            // The parameterless overload gives a non-numeric control.
            return CreateEditableTextControl(false);
        }

        public IGCEditableTextControl CreateEditableTextControl(bool isNumeric)
        {
            var control = new VGAUIEditableTextControl(isNumeric);

            return control;
        }

        public IGCEditableTextControl CreateEditableTextControl(bool isNumeric, bool trimEnd)
        {
            var returnCtrl = new VGAUIEditableTextControl(isNumeric, trimEnd);
            return returnCtrl;
        }

        /// <summary>
        /// The point name and point code controls are plain non-numeric editable text controls with
        /// no extra setup.
        /// </summary>
        public IGCEditableTextControl CreatePointNameEditControl()
        {
            var returnCtrl = new VGAUIEditableTextControl(false);
            return returnCtrl;
        }

        public IGCEditableTextControl CreatePointCodeEditControl()
        {
            var returnCtrl = new VGAUIEditableTextControl(false);
            return returnCtrl;
        }

        public IGCScrollButton CreateScrollButton()
        {
            return new VGAScrollButton();
        }

        public IScrollingTopbarControl CreateScrollingTopbarControl()
        {
            return new VGAScrollingTopbarControl();
        }

        /// <summary>
        /// Builds a new toolbar on every call. Nothing is cached or reused.
        /// </summary>
        public IToolbar GetToolbar()
        {
            var toolbar = new VGAToolbar();

            return toolbar;
        }

        public IFixedTopbarControl CreateFixedTopbarControl()
        {
            return new VGAFixedTopbarControl();
        }

        public IGCBitmapButtonControl CreateTopbarMenuButton()
        {
            var returnCtrl = new VGABitmapButton();

            // SetBitmap must come first, because the next line sizes the button from the Image it
            // sets.
            returnCtrl.SetBitmap(SCS900Bitmaps.show_menu, "", true);
            returnCtrl.Size = returnCtrl.Image.Size;

            return returnCtrl;
        }

        public IGCStickyBitmapButtonControl CreateRoadCustomFeatureStartPointButton()
        {
            // The three road custom feature buttons share one pattern: set the bitmap, fit the
            // size to the image, and use a light grey (192, 192, 192) background. Only the bitmap
            // differs between them.
            var returnCtrl = new VGAStickyBitmapButton();

            returnCtrl.SetBitmap(SCS900Bitmaps.START_POINT3, "", true);
            returnCtrl.Size = returnCtrl.Image.Size;
            returnCtrl.BackColor = Color.FromArgb(192, 192, 192);

            return returnCtrl;
        }

        public IGCStickyBitmapButtonControl CreateRoadCustomFeatureEndPointButton()
        {
            var returnCtrl = new VGAStickyBitmapButton();

            returnCtrl.SetBitmap(SCS900Bitmaps.END_POINT3, "", true);
            returnCtrl.Size = returnCtrl.Image.Size;
            returnCtrl.BackColor = Color.FromArgb(192, 192, 192);

            return returnCtrl;
        }

        public IGCStickyBitmapButtonControl CreateRoadCustomFeatureSelectSegmentButton()
        {
            var returnCtrl = new VGAStickyBitmapButton();

            returnCtrl.SetBitmap(SCS900Bitmaps.LINE_BLUE, "", true);
            returnCtrl.Size = returnCtrl.Image.Size;
            returnCtrl.BackColor = Color.FromArgb(192, 192, 192);

            return returnCtrl;
        }




        /// <summary>
        /// Each status item factory here passes the caller's onItem handler into the new item's
        /// constructor.
        /// </summary>
        public IGCStatusBarModeItem CreateModeStatusItem(StatusItemEventHandler onItem)
        {
            return new VGAStatusbarModeItem(onItem);
        }

        public IGCStatusBarGPSItem CreateGPSStatusItem(StatusItemEventHandler onItem)
        {
            return new VGAStatusBarGPSItem(onItem);
        }

        public IGCStatusBarTSItem CreateTSStatusItem(StatusItemEventHandler onItem)
        {
            return new VGAStatusBarTSItem(onItem);
        }

        public IGCStatusBarBatteryItem CreateBatteryStatusItem(StatusItemEventHandler onItem)
        {
            return new VGAStatusBarBatteryItem(onItem);
        }

        public IGCStatusBarRemoteAssistanceItem CreateRemoteAssistanceStatusItem(StatusItemEventHandler onItem)
        {
            return new BrimetoAssistantStatusItem(onItem);
        }

        public IGCStatusBarHeartbeatStatusItem CreateHeartbeatStatusItem(StatusItemEventHandler onItem)
        {
            return new HeartbeatStatusItem(onItem);
        }

        public IGCStatusBarWANItem CreateWANStatusItem(StatusItemEventHandler onItem)
        {
            return new VGAStatusBarWANItem(onItem);
        }

        /// <summary>
        /// The remaining status item factories take no handler and return a new item built with its
        /// parameterless constructor.
        /// </summary>
        public IGCStatusBarFxlItem CreateFxlStatusItem()
        {
            return new VGAStatusBarFxlItem();
        }

        public IGCStatusBarMeasurePointItem CreateChangeStakeLineMethodStatusItem()
        {
            return new VGAChangeStakeLineMethodStatusItem();
        }

        public IGCStatusBarMeasurePointItem CreateSurfaceMeasurePointStatusItem()
        {
            return new VGAStatusBarMeasureSPointItem();
        }

        public IGCStatusBarMeasurePointItem CreateNonSurfaceMeasurePointStatusItem()
        {
            return new VGAStatusBarMeasureNSPointItem();
        }

        public IGCRandomFixedStakeoutItem CreateRandomFixedStakeoutItem()
        {
            return new VGAStatusBarRandomFixedStakeoutItem();
        }

        public IGCStatusBarMeasureLineItem CreateMeasureSurfaceLineStatusItem()
        {
            return new VGAStatusBarMeasureSurfaceLineItem();
        }

        public IGCStatusBarMeasureLineItem CreateMeasureNonSurfaceLineStatusItem()
        {
            return new VGAStatusBarMeasureNonSurfaceLineItem();
        }
        #endregion
        #endregion
    }
}
