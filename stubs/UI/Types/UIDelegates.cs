// Stand-in for the host application's UI delegates and event-argument classes (namespace
// Brimeto.SCS900.UI), which are not in the repo. Plain data carriers: they hold what they are given.
using System;
using System.Windows.Forms;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI
{
    /// <summary>A status-bar item was clicked; itemNumber is the part of the item that was hit.</summary>
    public delegate void StatusItemEventHandler(int itemNumber);

    /// <summary>A control asks its container to verify the data just entered.</summary>
    public delegate void DataVerificationEventHandler(object sender, DataVerificationEventArgs e);

    /// <summary>The user cancelled an entry (Esc); the key that did it.</summary>
    public delegate void CancelVerificationEventHandler(object sender, KeyEventArgs e);

    /// <summary>A control asks its container to process the user's input.</summary>
    public delegate void UserInputProcessEventHandler(object sender, UserInputProcessEventArgs e);

    /// <summary>An item (radio button, check box, file) with the given index was clicked.</summary>
    public delegate void ItemClickHandler(int index);

    /// <summary>Called when the user cancels a wait box.</summary>
    public delegate void CancelCallback();

    /// <summary>The cut/fill value of a topbar item changed.</summary>
    public delegate void CutFillChangeDelegate(object sender, CutFillChangeEventArgs e);

    /// <summary>A check box in a data grid was clicked.</summary>
    public delegate void DataGridCheckBoxEventHandler(object sender, DataGridCheckBoxEventArgs e);

    /// <summary>The file browser hit an exception on path; returns true when it was handled.</summary>
    public delegate bool FileBrowserExceptionDelegate(Exception e, string path);

    /// <summary>A key of the GPS soft panel was pressed.</summary>
    public delegate void SoftPanelKeyPressedEvent(object sender, SoftPanelButtonPressedArgs e);

    /// <summary>Creates the progress bar a wait box shows.</summary>
    public delegate ProgressBar CreateProgressBar();

    /// <summary>Detail mode of the stakeout map was switched on or off.</summary>
    public delegate void DetailModeVisibility(object sender, DetailModeVisibleArgs e);

    /// <summary>Arguments of <see cref="DataVerificationEventHandler"/>: the key that started the
    /// verification (may be null) and whether the data was accepted.</summary>
    public class DataVerificationEventArgs : EventArgs
    {
        public DataVerificationEventArgs(KeyEventArgs keyEventArgs)
        {
            KeyEvent = keyEventArgs;
            IsSucceeded = true;
        }

        /// <summary>The key that started the verification, or null.</summary>
        public KeyEventArgs KeyEvent { get; private set; }

        /// <summary>Whether the data was verified successfully.</summary>
        public bool IsSucceeded { get; set; }
    }

    /// <summary>Arguments of <see cref="UserInputProcessEventHandler"/>: whether processing is
    /// needed and whether it succeeded (set by the handler).</summary>
    public class UserInputProcessEventArgs : EventArgs
    {
        public bool ProcessRequired { get; set; }

        public bool ProcessSucceeded { get; set; }
    }

    /// <summary>Arguments of <see cref="CutFillChangeDelegate"/>: the new cut/fill value.</summary>
    public class CutFillChangeEventArgs : EventArgs
    {
        public CutFillChangeEventArgs(double cutFill)
        {
            CutFill = cutFill;
        }

        /// <summary>The new cut (positive) or fill (negative) value.</summary>
        public double CutFill { get; private set; }
    }

    /// <summary>Text of a topbar data item changed (the host's spelling "Agrs" kept).</summary>
    public class TextChangeEventAgrs : EventArgs
    {
        public TextChangeEventAgrs(NLSmartString oldText, NLSmartString newText)
        {
            OldText = oldText;
            NewText = newText;
        }

        public NLSmartString OldText { get; private set; }

        public NLSmartString NewText { get; private set; }
    }

    /// <summary>Arguments of <see cref="DataGridCheckBoxEventHandler"/>: the cell clicked.</summary>
    public class DataGridCheckBoxEventArgs : EventArgs
    {
        public DataGridCheckBoxEventArgs(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }
    }

    /// <summary>A column header of a sortable data grid was clicked.</summary>
    public class ColumnHeaderClickedEventArgs : EventArgs
    {
        public ColumnHeaderClickedEventArgs(IGCSortableDataGridColumn column)
        {
            Column = column;
        }

        /// <summary>The column whose header was clicked.</summary>
        public IGCSortableDataGridColumn Column { get; private set; }

        /// <summary>Set by a handler that dealt with the click itself.</summary>
        public bool Handled { get; set; }
    }

    /// <summary>The tilt bubble was clicked at a tilt position.</summary>
    public class BubbleClickedEventArgs : EventArgs
    {
        public BubbleClickedEventArgs(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; private set; }

        public double Y { get; private set; }

        /// <summary>Set by a handler that dealt with the click.</summary>
        public bool Handled { get; set; }
    }

    /// <summary>Arguments of <see cref="SoftPanelKeyPressedEvent"/>: the key pressed.</summary>
    public class SoftPanelButtonPressedArgs : EventArgs
    {
        /// <summary>Keys of the GPS receiver's soft panel.</summary>
        public enum SoftPanelKeys
        {
            BUTTON_LESS,
            BUTTON_MORE,
            BUTTON_QUESTION,
            BUTTON_VOLUMN_UP,
            BUTTON_VOLUMN_DOWN,
            BUTTON_A,
            BUTTON_B,
            KEY_SPACE,
            KEY_PERIOD,
            KEY_DASH,
            KEY_EQUAL,
            KEY_CLEAR,
            KEY_HOME,
            KEY_LEFT,
            KEY_RIGHT,
            KEY_UP,
            KEY_DOWN,
            KEY_ENTER,
            KEY_FUNCTION,
            KEY_BACK_SPACE,
            KEY_ZERO,
            KEY_ONE,
            KEY_TWO,
            KEY_THREE,
            KEY_EIGHT,
            KEY_NINE,
        }

        public SoftPanelButtonPressedArgs(SoftPanelKeys key)
        {
            Key = key;
        }

        public SoftPanelKeys Key { get; private set; }
    }
}
