// Stands in for the host's 3-D view map frame (an IGC3DViewMapFrame the host's 3-D map engine makes and
// hands to BaseUIControlFactory.CreatePanel3DMapControl). Plain stand-in for the engine: it holds what it
// is handed (surface file, map objects, location) and, on AddToControl, puts itself on the parent at the
// given size, as the engine's view would.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Data;
using Brimeto.SCS900.Framework.Map;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI
{
    /// <summary>A 3-D view frame that holds what it is handed.</summary>
    public class StandIn3DViewMapFrame : UserControl, IGC3DViewMapFrame
    {
        public string MeasuredSurfaceTTMFileName { get; private set; }
        public List<View3D_MapObject> MapObjects { get; private set; }
        public NLLocation CurrentMapLocation { get; private set; }
        /// <summary>How often the frame was put on a parent.</summary>
        public int AddToControlCount { get; private set; }

        public void SetMeasuredSurfaceTTMFileName(string tempTTMFileName) { MeasuredSurfaceTTMFileName = tempTTMFileName; }
        public void SetInitMapObjects(List<View3D_MapObject> mapObjects) { MapObjects = mapObjects; }
        public void SetCurrentMapLocation(NLLocation loc) { CurrentMapLocation = loc; }

        public void AddToControl(Control parent, List<Control> controls, int width, int height)
        {
            AddToControlCount++;
            Bounds = new Rectangle(0, 0, width, height);
            if (Parent != parent)
                parent.Controls.Add(this);
        }

        #region IGCMapFrame (held values)
        public IGCMap Map { get; set; }
        public bool HasBorder { get; set; }
        public bool IsZoomRect { get; set; }
        public NLSmartString ViewText { get; set; }
        public NLSmartString CatchPointText { get; set; }
        public Action mapSettingHandler { get; set; }
        public int GetTopEdge { get; private set; }
        public int GetRightEdge { get; private set; }
        public void SetTopEdge(int edge) { GetTopEdge = edge; }
        public void SetBottomEdge(int edge) { }
        public void SetLeftEdge(int edge) { }
        public void SetRightEdge(int edge) { GetRightEdge = edge; }
        public void Activate() { }
        public void Deactivate() { }
        public void CancelAnimation() { }
        public bool Tap(MouseTapType tapType, double x, double y, double z) { return false; }
        #endregion

        #region IGCUIControl (layout members)
        public bool VisibleInLayout { get; set; }
        public bool VisibleInLayoutButHide { get; set; }
        public int AutoWidth { get; set; }
        public void AddToParentControl(IGCUIControl parentControl, ControlCollection controls) { controls.Add(this); }
        public void AddToParentControlBefore(IGCUIControl parentControl, ControlCollection controls, IGCUIControl existingControl) { controls.Add(this); }
        public void AddToParentControlAfter(IGCUIControl parentControl, ControlCollection controls, IGCUIControl existingControl) { controls.Add(this); }
        public void RemoveFromParentControl(IGCUIControl parentControl, ControlCollection controls) { controls.Remove(this); }
        public void RefreshDisplay() { }
        #endregion
    }
}
