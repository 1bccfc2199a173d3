/*
 * Drives a tablet's two camera devices through native GCSamlib.dll calls on top of TabletCamera.
 * AttachToHost first switches the hardware to the device in cameraMode_ (Secondary by default) by
 * powering the back camera on or off and enabling or disabling device 1. It then polls until the
 * driver reports the expected state, and only then lets the base attach. cameraMode_ changes only
 * after a successful switch, and IsCorrectCameraPID uses it to accept just one PID. DetachFromHost
 * powers the back camera off again when Secondary is active.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using BrimetoDsTypeLib;
using PixelFormat = System.Drawing.Imaging.PixelFormat;
using Brimeto.Notelib;
using Microsoft.WindowsCE.Forms;

namespace Brimeto.SCS900.UI.VGA.Camera
{
    public class TabletYumaCamera : TabletCamera
    {
        public override bool AttachToHost(Rectangle formRect, UserControl hostWindow)
        {
            // If the device switch times out, the base is never attached and false is returned.
            if (!EnableCamera(cameraMode_))
                return false;

            return base.AttachToHost(formRect, hostWindow);
        }

        public override void DetachFromHost()
        {
            base.DetachFromHost();
            // Base detach runs first; the back camera is then powered off only in Secondary mode,
            // because the Primary path already powered it off when enabling.
            if (cameraMode_ == CameraDevice.Secondary)
                PowerOffBackCam();
        }

        protected override bool InitDefaultConfiguration()
        {
            if (!base.InitDefaultConfiguration())
                return false;

            //5MP camera white balance mode
            try
            {
                // The default value from the property's range is applied with the Auto flag; any
                // failure is swallowed so setup still returns true.
                int nMin, nMax, nStep, nDef, nFlags;
                m_pCameraControl.GetRange(CameraControlProperty.WhiteBalance, out nMin, out nMax, out nStep, out nDef, out nFlags);
                m_pCameraControl.Set(CameraControlProperty.WhiteBalance, nDef, CameraControlFlags.Auto);
            }
            catch
            {
            }
            return true;
        }

        private bool EnableCamera(CameraDevice mode)
        {
            bool retValue = false;

            // Unsigned tick subtraction keeps the 3000 ms timeout correct across counter
            // wraparound; with a 200 ms sleep, the state is checked about 15 times.
            uint startTime = NLHelpers.SafeGetTickCount();
            if (mode == CameraDevice.Primary)
            {
                EnableDevice(1);
                PowerOffBackCam();

                // waiting for camera enabled and back camera powered off. TIMEOUT 3 SECONDS.
                while ((NLHelpers.SafeGetTickCount() - startTime) < 3000)
                {
                    Thread.Sleep(200);
                    if (GetDeviceEnableState(1) == true && GetBackCamPowerState() == false)
                    {
                        retValue = true;
                        break;
                    }
                }
            }
            else
            {
                // first, need turn on power of back camera
                PowerOnBackCam();
                // Secondary counts as ready when device 2 reports enabled and the back camera
                // reports powered on.
                DisableDevice(1);

                // waiting for driver get changed. TIMEOUT 3 SECONDS.
                while ((NLHelpers.SafeGetTickCount() - startTime) < 3000)
                {
                    Thread.Sleep(200);
                    if (GetDeviceEnableState(2) == true && GetBackCamPowerState() == true)
                    {
                        retValue = true;
                        break;
                    }
                }
            }

            // The mode is recorded only on success, so a timeout leaves cameraMode_ unchanged.
            if (retValue == true)
            {
                cameraMode_ = mode;
            }

            return retValue;
        }

        private bool SwitchCamera(CameraDevice mode)
        {
            bool retValue = false;

            if (mode == cameraMode_)
                return true;

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // destroy first.
            DestroyFilterGraph();
            // The filter graph is torn down before changing devices and rebuilt only if the new
            // device came up.
            retValue = EnableCamera(mode);
            if (retValue == true)
            {
                InitFilterGraph();
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            return retValue;
        }
        [DllImport("GCSamlib.dll", EntryPoint = "GC_SetTurnPowerOff")]
        public static extern void PowerOffBackCam(); //power off back camera

        [DllImport("GCSamlib.dll", EntryPoint = "GC_SetTurnPowerOn")]
        public static extern void PowerOnBackCam(); //power up back camera

        [DllImport("GCSamlib.dll", EntryPoint = "GC_GetBackPowerState")]
        public static extern bool GetBackCamPowerState(); //get back camera state

        [DllImport("GCSamlib.dll", EntryPoint = "GC_DevEnable")]
        public static extern void EnableDevice(int deviceID);

        [DllImport("GCSamlib.dll", EntryPoint = "GC_DevDisable")]
        public static extern void DisableDevice(int deviceID);

        [DllImport("GCSamlib.dll", EntryPoint = "GC_GetDevState")]
        public static extern bool GetDeviceEnableState(int deviceID);  //get camera device enable/disable state

        private const int SUGAR_PID = 0x5090;
        private const int CAMERA_PID = 0x2771;

        private enum CameraDevice
        {
            Primary = 1,
            Secondary = 2,
        }

        private CameraDevice cameraMode_ = CameraDevice.Secondary;

        /// <summary>
        /// Returns true only for the PID paired with the current mode; any other PID or mode yields
        /// false.
        /// </summary>
        protected override bool IsCorrectCameraPID(int pid)
        {
            if (cameraMode_ == CameraDevice.Primary)
            {
                if (pid == SUGAR_PID)
                    return true;
            }
            else if (cameraMode_ == CameraDevice.Secondary)
            {
                if( pid == CAMERA_PID )
				{
					return true;
				}
            }

            return false;
        }
    }
}
