/*
 * Maps each UIBitmapButton value to a bitmap from SCS900Bitmaps, an optional pressed bitmap, a
 * background color, a border flag and a map-toolbar flag, then builds a VGABitmapButton from them.
 * The two shorter overloads forward to the three-argument CreateBitmapButtonControl, which does
 * all the work in one pass: it picks the values, shrinks and scales the bitmaps, hands them to the
 * button, and sizes and colors it. A value the switch does not name leaves the image null, so no
 * button is built and null is returned. The rest of the file holds one-line factory methods that
 * each return a new VGA control behind an interface.
 */
using System.Drawing;
using Brimeto.Notelib;
using Brimeto.SCS900.Resources;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// VGA-specific implementation of the UI factory that creates VGA UI elements
    /// </summary>
    public partial class BaseUIControlFactory : IGCUIFactory
    {        
        /// <summary>
        /// Creates the bitmap button control.
        /// </summary>
        /// <param name="bitmapButtonType">a value from the bitmap button enumerator.</param>
        public IGCBitmapButtonControl CreateBitmapButtonControl( UIBitmapButton bitmapButtonType)
        {
            // Passes a null event ID and scaleImage true. Callers of this overload get the scaled
            // image and a button with no event ID of its own.
            return CreateBitmapButtonControl(bitmapButtonType, null, true);
        }

        /// <summary>
        /// Creates the bitmap button control, that conditionally can scale the image.
        /// </summary>
        /// <param name="bitmapButtonType">a value from the bitmap button enumerator.</param>
        /// <param name="scaleImage">whether to scale the image or not</param>
        public IGCBitmapButtonControl CreateBitmapButtonControl(UIBitmapButton bitmapButtonType, bool scaleImage)
        {
            // Same as the one-argument overload, with a null event ID, but lets the caller turn
            // off the extra ScaleBitmap pass on the normal image. The pressed image is scaled
            // either way.
            return CreateBitmapButtonControl(bitmapButtonType, null, scaleImage);
        }

        /// <summary>
        /// Creates the bitmap button control, with the specified event ID
        /// </summary>
        /// <param name="bitmapButtonType">a value from the bitmap button enumerator.</param>
        /// <param name="eventID">event id that will be included in the message to identify the button</param>
        /// <param name="scaleImage">whether to scale the image or not</param>
        public IGCBitmapButtonControl CreateBitmapButtonControl(UIBitmapButton bitmapButtonType, string eventID, bool scaleImage)
        {
            // Stays null unless a switch case assigns it. A null image at the end means no button
            // is created and the method returns null.
            NLSmartBitmap image = null;
            // Only the plus/minus icons and the line/arc selection buttons set a pressed image.
            // For every other value it stays null and travels through SetBitmaps as null.
            NLSmartBitmap pressedImage = null;
            // White is the fallback background. The switch overwrites it for almost every value;
            // ElevationOptions sets it explicitly to the same White.
            Color backgroundColor = Color.White;
            // hasBorder is cleared only by the measure and mini buttons. isMapToolbar is set only
            // by the cases that later go through ScaleMapToolbarImage.
            bool hasBorder = true, isMapToolbar = false;
            // Left null so that an unknown enum value makes the method return null instead of a
            // button with no image.
            VGABitmapButton bitmapButton = null;
           
            // Each case only assigns the locals declared above; no case builds the control itself,
            // so all buttons share the one construction path after the switch.
            switch (bitmapButtonType)
            {
				// One of the few cases that keeps the White background instead of
				// GUISettings.ControlBackgroundColor. It does not set isMapToolbar, so its image
				// is not passed through ScaleMapToolbarImage.
				case UIBitmapButton.ElevationOptions:
					image = SCS900Bitmaps.ElevationOptions;
					backgroundColor = Color.White;
					break;

                // Uses the control background color and keeps the border and the non-map-toolbar
                // path.
                case UIBitmapButton.Help:
                    image = SCS900Bitmaps.HelpButton;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;

                // The Cogo_ cases from here on all set isMapToolbar. Their normal and pressed
                // images therefore go through ScaleMapToolbarImage before SetBitmaps, in addition
                // to the general shrink and ScaleBitmap steps.
                case UIBitmapButton.Cogo_More:
                   image = SCS900Bitmaps.Cogo_More;
                   backgroundColor = GUISettings.ControlBackgroundColor;     
                   isMapToolbar = true;         
                   break;

                case UIBitmapButton.Cogo_CreateArc:
                    image = SCS900Bitmaps.Cogo_Create_Arc;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    isMapToolbar = true;             
                    break;

                case UIBitmapButton.Cogo_CreateCircle:
                   image =SCS900Bitmaps.Cogo_Create_Circle;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    isMapToolbar = true; 
                    break;
                case UIBitmapButton.Cogo_CreateLine:
                    image = SCS900Bitmaps.Cogo_Create_Line;
                   backgroundColor =  GUISettings.ControlBackgroundColor;
                   isMapToolbar = true; 
                    break;
                // Each of these Cogo cases differs from its neighbours only in the bitmap it
                // picks. The background and map-toolbar flag are the same across the group.
                case UIBitmapButton.Cogo_Deflection_from_Line_Arc:
                   image = SCS900Bitmaps.Cogo_Deflection_From_LineArc;
                   backgroundColor = GUISettings.ControlBackgroundColor;
                   isMapToolbar = true;                     
                    break;
                case UIBitmapButton.Cogo_Delete_Points:
                   image = SCS900Bitmaps.Cogo_Delete_Points;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    isMapToolbar = true; 
                    break;
                case UIBitmapButton.Cogo_EndPoints_of_LineArc:
                   image =SCS900Bitmaps.Cogo_End_Points_of_LineArc;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    isMapToolbar = true; 
                    break;
                case UIBitmapButton.Cogo_FreePointPick:
                   image = SCS900Bitmaps.Cogo_Free_Point_Pick;
                    backgroundColor =  GUISettings.ControlBackgroundColor;
                    isMapToolbar = true; 
                    break;
                case UIBitmapButton.Cogo_KeyInCoordinates:
                   image = SCS900Bitmaps.Cogo_Key_in_Coordinates;
                   backgroundColor = GUISettings.ControlBackgroundColor;
                       isMapToolbar = true; 
                    break;
                case UIBitmapButton.Cogo_Line_Intersection:
                   image = SCS900Bitmaps.Cogo_Line_Intersection;
                   backgroundColor = GUISettings.ControlBackgroundColor;
                       isMapToolbar = true; 
                    break;
                case UIBitmapButton.Cogo_LineStationandOffset:
                   image = SCS900Bitmaps.Cogo_Line_Station_and_Offset;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    isMapToolbar = true; 
                    break;
                case UIBitmapButton.Cogo_MidPoint_of_LineArc:
                    image = SCS900Bitmaps.Cogo_MidPoint_of_LineArc;
                   backgroundColor =  GUISettings.ControlBackgroundColor;
                   isMapToolbar = true; 
                    break;
                case UIBitmapButton.Cogo_OffsetPoints:
                   image = SCS900Bitmaps.Cogo_OffsetPoints;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    isMapToolbar = true; 
                    break;
                case UIBitmapButton.Cogo_PointinDirection:
                    image = SCS900Bitmaps.Cogo_Point_in_Direction;
                   backgroundColor =  GUISettings.ControlBackgroundColor;
                   isMapToolbar = true; 
                    break;
                case UIBitmapButton.Cogo_RadiusPoint:
                   image = SCS900Bitmaps.Cogo_Radius_Point;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    isMapToolbar = true; 
                    break;
                case UIBitmapButton.Cogo_Subdivide_Line_Arc:
                    image = SCS900Bitmaps.Cogo_Subdivide_LineArc;
                   backgroundColor = GUISettings.ControlBackgroundColor;
                   isMapToolbar = true; 
                    break;
                    
				// Unlike the Cogo buttons around it, this one leaves isMapToolbar false, so its
				// image skips ScaleMapToolbarImage.
				case UIBitmapButton.Define2DElevation:
					image = SCS900Bitmaps.Define2DElevation;
					backgroundColor = GUISettings.ControlBackgroundColor; 
					break;
                // The road and template editing buttons that follow set isMapToolbar like the Cogo
                // group, except where a case below leaves it out.
                case UIBitmapButton.Editroadway:
                    image = SCS900Bitmaps.EditRoadway;
                   backgroundColor = GUISettings.ControlBackgroundColor;
                   isMapToolbar = true; 
                    break;

                case UIBitmapButton.Edittemplate:
                    image = SCS900Bitmaps.EditTemplate;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    isMapToolbar = true; 
                    break;

                case UIBitmapButton.RoadStationandOffset:
                    image = SCS900Bitmaps.RoadStationAndOffset;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    isMapToolbar = true; 
                    break;

                case UIBitmapButton.Deflectionfromroad:
                    image = SCS900Bitmaps.DeflectionFromRoad;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    isMapToolbar = true;  
                    break;

                case UIBitmapButton.Template_Changetoleftroadside:
                    image = SCS900Bitmaps.RoadTemplateChangeToLeftRoadSide;
                   backgroundColor = GUISettings.ControlBackgroundColor;
                   isMapToolbar = true; 
                    break;

                case UIBitmapButton.Template_CopyRoadSide:
                    image = SCS900Bitmaps.RoadTemplateCopyRoadSide;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    isMapToolbar = true; 
                    break;

                case UIBitmapButton.Template_CopyRoadRightSide:
                    image = SCS900Bitmaps.RoadTemplateCopyRoadRightSide;
                   backgroundColor = GUISettings.ControlBackgroundColor;
                   isMapToolbar = true; 
                    break;

                // Cut slope, fill slope, insert node, horizontal and vertical offset and delete
                // template all leave isMapToolbar false. They get only the general shrink and
                // ScaleBitmap steps, unlike the neighbouring template cases.
                case UIBitmapButton.Template_Cutslope:
                    image = SCS900Bitmaps.RoadTemplateCutSlope;
                   backgroundColor = GUISettings.ControlBackgroundColor; 
                    break;

                case UIBitmapButton.Template_Fillslope:
                    image = SCS900Bitmaps.RoadTemplateFillSlope;
                    backgroundColor = GUISettings.ControlBackgroundColor; 
                    break;

                case UIBitmapButton.Template_InsertNode:
                    image = SCS900Bitmaps.RoadTemplateInsertNode;
                   backgroundColor = GUISettings.ControlBackgroundColor; 
                    break;

                // Delete node, export and import template set isMapToolbar, so they take the map
                // toolbar scaling path even though nearby template buttons do not.
                case UIBitmapButton.Template_DeleteNode:
                    image = SCS900Bitmaps.RoadTemplateDeleteNode;
                   backgroundColor = GUISettings.ControlBackgroundColor;
                   isMapToolbar = true; 
                    break;

                case UIBitmapButton.Template_ExportTemplate:
                    image = SCS900Bitmaps.RoadTemplateExportTemplate;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    isMapToolbar = true; 
                    break;

                case UIBitmapButton.Template_ImportTemplate:
                    image = SCS900Bitmaps.RoadTemplateImportTemplate;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    isMapToolbar = true; 
                    break;

                case UIBitmapButton.Template_HoriOffset:
                    image = SCS900Bitmaps.RoadTemplateHoriOffset;
                   backgroundColor = GUISettings.ControlBackgroundColor; 
                    break;

                case UIBitmapButton.Template_VertOffset:
                    image = SCS900Bitmaps.RoadTemplateVertOffset;
                   backgroundColor = GUISettings.ControlBackgroundColor; 
                    break;

                case UIBitmapButton.Template_DeleteTemplate:
                    image = SCS900Bitmaps.RoadTemplateDeleteTemplate;
                   backgroundColor = GUISettings.ControlBackgroundColor; 
                    break;

                // The stakeout buttons use the control background color and none of them set
                // isMapToolbar. The enabled and disabled up/down variants differ only in the
                // bitmap chosen.
                case UIBitmapButton.Stakeout_location:
                    image = SCS900Bitmaps.stakeout_location;
                    backgroundColor = GUISettings.ControlBackgroundColor; 
                    break;

                case UIBitmapButton.Stakeout_OffsetStake:
                    image = SCS900Bitmaps.OffsetStakeLoc;
                    backgroundColor = GUISettings.ControlBackgroundColor;  
                    break;

                case UIBitmapButton.Stakeout_UpTemplate:
                    image = SCS900Bitmaps.UpTemplate;                  
                    backgroundColor = GUISettings.ControlBackgroundColor;                
                    break;

                // The disabled look comes from a separate bitmap chosen here, not from anything
                // the factory does to the enabled image.
                case UIBitmapButton.Stakeout_UpDisabled:
                    image = SCS900Bitmaps.UpTemplateDisabled;
                    backgroundColor = GUISettings.ControlBackgroundColor; 
                    break;

                case UIBitmapButton.Stakeout_Downtemplate:
                    image = SCS900Bitmaps.downtemplate;                  
                    backgroundColor = GUISettings.ControlBackgroundColor;             
                    break;

                case UIBitmapButton.Stakeout_DownDisabled:
                    image = SCS900Bitmaps.downtemplateDisabled;
                    backgroundColor = GUISettings.ControlBackgroundColor; 
                    break;

                // The three line buttons use fixed RGB grays instead of a GUISettings color. Red
                // and offset use 192,192,192; blue uses 198,198,198.
                case UIBitmapButton.Stakeout_LineRed:
                    image = SCS900Bitmaps.LINE1_RED;                   
                    backgroundColor = Color.FromArgb(192, 192, 192);
                    break;

                case UIBitmapButton.Stakeout_LineBlue:
                    image = SCS900Bitmaps.LINE2_BLUE;
                    backgroundColor = Color.FromArgb(198, 198, 198);   
                    break;

                case UIBitmapButton.Stakeout_Lineoffset:
                    image = SCS900Bitmaps.line_voffset;                  
                    backgroundColor = Color.FromArgb(192, 192, 192); 
                    break;

                // ToolbarButtonImage takes the Create_New_Object bitmap with the control
                // background color.
                case UIBitmapButton.ToolbarButtonImage:
                    image = SCS900Bitmaps.Create_New_Object;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;

                // The measure, record and mini buttons use GUISettings.ButtonBackgroundColor and
                // clear hasBorder. These are the only cases that do so; every other button keeps a
                // border.
                case UIBitmapButton.Measure_Stop:
                    image = SCS900Bitmaps.Measure_Stop;
                    backgroundColor = GUISettings.ButtonBackgroundColor;                   
                    hasBorder = false;
                    break;

                case UIBitmapButton.Measure_Record:
                    image = SCS900Bitmaps.Measure_Record;                  
                    backgroundColor = GUISettings.ButtonBackgroundColor;
                    hasBorder = false;
                    break;

                // Same styling as Measure_Stop and Measure_Record: button background color and no
                // border.
                case UIBitmapButton.MiniTSMesure:
                    image = SCS900Bitmaps.MiniTsMeasure;
                    backgroundColor = GUISettings.ButtonBackgroundColor;                    
                    hasBorder = false;
                    break;

                case UIBitmapButton.MiniTS_Stakeout:
                    image = SCS900Bitmaps.MiniStakeout;
                    backgroundColor = GUISettings.ButtonBackgroundColor; 
                    hasBorder = false;
                    break;

                // Back to the control background color with the border kept.
                case UIBitmapButton.Aim_Button:
                    image = SCS900Bitmaps.AimButton;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;

                case UIBitmapButton.DROLine:
                    image = SCS900Bitmaps.DRMinMax;
                    backgroundColor = GUISettings.ControlBackgroundColor;  
                    break;

                // The Compute buttons, contour lines and 3D view all set isMapToolbar and so go
                // through ScaleMapToolbarImage.
                case UIBitmapButton.ComputeAngle:
                    image = SCS900Bitmaps.ComputeAngle;
                   backgroundColor = GUISettings.ControlBackgroundColor;
                   isMapToolbar = true;             
                    break;

                case UIBitmapButton.ComputeArea:
                    image = SCS900Bitmaps.ComputeArea;
                   backgroundColor = GUISettings.ControlBackgroundColor;
                   isMapToolbar = true; 
                    break;

                case UIBitmapButton.ComputeDistance:
                    image = SCS900Bitmaps.ComputeDistance;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    isMapToolbar = true; 
                    break;

                case UIBitmapButton.ComputeTotalDistance:
                    image = SCS900Bitmaps.ComputeTotalDistance;
                   backgroundColor = GUISettings.ControlBackgroundColor;
                   isMapToolbar = true; 
                    break;

                case UIBitmapButton.ComputeDownAndOut:
                    image = SCS900Bitmaps.ComputeDownAndOut;
                   backgroundColor = GUISettings.ControlBackgroundColor;
                   isMapToolbar = true; 
                    break;

                case UIBitmapButton.ComputeVolume:
                    image = SCS900Bitmaps.ComputeVolume;
                   backgroundColor = GUISettings.ControlBackgroundColor;
                   isMapToolbar = true; 
                    break;

                case UIBitmapButton.ContourLinesToolbarAction:
                    image = SCS900Bitmaps.ContourLines;
                   backgroundColor = GUISettings.ControlBackgroundColor;
                   isMapToolbar = true; 
                    break;

                case UIBitmapButton.ThreeDimensionalView:
                    image = SCS900Bitmaps.ThreeDimensionalView;
                   backgroundColor = GUISettings.ControlBackgroundColor;
                   isMapToolbar = true; 
                    break;

                // The three PalOptions values reuse the same bitmaps as Cogo_CreateLine,
                // Cogo_CreateArc and Cogo_CreateCircle with identical settings. They differ from
                // those values only in the enum value passed to the button and to
                // GetBitmapButtonText.
                case UIBitmapButton.CreateLinePalOptions:
                   image = SCS900Bitmaps.Cogo_Create_Line;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    isMapToolbar = true; 
                   break;

                case UIBitmapButton.CreateArcPalOptions:
                   image = SCS900Bitmaps.Cogo_Create_Arc;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    isMapToolbar = true; 
                    break;

                case UIBitmapButton.CreateCirclePalOptions:
                    image = SCS900Bitmaps.Cogo_Create_Circle;
                   backgroundColor = GUISettings.ControlBackgroundColor;
                   isMapToolbar = true; 
                    break;
                // These two and the list, reverse and undo buttons below keep isMapToolbar false.
                case UIBitmapButton.ChangeCenterpointLocation:
                   image = SCS900Bitmaps.ChangeCenterpointLocation;
                   backgroundColor = GUISettings.ControlBackgroundColor;                      
                    break;
                case UIBitmapButton.ChangeSelectedSegment:
                   image = SCS900Bitmaps.ChangeSelectedSegment;
                   backgroundColor = GUISettings.ControlBackgroundColor;                      
                    break;

                case UIBitmapButton.List:
                    image = SCS900Bitmaps.List;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;

                case UIBitmapButton.ReverseLineDirection:
                    image = SCS900Bitmaps.ReverseLineDirection; 
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;

                // UndoCogo uses the plain Undo bitmap without map toolbar scaling. UndoAtLeftBar
                // below uses its own bitmap and does set isMapToolbar.
                case UIBitmapButton.UndoCogo:
                    image = SCS900Bitmaps.Undo;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;
                case UIBitmapButton.UndoAtLeftBar:
                   image = SCS900Bitmaps.UndoAtLeftBar;
                    backgroundColor = GUISettings.ControlBackgroundColor;               
                   isMapToolbar = true; 
                    break;
                // Shares the Reset bitmap with the Reset case further down. The two values look
                // the same but reach VGABitmapButton and GetBitmapButtonText as different enum
                // values.
                case UIBitmapButton.ResetPointtoFreePick:
                    image = SCS900Bitmaps.Reset; 
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;

                case UIBitmapButton.RotateLeft:
                   image = SCS900Bitmaps.RotateLeft;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;

                case UIBitmapButton.RotateRight:
                   image = SCS900Bitmaps.RotateRight;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;

                case UIBitmapButton.CloseLine:
                    image = SCS900Bitmaps.CloseLine_Cogo;
                   backgroundColor = GUISettings.ControlBackgroundColor;
                    break;
                // The zoom setting, settings top bar and other plain buttons here set only the
                // image and the control background color.
                case UIBitmapButton.ZoomSetting:
                   image = SCS900Bitmaps.zoom_setting;
                    backgroundColor = GUISettings.ControlBackgroundColor;                    
                    break;
                case UIBitmapButton.SettingsTopBar:
                    image = SCS900Bitmaps.SettingsTopBar;
                   backgroundColor = GUISettings.ControlBackgroundColor;                   
                    break;
                // Plus and minus are the first cases that supply a pressed bitmap. It is scaled
                // with ScaleBitmap right after the switch, and shrunk by the same 10% as the
                // normal image.
                case UIBitmapButton.PlusIcon:
                   image = SCS900Bitmaps.Plus_icon;
                    pressedImage = SCS900Bitmaps.Pressed_Plus_icon;
                    backgroundColor = GUISettings.ControlBackgroundColor;                   
                    break;
                case UIBitmapButton.MinusIcon:
                   image = SCS900Bitmaps.Minus_icon;
                    pressedImage = SCS900Bitmaps.Pressed_Minus_icon;   
                    backgroundColor = GUISettings.ControlBackgroundColor;                    
                    break;
                // FXL, quick measure, quick release and reset use single bitmaps with no pressed
                // state.
                case UIBitmapButton.FXL:
                   image = SCS900Bitmaps.FXL;
                    backgroundColor = GUISettings.ControlBackgroundColor;                    
                    break;
                case UIBitmapButton.QuickMeasure:
                   image = SCS900Bitmaps.GenericMeasure;
                    backgroundColor = GUISettings.ControlBackgroundColor;                    
                    break;
                case UIBitmapButton.QuickRelease:
                    image = SCS900Bitmaps.QuickRelease;
                    backgroundColor = GUISettings.ControlBackgroundColor;                   
                    break;
                case UIBitmapButton.Reset:
                   image = SCS900Bitmaps.Reset;
                    backgroundColor = GUISettings.ControlBackgroundColor;                    
                    break;
                // The four AngleLineArcSelection cases each pair a selection bitmap with its
                // _Pressed counterpart. Both go through the pressed-image steps after the switch.
                case UIBitmapButton.AngleLineArcSelection_Pick1stPointofLine1:
                   image = SCS900Bitmaps.SelectStartPointOfFirstLine;
                    pressedImage = SCS900Bitmaps.SelectStartPointOfFirstLine_Pressed;
                    backgroundColor = GUISettings.ControlBackgroundColor;                    
                    break;
                case UIBitmapButton.AngleLineArcSelection_Pick2ndPointofLine1:
                    image = SCS900Bitmaps.SelectEndPointOfFirstLine;
                   pressedImage = SCS900Bitmaps.SelectEndPointOfFirstLine_Pressed;
                    backgroundColor = GUISettings.ControlBackgroundColor;                  
                    break;
                case UIBitmapButton.AngleLineArcSelection_Pick1stPointofLine2:
                   image =SCS900Bitmaps.SelectStartPointOfSecondLine;
                    pressedImage = SCS900Bitmaps.SelectStartPointOfSecondLine_Pressed;
                    backgroundColor = GUISettings.ControlBackgroundColor;                   
                    break;
                case UIBitmapButton.AngleLineArcSelection_Pick2ndPointofLine2:
                   image = SCS900Bitmaps.SelectEndPointOfSecondLine;
                    pressedImage = SCS900Bitmaps.SelectEndPointOfSecondLine_Pressed;
                    backgroundColor = GUISettings.ControlBackgroundColor;                  
                    break;
                // The SingleLineArcSelection cases follow the same pattern as the angle selection
                // buttons: a normal and a _Pressed bitmap, control background, border kept, no map
                // toolbar scaling.
                case UIBitmapButton.SingleLineArcSelection_PickFirstLineSeg:
                   image = SCS900Bitmaps.SelectFirstLineSegment;
                    pressedImage = SCS900Bitmaps.SelectFirstLineSegment_Pressed;
                    backgroundColor = GUISettings.ControlBackgroundColor;                   
                    break;
               
                case UIBitmapButton.SingleLineArcSelection_Pick1stPoint:
                   image = SCS900Bitmaps.SelectFirstPoint;
                   pressedImage = SCS900Bitmaps.SelectFirstPoint_Pressed;
                   backgroundColor = GUISettings.ControlBackgroundColor;                  
                    break;
                case UIBitmapButton.SingleLineArcSelection_Pick2ndPoint:
                   image = SCS900Bitmaps.SelectSecondPoint;
                   pressedImage = SCS900Bitmaps.SelectSecondPoint_Pressed;
                   backgroundColor = GUISettings.ControlBackgroundColor;                 
                    break;
                case UIBitmapButton.SingleLineArcSelection_Pick3rdPoint:
                   image = SCS900Bitmaps.SelectThirdPoint;
                    pressedImage = SCS900Bitmaps.SelectThirdPoint_Pressed;
                    backgroundColor = GUISettings.ControlBackgroundColor;                  
                    break;
                case UIBitmapButton.SingleLineArcSelection_PickSecondLineSeg:
                   image = SCS900Bitmaps.SelectSecondLineSegment;
                     pressedImage = SCS900Bitmaps.SelectSecondLineSegment_Pressed;
                   backgroundColor = GUISettings.ControlBackgroundColor;                  
                    break;
                // From here to the end of the switch every case sets only the image and the
                // control background color.
                case UIBitmapButton.ChangeTie:
                   image = SCS900Bitmaps.changetie_vga;
                    backgroundColor = GUISettings.ControlBackgroundColor;                    
                    break;
                case UIBitmapButton.AddPointText:
                   image = SCS900Bitmaps.AddPoint;
                   backgroundColor = GUISettings.ControlBackgroundColor;                    
                    break;
                case UIBitmapButton.DeleteAll:
                   image = SCS900Bitmaps.Delete_All;
                   backgroundColor = GUISettings.ControlBackgroundColor;                  
                    break;
                // The point buttons (measure, check, edit, delete, select from map) and the
                // stakeout plane button differ only in the bitmap chosen.
                case UIBitmapButton.MeasurePoint:
                    image = SCS900Bitmaps.MeasurePoint;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;
                case UIBitmapButton.CheckPoint:
                    image = SCS900Bitmaps.CheckPoint;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;
                case UIBitmapButton.EditPoint:
                    image = SCS900Bitmaps.EditPoint;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;
                case UIBitmapButton.DeletePoint:
                    image = SCS900Bitmaps.DeletePoint;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;
                case UIBitmapButton.SelectPointsFromMap:
                    image = SCS900Bitmaps.SelectFromMap;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;
                case UIBitmapButton.StakeoutPlane:
                    image = SCS900Bitmaps.StakeoutPlane;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;
                case UIBitmapButton.NewLine:
                    image = SCS900Bitmaps.New_Line;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;
                // CheckPass and CheckFail pick different bitmaps and otherwise share the same
                // styling.
                case UIBitmapButton.CheckPass:
                    image = SCS900Bitmaps.Check_Pass;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;
                case UIBitmapButton.CheckFail:
                    image = SCS900Bitmaps.Check_Fail;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;
                case UIBitmapButton.ReMeasureTraverse:
                    image = SCS900Bitmaps.ReMeasureTraverse;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;

                // The search and the line and road settings buttons are the last named values.
                // Anything after them falls to default.
                case UIBitmapButton.PointSearch:
                    image = SCS900Bitmaps.PointSearch;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;
                case UIBitmapButton.LineSetting:
                    image = SCS900Bitmaps.LineSettingsBtn;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;
                case UIBitmapButton.RoadSetting:
                    image = SCS900Bitmaps.RoadSettingsBtn;
                    backgroundColor = GUISettings.ControlBackgroundColor;
                    break;
                // An unlisted value leaves image null. The block below is then skipped and the
                // method returns null, so callers must handle a null button.
                default:
                    break;
            }

            // The pressed image is scaled here whether or not scaleImage is true, and before the
            // null check on image. This differs from the normal image, whose ScaleBitmap call
            // depends on the flag.
            if (pressedImage != null)
            {
                pressedImage = ScaleBitmap(pressedImage);
            }

            // Everything below needs a bitmap to size the button from. Without one no button is
            // constructed.
            if (image != null)
            {
                // make the image a little smaller since its touching the border
                image = GUISettings.ResizeBitmap(image, image.Width, (int)(image.Height - (float)image.Height * 0.1));

                // The pressed image gets the same height cut as the normal image, with width
                // unchanged. For example, a height of 25 becomes 25 - 2.5 = 22.5, truncated by the
                // int cast to 22; a height of 40 becomes 36.
                if (pressedImage != null)
                {
                    // Reads Width and Height from pressedImage itself, so a pressed bitmap of a
                    // different size from the normal one keeps its own proportions of the cut.
                    pressedImage = GUISettings.ResizeBitmap(pressedImage, pressedImage.Width, (int)(pressedImage.Height - (float)pressedImage.Height * 0.1));
                }
                
                // Runs after the 10% shrink, so ScaleBitmap receives the already shortened image.
                if( scaleImage )
                {
                    // Only the normal image is affected by this flag. The pressed image was
                    // already passed through ScaleBitmap above.
                    image = ScaleBitmap(image);
                }

                // The constructor receives the caller's eventID, which is null for both shorter
                // overloads, together with the enum value.
                bitmapButton = new VGABitmapButton(bitmapButtonType, eventID);
                // The text from GetBitmapButtonText is held in a local named eventid. It is
                // separate from the eventID parameter passed to the constructor, and is the value
                // given to SetBitmaps.
                string eventid = GetBitmapButtonText(bitmapButtonType);
                // Chooses between map-toolbar scaling and handing the bitmaps over as they are,
                // based on the flag set in the switch.
                if (isMapToolbar)
                {
                    // ScaleMapToolbarImage is called on both bitmaps. For most map toolbar buttons
                    // pressedImage is null, so that call receives null.
                    bitmapButton.SetBitmaps(ScaleMapToolbarImage(image), ScaleMapToolbarImage(pressedImage), eventid, true);
                }
                else
                {
                    // Non-map-toolbar buttons get the already shrunk and scaled bitmaps unchanged;
                    // pressedImage may be null here.
                    bitmapButton.SetBitmaps(image, pressedImage, eventid, true);
                }               
                // The button's size is read from its Image after SetBitmaps has run, so it
                // reflects whatever scaling that path applied. Moving this line above SetBitmaps
                // would read the image before the bitmaps are handed over.
                bitmapButton.Size = bitmapButton.Image.Size;

                // Applies the color chosen in the switch: White, a control or button color from
                // GUISettings, or one of the fixed grays of the line buttons.
                bitmapButton.BackColor = backgroundColor;
                // False only for the measure, record and mini buttons; true for every other button
                // built here.
                bitmapButton.HasBorder = hasBorder;
            }

            // Null when the enum value had no case in the switch, otherwise the configured
            // VGABitmapButton.
            return bitmapButton;
        }


        /// <summary>
        /// Creates the favorite edit control.
        /// </summary>
        public IGCFxlFavoriteEditControl CreateFxlFavoriteEditControl()
        {
            // Returns a new instance on each call; the factory keeps no reference to it.
            return new VGAFxlFavoriteEditControl();
        }

        /// <summary>
        /// Creates the code list edit control
        /// </summary>
        public IGCFxlCodeListEditControl CreateFxlCodeListEditControl()
        {
            // Each call builds a fresh code list edit control with no settings applied by the
            // factory.
            return new VGAFxlCodeListEditControl();
        }

        /// <summary>
        /// Creates the toolbar which holds the edit buttons
        /// </summary>
        public IFxlToolbar CreateFxlToolBar()
        {
            // Returns a new VGAFxlToolbar exposed only through the IFxlToolbar interface.
            return new VGAFxlToolbar();
        }

        /// <summary>
        /// Creates the Lightbar toolbar.
        /// </summary>
        public ILightbar CreateLightbar()
        {
            // Each call yields a separate VGALightbarToolbar behind the ILightbar interface.
            return new VGALightbarToolbar();
        }

        /// <summary>
        /// Creates the stoplight Lightbar.
        /// </summary>
        public IUtilityDashboard CreateStopLightbar()
        {
            // The stoplight lightbar is returned as a VGAUtilityDashboard typed as
            // IUtilityDashboard, not as an ILightbar like CreateLightbar.
            return new VGAUtilityDashboard();
        }

        /// <summary>
        /// Creates the cut fill scrolling top bar item.
        /// </summary>
        public ICutFillScrollingTopbarItem CreateCutFillScrollingTopbarItem()
        {
            // Returns a new scrolling top bar item on every call, with no shared state between the
            // items this factory creates.
            return new VGACutFillScrollingTopBarItem();
        }
    }
}
