/*
 * An editable numeric field whose drop-down switches between showing an elevation and an
 * antenna/target height. SetHeightElevation sets both numbers together. currentType decides which
 * of them is formatted into the text box, and picking a menu entry changes currentType, the label
 * and the shown value. Text is formatted and parsed with the coordinate height formatter. Clicks
 * on the drop-down arrow are re-raised through OnClickArrowButton, and the IGCUIControl members
 * pass straight through to the base control.
 */
using System;
using System.Windows.Forms;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Framework.Converter;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
  #region - VGAEnterHeightOrElevationControl -
  public class VGAEnterHeightOrElevationControl : VGAUIEditableTextControl, IGCUIControl, IGCEnterHeightOrElevationControl
  {
    #region - (public) Constructor & Destructor -

    /// <summary>
    /// type chooses the menu entry that is selected at start.
    /// </summary>
    public VGAEnterHeightOrElevationControl(DoubleValueType type) : base(true)
    {
      // Menu order matters: OnDropDownMenuItemSelected maps index 1 to BottomCap and every other
      // index to LeftNode, so elevation must stay first and height second.
      AddDropDownMenuItem(SCS900Strings.Lbl_Elevation, OnDropDownMenuItemSelected, DoubleValueType.LeftNode);
      AddDropDownMenuItem(SCS900Strings.Lbl_AntennaTargetHeight, OnDropDownMenuItemSelected, DoubleValueType.BottomCap);

      currentType = type;

      SelectDropDownMenuByData(type);

      ClickOnDropDownArrowButton += VGAEnterHeightOrElevationControl_ClickOnDropDownArrowButton;

      // Keeps the drop-down's text-box height in step with this control's own text box.
      dropdownMenuControl.TextBoxHeight = textBox.Height;
    }

    #endregion

    #region - (protected) Methods -
    protected override void Dispose(bool disposing)
    {
      // Detached before base disposal so arrow clicks are no longer relayed.
      ClickOnDropDownArrowButton -= VGAEnterHeightOrElevationControl_ClickOnDropDownArrowButton;
      base.Dispose(disposing);
    }

    /// <summary>
    /// Fetched from Formatters.Instance on every access rather than cached; SetValue and Parse both
    /// use the same format flags.
    /// </summary>
    protected IDoubleFormatter CurrentFormatter
    {
      get 
      {
        IDoubleFormatter  currentFormatter = Formatters.Instance.GetDoubleFormatter(
          (DoubleFormatTypes.CoordsDoubleFormatNoM |
          DoubleFormatTypes.HeightDoubleFormat));

        return currentFormatter;
      }
    }
    #endregion

    #region - (public) Methods -
    public void SetValue(double value)
    {
      ValueText = CurrentFormatter.ToString(value, true);
    }
    /// <summary>
    /// Returns false on any exception from the formatter and sets value to -9.99e+27, so the out
    /// parameter is always assigned.
    /// </summary>
    public bool Parse(out double value)
    {
      try
      {
        value = CurrentFormatter.FromString(ValueText.ToString());
        return true;
      }
      catch
      {
        value = -9.99e+27;
        return false;
      }
    }


    public DoubleValueType GetCurrentType()
    {
      return currentType;
    }

    /// <summary>
    /// Changes only the type and the menu selection; this call does not update the label or the
    /// shown number.
    /// </summary>
    public void SetCurrentType(DoubleValueType type)
    {
      currentType = type;
      SelectDropDownMenuByData(type);
    }

    public double GetCurrentElevation()
    {
      return elevation;
    }

    public double GetCurrentHeight()
    {
      return height;
    }

    /// <summary>
    /// Both values are stored even though only one is shown, so switching the menu later can
    /// display the other without another call. BottomCap shows the height; any other type shows the
    /// elevation.
    /// </summary>
    public void SetHeightElevation(double dHeight, double dElevation)
    {
      elevation = dElevation;
      height = dHeight;

      if (currentType == DoubleValueType.BottomCap)
      {
        SetValue(height);
      }
      else
      {
        SetValue(elevation);
      }
    }

    private void OnDropDownMenuItemSelected(int index, object data)
    {
      // The branch uses the menu position; the data argument is ignored.
      switch (index)
      {
        case 1:
          {
            currentType = DoubleValueType.BottomCap;
          }
          break;
        default:
          {
            currentType = DoubleValueType.LeftNode;
          }
          break;
      }

      // Once the type is settled, the label and text switch to the stored value for that type, and
      // RefreshDisplay then redraws.
      switch (currentType)
      {
        case DoubleValueType.LeftNode:
          {
            LabelText = SCS900Strings.Lbl_Elevation;
            SetValue(elevation);
          }
          break;
        case DoubleValueType.BottomCap:
          {
            LabelText = SCS900Strings.Lbl_AntennaTargetHeight;
            SetValue(height);
          }
          break;
        default:
          break;
      }

      RefreshDisplay();
    }

    public void CloseDropDown()
    {
      this.CloseDropDownControl();
    }

    /// <summary>
    /// Re-raises the base arrow-click event with the original sender and arguments; nothing happens
    /// when there are no subscribers.
    /// </summary>
    public void VGAEnterHeightOrElevationControl_ClickOnDropDownArrowButton(object sender, EventArgs e)
    {
      if (this.OnClickArrowButton != null)
      {
        this.OnClickArrowButton(sender, e);
      }
    }

    #region - UI Implements -
    /// <summary>
    /// Returns the TextBoxHeight override when one is set, otherwise the live text box height.
    /// </summary>
    public override int GetTextBoxHeight()
    {
      if (TextBoxHeight == -1)
        return textBox.Height;

      return TextBoxHeight;
    }
    #endregion


    #region IGCUIControl
    /// <summary>
    /// Explicit interface members that forward each property and event to the base control
    /// unchanged.
    /// </summary>
    System.Drawing.Point IGCUIControl.Location
    {
      get
      {
        return base.Location;
      }
      set
      {
        base.Location = value;
      }
    }

    System.Drawing.Size IGCUIControl.Size
    {
      get
      {
        return base.Size;
      }
      set
      {
        base.Size = value;
      }
    }

    System.Drawing.Rectangle IGCUIControl.Bounds
    {
      get
      {
        return base.Bounds;
      }
      set
      {
        base.Bounds = value;
      }
    }

    int IGCUIControl.Width
    {
      get
      {
        return base.Width;
      }
      set
      {
        base.Width = value;
      }
    }

    int IGCUIControl.Height
    {
      get
      {
        return base.Height;
      }
      set
      {
        base.Height = value;
      }
    }

    bool IGCUIControl.Visible
    {
      get
      {
        return base.Visible;
      }
      set
      {
        base.Visible = value;
      }
    }

    bool IGCUIControl.Enabled
    {
      get
      {
        return base.Enabled;
      }
      set
      {
        base.Enabled = value;
      }
    }

    bool IGCUIControl.Capture
    {
      get
      {
        return base.Capture;
      }
      set
      {
        base.Capture = value;
      }
    }

    bool IGCUIControl.TabStop
    {
      get
      {
        return base.TabStop;
      }
      set
      {
        base.TabStop = value;
      }
    }

    int IGCUIControl.TabIndex
    {
      get
      {
        return base.TabIndex;
      }
      set
      {
        base.TabIndex = value;
      }
    }

    System.Drawing.Rectangle IGCUIControl.ClientRectangle
    {
      get
      {
        return base.ClientRectangle;
      }
    }

    event PaintEventHandler IGCUIControl.Paint
    {
      add
      {
        base.Paint += value;
      }
      remove
      {
        base.Paint -= value;
      }
    }

    event MouseEventHandler IGCUIControl.MouseMove
    {
      add
      {
        base.MouseMove += value;
      }
      remove
      {
        base.MouseMove -= value;
      }
    }

    event MouseEventHandler IGCUIControl.MouseDown
    {
      add
      {
        base.MouseDown += value;
      }
      remove
      {
        base.MouseDown -= value;
      }
    }

    event MouseEventHandler IGCUIControl.MouseUp
    {
      add
      {
        base.MouseUp += value;
      }
      remove
      {
        base.MouseUp -= value;
      }
    }

    event KeyEventHandler IGCUIControl.KeyDown
    {
      add
      {
        base.KeyDown += value;
      }
      remove
      {
        base.KeyDown -= value;
      }
    }

    event KeyEventHandler IGCUIControl.KeyUp
    {
      add
      {
        base.KeyUp += value;
      }
      remove
      {
        base.KeyUp -= value;
      }
    }
    #endregion

    #endregion

    #region - (public) EventHandler -

    public event EventHandler OnClickArrowButton;

    #endregion

    #region - (private) Variables -

    /// <summary>
    /// Both stay 0 until SetHeightElevation supplies values.
    /// </summary>
    private double elevation = 0;
    private double height = 0;
    /// <summary>
    /// The constructor argument replaces this default; the menu handler and SetCurrentType change
    /// it later.
    /// </summary>
    private DoubleValueType currentType = DoubleValueType.BottomCap;

    /// <summary>
    /// Public override read by GetTextBoxHeight; -1 means it has not been set.
    /// </summary>
    public int TextBoxHeight = -1;

    #endregion
  }
  #endregion
}
