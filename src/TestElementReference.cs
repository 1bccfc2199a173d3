using System;
using System.Linq;
using System.Text.RegularExpressions;
using Brimeto.Notelib;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Describes the association between a control and an identifier that can be used by the unit testing framework
    /// to drive interactions with controls.
    /// </summary>
    public class TestElementReference : ITestElementReference
    {
        #region Properties

        /// <summary>
        /// The ID of the element.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Data specific to the reference.
        /// </summary>
        internal object ReferenceData { get; private set;  }

        /// <summary>
        /// The testable control that owns this reference.
        /// </summary>
        public ITestableControl Control { get; private set; }
        #endregion

        /// <summary>
        /// Determines whether an element ID matches a specified string.
        /// </summary>
        /// <param name="id">The ID to test.</param>
        /// <param name="toMatch">One or more candidate IDs.</param>
        /// <returns>TRUE if the test ID matches one of the candidates.</returns>
        public static bool IsMatch(string id, params NLSmartString[] toMatch)
        {
            // An empty list never matches. A null or empty candidate becomes "", which can only
            // match an id that is itself "".
            return (toMatch.Length > 0) &&
                                   (toMatch.Any(item => IsMatchNoCounter(id, NLSmartString.IsNullOrEmpty(item) ? string.Empty : item.ToUSEnglish())));
        }

        /// <summary>
        /// Determines whether an element ID matches a specified string.
        /// </summary>
        /// <param name="id">The ID to test.</param>
        /// <param name="toMatch">One or more candidate IDs.</param>
        /// <returns>TRUE if the test ID matches one of the candidates.</returns>
        public static bool IsMatch(string id, params string[] toMatch)
        {
            // A null candidate never matches, because IsMatchNoCounter rejects nulls.
            return (toMatch.Length > 0) &&
                                   (toMatch.Any(item => IsMatchNoCounter(id, item)));
        }

        /// <summary>
        /// Detmerines whether the current reference ID matches a specified ID.
        /// </summary>
        /// <param name="idToMatch">ID to test.</param>
        /// <returns>True if IDs match.</returns>
        public bool IsMatch(NLSmartString idToMatch)
        {
            // Null and empty both become "", so they match only an Id that is "".
            return IsMatch(NLSmartString.IsNullOrEmpty(idToMatch) ? String.Empty : idToMatch.ToUSEnglish());
        }

        /// <summary>
        /// Detmerines whether the current reference ID matches a specified ID.
        /// </summary>
        /// <param name="idToMatch">ID to test.</param>
        /// <returns>True if IDs match.</returns>
        public bool IsMatch(string idToMatch)
        {
            // A null Id never matches anything.
            return IsMatchNoCounter(Id, idToMatch);
        }

        /// <summary>
        /// Determines whether an element ID matches a specified string.
        /// </summary>
        /// <param name="id1">The ID to test.</param>
        /// <param name="id2">The candidate ID.</param>
        /// <returns>TRUE if the test ID matches the candidate.</returns>
        public static bool IsMatchNoCounter(string id1, string id2)
        {
            // Ordinal and case-insensitive, with no culture rules. A null on either side is false,
            // so two nulls do not match each other.
            return (id1 != null) && (id2 != null) && (0 == String.Compare(id1, id2, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        /// <param name="control">The testable control that owns this reference.</param>
        /// <param name="id">The reference ID.</param>
        /// <param name="referenceData">Control-specific data for the reference (may be null)</param>
        protected TestElementReference(ITestableControl control, string id, object referenceData)
        {
            // The constructor is protected, so instances come from Create or from subclasses such
            // as GridTestElementReference.
            this.Id = id;
            this.ReferenceData = referenceData;
            this.Control = control;
        }
        
        /// <summary>
        /// Create a test element reference.
        /// </summary>
        /// <param name="control">The control that owns the reference, and must generate any events that are
        /// triggered by test commands.</param>
        /// <param name="id">The element ID.</param>
        /// <returns>The new object that references the element.</returns>
        public static TestElementReference Create(ITestableControl control, string id)
        {
            return new TestElementReference(control, id, null);
        }

        /// <summary>
        /// Create a test element reference.
        /// </summary>
        /// <param name="control">The control that owns the reference, and must generate any events that are
        /// triggered by test commands.</param>
        /// <param name="id">The element ID.</param>
        /// <param name="referenceData">Control-specific data for the reference (may be null)</param>
        /// <returns>The new object that references the element.</returns>
        public static TestElementReference Create(ITestableControl control, string id, object referenceData)
        {
            return new TestElementReference(control, id, referenceData);
        }
    }

    #region Supporting Classes

    /// <summary>
    /// Specialization of TestElementReference used to refer to elements in a Grid.
    /// </summary>
    public class GridTestElementReference : TestElementReference
    {
        /// <summary>
        /// Default text of the error raised when a grid is given a reference that is not a grid
        /// reference; {0} is the name of the parameter.
        /// </summary>
        public const string ksParameterIsNull = "The parameter {0} is null or is not a grid reference.";

        #region Instance Properties
        /// <summary>
        /// TRUE if the reference ID indicates that the reference is to the current grid cell.
        /// </summary>
        public bool IsActiveCellReference { get; private set; }

        /// <summary>
        /// The row number of the cell, or 0 for a reference to the current cell.
        /// </summary>
        public int RowNum { get; set; }

        /// <summary>
        /// The number of the column in the grid, or 0 for a reference to the current cell.
        /// </summary>
        public int ColNum { get; set; }

        /// <summary>
        /// Indicates that the reference is to all rows in the grid.
        /// </summary>
        public bool AllRows { get; set; }

        /// <summary>
        /// Indicates that the reference is to all columns in the grid.
        /// </summary>
        public bool AllColumns { get; set; }
        #endregion

        #region Static Methods.
        /// <summary>
        /// Parse the string into its grid reference components.
        /// </summary>
        /// <param name="id">The ID to parse.</param>
        /// <param name="colNum">returns the column number, or -1 for all columns and for the current cell.</param>
        /// <param name="rowNum">Returns the row number, or -1 for all rows and for the current cell.</param>
        /// <param name="isActiveCellReference">returns false for explicit cell references, true for current cell.</param>
        /// <returns>True if this is a valid grid cell reference.</returns>
        public static bool IsGridCellReference(string id, out int rowNum, out int colNum, out bool isActiveCellReference)
        {
            // Default values.
            rowNum = -1;
            colNum = -1;

            // This single-pass loop lets break skip the regex for the active-cell id and go
            // straight to return true. Row and column then stay at -1.
            do
            {
                isActiveCellReference = false;                
                string activeCellId = UITestConstants.ACTIVE_CELL_TEST_ID;
                if (TestElementReference.IsMatchNoCounter(id, activeCellId))
                {
                    isActiveCellReference = true;
                    break;
                }

                // The regex groups are read by the names in UITestConstants, so the pattern and
                // the group names must change together.
                Match matchRef = Regex.Match(id, UITestConstants.GRID_CELL_ID_REGEXP, RegexOptions.IgnoreCase);
                if (!matchRef.Success)
                {
                    // A failed match reports 0, not -1, and returns false, so CreateIfValid
                    // returns null and these values are never used.
                    rowNum = 0;
                    colNum = 0;
                    return false;
                }

                // A group equal to GRID_ALL_ROWS_COLUMNS (case-insensitive) leaves -1, which means
                // all rows. Digits beyond the int range make int.Parse throw.
                if (0 != String.Compare(matchRef.Groups[UITestConstants.GRID_ROW_REGEXP_GROUP].Value, UITestConstants.GRID_ALL_ROWS_COLUMNS, true))
                {
                    rowNum = int.Parse(matchRef.Groups[UITestConstants.GRID_ROW_REGEXP_GROUP].Value);
                }

                // Same as rows: the all-columns marker keeps -1, anything else must parse as an
                // int.
                if (0 != String.Compare(matchRef.Groups[UITestConstants.GRID_COLUMN_REGEXP_GROUP].Value, UITestConstants.GRID_ALL_ROWS_COLUMNS, true))
                {
                    colNum = int.Parse(matchRef.Groups[UITestConstants.GRID_COLUMN_REGEXP_GROUP].Value);
                }
            } while (false);

            return true;
        }
        #endregion

        /// <summary>
        /// Create a new instance from parameters parsed from an ID. 
        /// </summary>
        /// <param name="id">The full element ID.</param>
        /// <param name="control">The control that owns the reference.</param>
        /// <param name="referenceData">Control-specific data for the reference (may be null)</param>
        /// <param name="activeCellReference">True if the reference is to the current cell.</param>
        protected GridTestElementReference(string id, ITestableControl control, object referenceData, bool activeCellReference) : 
        base(control, id, referenceData)
        {
            // AllRows and AllColumns are only set to true by CreateIfValid, after construction.
            this.IsActiveCellReference = activeCellReference;
            this.AllRows = false;
            this.AllColumns = false;
        }

        /// <summary>
        /// Returns an initialized instance of this class if the passed string is a valid grid cell ID.
        /// </summary>
        /// <param name="id">The string to check.</param>
        /// <param name="control">The testable control that owns this reference.</param>
        /// <param name="referenceData">Reference-specific data for the reference (may be null)</param>
        /// <returns>The initialized instance, or null if the string is not valid.</returns>
        public static GridTestElementReference CreateIfValid(string id, ITestableControl control, object referenceData)
        {
            int rowNum;
            int colNum;
            bool currentReference;
            // Ids that are neither the active-cell id nor a match for the grid pattern give null,
            // not an exception.
            if (!IsGridCellReference(id, out rowNum, out colNum, out currentReference))
            {
                return null;
            }

            // For the active cell, RowNum and ColNum stay at their default 0 and AllRows and
            // AllColumns stay false.
            GridTestElementReference result = new GridTestElementReference(id, control, referenceData, currentReference);

            // For explicit cell references, fill out the row/column.  A reference to all rows or all columns
            // defaults to row or column 1.
            if (!currentReference)
            {
                result.RowNum = rowNum;
                // -1 means all rows. The row becomes 1 and AllRows is set, so an all-rows
                // reference to column 3 gives RowNum 1, AllRows true, ColNum 3.
                if (rowNum < 0)
                {
                    result.RowNum = 1;
                    result.AllRows = true;
                }

                result.ColNum = colNum;
                // Same rule for columns: -1 gives ColNum 1 with AllColumns set.
                if (colNum < 0)
                {
                    result.ColNum = 1;
                    result.AllColumns = true;
                }
            }
            return result;
        }
    }
    #endregion
}
