/*
 * A Windows Forms control that only takes up vertical space in a layout. The height is fixed when
 * the control is constructed, and the width is taken from MaximumSize each time RefreshDisplay
 * runs. The IGCUIControl members forward directly to the inherited Control members, so code using
 * the interface sees the same state as the control itself. Writes to the Visible property of
 * IGCStaticVerticalSpacerControl are ignored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
  public class VGAVerticalSpacerControl : VGAUIBaseControl, IGCUIControl, IGCStaticVerticalSpacerControl
  {
    #region Constructors
    public VGAVerticalSpacerControl(int iHeight)
    {
      // InitializeComponent sets a FixedSingle border and a 0x1 size, so the border must be reset
      // after this call. The stored height is not applied here; it only takes effect on the first
      // RefreshDisplay.
      InitializeComponent();

      this.BorderStyle = BorderStyle.None;
      base.Visible = true;
      TabStop = false;
      m_iHeight = iHeight;
      AutoWidth = -1;
    }
    #endregion

    #region Implementation of IGCStaticVerticalSpacerControl
    /// <summary>
    /// Reads return the inherited visibility, which the constructor forces to true, and the setter
    /// discards every value.
    /// </summary>
    public bool Visible
    {
        get
        {
            return base.Visible;
        }
        set
        {
            //Do no set visible = true!!! The test teff will not work. 
        }
    }
    #endregion

    #region Protected overrides
    /// <summary>
    /// Returning null means the spacer supplies no default automation name.
    /// </summary>
    protected override string GetDefaultAutomationName()
    {
      return null;
    }

    #endregion Protected overrides 

    #region Public methods inherited from VGAUIBaseControl

    /// <summary>
    ///     Refreshes the display by making sure the width is fixed and that the height is the one given at construction
    /// </summary>
    public override void RefreshDisplay()
    {
      // With m_iHeight 12 and MaximumSize (240, 0), the control becomes 240x12. If MaximumSize is
      // left at its default of Size.Empty, the width becomes 0.
      Width = MaximumSize.Width;
      Height = m_iHeight;
    }

    #endregion Publics
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // The designer container is disposed only on an explicit dispose and only if it was created.
      // The base cleanup then always runs.
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Methods inherited from IGCUIControl

    /// <summary>
    /// This and the explicit implementations below pass values straight through to the base
    /// control, with no checks or conversion.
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

    Boolean IGCUIControl.Enabled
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

    Rectangle IGCUIControl.ClientRectangle
    {
      get
      {
        return base.ClientRectangle;
      }
    }

    /// <summary>
    /// Handlers are attached to the control's own events, so they fire for real input and painting.
    /// Removing a handler needs the same delegate instance that was added.
    /// </summary>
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

    #region Vars
    /// <summary>
    /// This is protected, so a subclass can change it. The next RefreshDisplay will then apply the
    /// new height.
    /// </summary>
    protected int m_iHeight;
    private System.ComponentModel.IContainer components;
    #endregion Variables

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // _VerticalSpacerControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = GUISettings.ControlBackgroundColor;
      this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.Name = "_VerticalSpacerControl";
      this.Size = new System.Drawing.Size(0, 1);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
