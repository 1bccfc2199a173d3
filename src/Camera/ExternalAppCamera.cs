/*
 * Adapts one shared static camera snapper to the IGCCamera interface, so InitStatics must run
 * before any instance method uses it. AttachToHost starts the snapper, sets its region and
 * subscribes to its results, and DetachFromHost undoes this. Settings such as flash, brightness,
 * resolution and white balance are only stored until StartStream pushes them to the snapper and
 * checks its status. A capture is requested by StartTakingPicture and finishes asynchronously:
 * OnSnapped moves the snapper's file to the requested name and raises PictureTaken, while any
 * failure is raised as TakingPictureFailed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Brimeto.SCS900.Framework.Application;
using System.Drawing;
using System.Drawing.Imaging;

namespace Brimeto.SCS900.UI.VGA.Camera
{
    public class ExternalAppCamera : IDisposable, IGCCamera
    {
        private bool streaming = false;
        private EventHandler<CameraSnappedEventArgs> pictureTaken;
        private EventHandler<CameraSnapFailedEventArgs> takingPictureFailed;
        /// <summary>
        /// Static, so every instance drives the same snapper; it stays null until InitStatics
        /// creates it.
        /// </summary>
        private static CameraSnapper snapper;
        private string targetFileName;
        private ImageFormat imageFormat;

        private CameraVideoProperty brightness;
        public CameraVideoProperty WhiteBalance { get; private set; }
        private CameraResolution resolution;
        private bool flashEnabled;

        public event EventHandler<CameraSnappedEventArgs> PictureTaken
        {
            add
            {
                pictureTaken += value;
            }
            remove
            {
                pictureTaken -= value;
            }
        }

        public event EventHandler<CameraSnapFailedEventArgs> TakingPictureFailed
        {
            add
            {
                takingPictureFailed += value;
            }
            remove
            {
                takingPictureFailed -= value;
            }
        }

        public Rectangle StreamWindowBounds { get; private set; }
        private bool IsDetached { get { return StreamWindowBounds.IsEmpty; } }

        private static IApplication Application { get; set; }

        public ExternalAppCamera()
        {
            StreamWindowBounds = Rectangle.Empty;
        }

        public static void InitStatics(IApplication application)
        {
            Application = application;
            snapper = new CameraSnapper();
        }

        public static void DestroyStatics()
        {
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Always returns true. Calling it twice without detaching subscribes both handlers twice,
        /// so each snap would be handled twice.
        /// </summary>
        public bool AttachToHost(Rectangle formRect, UserControl hostWindow)
        {
            Cursor.Current = Cursors.WaitCursor;

            snapper.Start(Application);
            snapper.Snap();
            snapper.SetRegion(formRect);

            // The bounds become non-empty here and are reset to Empty on detach, so an empty
            // rectangle marks the detached state.
            StreamWindowBounds = hostWindow.ClientRectangle;

            snapper.Snapped += OnSnapped;
            snapper.SnapFailed += OnSnapFailed;

            Cursor.Current = Cursors.Default;
            return true;
        }

        public void DetachFromHost()
        {
            Cursor.Current = Cursors.WaitCursor;

            // Unsubscribing before stopping means no result event can reach this object once the
            // snapper shuts down.
            snapper.SnapFailed -= OnSnapFailed;
            snapper.Snapped -= OnSnapped;
            StreamWindowBounds = Rectangle.Empty;

            snapper.Stop();
            snapper.CloseCamera();
            snapper.Shutdown();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The stored settings reach the snapper only when streaming starts, so changes made while
        /// already streaming take effect only after StopStream and StartStream.
        /// </summary>
        public bool StartStream()
        {
            if (streaming)
            {
                return true;
            }

            snapper.ApplyProperty(flashEnabled, brightness, resolution, WhiteBalance);

            int status = snapper.GetStatus();

            // A non-zero status throws and leaves streaming false, so a later call applies the
            // settings again; for example, a status of -1 is reported as FFFFFFFF.
            if (status != 0)
            {
                throw new ApplicationException(string.Format("Failed to start camera:{0:X8}", (uint)status));
            }

            streaming = true;

            ((IGCForm)(BaseUIControlFactory.Instance.Application.MainForm)).BringToForeground();

            return true;
        }

        /// <summary>
        /// This stops the snapper but keeps it open; closing and shutdown happen only in
        /// DetachFromHost.
        /// </summary>
        public bool StopStream()
        {
            if (!streaming)
            {
                return true;
            }

            snapper.Stop();

            streaming = false;
            return true;
        }

        /// <summary>
        /// completed is always false because the result arrives later through PictureTaken or
        /// TakingPictureFailed. A second call before the first snap arrives replaces the target, so
        /// that snap is saved under the newer name.
        /// </summary>
        public bool StartTakingPicture(string fileName, ImageFormat format, out bool completed)
        {
            targetFileName = fileName;
            imageFormat = format;

            snapper.Refresh();

            completed = false;
            return true;
        }

        public bool SwitchCamera(uint cameraIndex)
        {
            return cameraIndex == 0; // Only one camera is available.
        }

        public uint CameraCount { get { return 1; } }

        /// <summary>
        /// forceChange is ignored, and the value is only stored for the next StartStream.
        /// </summary>
        public bool ChangeResolution(CameraResolution resolution, bool forceChange)
        {
            this.resolution = resolution;
            return true;
        }

        public bool ChangeFlash(bool enable)
        {
            flashEnabled = enable;
            return true;
        }

        /// <summary>
        /// Only brightness and white balance are accepted; any other id returns false and changes
        /// nothing.
        /// </summary>
        public bool ChangeVideoProperty(CameraVideoPropertyId property, CameraVideoProperty value)
        {
            switch (property)
            {
                case CameraVideoPropertyId.Brightness:
                    brightness = value;
                    break;
                case CameraVideoPropertyId.WhiteBalance:
                    WhiteBalance = value;
                    break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true even for an unsupported id, which reports value -1 and usingAuto false.
        /// </summary>
        public bool GetVideoProperty(CameraVideoPropertyId property, out int value, out bool usingAuto)
        {
            switch (property)
            {
                case CameraVideoPropertyId.Brightness:
                    value = brightness.Value;
                    usingAuto = brightness.UseAuto;
                    break;
                case CameraVideoPropertyId.WhiteBalance:
                    value = WhiteBalance.Value;
                    usingAuto = WhiteBalance.UseAuto;
                    break;
                default:
                    value = -1;
                    usingAuto = false;
                    break;
            }

            return true;
        }

        public bool IsFlashOn()
        {
            return flashEnabled;
        }

        public bool GetAvailableResolutions(out List<CameraResolution> resolutions,
            out CameraResolution defaultResolution)
        {
            snapper.GetResolutions(out resolutions, out defaultResolution);
            return true;
        }

        /// <summary>
        /// Flash availability follows snapper.HasSettings, and every other property is reported as
        /// unavailable.
        /// </summary>
        public bool IsCameraPropertyAvailable(CameraPropertyId property)
        {
            switch (property)
            {
                case CameraPropertyId.Flash:
                    return snapper.HasSettings;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// White balance follows snapper.AutoFocus and brightness follows snapper.HasVideoRange;
        /// any other id is false.
        /// </summary>
        public bool IsVideoPropertyAvailable(CameraVideoPropertyId property)
        {
            switch (property)
            {
                case CameraVideoPropertyId.WhiteBalance:
                    return snapper.AutoFocus;
                case CameraVideoPropertyId.Brightness:
                    return snapper.HasVideoRange;
            }
            return false;
        }

        /// <summary>
        /// Only brightness has a range, and any other id yields null.
        /// </summary>
        public CameraVideoPropertyRange GetVideoPropertyRange(CameraVideoPropertyId property)
        {
            switch (property)
            {
                case CameraVideoPropertyId.Brightness:
                    return snapper.VideoRange;
            }
            return null;
        }

        /// <summary>
        /// Re-raises the snapper's failure with this camera as the sender.
        /// </summary>
        private void OnSnapFailed(object sender, CameraSnapFailedEventArgs e)
        {
            if (takingPictureFailed != null)
            {
                takingPictureFailed(this, e);
            }
        }

        private void OnSnapped(object sender, CameraSnappedEventArgs e)
        {
            try
            {
                // An existing file is deleted first because File.Move throws when the destination
                // exists.
                if (File.Exists(targetFileName))
                {
                    File.Delete(targetFileName);
                }
                File.Move(e.Filename, targetFileName);
            }
            catch
            {
                OnSnapFailed(this,
                    new CameraSnapFailedEventArgs(CameraSnapFailedEventArgs.ErrorCodes.GC_Camera_File_Operation_Failed));
                return;
            }

            if (pictureTaken != null)
            {
                // The event carries the final target name, not the snapper's temporary file name.
                pictureTaken(this, new CameraSnappedEventArgs(targetFileName));
            }
        }

        public bool SupportsAutoFocusActionControl
        {
            get
            {
                return true;
            }
        }

        public void HandleAutoFocusActionPressed()
        {
        }
    }
}
