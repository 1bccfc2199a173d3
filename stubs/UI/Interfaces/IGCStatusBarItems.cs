// Stand-ins for the host's status-bar items contracts (Brimeto.SCS900.UI, outside this repository).
// Plain contracts: each carries the members the library implements explicitly or calls through it.
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI
{
    /// <summary>An item (icon) of the status bar.</summary>
    public interface IGCStatusBarItem : IGCUIControl
    {
        StatusItemType GetItemType();
        void AdjustSize(int iWidth, int iHeight, NLSmartBitmap bkgdImage);
        void SetBackgroundPicture(NLSmartBitmap bitmap, bool disposeOfBitmap);
    }

    /// <summary>The measure-mode item.</summary>
    public interface IGCStatusBarModeItem : IGCStatusBarItem
    {
    }

    /// <summary>The GPS receiver item.</summary>
    public interface IGCStatusBarGPSItem : IGCStatusBarItem
    {
    }

    /// <summary>The total-station item.</summary>
    public interface IGCStatusBarTSItem : IGCStatusBarItem
    {
    }

    /// <summary>The battery item.</summary>
    public interface IGCStatusBarBatteryItem : IGCStatusBarItem
    {
    }

    /// <summary>The WAN (modem) item.</summary>
    public interface IGCStatusBarWANItem : IGCStatusBarItem
    {
    }

    /// <summary>The FXL code item.</summary>
    public interface IGCStatusBarFxlItem : IGCStatusBarItem
    {
    }

    /// <summary>The remote-assistance item.</summary>
    public interface IGCStatusBarRemoteAssistanceItem : IGCStatusBarItem
    {
    }

    /// <summary>The heartbeat item.</summary>
    public interface IGCStatusBarHeartbeatStatusItem : IGCStatusBarItem
    {
        /// <summary>The host's heartbeat state (the icon blinks on Error).</summary>
        void SetStatus(HeartbeatUIStatuses status);
        int BlinkInterval { get; set; }
        int BlinkDuration { get; set; }
    }

    /// <summary>A measure-point / stake-type item.</summary>
    public interface IGCStatusBarMeasurePointItem : IGCStatusBarItem
    {
    }

    /// <summary>A measure-line item.</summary>
    public interface IGCStatusBarMeasureLineItem : IGCStatusBarItem
    {
    }

    /// <summary>The check-measurement-type item.</summary>
    public interface IGCCheckMeasurementTypeItem : IGCStatusBarItem
    {
    }

    /// <summary>The random/fixed stakeout item.</summary>
    public interface IGCRandomFixedStakeoutItem : IGCStatusBarItem
    {
    }
}
