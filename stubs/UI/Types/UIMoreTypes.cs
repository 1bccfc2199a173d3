// Stand-in for more of the host application's UI enums and delegates (namespace Brimeto.SCS900.UI),
// not in the repo: button shapes, detail-mode arrows, stakeout item kinds, file-control selection,
// the callbacks the host hands to controls, and the opaque-drawing callback with its arguments.
// Plain value/delegate types; OpaqueDrawArgs only carries what it is given.
using System.Collections.Generic;
using System.Drawing;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI
{
    /// <summary>Shape of an arrow (scroll) button.</summary>
    public enum AngleButtonShapes
    {
        Triangle = 0,
        Rectangle = 1,
        Rounded = 2,
    }

    /// <summary>Shape of a joystick button.</summary>
    public enum JoystickButtonShapes
    {
        ARROW = 0,
        CIRCLE = 1,
    }

    /// <summary>Arrow images of the stakeout map's detail mode (direction to go).</summary>
    public enum DetailModeBitmaps
    {
        North = 0,
        NorthEast,
        East,
        SouthEast,
        South,
        SouthWest,
        West,
        NorthWest,
    }

    /// <summary>What a stakeout status item stakes out.</summary>
    public enum StakeoutType
    {
        feature = 0,
        catchpoint = 1,
        sideslope = 2,
    }

    /// <summary>What a road-stakeout status item stakes out.</summary>
    public enum RoadStakeoutType
    {
        feature = 0,
        catchpoint = 1,
        location = 2,
    }

    /// <summary>What the selection of a file or folder control changed to.</summary>
    public enum FileControlSelectType
    {
        /// <summary>The directory changed; nothing is selected.</summary>
        DirChanged = 0,
        /// <summary>A file was selected (not a valid choice in a folder control).</summary>
        FileChanged = 1,
        INVALID_FILE = FileChanged,
        /// <summary>A folder was selected (both the folder and the selection changed).</summary>
        ChangeToBoth = 2,
        VALID_FOLDER = ChangeToBoth,
    }

    /// <summary>The selection of a file or folder control changed.</summary>
    public delegate void FileControlSelectItemEvent(FileControlSelectType e);

    /// <summary>The Browse button of a select-file control was pressed.</summary>
    public delegate void SelectFileBrowse(object sender);

    /// <summary>The slope method of a slope entry control changed.</summary>
    public delegate void OnSlopeMethodChangeHandler(SlopeMethod method);

    /// <summary>Gives the controls to attach to a combo-box item when it is selected.</summary>
    public delegate IGCUIControl[] AttachControlDelegate();

    /// <summary>Gives a data grid the header texts after a cell changed.</summary>
    public delegate IEnumerable<NLSmartString> DataGridGetHeaderTextsEventHandler();

    /// <summary>Draws a bitmap darkened/blended onto a graphics; the host hands it to the factory
    /// (SetOpaqueDrawingMethod, SetAlphaBlendDrawingMethod).</summary>
    public delegate void DrawOpaque(OpaqueDrawArgs args);

    /// <summary>Arguments of <see cref="DrawOpaque"/>: where to draw which bitmap, and how opaque.</summary>
    public class OpaqueDrawArgs
    {
        public OpaqueDrawArgs(Graphics graphics, NLSmartBitmap bitmap, int x, int y, int width, int height, byte opacity)
        {
            Graphics = graphics;
            Bitmap = bitmap;
            X = x;
            Y = y;
            Width = width;
            Height = height;
            Opacity = opacity;
        }

        public Graphics Graphics { get; private set; }

        public NLSmartBitmap Bitmap { get; private set; }

        public int X { get; private set; }

        public int Y { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        /// <summary>0 = transparent, 255 = opaque.</summary>
        public byte Opacity { get; private set; }
    }
}
