// Stand-ins for the host's map frames and instrument controls contracts (Brimeto.SCS900.UI, outside this repository).
// Plain contracts: each carries the members the library implements explicitly or calls through it.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Data;
using Brimeto.SCS900.Framework.Map;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI
{
    /// <summary>A frame that shows a map.</summary>
    public interface IGCMapFrame : IGCUIControl, ITestMap
    {
        IGCMap Map { get; set; }
        bool HasBorder { get; set; }
        bool IsZoomRect { get; set; }
        DockStyle Dock { get; set; }
        NLSmartString ViewText { get; set; }
        NLSmartString CatchPointText { get; set; }
        Action mapSettingHandler { get; set; }
        int GetTopEdge { get; }
        int GetRightEdge { get; }
        void SetTopEdge(int edge);
        void SetBottomEdge(int edge);
        void SetLeftEdge(int edge);
        void SetRightEdge(int edge);
        void Activate();
        void Deactivate();
        void CancelAnimation();
    }

    /// <summary>A frame that shows a 3-D view.</summary>
    public interface IGC3DViewMapFrame : IGCMapFrame
    {
        void SetMeasuredSurfaceTTMFileName(string tempTTMFileName);
        void SetInitMapObjects(List<View3D_MapObject> mapObjects);
        void SetCurrentMapLocation(NLLocation loc);
        void AddToControl(Control parent, List<Control> controls, int width, int height);
    }

    /// <summary>A panel control that shows a map.</summary>
    public interface IGCPanelMapControl : IGCUIControl
    {
        IGCMap Map { get; set; }
        void AddDrawingOperations(IGCMapGraphicDrawOperations drawOperations);
        void RemoveDrawingOperations(IGCMapGraphicDrawOperations drawOperations);
    }

    /// <summary>A panel control that shows a 3-D view.</summary>
    public interface IGCPanel3DMapControl : IGCUIControl
    {
        void SetMeasuredSurfaceTTMFileName(string tempTTMFileName);
        void SetInitMapObjects(List<View3D_MapObject> mapObjects);
        void SetCurrentMapLocation(NLLocation loc);
    }

    /// <summary>A map drawing operation of the stakeout detail mode.</summary>
    public interface IGCDetailModeDrawOperation : IGCMapGraphicDrawOperations
    {
        NLLocation TargetLocation { set; }
        NLLocation UserLocation { get; set; }
        NLLocation InstLocation { set; }
        bool Enable { get; set; }
        void UpdateUserAngle();
    }

    /// <summary>The sky plot of satellites.</summary>
    public interface IGCSatelliteViewControl : IGCUIControl
    {
        void SetElevationMask(int iElevationMask);
        void SetSvOutputData(Brimeto.SCS900.Framework.Position.gpsSvOutputData svOutputData);
    }

    /// <summary>The joystick control.</summary>
    public interface IGCJoystickControl : IGCUIControl
    {
        event Action UpMouseDown;
        event Action UpMouseUp;
        int VerticalValue { get; set; }
        event Action VerticalValueChanged;
        void AddSearchButtonHandler(EventHandler clickHandler);
    }

    /// <summary>The soft panel of a GPS receiver.</summary>
    public interface IGCGpsBrimetoSoftPanelControl : IGCUIControl
    {
        event SoftPanelKeyPressedEvent SoftPanelKeyPressed;
        void SetSoftPanelImage(char[] image, uint cursorPos);
    }

    /// <summary>The tilt bubble control.</summary>
    public interface IGCTiltBubbleControl : IGCUIControl
    {
        IGCTiltBubbleDrawer TiltBubbleDrawer { get; }
    }

    /// <summary>Draws the tilt bubble.</summary>
    public interface IGCTiltBubbleDrawer
    {
        void SetTilt(double? tiltX, double? tiltY);
        void SetAntennaHeight(double? antennaHeight);
        event EventHandler<BubbleClickedEventArgs> Clicked;
    }

    /// <summary>A map drawing operation that shows the tilt bubble.</summary>
    public interface IGCTiltBubbleDrawOperation : IGCMapGraphicDrawOperations
    {
        IGCTiltBubbleDrawer TiltBubbleDrawer { get; }
    }
}
