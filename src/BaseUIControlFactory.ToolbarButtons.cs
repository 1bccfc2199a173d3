using System;
using System.Drawing;

using Brimeto.Notelib;
using Brimeto.SCS900.Driver.GPS;
using Brimeto.SCS900.Resources;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Concrete class that serves as a base UI control factory.
    /// </summary>
    public partial class BaseUIControlFactory : IGCUIFactory
    {
        /// <summary>
        /// Create a joystick control panel button.
        /// </summary>
        /// <returns>A joystick control panel button.</returns>
        public IGCBitmapButtonControl CreateJoystickControlPanelButton()
        {
            VGATSStatusDialogControlButton b = new VGATSStatusDialogControlButton();

            b.Image = SCS900Bitmaps.joystick;
            b.DisabledImage = SCS900Bitmaps.joystick_gray;

            b.PromptText = SCS900Strings.Btn_Joystick;
            b.Text = NLSmartString.Empty;
            b.TextColor = System.Drawing.Color.Black;

            return b;
        }

        /// <summary>
        /// Create an inspection pass button.
        /// </summary>
        /// <returns>An inspection pass button.</returns>
        public IGCBitmapButtonControl CreateInspectionPassButton()
        {
            VGABitmapButton b = new VGABitmapButton();

            return b;
        }

        /// <summary>
        /// Create an inspection fail button.
        /// </summary>
        /// <returns>An inspection fail button.</returns>
        public IGCBitmapButtonControl CreateInspectionFailButton()
        {
            VGABitmapButton b = new VGABitmapButton();

            return b;
        }

        /// <summary>
        /// Create brimeto software panel control.
        /// </summary>
        /// <returns>Brimeto software panel control.</returns>
        public IGCGpsBrimetoSoftPanelControl CreateGpsBrimetoSoftPanelControl()
        {
            VGABrimetoSoftPanelControl gpsWinCE = new VGABrimetoSoftPanelControl();

            return gpsWinCE;
        }

        /// <summary>
        /// Scale the map toolbar image to the correct size for this device if needed.
        /// </summary>
        /// <param name="bitmap">The bitmap to be scaled.</param>
        /// <returns>The scaled map toolbar bitmap.</returns>
        public static NLSmartBitmap ScaleMapToolbarImage( NLSmartBitmap bitmap )
        {
            if( bitmap == null )
            {
                return null;
            }

            if( bitmap.Width != MapToolbarButtonWidth || bitmap.Height != MapToolbarButtonHeight )
            {
                bitmap = GUISettings.ResizeBitmap( bitmap, MapToolbarButtonWidth, MapToolbarButtonHeight, true, true, GUISettings.ControlBackgroundColor );
            }

            return bitmap;
        }

        /// <summary>
        /// Scale the FXL  toolbar image to the correct size for this device if needed.
        /// </summary>
        /// <param name="bitmap">The bitmap to be scaled.</param>
        /// <returns>The scaled map toolbar bitmap.</returns>
        public static NLSmartBitmap ScaleFXLToolbarImage( NLSmartBitmap bitmap )
        {
            if( bitmap == null )
            {
                return null;
            }

            if( bitmap.Width != FXLButtonWidth || bitmap.Height != MapToolbarButtonHeight )
            {
                bitmap = GUISettings.ResizeBitmap( bitmap, FXLButtonWidth, MapToolbarButtonHeight, true, true, GUISettings.ControlBackgroundColor );
            }

            return bitmap;
        }

        /// <summary>
        /// Create an offset point sticky bitmap button.
        /// </summary>
        /// <returns>An offset point sticky bitmap button.</returns>
        public IGCStickyBitmapButtonControl CreateOffetPointButton()
        {
            VGAStickyBitmapButton offsetPointButton = new VGAStickyBitmapButton();

            offsetPointButton.HasBorder = false;
            offsetPointButton.SetBitmap( ScaleMapToolbarImage( SCS900Bitmaps.Offset_Point ), SCS900Strings.Btn_OffsetPoint, true );
            offsetPointButton.Size = offsetPointButton.Image.Size;

            offsetPointButton.BackColor = GUISettings.MapButtonBackgroundColor;
            offsetPointButton.IsTransparentImage = true;

            return offsetPointButton;
        }

        /// <summary>
        /// Create a Select Line.
        /// </summary>
        /// <returns>A Select Line.</returns>
        public IGCStickyBitmapButtonControl CreateSelectExistingLineButton()
        {
            // use MapButtonBackgroundColor and scale it with touch offset widths.
            VGAStickyBitmapButton selectExistingLine = new VGAStickyBitmapButton();

            selectExistingLine.HasBorder = false;
            selectExistingLine.SetBitmap( ScaleMapToolbarImage( SCS900Bitmaps.SelectExistingLine ), SCS900Strings.Text_SelectExistingLine, true );
            selectExistingLine.Size = selectExistingLine.Image.Size;

            selectExistingLine.BackColor = GUISettings.MapButtonBackgroundColor;
            selectExistingLine.IsTransparentImage = true;

            return selectExistingLine;
        }

        /// <summary>
        /// Create A curve point button.
        /// </summary>
        /// <returns>A curve point button.</returns>
        public IGCStickyBitmapButtonControl CreateCurvePointButton( out Action<NLSmartBitmap> changeBitmapAction )
        {
            VGAStickyBitmapButton curvePointTransformButton = new VGAStickyBitmapButton();

            curvePointTransformButton.SetBitmap( ScaleMapToolbarImage( SCS900Bitmaps.Curve_Point_Vga ), SCS900Strings.Btn_CurvePoint, true );
            curvePointTransformButton.IsTransparentImage = true;
            curvePointTransformButton.HasBorder = false;

            curvePointTransformButton.BackColor = GUISettings.MapButtonBackgroundColor;
            curvePointTransformButton.Size = curvePointTransformButton.Image.Size;

            changeBitmapAction = new Action<NLSmartBitmap>( (image) => curvePointTransformButton.SetBitmap( image, SCS900Strings.Full, true ) );

            return curvePointTransformButton;
        }

        /// <summary>
        /// Create the Offset Point Edit Bitmap Button.
        /// </summary>
        /// <returns>An offset point edit bitmap button.</returns>
        public IGCBitmapButtonControl CreateOffetPointEditButton()
        {
            // use MapButtonBackgroundColor and scale with the touch offsets.
            VGABitmapButton offsetPointEditButton = new VGABitmapButton();

            offsetPointEditButton.HasBorder = false;
            offsetPointEditButton.SetBitmap( ScaleMapToolbarImage( SCS900Bitmaps.Offset_Point_Setting ), SCS900Strings.Btn_OffsetPointEdit, true );
            offsetPointEditButton.Size = offsetPointEditButton.Image.Size;
            offsetPointEditButton.BackColor = GUISettings.MapButtonBackgroundColor;
            offsetPointEditButton.IsTransparentImage = true;

            return offsetPointEditButton;
        }

        /// <summary>
        /// Create the Stakeout Bitmap Button.
        /// </summary>
        /// <returns></returns>
        public IGCBitmapButtonControl CreateStakeoutPlanButton()
        {
            VGABitmapButton buttonPlane = new VGABitmapButton();

            buttonPlane.HasBorder = false;
            buttonPlane.SetBitmap( ScaleMapToolbarImage( SCS900Bitmaps.StakeoutPlane ), SCS900Strings.Text_StakeoutPlane, true );
            buttonPlane.Size = buttonPlane.Image.Size;
            buttonPlane.BackColor = GUISettings.MapButtonBackgroundColor;
            buttonPlane.IsTransparentImage = true;

            return buttonPlane;
        }

        /// <summary>
        /// Create the Stakeout Line Settings Bitmap Button.
        /// </summary>
        /// <returns>The Stakeout Line Settings Bitmap Button</returns>
        public IGCBitmapButtonControl CreateStakeoutLineSettingsButton()
        {
            VGABitmapButton lineSettingsButton = new VGABitmapButton();
            lineSettingsButton.HasBorder = false;
            lineSettingsButton.SetBitmap( ScaleMapToolbarImage( SCS900Bitmaps.LineSettingsBtn ), SCS900Strings.Text_SelectExistingLine, true );
            lineSettingsButton.Size = lineSettingsButton.Image.Size;
            lineSettingsButton.BackColor = GUISettings.MapButtonBackgroundColor;
            lineSettingsButton.IsTransparentImage = true;

            return lineSettingsButton;
        }

        /// <summary>
        /// Create the Stakeout Road Settings Bitmap Button.
        /// </summary>
        /// <returns>The Stakeout Road Settings Bitmap Button</returns>
        public IGCBitmapButtonControl CreateStakeoutRoadSettingsButton()
        {
            VGABitmapButton roadSettingsButton = new VGABitmapButton();
            roadSettingsButton.HasBorder = false;
            roadSettingsButton.SetBitmap( ScaleMapToolbarImage( SCS900Bitmaps.RoadSettingsBtn ), SCS900Strings.Text_SelectExistingLine, true );
            roadSettingsButton.Size = roadSettingsButton.Image.Size;
            roadSettingsButton.BackColor = GUISettings.MapButtonBackgroundColor;
            roadSettingsButton.IsTransparentImage = true;

            return roadSettingsButton;
        }

        /// <summary>
        /// Create an Close Line bitmap button.
        /// </summary>
        /// <returns>An Close Line bitmap button.</returns>
        public IGCBitmapButtonControl CreateCloseLineButton()
        {
            VGABitmapButton closeLineButton = new VGABitmapButton();

            closeLineButton.SetBitmap( ScaleMapToolbarImage( SCS900Bitmaps.CloseLine ), SCS900Strings.TxtCloseLineButton, true );
            closeLineButton.HasBorder = false;
            closeLineButton.Size = closeLineButton.Image.Size;

            closeLineButton.BackColor = GUISettings.MapButtonBackgroundColor;
            closeLineButton.IsTransparentImage = true;

            return closeLineButton;
        }

        /// <summary>
        /// Create an offset line bitmap button.
        /// </summary>
        /// <returns>An offset line bitmap button.</returns>
        public IGCBitmapButtonControl CreateOffsetLineButton()
        {
            VGABitmapButton offsetLineButton = new VGABitmapButton();

            offsetLineButton.SetBitmap( ScaleMapToolbarImage( SCS900Bitmaps.Offset_Line ), SCS900Strings.TxtOffsetLineButton, true );
            offsetLineButton.Size = offsetLineButton.Image.Size;

            offsetLineButton.BackColor = GUISettings.MapButtonBackgroundColor;
            offsetLineButton.IsTransparentImage = true;

            offsetLineButton.HasBorder = false;

            return offsetLineButton;
        }

        /// <summary>
        /// Create a sticky bitmap button that is used to display a 
        /// pressed button, used to indicate that the user is interacting 
        /// with the FXL window.
        /// </summary>
        /// <returns></returns>
        public IGCBitmapButtonControl CreateFxlStickyBitmapControl()
        {
            return new VGAFxlStickyButton();
        }

        /// <summary>
        /// Create the FXL settings button.
        /// </summary>
        /// <param name="setPressed">Action used to set the FXL settings button to the pressed state</param>
        /// <returns>The FXL window settings button.</returns>
        public IGCBitmapButtonControl CreateFxlSettingsBitmapControl( out Action setPressed )
        {
            VGAFxlStickyButton fxlSettingsButton = new VGAFxlStickyButton();

            fxlSettingsButton.SetBitmap( ScaleFXLToolbarImage( SCS900Bitmaps.FxlSettings ), SCS900Strings.Text_FxlSettings, false );
            fxlSettingsButton.IsStickyButton = false;

            setPressed = new Action( () => fxlSettingsButton.SetPressedBitmap( ScaleFXLToolbarImage( SCS900Bitmaps.FxlSettingsPressed ) ) );

            fxlSettingsButton.BackColor = GUISettings.MapButtonBackgroundColor;

            return fxlSettingsButton;
        }

        /// <summary>
        /// Create the FXL settings 1 button.
        /// </summary>
        /// <param name="setPressed">Action used to set the FXL settings button to the pressed state</param>
        /// <returns>The FXL window settings button 1.</returns>
        public IGCBitmapButtonControl CreateFxlSettings1BitmapControl( out Action setPressed )
        {
            VGAFxlStickyButton fxlSettingsButton1 = new VGAFxlStickyButton();

            fxlSettingsButton1.SetBitmap( ScaleFXLToolbarImage( SCS900Bitmaps.FxlSettings1 ), SCS900Strings.Text_FxlSettings, true );
            fxlSettingsButton1.SetPressedBitmap( ScaleFXLToolbarImage( SCS900Bitmaps.FxlSettings ), true );
            fxlSettingsButton1.BackColor = System.Drawing.Color.Gold;
            fxlSettingsButton1.PressedBackColor = GUISettings.MapButtonBackgroundColor;
            fxlSettingsButton1.IsStickyButton = false;
            setPressed = new Action( () => fxlSettingsButton1.Pressed = true );

            return fxlSettingsButton1;
        }

        /// <summary>
        /// Create the camera tool button.
        /// </summary>
        /// <returns>The FXL camera tool button.</returns>
        public IGCBitmapButtonControl CreateCameraBitmapControl()
        {
            VGABitmapButton camera = new VGABitmapButton();

            NLSmartBitmap cameraBitmap = SCS900Bitmaps.Camera;
            
            cameraBitmap = GUISettings.ResizeBitmap( cameraBitmap, cameraBitmap.Width, (int)( (float)cameraBitmap.Height - (float)cameraBitmap.Height * 0.1 ) );

            camera.SetBitmap( cameraBitmap, SCS900Strings.Text_Camera, true );
            camera.IsStickyButton = false;
            camera.HasBorder = true;
            camera.BackColor = GUISettings.MapButtonBackgroundColor;
            camera.Size = camera.Image.Size;

            return camera;
        }

        /// <summary>
        /// Create the file browse tool button.
        /// </summary>
        /// <returns>The file browse tool button.</returns>
        public IGCBitmapButtonControl CreateFileBrowseBitmapControl()
        {
            VGABitmapButton buttonBrowseFile = new VGABitmapButton();

            NLSmartBitmap imageBrowseFile =  SCS900Bitmaps.BrowseFile;
                
            imageBrowseFile = GUISettings.ResizeBitmap( imageBrowseFile, imageBrowseFile.Width, (int)( (float)imageBrowseFile.Height - (float)imageBrowseFile.Height * 0.1 ) );

            buttonBrowseFile.SetBitmap( imageBrowseFile, SCS900Strings.Text_BrowseFile, true );
            buttonBrowseFile.IsStickyButton = false;
            buttonBrowseFile.HasBorder = true;
            buttonBrowseFile.BackColor = GUISettings.MapButtonBackgroundColor;
            buttonBrowseFile.Size = buttonBrowseFile.Image.Size;

            return buttonBrowseFile;
        }

        /// <summary>
        /// Create the View photo tool button.
        /// </summary>
        /// <returns>The view photo tool button.</returns>
        public IGCBitmapButtonControl CreateViewPhotoBitmapControl()
        {
            VGABitmapButton viewPhotoBitmap = new VGABitmapButton();
            NLSmartBitmap viewPhoto = SCS900Bitmaps.ViewPhoto_vga;

            viewPhoto = GUISettings.ResizeBitmap( viewPhoto, viewPhoto.Width, (int)( (float)viewPhoto.Height - (float)viewPhoto.Height * 0.1 ) );

            viewPhotoBitmap.SetBitmap( viewPhoto, SCS900Strings.Text_ViewPhotoDocument, true );
            viewPhotoBitmap.IsStickyButton = false;
            viewPhotoBitmap.HasBorder = true;
            viewPhotoBitmap.BackColor = GUISettings.MapButtonBackgroundColor;
            viewPhotoBitmap.Size = viewPhotoBitmap.Image.Size;

            return viewPhotoBitmap;
        }

        /// <summary>
        /// Create a workflow settings control for the FXL window.
        /// </summary>
        /// <returns>The workflow settings control for the FXL window.</returns>
        public IGCBitmapButtonControl CreateWorkflowSettingsBitmapControl()
        {
            VGABitmapButton workflowSettingsButton = new VGABitmapButton();

            workflowSettingsButton.SetBitmap( SCS900Bitmaps.WorkflowSettings_vga, SCS900Strings.Text_FXLWorkflowSettings, true );

            workflowSettingsButton.IsStickyButton = false;
            workflowSettingsButton.HasBorder = true;
            workflowSettingsButton.BackColor = GUISettings.MapButtonBackgroundColor;

            return workflowSettingsButton;
        }

        /// <summary>
        /// Create a joystick control for the GPS map window.
        /// </summary>
        /// <returns>The joystick control for the GPS map window.</returns>
        public IGCJoystickControl CreateJoystickControl()
        {
            return new VGAJoystickControl();
        }
    }
}
