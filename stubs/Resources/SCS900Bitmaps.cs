// Stand-in for Brimeto.SCS900.Resources.SCS900Bitmaps, the host's bitmap resources (not in the repo).
// The art is missing: each bitmap is a blank (opaque plain dark grey, apart from the status bar's and the
// controls' greys, so that it shows where it stands and white or black text drawn on it shows) placeholder
// of a size fitting its use (menu tiles 128x96 with their caption as text area, status-bar icons 40x34,
// the dialogs' Enter button 129x40, buttons 48x48, ...); the backgrounds buttons stand on (map, workflow,
// topbar) are a lighter shade, a ticked check box a darker one. The blank
// art is made once per name and cached; like a resource, each access returns a new NLSmartBitmap (a
// copy), since callers scale, relabel and dispose what they get. Never null.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Brimeto.Notelib;

namespace Brimeto.SCS900.Resources
{
    /// <summary>The host's bitmap resources (blank placeholders).</summary>
    public static class SCS900Bitmaps
    {
        private const int MenuTileWidth = 128;
        private const int MenuTileHeight = 96;

        private static readonly Dictionary<string, Bitmap> s_art = new Dictionary<string, Bitmap>();
        private static readonly object s_lock = new object();

        /// <summary>The cached blank art of that name and size.</summary>
        private static Bitmap Art(string name, int width, int height)
        {
            return Art(name, width, height, Placeholder);
        }

        private static Bitmap Art(string name, int width, int height, Color shade)
        {
            lock (s_lock)
            {
                Bitmap art;
                // The cache is keyed by name alone in this stub. The width, height and shade only
                // count the first time a name is asked for; a later request under the same name
                // with another size or shade gets the first art.
                if (!s_art.TryGetValue(name, out art))
                {
                    art = Blank(width, height, shade);
                    s_art[name] = art;
                }
                return art;
            }
        }

        /// <summary>The placeholder's plain grey: apart from the status bar's (132,130,132) and the controls' (229,229,229).</summary>
        private static readonly Color Placeholder = Color.FromArgb(96, 96, 96);

        /// <summary>The shade of the backgrounds buttons stand on (map, workflow dialog, topbar), lighter than the rest.</summary>
        private static readonly Color Backdrop = Color.FromArgb(176, 176, 176);

        /// <summary>The ticked check box's shade, plainly darker than the unticked one's.</summary>
        private static readonly Color Ticked = Color.FromArgb(24, 24, 24);

        /// <summary>A new blank placeholder of that size: opaque plain grey, no drawing (the stand-in art is this or one of its shades).</summary>
        internal static Bitmap Blank(int width, int height)
        {
            return Blank(width, height, Placeholder);
        }

        private static Bitmap Blank(int width, int height, Color shade)
        {
            Bitmap art = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(art))
            {
                g.Clear(shade);
            }
            return art;
        }

        /// <summary>A new smart bitmap showing the cached blank art of that name.</summary>
        private static NLSmartBitmap Get(string name, int width, int height)
        {
            return Get(name, width, height, Placeholder);
        }

        private static NLSmartBitmap Get(string name, int width, int height, Color shade)
        {
            Bitmap art = Art(name, width, height, shade);
            lock (s_lock)
            {
                return new NLSmartBitmap(art, name);
            }
        }

        /// <summary>A menu tile: blank art with one text area (the caption) across its bottom.</summary>
        private static NLSmartBitmap MenuTile(string name, NLSmartString caption)
        {
            Bitmap art = Art(name, MenuTileWidth, MenuTileHeight);
            // The caption area is 2 px in from the tile's edges and 32 px high: x 2 to 126, and y
            // from 96 - 34 = 62 to 94.
            NLSmartBitmapStringInfo text = new NLSmartBitmapStringInfo(
                new Rectangle(2, MenuTileHeight - 34, MenuTileWidth - 4, 32),
                caption ?? NLSmartString.Empty,
                StringAlignment.Center,
                StringAlignment.Center,
                NLSmartBitmapStringInfo.FontSizes.Small,
                NLSmartBitmapStringInfo.TextColors.Black);
            lock (s_lock)
            {
                return new NLSmartBitmap(art, name, new NLSmartBitmapStringInfo[] { text });
            }
        }

        private static NLSmartBitmap MenuTile(string name, string caption)
        {
            return MenuTile(name, NLSmartString.FromFixedText(caption));
        }

        /// <summary>The Exit menu tile, captioned with the text given.</summary>
        public static NLSmartBitmap Exit(NLSmartString text)
        {
            return MenuTile("Exit", text);
        }

        /// <summary>The tie-slope selection menu tile, captioned with the text given.</summary>
        public static NLSmartBitmap SelectTieSlope(NLSmartString text)
        {
            return MenuTile("SelectTieSlope", text);
        }

        /// <summary>The detail-mode text label: blank art whose whole area is one text area.</summary>
        public static NLSmartBitmap DetailMode_TextLabel(NLSmartString text)
        {
            Bitmap art = Art("DetailMode_TextLabel", 64, 24);
            NLSmartBitmapStringInfo info = new NLSmartBitmapStringInfo(
                new Rectangle(0, 0, 64, 24),
                text ?? NLSmartString.Empty,
                StringAlignment.Center,
                StringAlignment.Center,
                NLSmartBitmapStringInfo.FontSizes.Small,
                NLSmartBitmapStringInfo.TextColors.Black);
            lock (s_lock)
            {
                return new NLSmartBitmap(art, "DetailMode_TextLabel", new NLSmartBitmapStringInfo[] { info });
            }
        }

        /// <summary>A menu tile with an empty caption (callers set Strings[0].StringValue).</summary>
        public static NLSmartBitmap PlaceHolder
        {
            get { return MenuTile("PlaceHolder", NLSmartString.Empty); }
        }

        #region Menu tiles

        public static NLSmartBitmap ATV3D
        {
            get { return MenuTile("ATV3D", "ATV 3D"); }
        }

        public static NLSmartBitmap About
        {
            get { return MenuTile("About", "About"); }
        }

        public static NLSmartBitmap Averaging3D
        {
            get { return MenuTile("Averaging3D", "Averaging 3D"); }
        }

        public static NLSmartBitmap Avoidance_Zones
        {
            get { return MenuTile("Avoidance_Zones", "Avoidance Zones"); }
        }

        public static NLSmartBitmap Bench_Rover
        {
            get { return MenuTile("Bench_Rover", "Bench Rover"); }
        }

        public static NLSmartBitmap BrimetoConnectedCommunity
        {
            get { return MenuTile("BrimetoConnectedCommunity", "Brimeto Connected Community"); }
        }

        public static NLSmartBitmap CatchPointMarking
        {
            get { return MenuTile("CatchPointMarking", "Catch Point Marking"); }
        }

        public static NLSmartBitmap ChangeSideSlopeValues
        {
            get { return MenuTile("ChangeSideSlopeValues", "Change Side Slope Values"); }
        }

        public static NLSmartBitmap ChangeStakeObject
        {
            get { return MenuTile("ChangeStakeObject", "Change Stake Object"); }
        }

        public static NLSmartBitmap Change_Stakeout_Elevation
        {
            get { return MenuTile("Change_Stakeout_Elevation", "Change Stakeout Elevation"); }
        }

        public static NLSmartBitmap CommunitySettings
        {
            get { return MenuTile("CommunitySettings", "Community Settings"); }
        }

        public static NLSmartBitmap CoordinateSystem
        {
            get { return MenuTile("CoordinateSystem", "Coordinate System"); }
        }

        public static NLSmartBitmap CreateStakeoutPointsArcs
        {
            get { return MenuTile("CreateStakeoutPointsArcs", "Create Stakeout Points Arcs"); }
        }

        public static NLSmartBitmap DR_Average2
        {
            get { return MenuTile("DR_Average2", "DR Average 2"); }
        }

        public static NLSmartBitmap DatumShift
        {
            get { return MenuTile("DatumShift", "Datum Shift"); }
        }

        public static NLSmartBitmap DirectReflex3D
        {
            get { return MenuTile("DirectReflex3D", "Direct Reflex 3D"); }
        }

        public static NLSmartBitmap DirectReflexOffset
        {
            get { return MenuTile("DirectReflexOffset", "Direct Reflex Offset"); }
        }

        public static NLSmartBitmap DirectReflexScanning
        {
            get { return MenuTile("DirectReflexScanning", "Direct Reflex Scanning"); }
        }

        public static NLSmartBitmap DisplayBarSettings
        {
            get { return MenuTile("DisplayBarSettings", "Display Bar Settings"); }
        }

        public static NLSmartBitmap EZLevel_GNSS
        {
            get { return MenuTile("EZLevel_GNSS", "EZ Level GNSS"); }
        }

        public static NLSmartBitmap EZLevel_UTS
        {
            get { return MenuTile("EZLevel_UTS", "EZ Level UTS"); }
        }

        public static NLSmartBitmap EditControlPoints
        {
            get { return MenuTile("EditControlPoints", "Edit Control Points"); }
        }

        public static NLSmartBitmap EnterEditStakeoutPoints
        {
            get { return MenuTile("EnterEditStakeoutPoints", "Enter Edit Stakeout Points"); }
        }

        public static NLSmartBitmap ExistingControlPoints
        {
            get { return MenuTile("ExistingControlPoints", "Existing Control Points"); }
        }

        public static NLSmartBitmap ExportDataforGCS900
        {
            get { return MenuTile("ExportDataforGCS900", "Export Datafor GCS900"); }
        }

        public static NLSmartBitmap ExportMeasuredData
        {
            get { return MenuTile("ExportMeasuredData", "Export Measured Data"); }
        }

        public static NLSmartBitmap ExportStationSetup
        {
            get { return MenuTile("ExportStationSetup", "Export Station Setup"); }
        }

        public static NLSmartBitmap FixedStation
        {
            get { return MenuTile("FixedStation", "Fixed Station"); }
        }

        public static NLSmartBitmap GPSSettings
        {
            get { return MenuTile("GPSSettings", "GPS Settings"); }
        }

        public static NLSmartBitmap GenerateSupervisorReport
        {
            get { return MenuTile("GenerateSupervisorReport", "Generate Supervisor Report"); }
        }

        public static NLSmartBitmap GradeCheckReport
        {
            get { return MenuTile("GradeCheckReport", "Grade Check Report"); }
        }

        public static NLSmartBitmap ImportExport
        {
            get { return MenuTile("ImportExport", "Import Export"); }
        }

        public static NLSmartBitmap KeyInRoad
        {
            get { return MenuTile("KeyInRoad", "Key In Road"); }
        }

        public static NLSmartBitmap LineSettings
        {
            get { return MenuTile("LineSettings", "Line Settings"); }
        }

        public static NLSmartBitmap LocationRoadwaySurface
        {
            get { return MenuTile("LocationRoadwaySurface", "Location Roadway Surface"); }
        }

        public static NLSmartBitmap Log
        {
            get { return MenuTile("Log", "Log"); }
        }

        public static NLSmartBitmap MachineControlSetup
        {
            get { return MenuTile("MachineControlSetup", "Machine Control Setup"); }
        }

        public static NLSmartBitmap MachineMeasureUp
        {
            get { return MenuTile("MachineMeasureUp", "Machine Measure Up"); }
        }

        public static NLSmartBitmap MeasureControlPoints
        {
            get { return MenuTile("MeasureControlPoints", "Measure Control Points"); }
        }

        public static NLSmartBitmap MeasureMode
        {
            get { return MenuTile("MeasureMode", "Measure Mode"); }
        }

        public static NLSmartBitmap MeasureSettings
        {
            get { return MenuTile("MeasureSettings", "Measure Settings"); }
        }

        public static NLSmartBitmap MeasureType
        {
            get { return MenuTile("MeasureType", "Measure Type"); }
        }

        public static NLSmartBitmap Menu_ChangeCheckObject
        {
            get { return MenuTile("Menu_ChangeCheckObject", "Change Check Object"); }
        }

        public static NLSmartBitmap Menu_Check
        {
            get { return MenuTile("Menu_Check", "Check"); }
        }

        public static NLSmartBitmap Menu_HeartbeatSettings
        {
            get { return MenuTile("Menu_HeartbeatSettings", "Heartbeat Settings"); }
        }

        public static NLSmartBitmap Menu_PipeInvert
        {
            get { return MenuTile("Menu_PipeInvert", "Pipe Invert"); }
        }

        public static NLSmartBitmap Menu_TopOfBell
        {
            get { return MenuTile("Menu_TopOfBell", "Top Of Bell"); }
        }

        public static NLSmartBitmap Menu_TopOfPipe
        {
            get { return MenuTile("Menu_TopOfPipe", "Top Of Pipe"); }
        }

        public static NLSmartBitmap NewControlPoints
        {
            get { return MenuTile("NewControlPoints", "New Control Points"); }
        }

        public static NLSmartBitmap NewStation
        {
            get { return MenuTile("NewStation", "New Station"); }
        }

        public static NLSmartBitmap PointManager
        {
            get { return MenuTile("PointManager", "Point Manager"); }
        }

        public static NLSmartBitmap Point_Import
        {
            get { return MenuTile("Point_Import", "Point Import"); }
        }

        public static NLSmartBitmap RandomStation
        {
            get { return MenuTile("RandomStation", "Random Station"); }
        }

        public static NLSmartBitmap Recheck_System
        {
            get { return MenuTile("Recheck_System", "Recheck System"); }
        }

        public static NLSmartBitmap ReviewAndEditData
        {
            get { return MenuTile("ReviewAndEditData", "Review And Edit Data"); }
        }

        public static NLSmartBitmap RoadSettings
        {
            get { return MenuTile("RoadSettings", "Road Settings"); }
        }

        public static NLSmartBitmap RoadwayFeature
        {
            get { return MenuTile("RoadwayFeature", "Roadway Feature"); }
        }

        public static NLSmartBitmap RoadwayFeatureOffset
        {
            get { return MenuTile("RoadwayFeatureOffset", "Roadway Feature Offset"); }
        }

        public static NLSmartBitmap SaveSurfaceAsDesign
        {
            get { return MenuTile("SaveSurfaceAsDesign", "Save Surface As Design"); }
        }

        public static NLSmartBitmap Second_Surface_2B
        {
            get { return MenuTile("Second_Surface_2B", "Second Surface 2B"); }
        }

        public static NLSmartBitmap SelectReferenceLine
        {
            get { return MenuTile("SelectReferenceLine", "Select Reference Line"); }
        }

        public static NLSmartBitmap Settings3D
        {
            get { return MenuTile("Settings3D", "Settings 3D"); }
        }

        public static NLSmartBitmap SiteCalibration
        {
            get { return MenuTile("SiteCalibration", "Site Calibration"); }
        }

        public static NLSmartBitmap SiteSettings
        {
            get { return MenuTile("SiteSettings", "Site Settings"); }
        }

        public static NLSmartBitmap SiteSettingsReview
        {
            get { return MenuTile("SiteSettingsReview", "Site Settings Review"); }
        }

        public static NLSmartBitmap StakeMethodCatchPoint
        {
            get { return MenuTile("StakeMethodCatchPoint", "Stake Method Catch Point"); }
        }

        public static NLSmartBitmap StakeMethodLine
        {
            get { return MenuTile("StakeMethodLine", "Stake Method Line"); }
        }

        public static NLSmartBitmap StakeMethodPoint
        {
            get { return MenuTile("StakeMethodPoint", "Stake Method Point"); }
        }

        public static NLSmartBitmap StakeMethodSideSlope
        {
            get { return MenuTile("StakeMethodSideSlope", "Stake Method Side Slope"); }
        }

        public static NLSmartBitmap StakeoutConstruction_Plane
        {
            get { return MenuTile("StakeoutConstruction_Plane", "Stakeout Construction Plane"); }
        }

        public static NLSmartBitmap StakeoutSettings
        {
            get { return MenuTile("StakeoutSettings", "Stakeout Settings"); }
        }

        public static NLSmartBitmap Standing3D
        {
            get { return MenuTile("Standing3D", "Standing 3D"); }
        }

        public static NLSmartBitmap Standing_TotalStation
        {
            get { return MenuTile("Standing_TotalStation", "Standing Total Station"); }
        }

        public static NLSmartBitmap Static3D
        {
            get { return MenuTile("Static3D", "Static 3D"); }
        }

        public static NLSmartBitmap StationElevation
        {
            get { return MenuTile("StationElevation", "Station Elevation"); }
        }

        public static NLSmartBitmap StationSetup
        {
            get { return MenuTile("StationSetup", "Station Setup"); }
        }

        public static NLSmartBitmap StockPileScan
        {
            get { return MenuTile("StockPileScan", "Stock Pile Scan"); }
        }

        public static NLSmartBitmap SurfaceOffset
        {
            get { return MenuTile("SurfaceOffset", "Surface Offset"); }
        }

        public static NLSmartBitmap TiltCompensation
        {
            get { return MenuTile("TiltCompensation", "Tilt Compensation"); }
        }

        public static NLSmartBitmap TotalStation
        {
            get { return MenuTile("TotalStation", "Total Station"); }
        }

        public static NLSmartBitmap TotalStationCalibration
        {
            get { return MenuTile("TotalStationCalibration", "Total Station Calibration"); }
        }

        public static NLSmartBitmap TotalStationSettings
        {
            get { return MenuTile("TotalStationSettings", "Total Station Settings"); }
        }

        public static NLSmartBitmap UtilityLocatorSetup
        {
            get { return MenuTile("UtilityLocatorSetup", "Utility Locator Setup"); }
        }

        public static NLSmartBitmap VehicleDynamicTilt3DMenuIcon
        {
            get { return MenuTile("VehicleDynamicTilt3DMenuIcon", "Vehicle Dynamic Tilt 3D"); }
        }

        public static NLSmartBitmap Vehicle_TotalStation
        {
            get { return MenuTile("Vehicle_TotalStation", "Vehicle Total Station"); }
        }

        public static NLSmartBitmap Walking3D
        {
            get { return MenuTile("Walking3D", "Walking 3D"); }
        }

        public static NLSmartBitmap Walking_TotalStation
        {
            get { return MenuTile("Walking_TotalStation", "Walking Total Station"); }
        }

        public static NLSmartBitmap eBubbleSettings
        {
            get { return MenuTile("eBubbleSettings", "E Bubble Settings"); }
        }

        public static NLSmartBitmap measure_surface
        {
            get { return MenuTile("measure_surface", "Measure Surface"); }
        }

        public static NLSmartBitmap navigate
        {
            get { return MenuTile("navigate", "Navigate"); }
        }

        public static NLSmartBitmap open_site
        {
            get { return MenuTile("open_site", "Open Site"); }
        }

        public static NLSmartBitmap stakeout
        {
            get { return MenuTile("stakeout", "Stakeout"); }
        }

        public static NLSmartBitmap system_disconnect
        {
            get { return MenuTile("system_disconnect", "System Disconnect"); }
        }

        public static NLSmartBitmap system_setup
        {
            get { return MenuTile("system_setup", "System Setup"); }
        }

        public static NLSmartBitmap volume_cogo
        {
            get { return MenuTile("volume_cogo", "Volume Cogo"); }
        }

        public static NLSmartBitmap work_orders
        {
            get { return MenuTile("work_orders", "Work Orders"); }
        }
        #endregion

        #region Status bar bitmaps

        public static NLSmartBitmap ACPower
        {
            get { return Get("ACPower", 40, 34); }
        }

        public static NLSmartBitmap Battery0
        {
            get { return Get("Battery0", 40, 34); }
        }

        public static NLSmartBitmap Battery100
        {
            get { return Get("Battery100", 40, 34); }
        }

        public static NLSmartBitmap Battery20
        {
            get { return Get("Battery20", 40, 34); }
        }

        public static NLSmartBitmap Battery40
        {
            get { return Get("Battery40", 40, 34); }
        }

        public static NLSmartBitmap Battery5
        {
            get { return Get("Battery5", 40, 34); }
        }

        public static NLSmartBitmap Battery60
        {
            get { return Get("Battery60", 40, 34); }
        }

        public static NLSmartBitmap Battery80
        {
            get { return Get("Battery80", 40, 34); }
        }

        public static NLSmartBitmap BatteryQuestion
        {
            get { return Get("BatteryQuestion", 40, 34); }
        }

        public static NLSmartBitmap CancelStatus
        {
            get { return Get("CancelStatus", 40, 34); }
        }

        public static NLSmartBitmap Close
        {
            get { return Get("Close", 40, 34); }
        }

        public static NLSmartBitmap DRScanning
        {
            get { return Get("DRScanning", 40, 34); }
        }

        public static NLSmartBitmap DR_Average2D
        {
            get { return Get("DR_Average2D", 40, 34); }
        }

        public static NLSmartBitmap Enter
        {
            get { return Get("Enter", 129, 40); }
        }

        public static NLSmartBitmap FXStatus
        {
            get { return Get("FXStatus", 40, 34); }
        }

        public static NLSmartBitmap GPS
        {
            get { return Get("GPS", 40, 34); }
        }

        public static NLSmartBitmap GPSStatusTemp
        {
            get { return Get("GPSStatusTemp", 40, 34); }
        }

        public static NLSmartBitmap GPS_noconnection
        {
            get { return Get("GPS_noconnection", 40, 34); }
        }

        public static NLSmartBitmap Home
        {
            get { return Get("Home", 40, 34); }
        }

        public static NLSmartBitmap MeasureNSL
        {
            get { return Get("MeasureNSL", 40, 34); }
        }

        public static NLSmartBitmap MeasureNSPT
        {
            get { return Get("MeasureNSPT", 40, 34); }
        }

        public static NLSmartBitmap MeasurePT
        {
            get { return Get("MeasurePT", 40, 34); }
        }

        public static NLSmartBitmap MeasureSL
        {
            get { return Get("MeasureSL", 40, 34); }
        }

        public static NLSmartBitmap NoConnection
        {
            get { return Get("NoConnection", 40, 34); }
        }

        public static NLSmartBitmap OmnistarSignal
        {
            get { return Get("OmnistarSignal", 40, 34); }
        }

        public static NLSmartBitmap OmnistarSignalDisabled
        {
            get { return Get("OmnistarSignalDisabled", 40, 34); }
        }

        public static NLSmartBitmap PipeInvert_Status
        {
            get { return Get("PipeInvert_Status", 40, 34); }
        }

        public static NLSmartBitmap Pressed_CancelStatus
        {
            get { return Get("Pressed_CancelStatus", 40, 34); }
        }

        public static NLSmartBitmap Pressed_Enter
        {
            get { return Get("Pressed_Enter", 129, 40); }
        }

        public static NLSmartBitmap RTXstatus
        {
            get { return Get("RTXstatus", 40, 34); }
        }

        public static NLSmartBitmap RTXstatusDisabled
        {
            get { return Get("RTXstatusDisabled", 40, 34); }
        }

        public static NLSmartBitmap RadioDisabled
        {
            get { return Get("RadioDisabled", 40, 34); }
        }

        public static NLSmartBitmap RemoteAssistant
        {
            get { return Get("RemoteAssistant", 40, 34); }
        }

        public static NLSmartBitmap Settings
        {
            get { return Get("Settings", 40, 34); }
        }

        public static NLSmartBitmap Signal0
        {
            get { return Get("Signal0", 40, 34); }
        }

        public static NLSmartBitmap Signal100
        {
            get { return Get("Signal100", 40, 34); }
        }

        public static NLSmartBitmap Signal25
        {
            get { return Get("Signal25", 40, 34); }
        }

        public static NLSmartBitmap Signal50
        {
            get { return Get("Signal50", 40, 34); }
        }

        public static NLSmartBitmap Signal75
        {
            get { return Get("Signal75", 40, 34); }
        }

        public static NLSmartBitmap StakeoutRoadwayCatchPoint
        {
            get { return Get("StakeoutRoadwayCatchPoint", 40, 34); }
        }

        public static NLSmartBitmap StakeoutRoadwayFeature
        {
            get { return Get("StakeoutRoadwayFeature", 40, 34); }
        }

        public static NLSmartBitmap StakeoutRoadwayLocation
        {
            get { return Get("StakeoutRoadwayLocation", 40, 34); }
        }

        public static NLSmartBitmap StakeoutSideSlopeCatchPoint
        {
            get { return Get("StakeoutSideSlopeCatchPoint", 40, 34); }
        }

        public static NLSmartBitmap StakeoutSideSlopeRefLine
        {
            get { return Get("StakeoutSideSlopeRefLine", 40, 34); }
        }

        public static NLSmartBitmap StakeoutSideSlopeSideSlope
        {
            get { return Get("StakeoutSideSlopeSideSlope", 40, 34); }
        }

        public static NLSmartBitmap Standing
        {
            get { return Get("Standing", 40, 34); }
        }

        public static NLSmartBitmap StandingPrism
        {
            get { return Get("StandingPrism", 40, 34); }
        }

        public static NLSmartBitmap Static
        {
            get { return Get("Static", 40, 34); }
        }

        public static NLSmartBitmap StaticPrism
        {
            get { return Get("StaticPrism", 40, 34); }
        }

        public static NLSmartBitmap StatusBar_Heartbeat_Active
        {
            get { return Get("StatusBar_Heartbeat_Active", 40, 34); }
        }

        public static NLSmartBitmap StatusBar_Heartbeat_Broken
        {
            get { return Get("StatusBar_Heartbeat_Broken", 40, 34); }
        }

        public static NLSmartBitmap TopOfBell_Status
        {
            get { return Get("TopOfBell_Status", 40, 34); }
        }

        public static NLSmartBitmap TopOfPipe_Status
        {
            get { return Get("TopOfPipe_Status", 40, 34); }
        }

        public static NLSmartBitmap TotalStation1
        {
            get { return Get("TotalStation1", 40, 34); }
        }

        public static NLSmartBitmap TotalStationAutolockStandard
        {
            get { return Get("TotalStationAutolockStandard", 40, 34); }
        }

        public static NLSmartBitmap TotalStationAutolockTracking
        {
            get { return Get("TotalStationAutolockTracking", 40, 34); }
        }

        public static NLSmartBitmap TotalStationDR
        {
            get { return Get("TotalStationDR", 40, 34); }
        }

        public static NLSmartBitmap TotalStationDRTarget
        {
            get { return Get("TotalStationDRTarget", 40, 34); }
        }

        public static NLSmartBitmap TotalStationDR_Tracking
        {
            get { return Get("TotalStationDR_Tracking", 40, 34); }
        }

        public static NLSmartBitmap TotalStationLaser
        {
            get { return Get("TotalStationLaser", 40, 34); }
        }

        public static NLSmartBitmap TotalStationLost
        {
            get { return Get("TotalStationLost", 40, 34); }
        }

        public static NLSmartBitmap TotalStationStandard
        {
            get { return Get("TotalStationStandard", 40, 34); }
        }

        public static NLSmartBitmap TotalStationTargetLost
        {
            get { return Get("TotalStationTargetLost", 40, 34); }
        }

        public static NLSmartBitmap TotalStationTracking
        {
            get { return Get("TotalStationTracking", 40, 34); }
        }

        public static NLSmartBitmap Vehicle
        {
            get { return Get("Vehicle", 40, 34); }
        }

        public static NLSmartBitmap VehicleDynamicTiltStatusIcon
        {
            get { return Get("VehicleDynamicTiltStatusIcon", 40, 34); }
        }

        public static NLSmartBitmap VehiclePrismSelected
        {
            get { return Get("VehiclePrismSelected", 40, 34); }
        }

        public static NLSmartBitmap WAN
        {
            get { return Get("WAN", 40, 34); }
        }

        public static NLSmartBitmap WaasSignal
        {
            get { return Get("WaasSignal", 40, 34); }
        }

        public static NLSmartBitmap WaasSignalDisabled
        {
            get { return Get("WaasSignalDisabled", 40, 34); }
        }

        public static NLSmartBitmap Walking
        {
            get { return Get("Walking", 40, 34); }
        }

        public static NLSmartBitmap WalkingPrismSelected
        {
            get { return Get("WalkingPrismSelected", 40, 34); }
        }

        public static NLSmartBitmap Wi_FiStatus
        {
            get { return Get("Wi_FiStatus", 40, 34); }
        }

        public static NLSmartBitmap Wi_FiStatusDisabled
        {
            get { return Get("Wi_FiStatusDisabled", 40, 34); }
        }

        public static NLSmartBitmap measureCtrlPt
        {
            get { return Get("measureCtrlPt", 40, 34); }
        }

        public static NLSmartBitmap radio
        {
            get { return Get("radio", 40, 34); }
        }

        public static NLSmartBitmap stakeout_fixedinterval
        {
            get { return Get("stakeout_fixedinterval", 40, 34); }
        }

        public static NLSmartBitmap stakeout_randominterval
        {
            get { return Get("stakeout_randominterval", 40, 34); }
        }

        public static NLSmartBitmap vrs
        {
            get { return Get("vrs", 40, 34); }
        }

        public static NLSmartBitmap vrsdisconnected
        {
            get { return Get("vrsdisconnected", 40, 34); }
        }
        #endregion

        #region Button bitmaps

        public static NLSmartBitmap AddPoint
        {
            get { return Get("AddPoint", 48, 48); }
        }

        public static NLSmartBitmap AimButton
        {
            get { return Get("AimButton", 48, 48); }
        }

        public static NLSmartBitmap BrowseFile
        {
            get { return Get("BrowseFile", 48, 48); }
        }

        public static NLSmartBitmap Camera
        {
            get { return Get("Camera", 48, 48); }
        }

        public static NLSmartBitmap ChangeCenterpointLocation
        {
            get { return Get("ChangeCenterpointLocation", 48, 48); }
        }

        public static NLSmartBitmap ChangeSelectedSegment
        {
            get { return Get("ChangeSelectedSegment", 48, 48); }
        }

        public static NLSmartBitmap CheckPoint
        {
            get { return Get("CheckPoint", 48, 48); }
        }

        public static NLSmartBitmap Check_Fail
        {
            get { return Get("Check_Fail", 48, 48); }
        }

        public static NLSmartBitmap Check_Pass
        {
            get { return Get("Check_Pass", 48, 48); }
        }

        public static NLSmartBitmap CloseLine
        {
            get { return Get("CloseLine", 48, 48); }
        }

        public static NLSmartBitmap CloseLine_Cogo
        {
            get { return Get("CloseLine_Cogo", 48, 48); }
        }

        public static NLSmartBitmap Cogo_Create_Arc
        {
            get { return Get("Cogo_Create_Arc", 48, 48); }
        }

        public static NLSmartBitmap Cogo_Create_Circle
        {
            get { return Get("Cogo_Create_Circle", 48, 48); }
        }

        public static NLSmartBitmap Cogo_Create_Line
        {
            get { return Get("Cogo_Create_Line", 48, 48); }
        }

        public static NLSmartBitmap Cogo_Deflection_From_LineArc
        {
            get { return Get("Cogo_Deflection_From_LineArc", 48, 48); }
        }

        public static NLSmartBitmap Cogo_Delete_Points
        {
            get { return Get("Cogo_Delete_Points", 48, 48); }
        }

        public static NLSmartBitmap Cogo_End_Points_of_LineArc
        {
            get { return Get("Cogo_End_Points_of_LineArc", 48, 48); }
        }

        public static NLSmartBitmap Cogo_Free_Point_Pick
        {
            get { return Get("Cogo_Free_Point_Pick", 48, 48); }
        }

        public static NLSmartBitmap Cogo_Key_in_Coordinates
        {
            get { return Get("Cogo_Key_in_Coordinates", 48, 48); }
        }

        public static NLSmartBitmap Cogo_Line_Intersection
        {
            get { return Get("Cogo_Line_Intersection", 48, 48); }
        }

        public static NLSmartBitmap Cogo_Line_Station_and_Offset
        {
            get { return Get("Cogo_Line_Station_and_Offset", 48, 48); }
        }

        public static NLSmartBitmap Cogo_MidPoint_of_LineArc
        {
            get { return Get("Cogo_MidPoint_of_LineArc", 48, 48); }
        }

        public static NLSmartBitmap Cogo_More
        {
            get { return Get("Cogo_More", 48, 48); }
        }

        public static NLSmartBitmap Cogo_OffsetPoints
        {
            get { return Get("Cogo_OffsetPoints", 48, 48); }
        }

        public static NLSmartBitmap Cogo_Point_in_Direction
        {
            get { return Get("Cogo_Point_in_Direction", 48, 48); }
        }

        public static NLSmartBitmap Cogo_Radius_Point
        {
            get { return Get("Cogo_Radius_Point", 48, 48); }
        }

        public static NLSmartBitmap Cogo_Subdivide_LineArc
        {
            get { return Get("Cogo_Subdivide_LineArc", 48, 48); }
        }

        public static NLSmartBitmap ComputeAngle
        {
            get { return Get("ComputeAngle", 48, 48); }
        }

        public static NLSmartBitmap ComputeArea
        {
            get { return Get("ComputeArea", 48, 48); }
        }

        public static NLSmartBitmap ComputeDistance
        {
            get { return Get("ComputeDistance", 48, 48); }
        }

        public static NLSmartBitmap ComputeDownAndOut
        {
            get { return Get("ComputeDownAndOut", 48, 48); }
        }

        public static NLSmartBitmap ComputeTotalDistance
        {
            get { return Get("ComputeTotalDistance", 48, 48); }
        }

        public static NLSmartBitmap ComputeVolume
        {
            get { return Get("ComputeVolume", 48, 48); }
        }

        public static NLSmartBitmap ContourLines
        {
            get { return Get("ContourLines", 48, 48); }
        }

        public static NLSmartBitmap Create_New_Object
        {
            get { return Get("Create_New_Object", 48, 48); }
        }

        public static NLSmartBitmap Curve_Point_Vga
        {
            get { return Get("Curve_Point_Vga", 48, 48); }
        }

        public static NLSmartBitmap DRMinMax
        {
            get { return Get("DRMinMax", 48, 48); }
        }

        public static NLSmartBitmap Define2DElevation
        {
            get { return Get("Define2DElevation", 48, 48); }
        }

        public static NLSmartBitmap DeflectionFromRoad
        {
            get { return Get("DeflectionFromRoad", 48, 48); }
        }

        public static NLSmartBitmap DeletePoint
        {
            get { return Get("DeletePoint", 48, 48); }
        }

        public static NLSmartBitmap Delete_All
        {
            get { return Get("Delete_All", 48, 48); }
        }

        public static NLSmartBitmap END_POINT3
        {
            get { return Get("END_POINT3", 48, 48); }
        }

        public static NLSmartBitmap EditPoint
        {
            get { return Get("EditPoint", 48, 48); }
        }

        public static NLSmartBitmap EditRoadway
        {
            get { return Get("EditRoadway", 48, 48); }
        }

        public static NLSmartBitmap EditTemplate
        {
            get { return Get("EditTemplate", 48, 48); }
        }

        public static NLSmartBitmap ElevationOptions
        {
            get { return Get("ElevationOptions", 48, 48); }
        }

        public static NLSmartBitmap FXL
        {
            get { return Get("FXL", 48, 48); }
        }

        public static NLSmartBitmap FxlSettings
        {
            get { return Get("FxlSettings", 48, 48); }
        }

        public static NLSmartBitmap FxlSettings1
        {
            get { return Get("FxlSettings1", 48, 48); }
        }

        public static NLSmartBitmap FxlSettingsPressed
        {
            get { return Get("FxlSettingsPressed", 48, 48); }
        }

        public static NLSmartBitmap GenericMeasure
        {
            get { return Get("GenericMeasure", 48, 48); }
        }

        public static NLSmartBitmap HelpButton
        {
            get { return Get("HelpButton", 48, 48); }
        }

        public static NLSmartBitmap LINE1_RED
        {
            get { return Get("LINE1_RED", 48, 48); }
        }

        public static NLSmartBitmap LINE2_BLUE
        {
            get { return Get("LINE2_BLUE", 48, 48); }
        }

        public static NLSmartBitmap LINE_BLUE
        {
            get { return Get("LINE_BLUE", 48, 48); }
        }

        public static NLSmartBitmap LineSettingsBtn
        {
            get { return Get("LineSettingsBtn", 48, 48); }
        }

        public static NLSmartBitmap List
        {
            get { return Get("List", 48, 48); }
        }

        public static NLSmartBitmap MeasurePoint
        {
            get { return Get("MeasurePoint", 48, 48); }
        }

        public static NLSmartBitmap Measure_Record
        {
            get { return Get("Measure_Record", 48, 48); }
        }

        public static NLSmartBitmap Measure_Stop
        {
            get { return Get("Measure_Stop", 48, 48); }
        }

        public static NLSmartBitmap MiniStakeout
        {
            get { return Get("MiniStakeout", 48, 48); }
        }

        public static NLSmartBitmap MiniTsMeasure
        {
            get { return Get("MiniTsMeasure", 48, 48); }
        }

        public static NLSmartBitmap New_Line
        {
            get { return Get("New_Line", 48, 48); }
        }

        public static NLSmartBitmap OffsetStakeLoc
        {
            get { return Get("OffsetStakeLoc", 48, 48); }
        }

        public static NLSmartBitmap Offset_Line
        {
            get { return Get("Offset_Line", 48, 48); }
        }

        public static NLSmartBitmap Offset_Point
        {
            get { return Get("Offset_Point", 48, 48); }
        }

        public static NLSmartBitmap Offset_Point_Setting
        {
            get { return Get("Offset_Point_Setting", 48, 48); }
        }

        public static NLSmartBitmap PointSearch
        {
            get { return Get("PointSearch", 48, 48); }
        }

        public static NLSmartBitmap QuickRelease
        {
            get { return Get("QuickRelease", 48, 48); }
        }

        public static NLSmartBitmap ReMeasureTraverse
        {
            get { return Get("ReMeasureTraverse", 48, 48); }
        }

        public static NLSmartBitmap Reset
        {
            get { return Get("Reset", 48, 48); }
        }

        public static NLSmartBitmap ReverseLineDirection
        {
            get { return Get("ReverseLineDirection", 48, 48); }
        }

        public static NLSmartBitmap RoadSettingsBtn
        {
            get { return Get("RoadSettingsBtn", 48, 48); }
        }

        public static NLSmartBitmap RoadStationAndOffset
        {
            get { return Get("RoadStationAndOffset", 48, 48); }
        }

        public static NLSmartBitmap RoadTemplateChangeToLeftRoadSide
        {
            get { return Get("RoadTemplateChangeToLeftRoadSide", 48, 48); }
        }

        public static NLSmartBitmap RoadTemplateCopyRoadRightSide
        {
            get { return Get("RoadTemplateCopyRoadRightSide", 48, 48); }
        }

        public static NLSmartBitmap RoadTemplateCopyRoadSide
        {
            get { return Get("RoadTemplateCopyRoadSide", 48, 48); }
        }

        public static NLSmartBitmap RoadTemplateCutSlope
        {
            get { return Get("RoadTemplateCutSlope", 48, 48); }
        }

        public static NLSmartBitmap RoadTemplateDeleteNode
        {
            get { return Get("RoadTemplateDeleteNode", 48, 48); }
        }

        public static NLSmartBitmap RoadTemplateDeleteTemplate
        {
            get { return Get("RoadTemplateDeleteTemplate", 48, 48); }
        }

        public static NLSmartBitmap RoadTemplateExportTemplate
        {
            get { return Get("RoadTemplateExportTemplate", 48, 48); }
        }

        public static NLSmartBitmap RoadTemplateFillSlope
        {
            get { return Get("RoadTemplateFillSlope", 48, 48); }
        }

        public static NLSmartBitmap RoadTemplateHoriOffset
        {
            get { return Get("RoadTemplateHoriOffset", 48, 48); }
        }

        public static NLSmartBitmap RoadTemplateImportTemplate
        {
            get { return Get("RoadTemplateImportTemplate", 48, 48); }
        }

        public static NLSmartBitmap RoadTemplateInsertNode
        {
            get { return Get("RoadTemplateInsertNode", 48, 48); }
        }

        public static NLSmartBitmap RoadTemplateVertOffset
        {
            get { return Get("RoadTemplateVertOffset", 48, 48); }
        }

        public static NLSmartBitmap RotateLeft
        {
            get { return Get("RotateLeft", 48, 48); }
        }

        public static NLSmartBitmap RotateRight
        {
            get { return Get("RotateRight", 48, 48); }
        }

        public static NLSmartBitmap START_POINT3
        {
            get { return Get("START_POINT3", 48, 48); }
        }

        public static NLSmartBitmap SelectEndPointOfFirstLine
        {
            get { return Get("SelectEndPointOfFirstLine", 48, 48); }
        }

        public static NLSmartBitmap SelectEndPointOfFirstLine_Pressed
        {
            get { return Get("SelectEndPointOfFirstLine_Pressed", 48, 48); }
        }

        public static NLSmartBitmap SelectEndPointOfSecondLine
        {
            get { return Get("SelectEndPointOfSecondLine", 48, 48); }
        }

        public static NLSmartBitmap SelectEndPointOfSecondLine_Pressed
        {
            get { return Get("SelectEndPointOfSecondLine_Pressed", 48, 48); }
        }

        public static NLSmartBitmap SelectExistingLine
        {
            get { return Get("SelectExistingLine", 48, 48); }
        }

        public static NLSmartBitmap SelectFirstLineSegment
        {
            get { return Get("SelectFirstLineSegment", 48, 48); }
        }

        public static NLSmartBitmap SelectFirstLineSegment_Pressed
        {
            get { return Get("SelectFirstLineSegment_Pressed", 48, 48); }
        }

        public static NLSmartBitmap SelectFirstPoint
        {
            get { return Get("SelectFirstPoint", 48, 48); }
        }

        public static NLSmartBitmap SelectFirstPoint_Pressed
        {
            get { return Get("SelectFirstPoint_Pressed", 48, 48); }
        }

        public static NLSmartBitmap SelectFromMap
        {
            get { return Get("SelectFromMap", 48, 48); }
        }

        public static NLSmartBitmap SelectSecondLineSegment
        {
            get { return Get("SelectSecondLineSegment", 48, 48); }
        }

        public static NLSmartBitmap SelectSecondLineSegment_Pressed
        {
            get { return Get("SelectSecondLineSegment_Pressed", 48, 48); }
        }

        public static NLSmartBitmap SelectSecondPoint
        {
            get { return Get("SelectSecondPoint", 48, 48); }
        }

        public static NLSmartBitmap SelectSecondPoint_Pressed
        {
            get { return Get("SelectSecondPoint_Pressed", 48, 48); }
        }

        public static NLSmartBitmap SelectStartPointOfFirstLine
        {
            get { return Get("SelectStartPointOfFirstLine", 48, 48); }
        }

        public static NLSmartBitmap SelectStartPointOfFirstLine_Pressed
        {
            get { return Get("SelectStartPointOfFirstLine_Pressed", 48, 48); }
        }

        public static NLSmartBitmap SelectStartPointOfSecondLine
        {
            get { return Get("SelectStartPointOfSecondLine", 48, 48); }
        }

        public static NLSmartBitmap SelectStartPointOfSecondLine_Pressed
        {
            get { return Get("SelectStartPointOfSecondLine_Pressed", 48, 48); }
        }

        public static NLSmartBitmap SelectThirdPoint
        {
            get { return Get("SelectThirdPoint", 48, 48); }
        }

        public static NLSmartBitmap SelectThirdPoint_Pressed
        {
            get { return Get("SelectThirdPoint_Pressed", 48, 48); }
        }

        public static NLSmartBitmap SettingsTopBar
        {
            get { return Get("SettingsTopBar", 48, 48); }
        }

        public static NLSmartBitmap StakeoutPlane
        {
            get { return Get("StakeoutPlane", 48, 48); }
        }

        public static NLSmartBitmap SwitchToPlanViewBtn
        {
            get { return Get("SwitchToPlanViewBtn", 48, 48); }
        }

        public static NLSmartBitmap SwitchToVProfileViewBtn
        {
            get { return Get("SwitchToVProfileViewBtn", 48, 48); }
        }

        public static NLSmartBitmap SwitchToXSectionViewBtn
        {
            get { return Get("SwitchToXSectionViewBtn", 48, 48); }
        }

        public static NLSmartBitmap SwitchVProfileToPlanViewBtn
        {
            get { return Get("SwitchVProfileToPlanViewBtn", 48, 48); }
        }

        public static NLSmartBitmap ThreeDimensionalView
        {
            get { return Get("ThreeDimensionalView", 48, 48); }
        }

        public static NLSmartBitmap Undo
        {
            get { return Get("Undo", 48, 48); }
        }

        public static NLSmartBitmap UndoAtLeftBar
        {
            get { return Get("UndoAtLeftBar", 48, 48); }
        }

        public static NLSmartBitmap UpTemplate
        {
            get { return Get("UpTemplate", 48, 48); }
        }

        public static NLSmartBitmap UpTemplateDisabled
        {
            get { return Get("UpTemplateDisabled", 48, 48); }
        }

        public static NLSmartBitmap ViewPhoto_vga
        {
            get { return Get("ViewPhoto_vga", 48, 48); }
        }

        public static NLSmartBitmap WorkflowSettings_vga
        {
            get { return Get("WorkflowSettings_vga", 48, 48); }
        }

        public static NLSmartBitmap ZoomBlank
        {
            get { return Get("ZoomBlank", 48, 48); }
        }

        public static NLSmartBitmap ZoomHere
        {
            get { return Get("ZoomHere", 48, 48); }
        }

        public static NLSmartBitmap autolock
        {
            get { return Get("autolock", 48, 48); }
        }

        public static NLSmartBitmap autolock_gray_vga
        {
            get { return Get("autolock_gray_vga", 48, 48); }
        }

        public static NLSmartBitmap changetie_vga
        {
            get { return Get("changetie_vga", 48, 48); }
        }

        public static NLSmartBitmap downtemplate
        {
            get { return Get("downtemplate", 48, 48); }
        }

        public static NLSmartBitmap downtemplateDisabled
        {
            get { return Get("downtemplateDisabled", 48, 48); }
        }

        public static NLSmartBitmap dr
        {
            get { return Get("dr", 48, 48); }
        }

        public static NLSmartBitmap dr_gray_vga
        {
            get { return Get("dr_gray_vga", 48, 48); }
        }

        public static NLSmartBitmap edm
        {
            get { return Get("edm", 48, 48); }
        }

        public static NLSmartBitmap edm_gray_vga
        {
            get { return Get("edm_gray_vga", 48, 48); }
        }

        public static NLSmartBitmap elevel
        {
            get { return Get("elevel", 48, 48); }
        }

        public static NLSmartBitmap elevel_gray_vga
        {
            get { return Get("elevel_gray_vga", 48, 48); }
        }

        public static NLSmartBitmap joystick_gray
        {
            get { return Get("joystick_gray", 48, 48); }
        }

        public static NLSmartBitmap laser
        {
            get { return Get("laser", 48, 48); }
        }

        public static NLSmartBitmap laser_gray_vga
        {
            get { return Get("laser_gray_vga", 48, 48); }
        }

        public static NLSmartBitmap line_voffset
        {
            get { return Get("line_voffset", 48, 48); }
        }

        public static NLSmartBitmap search
        {
            get { return Get("search", 48, 48); }
        }

        public static NLSmartBitmap search_gray_vga
        {
            get { return Get("search_gray_vga", 48, 48); }
        }

        public static NLSmartBitmap selectEditFeature
        {
            get { return Get("selectEditFeature", 48, 48); }
        }

        public static NLSmartBitmap show_menu
        {
            get { return Get("show_menu", 48, 48); }
        }

        public static NLSmartBitmap stakeout_location
        {
            get { return Get("stakeout_location", 48, 48); }
        }

        public static NLSmartBitmap tracklight
        {
            get { return Get("tracklight", 48, 48); }
        }

        public static NLSmartBitmap tracklight_gray_vga
        {
            get { return Get("tracklight_gray_vga", 48, 48); }
        }

        public static NLSmartBitmap turn_to
        {
            get { return Get("turn_to", 48, 48); }
        }

        public static NLSmartBitmap turn_to_gray_vga
        {
            get { return Get("turn_to_gray_vga", 48, 48); }
        }

        public static NLSmartBitmap zoom_all
        {
            get { return Get("zoom_all", 48, 48); }
        }

        public static NLSmartBitmap zoom_in
        {
            get { return Get("zoom_in", 48, 48); }
        }

        public static NLSmartBitmap zoom_out
        {
            get { return Get("zoom_out", 48, 48); }
        }

        public static NLSmartBitmap zoom_setting
        {
            get { return Get("zoom_setting", 48, 48); }
        }

        public static NLSmartBitmap zoom_window
        {
            get { return Get("zoom_window", 48, 48); }
        }
        #endregion

        #region Prism, antenna and design-type bitmaps

        public static NLSmartBitmap AD360_Target
        {
            get { return Get("AD360_Target", 64, 64); }
        }

        public static NLSmartBitmap AMP
        {
            get { return Get("AMP", 64, 64); }
        }

        public static NLSmartBitmap AMT
        {
            get { return Get("AMT", 64, 64); }
        }

        public static NLSmartBitmap BrimetoTraversePrism
        {
            get { return Get("BrimetoTraversePrism", 64, 64); }
        }

        public static NLSmartBitmap CustomPrism
        {
            get { return Get("CustomPrism", 64, 64); }
        }

        public static NLSmartBitmap DesignType_NoDesign
        {
            get { return Get("DesignType_NoDesign", 64, 64); }
        }

        public static NLSmartBitmap DesignType_RoadDesign
        {
            get { return Get("DesignType_RoadDesign", 64, 64); }
        }

        public static NLSmartBitmap DesignType_StakeoutDesign
        {
            get { return Get("DesignType_StakeoutDesign", 64, 64); }
        }

        public static NLSmartBitmap DesignType_SurfaceDesign
        {
            get { return Get("DesignType_SurfaceDesign", 64, 64); }
        }

        public static NLSmartBitmap DesignType_TunnelDesign
        {
            get { return Get("DesignType_TunnelDesign", 64, 64); }
        }

        public static NLSmartBitmap DesignType_VclDesign
        {
            get { return Get("DesignType_VclDesign", 64, 64); }
        }

        public static NLSmartBitmap GA830
        {
            get { return Get("GA830", 64, 64); }
        }

        public static NLSmartBitmap Leica360
        {
            get { return Get("Leica360", 64, 64); }
        }

        public static NLSmartBitmap LeicaCircular
        {
            get { return Get("LeicaCircular", 64, 64); }
        }

        public static NLSmartBitmap LeicaHDS
        {
            get { return Get("LeicaHDS", 64, 64); }
        }

        public static NLSmartBitmap LeicaMini
        {
            get { return Get("LeicaMini", 64, 64); }
        }

        public static NLSmartBitmap LeicaMini360
        {
            get { return Get("LeicaMini360", 64, 64); }
        }

        public static NLSmartBitmap LeicaRefl
        {
            get { return Get("LeicaRefl", 64, 64); }
        }

        public static NLSmartBitmap Lighthouse_target
        {
            get { return Get("Lighthouse_target", 64, 64); }
        }

        public static NLSmartBitmap MT900_Target
        {
            get { return Get("MT900_Target", 64, 64); }
        }

        public static NLSmartBitmap MastMeasureupTool
        {
            get { return Get("MastMeasureupTool", 64, 64); }
        }

        public static NLSmartBitmap MeasureupTool
        {
            get { return Get("MeasureupTool", 64, 64); }
        }

        public static NLSmartBitmap NormalPrism
        {
            get { return Get("NormalPrism", 64, 64); }
        }

        public static NLSmartBitmap _27947_00_MicroCenteredwGP_
        {
            get { return Get("_27947_00_MicroCenteredwGP_", 64, 64); }
        }

        public static NLSmartBitmap _33429_00_MicroCentered_
        {
            get { return Get("_33429_00_MicroCentered_", 64, 64); }
        }

        public static NLSmartBitmap _360
        {
            get { return Get("_360", 64, 64); }
        }

        public static NLSmartBitmap _360ID
        {
            get { return Get("_360ID", 64, 64); }
        }

        public static NLSmartBitmap _36569_00__13_inch_MC_GP_
        {
            get { return Get("_36569_00__13_inch_MC_GP_", 64, 64); }
        }

        public static NLSmartBitmap _39105_00__Zephyr_
        {
            get { return Get("_39105_00__Zephyr_", 64, 64); }
        }

        public static NLSmartBitmap _41249_00__Zephyr_Geo_
        {
            get { return Get("_41249_00__Zephyr_Geo_", 64, 64); }
        }

        public static NLSmartBitmap acrylic_target
        {
            get { return Get("acrylic_target", 64, 64); }
        }

        public static NLSmartBitmap backsightprism
        {
            get { return Get("backsightprism", 64, 64); }
        }

        public static NLSmartBitmap ga530
        {
            get { return Get("ga530", 64, 64); }
        }

        public static NLSmartBitmap ga810
        {
            get { return Get("ga810", 64, 64); }
        }

        public static NLSmartBitmap joystick
        {
            get { return Get("joystick", 64, 64); }
        }

        public static NLSmartBitmap rmt602
        {
            get { return Get("rmt602", 64, 64); }
        }

        public static NLSmartBitmap rmt602_tiltable
        {
            get { return Get("rmt602_tiltable", 64, 64); }
        }

        public static NLSmartBitmap rmt606
        {
            get { return Get("rmt606", 64, 64); }
        }

        public static NLSmartBitmap rmtslr
        {
            get { return Get("rmtslr", 64, 64); }
        }

        public static NLSmartBitmap rmtslr_tiltable
        {
            get { return Get("rmtslr_tiltable", 64, 64); }
        }

        public static NLSmartBitmap rmtsmc
        {
            get { return Get("rmtsmc", 64, 64); }
        }

        public static NLSmartBitmap zephyr2rugged
        {
            get { return Get("zephyr2rugged", 64, 64); }
        }

        public static NLSmartBitmap zephyr3rugged
        {
            get { return Get("zephyr3rugged", 64, 64); }
        }

        public static NLSmartBitmap zephyr_m2
        {
            get { return Get("zephyr_m2", 64, 64); }
        }

        public static NLSmartBitmap zephyrgeo_m2
        {
            get { return Get("zephyrgeo_m2", 64, 64); }
        }
        #endregion

        #region Detail mode bitmaps

        public static NLSmartBitmap DetailMode_Down
        {
            get { return Get("DetailMode_Down", 32, 32); }
        }

        public static NLSmartBitmap DetailMode_DownLeft
        {
            get { return Get("DetailMode_DownLeft", 32, 32); }
        }

        public static NLSmartBitmap DetailMode_DownLeft_Dot
        {
            get { return Get("DetailMode_DownLeft_Dot", 32, 32); }
        }

        public static NLSmartBitmap DetailMode_Down_Dot
        {
            get { return Get("DetailMode_Down_Dot", 32, 32); }
        }

        public static NLSmartBitmap DetailMode_Left
        {
            get { return Get("DetailMode_Left", 32, 32); }
        }

        public static NLSmartBitmap DetailMode_LeftUp
        {
            get { return Get("DetailMode_LeftUp", 32, 32); }
        }

        public static NLSmartBitmap DetailMode_LeftUp_Dot
        {
            get { return Get("DetailMode_LeftUp_Dot", 32, 32); }
        }

        public static NLSmartBitmap DetailMode_Left_Dot
        {
            get { return Get("DetailMode_Left_Dot", 32, 32); }
        }

        public static NLSmartBitmap DetailMode_Right
        {
            get { return Get("DetailMode_Right", 32, 32); }
        }

        public static NLSmartBitmap DetailMode_RightDown
        {
            get { return Get("DetailMode_RightDown", 32, 32); }
        }

        public static NLSmartBitmap DetailMode_RightDown_Dot
        {
            get { return Get("DetailMode_RightDown_Dot", 32, 32); }
        }

        public static NLSmartBitmap DetailMode_Right_Dot
        {
            get { return Get("DetailMode_Right_Dot", 32, 32); }
        }

        public static NLSmartBitmap DetailMode_Up
        {
            get { return Get("DetailMode_Up", 32, 32); }
        }

        public static NLSmartBitmap DetailMode_UpRight
        {
            get { return Get("DetailMode_UpRight", 32, 32); }
        }

        public static NLSmartBitmap DetailMode_UpRight_Dot
        {
            get { return Get("DetailMode_UpRight_Dot", 32, 32); }
        }

        public static NLSmartBitmap DetailMode_Up_Dot
        {
            get { return Get("DetailMode_Up_Dot", 32, 32); }
        }
        #endregion

        #region Special bitmaps

        public static NLSmartBitmap AntennaHeight
        {
            get { return Get("AntennaHeight", 120, 90); }
        }

        public static NLSmartBitmap AntennaQRHeight
        {
            get { return Get("AntennaQRHeight", 120, 90); }
        }

        public static NLSmartBitmap BackgroundSelected
        {
            get { return Get("BackgroundSelected", 128, 96); }
        }

        public static NLSmartBitmap DRStanding
        {
            get { return Get("DRStanding", 32, 32); }
        }

        public static NLSmartBitmap Datagrid_Checked
        {
            get { return Get("Datagrid_Checked", 16, 16, Ticked); }
        }

        public static NLSmartBitmap Datagrid_Unchecked
        {
            get { return Get("Datagrid_Unchecked", 16, 16); }
        }

        public static NLSmartBitmap DownArrow
        {
            get { return Get("DownArrow", 48, 32); }
        }

        public static NLSmartBitmap DropDownArrow
        {
            get { return Get("DropDownArrow", 16, 16); }
        }

        public static NLSmartBitmap DropDownArrow_Highlighted
        {
            get { return Get("DropDownArrow_Highlighted", 16, 16); }
        }

        public static NLSmartBitmap E_BubbleGreen
        {
            get { return Get("E_BubbleGreen", 16, 16); }
        }

        public static NLSmartBitmap E_BubbleRed
        {
            get { return Get("E_BubbleRed", 16, 16); }
        }

        public static NLSmartBitmap HorizontalBar
        {
            get { return Get("HorizontalBar", 120, 24); }
        }

        public static NLSmartBitmap InstrumentLocation
        {
            get { return Get("InstrumentLocation", 32, 32); }
        }

        public static NLSmartBitmap Joystick1
        {
            get { return Get("Joystick1", 120, 120); }
        }

        public static NLSmartBitmap Joystick_Down
        {
            get { return Get("Joystick_Down", 120, 120); }
        }

        public static NLSmartBitmap Joystick_Left
        {
            get { return Get("Joystick_Left", 120, 120); }
        }

        public static NLSmartBitmap Joystick_Right
        {
            get { return Get("Joystick_Right", 120, 120); }
        }

        public static NLSmartBitmap Joystick_Up
        {
            get { return Get("Joystick_Up", 120, 120); }
        }

        public static NLSmartBitmap JunctionBoxConnect_1
        {
            get { return Get("JunctionBoxConnect_1", 120, 90); }
        }

        public static NLSmartBitmap JunctionBoxConnect_2
        {
            get { return Get("JunctionBoxConnect_2", 120, 90); }
        }

        public static NLSmartBitmap LevelBackground
        {
            get { return Get("LevelBackground", 100, 100); }
        }

        public static NLSmartBitmap LevelBubbleGreen
        {
            get { return Get("LevelBubbleGreen", 16, 16); }
        }

        public static NLSmartBitmap LevelBubbleGreenSighting
        {
            get { return Get("LevelBubbleGreenSighting", 16, 16); }
        }

        public static NLSmartBitmap LevelBubbleGreenTrunnioning
        {
            get { return Get("LevelBubbleGreenTrunnioning", 16, 16); }
        }

        public static NLSmartBitmap LevelForeground
        {
            get { return Get("LevelForeground", 100, 100); }
        }

        public static NLSmartBitmap MapBackground
        {
            get { return Get("MapBackground", 640, 480, Backdrop); }
        }

        public static NLSmartBitmap MenuBackground
        {
            get { return Get("MenuBackground", 128, 96); }
        }

        public static NLSmartBitmap MenuBackgroundPress
        {
            get { return Get("MenuBackgroundPress", 128, 96); }
        }

        public static NLSmartBitmap Minus
        {
            get { return Get("Minus", 16, 16); }
        }

        public static NLSmartBitmap Minus_icon
        {
            get { return Get("Minus_icon", 32, 32); }
        }

        public static NLSmartBitmap OffsetDown
        {
            get { return Get("OffsetDown", 32, 32); }
        }

        public static NLSmartBitmap OffsetDownSurface
        {
            get { return Get("OffsetDownSurface", 32, 32); }
        }

        public static NLSmartBitmap Offsetleft
        {
            get { return Get("Offsetleft", 32, 32); }
        }

        public static NLSmartBitmap Offsetright
        {
            get { return Get("Offsetright", 32, 32); }
        }

        public static NLSmartBitmap Offsetup
        {
            get { return Get("Offsetup", 32, 32); }
        }

        public static NLSmartBitmap OffsetupSurface
        {
            get { return Get("OffsetupSurface", 32, 32); }
        }

        public static NLSmartBitmap Plus
        {
            get { return Get("Plus", 16, 16); }
        }

        public static NLSmartBitmap PlusMinusButton
        {
            get { return Get("PlusMinusButton", 32, 32); }
        }

        public static NLSmartBitmap PlusMinusButton_Pressed
        {
            get { return Get("PlusMinusButton_Pressed", 32, 32); }
        }

        public static NLSmartBitmap Plus_icon
        {
            get { return Get("Plus_icon", 32, 32); }
        }

        public static NLSmartBitmap Pressed_Minus_icon
        {
            get { return Get("Pressed_Minus_icon", 32, 32); }
        }

        public static NLSmartBitmap Pressed_Plus_icon
        {
            get { return Get("Pressed_Plus_icon", 32, 32); }
        }

        public static NLSmartBitmap Scalebar
        {
            get { return Get("Scalebar", 100, 10); }
        }

        public static NLSmartBitmap SideBarBottomBoarder
        {
            get { return Get("SideBarBottomBoarder", 100, 4); }
        }

        public static NLSmartBitmap SideBarLeftBoarder
        {
            get { return Get("SideBarLeftBoarder", 4, 400); }
        }

        public static NLSmartBitmap SideBarRightBoarder
        {
            get { return Get("SideBarRightBoarder", 4, 400); }
        }

        public static NLSmartBitmap SidebarDivider
        {
            get { return Get("SidebarDivider", 100, 2); }
        }

        public static NLSmartBitmap SidebarDivider1
        {
            get { return Get("SidebarDivider1", 100, 2); }
        }

        public static NLSmartBitmap SightingBackground
        {
            get { return Get("SightingBackground", 100, 24); }
        }

        public static NLSmartBitmap SightingForeground
        {
            get { return Get("SightingForeground", 100, 24); }
        }

        public static NLSmartBitmap TabLeftArrow
        {
            get { return Get("TabLeftArrow", 16, 24); }
        }

        public static NLSmartBitmap TabRightArrow
        {
            get { return Get("TabRightArrow", 16, 24); }
        }

        public static NLSmartBitmap Target
        {
            get { return Get("Target", 32, 32); }
        }

        public static NLSmartBitmap TargetHeight
        {
            get { return Get("TargetHeight", 120, 90); }
        }

        public static NLSmartBitmap ToolBarBacground
        {
            get { return Get("ToolBarBacground", 640, 48, Backdrop); }
        }

        public static NLSmartBitmap TopbarDivider
        {
            get { return Get("TopbarDivider", 2, 30); }
        }

        public static NLSmartBitmap TopbarLeftArrow
        {
            get { return Get("TopbarLeftArrow", 16, 30); }
        }

        public static NLSmartBitmap TopbarRightArrow
        {
            get { return Get("TopbarRightArrow", 16, 30); }
        }

        public static NLSmartBitmap TrunnionBackground
        {
            get { return Get("TrunnionBackground", 24, 100); }
        }

        public static NLSmartBitmap TrunnionForeground
        {
            get { return Get("TrunnionForeground", 24, 100); }
        }

        public static NLSmartBitmap TsStandingman
        {
            get { return Get("TsStandingman", 32, 32); }
        }

        public static NLSmartBitmap TsWalkingman
        {
            get { return Get("TsWalkingman", 32, 32); }
        }

        public static NLSmartBitmap UpArrow
        {
            get { return Get("UpArrow", 48, 32); }
        }

        public static NLSmartBitmap VerticalBar
        {
            get { return Get("VerticalBar", 24, 120); }
        }

        public static NLSmartBitmap WorkflowBackground
        {
            get { return Get("WorkflowBackground", 640, 480, Backdrop); }
        }

        public static NLSmartBitmap car
        {
            get { return Get("car", 32, 32); }
        }

        public static NLSmartBitmap centerline
        {
            get { return Get("centerline", 16, 16); }
        }

        public static NLSmartBitmap combobox_linkbutton
        {
            get { return Get("combobox_linkbutton", 24, 24); }
        }

        public static NLSmartBitmap datagrid_checked_gray
        {
            get { return Get("datagrid_checked_gray", 16, 16, Ticked); }
        }

        public static NLSmartBitmap datagrid_unchecked_gray
        {
            get { return Get("datagrid_unchecked_gray", 16, 16); }
        }

        public static NLSmartBitmap eBubbleMinIcon
        {
            get { return Get("eBubbleMinIcon", 32, 32); }
        }

        public static NLSmartBitmap fxl_ListImg
        {
            get { return Get("fxl_ListImg", 400, 25); }
        }

        public static NLSmartBitmap list_collapse
        {
            get { return Get("list_collapse", 16, 16); }
        }

        public static NLSmartBitmap list_expand
        {
            get { return Get("list_expand", 16, 16); }
        }

        public static NLSmartBitmap list_warning
        {
            get { return Get("list_warning", 16, 16); }
        }

        public static NLSmartBitmap offset_down
        {
            get { return Get("offset_down", 32, 32); }
        }

        public static NLSmartBitmap offset_up
        {
            get { return Get("offset_up", 32, 32); }
        }

        public static NLSmartBitmap percentageInspection
        {
            get { return Get("percentageInspection", 64, 24); }
        }

        public static NLSmartBitmap progressbar_background
        {
            get { return Get("progressbar_background", 300, 20); }
        }

        public static NLSmartBitmap progressbar_foreground
        {
            get { return Get("progressbar_foreground", 300, 20); }
        }

        public static NLSmartBitmap progressbar_overlay
        {
            get { return Get("progressbar_overlay", 300, 20); }
        }

        public static NLSmartBitmap searchFilePictureBox
        {
            get { return Get("searchFilePictureBox", 40, 40); }
        }

        public static NLSmartBitmap standingman
        {
            get { return Get("standingman", 32, 32); }
        }

        public static NLSmartBitmap staticMode
        {
            get { return Get("staticMode", 32, 32); }
        }

        public static NLSmartBitmap upLevelPictureBox
        {
            get { return Get("upLevelPictureBox", 40, 40); }
        }

        public static NLSmartBitmap walkingman
        {
            get { return Get("walkingman", 32, 32); }
        }

        public static NLSmartBitmap workflow_divider
        {
            get { return Get("workflow_divider", 640, 2); }
        }

        /// <summary>The sky plot's north marker (top left of the plot).</summary>
        public static NLSmartBitmap SkyPlotNorth
        {
            get { return Get("SkyPlotNorth", 12, 16); }
        }
        #endregion
    }
}
