using System.Drawing;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// The screen-layout contract: the numbers of one screen size (Layout*, *ScreenMetrics) that
    /// BaseUIControlFactory publishes as its static metrics. Each member is named for the factory
    /// metric it gives.
    /// </summary>
    internal interface BitmapCache
    {
        /// <summary>BaseUIControlFactory.ScreenHeight: Height of the layout's screen (read by the keyboard hosts too).</summary>
        int ScreenHeight { get; }
        /// <summary>BaseUIControlFactory.ScreenWidth: Width of the layout's screen (read by the keyboard hosts too).</summary>
        int ScreenWidth { get; }
        /// <summary>BaseUIControlFactory.FXLButtonWidth.</summary>
        int FXLButtonWidth { get; }
        /// <summary>BaseUIControlFactory.MapToolbarButtonHeight.</summary>
        int MapToolbarButtonHeight { get; }
        /// <summary>BaseUIControlFactory.MapToolbarButtonWidth.</summary>
        int MapToolbarButtonWidth { get; }
        /// <summary>BaseUIControlFactory.MapDetailedModeOffset.</summary>
        int MapDetailedModeOffset { get; }
        /// <summary>BaseUIControlFactory.MapTextBuffer.</summary>
        int MapTextBuffer { get; }
        /// <summary>BaseUIControlFactory.MaxToolbarHeight.</summary>
        int MaxToolbarHeight { get; }
        /// <summary>BaseUIControlFactory.MaxToolbarWidth.</summary>
        int MaxToolbarWidth { get; }
        /// <summary>BaseUIControlFactory.ToolbarHeightAdjustment.</summary>
        int ToolbarHeightAdjustment { get; }
        /// <summary>BaseUIControlFactory.FxlWindowSize.</summary>
        Size FxlWindowSize { get; }
        /// <summary>BaseUIControlFactory.FxlWindowLeft.</summary>
        int FxlWindowLeft { get; }
        /// <summary>BaseUIControlFactory.FxlComboWidth.</summary>
        int FxlComboWidth { get; }
        /// <summary>BaseUIControlFactory.FxlWindowOffset.</summary>
        int FxlWindowOffset { get; }
        /// <summary>BaseUIControlFactory.BottomMargin: Strip at the bottom of the map kept free for the status bar; bottom-docked keyboards sit above it.</summary>
        int BottomMargin { get; }
        /// <summary>BaseUIControlFactory.SplashScreenLeft.</summary>
        int SplashScreenLeft { get; }
        /// <summary>BaseUIControlFactory.SplashScreenTextTop.</summary>
        int SplashScreenTextTop { get; }
        /// <summary>BaseUIControlFactory.SplashScreenCopyTop.</summary>
        int SplashScreenCopyTop { get; }
        /// <summary>BaseUIControlFactory.SplashScreenCopyWidth.</summary>
        int SplashScreenCopyWidth { get; }
        /// <summary>BaseUIControlFactory.SplashScreenCopyHeight.</summary>
        int SplashScreenCopyHeight { get; }
        /// <summary>BaseUIControlFactory.StatusbarHeight.</summary>
        int StatusbarHeight { get; }
        /// <summary>BaseUIControlFactory.StatusbarDefaultWidth.</summary>
        int StatusbarDefaultWidth { get; }
        /// <summary>BaseUIControlFactory.StatusbarBatteryWidth.</summary>
        int StatusbarBatteryWidth { get; }
        /// <summary>BaseUIControlFactory.StatusbarConnectionWidth.</summary>
        int StatusbarConnectionWidth { get; }
        /// <summary>BaseUIControlFactory.StatusbarTop.</summary>
        int StatusbarTop { get; }
        /// <summary>BaseUIControlFactory.StatusbarTextOffset.</summary>
        int StatusbarTextOffset { get; }
        /// <summary>BaseUIControlFactory.StatusbarModeLeft.</summary>
        int StatusbarModeLeft { get; }
        /// <summary>BaseUIControlFactory.StatusbarConnectionLeft.</summary>
        int StatusbarConnectionLeft { get; }
        /// <summary>BaseUIControlFactory.StatusbarBatteryLeft.</summary>
        int StatusbarBatteryLeft { get; }
        /// <summary>BaseUIControlFactory.StatusbarWanLeft.</summary>
        int StatusbarWanLeft { get; }
        /// <summary>BaseUIControlFactory.StatusbarFeatureLeft.</summary>
        int StatusbarFeatureLeft { get; }
        /// <summary>BaseUIControlFactory.StatusbarFeature1Left.</summary>
        int StatusbarFeature1Left { get; }
        /// <summary>BaseUIControlFactory.FlowlayoutMargin.</summary>
        int FlowlayoutMargin { get; }
        /// <summary>BaseUIControlFactory.FlowlayoutBottomMargin.</summary>
        int FlowlayoutBottomMargin { get; }
        /// <summary>BaseUIControlFactory.FlowlayoutScrollWidth.</summary>
        int FlowlayoutScrollWidth { get; }
        /// <summary>BaseUIControlFactory.MainformMarginTop: Top margin of the main form; right-docked keyboards start here.</summary>
        int MainformMarginTop { get; }
        /// <summary>BaseUIControlFactory.MainformMarginLeft.</summary>
        int MainformMarginLeft { get; }
        /// <summary>BaseUIControlFactory.MainformMarginBottom.</summary>
        int MainformMarginBottom { get; }
        /// <summary>BaseUIControlFactory.MainformMarginRight.</summary>
        int MainformMarginRight { get; }
        /// <summary>BaseUIControlFactory.MainformHorizontalInterval.</summary>
        int MainformHorizontalInterval { get; }
        /// <summary>BaseUIControlFactory.MainformVerticalInterval.</summary>
        int MainformVerticalInterval { get; }
        /// <summary>BaseUIControlFactory.MainMenuItemsPerRow: Main-menu items per row for the given number of items.</summary>
        int GetColumnSpan(int count);
        /// <summary>BaseUIControlFactory.FeatureMenuItemsPerRow.</summary>
        int FeatureMenuItemsPerRow { get; }
        /// <summary>BaseUIControlFactory.WidthScalar.</summary>
        double WidthScalar { get; }
        /// <summary>BaseUIControlFactory.HeightScalar.</summary>
        double HeightScalar { get; }
        /// <summary>BaseUIControlFactory.TextScalar.</summary>
        double TextScalar { get; }
        /// <summary>BaseUIControlFactory.GPSIconScalar.</summary>
        double GPSIconScalar { get; }
        /// <summary>BaseUIControlFactory.DropDownScalar.</summary>
        double DropDownScalar { get; }
        /// <summary>BaseUIControlFactory.LeftBarYOffset.</summary>
        int LeftBarYOffset { get; }
        /// <summary>BaseUIControlFactory.ViewTextOffset.</summary>
        int ViewTextOffset { get; }
        /// <summary>BaseUIControlFactory.ShrinkStatusBarText.</summary>
        bool ShrinkStatusBarText { get; }
        /// <summary>BaseUIControlFactory.NorthArrowScale.</summary>
        double NorthArrowScale { get; }
        /// <summary>BaseUIControlFactory.LevelBubbleX.</summary>
        int LevelBubbleX { get; }
        /// <summary>BaseUIControlFactory.LevelBubbleY.</summary>
        int LevelBubbleY { get; }
        /// <summary>BaseUIControlFactory.FileComboLocation.</summary>
        Point FileComboLocation { get; }
        /// <summary>BaseUIControlFactory.FileTypeLabelSize.</summary>
        Size FileTypeLabelSize { get; }
        /// <summary>BaseUIControlFactory.FileComboSize.</summary>
        Size FileComboSize { get; }
        /// <summary>BaseUIControlFactory.FileNameLocation.</summary>
        Point FileNameLocation { get; }
        /// <summary>BaseUIControlFactory.FileTypeLabelLocation.</summary>
        Point FileTypeLabelLocation { get; }
        /// <summary>BaseUIControlFactory.FileNameLabelLocation.</summary>
        Point FileNameLabelLocation { get; }
        /// <summary>BaseUIControlFactory.FileListSize.</summary>
        Size FileListSize { get; }
        /// <summary>BaseUIControlFactory.FileListControlSize.</summary>
        Size FileListControlSize { get; }
        /// <summary>BaseUIControlFactory.Portrait.</summary>
        bool Portrait { get; }
    }
}
