using System.Drawing;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Position;
using Brimeto.SCS900.Framework.WorkflowArgs;
using Brimeto.SCS900.Resources;

namespace Brimeto.SCS900.UI.VGA
{
    public partial class BaseUIControlFactory : IGCUIFactory
    {
        #region Implementation of IGCUIFactory

        /// <summary>
        /// Retrieves a bitmap appropriate to the specified antenna type.
        /// </summary>
        /// <param name="antennaType">The type of antenna for which the Bitmap is required.</param>
        /// <returns>An appropriate <see cref="NLSmartBitmap"/>, if one is available.</returns>
        public NLSmartBitmap GetAntennaImage(SUPPORTEDANTENNAS antennaType)
        {
            // Antenna types with no case below leave this null, so callers must handle a null
            // result.
            NLSmartBitmap antennaBitmap = null;
            switch (antennaType)
            {
                case SUPPORTEDANTENNAS.GBASE :
                    antennaBitmap = SCS900Bitmaps._36569_00__13_inch_MC_GP_;
                    break;
                case SUPPORTEDANTENNAS.GA510:
                    antennaBitmap = SCS900Bitmaps._39105_00__Zephyr_;
                    break;
                case SUPPORTEDANTENNAS.GA530:
                    antennaBitmap = SCS900Bitmaps.ga530;
                    break;
			    case SUPPORTEDANTENNAS.GA810:
				    antennaBitmap = SCS900Bitmaps.ga810;
				    break;
                case SUPPORTEDANTENNAS.SNR934:
                    antennaBitmap = SCS900Bitmaps._33429_00_MicroCentered_;
                    break;
                case SUPPORTEDANTENNAS.SNM940:
                    antennaBitmap = SCS900Bitmaps._27947_00_MicroCenteredwGP_;
                    break;
                // Both standard and MSR variants share one image.
                case SUPPORTEDANTENNAS.ZephyrM2:
				case SUPPORTEDANTENNAS.ZephyrM2MSR:
                    antennaBitmap = SCS900Bitmaps.zephyr_m2;
                    break;
                // The Geo variants, including ZephyrGeo3, all share the zephyrgeo_m2 image.
                case SUPPORTEDANTENNAS.ZephyrM2Geo:
				case SUPPORTEDANTENNAS.ZephyrM2GeoMsr:
				case SUPPORTEDANTENNAS.ZephyrGeo3:
                    antennaBitmap = SCS900Bitmaps.zephyrgeo_m2;
                    break;
                // GAXXX reuses the same image as GA510.
                case SUPPORTEDANTENNAS.GAXXX:
                    antennaBitmap = SCS900Bitmaps._39105_00__Zephyr_;
                    break;
                case SUPPORTEDANTENNAS.GA530Geo:
                    antennaBitmap = SCS900Bitmaps._41249_00__Zephyr_Geo_;
                    break;
			    case SUPPORTEDANTENNAS.Zephyr2Rugged:
				    antennaBitmap = SCS900Bitmaps.zephyr2rugged;
				    break;
				// ZephyrM3 has no image of its own and reuses the zephyr_m2 image.
				case SUPPORTEDANTENNAS.ZephyrM3:
					antennaBitmap = SCS900Bitmaps.zephyr_m2;
					break;
			    case SUPPORTEDANTENNAS.GA830:
				    antennaBitmap = SCS900Bitmaps.GA830;
				    break;
			    case SUPPORTEDANTENNAS.Zephyr3Rugged:
				    antennaBitmap = SCS900Bitmaps.zephyr3rugged;
				    break;
            }
            return antennaBitmap;
        }

        /// <summary>
        /// Gets the icon for the Staking verification page : Road Feature Stakeout plugin
        /// </summary>
        public Icon GetRoadFeatureStakeOffsetIcon()
        {
            return SCS900Icons.staking;
        }

        /// <summary>
        /// Gets an object that supplies images for the stake finish reports.
        /// </summary>
        /// <param name="type">Type of stake being bitmapped.</param>
        /// <param name="cutFill">The amount by which to over-cut or under-fill the stake. Negative for over-cut.</param>
        /// <param name="markOff">The distance from which to drive the comfortable prelim mark.</param>
        /// <returns>An interface to an object able to provide images reflecting the specified markings.</returns>
        public IGCBitmapControl GetStakeReportBitmapControl(StakeoutSettingArgs.StakeMarkingTypes type, double cutFill, double markOff)
        {
            // The label is filled in before it is returned, so the caller gets a marking that
            // already reflects cutFill, type and markOff. A negative cutFill means over-cut.
            StakeMarkingLabel label = new StakeMarkingLabel();
            label.UpdateStakeMarking(cutFill, type, markOff);
            return label;
        }

        /// <summary>
        /// Retrieves width of the line.
        /// </summary>
        public int GetMapPenWidth(UIMapPenWidth eType)
        {
            // Types with no case below fall through to the 0 returned after the switch. That is
            // the same width given to CI grid lines and the TNL shape layer.
            switch (eType)
            {
                case UIMapPenWidth.eCIThin:
                case UIMapPenWidth.eSVThin:
                    return 2;
                case UIMapPenWidth.eCIDashed_Thick:
                case UIMapPenWidth.eSVDashed_Thick:
                    return 10;
                case UIMapPenWidth.eCIDashed_Thin:
                case UIMapPenWidth.eSVDashed_Thin:
                    return 3;
                // CI and SV grid lines differ: CI gets 0 and SV gets 1.
                case UIMapPenWidth.eCIGridLines:
                    return 0;
                case UIMapPenWidth.eSVGridLines:
                    return 1;
                case UIMapPenWidth.eTNLShapeLayer:
                    return 0;
                case UIMapPenWidth.eSVRoundnessLine:
                    return 2;
            }
            return 0;
        }
        #endregion
    }
}
