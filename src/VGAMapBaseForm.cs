/*
 * Hosts one or more map frames stacked over the whole screen, plus a floating panel of map
 * buttons, optional enter, stop and record buttons and an optional cover control. Controls
 * attached through the Add methods are recorded in m_controlsToRemove so RemoveAllControls can
 * detach them in reverse order, while map frames are also kept in m_mapFrames, where index 0
 * receives button, key and text actions. The expected order is AddMapFrame for each frame, then
 * InitMapFrames, which sets every frame's edges and binds only the first frame's map to its
 * window. OnLoad wires the button panel, RefreshDisplay positions it, and arrow keys pan or zoom
 * through MapBaseForm_KeyDown and MoveScreen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Map;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{

    public class VGAMapBaseForm : VGABaseForm, IGCUIControl, IGCMapBaseForm
    {

        /// <summary>
        /// Reading Handle makes WinForms create the window handle here, so gestures are configured
        /// before the form is shown. m_mapFrames is replaced by a fresh list, discarding the one
        /// from the field initializer.
        /// </summary>
        public VGAMapBaseForm()
        {
            InitializeComponent();
            m_mapFrames = new List<IGCMapFrame>();
            Activated += VGAMapBaseForm_Activated;
            Deactivate += VGAMapBaseForm_Deactivate;
            KeyDownActions += MapBaseForm_KeyDown;
            Brimeto.Notelib.NLGestures.ConfigureGestures(Handle);
            m_isSecondView = false;
        }

        /// <summary>
        /// Subclasses return false to stop MapBaseForm_KeyDown from panning or zooming, for example
        /// while another control owns the keys.
        /// </summary>
        protected virtual bool HandleKeyInMap()
        {
            return true;
        }

        /// <summary>
        /// These margins are static and copied from the factory once, when the class is first
        /// initialized, so later changes to the factory values are not picked up.
        /// </summary>
        protected static int m_iMarginTop = BaseUIControlFactory.MainformMarginTop;
        protected static int m_iMarginBottom = BaseUIControlFactory.MainformMarginBottom;
        protected static int m_iMarginRight = BaseUIControlFactory.MainformMarginRight;
        protected static int m_horizontalInterval = BaseUIControlFactory.MainformHorizontalInterval;
        protected static int m_verticalInterval = BaseUIControlFactory.MainformVerticalInterval;
        /// <summary>
        /// Disposed and set to null by RemoveAllControls; it is also listed in m_controlsToRemove
        /// so it is detached from the form first.
        /// </summary>
        protected IGCBitmapButtonControl m_enterKey = null;
        /// <summary>
        /// RemoveAllControls detaches the stop and record buttons but leaves these fields set,
        /// which is why ForEachControl checks IsDisposed before visiting them.
        /// </summary>
        private IGCBitmapButtonControl m_btnStop = null;
        private IGCBitmapButtonControl m_btnRecord = null;
        /// <summary>
        /// Set by AddMapCoverControl, cleared by RemoveAllControls and refreshed on every
        /// RefreshDisplay while set.
        /// </summary>
        protected IGCUIControl m_MapCoverControl = null;
        protected bool m_isSecondView;

        private IContainer components = null;
        /// <summary>
        /// Called for the x_section and v_profile map buttons; its return value becomes
        /// MapButtonClicked's result.
        /// </summary>
        private Func<bool> m_switchViewButtonHandler;

        /// <summary>
        /// Added to m_iMarginTop both for the button panel's Y position and for the top band in
        /// IsMouseClickOutOfArea.
        /// </summary>
        protected virtual int HeightOfTopbars
        {
            get { return 0; }
        }

        /// <summary>
        /// Anyone may set the handler, but only this class and subclasses can read it.
        /// </summary>
        public Func<bool> SwitchViewButtonHandler
        {
            protected get { return m_switchViewButtonHandler; }
            set { m_switchViewButtonHandler = value; }
        }

        /// <summary>
        /// The panel's flag is written only when the value actually changes.
        /// </summary>
        public bool ShowSwitchViewButton
        {
            get { return m_vgaMapButtons.ShowSwitchButton; }
            set
            {
                if (m_vgaMapButtons.ShowSwitchButton != value)
                {
                    m_vgaMapButtons.ShowSwitchButton = value;
                }
            }
        }

        /// <summary>
        /// SwitchView toggles the button, so it is called only when the current state differs;
        /// calling this twice with the same argument leaves the button unchanged.
        /// </summary>
        public void SetSwitchViewButton(bool firstView)
        {
            if (m_vgaMapButtons.SwitchButton.IsFirstView() == firstView)
                return; //already match
            m_vgaMapButtons.SwitchButton.SwitchView();
        }

        /// <summary>
        /// Needs at least one map frame; the text always goes to the frame at index 0.
        /// </summary>
        public void SetViewText(NLSmartString text)
        {
            MapFrames[0].ViewText = text;
        }

        public void SetCatchPointText(NLSmartString text)
        {
            MapFrames[0].CatchPointText = text;
        }

        protected List<IGCMapFrame> m_mapFrames = new List<IGCMapFrame>(1);
        protected VGAMapButtons m_vgaMapButtons = new VGAMapButtons();
        protected List<IGCUIControl> m_controlsToRemove = new List<IGCUIControl>(20);

        /// <summary>
        /// Replacing the list changes which frames InitMapFrames, RemoveAllControls, the key
        /// handling and ForEachControl work on.
        /// </summary>
        public List<IGCMapFrame> MapFrames
        {
            get { return m_mapFrames; }
            set { m_mapFrames = value; }
        }

        public override ITestMap[] Maps
        {
            // Returns a snapshot array, so later AddMapFrame or RemoveAllControls calls do not
            // change an array already handed out.
            get { return MapFrames.ToArray(); }
        }

        public override ITestMap ActiveMap
        {
            // Null when there are no frames; otherwise the frame at index 0, matching the frame
            // that map buttons and keys act on.
            get { return (MapFrames == null || MapFrames.Count == 0) ? null : MapFrames[0]; }
        }

        protected override string GetDialogID()
        {
            return StringLookup.Decrypt("", 59566);
        }

        protected override NLSmartString GetDialogName()
        {
            return NLSmartString.Empty;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        /// <summary>
        /// The zoom actions first stop any running animation on frame 0 and then change its map's
        /// extent. zoom_window only copies the pressed state of the panel's zoom-window button into
        /// IsZoomRect. The two view-switch actions return the handler's result, or false when no
        /// handler is set; every other action, including one not listed, returns true. The zoom
        /// cases need at least one frame.
        /// </summary>
        public bool MapButtonClicked(MapButtonAction buttonAction)
        {
            switch (buttonAction)
            {
                case MapButtonAction.zoom_in:
                    m_mapFrames[0].CancelAnimation();
                    m_mapFrames[0].Map.ZoomIn();
                    break;
                case MapButtonAction.zoom_out:
                    m_mapFrames[0].CancelAnimation();
                    m_mapFrames[0].Map.ZoomOut();
                    break;
                case MapButtonAction.zoom_all:
                    m_mapFrames[0].CancelAnimation();
                    m_mapFrames[0].Map.ZoomFull();
                    break;
                case MapButtonAction.zoom_window:
                    m_mapFrames[0].IsZoomRect = m_vgaMapButtons.buttonZoomWindow.Pressed;
                    break;
                case MapButtonAction.zoom_here:
                    m_mapFrames[0].CancelAnimation();
                    m_mapFrames[0].Map.PanToCurrentLocation();
                    break;
                case MapButtonAction.zoom_setting:
                    if (m_mapFrames[0].mapSettingHandler != null)
                        m_mapFrames[0].mapSettingHandler();
                    break;
                case MapButtonAction.x_section:
                    return SwitchViewButtonHandler == null ? false : SwitchViewButtonHandler();
                case MapButtonAction.v_profile:
                    return SwitchViewButtonHandler == null ? false : SwitchViewButtonHandler();
            }

            return true;
        }

        protected override void OnLoad(EventArgs e)
        {
            // The panel is attached after the base load and brought to front so it draws above
            // controls already on the form; its clicks are routed back to MapButtonClicked.
            base.OnLoad(e);
            m_vgaMapButtons.Name = "MapButtons";
            m_vgaMapButtons.MapButtonClicked = this.MapButtonClicked;
            m_vgaMapButtons.AddToParentControl(this, Controls);
            m_vgaMapButtons.BringToFront();
        }


        public override void RefreshDisplay()
        {
            // In portrait the panel sits at the left margin; otherwise it is right-aligned. For a
            // screen width of 800, panel width 60 and right margin 10, x is 730, then reduced by
            // the keyboard width.
            int x = BaseUIControlFactory.Portrait ? BaseUIControlFactory.MainformMarginLeft :
                BaseUIControlFactory.ScreenWidth - (m_vgaMapButtons.Width + m_iMarginRight);
            x -= BaseUIControlFactory.KeyboardWidth;
            m_vgaMapButtons.Location = new Point(x, HeightOfTopbars + m_iMarginTop);

            if (m_MapCoverControl != null)
                m_MapCoverControl.RefreshDisplay();

            base.RefreshDisplay();
        }

        /// <summary>
        /// Layout is suspended so the form does not relayout after each removal, and
        /// ResumeLayout(false) does not force a layout at the end. Map frames are also in
        /// m_controlsToRemove, so the first loop detaches them from the form before the second loop
        /// disposes them.
        /// </summary>
        public virtual void RemoveAllControls()
        {
            SuspendLayout();
            m_MapCoverControl = null;
            for (int i = m_controlsToRemove.Count - 1; i >= 0; i--)
            {
                IGCUIControl control = m_controlsToRemove[i];
                control.RemoveFromParentControl(this, Controls);
                m_controlsToRemove.RemoveAt(i);
            }
            for (int i = m_mapFrames.Count - 1; i >= 0; i--)
            {
                // Each frame's map is unbound from its window and the frame is deactivated and
                // disposed, then the new last frame is activated. With frames A and B, B goes
                // first and A is activated, then A goes and nothing is left.
                m_mapFrames[i].Map.SetWindowControl(null, m_mapFrames[i].Size.Width, m_mapFrames[i].Size.Height);
                m_mapFrames[i].Deactivate();
                m_mapFrames[i].Dispose();
                m_mapFrames.Remove(m_mapFrames[i]);
                if (m_mapFrames.Count > 0)
                {
                    m_mapFrames.FindLast(l => true).Activate();
                }
            }
            if (m_enterKey != null)
            {
                m_enterKey.Dispose();
                m_enterKey = null;
            }
            ResumeLayout(false);
        }

        #region
        /// <summary>
        /// Places the key at the bottom-right corner, using m_verticalInterval as the right gap.
        /// For an 800x480 screen, a 100x50 key, interval 5 and bottom margin 10, it lands at (695,
        /// 420).
        /// </summary>
        public virtual void AddEnterKey(IGCBitmapButtonControl enterKey)
        {
            m_enterKey = enterKey;
            m_enterKey.Location = new Point(BaseUIControlFactory.ScreenWidth - (m_enterKey.Width + m_verticalInterval), BaseUIControlFactory.ScreenHeight - (m_iMarginBottom + m_enterKey.Height));
            m_enterKey.AddToParentControl(this, Controls);
            m_enterKey.BringToFront();

            m_controlsToRemove.Add(enterKey);
        }

        /// <summary>
        /// The record button takes the bottom-right corner and the stop button sits 3 pixels to its
        /// left on the same row. With record at X 695 and a stop width of 100, stop lands at X 592.
        /// </summary>
        public void AddDualRightButtons(IGCBitmapButtonControl stopButton, IGCBitmapButtonControl recordButton)
        {
            m_btnStop = stopButton;
            m_btnRecord = recordButton;

            m_btnRecord.Location = new Point(BaseUIControlFactory.ScreenWidth - (m_btnRecord.Width + m_verticalInterval), BaseUIControlFactory.ScreenHeight - (m_iMarginBottom + m_btnRecord.Height));
            m_btnStop.Location = new Point(m_btnRecord.Location.X - m_btnStop.Width - 3, m_btnRecord.Location.Y);

            m_controlsToRemove.Add(m_btnStop);
            m_controlsToRemove.Add(m_btnRecord);

            m_btnStop.AddToParentControl(this, Controls);
            m_btnStop.BringToFront();

            m_btnRecord.AddToParentControl(this, Controls);
            m_btnRecord.BringToFront();
        }

        /// <summary>
        /// These status bar members do nothing here; subclasses that show status bars override
        /// them.
        /// </summary>
        public virtual void AddStatusBarItem(IGCStatusBarItem item)
        {
        }

        public virtual void AddStatusBarItems(IGCStatusBarItem[] items)
        {
        }

        public virtual void RemoveStatusBars()
        {
        }

        /// <summary>
        /// Used by InitMapFrames as every frame's top edge.
        /// </summary>
        protected virtual int TopAreaHeight
        {
            get { return 0; } 
        }

        /// <summary>
        /// Used by InitMapFrames as every frame's bottom edge; the default comes from the factory.
        /// </summary>
        protected virtual int BottomMargin 
        { 
            get
            {
                return BaseUIControlFactory.BottomMargin;
            }
        }

        /// <summary>
        /// The previously last frame is deactivated, but the new frame is not activated here;
        /// InitMapFrames activates frame 0. Each frame covers the full screen from the origin with
        /// docking off, so the explicit size is kept, and it is recorded for RemoveAllControls.
        /// </summary>
        public void AddMapFrame(IGCMapFrame mapFrame)
        {
            int previousCount = m_mapFrames.Count;
            if (previousCount > 0)
            {
                var topmostMapFrame = m_mapFrames.FindLast(m => true);
                topmostMapFrame.Deactivate();
            }
            mapFrame.HasBorder = true;

            mapFrame.Location = new Point(0, 0);
            mapFrame.Size = new Size(BaseUIControlFactory.ScreenWidth, BaseUIControlFactory.ScreenHeight);
            m_controlsToRemove.Add(mapFrame);

            mapFrame.Dock = DockStyle.None;
            mapFrame.AddToParentControl(this, Controls);

            m_mapFrames.Add(mapFrame);
        }

        /// <summary>
        /// Used by InitMapFrames as every frame's left edge.
        /// </summary>
        protected virtual int GetLeftEdge() { return 0; } 

        /// <summary>
        /// Every frame gets its edges, with a right edge of 0 in portrait and 60 otherwise. Only
        /// frame 0 is then activated, bound to its map window with its current size, redrawn and
        /// pushed to the screen, and the button panel is refreshed for it. An empty frame list
        /// makes the index 0 access throw.
        /// </summary>
        public void InitMapFrames()
        {
            foreach (IGCMapFrame mapFrame in m_mapFrames)
            {
                mapFrame.SetTopEdge(TopAreaHeight);
                mapFrame.SetBottomEdge(BottomMargin);
                mapFrame.SetLeftEdge(GetLeftEdge());
                mapFrame.SetRightEdge(BaseUIControlFactory.Portrait ? 0 : 60);
            }

            m_mapFrames[0].Activate();

            m_mapFrames[0].Map.SetWindowControl(m_mapFrames[0], m_mapFrames[0].Size.Width, m_mapFrames[0].Size.Height);
            m_mapFrames[0].Map.Redraw();

            m_mapFrames[0].Map.UpdateScreen(new Rectangle(), true);
            m_vgaMapButtons.RefreshOnNewMap(m_mapFrames[0]);
        }

        /// <summary>
        /// The cover is attached before it is positioned and bounded, then brought to front above
        /// the map and refreshed so it lays out at its new size.
        /// </summary>
        public void AddMapCoverControl(IGCUIControl coverControl)
        {
            m_MapCoverControl = coverControl;

            m_MapCoverControl.AddToParentControl(this, Controls);
            m_MapCoverControl.Location = new Point(BaseUIControlFactory.FxlWindowLeft, 100);
            m_MapCoverControl.MaximumSize = BaseUIControlFactory.FxlWindowSize; 
            m_MapCoverControl.BringToFront();

            m_MapCoverControl.RefreshDisplay();

            m_controlsToRemove.Add(m_MapCoverControl);

        }
        #endregion

        /// <summary>
        /// Events already handled, keys the subclass refuses and a form with no frames are ignored.
        /// The pan step is 10 percent of the clip width divided by 1 + 2 times the transformer
        /// buffer; for a width of 1200 and a buffer of 0.5 that is 120 / 2 = 60. Shift+Up and
        /// Shift+Down zoom instead of panning, and Left and Right pan whether or not Shift is held.
        /// </summary>
        protected virtual void MapBaseForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled)
            {
                return;
            }
            if (!HandleKeyInMap())
            {
                return;
            }
            if (m_mapFrames.Count <= 0)
            {
                return;
            }
            IGCMap map = m_mapFrames[0].Map;

            double zoomDistance = map.GetTransformer().GetClipRect().Width * 0.1 / (1 + 2.0 * map.GetTransformer().GetBuffer());
            if (e.KeyCode == Keys.Up)
            {
                if (e.Shift)
                {
                    map.ZoomIn();
                }
                else
                {
                    MoveScreen(0, -zoomDistance);
                }
                e.Handled = true;

            }
            if (e.KeyCode == Keys.Down)
            {
                if (e.Shift)
                {
                    map.ZoomOut();
                }
                else
                {
                    MoveScreen(0, zoomDistance);
                }
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Left)
            {
                MoveScreen(-zoomDistance, 0);
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Right)
            {
                MoveScreen(zoomDistance, 0);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Pans frame 0 by a world-space offset. The viewable device rectangle's center is
        /// converted to view coordinates, and the world offset is converted to view space and
        /// normalized. Its larger component is scaled to 1000 pixels so the int casts below keep
        /// the direction; a unit vector would truncate to 0 or 1. That device offset is mapped back
        /// to view space to get the on-screen direction, and the new look-at point is the center
        /// offset along it by the view-space size of the move.
        /// </summary>
        private void MoveScreen(double x, double y)
        {
            IGCMap map = m_mapFrames[0].Map;
            IGCMapTransformer transformer = map.GetTransformer();
            Rectangle clientRectInPixel;

            transformer.GetViewableDeviceRect(out clientRectInPixel);
            Point clientCenter = new Point((clientRectInPixel.Left + clientRectInPixel.Right) / 2, (clientRectInPixel.Top + clientRectInPixel.Bottom) / 2);

            NLLocation leftTopInView;
            transformer.ViewableDeviceToView(clientCenter, out leftTopInView);

            NLLocation moveToView;
            transformer.WorldToView(new NLLocation(x, y), out moveToView);
            NLLocation moveToViewNoTranslate = moveToView.GetNormal2D();
            moveToViewNoTranslate *= (1000.0 / Math.Max(Math.Abs(moveToViewNoTranslate.x), Math.Abs(moveToViewNoTranslate.y)));

            NLLocation movedInView;
            transformer.ViewableDeviceToView(new Point(clientCenter.X + (int)moveToViewNoTranslate.x, clientCenter.Y + (int)moveToViewNoTranslate.y), out movedInView);
            NLLocation newCenterInView = (movedInView - leftTopInView).GetNormal2D();

            double distance = moveToView.x != 0 ? Math.Abs(moveToView.x) : Math.Abs(moveToView.y);
            NLLocation newLookAtInView = leftTopInView.Offset(distance, newCenterInView.x, newCenterInView.y);

            // Both points are converted to device pixels so PanWithoutBlankWindow gets the shift
            // in view units and in pixels; StartManualZoom is called before the pan.
            Point p1, p2;
            transformer.ViewToViewableDevice(leftTopInView, out p1);
            transformer.ViewToViewableDevice(newLookAtInView, out p2);
            map.StartManualZoom();
            map.PanWithoutBlankWindow(newLookAtInView.x - leftTopInView.x, newLookAtInView.y - leftTopInView.y, p1.X - p2.X, p1.Y - p2.Y);
        }

        public void HideMapButtons()
        {
            m_vgaMapButtons.HideMapButtons = false;
        }

        public void ShowMapButtons()
        {
            m_vgaMapButtons.HideMapButtons = true;
        }

        /// <summary>
        /// Only the Y coordinate is checked. With top bars 0, top margin 10, client height 480 and
        /// bottom margin 40, clicks at Y 10 or less, or at Y 440 or more, count as outside.
        /// </summary>
        public bool IsMouseClickOutOfArea(Point pointOnScreen)
        {
            var clientMouseLoc = PointToClient(pointOnScreen);

            if (clientMouseLoc.Y <= HeightOfTopbars + m_iMarginTop || clientMouseLoc.Y >= ClientRectangle.Height - BaseUIControlFactory.BottomMargin)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Visits frames, enter key, stop, record, button panel, the cover (only while visible) and
        /// then the base controls, and returns true as soon as the action does. Disposed buttons
        /// and a disposed panel are skipped.
        /// </summary>
        public override bool ForEachControl(Func<VGAUIBaseControl, bool> action)
        {
            foreach (VGAUIBaseControl mapFrame in m_mapFrames)
            {
                if (action(mapFrame))
                {
                    return true;
                }
            }

            if (m_enterKey != null)
            {
                if (!m_enterKey.IsDisposed)
                {
                    if (action(m_enterKey as VGAUIBaseControl))
                    {
                        return true;
                    }
                }
            }
            if (m_btnStop != null)
            {
                if (!m_btnStop.IsDisposed)
                {
                    if (action(m_btnStop as VGAUIBaseControl))
                    {
                        return true;
                    }
                }
            }
            if (m_btnRecord != null)
            {
                if (!m_btnRecord.IsDisposed)
                {
                    if (action(m_btnRecord as VGAUIBaseControl))
                    {
                        return true;
                    }
                }
            }
            if (m_vgaMapButtons != null)
            {
                if (!m_vgaMapButtons.IsDisposed)
                {
                    if (action(m_vgaMapButtons))
                    {
                        return true;
                    }
                }
            }
            if (m_MapCoverControl != null && m_MapCoverControl.Visible)
            {
                if (action(m_MapCoverControl as VGAUIBaseControl))
                {
                    return true;
                }

            }
            return base.ForEachControl(action);
        }

        #region control related

        /// <summary>
        /// While the form is inactive, the hardware zoom keys are released from it; Activated binds
        /// them back to the form.
        /// </summary>
        void VGAMapBaseForm_Deactivate(object sender, EventArgs e)
        {
            NLPlatform.Current.AssociateHardwareKeyToForm(NLPlatform.HardwareKeys.NLPlatformKeyZoomIn, null);
            NLPlatform.Current.AssociateHardwareKeyToForm(NLPlatform.HardwareKeys.NLPlatformKeyZoomOut, null);
        }

        void VGAMapBaseForm_Activated(object sender, EventArgs e)
        {
            NLPlatform.Current.AssociateHardwareKeyToForm(NLPlatform.HardwareKeys.NLPlatformKeyZoomIn, this);
            NLPlatform.Current.AssociateHardwareKeyToForm(NLPlatform.HardwareKeys.NLPlatformKeyZoomOut, this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The client area is set to the factory screen size and scaling mode is Dpi with design
        /// dimensions of 192, so WinForms scales controls relative to a 192-dpi design.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VGAMapBaseForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(BaseUIControlFactory.ScreenWidth, BaseUIControlFactory.ScreenHeight);
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScroll = false;
            this.ResumeLayout(false);
            this.BackColor = System.Drawing.Color.White;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "BasicTab";
        }
        #endregion

        #region IGCMapBaseForm implementation
        void IGCMapBaseForm.SuspendLayout()
        {
            this.SuspendLayout();
        }

        /// <summary>
        /// ResumeLayout() without an argument performs any pending layout, unlike the
        /// ResumeLayout(false) used in RemoveAllControls.
        /// </summary>
        void IGCMapBaseForm.ResumeLayout()
        {
            this.ResumeLayout();
        }
        #endregion

        #region IGCUIControl implementation
        /// <summary>
        /// These explicit IGCUIControl members forward to the form's own Control properties, so the
        /// form can be handled through the same interface as its child controls.
        /// </summary>
        Point IGCUIControl.Location
        {
            get { return this.Location; }
            set { this.Location = value; }
        }

        Size IGCUIControl.Size
        {
            get { return this.Size; }
            set { this.Size = value; }
        }

        Rectangle IGCUIControl.Bounds
        {
            get { return this.Bounds; }
            set { this.Bounds = value; }
        }

        int IGCUIControl.Width
        {
            get { return this.Width; }
            set { this.Width = value; }
        }

        int IGCUIControl.Height
        {
            get { return this.Height; }
            set { this.Height = value; }
        }

        bool IGCUIControl.Visible
        {
            get { return this.Visible; }
            set { this.Visible = value; }
        }

        bool IGCUIControl.Enabled
        {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }

        bool IGCUIControl.Capture
        {
            get { return this.Capture; }
            set { this.Capture = value; }
        }

        bool IGCUIControl.TabStop
        {
            get { return this.TabStop; }
            set { this.TabStop = value; }
        }

        int IGCUIControl.TabIndex
        {
            get { return this.TabIndex; }
            set { this.TabIndex = value; }
        }

        Rectangle IGCUIControl.ClientRectangle
        {
            get { return this.ClientRectangle; }
        }

        /// <summary>
        /// The interface events forward subscriptions straight to the underlying Control events.
        /// </summary>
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
    }
}
