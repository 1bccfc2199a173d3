/*
 * Holds the shared drawing resources of the VGA UI: icons and bitmaps loaded once and mostly
 * rescaled by the factory's text scalar, per-role fonts built on first use, brushes and pens, and
 * unit preferences that raise change events. The constructor only builds the font lookup. Init
 * applies the language-dependent font settings and subscribes to display-language changes,
 * InitCacheImages loads the images, and Destroy unsubscribes and disposes them, so calls are
 * expected in that order with the getters in between. Fonts live in FontSpec entries shared by
 * GetCachedFont, GetTextLineHeight and FreeFonts. A language change frees them between the
 * FontsChanging and FontsChanged events, so the next request rebuilds them. RenderBitmapTiles
 * caches four edge strips per background bitmap and copies them to the target through native
 * device contexts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using Brimeto.Notelib;
using Brimeto.Notelib.Units;

using Microsoft.WindowsCE.Forms;

using Brimeto.SCS900.Framework.Data;
using Brimeto.SCS900.Resources;

namespace Brimeto.SCS900.UI.VGA
{
    // Speed by caching icons and bitmaps
    public class GUISettings : IGUISettings
    {
        /// <summary>
        /// Public width, in pixels, for separators between compound menu parts; nothing in this
        /// class reads it.
        /// </summary>
        public const int COMPOUND_MENU_SEPARATOR_WIDTH = 2;

        private const float FONT_POINT_2_HEIGHT_MULTIPLIER = 9f;

        /// <summary>
        /// Raster-operation code for BitBlt that copies source pixels straight to the destination;
        /// RenderBitmapTiles uses it to paint the cached edge strips.
        /// </summary>
        private const uint SRCCOPY = 0x00CC0020;

        // Check Manager icon images
        protected Icon m_JobPointIcon;
        /// <summary>
        /// Icons are assigned straight from the resource classes in InitCacheImages without
        /// rescaling, are handed out by the Get*Icon/Flag/Point methods, and are disposed in
        /// Destroy.
        /// </summary>
        protected Icon m_JobPointCurveIcon;
        protected Icon m_JobControlPointIcon;
        protected Icon m_JobControlPointSolidIcon;
        protected Icon m_JobStakeoutDesignPointIcon;
        protected Icon m_JobSurfacePointIcon;
        protected Icon m_JobSurfacePointCurveIcon;
        protected Icon m_JobGeneralMarkupIssueIcon;
        protected Icon m_CatchPointIcon;
        protected Icon m_StakeoutOutOfToleranceFlag;
        protected Icon m_StakeoutInToleranceFlag;
        protected Icon m_StakeoutIndeterminateToleranceFlag;
        protected Icon m_CheckedPassedFlag;
        protected Icon m_CheckedFailedFlag;
        protected Icon m_CheckedReInspectFlag;
        protected Icon m_CheckedUnknownFlag;
        protected Icon m_CheckedInProgressFlag;
        protected Icon m_CheckedPassedPoint;
        protected Icon m_CheckedFailedPoint;
        protected Icon m_CheckedReInspectPoint;
        protected Icon m_CheckedUnknownPoint;
        protected Icon m_CheckedInProgressPoint;
        protected Icon m_CheckedWarningFlag;
        protected Icon m_FittingIcon;
        protected Icon m_HeadwallIcon;
        protected Icon m_ManholeIcon;
        protected Icon m_JunctionBoxIcon;

        // Cached images
        protected NLSmartBitmap m_TargetImage;
        /// <summary>
        /// Images set in InitCacheImages, most of them passed through ScaleBitmap so their size
        /// follows BaseUIControlFactory.TextScalar; getters return the shared instance, so callers
        /// must not dispose them.
        /// </summary>
        protected NLSmartBitmap m_TsStandingManImage;
        protected NLSmartBitmap m_GpsStandingManImage;
        protected NLSmartBitmap m_InstrumentImage;
        protected NLSmartBitmap m_TsWalkingManImage;
        protected NLSmartBitmap m_GpsWalkingManImage;
        protected NLSmartBitmap m_CarImage;
        protected NLSmartBitmap m_DrStandingImage;
        protected NLSmartBitmap m_StaticModeImage;
        protected NLSmartBitmap m_CLImage;
        protected NLSmartBitmap m_DropDownArrowImage;
        protected NLSmartBitmap m_DropDownArrowImage_Highlighted;
        protected NLSmartBitmap m_EnterKeyImage;
        protected NLSmartBitmap m_PressedEnterKeyImage;
        protected NLSmartBitmap m_CancelKeyImage;
        protected NLSmartBitmap m_PressedCancelKeyImage;
        protected NLSmartBitmap m_CloseKeyImage;
        protected NLSmartBitmap m_ComboBoxLinkImage;
        protected NLSmartBitmap m_ScalebarImage;
        protected NLSmartBitmap m_WorkflowDividerImage;
        protected NLSmartBitmap m_ProgressbarBackgroundImage;
        protected NLSmartBitmap m_ProgressbarForegroundImage;
        protected NLSmartBitmap m_ProgressbarOverlayImage;
        protected NLSmartBitmap m_WorkflowBackgroundImage;
        protected NLSmartBitmap m_MapBackgroundImage;
        protected NLSmartBitmap m_AntennaHeightImage;
        protected NLSmartBitmap m_AntennaQRHeightImage;
        protected NLSmartBitmap m_TargetHeightImage;
        protected NLSmartBitmap m_DetailModeTextImage;
        protected NLSmartBitmap m_OffsetUpImage;
        protected NLSmartBitmap m_OffsetDownImage;
        protected NLSmartBitmap m_OffsetLeftImage;
        protected NLSmartBitmap m_OffsetRightImage;
        protected NLSmartBitmap m_OffsetUpSurfaceImage;
        protected NLSmartBitmap m_OffsetDownSurfaceImage;
        protected NLSmartBitmap m_HomeImage;
        protected NLSmartBitmap m_SettingsImage;

        /// <summary>
        /// Cache of the four edge tiles cut from each background bitmap passed to
        /// RenderBitmapTiles, keyed by that bitmap; entries are built on first render and disposed
        /// only in Destroy.
        /// </summary>
        private Dictionary<NLSmartBitmap, BitmapTile[]> m_StatusBarCachedImageBackground;

        /// <summary>
        /// Sixteen detail-mode arrows filled by InitDetailModeImages: slots 0–7 hold the plain
        /// arrows and slots 8–15 the dotted ones, in matching direction order, which GetDetailImage
        /// relies on.
        /// </summary>
        protected NLSmartBitmap[] m_DetailModeImages;

        /// <summary>
        /// Checkbox images stay null until InitCacheImages runs, and they are stored without
        /// scaling.
        /// </summary>
        protected NLSmartBitmap m_checkBoxCheckImage = null;
        protected NLSmartBitmap m_checkBoxUncheckImage = null;
        protected NLSmartBitmap m_checkBoxCheckImageDisabled = null;
        protected NLSmartBitmap m_checkBoxUncheckImageDisabled = null;

        /// <summary>
        /// Static shared colours for control, map button, button and status bar backgrounds; being
        /// static fields, a change affects every user of the class.
        /// </summary>
        public static Color ControlBackgroundColor = Color.FromArgb(229, 229, 229);
        public static Color MapButtonBackgroundColor = Color.FromArgb(229, 229, 229);
        public static Color ButtonBackgroundColor = Color.FromArgb(75, 75, 75);
        public static Color StatusBarControlBackgroundColor = Color.FromArgb(132, 130, 132);

        /// <summary>
        /// One font declaration per role, plus its lazily built Font and measured line height. The
        /// cached members are reset together by FreeFonts.
        /// </summary>
        private class FontSpec
        {
            /// <summary>
            /// Key of the entry in the sorted lookup; it must be unique across the declaration
            /// array.
            /// </summary>
            public FontRole Role;
            /// <summary>
            /// Base size before scaling; CreateFont multiplies it by the language size adjustment
            /// (when ScaleFont is set) and by the text scalar.
            /// </summary>
            public float Size;
            public FontStyle Style;
            /// <summary>
            /// When true the font is created with the monospace face name from the language
            /// resources instead of the main one.
            /// </summary>
            public bool UseMonospace;
            /// <summary>
            /// Null until GetCachedFont first builds it, and null again after FreeFonts.
            /// </summary>
            public Font cachedFont;
            /// <summary>
            /// When false, the language size adjustment is skipped but the text scalar still
            /// applies.
            /// </summary>
            public bool ScaleFont = true;
            /// <summary>
            /// Line height from GetTextLineHeight; -1 means not measured yet.
            /// </summary>
            public int cachedHeight = -1;
        }
        /// <summary>
        /// Declares one entry for each numeric FontRole value 0 through 29, listed in no particular
        /// order. The enum's many alias names share these values, so they share one entry and one
        /// cached Font. WarningText, AlertText and Dialog skip the language size adjustment, and
        /// Header and Dialog use the monospace face.
        /// </summary>
        private FontSpec[] m_FontDeclarationData = new FontSpec[] {
			#region Font Declaration Data
			new FontSpec() { Role = FontRole.DefaultText, Size = 9f, Style = FontStyle.Bold }, 
            new FontSpec() { Role = FontRole.TurnArrow, Size = 9f, Style = FontStyle.Regular }, 
            new FontSpec() { Role = FontRole.Headline, Size = 9f, Style = FontStyle.Bold }, 
            new FontSpec() { Role = FontRole.Subtitle, Size = 9f, Style = FontStyle.Bold }, 
            new FontSpec() { Role = FontRole.Banner, Size = 13f, Style = FontStyle.Bold }, 
            new FontSpec() { Role = FontRole.Tiny, Size = 9f, Style = FontStyle.Bold }, 
            new FontSpec() { Role = FontRole.Footnote, Size = 9f, Style = FontStyle.Bold }, 
            new FontSpec() { Role = FontRole.Note, Size = 7f, Style = FontStyle.Bold }, 
            new FontSpec() { Role = FontRole.Detail, Size = 8f, Style = FontStyle.Regular }, 
            new FontSpec() { Role = FontRole.Tooltip, Size = 5f, Style = FontStyle.Regular }, 
            new FontSpec() { Role = FontRole.Menu, Size = 6f, Style = FontStyle.Regular }, 
            new FontSpec() { Role = FontRole.Toolbar, Size = 8f, Style = FontStyle.Regular }, 
            new FontSpec() { Role = FontRole.Label, Size = 12f, Style = FontStyle.Regular }, 
            new FontSpec() { Role = FontRole.InputText, Size = 5f, Style = FontStyle.Regular }, 
            new FontSpec() { Role = FontRole.Caption, Size = 8f, Style = FontStyle.Regular }, 
            new FontSpec() { Role = FontRole.ButtonText, Size = 18f, Style = FontStyle.Bold }, 
            new FontSpec() { Role = FontRole.WarningText, Size = 8f, Style = FontStyle.Bold, ScaleFont = false }, 
            new FontSpec() { Role = FontRole.AlertText, Size = 8f, Style = FontStyle.Regular, ScaleFont = false }, 
            new FontSpec() { Role = FontRole.TextSmall, Size = 6f, Style = FontStyle.Bold }, 
            new FontSpec() { Role = FontRole.TextMedium, Size = 9f, Style = FontStyle.Bold }, 
            new FontSpec() { Role = FontRole.TextLarge, Size = 10f, Style = FontStyle.Bold }, 
            new FontSpec() { Role = FontRole.Keypad, Size = 8f, Style = FontStyle.Regular }, 
            new FontSpec() { Role = FontRole.Header, Size = 10f, Style = FontStyle.Regular, UseMonospace = true }, 
            new FontSpec() { Role = FontRole.MapLabel, Size = 7f, Style = FontStyle.Bold }, 
            new FontSpec() { Role = FontRole.Legend, Size = 8f, Style = FontStyle.Regular }, 
            new FontSpec() { Role = FontRole.Dialog, Size = 7f, Style = FontStyle.Regular, ScaleFont = false, UseMonospace = true },
            new FontSpec() { Role = FontRole.ListItem, Size = 8f, Style = FontStyle.Regular },
            new FontSpec() { Role = FontRole.Bold22, Size = 22f, Style = FontStyle.Bold },
            new FontSpec() { Role = FontRole.Normal16, Size = 16f, Style = FontStyle.Regular },
            new FontSpec() { Role = FontRole.FOURTEEN_POINT_FONT, Size = 14f, Style = FontStyle.Regular }
			#endregion
		};
        /// <summary>
        /// Same FontSpec objects as the declaration array, keyed by role for binary-search lookup.
        /// The two collections share instances, so FreeFonts clearing the array clears what this
        /// list returns.
        /// </summary>
        private SortedList<FontRole, FontSpec> m_SortedFontDeclarationData;

        //Colors
        public readonly System.Drawing.Color YellowColor = System.Drawing.Color.FromArgb(255, 215, 0);

        //Brushes
        public readonly System.Drawing.SolidBrush BlackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
        /// <summary>
        /// Public readonly brushes and pens are created per instance and shared by callers; Destroy
        /// disposes some of them, so callers must not dispose them.
        /// </summary>
        public readonly System.Drawing.SolidBrush WhiteBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
        public readonly System.Drawing.SolidBrush MagentaBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Magenta);
        public readonly System.Drawing.SolidBrush SlateGrayBrush = new System.Drawing.SolidBrush(System.Drawing.Color.SlateGray);
        public readonly System.Drawing.SolidBrush WorkflowBackgroundColor = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(229, 229, 229));
        public readonly System.Drawing.SolidBrush RedBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Red);
        public readonly System.Drawing.SolidBrush LightGrayBrush = new System.Drawing.SolidBrush(System.Drawing.Color.LightGray);
        public readonly System.Drawing.SolidBrush DarkGrayBrush = new System.Drawing.SolidBrush(System.Drawing.Color.DarkGray);
        public readonly System.Drawing.SolidBrush YellowBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 215, 0));

        //Pens
        public readonly System.Drawing.Pen BlackPen = new System.Drawing.Pen(System.Drawing.Color.Black);
        public readonly System.Drawing.Pen WideBlackPen = new System.Drawing.Pen(System.Drawing.Color.Black, 2f);
        public readonly System.Drawing.Pen WhitePen = new System.Drawing.Pen(System.Drawing.Color.White);
        public readonly System.Drawing.Pen WideWhitePen = new System.Drawing.Pen(System.Drawing.Color.White, 2f);
        public readonly System.Drawing.Pen GrayPen = new System.Drawing.Pen(System.Drawing.Color.Gray);
        public readonly System.Drawing.Pen DarkGrayPen = new System.Drawing.Pen(System.Drawing.Color.DarkGray);

        /// <summary>
        /// Multipliers from font size to the LOGFONT height in CreateFontData; Y is used for
        /// unrotated fonts and X for rotated ones. Both default to 1, which makes the pixel height
        /// equal the rounded size.
        /// </summary>
        public float FontPointToHeightScalarX = 1f;
        public float FontPointToHeightScalarY = 1f;
        public float DpiX = 96f;
        public float DpiY = 96f;
        /// <summary>
        /// Language-dependent multiplier applied to the size of fonts whose ScaleFont is true; set
        /// by ApplyLanguageSettings, 1.0 when no resource culture is set.
        /// </summary>
        private double m_FontSizeAdjustment = 1.0;

        /// <summary>
        /// Character set written into every LOGFONT; comes from a language resource string in
        /// ApplyLanguageSettings and is 0 without a culture.
        /// </summary>
        private NLWinAPI.FontCharSet m_FontCharSet = 0;
        /// <summary>
        /// Language flag read from resources: true when the language wraps lines at spaces. It
        /// defaults to true.
        /// </summary>
        bool m_FontWrapsToSpaces = true;

        /// <summary>
        /// Raised around the font rebuild in the language-change handler; exposed through the
        /// synchronized FontsChanging and FontsChanged events.
        /// </summary>
        private LanguageChangedHandler m_OnFontsChanged;
        private LanguageChangedHandler m_OnFontsChanging;

        /// <summary>
        /// Unit preferences; each setter stores a new value and calls its handler list only when
        /// the value actually changes.
        /// </summary>
        private DirectionsUnits m_eAngleDirectionUnit = DirectionsUnits.DegreesMinutesSeconds;
        private Action OnAngleDirectionUnitChanged;
        private PressureUnits m_ePressureUnit = PressureUnits.Millibar;
        private Action PressureUnitHandlers;
        private TemperatureUnits m_eTempUnit = TemperatureUnits.Celsius;
        private Action TempUnitChangedHandlers;

        /// <summary>
        /// Face names for normal and monospace fonts, set from language resources; empty when no
        /// resource culture exists.
        /// </summary>
        private string m_FontName;
        private string m_MonospaceFontName;

        /// <summary>
        /// Internal flag left for other classes in the assembly to set and read; nothing in this
        /// class reads or writes it after its initializer.
        /// </summary>
        internal bool isInitialized = false;

        /// <summary>
        /// Builds the role lookup and the empty tile cache and stores the language controller; no
        /// fonts or images exist until Init and InitCacheImages run.
        /// </summary>
        public GUISettings(ILanguageController languageController)
        {
            // Prepare data for fast binary search (as opposed to the linear search)
            m_SortedFontDeclarationData = new SortedList<FontRole, FontSpec>(m_FontDeclarationData.Length);
            m_StatusBarCachedImageBackground = new Dictionary<NLSmartBitmap, BitmapTile[]>();
            // SortedList.Add throws ArgumentException on a repeated role. Because roles 0–29 each
            // appear once, every FontRole value, aliases included, resolves in GetCachedFont.
            foreach (FontSpec font in m_FontDeclarationData)
            {
                // Each key in font declaration data is checked for exceptions so it HAS to be unique
                m_SortedFontDeclarationData.Add(font.Role, font);
            }
            LanguageController = languageController;
        }

        /// <summary>
        /// Checkbox images are returned as stored, without scaling; they are null before
        /// InitCacheImages.
        /// </summary>
        public NLSmartBitmap CheckBoxCheckImage
        {
            get { return m_checkBoxCheckImage; }
        }

        public NLSmartBitmap CheckBoxUncheckImage
        {
            get { return m_checkBoxUncheckImage; }
        }

        public NLSmartBitmap CheckBoxCheckImageDisabled
        {
            get { return m_checkBoxCheckImageDisabled; }
        }

        public NLSmartBitmap CheckBoxUncheckImageDisabled
        {
            get { return m_checkBoxUncheckImageDisabled; }
        }

        /// <summary>
        /// Images with private setters are assigned in InitCacheImages and disposed in Destroy;
        /// they are null in between only if InitCacheImages has not run.
        /// </summary>
        internal NLSmartBitmap SideBarLeftBorderImage { get; private set; }
        internal NLSmartBitmap SideBarRightBorderImage { get; private set; }
        internal NLSmartBitmap SideBarBottomBorderImage { get; private set; }
        internal NLSmartBitmap AcPowerImage { get; private set; }
        internal NLSmartBitmap Battery100Image { get; private set; }
        internal NLSmartBitmap Battery80Image { get; private set; }
        internal NLSmartBitmap Battery60Image { get; private set; }
        internal NLSmartBitmap Battery40Image { get; private set; }
        internal NLSmartBitmap Battery20Image { get; private set; }
        internal NLSmartBitmap Battery5Image { get; private set; }
        internal NLSmartBitmap Battery0Image { get; private set; }
        internal NLSmartBitmap BatteryQuestionImage { get; private set; }
        internal NLSmartBitmap RemoteAssistantImage { get; private set; }
        internal NLSmartBitmap SidebarDividerImage { get; private set; }
        internal NLSmartBitmap SidebarDivider1Image { get; private set; }
        internal NLSmartBitmap ToolBarBackgroundImage { get; private set; }
        internal NLSmartBitmap TopbarLeftArrowImage { get; private set; }
        internal NLSmartBitmap TopbarRightArrowImage { get; private set; }
        internal NLSmartBitmap TabLeftArrowImage { get; private set; }
        internal NLSmartBitmap TabRightArrowImage { get; private set; }
        internal NLSmartBitmap TopbarDividerImage { get; private set; }
        internal NLSmartBitmap ZoomHereImage { get; private set; }
        internal NLSmartBitmap ZoomAllImage { get; private set; }
        internal NLSmartBitmap ZoomWindowImage { get; private set; }
        internal NLSmartBitmap ZoomInImage { get; private set; }
        internal NLSmartBitmap ZoomOutImage { get; private set; }
        internal NLSmartBitmap ZoomSettingImage { get; private set; }
        internal NLSmartBitmap ZoomBlankImage { get; private set; }
        internal NLSmartBitmap SwitchToXSectionImage { get; private set; }
        internal NLSmartBitmap SwitchToPlanImage { get; private set; }
        internal NLSmartBitmap SwitchToVProfileImage { get; private set; }
        internal NLSmartBitmap SwitchVProfileToPlanImage { get; private set; }
        /// <summary>
        /// Source of display-language change notifications; Init subscribes to it and Destroy
        /// unsubscribes.
        /// </summary>
        internal ILanguageController LanguageController { get; private set; }

        /// <summary>
        /// Must run before any font is requested so face name, character set and size adjustment
        /// reflect the current language; calling it twice subscribes the handler twice.
        /// </summary>
        public void Init()
        {
            ApplyLanguageSettings();
            // Later language changes go through the handler, which raises FontsChanging, reapplies
            // settings and raises FontsChanged.
            LanguageController.ActiveDisplayLanguageChangedPass1 += new LanguageChangedHandler(EventHandler_LanguageController_ActiveDisplayLanguageChangedPass1);
        }

        /// <summary>
        /// Loads every cached image and icon. Most bitmaps go through ScaleBitmap (text scalar,
        /// white background), and map toolbar buttons are additionally passed through
        /// BaseUIControlFactory.ScaleMapToolbarImage. Status bar items are scaled on a slate-gray
        /// background, backgrounds are resized to the screen, and sidebar borders, dividers and
        /// checkboxes are kept at their resource size. Destroy expects every field set here to be
        /// non-null.
        /// </summary>
        public void InitCacheImages()
        {
            #region scalar
            m_JobPointIcon = Brimeto.SCS900.Resources.SCS900Icons.new_point;

            // Map toolbar images are first scaled by the text scalar, then handed to
            // ScaleMapToolbarImage for the toolbar's own sizing.
            ZoomHereImage = BaseUIControlFactory.ScaleMapToolbarImage(ScaleBitmap(SCS900Bitmaps.ZoomHere));
            ZoomInImage = BaseUIControlFactory.ScaleMapToolbarImage(ScaleBitmap(SCS900Bitmaps.zoom_in));
            ZoomOutImage = BaseUIControlFactory.ScaleMapToolbarImage(ScaleBitmap(SCS900Bitmaps.zoom_out));
            ZoomAllImage = BaseUIControlFactory.ScaleMapToolbarImage(ScaleBitmap(SCS900Bitmaps.zoom_all));
            ZoomWindowImage = BaseUIControlFactory.ScaleMapToolbarImage(ScaleBitmap(SCS900Bitmaps.zoom_window));

            m_JobPointCurveIcon = Brimeto.SCS900.Resources.SCS900Icons.new_point_curve;
            m_JobControlPointIcon = Brimeto.SCS900.Resources.SCS900Icons.CtlPoint;
            m_JobControlPointSolidIcon = Brimeto.SCS900.Resources.SCS900Icons.CtlPointSolid;
            m_JobSurfacePointIcon = Brimeto.SCS900.Resources.SCS900Icons.old_point;
            m_JobSurfacePointCurveIcon = Brimeto.SCS900.Resources.SCS900Icons.old_point_curve;
            m_JunctionBoxIcon = Brimeto.SCS900.Resources.SCS900Icons.junctionbox_icon;

            #endregion
            m_TargetImage = ScaleBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.Target);
            m_TsStandingManImage = ScaleBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.TsStandingman);
            m_GpsStandingManImage = ScaleBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.standingman);
            m_InstrumentImage = ScaleBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.InstrumentLocation);

            m_CheckedInProgressFlag = Brimeto.SCS900.Resources.SCS900Icons.stakeflag_blue;
            m_CheckedPassedPoint = Brimeto.SCS900.Resources.SCS900Icons.checkflag_green;
            m_CheckedFailedPoint = Brimeto.SCS900.Resources.SCS900Icons.checkflag_red;
            m_CheckedReInspectPoint = Brimeto.SCS900.Resources.SCS900Icons.checkflag_orange;
            m_CheckedUnknownPoint = Brimeto.SCS900.Resources.SCS900Icons.checkflag_grey;
            // All status bar items here pass false for gpsIcon, so they use TextScalar, not
            // GPSIconScalar, and a slate-gray fill behind the scaled image.
            AcPowerImage = ScaleStatusBarItemBitmap(SCS900Bitmaps.ACPower, false);
            Battery100Image = ScaleStatusBarItemBitmap(SCS900Bitmaps.Battery100, false);
            Battery80Image = ScaleStatusBarItemBitmap(SCS900Bitmaps.Battery80, false);
            Battery60Image = ScaleStatusBarItemBitmap(SCS900Bitmaps.Battery60, false);
            Battery40Image = ScaleStatusBarItemBitmap(SCS900Bitmaps.Battery40, false);
            Battery20Image = ScaleStatusBarItemBitmap(SCS900Bitmaps.Battery20, false);
            Battery5Image = ScaleStatusBarItemBitmap(SCS900Bitmaps.Battery5, false);
            Battery0Image = ScaleStatusBarItemBitmap(SCS900Bitmaps.Battery0, false);
            BatteryQuestionImage = ScaleStatusBarItemBitmap(SCS900Bitmaps.BatteryQuestion, false);
            RemoteAssistantImage = ScaleStatusBarItemBitmap(SCS900Bitmaps.RemoteAssistant, false);
            m_CancelKeyImage = ScaleBitmap(SCS900Bitmaps.CancelStatus);
            m_PressedCancelKeyImage = ScaleBitmap(SCS900Bitmaps.Pressed_CancelStatus);
            m_CloseKeyImage = ScaleBitmap(SCS900Bitmaps.Close);
            m_ComboBoxLinkImage = ScaleBitmap(SCS900Bitmaps.combobox_linkbutton);
            m_ScalebarImage = ScaleBitmap(SCS900Bitmaps.Scalebar);
            m_CLImage = ScaleBitmap(SCS900Bitmaps.centerline);
            m_DropDownArrowImage = ScaleBitmap(SCS900Bitmaps.DropDownArrow);
            m_DropDownArrowImage_Highlighted = ScaleBitmap(SCS900Bitmaps.DropDownArrow_Highlighted);
            m_EnterKeyImage = ScaleBitmap(SCS900Bitmaps.Enter);
            m_PressedEnterKeyImage = ScaleBitmap(SCS900Bitmaps.Pressed_Enter);
            m_HomeImage = ScaleBitmap(SCS900Bitmaps.Home);
            m_SettingsImage = ScaleBitmap(SCS900Bitmaps.Settings);
            // Sidebar borders and dividers are used at resource size; ScaleBitmap is not applied
            // to them.
            SideBarRightBorderImage = SCS900Bitmaps.SideBarRightBoarder;
            SideBarBottomBorderImage = SCS900Bitmaps.SideBarBottomBoarder;
            SideBarLeftBorderImage = SCS900Bitmaps.SideBarLeftBoarder;
            TopbarLeftArrowImage = ScaleBitmap(SCS900Bitmaps.TopbarLeftArrow);
            TopbarRightArrowImage = ScaleBitmap(SCS900Bitmaps.TopbarRightArrow);
            TabLeftArrowImage = ScaleBitmap(SCS900Bitmaps.TabLeftArrow);
            TabRightArrowImage = ScaleBitmap(SCS900Bitmaps.TabRightArrow);
            TopbarDividerImage = ScaleBitmap(SCS900Bitmaps.TopbarDivider);
            SidebarDividerImage = SCS900Bitmaps.SidebarDivider;
            SidebarDivider1Image = SCS900Bitmaps.SidebarDivider1;
            // Fills the sixteen-slot detail arrow array before the text label image is built.
            InitDetailModeImages();
            // The label image is created with an empty NLSmartString; GetDetailTextLable later
            // writes the real text into its first string slot.
            m_DetailModeTextImage = ScaleBitmap(SCS900Bitmaps.DetailMode_TextLabel(NLSmartString.Empty));
            ToolBarBackgroundImage = ScaleBitmap(SCS900Bitmaps.ToolBarBacground);
            ZoomSettingImage = BaseUIControlFactory.ScaleMapToolbarImage(ScaleBitmap(SCS900Bitmaps.zoom_setting));
            ZoomBlankImage = BaseUIControlFactory.ScaleMapToolbarImage(ScaleBitmap(SCS900Bitmaps.ZoomBlank));
            SwitchToXSectionImage = BaseUIControlFactory.ScaleMapToolbarImage(ScaleBitmap(SCS900Bitmaps.SwitchToXSectionViewBtn));
            SwitchToPlanImage = BaseUIControlFactory.ScaleMapToolbarImage(ScaleBitmap(SCS900Bitmaps.SwitchToPlanViewBtn));
            SwitchToVProfileImage = BaseUIControlFactory.ScaleMapToolbarImage(ScaleBitmap(SCS900Bitmaps.SwitchToVProfileViewBtn));

            m_CheckedInProgressPoint = Brimeto.SCS900.Resources.SCS900Icons.checkflag_blue;
            m_CheckedWarningFlag = Brimeto.SCS900.Resources.SCS900Icons.checkflag_yellow;
            m_FittingIcon = Brimeto.SCS900.Resources.SCS900Icons.fitting_icon;
            m_HeadwallIcon = Brimeto.SCS900.Resources.SCS900Icons.headwall_icon;
            m_ManholeIcon = Brimeto.SCS900.Resources.SCS900Icons.manhole_icon;

            m_CatchPointIcon = Brimeto.SCS900.Resources.SCS900Icons.catch_point;
            m_CheckedPassedFlag = Brimeto.SCS900.Resources.SCS900Icons.stakeflag_green;
            m_CheckedFailedFlag = Brimeto.SCS900.Resources.SCS900Icons.stakeflag_red;
            m_CheckedReInspectFlag = Brimeto.SCS900.Resources.SCS900Icons.stakeflag_yellow;
            m_CheckedUnknownFlag = Brimeto.SCS900.Resources.SCS900Icons.stakeflag_gray;
            m_OffsetDownImage = ScaleBitmap(SCS900Bitmaps.OffsetDown);
            m_OffsetLeftImage = ScaleBitmap(SCS900Bitmaps.Offsetleft);
            m_OffsetRightImage = ScaleBitmap(SCS900Bitmaps.Offsetright);
            m_OffsetUpSurfaceImage = ScaleBitmap(SCS900Bitmaps.OffsetupSurface);
            m_OffsetDownSurfaceImage = ScaleBitmap(SCS900Bitmaps.OffsetDownSurface);
            // Resized to exactly the screen width and height from BaseUIControlFactory instead of
            // scaled by the text scalar, so it covers the whole screen.
            m_MapBackgroundImage = ResizeBitmap(SCS900Bitmaps.MapBackground, BaseUIControlFactory.ScreenWidth, BaseUIControlFactory.ScreenHeight);
            m_AntennaHeightImage = ScaleBitmap(SCS900Bitmaps.AntennaHeight);
            m_AntennaQRHeightImage = ScaleBitmap(SCS900Bitmaps.AntennaQRHeight);
            m_TargetHeightImage = ScaleBitmap(SCS900Bitmaps.TargetHeight);

            m_OffsetUpImage = ScaleBitmap(SCS900Bitmaps.Offsetup);
            // Stretched horizontally to the screen width while keeping the resource's own height.
            m_WorkflowDividerImage = ResizeBitmap(SCS900Bitmaps.workflow_divider, BaseUIControlFactory.ScreenWidth, SCS900Bitmaps.workflow_divider.Height);
            m_ProgressbarBackgroundImage = ScaleBitmap(SCS900Bitmaps.progressbar_background);
            m_ProgressbarForegroundImage = ScaleBitmap(SCS900Bitmaps.progressbar_foreground);
            m_ProgressbarOverlayImage = ScaleBitmap(SCS900Bitmaps.progressbar_overlay);
            m_WorkflowBackgroundImage = ResizeBitmap(SCS900Bitmaps.WorkflowBackground, BaseUIControlFactory.ScreenWidth, BaseUIControlFactory.ScreenHeight);
            m_JobStakeoutDesignPointIcon = Brimeto.SCS900.Resources.SCS900Icons.stakefin;
            m_JobGeneralMarkupIssueIcon = Brimeto.SCS900.Resources.SCS900Icons.GeneralIssueReport_Map;
            m_StakeoutOutOfToleranceFlag = Brimeto.SCS900.Resources.SCS900Icons.stakeflag_red;
            m_StakeoutInToleranceFlag = Brimeto.SCS900.Resources.SCS900Icons.stakeflag_green;
            m_StakeoutIndeterminateToleranceFlag = Brimeto.SCS900.Resources.SCS900Icons.stakeflag_gray;

            m_TsWalkingManImage = ScaleBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.TsWalkingman);
            m_GpsWalkingManImage = ScaleBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.walkingman);
            m_CarImage = ScaleBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.car);
            m_DrStandingImage = ScaleBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.DRStanding);
            m_StaticModeImage = ScaleBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.staticMode);
            SwitchVProfileToPlanImage = BaseUIControlFactory.ScaleMapToolbarImage(ScaleBitmap(SCS900Bitmaps.SwitchVProfileToPlanViewBtn));
            // Checkbox images are taken at resource size, unlike most images in this method.
            m_checkBoxCheckImage = SCS900Bitmaps.Datagrid_Checked;
            m_checkBoxUncheckImage = SCS900Bitmaps.Datagrid_Unchecked;
            m_checkBoxCheckImageDisabled = SCS900Bitmaps.datagrid_checked_gray;
            m_checkBoxUncheckImageDisabled = SCS900Bitmaps.datagrid_unchecked_gray;
        }

        /// <summary>
        /// Reverses Init and InitCacheImages: unsubscribes, disposes the cached fonts, disposes the
        /// tile cache entries and the images, and clears the status bar item cache. It calls
        /// Dispose on each field directly, so InitCacheImages must have run first or the first null
        /// field throws NullReferenceException.
        /// </summary>
        public void Destroy()
        {
            // Removing a new delegate instance works because delegate removal matches by target
            // object and method, not by reference.
            LanguageController.ActiveDisplayLanguageChangedPass1 -= new LanguageChangedHandler(EventHandler_LanguageController_ActiveDisplayLanguageChangedPass1);
            // After this the FontSpec entries hold null fonts; a later GetCachedFont would build
            // new ones.
            FreeFonts();

            // Each cached background maps to four native tiles; disposing every tile releases
            // their native bitmaps, while the dictionary itself is left in place.
            foreach (NLSmartBitmap img in m_StatusBarCachedImageBackground.Keys)
            {
                BitmapTile[] bmps = m_StatusBarCachedImageBackground[img];
                for (int i = 0; i < bmps.Length; i++)
                {
                    bmps[i].Dispose();
                }
            }
            m_TargetImage.Dispose();
            m_TsStandingManImage.Dispose();
            m_GpsStandingManImage.Dispose();
            m_InstrumentImage.Dispose();
            m_TsWalkingManImage.Dispose();
            m_GpsWalkingManImage.Dispose();
            m_CarImage.Dispose();
            m_DrStandingImage.Dispose();
            m_StaticModeImage.Dispose();
            m_CLImage.Dispose();
            m_DropDownArrowImage.Dispose();
            m_EnterKeyImage.Dispose();
            m_PressedEnterKeyImage.Dispose();
            m_CancelKeyImage.Dispose();
            m_PressedCancelKeyImage.Dispose();
            m_CloseKeyImage.Dispose();
            m_ComboBoxLinkImage.Dispose();
            m_ScalebarImage.Dispose();
            m_WorkflowDividerImage.Dispose();
            m_ProgressbarBackgroundImage.Dispose();
            m_ProgressbarForegroundImage.Dispose();
            m_ProgressbarOverlayImage.Dispose();
            m_WorkflowBackgroundImage.Dispose();
            m_MapBackgroundImage.Dispose();
            m_AntennaHeightImage.Dispose();
            m_AntennaQRHeightImage.Dispose();
            m_TargetHeightImage.Dispose();
            m_OffsetDownSurfaceImage.Dispose();
            m_OffsetLeftImage.Dispose();
            m_OffsetRightImage.Dispose();
            m_OffsetUpImage.Dispose();
            m_OffsetUpSurfaceImage.Dispose();
            m_OffsetDownImage.Dispose();
            m_checkBoxCheckImage.Dispose();
            m_checkBoxUncheckImage.Dispose();
            m_checkBoxCheckImageDisabled.Dispose();
            m_checkBoxUncheckImageDisabled.Dispose();
            m_HomeImage.Dispose();
            m_SettingsImage.Dispose();
            SideBarRightBorderImage.Dispose();
            SideBarBottomBorderImage.Dispose();
            SideBarLeftBorderImage.Dispose();
            AcPowerImage.Dispose();
            Battery100Image.Dispose();
            Battery80Image.Dispose();
            Battery60Image.Dispose();
            Battery40Image.Dispose();
            Battery20Image.Dispose();
            Battery5Image.Dispose();
            Battery0Image.Dispose();
            BatteryQuestionImage.Dispose();
            RemoteAssistantImage.Dispose();
            SidebarDividerImage.Dispose();
            SidebarDivider1Image.Dispose();
            ToolBarBackgroundImage.Dispose();
            TopbarLeftArrowImage.Dispose();
            TopbarRightArrowImage.Dispose();
            TabLeftArrowImage.Dispose();
            TabRightArrowImage.Dispose();
            TopbarDividerImage.Dispose();
            // The sixteen detail arrows are released through their own loop.
            FreeDetailModeImages();
            m_DetailModeTextImage.Dispose();
            m_JobPointIcon.Dispose();
            m_JobPointCurveIcon.Dispose();
            m_JobSurfacePointIcon.Dispose();
            m_JobSurfacePointCurveIcon.Dispose();
            m_JobControlPointIcon.Dispose();
            m_JobControlPointSolidIcon.Dispose();
            m_JobStakeoutDesignPointIcon.Dispose();
            m_JobGeneralMarkupIssueIcon.Dispose();
            m_StakeoutOutOfToleranceFlag.Dispose();
            m_StakeoutInToleranceFlag.Dispose();
            m_StakeoutIndeterminateToleranceFlag.Dispose();
            m_CheckedPassedFlag.Dispose();
            m_CheckedFailedFlag.Dispose();
            m_CheckedReInspectFlag.Dispose();
            m_CheckedUnknownFlag.Dispose();
            m_CheckedInProgressFlag.Dispose();
            m_CheckedPassedPoint.Dispose();
            m_CheckedFailedPoint.Dispose();
            m_CheckedReInspectPoint.Dispose();
            m_CheckedUnknownPoint.Dispose();
            m_CheckedInProgressPoint.Dispose();
            m_CheckedWarningFlag.Dispose();
            m_FittingIcon.Dispose();
            m_HeadwallIcon.Dispose();
            m_ManholeIcon.Dispose();
            m_JunctionBoxIcon.Dispose();
            ZoomHereImage.Dispose();
            ZoomAllImage.Dispose();
            ZoomWindowImage.Dispose();
            ZoomInImage.Dispose();
            ZoomOutImage.Dispose();
            ZoomSettingImage.Dispose();
            ZoomBlankImage.Dispose();
            SwitchToXSectionImage.Dispose();
            SwitchToPlanImage.Dispose();
            SwitchToVProfileImage.Dispose();
            SwitchVProfileToPlanImage.Dispose();
            BlackBrush.Dispose();
            WhiteBrush.Dispose();
            MagentaBrush.Dispose();
            SlateGrayBrush.Dispose();
            BlackPen.Dispose();
            WhitePen.Dispose();
            GrayPen.Dispose();
            DarkGrayPen.Dispose();
            // Static cache owned by VGAStatusbarItem, cleared here as part of the same teardown.
            VGAStatusbarItem.ClearBitmapCache();
        }

        /// <summary>
        /// Paints only the border of a background bitmap: the left, top, right and bottom strips,
        /// each cached as a native bitmap the first time this bitmap is seen and then copied with
        /// BitBlt. The interior of the target is left as it was. The cache is keyed by the bitmap
        /// passed in, so each distinct bitmap adds one four-tile entry that lives until Destroy.
        /// </summary>
        internal void RenderBitmapTiles(Graphics dc, NLSmartBitmap bitmap)
        {
            if (m_StatusBarCachedImageBackground.ContainsKey(bitmap) == false)
            {
                int leftWidth;
                int rightWidth;
                int topHeight;
                int bottomHeight;
                // WVGA mode uses fixed strip sizes. Other modes derive them from the bitmap size,
                // so a 640×480 image gives left 10, right 11, top (int)9.6 = 9 and bottom
                // (int)59.28 = 59 pixels.
                if (BaseUIControlFactory.Instance.Application.IsWVGAUIMode)
                {
                    leftWidth = 10;
                    rightWidth = 11;
                    topHeight = 10;
                    bottomHeight = 102;
                }
                else
                {
                    leftWidth = (int)(0.015625f * bitmap.Width);
                    rightWidth = (int)(0.0171875f * bitmap.Width);
                    topHeight = (int)(0.02f * bitmap.Height);
                    bottomHeight = (int)(0.1235f * bitmap.Height);
                }

                // Strips are full-length, so the corners fall inside two strips and are copied
                // twice with identical pixels.
                Rectangle[] rects = new Rectangle[4];
                //Rectangle(left)
                rects[0] = new Rectangle(0, 0, leftWidth, bitmap.Height);
                //Rectangle(top)
                rects[1] = new Rectangle(0, 0, bitmap.Width, topHeight);
                //Rectangle(right)
                rects[2] = new Rectangle(bitmap.Width - rightWidth, 0, rightWidth, bitmap.Height);
                //Rectangle(bottom)
                rects[3] = new Rectangle(0, bitmap.Height - bottomHeight, bitmap.Width, bottomHeight);

                BitmapTile[] bitmapARRAY = new BitmapTile[rects.Length];
                for (int i = 0; i < rects.Length; i++)
                {
                    Rectangle rect = rects[i];
                    // Each tile gets a native bitmap of the strip's size, filled white before the
                    // source region is drawn in, so any part the source leaves uncovered shows
                    // white.
                    SCS900MapUnmanaged.NativeBackgroundBitmap tileBitmap = new SCS900MapUnmanaged.NativeBackgroundBitmap();
                    tileBitmap.CreateBitmap(rect.Width, rect.Height);
                    tileBitmap.SetBackgroundColor((uint)NLWinAPI.ColorToRGB(Color.White));
                    tileBitmap.Erase();
                    using (Graphics compOn = Graphics.FromHdc(tileBitmap.GetHDC()))
                    {
                        Rectangle destRect = new Rectangle(0, 0, rect.Width, rect.Height);
                        // Draws the strip's source rectangle at the tile's origin, so the tile
                        // holds exactly that slice of the bitmap.
                        bitmap.Draw(compOn, destRect, rect, GraphicsUnit.Pixel);
                        bitmapARRAY[i] = new BitmapTile(rect, tileBitmap);
                    }
                }
                // Stored only after all four tiles are built; an exception midway leaves no entry
                // and the next call starts again.
                m_StatusBarCachedImageBackground[bitmap] = bitmapARRAY;
            }

            // The managed HDC is attached to a native device context for BitBlt, then detached
            // before ReleaseHdc. Every GetHdc must be matched by ReleaseHdc before the Graphics is
            // used again.
            using (SCS900MapUnmanaged.NativeDeviceContext deviceContext = new SCS900MapUnmanaged.NativeDeviceContext())
            {
                IntPtr hdc = dc.GetHdc();
                deviceContext.Attach(hdc);
                BitmapTile[] tiles = m_StatusBarCachedImageBackground[bitmap];
                for (int i = 0; i < tiles.Length; i++)
                {
                    BitmapTile data = tiles[i];
                    Rectangle rect = data.Region;

                    // The tile's Region is in source-bitmap coordinates and is reused as the
                    // destination position, so the strips land where they sit in the source bitmap
                    // relative to the target's origin.
                    deviceContext.BitBlt(rect.Left, rect.Top, data.BackgroundBitmap.GetWidth(), data.BackgroundBitmap.GetHeight(), data.BackgroundBitmap.GetHDC(), 0, 0, SRCCOPY);
                }
                deviceContext.Detach();
                dc.ReleaseHdc(hdc);
            }
        }

        /// <summary>
        /// Slot order follows the direction sequence up, up-right, right, right-down, down,
        /// down-left, left, left-up. Slots 8–15 repeat it with dotted variants, which is what
        /// GetDetailImage's +8 offset relies on.
        /// </summary>
        private void InitDetailModeImages()
        {
            m_DetailModeImages = new NLSmartBitmap[16];
            m_DetailModeImages[0] = ScaleBitmap(SCS900Bitmaps.DetailMode_Up);
            m_DetailModeImages[1] = ScaleBitmap(SCS900Bitmaps.DetailMode_UpRight);
            m_DetailModeImages[2] = ScaleBitmap(SCS900Bitmaps.DetailMode_Right);
            m_DetailModeImages[3] = ScaleBitmap(SCS900Bitmaps.DetailMode_RightDown);
            m_DetailModeImages[4] = ScaleBitmap(SCS900Bitmaps.DetailMode_Down);
            m_DetailModeImages[5] = ScaleBitmap(SCS900Bitmaps.DetailMode_DownLeft);
            m_DetailModeImages[6] = ScaleBitmap(SCS900Bitmaps.DetailMode_Left);
            m_DetailModeImages[7] = ScaleBitmap(SCS900Bitmaps.DetailMode_LeftUp);
            m_DetailModeImages[8] = ScaleBitmap(SCS900Bitmaps.DetailMode_Up_Dot);
            m_DetailModeImages[9] = ScaleBitmap(SCS900Bitmaps.DetailMode_UpRight_Dot);
            m_DetailModeImages[10] = ScaleBitmap(SCS900Bitmaps.DetailMode_Right_Dot);
            m_DetailModeImages[11] = ScaleBitmap(SCS900Bitmaps.DetailMode_RightDown_Dot);
            m_DetailModeImages[12] = ScaleBitmap(SCS900Bitmaps.DetailMode_Down_Dot);
            m_DetailModeImages[13] = ScaleBitmap(SCS900Bitmaps.DetailMode_DownLeft_Dot);
            m_DetailModeImages[14] = ScaleBitmap(SCS900Bitmaps.DetailMode_Left_Dot);
            m_DetailModeImages[15] = ScaleBitmap(SCS900Bitmaps.DetailMode_LeftUp_Dot);
        }

        /// <summary>
        /// Disposes every slot; InitDetailModeImages must have filled the array first.
        /// </summary>
        private void FreeDetailModeImages()
        {
            for (int i = 0; i < m_DetailModeImages.Length; ++i)
            {
                NLSmartBitmap bmp = m_DetailModeImages[i];
                bmp.Dispose();
            }
        }

        /// <summary>
        /// Runs on the first pass of a display-language change. Subscribers to FontsChanging see
        /// the old fonts still alive; ApplyLanguageSettings then reads the new settings and
        /// disposes and clears every cached font. Subscribers to FontsChanged run last, so a
        /// GetCachedFont call from them builds fonts with the new settings.
        /// </summary>
        private void EventHandler_LanguageController_ActiveDisplayLanguageChangedPass1(object sender, ILanguageChangedArgs args)
        {
            if (m_OnFontsChanging != null)
            {
                m_OnFontsChanging(this, args);
            }
            ApplyLanguageSettings();
            if (m_OnFontsChanged != null)
            {
                m_OnFontsChanged(this, args);
            }
        }

        /// <summary>
        /// Reads font size adjustment, character set, face names and wrap flag from the language
        /// resources when a resource culture is set, or resets them to defaults otherwise. It ends
        /// with FreeFonts, so fonts already handed out are disposed and new requests rebuild.
        /// </summary>
        internal void ApplyLanguageSettings()
        {
            System.Globalization.CultureInfo culture = NLResourceSmartString.ResourceCulture;

            if (culture != null)
            {
                // Adjustment and character set are parsed with the invariant culture; a malformed
                // resource value makes Convert throw FormatException and leaves the fonts
                // unchanged.
                m_FontSizeAdjustment = Convert.ToDouble(SCS900Strings.Value_GeneralFontSizeAdjustment.ToString(), CultureInfo.InvariantCulture);
                m_FontCharSet = (NLWinAPI.FontCharSet)Convert.ToByte(SCS900Strings.Value_FontCharSet.ToString(), CultureInfo.InvariantCulture);
                m_FontName = SCS900Strings.Value_Font_Main_CE.ToString();
                m_MonospaceFontName = SCS900Strings.Value_Font_Main_CE_Monospace.ToString();
                // Any nonzero integer counts as true; for example "2" gives true and "0" gives
                // false.
                FontWrapsToSpaces = !(int.Parse(SCS900Strings.Value_LanguageWrapsToSpaces.ToString()) == 0);
            }
            else
            {
                // Without a resource culture, the face names are empty and the adjustment is 1.0,
                // so sizes depend only on the text scalar.
                m_FontSizeAdjustment = 1.0;
                m_FontCharSet = 0;
                m_FontName = "";
                m_MonospaceFontName = "";
                FontWrapsToSpaces = true;
            }
            // Needed so fonts cached under the previous language are not reused with the new face
            // and character set.
            FreeFonts();
        }

        public bool FontWrapsToSpaces
        {
            get { return m_FontWrapsToSpaces; }
            private set { m_FontWrapsToSpaces = value; }
        }

        /// <summary>
        /// Returns one shared Font per role, built by CreateFont on the first request and reused
        /// until FreeFonts. A change to BaseUIControlFactory.TextScalar after that has no effect
        /// until the cache is cleared. Callers must not dispose the result; it is disposed by
        /// FreeFonts.
        /// </summary>
        internal Font GetCachedFont(FontRole role)
        {
            // SortedList indexer lookup; every defined FontRole value has an entry, and an
            // undefined cast value would throw KeyNotFoundException.
            FontSpec data = m_SortedFontDeclarationData[role];
            double textScalar = BaseUIControlFactory.TextScalar;

            if (data.cachedFont == null)
            {
                data.cachedFont = CreateFont(data.Size, data.Style, data.ScaleFont, data.UseMonospace, textScalar);
            }
            return data.cachedFont;
        }
        /// <summary>
        /// Returns a cached line height for the role's font: the measured height of "Ag", which
        /// spans ascender and descender, times 1.3 and truncated. For example, a measured height of
        /// 18 gives (int)23.4 = 23. The main form must exist, since a Graphics is created from it
        /// the first time.
        /// </summary>
        internal int GetTextLineHeight(FontRole role)
        {
            const double FUDGE_FACTOR = 1.30d;
            FontSpec data = m_SortedFontDeclarationData[role];

            // Ensures the cached font exists before measuring; GetCachedFont stores it in the same
            // FontSpec object.
            if ((data.cachedFont == null))
            {
                GetCachedFont(role);
            }

            // A value of -1 means not measured; FreeFonts resets it to -1 whenever it drops the
            // font, so a new font is always remeasured.
            if ((data.cachedHeight >= 0))
            {
                return data.cachedHeight;
            }

            using (Graphics graphics = ((System.Windows.Forms.Control)((IGCForm)MainUIClass.Application.MainForm).WinForm).CreateGraphics())
            {
                data.cachedHeight = (int)(graphics.MeasureString("Ag", data.cachedFont).Height * FUDGE_FACTOR);
            }
            return data.cachedHeight;
        }
        /// <summary>
        /// Derives the final pixel size in two rounding steps. For example, size 13 with adjustment
        /// 1.2 gives Round(15.6) = 16, and with text scalar 1.5 gives 24. Math.Round uses
        /// round-half-to-even, so a value of 12.5 becomes 12, not 13.
        /// </summary>
        private Font CreateFont(float fontSize, FontStyle fontStyle, bool scaleFont, bool useMonospace, double textScalar)
        {
            // "Fix" sizes -  some elements may require bigger fonts
            if (scaleFont == true)
            {
                fontSize = (float)(Math.Round((double)(fontSize * m_FontSizeAdjustment)));
            }

            // The text scalar applies to every role, including those whose ScaleFont is false.
            fontSize = (float)(Math.Round(fontSize * textScalar));
            // Rotation angle 0 is passed, so CreateFontData uses the Y height scalar.
            return CreateFontData((useMonospace) ? m_MonospaceFontName : m_FontName, fontSize, fontStyle, 0);
        }

        public event LanguageChangedHandler FontsChanging
        {
            // Synchronized accessors lock on this instance, so concurrent subscribes and
            // unsubscribes do not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_OnFontsChanging += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_OnFontsChanging -= value; }
        }

        public event LanguageChangedHandler FontsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { m_OnFontsChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { m_OnFontsChanged -= value; }
        }

        /// <summary>
        /// Disposes and nulls every cached font and resets its measured height. Entries with no
        /// font are left alone, since a height is only measured after its font exists.
        /// </summary>
        private void FreeFonts()
        {
            foreach (FontSpec fontDeclaration in m_FontDeclarationData)
            {
                if (fontDeclaration.cachedFont != null)
                {
                    fontDeclaration.cachedFont.Dispose();
                    fontDeclaration.cachedFont = null;
                    fontDeclaration.cachedHeight = -1;
                }
            }
        }

        /// <summary>
        /// Scales by BaseUIControlFactory.TextScalar onto a white background; null input returns
        /// null. When the scalar is exactly 1.0 the same instance comes back, otherwise a new
        /// bitmap.
        /// </summary>
        public static NLSmartBitmap ScaleBitmap(NLSmartBitmap original)
        {
            if (null == original)
                return null;

            return ScaleBitmap(
                original,
                BaseUIControlFactory.TextScalar,
                Color.White,
                false);
        }

        /// <summary>
        /// Chooses the GPS icon scalar or the text scalar and uses a slate-gray background; null
        /// input returns null.
        /// </summary>
        public static NLSmartBitmap ScaleStatusBarItemBitmap(NLSmartBitmap original, bool gpsIcon)
        {
            if (null == original)
                return null;

            if (gpsIcon)
                return ScaleBitmap(
                    original,
                    BaseUIControlFactory.GPSIconScalar,
                    Color.SlateGray,
                    false);
            else
                return ScaleBitmap(
                    original,
                    BaseUIControlFactory.TextScalar,
                    Color.SlateGray,
                    false);
        }

        /// <summary>
        /// Multiplies the text scalar by the extra factor, so a scalar of 1.5 and factor 2 scale by
        /// 3.
        /// </summary>
        public static NLSmartBitmap ScaleBitmapWithExtraScaleFactor(NLSmartBitmap original, double ScaleFactor)
        {
            if (null == original)
                return null;

            return ScaleBitmap(
                original,
                BaseUIControlFactory.TextScalar * ScaleFactor,
                Color.White,
                false);
        }

        /// <summary>
        /// Returns the original unchanged when the factor is exactly 1.0. Otherwise it truncates
        /// the new size, so 32×24 at 1.3 becomes 41×31, scales the text rectangles by the same
        /// factor and resizes. It passes true for disposeOfOriginal and false for centering. Unlike
        /// the one-argument overload it has no null check, so a null original with a factor other
        /// than 1.0 throws on Width.
        /// </summary>
        public static NLSmartBitmap ScaleBitmap(
			NLSmartBitmap original,
			double ScaleFactor,
			Color backgroundColor,
			bool bTransparent)
        {
            if (ScaleFactor == 1.0)
            {
                return original;
            }

            int newWidth = (int)(original.Width * ScaleFactor);
            int newHeight = (int)(original.Height * ScaleFactor);

            // Scale the text bounding rects
            NLSmartBitmapStringInfo[] strings = original.Strings;
            // Each string's bounding rectangle is replaced with its scaled copy so text stays
            // aligned with the resized image.
            for (int i = 0; i < strings.Length; ++i)
            {
                strings[i] = strings[i].ScaleRect(ScaleFactor);
            }

            NLSmartBitmap bitmap = ResizeBitmap(
                original, newWidth, newHeight,
                true, false, backgroundColor,
                strings, bTransparent);

            return bitmap;
        }

        /// <summary>
        /// Scales a clickable bitmap by the text scalar with the overload below.
        /// </summary>
        public static NLSmartClickableBitmap ScaleClickableBitmap(NLSmartClickableBitmap original)
        {
            return ScaleClickableBitmap(
                original,
                BaseUIControlFactory.TextScalar);
        }

        /// <summary>
        /// Uses the text scalar multiplied by the extra factor, as with
        /// ScaleBitmapWithExtraScaleFactor.
        /// </summary>
        public static NLSmartClickableBitmap ScaleClickableBitmapWithExtraScaleFactor(
			NLSmartClickableBitmap original, 
			double dExtraScaleFactor)
        {
            return ScaleClickableBitmap(
                original,
                BaseUIControlFactory.TextScalar * dExtraScaleFactor);
        }

        /// <summary>
        /// Scales the image, its text rectangles and every clickable region, meaning position,
        /// pushed bitmap and state bitmaps, by one factor. The result is a new
        /// NLSmartClickableBitmap carrying the original's ID. A factor of exactly 1.0 returns the
        /// original instance untouched.
        /// </summary>
        public static NLSmartClickableBitmap ScaleClickableBitmap(
			NLSmartClickableBitmap original,
			double dScaleFactor)
        {
            if (dScaleFactor == 1.0)
            {
                return original;
            }

            int newWidth = (int)(original.Width * dScaleFactor);
            int newHeight = (int)(original.Height * dScaleFactor);

            // Scale the text bounding rects
            NLSmartBitmapStringInfo[] strings = original.Strings;
            for (int i = 0; i < strings.Length; ++i)
            {
                strings[i] = strings[i].ScaleRect(dScaleFactor);
            }

            // Scale the regions
            NLBitmapRegion[] regions = original.BitmapRegions;
            // Region positions are truncated after scaling, so (10, 7) at 1.5 becomes (15, 10).
            for (int region = 0; region < regions.Length; ++region)
            {
                Point newRegionPos = regions[region].RegionPos;
                newRegionPos.X = (int)(newRegionPos.X * dScaleFactor);
                newRegionPos.Y = (int)(newRegionPos.Y * dScaleFactor);

                NLSmartBitmap[] bmps = regions[region].Bitmaps;

                // Pushed and state bitmaps go through the four-argument ScaleBitmap on a white
                // background, the same as the main image.
                NLSmartBitmap pushedBitmap = ScaleBitmap(
                    regions[region].PushedBitmap,
                    dScaleFactor,
                    Color.White,
                    false);

                for (int i = 0; i < bmps.Length; ++i)
                {
                    bmps[i] = ScaleBitmap(
                        bmps[i],
                        dScaleFactor,
                        Color.White,
                        false);
                }

                // A new region is built from the scaled parts, keeping the initial bitmap index
                // and click-enabled flag unchanged.
                regions[region] = new NLBitmapRegion(
                    pushedBitmap,
                    bmps,
                    newRegionPos,
                    regions[region].InitialBitmapIndex,
                    regions[region].IsClickEnabled);
            }

            // Main image is resized with disposeOfOriginal true, like ScaleBitmap; only its
            // InternalImage and ID are taken into the new clickable bitmap.
            NLSmartBitmap bitmap = ResizeBitmap(
                original, newWidth, newHeight,
                true, false, Color.White,
                strings, false);

            return new NLSmartClickableBitmap(
                bitmap.InternalImage, bitmap.ID, strings, regions);
        }
        /// <summary>
        /// These ResizeBitmap overloads forward unchanged to SmartBitmapUtils so callers of this
        /// class have one place to reach them.
        /// </summary>
        public static NLSmartBitmap ResizeBitmap(NLSmartBitmap source)
        {
            return SmartBitmapUtils.ResizeBitmap(source);
        }
        public static NLSmartBitmap ResizeBitmap(NLSmartBitmap source, int iNewWidth, int iNewHeight)
        {
            return SmartBitmapUtils.ResizeBitmap(source, iNewWidth, iNewHeight);
        }

        public static NLSmartBitmap ResizeBitmap(
			NLSmartBitmap source,
			int iNewWidth, int iNewHeight,
			bool disposeOfOriginal)
        {
            return SmartBitmapUtils.ResizeBitmap(
                source,
                iNewWidth, iNewHeight,
                disposeOfOriginal);
        }

        public static NLSmartBitmap ResizeBitmap(
			NLSmartBitmap source,
			int iNewWidth, int iNewHeight,
			bool disposeOfOriginal,
			bool bShouldCenterSource,
			Color backgroundColor)
        {
            return SmartBitmapUtils.ResizeBitmap(
                source,
                iNewWidth, iNewHeight,
                disposeOfOriginal, bShouldCenterSource,
                backgroundColor);
        }

        public static NLSmartBitmap ResizeBitmap(
			NLSmartBitmap source,
			int iNewWidth, int iNewHeight,
			bool disposeOfOriginal,
			bool bShouldCenterSource,
			Color backgroundColor,
			NLSmartBitmapStringInfo[] strings,
			bool bDrawTransparent)
        {
            return SmartBitmapUtils.ResizeBitmap(
                source,
                iNewWidth, iNewHeight,
                disposeOfOriginal, bShouldCenterSource,
                backgroundColor,
                strings,
                bDrawTransparent);
        }

        /// <summary>
        /// Builds a Font whose pixel height is the rounded font size times the height scalar. A
        /// native LOGFONT is filled with the same face, character set, style and ClearType quality,
        /// and a GDI font is created from it and deleted again before return. The returned managed
        /// Font comes from the face name, pixel height and style alone.
        /// </summary>
        private Font CreateFontData(string fontName, float fontSize, FontStyle fontStyle, int angle)
        {
            int height;
            if (angle == 0)
            {
                // A negative LOGFONT height asks GDI to match character height rather than cell
                // height; with the default scalar 1, size 24 gives -24.
                height = -(int)(Math.Round((double)(fontSize * FontPointToHeightScalarY)));
            }
            else
            {
                height = -(int)Math.Round((double)(fontSize * FontPointToHeightScalarX));
            }
            
            // LOGFONT escapement and orientation are in tenths of a degree, so 90 degrees becomes
            // 900; here every caller passes 0.
            int orientation = angle * 10;
            NLWinAPI.LOGFONT logFont = new NLWinAPI.LOGFONT();
            logFont.lfFaceName = fontName;
            logFont.lfClipPrecision = NLWinAPI.FontClipPrecision.CLIP_DEFAULT_PRECIS;
            logFont.lfCharSet = m_FontCharSet;
            logFont.lfOrientation = orientation;
            logFont.lfPitchAndFamily = NLWinAPI.FontPitchAndFamily.DEFAULT_PITCH;
            logFont.lfItalic = (FontStyle.Italic & fontStyle) == FontStyle.Italic;
            logFont.lfEscapement = orientation;
            logFont.lfUnderline = (FontStyle.Underline & fontStyle) == FontStyle.Underline;
            logFont.lfHeight = height;
            logFont.lfWeight = (FontStyle.Bold & fontStyle) == FontStyle.Bold ? NLWinAPI.FontWeight.FW_BOLD : NLWinAPI.FontWeight.FW_NORMAL;
            logFont.lfStrikeOut = (FontStyle.Strikeout & fontStyle) == FontStyle.Strikeout;
            logFont.lfQuality = NLWinAPI.FontQuality.CLEARTYPE_QUALITY;


            logFont.lfOutPrecision = NLWinAPI.FontPrecision.DEFAULT_PRECIS;
            logFont.lfWidth = 0;
            IntPtr apiFont = NLWinAPI.CreateFontIndirect(logFont);
            // Negating the negative height gives the positive pixel size, for example 24 pixels.
            Font font = new Font(fontName, -height, fontStyle, GraphicsUnit.Pixel);
            NLWinAPI.DeleteObject(apiFont);
            return font;
        }

        /// <summary>
        /// Draws text at an angle by building a font from a LogFont derived from the given font,
        /// drawing once and disposing it. Height is the font's Size times 1.45 truncated, so size
        /// 10 gives 14. Escapement is the angle in tenths of a degree.
        /// </summary>
        public void DrawRotatedText(string text, Graphics g, Font font, Brush brush, StringFormat format, int x, int y, int angleInDegrees)
        {
            LogFont logFont = new LogFont();
            logFont.FaceName = font.Name;
            logFont.ClipPrecision = LogFontClipPrecision.Default;
            // Uses the same language character set as the cached fonts so glyphs of the current
            // language are available.
            logFont.CharSet = (LogFontCharSet)(int)m_FontCharSet;
            logFont.Orientation = angleInDegrees;
            logFont.PitchAndFamily = LogFontPitchAndFamily.Default;
            logFont.Height = (int)(font.Size * 1.45);
            logFont.Quality = LogFontQuality.ClearType;
            logFont.Escapement = angleInDegrees * 10;
            logFont.OutPrecision = LogFontPrecision.Default;
            Font rotatedFont = Font.FromLogFont(logFont);
            g.DrawString(text, rotatedFont, brush, x, y, format);
            // The rotated font exists only for this one DrawString call and is disposed right
            // after.
            rotatedFont.Dispose();
        }

        /// <summary>
        /// Picks an icon by checking in a fixed order. Any point in the stakeout-points group gets
        /// the catch point icon. Then a stakeout design point gets its own icon, then the
        /// original-points group, a control point and the issue-report group. For example, a
        /// control point in the original-points group gets the surface point icon, because the
        /// group test comes first. Everything else gets the job point icon.
        /// </summary>
        public Icon GetJobPointIcon(jobPointRecType pointType, jobDataGroup dataGroup)
        {
            if (dataGroup == jobDataGroup.jdgJobStakeoutPoints)
            {
                return m_CatchPointIcon;
            }
            else
            {
                if (pointType == jobPointRecType.jrtStakeoutDesignPoint)
                {
                    return m_JobStakeoutDesignPointIcon;
                }
                else
                {
                    if (dataGroup == jobDataGroup.jdgOriginalPoints)
                    {
                        return m_JobSurfacePointIcon;
                    }
                    if (pointType == jobPointRecType.jrtControlPoint)
                    {
                        return m_JobControlPointIcon;
                    }
                    if (dataGroup == jobDataGroup.jdgJobGeneralIssueReportPoints)
                    {
                        return m_JobGeneralMarkupIssueIcon;
                    }
                    return m_JobPointIcon;
                }
            }
        }

        /// <summary>
        /// Solid variant with only three outcomes: control points get the solid control icon,
        /// issue-report points the markup icon, and all others the job point icon. Unlike
        /// GetJobPointIcon, the stakeout and original groups are not checked.
        /// </summary>
        public Icon GetJobPointSolidIcon(jobPointRecType pointType, jobDataGroup dataGroup)
        {
            if (pointType == jobPointRecType.jrtControlPoint)
            {
                return m_JobControlPointSolidIcon;
            }
            if (dataGroup == jobDataGroup.jdgJobGeneralIssueReportPoints)
            {
                return m_JobGeneralMarkupIssueIcon;
            }
            return m_JobPointIcon;
        }

        /// <summary>
        /// Only the data group matters: original points get the surface curve icon, everything else
        /// the job curve icon; the point type is ignored.
        /// </summary>
        public Icon GetJobCurvePointIcon(jobPointRecType pointType, jobDataGroup dataGroup)
        {
            if (dataGroup == jobDataGroup.jdgOriginalPoints)
            {
                return m_JobSurfacePointCurveIcon;
            }
            return m_JobPointCurveIcon;
        }

        /// <summary>
        /// Font getters return the shared cached font for the role; callers must not dispose it.
        /// </summary>
        public Font GetMapFont()
        {
            return GetCachedFont(FontRole.MapLabel);
        }

        public Font GetTurnArrowFont()
        {
            return GetCachedFont(FontRole.TurnArrow);
        }

        public Icon GetStakeoutOutOfToleranceFlag()
        {
            return m_StakeoutOutOfToleranceFlag;
        }

        public Icon GetStakeoutInToleranceFlag()
        {
            return m_StakeoutInToleranceFlag;
        }

        public Icon GetStakeoutIndeterminateToleranceFlag()
        {
            return m_StakeoutIndeterminateToleranceFlag;
        }

        public Icon GetCheckedPassedFlag()
        {
            return m_CheckedPassedFlag;
        }

        public Icon GetCheckedFailedFlag()
        {
            return m_CheckedFailedFlag;
        }

        public Icon GetCheckedReInspectFlag()
        {
            return m_CheckedReInspectFlag;
        }

        public Icon GetCheckedUnknownFlag()
        {
            return m_CheckedUnknownFlag;
        }

        public Icon GetCheckedInProgressFlag()
        {
            return m_CheckedInProgressFlag;
        }

        public Icon GetCheckedWarningFlag()
        {
            return m_CheckedWarningFlag;
        }

        public Icon GetCheckedPassedPoint()
        {
            return m_CheckedPassedPoint;
        }

        public Icon GetCheckedFailedPoint()
        {
            return m_CheckedFailedPoint;
        }

        public Icon GetCheckedReInspectPoint()
        {
            return m_CheckedReInspectPoint;
        }

        public Icon GetCheckedUnknownPoint()
        {
            return m_CheckedUnknownPoint;
        }

        public Icon GetCheckedInProgressPoint()
        {
            return m_CheckedInProgressPoint;
        }

        public Icon GetFittingIcon()
        {
            return m_FittingIcon;
        }

        public Icon GetHeadwallIcon()
        {
            return m_HeadwallIcon;
        }

        public Icon GetManholeIcon()
        {
            return m_ManholeIcon;
        }

        public Icon GetJunctionBoxIcon()
        {
            return m_JunctionBoxIcon;
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool ShouldEnlargeFonts()
        {
            return false;
        }

        /// <summary>
        /// Always returns false, whatever device the code runs on.
        /// </summary>
        public bool IsOnCEDevice()
        {
            return false;
        }

        /// <summary>
        /// Image getters return the shared cached instance, or null before InitCacheImages; callers
        /// must not dispose or alter it.
        /// </summary>
        public NLSmartBitmap GetTargetImage()
        {
            return m_TargetImage;
        }

        public NLSmartBitmap GetTsStandingManImage()
        {
            return m_TsStandingManImage;
        }

        public NLSmartBitmap GetGpsStandingManImage()
        {
            return m_GpsStandingManImage;
        }

        public NLSmartBitmap GetInstrumentImage()
        {
            return m_InstrumentImage;
        }

        public NLSmartBitmap GetTsWalkingManImage()
        {
            return m_TsWalkingManImage;
        }

        public NLSmartBitmap GetGpsWalkingManImage()
        {
            return m_GpsWalkingManImage;
        }

        public NLSmartBitmap GetCarImage()
        {
            return m_CarImage;
        }

        /// <summary>
        /// Tolerance selects the half of the array: in tolerance uses slots 0–7, otherwise the same
        /// direction 8 slots later. For example, direction value 2 out of tolerance gives slot 10.
        /// The enum value must be 0–7 or the index runs past the 16 slots.
        /// </summary>
        public NLSmartBitmap GetDetailImage(DetailModeBitmaps eBitmap, bool bInTolerance)
        {
            int index = bInTolerance ? (int)eBitmap : (int)eBitmap + 8;

            return m_DetailModeImages[index];
        }

        /// <summary>
        /// Writes the label into the first string of the one shared text image and returns that
        /// image. Every caller gets the same instance, so the next call overwrites the text shown
        /// by earlier ones.
        /// </summary>
        public NLSmartBitmap GetDetailTextLable(NLSmartString sLabel)
        {
            m_DetailModeTextImage.Strings[0].StringValue = sLabel;

            return m_DetailModeTextImage;
        }

        public NLSmartBitmap GetDrStandingImage()
        {
            return m_DrStandingImage;
        }

        public NLSmartBitmap GetStaticModeImage()
        {
            return m_StaticModeImage;
        }

        public NLSmartBitmap GetCLImage()
        {
            return m_CLImage;
        }

        public NLSmartBitmap GetDropDownArrowImage()
        {
            return m_DropDownArrowImage;
        }

        public NLSmartBitmap GetDropDownArrowImage_Highlighted()
        {
            return m_DropDownArrowImage_Highlighted;
        }

        public NLSmartBitmap GetEnteryKeyImage()
        {
            return m_EnterKeyImage;
        }

        public NLSmartBitmap GetPressedEnterKeyImage()
        {
            return m_PressedEnterKeyImage;
        }

        public NLSmartBitmap GetCancelKeyImage()
        {
            return m_CancelKeyImage;
        }

        public NLSmartBitmap GetPressedCancelKeyImage()
        {
            return m_PressedCancelKeyImage;
        }

        public NLSmartBitmap GetCloseKeyImage()
        {
            return m_CloseKeyImage;
        }

        public NLSmartBitmap GetComboBoxLinkImage()
        {
            return m_ComboBoxLinkImage;
        }

        public NLSmartBitmap GetScalebarImage()
        {
            return m_ScalebarImage;
        }

        public NLSmartBitmap GetWorkflowDividerImage()
        {
            return m_WorkflowDividerImage;
        }

        public NLSmartBitmap GetProgressBarBackgroundImage()
        {
            return m_ProgressbarBackgroundImage;
        }

        public NLSmartBitmap GetProgressBarForegroundImage()
        {
            return m_ProgressbarForegroundImage;
        }

        public NLSmartBitmap GetProgressBarOverlayImage()
        {
            return m_ProgressbarOverlayImage;
        }

        public NLSmartBitmap GetWorkflowBackgroundImage()
        {
            return m_WorkflowBackgroundImage;
        }

        public NLSmartBitmap GetMapBackgroundImage()
        {
            return m_MapBackgroundImage;
        }

        public NLSmartBitmap GetAntennaHeightImage()
        {
            return m_AntennaHeightImage;
        }

        public NLSmartBitmap GetAntennaQRHeightImage()
        {
            return m_AntennaQRHeightImage;
        }

        public NLSmartBitmap GetTargetHeightImage()
        {
            return m_TargetHeightImage;
        }

        public NLSmartBitmap GetOffsetUpImage()
        {
            return m_OffsetUpImage;
        }

        public NLSmartBitmap GetOffsetDownImage()
        {
            return m_OffsetDownImage;
        }

        public NLSmartBitmap GetOffsetLeftImage()
        {
            return m_OffsetLeftImage;
        }

        public NLSmartBitmap GetOffsetRightImage()
        {
            return m_OffsetRightImage;
        }

        public NLSmartBitmap GetOffsetSurfaceUpImage()
        {
            return m_OffsetUpSurfaceImage;
        }

        public NLSmartBitmap GetOffsetSurfaceDownImage()
        {
            return m_OffsetDownSurfaceImage;
        }

        public NLSmartBitmap GetHomeImage()
        {
            return m_HomeImage;
        }

        public NLSmartBitmap GetSettingsImage()
        {
            return m_SettingsImage;
        }

        /// <summary>
        /// Handlers take no arguments; they read AngleDirectionUnit to learn the new value.
        /// </summary>
        public event Action AngleDirectionUnitChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { OnAngleDirectionUnitChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { OnAngleDirectionUnitChanged -= value; }
        }

        /// <summary>
        /// Maps bitmap text sizes to the Small, Medium and Large text roles.
        /// </summary>
        public Font GetCachedBitmapTextFont(NLSmartBitmapStringInfo.FontSizes fontSize)
        {
            switch (fontSize)
            {
                case NLSmartBitmapStringInfo.FontSizes.Small:
                    return GetCachedFont(FontRole.TextSmall);

                case NLSmartBitmapStringInfo.FontSizes.Medium:
                    return GetCachedFont(FontRole.TextMedium);

                case NLSmartBitmapStringInfo.FontSizes.Large:
                    return GetCachedFont(FontRole.TextLarge);

                // Any size not listed falls back to the medium text font.
                default:
                    return GetCachedFont(FontRole.TextMedium);
            }
        }

        /// <summary>
        /// Setting the current value again does nothing. A different value is stored before
        /// handlers run, so they read the new unit.
        /// </summary>
        public DirectionsUnits AngleDirectionUnit
        {
            get { return m_eAngleDirectionUnit; }
            set
            {
                DirectionsUnits curUnit = m_eAngleDirectionUnit;
                DirectionsUnits newUnit = value;
                if (curUnit != newUnit)
                {
                    m_eAngleDirectionUnit = value;
                    if (OnAngleDirectionUnitChanged != null)
                    {
                        OnAngleDirectionUnitChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Synchronized add and remove, as with the other unit events; handlers run in
        /// PressureUnit's setter only on a real change.
        /// </summary>
        public event Action PressureUnitChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { PressureUnitHandlers += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { PressureUnitHandlers -= value; }
        }

        /// <summary>
        /// Same change-only notification rule as AngleDirectionUnit.
        /// </summary>
        public PressureUnits PressureUnit
        {
            get { return m_ePressureUnit; }
            set
            {
                PressureUnits curUnit = m_ePressureUnit;
                PressureUnits newUnit = value;
                if (curUnit != newUnit)
                {
                    m_ePressureUnit = value;
                    if (PressureUnitHandlers != null)
                    {
                        PressureUnitHandlers();
                    }
                }
            }
        }

        /// <summary>
        /// Raised from TemperatureUnit's setter only when the unit changes.
        /// </summary>
        public event Action TempUnitChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { TempUnitChangedHandlers += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { TempUnitChangedHandlers -= value; }
        }

        /// <summary>
        /// Stores a new temperature unit and then notifies handlers; an equal value neither stores
        /// nor notifies.
        /// </summary>
        public TemperatureUnits TemperatureUnit
        {
            get { return m_eTempUnit; }
            set
            {
                TemperatureUnits curUnit = m_eTempUnit;
                TemperatureUnits newUnit = value;
                if (curUnit != newUnit)
                {
                    m_eTempUnit = value;
                    if (TempUnitChangedHandlers != null)
                    {
                        TempUnitChangedHandlers();
                    }
                }
            }
        }

        /// <summary>
        /// One cached edge strip: where it came from in the source bitmap, which is also where it
        /// is drawn, and the native bitmap holding its pixels. Disposing it releases the native
        /// bitmap.
        /// </summary>
        private class BitmapTile : IDisposable
        {
            /// <summary>
            /// Source rectangle of the strip; RenderBitmapTiles uses its top-left corner as the
            /// BitBlt destination.
            /// </summary>
            public Rectangle Region { get; private set; }
            public SCS900MapUnmanaged.NativeBackgroundBitmap BackgroundBitmap { get; private set; }

            public BitmapTile(Rectangle region, SCS900MapUnmanaged.NativeBackgroundBitmap backgroundBitmap)
            {
                Region = region;
                BackgroundBitmap = backgroundBitmap;
            }

            /// <summary>
            /// Releases the native bitmap; Destroy calls this for every tile in the cache.
            /// </summary>
            public void Dispose()
            {
                BackgroundBitmap.Dispose();
            }
        }

        public delegate void FontsChangedHandler(object sender, ILanguageChangedArgs args);

        /// <summary>
        /// Values 0–26 plus 27–29 are the distinct roles declared in the font data. Every other
        /// member is an alias set equal to one of them, so an alias reaches the same FontSpec and
        /// the same cached Font as its target.
        /// </summary>
        internal enum FontRole : int
        {
            DefaultText = 0,
            ListItem = 1,
            Subtitle = 2,
            TurnArrow = 3,
            Headline = 4,
            Banner = 5,
            Tiny = 6,
            Footnote = 7,
            Note = 8,
            Detail = 9,
            Menu = 10,
            Toolbar = 11,
            Tooltip = 12,
            Label = 13,
            InputText = 14,
            ButtonText = 15,
            WarningText = 16,
            AlertText = 17,
            TextSmall = 18,
            TextMedium = 19,
            TextLarge = 20,
            Keypad = 21,
            Dialog = 22,
            Header = 23,
            MapLabel = 24,
            Legend = 25,
            Caption = 26,
            /// <summary>
            /// Aliases resolve at compile time to the numeric value of their target, so a lookup of
            /// Medium, for example, finds the TextMedium entry.
            /// </summary>
            Normal = DefaultText,
            NormalFont = DefaultText,
            Default = DefaultText,
            Standard = DefaultText,
            FoS_Standard = DefaultText,
            Body = DefaultText,
            AppFont = DefaultText,
            ControlText = DefaultText,
            Font = DefaultText,
            Medium = TextMedium,
            FoS_Standard_Bold = TextMedium,
            FIELD_INPUT_BOLD = TextMedium,
            BubbleTiltDrawerNormalFont = TextMedium,
            GeneralMediumBoldStdColor = TextMedium,
            Small = TextSmall,
            Small3 = TextSmall,
            Font6 = TextSmall,
            BubbleTiltDrawerBigFont = TextLarge,
            Font8 = Detail,
            Report = Detail,
            GridText = Detail,
            Button = ButtonText,
            EIGHTEEN_POINT_FONT = ButtonText,
            Sylfaen12 = Label,
            LABEL_VALUE = Label,
            LABEL_VALUE_REVERSED = Label,
            ElementRightSize = Label,
            CheckBoxFont = Label,
            Title = Banner,
            TitleBar = Banner,
            OfflineModetitleFont = Banner,
            SplashScreen = Banner,
            topbarControl = Toolbar,
            TextBox = InputText,
            Edit = InputText,
            FIELD_INPUT = InputText,
            ReportGroupHeader = Header,
            GridHeader = Header,
            fixedFontStyle = Header,
            ListView = ListItem,
            List = ListItem,
            ElementLeftItemSize = ListItem,
            LIST_LABEL = ListItem,
            SubValue = Note,
            Message = Dialog,
            FontStatusLine = Caption,
            AppCopyright = Footnote,
            SelBarTextHeight = MapLabel,
            /// <summary>
            /// Values added after Caption; each also has a declaration entry, and the two
            /// point-size aliases map onto Bold22 and ButtonText.
            /// </summary>
            Bold22 = 27,
            TWENTY_TWO_POINT_FONT = Bold22,
            Normal16 = 28,
            FOURTEEN_POINT_FONT = 29,
        }
    }
}
