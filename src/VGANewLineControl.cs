using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.SCS900.Testing.API;
using Brimeto.SCS900.Map;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// A UI control to replace text field ouput of <see cref="NewLineControl"/> for VGA devices
    /// </summary>
	public class VGANewLineControl : VGAUIBaseControl, IGCUIControl, IGCStaticNewLineControl
	{

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Back steps on the text field
		/// </summary>
		private Int32 m_BackSteps;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed parts are released only when disposing is true, as on an explicit Dispose
			// call; on the finalizer path they are left alone.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			// The base cleanup runs on both paths, whatever the value of disposing.
			base.Dispose( disposing );
		}

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // VGANewLineControl
            // 
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.White;
            Size = new Size(0, 0);
            BorderStyle = BorderStyle.FixedSingle;
            AutoScaleDimensions = new SizeF(96F, 96F);
            Name = "VGANewLineControl";
            ResumeLayout(false);

        }

		#region IGCStaticNewLineControl Members

        /// <summary>
        /// Gets the back steps on the text field of the forms
        /// </summary>
		public Int32 BackSteps
		{
			get
			{
				// A plain field read, with no computation and no cached state.
				return m_BackSteps;
			}
			set
			{
				// Any Int32 is stored as given, including zero and negative values; the
				// constructor's Int32.MaxValue is the default it treats as infinite back steps.
				m_BackSteps = value;
			}
		}

		#endregion

		#region VGAUIBaseControl members
		/// <summary>
        /// Gets the default name of the automation.
		/// </summary>
		/// <returns></returns>
        protected override string GetDefaultAutomationName()
		{
			// This control offers no default automation name and hands null back to the caller.
			return null;
		}
		
		#endregion

        /// <summary>
        /// Constructor
        /// </summary>
		public VGANewLineControl()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

			//infinite back steps
			BackSteps = Int32.MaxValue;

			//hide the control and make it visible once data are filled
			Visible = false;
		}

		#region IGCUIControl Members
        /// <summary>
        /// Refreshs the display.
        /// </summary>
		public override void RefreshDisplay()
		{
            // Set the height and width to zero
            Width = 0;
            // Width is set before Height and nothing is drawn, so a refresh always returns the
            // control to 0×0 while leaving Visible unchanged; any size set through
            // IGCUIControl.Size or Bounds is lost at the next refresh.
            Height = 0;
		}
		#endregion

        #region IGCUIControl Members

        /// <summary>
        /// These explicit members can be reached only through an IGCUIControl reference, and each
        /// one reads or writes the base member. For example, setting IGCUIControl.Location to (10,
        /// 20) moves the control itself, and base.Bounds shows the same change.
        /// </summary>
        Point IGCUIControl.Location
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

        Size IGCUIControl.Size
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

        Rectangle IGCUIControl.Bounds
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

        /// <summary>
        /// Only a getter is forwarded here, so the interface exposes the client area as read-only.
        /// </summary>
        Rectangle IGCUIControl.ClientRectangle
        {
            get
            {
                return base.ClientRectangle;
            }
        }

        /// <summary>
        /// Adding and removing handlers goes to the base Paint event, so there is only one handler
        /// list. A handler added through the interface can be removed either through the interface
        /// or directly on the control.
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

        /// <summary>
        /// The key events are forwarded the same way, so handlers attached through the interface
        /// fire for the control's own KeyDown and KeyUp.
        /// </summary>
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
    }
}
