/*
 * A WinForms panel that hosts one map frame, a strip of map buttons and any number of left
 * toolbars, and routes keys, button clicks and mouse updates to the map. The constructor stores
 * the three button flags before InitializeComponent, because the button strip is built from them.
 * Adding the panel to a parent hooks the frame's input event and activates the frame.
 * RefreshDisplay must then run to size the frame, bind the map to it, place the buttons and lay
 * out the toolbars. ClearMapFrames tears the frame down and sets it to null, and most other
 * members use the frame without checking for that.
 */
using System;
using System.Collections.Generic;
using Brimeto.Notelib;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Testing.API;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.SCS900.Framework.Map;
using Brimeto.SCS900.Framework.Position;
using Brimeto.SCS900.Framework.Converter;

namespace Brimeto.SCS900.UI.VGA
{
    public class VGAPanelMapControl : VGAMainControl, IGCUIControl, ITestMap, IGCPanelMapControl
    {
        #region Variables

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Created in InitializeComponent and set to null by ClearMapFrames; Dispose,
        /// ClearMapFrames and ForEachChildControl are the only members that check it for null.
        /// </summary>
        private VGAMapFrame m_mapframe;

        /// <summary>
        /// Built from the three button flags; its MapButtonClicked callback points at this panel's
        /// MapButtonClicked until ClearMapFrames clears it.
        /// </summary>
        private VGAMapButtons m_buttons;

        /// <summary>
        /// Stays null until SetMapInitExtents is called; while it is non-null, every RefreshDisplay
        /// zooms the map to it, not only the first.
        /// </summary>
        private NLExtents m_initialMapExtents = null;

        /// <summary>
        /// Backing delegate for the mousePositionUpdateHandler event, invoked by OnMouseUpdate
        /// whenever the frame reports a mouse position.
        /// </summary>
        private MousePositionUpdateEventHandler m_mousePositionUpdateEventHandler = null;

        /// <summary>
        /// Delegate chain that HandleKeyDown runs before its own arrow-key handling; a handler that
        /// sets Handled stops the map from panning or zooming.
        /// </summary>
        private KeyEventHandler m_keyDownActions = null;

        #region variables for IGCUIControl interface

        /// <summary>
        /// Tracks keyboard focus only: the GotFocus and LostFocus handlers set and clear it.
        /// </summary>
        private bool m_Active = false;

        /// <summary>
        /// This flag and the two below are set once in the constructor and passed to the
        /// VGAMapButtons constructor.
        /// </summary>
        private bool m_HasZoomHereBtn = false;

        private bool m_HasXSectionBtn = false;

        private bool m_HasVProfileBtn = false;

        #endregion

        /// <summary>
        /// Toolbars are laid out in list order, so the first one added sits at the left edge in
        /// landscape or at the bottom in portrait.
        /// </summary>
        protected List<IToolbar> m_leftbars = new List<IToolbar>();

        #endregion

        #region public functions

        /// <summary>
        /// When disposing, the frame is always cleared here, whatever ShouldClearMapFrameInDispose
        /// says; that flag only affects RemoveFromParentControl.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ClearMapFrames();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize the components
        /// </summary>
        private void InitializeComponent()
        {
            m_mapframe = new VGAMapFrame();
            m_buttons = new VGAMapButtons(HasZoomToHereButton, HasXSectionButton, HasVProfileButton);

            this.SuspendLayout();

            #region m_mapframe Code

            //
            // m_mapFrame
            //
            m_mapframe.HasBorder = false;
            m_mapframe.Location = new Point(0, 0);
            m_mapframe.mousePositionUpdateHandler += new MousePositionUpdateEventHandler(OnMouseUpdate);

            #endregion

            m_buttons.MapButtonClicked = new Func<MapButtonAction, bool>(MapButtonClicked);

            //
            // PanelMapControl
            //
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.LostFocus += new EventHandler(PanelMapControl_OnLostFocus);
            this.GotFocus += new EventHandler(PanelMapControl_OnGotFocus);
            this.Controls.Add(this.m_mapframe);
            this.Controls.Add(this.m_buttons);
            this.Name = "PanelMapControl";
            this.Size = new System.Drawing.Size(308, 189);
            this.TabStop = false;
            this.ResumeLayout(false);
        }
        protected override string GetDefaultAutomationName()
        {
            return null;
        }
        public bool IsActive
        {
            get { return m_Active; }
            private set { m_Active = value; }
        }

        public bool HasZoomToHereButton
        {
            get { return m_HasZoomHereBtn; }
            private set { m_HasZoomHereBtn = value; }
        }

        public bool HasXSectionButton
        {
            get { return m_HasXSectionBtn; }
            private set { m_HasXSectionBtn = value; }
        }

        public bool HasVProfileButton
        {
            get { return m_HasVProfileBtn; }
            private set { m_HasVProfileBtn = value; }
        }

        #endregion

        public override bool ShouldGetFocusAfterValidatingData
        {
            get { return true; }
        }

        public override bool ShouldShowKeyboardWhenInFocus
        {
            get { return false; }
        }

        /// <summary>
        /// A height of 0 collapses the panel until SetCustomHeight is called again.
        /// </summary>
        public override void ResetCustomHeight()
        {
            base.ResetCustomHeight();
            this.Height = 0;
        }

        #region IGCPanelMap Interface
        public IGCMap Map
        {
            get
            {
                // Both accessors go straight to the frame, so they throw after ClearMapFrames has
                // set it to null.
                return m_mapframe.Map;
            }
            set
            {
                m_mapframe.Map = value;
            }
        }

        public IGCMapFrame MapFrame
        {
            get { return m_mapframe; }
        }

        bool ITestMap.Tap(MouseTapType tapType, double x, double y, double z)
        {
            // The frame is cast to ITestMap, so the test tap runs against the frame's own hit
            // handling.
            return ((ITestMap)MapFrame).Tap(tapType, x, y, z);
        }

        public KeyEventHandler KeyDownActions
        {
            get { return m_keyDownActions; }
            set { m_keyDownActions = value; }
        }

        public override void SetCustomHeight(int iHeight)
        {
            base.SetCustomHeight(iHeight);
            // Height is read back from CustomHeight after the base call, so any adjustment the
            // base makes to the requested value is what gets applied.
            this.Height = this.CustomHeight;
        }

        /// <summary>
        /// Read only by RemoveFromParentControl, where true makes removal also tear down the frame.
        /// </summary>
        private bool m_bShouldClearMapFrameInDispose = false;
        /// <summary>
        /// If PanelMapControl is disposed, should MapFrame be cleared?
        /// </summary>
        public bool ShouldClearMapFrameInDispose
        {
            get { return m_bShouldClearMapFrameInDispose; }
            set { m_bShouldClearMapFrameInDispose = value; }
        }

        #endregion

        public event MousePositionUpdateEventHandler mousePositionUpdateHandler
        {
            // Synchronized locks on this instance, so adds and removes from different threads do
            // not lose subscribers from the delegate chain.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_mousePositionUpdateEventHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_mousePositionUpdateEventHandler -= value;
            }
        }
        #region Constructor & Destructor
        /// <param name="bHasZoomToHereButton">true if use zoom to here button</param>
        /// <param name="bHasXSectionButton">true if use XSection button</param>
        /// <param name="bHasVProfileButton">true if use Vertical Profile button</param>
        public VGAPanelMapControl(
            bool bHasZoomToHereButton,
            bool bHasXSectionButton,
            bool bHasVProfileButton
            )
        {
            // These must be set before InitializeComponent, because that method passes the three
            // properties to the VGAMapButtons constructor.
            this.HasZoomToHereButton = bHasZoomToHereButton;
            HasXSectionButton = bHasXSectionButton;
            HasVProfileButton = bHasVProfileButton;
            IsActive = false;
            ShouldClearMapFrameInDispose = false;
            m_initialMapExtents = null;
            InitializeComponent();
            // The converter is set after InitializeComponent, because the frame does not exist
            // before that call.
            m_mapframe.SetConverter(Converters.Instance);
        }
        #endregion

        #region map switch
        /// <summary>
        /// Called for both the cross-section and the vertical-profile button, and its result
        /// becomes MapButtonClicked's return value.
        /// </summary>
        public Func<bool> SwitchViewButtonHandler { protected get; set; }
        /// <summary>
        /// SwitchView toggles the button, so it is called only when the current state differs. For
        /// example, asking for the first view while the button already shows it does nothing.
        /// </summary>
        public void SetSwitchViewButton(bool bFirstView)
        {
            if (m_buttons.SwitchButton.IsFirstView() == bFirstView)
            {
                return;
            }
            m_buttons.SwitchButton.SwitchView();
        }

        public bool ShouldShowSwitchViewButton
        {
            get { return m_buttons.ShowSwitchButton; }
            set { m_buttons.ShowSwitchButton = value; }
        }
        #endregion

        public override void AddToParentControlPositionally(IGCUIControl parentControl, System.Windows.Forms.Control.ControlCollection controls, IGCUIControl existingControl, bool insertAfter)
        {
            base.AddToParentControlPositionally(parentControl, controls, existingControl, insertAfter);
            // Each call adds a subscription. RemoveFromParentControl removes it with a new
            // delegate for the same method and target, which matches it, so add and remove calls
            // must be paired to avoid double forwarding.
            m_mapframe.UserInputProcessHandler += new UserInputProcessEventHandler(mapFrame_UserInputProcessHandler);
            m_mapframe.Activate();
        }

        public override void RemoveFromParentControl(IGCUIControl parentControl, System.Windows.Forms.Control.ControlCollection controls)
        {
            m_mapframe.UserInputProcessHandler -= new UserInputProcessEventHandler(mapFrame_UserInputProcessHandler);
            // The frame is torn down here only on request, so a removed panel can keep its frame
            // and be added again.
            if (ShouldClearMapFrameInDispose)
            {
                ClearMapFrames();
            }
            base.RemoveFromParentControl(parentControl, controls);
        }

        void mapFrame_UserInputProcessHandler(object sender, UserInputProcessEventArgs e)
        {
            // The sender is passed through unchanged, so listeners receive the frame and not this
            // panel.
            SendUserInputProcessHandlerEvent(sender, e);
        }

        /// <summary>
        /// Returns true for every action except cross-section and vertical profile. Those return
        /// the SwitchViewButtonHandler result, or false when no handler is set.
        /// </summary>
        protected bool MapButtonClicked(MapButtonAction buttonAction)
        {
            switch (buttonAction)
            {
                case MapButtonAction.zoom_in:
                    // Cancelling first keeps a running animation from going on to move the view
                    // after the zoom.
                    m_mapframe.CancelAnimation();
                    m_mapframe.Map.ZoomIn();
                    break;
                case MapButtonAction.zoom_out:
                    m_mapframe.CancelAnimation();
                    m_mapframe.Map.ZoomOut();
                    break;
                case MapButtonAction.zoom_all:
                    m_mapframe.CancelAnimation();
                    m_mapframe.Map.ZoomFull();
                    break;
                case MapButtonAction.zoom_window:
                    // Zoom-window mode mirrors the button's pressed state, so a second press turns
                    // the mode off again.
                    m_mapframe.IsZoomRect = m_buttons.buttonZoomWindow.Pressed;
                    break;
                case MapButtonAction.zoom_here:
                    m_mapframe.CancelAnimation();
                    m_mapframe.Map.PanToCurrentLocation();
                    break;
                case MapButtonAction.zoom_setting:
                    // The settings action does nothing unless a handler is assigned on the frame.
                    if (m_mapframe.mapSettingHandler != null)
                    {
                        m_mapframe.mapSettingHandler();
                    }
                    break;
                case MapButtonAction.x_section:
                    if (SwitchViewButtonHandler != null)
                    {
                        return SwitchViewButtonHandler();
                    }
                    return false;
                case MapButtonAction.v_profile:
                    if (SwitchViewButtonHandler != null)
                    {
                        return SwitchViewButtonHandler();
                    }
                    return false;
                default:
                    break;
            }//switch( buttonAction )
            return true;
        }

        //Cleanup code that may be initiated from the parent container or the function itself.
        public void ClearMapFrames()
        {
            // The null check makes repeated calls safe, for example from both
            // RemoveFromParentControl and Dispose.
            if (m_mapframe == null)
            {
                return;
            }
            m_mapframe.mousePositionUpdateHandler -= new MousePositionUpdateEventHandler(OnMouseUpdate);
            m_buttons.MapButtonClicked = null;
            // The frame size is read here, before the frame is disposed, while unbinding the map
            // from the window control.
            m_mapframe.Map.SetWindowControl((IGCUIControl)null, m_mapframe.Size.Width, m_mapframe.Size.Height);
            m_mapframe.Deactivate();
            m_mapframe.Dispose();
            m_mapframe = null;
        }

        /// <summary>
        /// Visits the frame, then the button strip, then each left toolbar in list order, then the
        /// base children. It returns true at the first action that returns true.
        /// </summary>
        public override bool ForEachChildControl(Func<VGAUIBaseControl, bool> action)
        {
            if (m_mapframe != null)
            {
                if (action(m_mapframe))
                    return true;
            }
            if (m_buttons != null && action(m_buttons))
            {
                return true;
            }
            foreach (VGAUIBaseControl ctrl in m_leftbars)
            {
                if (action(ctrl))
                {
                    return true;
                }
            }
            return base.ForEachChildControl(action);
        }

        public override void HandleKeyDown(KeyEventArgs e)
        {
            // The base call raises the control's ordinary KeyDown event before the KeyDownActions
            // subscribers run.
            base.OnKeyDown(e);

            // Allow user to subscribe to keydown events
            if (this.KeyDownActions != null)
            {
                Delegate[] keyDownActions = this.KeyDownActions.GetInvocationList();
                // The invocation list runs in reverse, so the most recently added handler runs
                // first. Every handler is still called even after one sets Handled.
                for (int i = keyDownActions.Length - 1; i >= 0; i--)
                {
                    KeyEventHandler keyDownAction = (KeyEventHandler)keyDownActions[i];
                    keyDownAction(this, e);
                }
            }

            if (!e.Handled)
            {
                IGCMap map = m_mapframe.Map;
                // The pan step is a tenth of the clip width, reduced for the buffer on both sides.
                // For example, a width of 1200 with a buffer of 0.5 gives 1200 × 0.1 / 2 = 60
                // world units.
                double panAmount = map.GetTransformer().GetClipRect().Width * 0.1 / (1 + 2 * map.GetTransformer().GetBuffer());

                switch (e.KeyCode)
                {
                    case System.Windows.Forms.Keys.Up:
                        // Only Up and Down use Shift, to zoom in and out; Left and Right pan
                        // whatever the modifiers, and other keys stay unhandled.
                        if (e.Shift) map.ZoomIn(); else PanMap(0, -panAmount);
                        e.Handled = true;
                        break;
                    case System.Windows.Forms.Keys.Down:
                        if (e.Shift) map.ZoomOut(); else PanMap(0, panAmount);
                        e.Handled = true;
                        break;
                    case System.Windows.Forms.Keys.Left:
                        PanMap(-panAmount, 0);
                        e.Handled = true;
                        break;
                    case System.Windows.Forms.Keys.Right:
                        PanMap(panAmount, 0);
                        e.Handled = true;
                        break;
                }
            }
        }

        public void AddDrawingOperations(IGCMapGraphicDrawOperations drawOperations)
        {
            this.m_mapframe.AddDrawingOperations(drawOperations);
        }

        public void RemoveDrawingOperations(IGCMapGraphicDrawOperations drawOperations)
        {
            this.m_mapframe.RemoveDrawingOperations(drawOperations);
        }

        /// <summary>
        /// Use this method to convert device distance pixels to a distance value in the view
        /// </summary>
        /// <param name="pixels">number of display pixels for this distance</param>
        /// <returns>equivalent distance (such as meters) in the view</returns>
        public double DeviceDistanceToView(int pixels)
        {
            return m_mapframe.DeviceDistanceToView(pixels);
        }

        public void SetMapInitExtents(NLExtents extents)
        {
            m_initialMapExtents = extents;
        }

        /// <summary>
        /// Turns a world-space shift into a pan along the matching screen direction. It finds the
        /// view point under the viewable device centre, takes the direction of the shift after
        /// conversion to view space, and measures where that direction lands on the device. The
        /// length of the pan comes from the shift's magnitude.
        /// </summary>
        private void PanMap(double dXShift, double dYShift)
        {
            IGCMap map = m_mapframe.Map;
            IGCMapTransformer transformer = map.GetTransformer();

            Rectangle clipRect;
            transformer.GetViewableDeviceRect(out clipRect);
            // Integer division here rounds the centre down. For example, a rectangle from 0 to 307
            // gives a centre X of 153.
            Point clipCenter = new Point((clipRect.Left + clipRect.Right) / 2, (clipRect.Top + clipRect.Bottom) / 2);
            NLLocation viewCenter;
            transformer.ViewableDeviceToView(clipCenter, out viewCenter);
            NLLocation viewShift;
            transformer.WorldToView(new NLLocation(dXShift, dYShift), out viewShift);

            NLLocation deviceDirection = viewShift.GetNormal2D();
            // Scales the unit direction so its larger component is 1000 device pixels. For
            // example, (0.6, 0.8) times 1000 / 0.8 gives (750, 1000), which keeps the integer
            // truncation below from losing the angle.
            deviceDirection = deviceDirection * (1000d / Math.Max(Math.Abs(deviceDirection.x), Math.Abs(deviceDirection.y)));
            NLLocation viewDirectionEnd;
            transformer.ViewableDeviceToView(new Point(clipCenter.X + (int)deviceDirection.x, clipCenter.Y + (int)deviceDirection.y), out viewDirectionEnd);

            // The difference between two view points is taken after the device round trip, so the
            // pan follows the on-screen direction even when the view is rotated or flipped.
            NLLocation panDirection = viewDirectionEnd - viewCenter;
            panDirection = panDirection.GetNormal2D(); // get the pan direction

            double panDistance;
            // Uses the x magnitude when it is non-zero and the y magnitude otherwise, which fits
            // the key handlers: each passes a shift on one axis only.
            if (viewShift.x != 0)
                panDistance = Math.Abs(viewShift.x);
            else
                panDistance = Math.Abs(viewShift.y);
            NLLocation viewShiftCoord = viewCenter.Offset(panDistance, panDirection.x, panDirection.y);
            Point deviceCenter;
            transformer.ViewToViewableDevice(viewCenter, out deviceCenter);
            Point deviceShiftCoord;
            transformer.ViewToViewableDevice(viewShiftCoord, out deviceShiftCoord);

            // Marks a manual view change before panning.
            map.StartManualZoom();

            // The device delta is the centre minus the shifted point, the opposite sign of the
            // view delta.
            map.PanWithoutBlankWindow(viewShiftCoord.x - viewCenter.x, viewShiftCoord.y - viewCenter.y, deviceCenter.X - deviceShiftCoord.X, deviceCenter.Y - deviceShiftCoord.Y);
        }

        public override void RefreshDisplay()
        {
            // Width is always reset from MaximumSize. For example, a maximum width of 300 gives
            // 309, and the buttons then sit at X = 309 - button width - 7.
            int buttonWidth = this.MaximumSize.Width + 9;
            this.Width = buttonWidth;

            m_mapframe.Size = new Size(this.Width, this.Height);
            // In portrait the buttons run across the top, so the frame gets a top edge equal to
            // the button height and no side edges. In landscape the left edge reserves one button
            // width per toolbar and the right edge one button width.
            int topEdge = BaseUIControlFactory.Portrait ? m_buttons.Height : 0;
            m_mapframe.SetTopEdge(topEdge);
            int leftEdge = BaseUIControlFactory.Portrait ? 0 : m_leftbars.Count * m_buttons.Width;
            m_mapframe.SetLeftEdge(leftEdge);
            m_mapframe.SetRightEdge(BaseUIControlFactory.Portrait ? 0 : m_buttons.Width);
            // The map is rebound to the frame at its new size before the redraw. An empty
            // rectangle is passed to UpdateScreen along with true.
            m_mapframe.Map.SetWindowControl(m_mapframe, m_mapframe.Size.Width, m_mapframe.Size.Height);
            m_mapframe.Map.Redraw();
            m_mapframe.Map.UpdateScreen(new Rectangle(), true);
            m_mapframe.Map.Active = true;
            // The initial extents are applied after the map is activated, so they override
            // whatever view the redraw produced.
            if (m_initialMapExtents != null)
            {
                m_mapframe.Map.ZoomRect(m_initialMapExtents);
            }
            m_buttons.Location = new Point(this.Width - m_buttons.Width - 7, 0);
            m_buttons.BackColor = GUISettings.MapButtonBackgroundColor;
            m_buttons.BringToFront();
            // The button strip is refreshed against the frame after the frame has been resized and
            // rebound.
            m_buttons.RefreshOnNewMap(m_mapframe);
            LayoutLeftbars();
        }

        /// <summary>
        /// Landscape places toolbars left to right along the top, each starting at the previous
        /// one's X plus its width. Portrait stacks them upward from the bottom at X = 0. For
        /// example, with height 189 and 40-pixel bars, they land at Y = 149 and then Y = 109.
        /// </summary>
        private void LayoutLeftbars()
        {
            int xpos = 0;
            IToolbar lastLeftbar = null;

            foreach (IToolbar vgaLeftBar in m_leftbars)
            {
                vgaLeftBar.RefreshDisplay();
                int ypos;
                if (!BaseUIControlFactory.Portrait)
                {
                    ypos = 0;
                }
                else
                {
                    ypos = this.Height - vgaLeftBar.Height;
                }
                if (lastLeftbar != null)
                {
                    Point pos;
                    if (!BaseUIControlFactory.Portrait)
                    {
                        pos = lastLeftbar.Location;
                        xpos = pos.X + ((IGCUIControl)lastLeftbar).Width;
                    }
                    else
                    {
                        pos = lastLeftbar.Location;
                        // For every toolbar after the first in portrait, this replaces the
                        // bottom-aligned Y computed above, so only the first bar is aligned to the
                        // bottom edge.
                        ypos = pos.Y - ((IGCUIControl)lastLeftbar).Height;
                    }
                }
                vgaLeftBar.Location = new Point(xpos, ypos);
                lastLeftbar = vgaLeftBar;
            }
        }

        #region IGCMapFrame Interface
        private void OnMouseUpdate(object sender, MousePositionUpdateEventArgs mpuea_Args)
        {
            // The frame's sender and arguments are forwarded unchanged; nothing happens when
            // nobody has subscribed.
            if (m_mousePositionUpdateEventHandler != null)
                m_mousePositionUpdateEventHandler(sender, mpuea_Args);
        }
        #endregion

        #region IGCPanelMapControl Interface

        private void PanelMapControl_OnGotFocus(object sender, EventArgs e)
        {
            IsActive = true;
        }

        private void PanelMapControl_OnLostFocus(object sender, EventArgs e)
        {
            IsActive = false;
        }

        /// <summary>
        /// A null toolbar is ignored. Nothing checks for duplicates, so adding the same toolbar
        /// twice lists it twice in layout and in ForEachChildControl.
        /// </summary>
        public void AddLeftbar(IToolbar leftbar)
        {
            if (leftbar == null)
            {
                return;
            }
            m_leftbars.Add(leftbar);
            // The toolbar is added to the controls and brought to front before layout, so it draws
            // above the map frame.
            leftbar.AddToParentControl(this, this.Controls);
            leftbar.BringToFront();
            this.LayoutLeftbars();
        }

        /// <summary>
        /// For each listed toolbar, Controls is searched from the end, and RemoveFromParentControl
        /// is called only for toolbars still found there. The list is then cleared, including
        /// toolbars that were already removed elsewhere.
        /// </summary>
        public void RemoveAllLeftbars()
        {
            for (int i = 0; i < m_leftbars.Count; i++)
            {
                // The search restarts from the last control for each toolbar, because each removal
                // changes Controls.
                int controlIndex = this.Controls.Count - 1;
                while (controlIndex >= 0)
                {
                    if (this.m_leftbars[i] == this.Controls[controlIndex])
                    {
                        this.m_leftbars[i].RemoveFromParentControl(this, this.Controls);
                        break;
                    }
                    controlIndex--;
                }
            }
            this.m_leftbars.Clear();
        }


        #region IGCUIControl Interface

        /// <summary>
        /// The explicit IGCUIControl members from here on forward straight to the base Control's
        /// properties and events, so interface users see the plain WinForms values.
        /// </summary>
        Point IGCUIControl.Location
        {
            get { return base.Location; }
            set { base.Location = value; }
        }

        System.Drawing.Size IGCUIControl.Size
        {
            get { return base.Size; }
            set { base.Size = value; }
        }
        System.Drawing.Rectangle IGCUIControl.Bounds
        {
            get { return base.Bounds; }
            set { base.Bounds = value; }
        }
        int IGCUIControl.Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        }
        int IGCUIControl.Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }

        bool IGCUIControl.Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; }
        }

        bool IGCUIControl.Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        bool IGCUIControl.Capture
        {
            get { return base.Capture; }
            set { base.Capture = value; }
        }
        bool IGCUIControl.TabStop
        {
            get { return base.TabStop; }
            set { base.TabStop = value; }
        }
        int IGCUIControl.TabIndex
        {
            get { return base.TabIndex; }
            set { base.TabIndex = value; }
        }
        System.Drawing.Rectangle IGCUIControl.ClientRectangle { get { return base.ClientRectangle; } }

        event PaintEventHandler IGCUIControl.Paint
        {
            add { base.Paint += value; }
            remove { base.Paint -= value; }
        }
        event MouseEventHandler IGCUIControl.MouseMove
        {
            add { base.MouseMove += value; }
            remove { base.MouseMove -= value; }
        }
        event MouseEventHandler IGCUIControl.MouseDown
        {
            add { base.MouseDown += value; }
            remove { base.MouseDown -= value; }
        }
        event MouseEventHandler IGCUIControl.MouseUp
        {
            add { base.MouseUp += value; }
            remove { base.MouseUp -= value; }
        }
        event KeyEventHandler IGCUIControl.KeyDown
        {
            add { base.KeyDown += value; }
            remove { base.KeyDown -= value; }
        }
        event KeyEventHandler IGCUIControl.KeyUp
        {
            add { base.KeyUp += value; }
            remove { base.KeyUp -= value; }
        }
        #endregion
        #endregion
    }
}
