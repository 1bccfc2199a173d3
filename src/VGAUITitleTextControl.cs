using System.Drawing;
using System.Windows.Forms;

using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
  public partial class VGAUITitleTextControl : VGAUIStaticTextControl, IGCTitleTextControl
  {
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public VGAUITitleTextControl()
    {
      // Creates the components container that Dispose releases, and sets font-based auto scaling.
      InitializeComponent();
    }

    #endregion

    #region Properties

        /// <summary>
        /// Changed only through the Title setter, which keeps Name in step with it.
        /// </summary>
        public NLSmartString SmartTitle { get; private set; }

        /// <summary>
        /// Title and SmartTitle read the same stored value; Title is the writable entry point.
        /// </summary>
        public NLSmartString Title
        {
            get { return SmartTitle; }
            set
            {
                SmartTitle = value;
                // Value must not be null: ToString is called on it, and SmartTitle has already
                // been stored by then. The control's Name follows the title text.
                Name = value.ToString();
            }
        }

    #endregion

    /// <summary>
    /// The explicit implementations allow interface consumers to use the base class members via interface methods (VGAUIControl)
    /// </summary>
    #region IGCUIControl explicit interface implementation

    /// <summary>
    /// Gets or sets the location of the upper left corner of the control relative to the upper left corner of its container.
    /// </summary>
    Point IGCUIControl.Location
    {
      // Each member forwards to the inherited Control member of the same name. Interface callers
      // and direct callers therefore read and change the same state.
      get { return Location; }
      set { Location = value; }
    }

    /// <summary>
    /// Gets or sets the size of the control.
    /// </summary>
    Size IGCUIControl.Size
    {
      get { return Size; }
      set { Size = value; }
    }

    /// <summary>
    /// Gets or sets the display rectangle.
    /// </summary>
    Rectangle IGCUIControl.Bounds
    {
      get { return Bounds; }
      set { Bounds = value; }
    }

    /// <summary>
    /// Gets or sets the display width.
    /// </summary>
    int IGCUIControl.Width
    {
      get { return Width; }
      set { Width = value; }
    }

    /// <summary>
    /// Gets or sets the display height.
    /// </summary>
    int IGCUIControl.Height
    {
      get { return Height; }
      set { Height = value; }
    }

    /// <summary>
    /// Gets or sets whether the control is visible.
    /// </summary>
    bool IGCUIControl.Visible
    {
      get { return Visible; }
      set { Visible = value; }
    }

    /// <summary>
    /// Gets or sets whether the control is enabled.
    /// </summary>
    bool IGCUIControl.Enabled
    {
      get { return Enabled; }
      set { Enabled = value; }
    }

    /// <summary>
    /// Gets or sets whether the control has captured the mouse.
    /// </summary>
    bool IGCUIControl.Capture
    {
      get { return Capture; }
      set { Capture = value; }
    }

    /// <summary>
    /// Gets or sets whether the control can receive the focus via TAB key
    /// </summary>
    bool IGCUIControl.TabStop
    {
      get { return TabStop; }
      set { TabStop = value; }
    }

    /// <summary>
    /// Gets or sets the tab index. Only used when TabStop is true.
    /// </summary>
    int IGCUIControl.TabIndex
    {
      get { return TabIndex; }
      set { TabIndex = value; }
    }

    /// <summary>
    /// Gets the client area of the control
    /// </summary>
    Rectangle IGCUIControl.ClientRectangle
    {
      get { return ClientRectangle; }
    }

    /// <summary>
    /// Occurs when the control is redrawn
    /// </summary>
    event PaintEventHandler IGCUIControl.Paint
    {
      // Handlers go straight onto the inherited Control event. A handler added through the
      // interface can therefore be removed through the control directly, and the reverse also
      // holds.
      add { Paint += value; }
      remove { Paint -= value; }
    }

    /// <summary>
    /// Occurs when the pointing device moves over the control
    /// </summary>
    event MouseEventHandler IGCUIControl.MouseMove
    {
      add { MouseMove += value; }
      remove { MouseMove -= value; }
    }

    /// <summary>
    /// Occurs when the pointing device is pressed while over the control
    /// </summary>
    event MouseEventHandler IGCUIControl.MouseDown
    {
      add { MouseDown += value; }
      remove { MouseDown -= value; }
    }

    /// <summary>
    /// Occurs when the pointing device is released while over the control
    /// </summary>
    event MouseEventHandler IGCUIControl.MouseUp
    {
      add { MouseUp += value; }
      remove { MouseUp -= value; }
    }

    /// <summary>
    /// Fired when key down
    /// </summary>
    event KeyEventHandler IGCUIControl.KeyDown
    {
      add { KeyDown += value; }
      remove { KeyDown -= value; }
    }

    /// <summary>
    /// Fired when key up
    /// </summary>
    event KeyEventHandler IGCUIControl.KeyUp
    {
      add { KeyUp += value; }
      remove { KeyUp -= value; }
    }

    #endregion
  }
}
