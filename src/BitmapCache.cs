using System.Drawing;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// The screen-layout contract: the numbers of one screen size (Layout*, *ScreenMetrics) that
    /// BaseUIControlFactory publishes as its static metrics. Each member is named as most of its
    /// implementers name it; the summary gives the factory metric it stands for.
    /// </summary>
    internal interface BitmapCache
    {
        /// <summary>BaseUIControlFactory.ScreenHeight: Height of the layout's screen (read by the keyboard hosts too).</summary>
        int ClientWidth { get; }
        /// <summary>BaseUIControlFactory.ScreenWidth: Width of the layout's screen (read by the keyboard hosts too).</summary>
        int ClientHeight { get; }
        /// <summary>BaseUIControlFactory.FXLButtonWidth.</summary>
        int SpacingLarge { get; }
        /// <summary>BaseUIControlFactory.MapToolbarButtonHeight.</summary>
        int PanelHeight { get; }
        /// <summary>BaseUIControlFactory.MapToolbarButtonWidth.</summary>
        int PanelWidth { get; }
        /// <summary>BaseUIControlFactory.MapDetailedModeOffset.</summary>
        int OriginX { get; }
        /// <summary>BaseUIControlFactory.MapTextBuffer.</summary>
        int BorderWidth { get; }
        /// <summary>BaseUIControlFactory.MaxToolbarHeight.</summary>
        int ListTop { get; }
        /// <summary>BaseUIControlFactory.MaxToolbarWidth.</summary>
        int FooterTop { get; }
        /// <summary>BaseUIControlFactory.ToolbarHeightAdjustment.</summary>
        int ScaleMode { get; }
        /// <summary>BaseUIControlFactory.FxlWindowSize.</summary>
        Size BaseSize { get; }
        /// <summary>BaseUIControlFactory.FxlWindowLeft.</summary>
        int MarginSmall { get; }
        /// <summary>BaseUIControlFactory.FxlComboWidth.</summary>
        int ContentTop { get; }
        /// <summary>BaseUIControlFactory.FxlWindowOffset.</summary>
        int LabelWidth { get; }
        /// <summary>BaseUIControlFactory.BottomMargin: Strip at the bottom of the map kept free for the status bar; bottom-docked keyboards sit above it.</summary>
        int FieldHeight { get; }
        /// <summary>BaseUIControlFactory.SplashScreenLeft.</summary>
        int ButtonHeight { get; }
        /// <summary>BaseUIControlFactory.SplashScreenTextTop.</summary>
        int ColumnTwoLeft { get; }
        /// <summary>BaseUIControlFactory.SplashScreenCopyTop.</summary>
        int PageWidth { get; }
        /// <summary>BaseUIControlFactory.SplashScreenCopyWidth.</summary>
        int PageHeight { get; }
        /// <summary>BaseUIControlFactory.SplashScreenCopyHeight.</summary>
        int DetailHeight { get; }
        /// <summary>BaseUIControlFactory.StatusbarHeight.</summary>
        int HeaderHeight { get; }
        /// <summary>BaseUIControlFactory.StatusbarDefaultWidth.</summary>
        int RowHeight { get; }
        /// <summary>BaseUIControlFactory.StatusbarBatteryWidth.</summary>
        int ToolbarHeight { get; }
        /// <summary>BaseUIControlFactory.StatusbarConnectionWidth.</summary>
        int PanelTop { get; }
        /// <summary>BaseUIControlFactory.StatusbarTop.</summary>
        int MaxHeight { get; }
        /// <summary>BaseUIControlFactory.StatusbarTextOffset.</summary>
        int ZeroOffset { get; }
        /// <summary>BaseUIControlFactory.StatusbarModeLeft.</summary>
        int IconSize { get; }
        /// <summary>BaseUIControlFactory.StatusbarConnectionLeft.</summary>
        int PanelBottom { get; }
        /// <summary>BaseUIControlFactory.StatusbarBatteryLeft.</summary>
        int GridTop { get; }
        /// <summary>BaseUIControlFactory.StatusbarWanLeft.</summary>
        int GridBottom { get; }
        /// <summary>BaseUIControlFactory.StatusbarFeatureLeft.</summary>
        int FooterRowTop { get; }
        /// <summary>BaseUIControlFactory.StatusbarFeature1Left.</summary>
        int StatusRowTop { get; }
        /// <summary>BaseUIControlFactory.FlowlayoutMargin.</summary>
        int PaddingSmall { get; }
        /// <summary>BaseUIControlFactory.FlowlayoutBottomMargin.</summary>
        int ColumnWidth { get; }
        /// <summary>BaseUIControlFactory.FlowlayoutScrollWidth.</summary>
        int ButtonGap { get; }
        /// <summary>BaseUIControlFactory.MainformMarginTop: Top margin of the main form; right-docked keyboards start here.</summary>
        int SpacingSmall { get; }
        /// <summary>BaseUIControlFactory.MainformMarginLeft.</summary>
        int SpacingMedium { get; }
        /// <summary>BaseUIControlFactory.MainformMarginBottom.</summary>
        int FontHeight { get; }
        /// <summary>BaseUIControlFactory.MainformMarginRight.</summary>
        int LineHeight { get; }
        /// <summary>BaseUIControlFactory.MainformHorizontalInterval.</summary>
        int BorderThin { get; }
        /// <summary>BaseUIControlFactory.MainformVerticalInterval.</summary>
        int BorderThick { get; }
        /// <summary>BaseUIControlFactory.MainMenuItemsPerRow: Main-menu items per row for the given number of items.</summary>
        int GetColumnSpan(int count);
        /// <summary>BaseUIControlFactory.FeatureMenuItemsPerRow.</summary>
        int BorderSmall { get; }
        /// <summary>BaseUIControlFactory.WidthScalar.</summary>
        double ScaleHeight { get; }
        /// <summary>BaseUIControlFactory.HeightScalar.</summary>
        double ScaleWidth { get; }
        /// <summary>BaseUIControlFactory.TextScalar.</summary>
        double ScaleHalf { get; }
        /// <summary>BaseUIControlFactory.GPSIconScalar.</summary>
        double ScaleThreeHalf { get; }
        /// <summary>BaseUIControlFactory.DropDownScalar.</summary>
        double ScaleNormal { get; }
        /// <summary>BaseUIControlFactory.LeftBarYOffset.</summary>
        int MinimumHeight { get; }
        /// <summary>BaseUIControlFactory.ViewTextOffset.</summary>
        int OffsetZero { get; }
        /// <summary>BaseUIControlFactory.ShrinkStatusBarText.</summary>
        bool ShowGrid { get; }
        /// <summary>BaseUIControlFactory.NorthArrowScale.</summary>
        double AspectRatio { get; }
        /// <summary>BaseUIControlFactory.LevelBubbleX.</summary>
        int ContentWidth { get; }
        /// <summary>BaseUIControlFactory.LevelBubbleY.</summary>
        int ContentHeightLarge { get; }
        /// <summary>BaseUIControlFactory.FileComboLocation.</summary>
        Point HelpLocation { get; }
        /// <summary>BaseUIControlFactory.FileTypeLabelSize.</summary>
        Size SmallButtonSize { get; }
        /// <summary>BaseUIControlFactory.FileComboSize.</summary>
        Size ButtonSize { get; }
        /// <summary>BaseUIControlFactory.FileNameLocation.</summary>
        Point CloseLocation { get; }
        /// <summary>BaseUIControlFactory.FileTypeLabelLocation.</summary>
        Point CancelLocation { get; }
        /// <summary>BaseUIControlFactory.FileNameLabelLocation.</summary>
        Point OkLocation { get; }
        /// <summary>BaseUIControlFactory.FileListSize.</summary>
        Size FormSize { get; }
        /// <summary>BaseUIControlFactory.FileListControlSize.</summary>
        Size FormSizeTall { get; }
        /// <summary>BaseUIControlFactory.Portrait.</summary>
        bool IsResizable { get; }
    }
}
