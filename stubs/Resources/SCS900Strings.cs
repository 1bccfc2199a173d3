// Stand-in for Brimeto.SCS900.Resources.SCS900Strings, the host's string resources (not in the repo).
// Does the real work: each member is an NLResourceSmartString looked up in SCS900Strings.ResourceManager,
// a resource manager holding one readable English text per key (the same text for every culture; the
// real translations are not in the repo). The Value_* keys hold values GUISettings parses (font names,
// size adjustment, char set, wrapping). The *Format members build compound strings of their arguments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using Brimeto.Notelib;

namespace Brimeto.SCS900.Resources
{
    /// <summary>The host's string resources.</summary>
    public static class SCS900Strings
    {
        /// <summary>The English text of each key.</summary>
        private static readonly Dictionary<string, string> s_texts = new Dictionary<string, string>
        {
            { "AfterControlNotFound", "The control to insert after was not found." },
            { "BeforeControlNotFound", "The control to insert before was not found." },
            { "Btn_Autolock", "Autolock" },
            { "Btn_Cancel", "Cancel" },
            { "Btn_Change", "Change" },
            { "Btn_CurvePoint", "Curve Point" },
            { "Btn_DR", "DR" },
            { "Btn_Down", "Down" },
            { "Btn_EdmMode", "EDM Mode" },
            { "Btn_Joystick", "Joystick" },
            { "Btn_Laser", "Laser" },
            { "Btn_Level", "Level" },
            { "Btn_No", "No" },
            { "Btn_OK", "OK" },
            { "Btn_OffsetPoint", "Offset Point" },
            { "Btn_OffsetPointEdit", "Offset Point Edit" },
            { "Btn_Search", "Search" },
            { "Btn_Tracklight", "Tracklight" },
            { "Btn_TurnTo", "Turn To" },
            { "Btn_Up", "Up" },
            { "Btn_Yes", "Yes" },
            { "Col_FileSize", "Size" },
            { "Col_FileSize_Unknown", "Unknown" },
            { "Col_FileType", "Type" },
            { "Col_Filename", "Filename" },
            { "Col_ModifiedDate", "Modified" },
            { "Column_Channel", "umn Channel" },
            { "Column_Easting", "umn Easting" },
            { "Column_Elevation", "umn Elevation" },
            { "Column_FXL_Code", "Code" },
            { "Column_FXL_Name", "Name" },
            { "Column_MachineName", "umn Machine Name" },
            { "Column_Northing", "umn Northing" },
            { "Column_PointCode", "umn Point Code" },
            { "Column_PointName", "umn Point Name" },
            { "Full", "Full" },
            { "Item_Azimuth", "Azimuth" },
            { "Item_Bearing", "Bearing" },
            { "Item_Centigrade", "Centigrade" },
            { "Item_Fahrenheit", "Fahrenheit" },
            { "Item_InchesHg", "inHg" },
            { "Item_Millibar", "mbar" },
            { "Item_MmHg", "mmHg" },
            { "Item_StkOutMethod_RoadCatchpoint", "Road Catch Point" },
            { "Item_Surface", "Surface" },
            { "Lbl_2D", "2D" },
            { "Lbl_AntennaTargetHeight", "Antenna/Target Height" },
            { "Lbl_Cut", "Cut" },
            { "Lbl_CutFill", "Cut/Fill" },
            { "Lbl_CutFill_ParamFormat", "Cut/Fill{0}" },
            { "Lbl_Cut_ParamFormat", "Cut{0}" },
            { "Lbl_Elevation", "Elevation" },
            { "Lbl_FileType_Abbr", "Type" },
            { "Lbl_Filename_Abbr", "Name" },
            { "Lbl_Fill", "Fill" },
            { "Lbl_Fill_ParamFormat", "Fill{0}" },
            { "Lbl_HorzPrecision_Abbr", "H" },
            { "Lbl_HorzSpeed", "H Speed" },
            { "Lbl_Select", "Select" },
            { "Lbl_SlopePercentage", "Slope %" },
            { "Lbl_SlopeRiseToRun", "Rise:Run" },
            { "Lbl_SlopeRunToRise", "Run:Rise" },
            { "Lbl_VertPrecision_Abbr", "V" },
            { "Lbl_VertSpeed", "V Speed" },
            { "Lbl_VerticalOffset", "Vertical Offset" },
            { "Menu_Road_TieSlope_Selection", "Tie Slope Selection" },
            { "Task_StyleGuideDefinition", "Style Guide Definition" },
            { "Text_BrowseFile", "Browse File" },
            { "Text_Camera", "Camera" },
            { "Text_FXLWorkflowSettings", "FXL Workflow Settings" },
            { "Text_FxlSettings", "FXL Settings" },
            { "Text_SelectExistingLine", "Select Existing Line" },
            { "Text_StakeoutPlane", "Stakeout Plane" },
            { "Text_ViewPhotoDocument", "View Photo Document" },
            { "Title_Error", "Error" },
            { "Title_Info", "Information" },
            { "Title_Question", "Question" },
            { "TxtCloseLineButton", "Close Line" },
            { "TxtOffsetLineButton", "Offset Line" },
            { "Unit_Degrees", "Degrees" },
            { "Unit_Gons", "Gons" },
            { "ValueLabelFormat", "{0}:" },
            { "ValueLabelWithValueFormat", "{0}: {1}" },
            { "Value_FontCharSet", "0" },
            { "Value_Font_Main_CE", "Tahoma" },
            { "Value_Font_Main_CE_Monospace", "Courier New" },
            { "Value_GeneralFontSizeAdjustment", "1.0" },
            { "Value_LanguageWrapsToSpaces", "1" },
            { "Value_N_A", "N/A" },
            { "Value_PromptStatusFormat", "{0}: {1}" },
            { "Wait_Loading", "Loading..." },
            { "Workflow_ReceiverSetup", "Receiver Setup" },
        };

        private static readonly SCS900StringsResourceManager s_resourceManager = new SCS900StringsResourceManager(s_texts);

        static SCS900Strings()
        {
            NLResourceSmartString.RegisterResourceManager(s_resourceManager);
        }

        /// <summary>The resource manager holding the strings (registered with NLResourceSmartString).</summary>
        public static ResourceManager ResourceManager
        {
            get { return s_resourceManager; }
        }

        private static NLSmartString Get(string key)
        {
            string text;
            s_texts.TryGetValue(key, out text);
            return new NLResourceSmartString(key, text);
        }

        private static NLSmartString Format(string key, params object[] args)
        {
            NLSmartString[] subStrings = new NLSmartString[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                subStrings[i] = ToSmartString(args[i]);
            }
            return new NLCompoundSmartString(Get(key), subStrings);
        }

        private static NLSmartString ToSmartString(object value)
        {
            if (value == null)
            {
                return NLSmartString.Empty;
            }
            INLFormattableSmartString formattable = value as INLFormattableSmartString;
            if (formattable != null)
            {
                return formattable.ToSmartString() ?? NLSmartString.Empty;
            }
            return NLSmartString.FromFixedText(Convert.ToString(value, CultureInfo.CurrentCulture));
        }

        /// <summary>"The control to insert after was not found."</summary>
        public static NLSmartString AfterControlNotFound
        {
            get { return Get("AfterControlNotFound"); }
        }

        /// <summary>"The control to insert before was not found."</summary>
        public static NLSmartString BeforeControlNotFound
        {
            get { return Get("BeforeControlNotFound"); }
        }

        /// <summary>"Autolock"</summary>
        public static NLSmartString Btn_Autolock
        {
            get { return Get("Btn_Autolock"); }
        }

        /// <summary>"Cancel"</summary>
        public static NLSmartString Btn_Cancel
        {
            get { return Get("Btn_Cancel"); }
        }

        /// <summary>"Change"</summary>
        public static NLSmartString Btn_Change
        {
            get { return Get("Btn_Change"); }
        }

        /// <summary>"Curve Point"</summary>
        public static NLSmartString Btn_CurvePoint
        {
            get { return Get("Btn_CurvePoint"); }
        }

        /// <summary>"DR"</summary>
        public static NLSmartString Btn_DR
        {
            get { return Get("Btn_DR"); }
        }

        /// <summary>"Down"</summary>
        public static NLSmartString Btn_Down
        {
            get { return Get("Btn_Down"); }
        }

        /// <summary>"EDM Mode"</summary>
        public static NLSmartString Btn_EdmMode
        {
            get { return Get("Btn_EdmMode"); }
        }

        /// <summary>"Joystick"</summary>
        public static NLSmartString Btn_Joystick
        {
            get { return Get("Btn_Joystick"); }
        }

        /// <summary>"Laser"</summary>
        public static NLSmartString Btn_Laser
        {
            get { return Get("Btn_Laser"); }
        }

        /// <summary>"Level"</summary>
        public static NLSmartString Btn_Level
        {
            get { return Get("Btn_Level"); }
        }

        /// <summary>"No"</summary>
        public static NLSmartString Btn_No
        {
            get { return Get("Btn_No"); }
        }

        /// <summary>"OK"</summary>
        public static NLSmartString Btn_OK
        {
            get { return Get("Btn_OK"); }
        }

        /// <summary>"Offset Point"</summary>
        public static NLSmartString Btn_OffsetPoint
        {
            get { return Get("Btn_OffsetPoint"); }
        }

        /// <summary>"Offset Point Edit"</summary>
        public static NLSmartString Btn_OffsetPointEdit
        {
            get { return Get("Btn_OffsetPointEdit"); }
        }

        /// <summary>"Search"</summary>
        public static NLSmartString Btn_Search
        {
            get { return Get("Btn_Search"); }
        }

        /// <summary>"Tracklight"</summary>
        public static NLSmartString Btn_Tracklight
        {
            get { return Get("Btn_Tracklight"); }
        }

        /// <summary>"Turn To"</summary>
        public static NLSmartString Btn_TurnTo
        {
            get { return Get("Btn_TurnTo"); }
        }

        /// <summary>"Up"</summary>
        public static NLSmartString Btn_Up
        {
            get { return Get("Btn_Up"); }
        }

        /// <summary>"Yes"</summary>
        public static NLSmartString Btn_Yes
        {
            get { return Get("Btn_Yes"); }
        }

        /// <summary>"Size"</summary>
        public static NLSmartString Col_FileSize
        {
            get { return Get("Col_FileSize"); }
        }

        /// <summary>"Unknown"</summary>
        public static NLSmartString Col_FileSize_Unknown
        {
            get { return Get("Col_FileSize_Unknown"); }
        }

        /// <summary>"Type"</summary>
        public static NLSmartString Col_FileType
        {
            get { return Get("Col_FileType"); }
        }

        /// <summary>"Filename"</summary>
        public static NLSmartString Col_Filename
        {
            get { return Get("Col_Filename"); }
        }

        /// <summary>"Modified"</summary>
        public static NLSmartString Col_ModifiedDate
        {
            get { return Get("Col_ModifiedDate"); }
        }

        /// <summary>"umn Channel"</summary>
        public static NLSmartString Column_Channel
        {
            get { return Get("Column_Channel"); }
        }

        /// <summary>"umn Easting"</summary>
        public static NLSmartString Column_Easting
        {
            get { return Get("Column_Easting"); }
        }

        /// <summary>"umn Elevation"</summary>
        public static NLSmartString Column_Elevation
        {
            get { return Get("Column_Elevation"); }
        }

        /// <summary>"Code"</summary>
        public static NLSmartString Column_FXL_Code
        {
            get { return Get("Column_FXL_Code"); }
        }

        /// <summary>"Name"</summary>
        public static NLSmartString Column_FXL_Name
        {
            get { return Get("Column_FXL_Name"); }
        }

        /// <summary>"umn Machine Name"</summary>
        public static NLSmartString Column_MachineName
        {
            get { return Get("Column_MachineName"); }
        }

        /// <summary>"umn Northing"</summary>
        public static NLSmartString Column_Northing
        {
            get { return Get("Column_Northing"); }
        }

        /// <summary>"umn Point Code"</summary>
        public static NLSmartString Column_PointCode
        {
            get { return Get("Column_PointCode"); }
        }

        /// <summary>"umn Point Name"</summary>
        public static NLSmartString Column_PointName
        {
            get { return Get("Column_PointName"); }
        }

        /// <summary>"Full"</summary>
        public static NLSmartString Full
        {
            get { return Get("Full"); }
        }

        /// <summary>"Azimuth"</summary>
        public static NLSmartString Item_Azimuth
        {
            get { return Get("Item_Azimuth"); }
        }

        /// <summary>"Bearing"</summary>
        public static NLSmartString Item_Bearing
        {
            get { return Get("Item_Bearing"); }
        }

        /// <summary>"Centigrade"</summary>
        public static NLSmartString Item_Centigrade
        {
            get { return Get("Item_Centigrade"); }
        }

        /// <summary>"Fahrenheit"</summary>
        public static NLSmartString Item_Fahrenheit
        {
            get { return Get("Item_Fahrenheit"); }
        }

        /// <summary>"inHg"</summary>
        public static NLSmartString Item_InchesHg
        {
            get { return Get("Item_InchesHg"); }
        }

        /// <summary>"mbar"</summary>
        public static NLSmartString Item_Millibar
        {
            get { return Get("Item_Millibar"); }
        }

        /// <summary>"mmHg"</summary>
        public static NLSmartString Item_MmHg
        {
            get { return Get("Item_MmHg"); }
        }

        /// <summary>"Road Catch Point"</summary>
        public static NLSmartString Item_StkOutMethod_RoadCatchpoint
        {
            get { return Get("Item_StkOutMethod_RoadCatchpoint"); }
        }

        /// <summary>"Surface"</summary>
        public static NLSmartString Item_Surface
        {
            get { return Get("Item_Surface"); }
        }

        /// <summary>"2D"</summary>
        public static NLSmartString Lbl_2D
        {
            get { return Get("Lbl_2D"); }
        }

        /// <summary>"Antenna/Target Height"</summary>
        public static NLSmartString Lbl_AntennaTargetHeight
        {
            get { return Get("Lbl_AntennaTargetHeight"); }
        }

        /// <summary>"Cut"</summary>
        public static NLSmartString Lbl_Cut
        {
            get { return Get("Lbl_Cut"); }
        }

        /// <summary>"Cut/Fill"</summary>
        public static NLSmartString Lbl_CutFill
        {
            get { return Get("Lbl_CutFill"); }
        }

        /// <summary>"Cut/Fill{0}"</summary>
        public static NLSmartString Lbl_CutFill_ParamFormat(object p0)
        {
            return Format("Lbl_CutFill_ParamFormat", p0);
        }

        /// <summary>"Cut{0}"</summary>
        public static NLSmartString Lbl_Cut_ParamFormat(object p0)
        {
            return Format("Lbl_Cut_ParamFormat", p0);
        }

        /// <summary>"Elevation"</summary>
        public static NLSmartString Lbl_Elevation
        {
            get { return Get("Lbl_Elevation"); }
        }

        /// <summary>"Type"</summary>
        public static NLSmartString Lbl_FileType_Abbr
        {
            get { return Get("Lbl_FileType_Abbr"); }
        }

        /// <summary>"Name"</summary>
        public static NLSmartString Lbl_Filename_Abbr
        {
            get { return Get("Lbl_Filename_Abbr"); }
        }

        /// <summary>"Fill"</summary>
        public static NLSmartString Lbl_Fill
        {
            get { return Get("Lbl_Fill"); }
        }

        /// <summary>"Fill{0}"</summary>
        public static NLSmartString Lbl_Fill_ParamFormat(object p0)
        {
            return Format("Lbl_Fill_ParamFormat", p0);
        }

        /// <summary>"H"</summary>
        public static NLSmartString Lbl_HorzPrecision_Abbr
        {
            get { return Get("Lbl_HorzPrecision_Abbr"); }
        }

        /// <summary>"H Speed"</summary>
        public static NLSmartString Lbl_HorzSpeed
        {
            get { return Get("Lbl_HorzSpeed"); }
        }

        /// <summary>"Select"</summary>
        public static NLSmartString Lbl_Select
        {
            get { return Get("Lbl_Select"); }
        }

        /// <summary>"Slope %"</summary>
        public static NLSmartString Lbl_SlopePercentage
        {
            get { return Get("Lbl_SlopePercentage"); }
        }

        /// <summary>"Rise:Run"</summary>
        public static NLSmartString Lbl_SlopeRiseToRun
        {
            get { return Get("Lbl_SlopeRiseToRun"); }
        }

        /// <summary>"Run:Rise"</summary>
        public static NLSmartString Lbl_SlopeRunToRise
        {
            get { return Get("Lbl_SlopeRunToRise"); }
        }

        /// <summary>"V"</summary>
        public static NLSmartString Lbl_VertPrecision_Abbr
        {
            get { return Get("Lbl_VertPrecision_Abbr"); }
        }

        /// <summary>"V Speed"</summary>
        public static NLSmartString Lbl_VertSpeed
        {
            get { return Get("Lbl_VertSpeed"); }
        }

        /// <summary>"Vertical Offset"</summary>
        public static NLSmartString Lbl_VerticalOffset
        {
            get { return Get("Lbl_VerticalOffset"); }
        }

        /// <summary>"Tie Slope Selection"</summary>
        public static NLSmartString Menu_Road_TieSlope_Selection
        {
            get { return Get("Menu_Road_TieSlope_Selection"); }
        }

        /// <summary>"Style Guide Definition"</summary>
        public static NLSmartString Task_StyleGuideDefinition
        {
            get { return Get("Task_StyleGuideDefinition"); }
        }

        /// <summary>"Browse File"</summary>
        public static NLSmartString Text_BrowseFile
        {
            get { return Get("Text_BrowseFile"); }
        }

        /// <summary>"Camera"</summary>
        public static NLSmartString Text_Camera
        {
            get { return Get("Text_Camera"); }
        }

        /// <summary>"FXL Workflow Settings"</summary>
        public static NLSmartString Text_FXLWorkflowSettings
        {
            get { return Get("Text_FXLWorkflowSettings"); }
        }

        /// <summary>"FXL Settings"</summary>
        public static NLSmartString Text_FxlSettings
        {
            get { return Get("Text_FxlSettings"); }
        }

        /// <summary>"Select Existing Line"</summary>
        public static NLSmartString Text_SelectExistingLine
        {
            get { return Get("Text_SelectExistingLine"); }
        }

        /// <summary>"Stakeout Plane"</summary>
        public static NLSmartString Text_StakeoutPlane
        {
            get { return Get("Text_StakeoutPlane"); }
        }

        /// <summary>"View Photo Document"</summary>
        public static NLSmartString Text_ViewPhotoDocument
        {
            get { return Get("Text_ViewPhotoDocument"); }
        }

        /// <summary>"Error"</summary>
        public static NLSmartString Title_Error
        {
            get { return Get("Title_Error"); }
        }

        /// <summary>"Information"</summary>
        public static NLSmartString Title_Info
        {
            get { return Get("Title_Info"); }
        }

        /// <summary>"Question"</summary>
        public static NLSmartString Title_Question
        {
            get { return Get("Title_Question"); }
        }

        /// <summary>"Close Line"</summary>
        public static NLSmartString TxtCloseLineButton
        {
            get { return Get("TxtCloseLineButton"); }
        }

        /// <summary>"Offset Line"</summary>
        public static NLSmartString TxtOffsetLineButton
        {
            get { return Get("TxtOffsetLineButton"); }
        }

        /// <summary>"Degrees"</summary>
        public static NLSmartString Unit_Degrees
        {
            get { return Get("Unit_Degrees"); }
        }

        /// <summary>"Gons"</summary>
        public static NLSmartString Unit_Gons
        {
            get { return Get("Unit_Gons"); }
        }

        /// <summary>"{0}:"</summary>
        public static NLSmartString ValueLabelFormat(object p0)
        {
            return Format("ValueLabelFormat", p0);
        }

        /// <summary>"{0}: {1}"</summary>
        public static NLSmartString ValueLabelWithValueFormat(object p0, object p1)
        {
            return Format("ValueLabelWithValueFormat", p0, p1);
        }

        /// <summary>"0"</summary>
        public static NLSmartString Value_FontCharSet
        {
            get { return Get("Value_FontCharSet"); }
        }

        /// <summary>"Tahoma"</summary>
        public static NLSmartString Value_Font_Main_CE
        {
            get { return Get("Value_Font_Main_CE"); }
        }

        /// <summary>"Courier New"</summary>
        public static NLSmartString Value_Font_Main_CE_Monospace
        {
            get { return Get("Value_Font_Main_CE_Monospace"); }
        }

        /// <summary>"1.0"</summary>
        public static NLSmartString Value_GeneralFontSizeAdjustment
        {
            get { return Get("Value_GeneralFontSizeAdjustment"); }
        }

        /// <summary>"1"</summary>
        public static NLSmartString Value_LanguageWrapsToSpaces
        {
            get { return Get("Value_LanguageWrapsToSpaces"); }
        }

        /// <summary>"N/A"</summary>
        public static NLSmartString Value_N_A
        {
            get { return Get("Value_N_A"); }
        }

        /// <summary>"{0}: {1}"</summary>
        public static NLSmartString Value_PromptStatusFormat(object p0, object p1)
        {
            return Format("Value_PromptStatusFormat", p0, p1);
        }

        /// <summary>"Loading..."</summary>
        public static NLSmartString Wait_Loading
        {
            get { return Get("Wait_Loading"); }
        }

        /// <summary>"Receiver Setup"</summary>
        public static NLSmartString Workflow_ReceiverSetup
        {
            get { return Get("Workflow_ReceiverSetup"); }
        }
    }

    /// <summary>
    /// A resource manager over a fixed table of strings: every culture gets the same (English) texts.
    /// </summary>
    internal class SCS900StringsResourceManager : ResourceManager
    {
        private readonly Dictionary<string, string> m_texts;

        public SCS900StringsResourceManager(Dictionary<string, string> texts)
        {
            m_texts = texts;
        }

        /// <summary>
        /// BaseName is fixed here, while ResourceManager reports the base name it was constructed
        /// with; this type calls the parameterless base constructor and sets none.
        /// </summary>
        public override string BaseName
        {
            get { return "Brimeto.SCS900.Resources.SCS900Strings"; }
        }

        public override string GetString(string name)
        {
            return GetString(name, null);
        }

        /// <summary>
        /// The culture argument is ignored, so every culture gets the same text from the one table.
        /// ResourceManager instead looks up that culture's own resources and falls back through
        /// parent cultures to the neutral ones.
        /// </summary>
        public override string GetString(string name, CultureInfo culture)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            string text;
            return m_texts.TryGetValue(name, out text) ? text : null;
        }

        /// <summary>
        /// GetObject can only give back strings from the table and, like GetString, ignores the
        /// culture. ResourceManager's GetObject can return resources of any type.
        /// </summary>
        public override object GetObject(string name)
        {
            return GetString(name, null);
        }

        public override object GetObject(string name, CultureInfo culture)
        {
            return GetString(name, culture);
        }

        /// <summary>
        /// All three arguments are ignored, and a new ResourceSet over the whole table is built on
        /// every call. ResourceManager keeps its sets per culture, gives null when a set is not
        /// loaded and createIfNotExists is false, and tries parent cultures only when tryParents is
        /// true.
        /// </summary>
        public override ResourceSet GetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents)
        {
            return new ResourceSet(new TableReader(m_texts));
        }

        /// <summary>Reads the table as resources.</summary>
        private class TableReader : IResourceReader
        {
            private readonly Dictionary<string, string> m_table;

            public TableReader(Dictionary<string, string> table)
            {
                m_table = table;
            }

            public IDictionaryEnumerator GetEnumerator()
            {
                Hashtable copy = new Hashtable();
                foreach (KeyValuePair<string, string> pair in m_table)
                {
                    copy[pair.Key] = pair.Value;
                }
                return copy.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public void Close()
            {
            }

            public void Dispose()
            {
            }
        }
    }
}
