/*
 * A toolbar of sticky buttons that act as a one-pressed-at-a-time group and can be dragged.
 * AddControl wires each sticky button's mouse events so that MouseDown captures the button,
 * MouseMove raises DragFxlButton and MouseUp raises DropFxlButton, both with the pointer in screen
 * coordinates. DragButtonToHere marks the sticky button under a screen point as a drop target by
 * blanking its text and flipping its pressed state. ClearDraggedButton puts that saved state back.
 * The IGCUIControl members at the end pass straight through to the control's own properties and
 * events.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Brimeto.Notelib;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// Generic Base Class for layout panels within the User Interface
	/// </summary>
	public class VGAFxlToolbar : VGAToolbar, IGCUIControl, IFxlToolbar
	{
		#region Class Variables
		/// <summary>
		///		Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion
		#region IDisposable Support
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		///     Required method for Designer support - do not modify
		///     the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		}
		#endregion
		#region IFxlToolbar Implementation
		/// <summary>
		/// Raised with the dragged button and the pointer's screen position when the mouse is
		/// released over the same button that started the drag.
		/// </summary>
		public event Action<IGCBitmapButtonControl, Point> DropFxlButton;
		/// <summary>
		/// Raised on every mouse move while a button is captured, with the pointer's screen
		/// position.
		/// </summary>
		public event Action<IGCBitmapButtonControl, Point> DragFxlButton;

		/// <summary>
		/// Set by StartDrag and cleared by EndDrag; DragMouse and EndDrag only raise events for the
		/// button held here.
		/// </summary>
		protected IGCBitmapButtonControl m_CapturedFxlButton;
		/// <summary>
		/// The button now shown as the drop target, with its pressed state and text saved in the
		/// next two fields so ClearDraggedButton can restore them.
		/// </summary>
		protected VGAFxlStickyButton m_TargetButton = null;
		protected NLSmartString m_strTargetCode;
		protected bool m_bTargetButtonPressed;
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public VGAFxlToolbar()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region VGAFxlStickyButton methods
		/// <summary>
		/// Releases every other button once one becomes pressed; this relies on GetControls
		/// yielding only sticky buttons. Releasing a button leaves the others as they are.
		/// </summary>
		protected void ClickButton(VGAFxlStickyButton stickyButton)
		{
			if (stickyButton.Pressed)
				foreach (VGAFxlStickyButton btn in GetControls())
					if (btn != stickyButton)
						btn.Pressed = false;
		}

		/// <summary>
		/// Returns the button's Visible value.
		/// </summary>
		protected bool IsButtonVisible(VGAFxlStickyButton stickyButton)
		{
			if (!stickyButton.Visible)
				return false;
			return stickyButton.Visible;
		}

		/// <summary>
		/// Returns the button's Enabled value.
		/// </summary>
		protected bool IsButtonEnabled(VGAFxlStickyButton stickyButton)
		{
			if (!stickyButton.Enabled)
				return false;
			return stickyButton.Enabled;
		}
		#endregion
		#region Drag n' Drop methods
		protected void StartDrag(IGCBitmapButtonControl fxlButton)
		{
			// Capture keeps MouseMove and MouseUp coming to this button while the pointer is
			// outside it, so the drag can be followed across the screen.
			fxlButton.Capture = true;

			m_CapturedFxlButton = fxlButton;
		}

		protected void DragMouse(IGCBitmapButtonControl fxlButton, int x, int y)
		{
			if (m_CapturedFxlButton == fxlButton)
			{
				Point ptScreen = fxlButton.PointToScreen(new Point(x, y));

				if (DragFxlButton !=null)
					DragFxlButton(fxlButton, ptScreen);
			}
		}

		/// <summary>
		/// Capture is released on whatever button was captured, but a drop is reported only when
		/// the release comes from that same button. The captured reference is cleared in every
		/// case, so a later move raises nothing until the next MouseDown.
		/// </summary>
		protected void EndDrag(IGCBitmapButtonControl fxlButton, int x, int y)
		{
				if (m_CapturedFxlButton != null)
				{
					m_CapturedFxlButton.Capture = false;
					if (m_CapturedFxlButton == fxlButton)
					{
						Point ptScreen = fxlButton.PointToScreen(new Point(x, y));

						if (DropFxlButton != null)
						{
							DropFxlButton(fxlButton, ptScreen);
						}
					}
				}
				m_CapturedFxlButton = null;
		}
		#endregion Drag n' Drop methods

		#region IVGAUIControl Members

		public override void AddControl(IGCUIControl control)
		{
			VGAFxlStickyButton stickyButton = control as VGAFxlStickyButton;
			// Only sticky buttons get the click and drag handlers; every control is still added to
			// Controls below.
			if(stickyButton.IsStickyButton)
			{
				stickyButton.Click += delegate { ClickButton(stickyButton); };
				stickyButton.MouseDown += delegate (object b, MouseEventArgs c) { StartDrag(stickyButton); };
				stickyButton.MouseMove += delegate (object b, MouseEventArgs c) { DragMouse(stickyButton, c.X, c.Y); };
				stickyButton.MouseUp += delegate (object b, MouseEventArgs c) { EndDrag(stickyButton, c.X, c.Y); };
			}
			control.AddToParentControl(this, Controls);
		}

		public override void RemoveControl(IGCUIControl control)
		{
			control.RemoveFromParentControl(this, Controls);
		}

		/// <summary>
		/// Called with a screen point, so each button converts it to its own client coordinates
		/// before the hit test.
		/// </summary>
		public void DragButtonToHere(IGCBitmapButtonControl buttonDragged, Point screenPnt)
		{
			foreach (VGAFxlStickyButton fxlButton in GetControls())
			{
				if (fxlButton.IsStickyButton)
				{
					Point clientPnt = fxlButton.PointToClient(screenPnt);
					if (fxlButton.ClientRectangle.Contains(clientPnt))
					{
						// Leaving the current target or the dragged button's own slot unchanged
						// avoids toggling it again on every mouse move.
						if ((fxlButton == m_TargetButton) || (fxlButton == buttonDragged))
							return;
						// The previous target is restored first, so only one button at a time
						// shows the preview.
						ClearDraggedButton();
						{
							m_bTargetButtonPressed = fxlButton.Pressed;
							m_strTargetCode = fxlButton.Text;
							m_TargetButton = fxlButton;
							fxlButton.Text = NLSmartString.Empty;
							// The flipped state and blank text are the visible preview; the saved
							// values let ClearDraggedButton undo it exactly.
							fxlButton.Pressed = !fxlButton.Pressed;
							return;
						}
					}
				}
			}
			// The point is over no sticky button, so any earlier preview is removed.
			ClearDraggedButton();
		}

		public void ClearDraggedButton()
		{
			if (m_TargetButton != null)
			{
				m_TargetButton.Pressed = m_bTargetButtonPressed;
				m_TargetButton.Text = m_strTargetCode;
				m_TargetButton = null;
			}
		}
		#endregion // IVGAUIControl Members

		#region IGCUIControl member delegation
		/// <summary>
		/// Explicit IGCUIControl implementation; this and the members below forward to the matching
		/// Control property or event unchanged.
		/// </summary>
		Point IGCUIControl.Location
		{ 
			get { return Location; }
			set { Location = value; }
		}

		Size IGCUIControl.Size
		{ 
			get { return Size; }
			set { Size= value; }
		}

		System.Drawing.Rectangle IGCUIControl.Bounds
		{ 
			get { return Bounds; }
			set { Bounds = value; }
		}

		int IGCUIControl.Width
		{ 
			get { return Width; }
			set { Width = value; }
		}

		int IGCUIControl.Height
		{ 
			get { return Height; }
			set { Height = value; }
		}

		bool IGCUIControl.Visible
		{ 
			get { return Visible; }
			set { Visible = value; }
		}

		bool IGCUIControl.Enabled
		{
			get { return Enabled; }
			set { Enabled = value; }
		}

		bool IGCUIControl.Capture
		{ 
			get { return Capture; }
			set { Capture = value; }
		}

		bool IGCUIControl.TabStop
		{ 
			get { return TabStop; }
			set { TabStop = value; }
		}

		int IGCUIControl.TabIndex
		{
			get { return TabIndex; }
			set { TabIndex = value; }
		}

		System.Drawing.Rectangle IGCUIControl.ClientRectangle
		{ 
			get { return ClientRectangle; }
		}

		event System.Windows.Forms.PaintEventHandler IGCUIControl.Paint
		{
			add { Paint += value; }
			remove { Paint -= value; }
		}

		event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseMove
		{
			add { MouseMove += value; }
			remove { MouseMove -= value; }
		}

		event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseDown
		{
			add { MouseDown += value; }
			remove { MouseDown -= value; }
		}

		event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseUp
		{
			add { MouseUp += value; }
			remove { MouseUp -= value; }
		}

		event System.Windows.Forms.KeyEventHandler IGCUIControl.KeyDown
		{
			add { KeyDown += value; }
			remove { KeyDown -= value; }
		}

		event System.Windows.Forms.KeyEventHandler IGCUIControl.KeyUp
		{
			add { KeyUp += value; }
			remove { KeyUp -= value; }
		}
		#endregion
	}
}
