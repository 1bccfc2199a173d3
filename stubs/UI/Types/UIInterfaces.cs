// Stand-in for the host application's non-IGC UI contracts (namespace Brimeto.SCS900.UI), which are not
// in the repo: toolbars, topbars, lightbar and dashboard, message/wait boxes, data validation, report
// items. Interfaces carry the members the library implements for the host or calls through them;
// ReportItem/ReportGroupItem are plain data holders that do their (small) work for real.
using System;
using System.Collections.Generic;
using System.Drawing;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI
{
    #region Toolbars

    /// <summary>A bar of controls (left bar, toolbar) placed on a form.</summary>
    public interface IToolbar : IGCUIControl
    {
        ToolbarOrientation Orientation { get; set; }

        IEnumerable<IGCUIControl> GetControls();

        void AddControl(IGCUIControl control);

        void RemoveControl(IGCUIControl control);

        void RemoveAll();
    }

    /// <summary>The toolbar of FXL feature-code buttons; buttons can be dragged and dropped.</summary>
    public interface IFxlToolbar : IToolbar
    {
        event Action<IGCBitmapButtonControl, Point> DropFxlButton;

        event Action<IGCBitmapButtonControl, Point> DragFxlButton;
    }

    /// <summary>Listens to the cut/fill value of a topbar item.</summary>
    public interface IDataItemCutFillChangeListner
    {
        void OnDataItemCutFillChanged(object sender, CutFillChangeEventArgs e);
    }

    /// <summary>The lightbar: shows the cut/fill it is told about.</summary>
    public interface ILightbar : IToolbar, IDataItemCutFillChangeListner
    {
    }

    /// <summary>The utility (stop-light) dashboard.</summary>
    public interface IUtilityDashboard : ILightbar
    {
        string PercentComplete { get; set; }
    }

    #endregion

    #region Topbars

    /// <summary>Raised when the text of a topbar data item changes.</summary>
    public delegate void TextChangedDelegate(object sender, TextChangeEventAgrs e);

    /// <summary>A data item (a tab) shown in a scrolling topbar.</summary>
    public interface IScrollingTopbarItem
    {
        NLSmartString Text { get; set; }

        Size TextSize { get; }

        Color BackColor { get; set; }

        bool IsClickable { get; }

        NLSmartBitmap Image { get; }

        bool FlashBg { get; set; }

        event EventHandler Click;

        void SetImage(NLSmartBitmap image, string buttonEventId);
    }

    /// <summary>A topbar data item that shows a cut/fill value.</summary>
    public interface ICutFillScrollingTopbarItem : IScrollingTopbarItem
    {
        double CutFillValue { set; }

        void CutFillValueWithParam(double dCutFill, int nParam);

        void AddDataItemCutFillChangeListener(IDataItemCutFillChangeListner listener);

        void RemoveDataItemCutFillChangeListener(IDataItemCutFillChangeListner listener);
    }

    /// <summary>The control that shows one topbar data item.</summary>
    public interface IScrollingTopbarItemControl : IGCUIControl
    {
        IScrollingTopbarItem DataItem { get; }
    }

    /// <summary>Listens to text changes of topbar data items.</summary>
    public interface IDataItemTextChangeListener
    {
        void OnDataItemTextChanged(object sender, TextChangeEventAgrs e);
    }

    /// <summary>A topbar that scrolls through data items.</summary>
    public interface IScrollingTopbarControl : IGCToolbar
    {
        IScrollingTopbarItemControl AddDataItem(IScrollingTopbarItem dataItem);

        int GetBeginningItem();

        void SetBeginningItem(int iBeginningItem);

        void AddDataItemTextChangeListener(IDataItemTextChangeListener listener);

        void RemoveDataItemTextChangeListener(IDataItemTextChangeListener listener);

        void RemoveAllDataItems();
    }

    /// <summary>A topbar with fixed left and right controls.</summary>
    public interface IFixedTopbarControl : IGCToolbar
    {
        bool ShouldShowDivider { get; set; }

        void AddLeftControl(IGCUIControl control);

        void AddRightControl(IGCUIControl control);
    }

    #endregion

    #region Message boxes

    /// <summary>A small message floating over the form.</summary>
    public interface IFloatingMessageBox
    {
        event Action messageBoxClickedAction;

        Point MessageBoxLocation();

        void GetBoxSize(out double dWidth, out double dHeight);

        void UpdateText(NLSmartString text);

        void EndAndDispose();

        bool IsMessageBoxRemoved();
    }

    /// <summary>A wait box with a progress bar and an optional Cancel button.</summary>
    public interface IProgressDialog
    {
        NLSmartString Title { set; }

        bool IsCancelled { get; }

        void Start();

        void Update(int iProgressPercentage);

        void Update(NLSmartString waitingInfoText);

        void Update(NLSmartString waitingInfoText, int iProgressPercentage);

        void Update(NLSmartString waitingInfoText, NLSmartString cancelText, int iProgressPercentage);

        void ShowProgressBar(bool bShow);

        void ShowProgressBar(bool bShow, bool bShouldResetWaitCursor);

        void HideCancelButton();

        void EndAndDispose();
    }

    #endregion

    #region Data entry

    /// <summary>A validation rule the host attaches to an editable control.</summary>
    public interface IDataValidation
    {
    }

    /// <summary>A control whose size changes at run time; asks its panel to re-layout.</summary>
    public interface IDynamicControl
    {
        event EventHandler OnRefreshPanelDisplay;
    }

    /// <summary>The host's view of the UI settings (fonts, colours, metrics).</summary>
    public interface IGUISettings
    {
    }

    /// <summary>A button that switches between two views (two images).</summary>
    public interface ISwitchViewButton : IGCBitmapButtonControl
    {
        bool IsFirstView();

        void SetFirstView();

        void SetSecondView();

        void SwitchView();
    }

    #endregion

    #region Map detail mode

    /// <summary>Arguments of <see cref="DetailModeVisibility"/>: whether detail mode is on.</summary>
    public class DetailModeVisibleArgs : EventArgs
    {
        public DetailModeVisibleArgs(bool visible)
        {
            Visible = visible;
        }

        public bool Visible { get; private set; }
    }

    /// <summary>Listens to the stakeout map switching its detail mode on or off.</summary>
    public interface IDetailModeVisibilityChangeListner
    {
        void OnDetailModeEnable(object sender, DetailModeVisibleArgs e);
    }

    #endregion

    #region Report items

    /// <summary>One name/value row of a report.</summary>
    public class ReportItem
    {
        public ReportItem(NLSmartString name, NLSmartString value)
        {
            Name = name;
            Value = value;
            ShowColon = true;
        }

        /// <summary>The label, or null.</summary>
        public NLSmartString Name { get; set; }

        /// <summary>The value, or null (a group header).</summary>
        public NLSmartString Value { get; set; }

        /// <summary>Draw the value highlighted.</summary>
        public bool Highlight { get; set; }

        /// <summary>Put a colon after the name.</summary>
        public bool ShowColon { get; set; }

        /// <summary>Layout data the report control keeps with the item.</summary>
        public object DisplayData { get; set; }
    }

    /// <summary>A group of report rows (itself a row: its name is the group header).</summary>
    public class ReportGroupItem : ReportItem
    {
        private readonly List<ReportItem> m_items = new List<ReportItem>();

        public ReportGroupItem(NLSmartString name)
            : base(name, null)
        {
        }

        /// <summary>Indent the sub-items even when the group has no header row.</summary>
        public bool ForceSubItemsIndent { get; set; }

        public void AddReportItem(ReportItem item)
        {
            m_items.Add(item);
        }

        public IEnumerable<ReportItem> GetReportItems()
        {
            return m_items;
        }
    }

    /// <summary>A report row whose value is a link the user can tap.</summary>
    public class ReportLinkItem : ReportItem
    {
        public ReportLinkItem(NLSmartString name, NLSmartString link, EventHandler handler)
            : base(name, null)
        {
            Link = link;
            Handler = handler;
        }

        /// <summary>The link text.</summary>
        public NLSmartString Link { get; set; }

        /// <summary>Run when the link is tapped.</summary>
        public EventHandler Handler { get; set; }
    }

    #endregion
}
