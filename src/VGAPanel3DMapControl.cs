using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Brimeto.SCS900.Framework.Map;
using Brimeto.SCS900.UI.VGA;
using Brimeto.Notelib;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Framework.Data;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// MainControl for the 3D map panel. Hosts a 3D view map frame and the toolbars shown along its side.
    /// </summary>
    public class VGAPanel3DMapControl : VGAMainControl, IGCPanel3DMapControl, ITestMap
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mapFrame3D">Map to use</param>
        public VGAPanel3DMapControl(IGC3DViewMapFrame mapFrame3D)
        {
            // The frame is only stored here. RefreshDisplay is what lays it into this control.
            InitializeComponent();

            m_mapFrame = mapFrame3D;
        }

        #region IGCMap FUNCTIONS

        /// <summary>
        /// This function can be called to set the temp TTM file path
        /// that contains the measured surface.
        /// </summary>
        /// <param name="tempTTMFileName"></param>
        public void SetMeasuredSurfaceTTMFileName(string tempTTMFileName)
        {
            // This and the other forwarding calls need m_mapFrame. After ClearMapFrames or Dispose
            // it is null, and they throw.
            m_mapFrame.SetMeasuredSurfaceTTMFileName(tempTTMFileName);
        }

        public void SetInitMapObjects(System.Collections.Generic.List<Brimeto.SCS900.Framework.Data.View3D_MapObject> mapObjects)
        {
            m_mapFrame.SetInitMapObjects(mapObjects);
        }

        #endregion

        #region VGAUIBaseControl Overrides

        /// <summary>
        /// Adds this control to the specified controls collection of the parent control
        /// </summary>
        /// <param name="parentControl">Parent Control</param>
        /// <param name="controls">Controls collection to add to</param>
        public override void AddToParentControl( IGCUIControl parentControl, Control.ControlCollection controls )
        {
            base.AddToParentControl(parentControl, controls);
        }

        /// <summary>
        /// Removes this control from the specificed control collection of the parent control
        /// </summary>
        /// <param name="parentControl">Parent Control</param>
        /// <param name="controls">Controls collection to remove from</param>
        public override void RemoveFromParentControl(IGCUIControl parentControl, Control.ControlCollection controls)
        {
            // The frame is disposed before the control leaves its parent, so later refreshes no
            // longer lay out a frame.
            ClearMapFrames();
            base.RemoveFromParentControl(parentControl, controls);
        }

        private void map3D_UserInputProcess(object sender, UserInputProcessEventArgs e)
        {
            SendUserInputProcessHandlerEvent(sender, e);
        }

        protected bool MapButtonClicked(MapButtonAction buttonAction)
        {
            return true;
        }

        /// <summary>
        /// Removes map control from map frame controls
        /// and makes the map frame null. Use when replacing the map frame.
        /// </summary>
        public void ClearMapFrames()
        {
            // A second call does nothing, since the field has been cleared.
            if (m_mapFrame != null)
            {
                m_mapFrame.Dispose();
                m_mapFrame = null;
            }
        }

        /// <summary>
        /// For each child control either mapFrame or toolbars, executes the given action 
        /// </summary>
        /// <param name="action">Action to perform on each child control</param>
        /// <returns>true if action was performed on child control, otherwise false</returns>
        public override bool ForEachChildControl(Func<VGAUIBaseControl, bool> action)
        {
            return base.ForEachChildControl(action);
        }

        #endregion

        #region ITestMap Implementations

        bool ITestMap.Tap(MouseTapType tapType, double x, double y, double z)
        {
            return false;
        }

        #endregion ITestMap Implementations

        #region IGCPanelMapControl Members

        /// <summary>
        /// Resets height to fit (no custom height)
        /// </summary>
        public override void ResetCustomHeight()
        {
            base.ResetCustomHeight();
            // With Height at 0, RefreshDisplay lays out nothing until a height is set again.
            this.Height = 0;
        }
        /// <summary>
        /// Sets the custom height for the panel map. Be sure to call
        /// RefreshDisplay if displayed after height change
        /// </summary>
        /// <param name="iHeight"></param>
        public override void SetCustomHeight(int iHeight)
        {
            base.SetCustomHeight(iHeight);
            // Uses the value the base stored in CustomHeight.
            this.Height = CustomHeight;
        }

        /// <summary>
        /// Refreshes the map and any sub toolbars
        /// </summary>
        public override void RefreshDisplay()
        {
            // The width is always forced to MaximumSize.Width. Nothing is laid out while that
            // width or the height is 0.
            this.Width = this.MaximumSize.Width;
            if ((this.MaximumSize.Width != 0) && (this.Width != 0) && (this.Height != 0) && (this.Width == this.MaximumSize.Width))
            {
                this.BackColor = Color.White;
                if (m_mapFrame != null)
                {
                    List<Control> controls = new List<Control>();
                    // The frame is given the current size on every refresh, so a height change
                    // only shows after RefreshDisplay.
                    m_mapFrame.AddToControl(this, controls, this.Width, this.Height);
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        /// <summary>
        /// In landscape, bars go left to right along the top edge, each starting at the previous
        /// bar's right edge; widths 40 and 50 put a third bar at x = 90. In portrait, x stays 0 and
        /// bars stack upward from the bottom. With 30-pixel bars in a 300-high panel, they sit at y
        /// = 270, 240 and 210.
        /// </summary>
        private void _RepositionLeftbars()
        {

            Point l = new Point(0,0);
            int iMeasuredBarRight = 0;

            IToolbar lastLeftbar = null;
            foreach (IToolbar leftbar in m_leftbars)
            {
                // Each bar refreshes first so its Width and Height are current before they are
                // used for placement.
                leftbar.RefreshDisplay();

                int yBar = 0;
                if (BaseUIControlFactory.Portrait)
                {
                    yBar = this.Height - leftbar.Height;  
                }

                if (lastLeftbar != null)
                {
                    if (!BaseUIControlFactory.Portrait)
                    {
                        l = lastLeftbar.Location;
                        iMeasuredBarRight = l.X + lastLeftbar.Width;
                    }
                    else
                    {
                        yBar = lastLeftbar.Location.Y - lastLeftbar.Height;
                    }
                }
                leftbar.Location = new Point(iMeasuredBarRight, yBar);
                lastLeftbar = leftbar;
            }
        }

        /// <summary>
        /// Adds a tool bar to display along the left side of the panel map
        /// </summary>
        /// <param name="leftbar">IToolbar object to display. Will be added to left of existing toolbars</param>
        public void AddLeftbar(IToolbar leftbar)
        {
            // A null bar is ignored.
            if (leftbar == null)
                return;

            // List order decides placement, so in landscape a new bar goes after the existing
            // ones.
            m_leftbars.Add(leftbar);

            leftbar.AddToParentControl(this, this.Controls);
            // Brought to front so the bar stays above the other children.
            leftbar.BringToFront();

            _RepositionLeftbars();
        }

        /// <summary>
        /// Removes all tool bars from this panel map
        /// </summary>
        public void RemoveAllLeftbars()
        {
            // A bar is asked to remove itself only if it is still among this control's children.
            // The list is cleared either way.
            int cIdx;
            for (int idx = 0; idx < m_leftbars.Count; idx++)
            {
                cIdx = this.Controls.Count - 1;
                while (cIdx >= 0)
                {
                    if (m_leftbars[idx] == this.Controls[cIdx])
                    {
                        m_leftbars[idx].RemoveFromParentControl(this, Controls);
                        break;
                    }
                    --cIdx;
                }
            }

            m_leftbars.Clear();
        }

        #endregion

        #region Properties
        public IGCMap Map
        {
            get { return m_map; }
            set { m_map = value; }
        }

        public IGCMapFrame MapFrame
        {
            get
            {
                return m_mapFrame;
            }
        }

        public bool ShouldShowSwitchViewButton
        {
            get
            {
                return m_bShouldShowSwitchViewButton;
            }
            set
            {
                m_bShouldShowSwitchViewButton = value;
            }
        }

        public Func<bool> SwitchViewButtonHandler
        {
            set { }
        }


        public void SetSwitchViewButton(bool bFirstView)
        {
        }

        #endregion

        #region Events
        /// <summary>
        /// Event triggered for MousePositionUpdateEvents
        /// </summary>
        public event MousePositionUpdateEventHandler mousePositionUpdateHandler;
        #endregion

        #region interface IGCMap
        /// <summary>
        /// Adds an object for a external class to have the map handle drawing it
        /// </summary>
        /// <param name="drawOperations">Object containing graphic operations</param>
        public void AddDrawingOperations(IGCMapGraphicDrawOperations drawOperations)
        {
        }

        /// <summary>
        /// Removes an object that a external class added to have the map draw
        /// </summary>
        /// <param name="drawOperations">Object to remove from drawing list</param>
        public void RemoveDrawingOperations(IGCMapGraphicDrawOperations drawOperations)
        {
        }

        /// <summary>
        /// Sets the initial extents of the map 
        /// (should be called before the map frame is shown when the map is in newly configured state)
        /// </summary>
        /// <param name="extents">Extents of control</param>
        public void SetMapInitExtents(NLExtents extents)
        {
        }

        public double DeviceDistanceToView(int pixels)
        {
            return 0.0;
        }
        #endregion

        /// <summary>
        /// Notifies a KeyDown event to be fired
        /// </summary>
        public KeyEventHandler KeyDownActions
        {
            get { return m_KeyDownActions; }

            set { m_KeyDownActions = value; }
        }

        public void SetCurrentMapLocation(NLLocation loc)
        {
            m_mapFrame.SetCurrentMapLocation(loc);
        }

        #region Implementation

        /// <summary>
        /// Cleans up after control
        /// </summary>
        /// <param name="disposing">true to dispose managed resources</param>
        protected override void Dispose( bool disposing )
        {
            // The frame is disposed only when disposing is true. On the finalizer path it is left
            // alone.
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_mapFrame != null) 
                {
                    m_mapFrame.Dispose();             
                    m_mapFrame = null;
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Initializes the VGAPanelMapControl object.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VGAPanel3DMapControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "VGAPanel3DMapControl";
            this.Size = new System.Drawing.Size(308, 189);
            this.TabStop = false;
            this.ResumeLayout(false);

        }
        #endregion Implementation

        #region Data

        protected override string GetDefaultAutomationName()
        {
            return null;
        }

        private IGC3DViewMapFrame m_mapFrame = null;

        private System.ComponentModel.IContainer components = null;

        private Brimeto.SCS900.Framework.Map.IGCMap m_map;
        // Indicates when we should display a view switch button
        private bool m_bShouldShowSwitchViewButton = false;

        private KeyEventHandler m_KeyDownActions;

        /// <summary>
        /// Kept in AddLeftbar order, which _RepositionLeftbars follows when placing bars.
        /// </summary>
        protected System.Collections.Generic.List<IToolbar> m_leftbars  = new System.Collections.Generic.List<IToolbar>();


        #endregion Data


        #region IGCUIControl Properties / Events

        /// <summary>
        /// These explicit IGCUIControl members forward straight to the Control members of the same
        /// name, so both views always share one state.
        /// </summary>
        Point IGCUIControl.Location
        {
            get
            {
                return Location;
            }
            set
            {
                Location = value;
            }
        }
        Size IGCUIControl.Size
        {
            get
            {
                return Size;
            }
            set
            {
                Size = value;
            }
        }
        Rectangle IGCUIControl.Bounds
        {
            get
            {
                return Bounds;
            }
            set
            {
                Bounds = value;
            }
        }
        int IGCUIControl.Width
        {
            get
            {
                return Width;
            }
            set
            {
                Width = value;
            }
        }
        int IGCUIControl.Height
        {
            get
            {
                return Height;
            }
            set
            {
                Height = value;
            }
        }
        bool IGCUIControl.Visible
        {
            get
            {
                return Visible;
            }
            set
            {
                Visible = value;
            }
        }
        bool IGCUIControl.Enabled
        {
            get
            {
                return Enabled;
            }
            set
            {
                Enabled = value;
            }
        }
        bool IGCUIControl.Capture
        {
            get
            {
                return Capture;
            }
            set
            {
                Capture = value;
            }
        }
        bool IGCUIControl.TabStop
        {
            get
            {
                return TabStop;
            }
            set
            {
                TabStop = value;
            }
        }
        int IGCUIControl.TabIndex
        {
            get
            {
                return TabIndex;
            }
            set
            {
                TabIndex = value;
            }
        }
        Rectangle IGCUIControl.ClientRectangle
        {
            get
            {
                return ClientRectangle;
            }
        }

        event PaintEventHandler IGCUIControl.Paint
        {
            add
            {
                Paint += value;
            }
            remove
            {
                Paint -= value;
            }
        }

        event MouseEventHandler IGCUIControl.MouseMove
        {
            add
            {
                MouseMove += value;
            }
            remove
            {
                MouseMove -= value;
            }
        }
        event MouseEventHandler IGCUIControl.MouseDown
        {
            add
            {
                MouseDown += value;
            }
            remove
            {
                MouseDown -= value;
            }
        }
        event MouseEventHandler IGCUIControl.MouseUp
        {
            add
            {
                MouseUp += value;
            }
            remove
            {
                MouseUp -= value;
            }
        }

        event KeyEventHandler IGCUIControl.KeyDown
        {
            add
            {
                KeyDown += value;
            }
            remove
            {
                KeyDown -= value;
            }
        }
        event KeyEventHandler IGCUIControl.KeyUp
        {
            add
            {
                KeyUp += value;
            }
            remove
            {
                KeyUp -= value;
            }
        }
        #endregion


    }

}
