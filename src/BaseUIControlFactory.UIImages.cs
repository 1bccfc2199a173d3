/*
 * Fills the UI image cache by registering one bitmap from SCS900Bitmaps under each of the decimal
 * string keys "0" through "99". InitUIImages first calls UISettings.InitCacheImages and then makes
 * 100 CacheBitmap calls in twenty blocks of five. Each key appears exactly once, but the blocks
 * are not in numeric order and some keys inside a block are out of sequence. Most entries pass a
 * static bitmap resource. A few build the image by passing a string argument to a bitmap method.
 * Any code that looks an image up must use the same key string that is written here.
 */
using Brimeto.Notelib;
using Brimeto.SCS900.Resources;

namespace Brimeto.SCS900.UI.VGA
{
    public partial class BaseUIControlFactory : IGCUIFactory
    {
        /// <summary>
        /// Keys are plain strings, so "05" and "5" would be different keys. Every key in this table
        /// is written without leading zeros, and a lookup must match that form exactly.
        /// </summary>
        public void InitUIImages()
        {
            // This runs before the first CacheBitmap, so the cache preparation done by UISettings
            // comes before every registration below.
            UISettings.InitCacheImages();

            // This block holds keys "79" to "83". The same measure_surface bitmap is registered
            // again under "99" a few lines down, so two keys resolve to one image.
            CacheBitmap("79", SCS900Bitmaps.About);
            CacheBitmap("80", SCS900Bitmaps.work_orders);
            CacheBitmap("81", SCS900Bitmaps.open_site);
            CacheBitmap("82", SCS900Bitmaps.SiteSettingsReview);
            CacheBitmap("83", SCS900Bitmaps.measure_surface);

            // Key "99" heads a block whose other keys are "77", "76", "78" and "55", so it cannot
            // be found by looking near "98".
            CacheBitmap("99", SCS900Bitmaps.measure_surface);
            CacheBitmap("77", SCS900Bitmaps.MachineMeasureUp);
            CacheBitmap("76", SCS900Bitmaps.stakeout);
            CacheBitmap("78", SCS900Bitmaps.volume_cogo);
            // The Exit image is built from the literal text "Exit", wrapped by
            // NLSmartString.FromFixedText, rather than from an SCS900Strings entry.
            CacheBitmap("55", SCS900Bitmaps.Exit((NLSmartString)NLSmartString.FromFixedText("Exit")));

            CacheBitmap("40", SCS900Bitmaps.system_setup);
            CacheBitmap("41", SCS900Bitmaps.system_disconnect);
            CacheBitmap("42", SCS900Bitmaps.ChangeStakeObject);
            CacheBitmap("43", SCS900Bitmaps.DisplayBarSettings);
            CacheBitmap("44", SCS900Bitmaps.ImportExport);

            CacheBitmap("30", SCS900Bitmaps.Log);
            CacheBitmap("31", SCS900Bitmaps.StakeoutSettings);
            CacheBitmap("32", SCS900Bitmaps.BrimetoConnectedCommunity);
            CacheBitmap("33", SCS900Bitmaps.GPSSettings);
            CacheBitmap("34", SCS900Bitmaps.SaveSurfaceAsDesign);

            CacheBitmap("15", SCS900Bitmaps.GradeCheckReport);
            CacheBitmap("16", SCS900Bitmaps.NewStation);
            CacheBitmap("17", SCS900Bitmaps.Menu_HeartbeatSettings);
            CacheBitmap("18", SCS900Bitmaps.ExportDataforGCS900);
            CacheBitmap("19", SCS900Bitmaps.Menu_Check);

            CacheBitmap("89", SCS900Bitmaps.Menu_PipeInvert);
            CacheBitmap("90", SCS900Bitmaps.Menu_TopOfPipe);
            CacheBitmap("91", SCS900Bitmaps.Menu_TopOfBell);
            CacheBitmap("92", SCS900Bitmaps.GenerateSupervisorReport);
            CacheBitmap("93", SCS900Bitmaps.Menu_ChangeCheckObject);

            CacheBitmap("56", SCS900Bitmaps.ExportStationSetup);
            CacheBitmap("57", SCS900Bitmaps.Recheck_System);
            CacheBitmap("58", SCS900Bitmaps.MeasureMode);
            CacheBitmap("59", SCS900Bitmaps.SelectReferenceLine);
            CacheBitmap("60", SCS900Bitmaps.Change_Stakeout_Elevation);

            CacheBitmap("35", SCS900Bitmaps.MeasureSettings);
            CacheBitmap("36", SCS900Bitmaps.ExportMeasuredData);
            CacheBitmap("37", SCS900Bitmaps.TotalStation);
            CacheBitmap("38", SCS900Bitmaps.StationSetup);
            CacheBitmap("39", SCS900Bitmaps.Walking3D);

            CacheBitmap("66", SCS900Bitmaps.Standing3D);
            CacheBitmap("67", SCS900Bitmaps.ATV3D);
            CacheBitmap("68", SCS900Bitmaps.Walking_TotalStation);
            CacheBitmap("69", SCS900Bitmaps.Standing_TotalStation);
            CacheBitmap("70", SCS900Bitmaps.Vehicle_TotalStation);

            // In this block the keys run "5", "8", "7", "9", "6", and the last block runs "10",
            // "13", "12", "14", "11". The key string, not the line order, decides which image a
            // key names.
            CacheBitmap("5", SCS900Bitmaps.Static3D);
            CacheBitmap("8", SCS900Bitmaps.DirectReflex3D);
            CacheBitmap("7", SCS900Bitmaps.Averaging3D);
            CacheBitmap("9", SCS900Bitmaps.DirectReflexScanning);
            CacheBitmap("6", SCS900Bitmaps.LineSettings);

            CacheBitmap("84", SCS900Bitmaps.StationElevation);
            CacheBitmap("85", SCS900Bitmaps.SiteCalibration);
            CacheBitmap("86", SCS900Bitmaps.DatumShift);
            CacheBitmap("87", SCS900Bitmaps.RoadSettings);
            CacheBitmap("88", SCS900Bitmaps.CoordinateSystem);

            CacheBitmap("71", SCS900Bitmaps.MeasureType);
            CacheBitmap("72", SCS900Bitmaps.MeasureControlPoints);
            CacheBitmap("73", SCS900Bitmaps.NewControlPoints);
            CacheBitmap("74", SCS900Bitmaps.ExistingControlPoints);
            CacheBitmap("75", SCS900Bitmaps.EnterEditStakeoutPoints);

            CacheBitmap("94", SCS900Bitmaps.PointManager);
            CacheBitmap("95", SCS900Bitmaps.ReviewAndEditData);
            CacheBitmap("96", SCS900Bitmaps.CreateStakeoutPointsArcs);
            CacheBitmap("97", SCS900Bitmaps.KeyInRoad);
            CacheBitmap("98", SCS900Bitmaps.RoadwayFeature);

            CacheBitmap("50", SCS900Bitmaps.LocationRoadwaySurface);
            CacheBitmap("51", SCS900Bitmaps.RoadwayFeatureOffset);
            // SelectTieSlope receives a string from SCS900Strings, so "52" and "54" hold two
            // images made by the same method with different strings. Key "53" is registered after
            // "54".
            CacheBitmap("52", SCS900Bitmaps.SelectTieSlope(SCS900Strings.Item_StkOutMethod_RoadCatchpoint));
            CacheBitmap("54", SCS900Bitmaps.SelectTieSlope(SCS900Strings.Menu_Road_TieSlope_Selection));
            CacheBitmap("53", SCS900Bitmaps.StakeMethodCatchPoint);

            CacheBitmap("0", SCS900Bitmaps.StakeMethodLine);
            CacheBitmap("1", SCS900Bitmaps.StakeMethodSideSlope);
            CacheBitmap("2", SCS900Bitmaps.StakeMethodPoint);
            CacheBitmap("3", SCS900Bitmaps.SurfaceOffset);
            CacheBitmap("4", SCS900Bitmaps.ChangeSideSlopeValues);

            CacheBitmap("25", SCS900Bitmaps.Settings3D);
            CacheBitmap("26", SCS900Bitmaps.EditControlPoints);
            CacheBitmap("27", SCS900Bitmaps.FixedStation);
            CacheBitmap("28", SCS900Bitmaps.RandomStation);
            CacheBitmap("29", SCS900Bitmaps.SiteSettings);

            CacheBitmap("45", SCS900Bitmaps.CatchPointMarking);
            CacheBitmap("46", SCS900Bitmaps.CommunitySettings);
            CacheBitmap("47", SCS900Bitmaps.TotalStationSettings);
            CacheBitmap("48", SCS900Bitmaps.MachineControlSetup);
            CacheBitmap("49", SCS900Bitmaps.TotalStationCalibration);

            CacheBitmap("20", SCS900Bitmaps.StockPileScan);
            CacheBitmap("21", SCS900Bitmaps.navigate);
            CacheBitmap("22", SCS900Bitmaps.Second_Surface_2B);
            CacheBitmap("23", SCS900Bitmaps.StakeoutConstruction_Plane);
            CacheBitmap("24", SCS900Bitmaps.Avoidance_Zones);

            CacheBitmap("61", SCS900Bitmaps.DirectReflexOffset);
            CacheBitmap("62", SCS900Bitmaps.EZLevel_UTS);
            CacheBitmap("63", SCS900Bitmaps.EZLevel_GNSS);
            CacheBitmap("64", SCS900Bitmaps.Bench_Rover);
            CacheBitmap("65", SCS900Bitmaps.Point_Import);

            CacheBitmap("10", SCS900Bitmaps.eBubbleSettings);
            CacheBitmap("13", SCS900Bitmaps.TiltCompensation);
            CacheBitmap("12", SCS900Bitmaps.VehicleDynamicTilt3DMenuIcon);
            CacheBitmap("14", SCS900Bitmaps.DR_Average2);
            CacheBitmap("11", SCS900Bitmaps.UtilityLocatorSetup);
        }
    }
}
