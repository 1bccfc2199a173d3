/*
 * Hosts a camera view inside a form. The constructor picks an IGCCamera implementation from the
 * emulation flag, an installed option and the platform name, relays the camera's snap events, and
 * adds a hidden stream window and a hidden picture box as children. RefreshDisplay sizes the
 * control for the platform and, on its first full pass, attaches the camera to the stream window
 * and shows either a stored still or the live stream. EnterPreviewMode and ExitSnapshotPreviewMode
 * swap between the still in the picture box and the live stream, stopping and restarting the
 * camera to match. The IGCUIControl members pass straight through to the base control.
 */
namespace Brimeto.SCS900.UI.VGA
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Brimeto.SCS900.Framework.Sounds;
    using Brimeto.SCS900.Resources;
    using Brimeto.SCS900.Resources.Strings;
    using Brimeto.SCS900.Testing.API;
    public class VGACameraControl : VGAUIBaseControl, IGCUIControl, IDisposable, ITestableElement, IGCCameraControl
    {

        /// <summary>
        /// Child control the camera draws its live stream into; it is sized in RefreshDisplay, and
        /// Dispose treats a non-null value as a sign that teardown has not run yet.
        /// </summary>
        private System.Windows.Forms.UserControl streamWindow;

        /// <summary>
        /// Picture box for a still image; its Visible flag is what IsInSnapshotPreviewMode reports.
        /// </summary>
        private SmartPictureBox preview;

        /// <summary>
        /// Set after the first full RefreshDisplay so later refreshes only resize and do not attach
        /// or start the camera again; Dispose clears it.
        /// </summary>
        private bool m_RequireTopWindowOnResized;

        /// <summary>
        /// Backing delegate for PictureTaken; null while nobody is subscribed.
        /// </summary>
        private EventHandler<CameraSnappedEventArgs> _PictureTaken;

        private EventHandler<CameraSnapFailedEventArgs> _TakingPictureFailed;

        private IGCCamera camera;
        /// <summary>
        /// Assigned only in the constructor and set to null in Dispose, so it must not be used
        /// after disposal.
        /// </summary>
        public IGCCamera Camera
        {
            get
            {
                return this.camera;
            }
            private set
            {
                this.camera = value;
            }
        }
        public event EventHandler<CameraSnappedEventArgs> PictureTaken
        {
            // Synchronized accessors lock on this instance while the handler list is combined or
            // removed.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this._PictureTaken = (EventHandler<CameraSnappedEventArgs>)System.Delegate.Combine(this._PictureTaken, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this._PictureTaken = (EventHandler<CameraSnappedEventArgs>)System.Delegate.Remove(this._PictureTaken, value); }
        }
        public event EventHandler<CameraSnapFailedEventArgs> TakingPictureFailed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this._TakingPictureFailed = (EventHandler<CameraSnapFailedEventArgs>)System.Delegate.Combine(this._TakingPictureFailed, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this._TakingPictureFailed = (EventHandler<CameraSnapFailedEventArgs>)System.Delegate.Remove(this._TakingPictureFailed, value); }
        }

        protected override string GetDefaultAutomationName()
        {
            return null;
        }

        /// <summary>
        /// Camera choice: when emulated, an installed option selects GeneralPCCamera and otherwise
        /// EmulatedCamera; on real hardware two platform names select Tablet71GCamera, a third
        /// selects TabletYumaCamera, and any other name selects GeneralPCCamera.
        /// </summary>
        public VGACameraControl()
        {
            if (Brimeto.SCS900.UI.VGA.BaseUIControlFactory.Instance.Application.Emulated)
            {
                if (Brimeto.SCS900.UI.VGA.BaseUIControlFactory.Instance.Application.IsOptionInstalled(StringLookup.Decrypt("", 62951)))
                {
                    this.Camera = new Brimeto.SCS900.UI.VGA.Camera.GeneralPCCamera();
                }
                else
                {
                    this.Camera = new EmulatedCamera();
                }
            }
            else
            {
                if (Brimeto.SCS900.UI.VGA.BaseUIControlFactory.Instance.Application.PlatformInternalName != StringLookup.Decrypt("", 62712))
                {
                    if (Brimeto.SCS900.UI.VGA.BaseUIControlFactory.Instance.Application.PlatformInternalName != StringLookup.Decrypt("", 57423))
                    {
                        if (Brimeto.SCS900.UI.VGA.BaseUIControlFactory.Instance.Application.PlatformInternalName == StringLookup.Decrypt("", 57680))
                        {
                            this.Camera = new Brimeto.SCS900.UI.VGA.Camera.TabletYumaCamera();
                        }
                        else
                        {
                            this.Camera = new Brimeto.SCS900.UI.VGA.Camera.GeneralPCCamera();
                        }
                    }
                    else
                    {
                        this.Camera = new Brimeto.SCS900.UI.VGA.Camera.Tablet71GCamera();
                    }
                }
                else
                {
                    this.Camera = new Brimeto.SCS900.UI.VGA.Camera.Tablet71GCamera();
                }
            }
            // Relaying through the Raise methods makes subscribers see this control as the sender
            // rather than the camera object.
            this.Camera.PictureTaken += new EventHandler<CameraSnappedEventArgs>(this.RaisePictureTaken);
            this.Camera.TakingPictureFailed += new EventHandler<CameraSnapFailedEventArgs>(this.RaiseTakingPictureFailed);
            this.streamWindow = new System.Windows.Forms.UserControl();
            this.streamWindow.Location = new System.Drawing.Point(0,0);
            // Both children start hidden; RefreshDisplay or the preview methods decide which one
            // is shown.
            this.streamWindow.Visible = false;
            this.Controls.Add(this.streamWindow);
            this.preview = new SmartPictureBox();
            this.preview.Location = new System.Drawing.Point(0,0);
            // Sets a preview property, named by a looked-up string, to Zoom so the still is scaled
            // inside the box.
            this.SetObjectProperty(this.preview, StringLookup.Decrypt("", 62284), PictureBoxSizeMode.Zoom);
            this.preview.Visible = false;
            this.Controls.Add(this.preview);
            VGAUIBaseControl.SetNonPublicControlProperty(this, false);
        }

        /// <summary>
        /// Teardown runs once: the streamWindow null check guards it and the field is then cleared,
        /// so a second call only reaches base.Dispose. The camera is detached from its host before
        /// it is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(this.streamWindow != null)
            {
                this.Camera.DetachFromHost();
                this.m_RequireTopWindowOnResized = false;
                ((System.IDisposable)this.Camera).Dispose();
                this.streamWindow = null;
                this.preview = null;
                this.Camera = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Width comes from MaximumSize.Width and height from the platform: 368, 458, 600, or 200
        /// for any other name. For example, an unlisted platform with a maximum width of 640 gives
        /// a 640 by 200 control, and the preview box takes the same size.
        /// </summary>
        public override void RefreshDisplay()
        {
            base.RefreshDisplay();
            // Assumes the active form is a VGABaseForm; drawing composition and double buffering
            // are switched off on every refresh, before the early return below.
            VGABaseForm activeForm = (VGABaseForm)Brimeto.SCS900.UI.VGA.BaseUIControlFactory.Instance.GetActiveForm();
            activeForm.TurnOffCompositeDrawingForTopLevelForm();
            activeForm.SetDoubleBufferedProperty(this, false);
            base.Width = this.MaximumSize.Width;
            string platformName = Brimeto.SCS900.UI.VGA.MainUIClass.Application.PlatformInternalName;
            if (platformName == StringLookup.Decrypt("", 63584))
            {
                base.Height = 368;
            }
            else if (platformName == StringLookup.Decrypt("", 57680) || platformName == StringLookup.Decrypt("", 62712))
            {
                base.Height = 458;
            }
            else if (platformName == StringLookup.Decrypt("", 57423) || platformName == StringLookup.Decrypt("", 60217))
            {
                base.Height = 600;
            }
            else
            {
                base.Height = 200;
            }
            this.preview.Width = base.Width;
            this.preview.Height = base.Height;
            // On later refreshes only the control and preview sizes change; the stream window
            // keeps the size it got on the first pass.
            if (m_RequireTopWindowOnResized)
            {
                return;
            }
            // The repaint happens before the screen rectangle is computed and handed to the
            // camera.
            this.Refresh();
            this.streamWindow.Size = new System.Drawing.Size(base.Width, base.Height);
            // The camera gets the client area in screen coordinates plus the window to draw into.
            this.camera.AttachToHost(base.RectangleToScreen(base.ClientRectangle), this.streamWindow);
            // If EnterPreviewMode loaded an image before the first refresh, the still stays shown
            // and the stream is not started.
            if (preview.Image != null)
            {
                this.streamWindow.Visible = false;
                preview.Visible = true;
            }
            else
            {
                this.camera.StartStream();
                this.streamWindow.Visible = true;
                preview.Visible = false;
            }
            this.m_RequireTopWindowOnResized = true;
        }

        /// <summary>
        /// Re-raises the failure with this control as sender; does nothing when there are no
        /// subscribers.
        /// </summary>
        private void RaiseTakingPictureFailed(object sender, CameraSnapFailedEventArgs e)
        {
            if (this._TakingPictureFailed != null)
            {
                this._TakingPictureFailed(this,e);
            }
        }

        private void RaisePictureTaken(object sender, CameraSnappedEventArgs e)
        {
            // The snap sound plays even when nobody subscribes to PictureTaken, and it is started
            // before the handlers run.
            Brimeto.SCS900.Framework.Sounds.ISoundManager soundManager = Brimeto.SCS900.UI.VGA.BaseUIControlFactory.Instance.Application.SoundManager;
            soundManager.PlayAsyncSound(Brimeto.SCS900.Framework.Sounds.SoundType.CameraSnap);
            if (this._PictureTaken != null)
            {
                this._PictureTaken(this,e);
            }
        }

        /// <summary>
        /// Pure pass-through: the return value and completed flag are whatever the camera reports.
        /// </summary>
        public bool StartTakingPicture(string fileName, ImageFormat format,out bool completed)
        {
            return this.Camera.StartTakingPicture(fileName,format,out completed);
        }

        /// <summary>
        /// A null or empty name only clears the bitmap; it neither stops the stream nor changes
        /// which child is visible.
        /// </summary>
        public void EnterPreviewMode(string previewPictureFilename)
        {
            if (string.IsNullOrEmpty(previewPictureFilename))
            {
                this.preview.SetBitmap(null, false);
                return;
            }
            // Loads the still from the file, passing a looked-up string as the second argument,
            // then sizes the box before handing the bitmap over.
            Brimeto.Notelib.NLSmartBitmap value = new Brimeto.Notelib.NLSmartBitmap(previewPictureFilename, StringLookup.Decrypt("", 60465));
            this.SizeAndCenterPreviewWindow(value.Size);
            this.preview.SetBitmap(value, true);
            // The stream is stopped before the still is shown, so camera output and the preview
            // are not both visible.
            this.camera.StopStream();
            this.streamWindow.Visible = false;
            this.preview.Visible = true;
        }

        /// <summary>
        /// Only Size is set, from the client size and bitmap size through
        /// CameraHelper.ComputeStreamWndSize; the box's location is left unchanged.
        /// </summary>
        public void SizeAndCenterPreviewWindow(Size bitmapSize)
        {
            this.preview.Size = CameraHelper.ComputeStreamWndSize(ClientRectangle.Size,bitmapSize);
        }

        /// <summary>
        /// Reverses EnterPreviewMode and returns whether the camera reports the stream as
        /// restarted.
        /// </summary>
        public bool ExitSnapshotPreviewMode()
        {
            preview.ClearBitmap();
            preview.Visible = false;
            this.streamWindow.Visible = true;
            return this.camera.StartStream();
        }

        /// <summary>
        /// Mirrors the preview box's visibility, so it is also true after RefreshDisplay shows an
        /// image loaded earlier.
        /// </summary>
        public bool IsInSnapshotPreviewMode
        {
            get
            {
                return this.preview.Visible;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }
        /// <summary>
        /// The explicit IGCUIControl properties below are reachable only through an interface
        /// reference and forward to the base control's own members.
        /// </summary>
        Point IGCUIControl.Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
            }
        }

        Size IGCUIControl.Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
            }
        }

        Rectangle IGCUIControl.Bounds
        {
            get
            {
                return base.Bounds;
            }
            set
            {
                base.Bounds = value;
            }
        }

        int IGCUIControl.Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }

        int IGCUIControl.Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }

        bool IGCUIControl.Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        bool IGCUIControl.Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }
        bool IGCUIControl.Capture
        {
            get
            {
                return base.Capture;
            }
            set
            {
                base.Capture = value;
            }
        }
        bool IGCUIControl.TabStop
        {
            get
            {
                return base.TabStop;
            }
            set
            {
                base.TabStop = value;
            }
        }
        int IGCUIControl.TabIndex
        {
            get
            {
                return base.TabIndex;
            }
            set
            {
                base.TabIndex = value;
            }
        }
        Rectangle IGCUIControl.ClientRectangle
        {
            get
            {
                return base.ClientRectangle;
            }
        }
		
        /// <summary>
        /// Handlers added through the interface are attached directly to the control's own events,
        /// so removal must use the same delegate instance.
        /// </summary>
        event PaintEventHandler IGCUIControl.Paint
        {
            add
            {
                base.Paint += value;
            }
            remove
            {
                base.Paint -= value;
            }
        }
        event MouseEventHandler IGCUIControl.MouseMove
        {
            add
            {
                base.MouseMove += value;
            }
            remove
            {
                base.MouseMove -= value;
            }
        }

        event MouseEventHandler IGCUIControl.MouseDown
        {
            add
            {
                base.MouseDown += value;
            }
            remove
            {
                base.MouseDown -= value;
            }
        }

        event MouseEventHandler IGCUIControl.MouseUp
        {
            add
            {
                base.MouseUp += value;
            }
            remove
            {
                base.MouseUp -= value;
            }
        }

        event KeyEventHandler IGCUIControl.KeyDown
        {
            add
            {
                base.KeyDown += value;
            }
            remove
            {
                base.KeyDown -= value;
            }
        }

        event KeyEventHandler IGCUIControl.KeyUp
        {
            add
            {
                base.KeyUp += value;
            }
            remove
            {
                base.KeyUp -= value;
            }
        }
    }
}
