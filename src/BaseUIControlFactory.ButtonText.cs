/*
 * Maps each bitmap button value to the text shown for it. A single static switch turns a
 * UIBitmapButton into a string, either by fetching a stored string through StringLookup.Decrypt
 * with a fixed integer argument or, for any value without its own case, by falling back to the
 * enum value's name. The method reads no instance or static state of the factory and keeps no
 * cache, so every call runs the lookup again and callers may invoke it at any time and in any
 * order. Buttons whose value has no case here show the identifier text itself, so adding a case
 * changes what those buttons display.
 */
using System;
using Brimeto.SCS900.Map;
using System.Windows.Forms;
using Brimeto.SCS900.Resources;

namespace Brimeto.SCS900.UI.VGA
{
    public partial class BaseUIControlFactory : IGCUIFactory
    {
        /// <summary>
        /// Gets the text of the respective bitmap button
        /// </summary>
        static internal string GetBitmapButtonText(UIBitmapButton b)
        {
            // Each case returns straight away, so there are no breaks and no fall-through. C# also
            // forbids two labels with the same constant, so every listed member maps to exactly
            // one lookup and the order of the cases does not affect which one runs. Example:
            // UIBITMAP_MAP matches only its own case and returns the lookup for 63603.
            switch (b)
            {
                // SPI_IMAGE is the one listed member without the UIBITMAP_ prefix; it is handled
                // like the rest, by its own lookup call.
                case UIBitmapButton.SPI_IMAGE:
                    return StringLookup.Decrypt("", 58218);
                case UIBitmapButton.UIBITMAP_ACCELERATEPOINT:
                    return StringLookup.Decrypt("", 63021);
                case UIBitmapButton.UIBITMAP_ADDGPSPOINT:
                    return StringLookup.Decrypt("", 60852);
                case UIBitmapButton.UIBITMAP_ADDPOINTTOOL:
                    return StringLookup.Decrypt("", 61806);
                case UIBitmapButton.UIBITMAP_ADDPROCESSEDLINE:
                    return StringLookup.Decrypt("", 60287);
                case UIBitmapButton.UIBITMAP_ADDTIE:
                    return StringLookup.Decrypt("", 59077);
                case UIBitmapButton.UIBITMAP_ANTENNAHEIGHT:
                    return StringLookup.Decrypt("", 63516);
                case UIBitmapButton.UIBITMAP_AUTONUMBERSETUP:
                    return StringLookup.Decrypt("", 63489);
                case UIBitmapButton.UIBITMAP_AUTOPOINTS:
                    return StringLookup.Decrypt("", 62722);
                case UIBitmapButton.UIBITMAP_AUTOPOINTSETTINGS:
                    return StringLookup.Decrypt("", 62473);
                // The three backup buttons (delete, new, restore) use separate lookup arguments,
                // so each can get distinct text even though they sit side by side.
                case UIBitmapButton.UIBITMAP_BKUP_DELETE:
                    return StringLookup.Decrypt("", 61984);
                case UIBitmapButton.UIBITMAP_BKUP_NEW:
                    return StringLookup.Decrypt("", 61952);
                case UIBitmapButton.UIBITMAP_BKUP_RESTORE:
                    return StringLookup.Decrypt("", 63546);
                // From here to the stop-occupation case the calibration buttons follow one
                // pattern: one member, one integer argument and no argument shared within the
                // group, so changing the text of one calibration action leaves the others
                // untouched.
                case UIBitmapButton.UIBITMAP_CALIBRATIONBUILD3D:
                    return StringLookup.Decrypt("", 63204);
                case UIBitmapButton.UIBITMAP_CALIBRATIONDELETEPOINT:
                    return StringLookup.Decrypt("", 58237);
                case UIBitmapButton.UIBITMAP_CALIBRATIONINVERSE:
                    return StringLookup.Decrypt("", 62281);
                case UIBitmapButton.UIBITMAP_CALIBRATIONMANAGETRANSFORMATION:
                    return StringLookup.Decrypt("", 63484);
                case UIBitmapButton.UIBITMAP_CALIBRATIONRESIDUALS:
                    return StringLookup.Decrypt("", 58269);
                case UIBitmapButton.UIBITMAP_CALIBRATIONSITECALADD:
                    return StringLookup.Decrypt("", 61092);
                case UIBitmapButton.UIBITMAP_CALIBRATIONSITECALEDIT:
                    return StringLookup.Decrypt("", 59111);
                case UIBitmapButton.UIBITMAP_CALIBRATIONSITECALFILEADD:
                    return StringLookup.Decrypt("", 59114);
                case UIBitmapButton.UIBITMAP_CALIBRATIONSITECALFILECREATE:
                    return StringLookup.Decrypt("", 60191);
                case UIBitmapButton.UIBITMAP_CALIBRATIONSITECALGRID:
                    return StringLookup.Decrypt("", 60994);
                case UIBitmapButton.UIBITMAP_CALIBRATIONSITECALIGNREPORT:
                    return StringLookup.Decrypt("", 62256);
                case UIBitmapButton.UIBITMAP_CALIBRATIONSITECALPROPAGATE:
                    return StringLookup.Decrypt("", 60687);
                case UIBitmapButton.UIBITMAP_CALIBRATIONSITECALROTATE:
                    return StringLookup.Decrypt("", 61777);
                case UIBitmapButton.UIBITMAP_CALIBRATIONSITECALSEARCH:
                    return StringLookup.Decrypt("", 62696);
                case UIBitmapButton.UIBITMAP_CALIBRATIONSITECALTRANSLATE:
                    return StringLookup.Decrypt("", 57872);
                case UIBitmapButton.UIBITMAP_CALIBRATIONSITECALWTKREPORT:
                    return StringLookup.Decrypt("", 58401);
                case UIBitmapButton.UIBITMAP_CALIBRATIONSTARTOCCUPATION:
                    return StringLookup.Decrypt("", 62493);
                case UIBitmapButton.UIBITMAP_CALIBRATIONSTOPOCCUPATION:
                    return StringLookup.Decrypt("", 58801);
                case UIBitmapButton.UIBITMAP_COG_REASONS:
                    return StringLookup.Decrypt("", 60108);
                // Cancel and OK of the exit confirmation are looked up separately; swapping their
                // arguments would swap the captions on the two buttons without any error being
                // raised.
                case UIBitmapButton.UIBITMAP_CONFIRMEXITCANCEL:
                    return StringLookup.Decrypt("", 59159);
                case UIBitmapButton.UIBITMAP_CONFIRMEXITOK:
                    return StringLookup.Decrypt("", 59729);
                case UIBitmapButton.UIBITMAP_DATABEHAVIOURADD:
                    return StringLookup.Decrypt("", 59682);
                case UIBitmapButton.UIBITMAP_DATABEHAVIOURDELETE:
                    return StringLookup.Decrypt("", 63675);
                // The eight DATAMANAGEMENT members each return their own lookup; the separate
                // UIBITMAP_MAP case further down is a different member and is matched
                // independently of DATAMANAGEMENTVIEWMAP.
                case UIBitmapButton.UIBITMAP_DATAMANAGEMENTCOORDDATA:
                    return StringLookup.Decrypt("", 57385);
                case UIBitmapButton.UIBITMAP_DATAMANAGEMENTCOORDSYSTEM:
                    return StringLookup.Decrypt("", 60655);
                case UIBitmapButton.UIBITMAP_DATAMANAGEMENTCURROBS:
                    return StringLookup.Decrypt("", 63322);
                case UIBitmapButton.UIBITMAP_DATAMANAGEMENTFILES:
                    return StringLookup.Decrypt("", 58361);
                case UIBitmapButton.UIBITMAP_DATAMANAGEMENTREBUILDDATABASE:
                    return StringLookup.Decrypt("", 60157);
                case UIBitmapButton.UIBITMAP_DATAMANAGEMENTTRASH:
                    return StringLookup.Decrypt("", 62218);
                case UIBitmapButton.UIBITMAP_DATAMANAGEMENTVIEWEDIT:
                    return StringLookup.Decrypt("", 62315);
                case UIBitmapButton.UIBITMAP_DATAMANAGEMENTVIEWMAP:
                    return StringLookup.Decrypt("", 59915);
                case UIBitmapButton.UIBITMAP_DEFAULTUNITSRMGPS:
                    return StringLookup.Decrypt("", 62789);
                case UIBitmapButton.UIBITMAP_DELETELAYER:
                    return StringLookup.Decrypt("", 62279);
                case UIBitmapButton.UIBITMAP_DELETEPOINT:
                    return StringLookup.Decrypt("", 63089);
                case UIBitmapButton.UIBITMAP_DELLVM:
                    return StringLookup.Decrypt("", 58329);
                // The nine DELTA_ members differ only in their four-character suffix; each suffix
                // selects its own lookup, so the switch needs one case per suffix rather than any
                // shared handling.
                case UIBitmapButton.UIBITMAP_DELTA_END:
                    return StringLookup.Decrypt("", 58195);
                case UIBitmapButton.UIBITMAP_DELTA_FECT:
                    return StringLookup.Decrypt("", 58970);
                case UIBitmapButton.UIBITMAP_DELTA_GLTF:
                    return StringLookup.Decrypt("", 57505);
                case UIBitmapButton.UIBITMAP_DELTA_METE:
                    return StringLookup.Decrypt("", 63651);
                case UIBitmapButton.UIBITMAP_DELTA_MILS:
                    return StringLookup.Decrypt("", 58278);
                case UIBitmapButton.UIBITMAP_DELTA_NAND:
                    return StringLookup.Decrypt("", 60538);
                case UIBitmapButton.UIBITMAP_DELTA_UMB0:
                    return StringLookup.Decrypt("", 62004);
                case UIBitmapButton.UIBITMAP_DELTA_UMBR:
                    return StringLookup.Decrypt("", 62127);
                case UIBitmapButton.UIBITMAP_DELTA_YARD:
                    return StringLookup.Decrypt("", 58050);
                // The seven DIFFCORR members use arguments distinct from those of the similar GPS
                // members below, so the two groups of status screens can be labelled apart.
                case UIBitmapButton.UIBITMAP_DIFFCORREVENTS:
                    return StringLookup.Decrypt("", 60523);
                case UIBitmapButton.UIBITMAP_DIFFCORRINPUTSETTINGS:
                    return StringLookup.Decrypt("", 60914);
                case UIBitmapButton.UIBITMAP_DIFFCORRLOG:
                    return StringLookup.Decrypt("", 63535);
                case UIBitmapButton.UIBITMAP_DIFFCORRSATS:
                    return StringLookup.Decrypt("", 58088);
                case UIBitmapButton.UIBITMAP_DIFFCORRSKYPLOT:
                    return StringLookup.Decrypt("", 58068);
                case UIBitmapButton.UIBITMAP_DIFFCORRSNR:
                    return StringLookup.Decrypt("", 58808);
                case UIBitmapButton.UIBITMAP_DIFFCORRSTATUS:
                    return StringLookup.Decrypt("", 57363);
                case UIBitmapButton.UIBITMAP_EVENTLOG:
                    return StringLookup.Decrypt("", 58752);
                // Numbered feedback states map to separate lookups: FULL has members 1 to 3 plus
                // FULLOFF, and POINTING has 1 to 4 plus POINTING_OFF, so each level and its off
                // state can carry its own caption.
                case UIBitmapButton.UIBITMAP_FEEDBACKFULL_1:
                    return StringLookup.Decrypt("", 58145);
                case UIBitmapButton.UIBITMAP_FEEDBACKFULL_2:
                    return StringLookup.Decrypt("", 61312);
                case UIBitmapButton.UIBITMAP_FEEDBACKFULL_3:
                    return StringLookup.Decrypt("", 58280);
                case UIBitmapButton.UIBITMAP_FEEDBACKFULLOFF:
                    return StringLookup.Decrypt("", 62076);
                case UIBitmapButton.UIBITMAP_FEEDBACKPOINTING_1:
                    return StringLookup.Decrypt("", 58998);
                case UIBitmapButton.UIBITMAP_FEEDBACKPOINTING_2:
                    return StringLookup.Decrypt("", 59923);
                case UIBitmapButton.UIBITMAP_FEEDBACKPOINTING_3:
                    return StringLookup.Decrypt("", 58231);
                case UIBitmapButton.UIBITMAP_FEEDBACKPOINTING_4:
                    return StringLookup.Decrypt("", 63345);
                case UIBitmapButton.UIBITMAP_FEEDBACKPOINTING_OFF:
                    return StringLookup.Decrypt("", 63368);
                case UIBitmapButton.UIBITMAP_GPSPOINTPROPERTIES:
                    return StringLookup.Decrypt("", 58290);
                case UIBitmapButton.UIBITMAP_GPSSATS4:
                    return StringLookup.Decrypt("", 63336);
                case UIBitmapButton.UIBITMAP_GPSSKYPLOT:
                    return StringLookup.Decrypt("", 63551);
                case UIBitmapButton.UIBITMAP_GPSSNRBAR:
                    return StringLookup.Decrypt("", 58506);
                case UIBitmapButton.UIBITMAP_GPSSTATUS4:
                    return StringLookup.Decrypt("", 61988);
                // The three grid modes, always, manual and never, each have their own case, so a
                // control offering all three shows three separately looked-up texts.
                case UIBitmapButton.UIBITMAP_GRID_ALWAYS:
                    return StringLookup.Decrypt("", 58311);
                case UIBitmapButton.UIBITMAP_GRID_MANUAL:
                    return StringLookup.Decrypt("", 62152);
                case UIBitmapButton.UIBITMAP_GRID_NEVER:
                    return StringLookup.Decrypt("", 59996);
                // HWCONFIGOPTIONS, HWCONFIGSENSORS and HWCONFIGSERIALPORTS are the
                // hardware-configuration buttons; like every other case they return the lookup
                // result unchanged, with no formatting or trimming applied here.
                case UIBitmapButton.UIBITMAP_HWCONFIGOPTIONS:
                    return StringLookup.Decrypt("", 62939);
                case UIBitmapButton.UIBITMAP_HWCONFIGSENSORS:
                    return StringLookup.Decrypt("", 62789);
                case UIBitmapButton.UIBITMAP_HWCONFIGSERIALPORTS:
                    return StringLookup.Decrypt("", 57903);
                // ALARMSCONFIGURATION sits among the hardware-configuration cases rather than in
                // name order; its placement has no effect, because switch matching does not depend
                // on the order of the cases.
                case UIBitmapButton.UIBITMAP_ALARMSCONFIGURATION:
                    return StringLookup.Decrypt("", 57627);
                case UIBitmapButton.UIBITMAP_IMSCALIBRATE:
                    return StringLookup.Decrypt("", 57391);
                case UIBitmapButton.UIBITMAP_LAYEREDITOR:
                    return StringLookup.Decrypt("", 60730);
                case UIBitmapButton.UIBITMAP_LAYERMENU:
                    return StringLookup.Decrypt("", 60188);
                case UIBitmapButton.UIBITMAP_LAYERPICKLIST:
                    return StringLookup.Decrypt("", 59742);
                case UIBitmapButton.UIBITMAP_MACHINESETUP:
                    return StringLookup.Decrypt("", 62992);
                case UIBitmapButton.UIBITMAP_MAKEADJUSTMENT:
                    return StringLookup.Decrypt("", 57758);
                case UIBitmapButton.UIBITMAP_MANUALNUMBERPOINTS:
                    return StringLookup.Decrypt("", 58576);
                case UIBitmapButton.UIBITMAP_MAP:
                    return StringLookup.Decrypt("", 63603);
                case UIBitmapButton.UIBITMAP_MEASURE:
                    return StringLookup.Decrypt("", 62814);
                case UIBitmapButton.UIBITMAP_MOD_CHARINFO:
                    return StringLookup.Decrypt("", 59612);
                case UIBitmapButton.UIBITMAP_MOD_INFOSTORED:
                    return StringLookup.Decrypt("", 58027);
                case UIBitmapButton.UIBITMAP_MOD_MESAGINFO:
                    return StringLookup.Decrypt("", 61895);
                case UIBitmapButton.UIBITMAP_MONITOR:
                    return StringLookup.Decrypt("", 57783);
                case UIBitmapButton.UIBITMAP_MOREINFORMATION:
                    return StringLookup.Decrypt("", 57735);
                case UIBitmapButton.UIBITMAP_NORMALLASER:
                    return StringLookup.Decrypt("", 61731);
                // Angle, distance and unknown offset measurement each get a lookup of their own,
                // so the active offset mode can be told apart by its text alone.
                case UIBitmapButton.UIBITMAP_OFFSETMEASUREANGLE:
                    return StringLookup.Decrypt("", 62739);
                case UIBitmapButton.UIBITMAP_OFFSETMEASUREDISTANCE:
                    return StringLookup.Decrypt("", 61170);
                case UIBitmapButton.UIBITMAP_OFFSETMEASUREUNKNOWN:
                    return StringLookup.Decrypt("", 57613);
                case UIBitmapButton.UIBITMAP_OPENFILEOPTIONS:
                    return StringLookup.Decrypt("", 62454);
                // Reached by any value without a case above, including one that names no member at
                // all. Enum.ToString then gives the member's identifier, or the numeric value as
                // digits when no member has that value, and never null, so callers always receive
                // a string for display.
                default:
                    return b.ToString(); // the builder's buttons without a text of their own: their name
            }
        }
    }
}
