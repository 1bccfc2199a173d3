/*
 * Shows a tilt bubble by handing all drawing and click handling to a TiltBubbleDrawer that the
 * control owns. Each paint draws into an off-screen bitmap the size of the control, then copies
 * that bitmap to the screen in one step. The drawer asks for redraws through a handler that moves
 * onto the UI thread with BeginInvoke before invalidating. A change of display language also
 * invalidates the control. The language subscription made in the constructor is removed in
 * Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
    public class VGATiltBubbleControl : VGAUIBaseControl, IGCUIControl, IGCTiltBubbleControl
    {
        protected override string GetDefaultAutomationName() { return "TiltBubbleControl"; }

        public VGATiltBubbleControl()
        {
            MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 += HandleActiveDisplayLanguageChangedPass1;
            // BeginInvoke queues the invalidate onto the control's UI thread, so the drawer can
            // ask for a redraw from any thread.
            tiltBubbleDrawer.RedrawRequestHandler = delegate { BeginInvoke((Action)HandleRedrawRequest); };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 -= HandleActiveDisplayLanguageChangedPass1;
            base.Dispose(disposing);
        }

        void HandleActiveDisplayLanguageChangedPass1(object sender, ILanguageChangedArgs e)
        {
            Invalidate();
        }

        #region IGCUIControl Members
        /// <summary>
        /// Each of these explicit members forwards to the matching inherited Control member.
        /// </summary>
        Point IGCUIControl.Location { get { return Location; } set { Location = value; } }
        Size IGCUIControl.Size { get { return Size; } set { Size = value; } }
        Rectangle IGCUIControl.Bounds { get { return Bounds; } set { Bounds = value; } }
        int IGCUIControl.Width { get { return Width; } set { Width = value; } }
        int IGCUIControl.Height { get { return Height; } set { Height = value; } }
        bool IGCUIControl.Visible { get { return Visible; } set { Visible = value; } }
        bool IGCUIControl.Enabled { get { return Enabled; } set { Enabled = value; } }
        bool IGCUIControl.Capture { get { return Capture; } set { Capture = value; } }
        bool IGCUIControl.TabStop { get { return TabStop; } set { TabStop = value; } }
        int IGCUIControl.TabIndex { get { return TabIndex; } set { TabIndex = value; } }
        Rectangle IGCUIControl.ClientRectangle { get { return ClientRectangle; } }
        event PaintEventHandler IGCUIControl.Paint { add { this.Paint += value; } remove { this.Paint -= value; } }
        event MouseEventHandler IGCUIControl.MouseMove { add { this.MouseMove += value; } remove { this.MouseMove -= value; } }
        event MouseEventHandler IGCUIControl.MouseDown { add { this.MouseDown += value; } remove { this.MouseDown -= value; } }
        event MouseEventHandler IGCUIControl.MouseUp { add { this.MouseUp += value; } remove { this.MouseUp -= value; } }

        event KeyEventHandler IGCUIControl.KeyDown { add { this.KeyDown += value; } remove { this.KeyDown -= value; } }
        event KeyEventHandler IGCUIControl.KeyUp { add { this.KeyUp += value; } remove { this.KeyUp -= value; } }
        #endregion

        #region IGCTiltBubbleControl Members
        IGCTiltBubbleDrawer IGCTiltBubbleControl.TiltBubbleDrawer { get { return tiltBubbleDrawer; } }
        #endregion

        readonly TiltBubbleDrawer tiltBubbleDrawer = new TiltBubbleDrawer();
        NLSmartBitmap paintBuffer;

        /// <summary>
        /// Left empty because OnPaint covers the whole client area with the buffer, so erasing
        /// first would only add flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A control with no width or no height has nothing to draw, so no buffer is made for
            // it.
            if (Width == 0 || Height == 0)
                return;
            // The buffer is reused across paints and replaced only on a resize. For example, going
            // from 200x100 to 240x100 disposes the old bitmap and allocates a new one.
            if ((paintBuffer != null) && ((paintBuffer.Width != Width) || (paintBuffer.Height != Height)))
            {
                paintBuffer.Dispose();
                paintBuffer = null;
            }
            if (paintBuffer == null)
                paintBuffer = new NLSmartBitmap(Width, Height, GetType().Name);

            using (Graphics gfx = paintBuffer.CreateGraphics())
                tiltBubbleDrawer.Paint(gfx, this.ClientRectangle, true);

            paintBuffer.Draw(e.Graphics, 0, 0);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The drawer gets the client coordinates of the release before base raises MouseUp to
            // subscribers.
            tiltBubbleDrawer.HandleBubbleClicked(e.X, e.Y);
            base.OnMouseUp(e);
        }

        void HandleRedrawRequest()
        {
            Invalidate();
        }
    }
}
