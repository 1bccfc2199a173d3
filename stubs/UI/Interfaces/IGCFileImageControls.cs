// Stand-ins for the host's file, folder, camera and image controls contracts (Brimeto.SCS900.UI, outside this repository).
// Plain contracts: each carries the members the library implements explicitly or calls through it.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Brimeto.SCS900.UI
{
    /// <summary>A file list control.</summary>
    public interface IGCFileControl : IGCUIControl
    {
    }

    /// <summary>A folder control.</summary>
    public interface IGCFolderControl : IGCUIControl
    {
    }

    /// <summary>A select-file control.</summary>
    public interface IGCSelectFileControl : IGCUIControl
    {
    }

    /// <summary>A camera control.</summary>
    public interface IGCCameraControl : IGCUIControl
    {
    }

    /// <summary>A camera (device).</summary>
    public interface IGCCamera
    {
        event EventHandler<CameraSnappedEventArgs> PictureTaken;
        event EventHandler<CameraSnapFailedEventArgs> TakingPictureFailed;
        bool AttachToHost(Rectangle formRect, UserControl hostWindow);
        void DetachFromHost();
        bool StartStream();
        bool StopStream();
        bool StartTakingPicture(string fileName, ImageFormat format, out bool completed);
    }

    /// <summary>Shows an image.</summary>
    public interface IGCViewImageControl : IGCUIControl
    {
    }
}
