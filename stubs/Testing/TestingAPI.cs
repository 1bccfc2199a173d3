// Stand-in for Brimeto.SCS900.Testing.API, the contracts between the host's test harness and the UI
// (not in the repo). Interfaces, enums and constants only: the UI implements them, the harness
// (GCTestHarnessManager) and test scripts call them. Members are those the library implements or calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml;
using Brimeto.SCS900.UI;

namespace Brimeto.SCS900.Testing.API
{
    /// <summary>An element the harness can find by its automation id or name.</summary>
    public interface ITestableElement
    {
        /// <summary>The control whose text labels this element (its id and name also match).</summary>
        IGCUIControl LabeledBy { get; set; }

        string AutomationID { get; set; }

        string AutomationName { get; set; }

        /// <summary>References to this element and its children that match the id.</summary>
        IEnumerable<ITestElementReference> FindMatchingControls(string id);

        void GetSupportedAutomationProperties(List<TestAutomationProperties> properties);
    }

    /// <summary>A control the harness drives through the references it found.</summary>
    public interface ITestableControl
    {
        bool AutomationSelectListItem(ITestElementReference reference, string valueInEnglish);
        int? AutomationListCount(ITestElementReference reference);
        int? AutomationMenuCount(ITestElementReference reference);
        bool AutomationOptionNotInList(ITestElementReference reference, string valueInEnglish);
        bool AutomationToggleDropDown(ITestElementReference reference);
        bool AutomationSetItemValue(ITestElementReference reference, string value);
        string AutomationGetItemValue(ITestElementReference reference);
        bool AutomationClickButton(ITestElementReference reference, int itemNo);
        bool AutomationGetControlProperty(ITestElementReference reference, UIControlProperty property, int itemNo, out object value);
        bool AutomationChangeTab(ITestElementReference reference);
        bool AutomationSetCheckbox(ITestElementReference reference, int value);
        int? AutomationGetCheckbox(ITestElementReference reference);
        bool AutomationSelectRadialOption(ITestElementReference reference);
        bool? AutomationIsRadialSelected(ITestElementReference reference);
        bool AutomationSetFocus(ITestElementReference reference);
        bool AutomationDoesTextExist(ITestElementReference reference, string valueInEnglish);
    }

    /// <summary>What FindMatchingControls returns: the id asked for and the control that answers it.</summary>
    public interface ITestElementReference
    {
        string Id { get; }

        ITestableControl Control { get; }
    }

    /// <summary>A property the harness may ask a control for (see ITestableControl.AutomationGetControlProperty).</summary>
    public class TestAutomationProperties
    {
        public TestAutomationProperties(string automationId, UIControlProperty property)
        {
            AutomationID = automationId;
            Property = property;
        }

        public string AutomationID { get; private set; }

        public UIControlProperty Property { get; private set; }

        public override string ToString()
        {
            return AutomationID + "." + Property;
        }
    }

    /// <summary>A form or dialog as the harness sees it.</summary>
    public interface ITestDialog
    {
        ITestMap[] Maps { get; }

        ITestMap ActiveMap { get; }

        ITestMenuItem[] MenuItems { get; }

        bool MoveScrollBar(int iValue);

        bool PageUpScrollBar();

        bool PageDownScrollBar();
    }

    /// <summary>A menu (the opaque menu grids) as the harness sees it.</summary>
    public interface ITestMenu
    {
        ITestMenuItem[] MenuItems { get; }

        /// <summary>Presses the item of that id; false when there is none.</summary>
        bool Press(string id);
    }

    /// <summary>One item of a menu or choice list.</summary>
    public interface ITestMenuItem
    {
        string ID { get; }

        bool Enabled { get; }
    }

    /// <summary>How the harness taps a map.</summary>
    public enum MouseTapType
    {
        Tap = 0,
        DoubleTap = 1,
        TapAndHold = 2
    }

    /// <summary>A map the harness can tap at world coordinates.</summary>
    public interface ITestMap
    {
        bool Tap(MouseTapType tapType, double x, double y, double z);
    }

    /// <summary>A display language as the harness sees it.</summary>
    public interface ITestLanguage
    {
        string CultureName { get; }

        CultureInfo ResourceManagerCulture { get; }
    }

    /// <summary>A form whose displayed text the harness checks for translation.</summary>
    public interface ITestTranslatableForm
    {
        bool DoesTextExist(string textInEnglish, bool caseSensitive, bool useRegExp);

        ITestDisplayedStringsReport GenerateDisplayStringsReport(string reportId);
    }

    /// <summary>The kinds of smart string a displayed string can be.</summary>
    public enum ITestTranslationStringTypes
    {
        FixedText = 0,
        Resource = 1,
        CompoundString = 2,
        Int = 3,
        UInt = 4,
        Double = 5,
        DateTime = 6
    }

    /// <summary>A displayed (translatable) string.</summary>
    public interface ITestDisplayedString
    {
        string Translate(ITestLanguage languageToTranslateTo);

        string TranslateToUSEnglish();

        ITestDisplayedString[] SubStrings { get; }

        bool HasSubStrings { get; }

        ITestTranslationStringTypes Type { get; }

        string Formatter { get; }

        string DecimalSeperator { get; }

        object Value { get; }

        bool IsDirty { get; }

        void ToXmlElement(XmlWriter xmlWriter, string elementName);
    }

    /// <summary>A string as it was drawn: where, in which font and whether it fitted.</summary>
    public interface ITestDisplayedStringItem
    {
        ITestDisplayedString DisplayedText { get; }

        Rectangle DisplayArea { get; }

        bool DoesTextFit { get; }

        string FontName { get; }

        FontStyle FontStyle { get; }

        float FontSize { get; }

        void ToXmlElement(XmlWriter xmlWriter, string elementName);
    }

    /// <summary>A report of the strings a screen shows, with its snapshot.</summary>
    public interface ITestDisplayedStringsReport : IDisposable
    {
        Image Snapshot { get; }

        string ReportName { get; }

        DateTime Time { get; }

        ITestLanguage Language { get; }

        ITestDisplayedStringItem[] Items { get; }

        string[] ItemValues { get; }

        void ToXmlElement(XmlWriter xmlWriter, string elementName);
    }

    /// <summary>
    /// The ids test scripts use for grid cells: "ActiveCell", or "Cell[row,column]" where row or
    /// column may be "*" for all rows or columns.
    /// </summary>
    public static class UITestConstants
    {
        public const string ACTIVE_CELL_TEST_ID = "ActiveCell";
        public const string GRID_ALL_ROWS_COLUMNS = "*";
        public const string GRID_ROW_REGEXP_GROUP = "row";
        public const string GRID_COLUMN_REGEXP_GROUP = "column";
        public const string GRID_CELL_ID_REGEXP = @"^\s*Cell\s*\[\s*(?<row>\d+|\*)\s*,\s*(?<column>\d+|\*)\s*\]\s*$";
    }
}
