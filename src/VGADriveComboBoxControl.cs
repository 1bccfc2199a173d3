using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// A control hosting a drive selection combo box
	/// </summary>
	public class VGADriveComboBoxControl : VGAUIBaseControl, IGCUIControl, IDisposable, ITestableElement, IGCDriveComboBoxControl
	{
		#region Private Vars

		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private DriveComboBox driveComboBox;

		#endregion Private Vars

		#region Constructor

		/// <summary>
		/// Construct the drive combo box control
		/// </summary>
		public VGADriveComboBoxControl()
		{
			// InitializeComponent creates driveComboBox, which SelectedDrive, RefreshDisplay and
			// the focus handlers all dereference, so it must run before anything else touches the
			// control.
			InitializeComponent();
		}

		#endregion Constructor

		#region Public Properties

		/// <summary>
		/// Gets or sets the name of the currently selected drive item.
		/// </summary>
		public string SelectedDrive
		{
			get { return driveComboBox.SelectedDrive; }
			set { driveComboBox.SelectedDrive = value; }
		}

		#endregion Public Properties

		#region IDisposable interface implementation

		/// <summary>
		/// Solution to "Dispose" CA1801 warning
		/// </summary>
		/// <param name="disposing">If not disposing, just return.</param>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here; driveComboBox sits in Controls, and
			// base Control disposal disposes child controls.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion IDisposable interface implementation

		#region ITestableElement

		/// <summary>
		/// Retrieves the default name property used as part of automation
		/// </summary>
		/// <returns>The default name of this control</returns>
		protected override string GetDefaultAutomationName()
		{
			return null;
		}

		#endregion ITestableElement

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.driveComboBox = new Brimeto.SCS900.UI.VGA.DriveComboBox();
			this.SuspendLayout();
			// 
			// driveComboBox
			// 
			this.driveComboBox.Font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.FoS_Standard_Bold);
			this.driveComboBox.Location = new System.Drawing.Point(0,3);
			this.driveComboBox.Name = "driveComboBox";
			this.driveComboBox.Size = new System.Drawing.Size(271, 31);
			this.driveComboBox.TabIndex = 1;
			this.driveComboBox.GotFocus += new System.EventHandler(this.DoDataChangedGotFocus);
			this.driveComboBox.SelectedValueChanged += new System.EventHandler(this.DriveComboBox_OnSelectedItemChanged);
			this.driveComboBox.LostFocus += new System.EventHandler(this.DoDataChangedLostFocus);
			this.driveComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DriveComboBox_OnKeyDown);
			this.driveComboBox.KeyPress += this.SuppressKeyboardInput;
			// 
			// VGADriveComboBoxControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.driveComboBox);
			this.Name = "VGADriveComboBoxControl";
			this.Size = new System.Drawing.Size(271, 38);
			this.ResumeLayout(false);
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Refreshes the contents for the control
		/// </summary>
		public override void RefreshDisplay()
		{
			// With nothing selected and at least one item, the first item is selected so the
			// control never shows blank while drives exist; with an empty list the selection stays
			// null.
			object selectedItem = this.driveComboBox.SelectedItem;
			if (selectedItem == null)
			{
				if (driveComboBox.Items.Count > 0)
				{
					driveComboBox.SelectedItem = driveComboBox.Items[0];
				}
			}
			// The control takes its width from MaximumSize and the combo box is inset one pixel on
			// each side while keeping its designer Y offset, e.g. a maximum width of 271 gives a
			// combo box at x=1 that is 269 wide.
			Size size = MaximumSize;
			Width = size.Width;
			driveComboBox.Location = new Point(1, driveComboBox.Location.Y);
			driveComboBox.Width = (Width - 2);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Every key press is marked handled, so typing never changes the text; a drive can only be
		/// picked from the list.
		/// </summary>
		private void SuppressKeyboardInput(object sender, KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		private void DriveComboBox_OnSelectedItemChanged(object sender, EventArgs e)
		{
			// While the base class is handling editing events, the focus handlers report start and
			// cancel, and a selection change is not reported. Otherwise finish-editing is
			// signalled first, then subscribers.
			if (!IsHandlingEditingEvent)
			{
				//Notify the base class that editing has finished:
				NotifyFinishEditingEventHandlers(sender, e);

				//Notify subscribers that the user has selected a different drive:
				if (this.OnSelectedItemChanged != null)
				{
					// Subscribers receive null EventArgs and must not dereference them.
					this.OnSelectedItemChanged(this, null);
				}
			}
		}

		/// <summary>
		/// Handles key presses on the drive combo box; no action is taken
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DriveComboBox_OnKeyDown(object sender, KeyEventArgs e)
		{
			// The handler exists only to keep the KeyDown wiring. Typed characters are already
			// swallowed by SuppressKeyboardInput.
			return;
		}

		private void DoDataChangedLostFocus(object sender, EventArgs e)
		{
			if (IsHandlingEditingEvent)
			{
				// This restores the control's own background (white from the designer) and undoes
				// the gold highlight set when focus arrived.
				driveComboBox.BackColor = this.BackColor;
				driveComboBox.Invalidate();
				NotifyCancelEditingEventHandlers(sender, e);
			}
		}

		private void DoDataChangedGotFocus(object sender, EventArgs e)
		{
			if (IsHandlingEditingEvent)
			{
				// Gold marks the combo box as being edited. It stays until focus leaves and the
				// lost-focus handler resets it.
				driveComboBox.BackColor = System.Drawing.Color.Gold;
				driveComboBox.Invalidate();
				NotifyStartEditingEventHandlers(sender, new StartEditingEventArgs(NextPanelActionType.MoveToNextControl));
			}
		}

		#endregion

		#region Public Event

		/// <summary>
		/// An event that fires when the user selects a different drive
		/// </summary>
		public event EventHandler OnSelectedItemChanged;

		#endregion
	}
}

namespace Brimeto.SCS900.UI.VGA
{
	#region SmartButton class

	/// <summary>
	/// A beveled button control
	/// </summary>
	public class SmartButton : Control, IGCSmartButton
	{
		#region Enums & Vars

		/// <summary>
		/// The 2 scenarios the button could find itself in
		/// </summary>
		public enum States
		{ 
			/// <summary>
			/// Button is in its natural state (i.e. it is NOT being pushed)
			/// </summary>
			Normal, 
			/// <summary>
			/// Button is being pushed
			/// </summary>
			Pushed 
		}

		private GUISettings.FontRole fontSize = GUISettings.FontRole.FoS_Standard;
		private System.ComponentModel.IContainer components;
		private Notelib.NLSmartString smartText = null;
		private States state = States.Normal;
		private DialogResult dialogResult = DialogResult.None;

		#endregion Enums & Vars

		#region IDisposable interface implementation

		/// <summary>
		/// Solution to "Dispose" CA1801 warning
		/// </summary>
		/// <param name="disposing">If not disposing, just return.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				// This removes the handler added in the constructor. Without it the language
				// controller keeps the disposed button reachable and LanguageChanged would still
				// run on it.
				MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 -= this.LanguageChanged;
			}

			base.Dispose(disposing);
		}

		#endregion IDisposable interface implementation

		#region Constructor

		/// <summary>
		/// Construct a button
		/// </summary>
		public SmartButton()
		{
			InitializeComponent();
			// This is paired with the removal in Dispose; every constructed button must be
			// disposed to unsubscribe.
			MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 += new LanguageChangedHandler(LanguageChanged);
		}

		#endregion Constructor

		#region Public Methods

		/// <summary>
		/// On a language change the cached font for the current FontSetting is reapplied and the
		/// smart text re-rendered. Without smart text the current Text is left as is.
		/// </summary>
		private void LanguageChanged(object Sender, ILanguageChangedArgs theEvent)
		{
			// Update the font size based on the language
			base.Font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(FontSetting);
			
			if (SmartText == null)
				return;

			Text = SmartText.ToString();
		}

		/// <summary>
		/// The SmartText of this object
		/// </summary>
		public Notelib.NLSmartString SmartText
		{
			set
			{
				smartText = value;
				// The value must not be null, because ToString on it would throw.
				Text = value.ToString(); 
			}
			get { return smartText; }	
		}
		/// <summary>
		/// The Text of this object
		/// </summary>
		public string Text
		{
			// Text can only be set from inside the class, through SmartText or a language change;
			// Invalidate repaints with the new string.
			private set { base.Text = value; Invalidate(); }
			get { return base.Text; }	
		}

		/// <summary>
		/// The default dialog response this button will generate (if applicable)
		/// </summary>
		public DialogResult DialogResult
		{
			get { return dialogResult; }
			set { dialogResult = value; }
		}

		/// <summary>
		/// The Font of this button
		/// </summary>
		public System.Drawing.Font Font
		{
			// Painting uses this font, always taken from FontSetting, not base.Font.
			get { return BaseUIControlFactory.Instance.UISettings.GetCachedFont(FontSetting); }
		}

		/// <summary>
		/// The font setting of this button
		/// </summary>
		internal virtual GUISettings.FontRole FontSetting
		{
			get
			{
				return fontSize;
			}

			set
			{
				fontSize = value;
				// This keeps base.Font in step with FontSetting, so both read the same role.
				base.Font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(value);
			}
		}

		#endregion Public Methods

		#region Designer generated code

		/// <summary>
		/// Required designer method - do not modify
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region Mouse event overrides

		/// <summary>
		/// React to a click - pass the dialog result on to the owning form (if applicable)
		/// </summary>
		/// <param name="e">The event arguments</param>
		protected override void OnClick(System.EventArgs e)
		{
			if (Enabled == false)
				return;
			// Setting DialogResult on the top-level form before Click is raised lets a modally
			// shown form close with this result.
			if (DialogResult != DialogResult.None && TopLevelControl is Form)
			{
				((Form)TopLevelControl).DialogResult = DialogResult;
			}
			base.OnClick(e);
		}

		/// <summary>
		/// React to the press of the mouse
		/// </summary>
		/// <param name="e">The mouse event arguments</param>
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			if (Enabled == false) //Exit a disabled button.  Enable suppresses ALL mouse events
				return;
			// Capture keeps mouse input on the button, so MouseUp arrives even when released
			// outside it. Refresh paints the pushed look at once rather than waiting for the next
			// paint.
			state = States.Pushed;
			Capture = true;
			base.OnMouseDown(e);
			Refresh();
		}

		/// <summary>
		/// React to the release of the mouse
		/// </summary>
		/// <param name="e">The mouse event arguments</param>
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			// The state is reset before the Enabled check, so a button disabled while held down is
			// not left drawn as pushed.
			state = States.Normal;

			if (Enabled == false) //Exit a disabled button.  Enable suppresses ALL mouse events
				return;

			Focus();
			base.OnMouseUp(e);
			Invalidate();
		}

		/// <summary>
		/// Simulate a click on the button
		/// </summary>
		public void SimulateClick()
		{
			if (Enabled == false) //Exit a disabled button.  Enable suppresses ALL mouse events
				return;
			

			// The pushed look is painted synchronously and held for 50 ms on the calling thread so
			// it is visible, then painted back to normal.
			state = States.Pushed;
			Refresh();
			Thread.Sleep(50);
			state = States.Normal;
			Focus();
			Refresh();

			// BeginInvoke queues OnClick to run after SimulateClick returns and after the repaint.
			// It needs the control's handle to exist.
			BeginInvoke(new EventHandler(InternalSimulateClick),
				new object[] { this, new System.EventArgs() });
		}

		/// <summary>
		/// Perform the simulated click by calling OnClick(e).
		/// </summary>
		/// <param name="sender">We're either the button or a test code object. Pass it along for consistency</param>
		/// <param name="e">EventArgs. Pass them along for consistency.</param>
		protected void InternalSimulateClick(object sender, EventArgs e)
		{
			OnClick(e);
		}

		#endregion Mouse event overrides

		#region Resize event overrides
		/// <summary>
		/// React to the resize of the control - just invalidate
		/// </summary>
		/// <param name="e">The event arguments associated with the resize</param>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			Invalidate();
		}
		#endregion Resize event overrides

		#region Painting methods
		/// <summary>
		/// React to paint messages
		/// </summary>
		/// <param name="e">The event arguments associated with the paint event</param>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.Graphics g = e.Graphics;

			Brush brushBK;
			Brush brushFT;
			Pen penBorder;

			// The pushed colours win over the disabled ones; disabled grey only applies in the
			// normal state.
			if (state == States.Normal)
			{
				if (Enabled == false)
				{
                    brushBK = new SolidBrush(System.Drawing.Color.LightGray);
                    brushFT = new SolidBrush(System.Drawing.Color.DarkGray);
                    penBorder = new Pen(System.Drawing.Color.DarkGray, 2);
				}
				else
				{
					brushBK = new SolidBrush(GUISettings.ButtonBackgroundColor);
                    brushFT = new SolidBrush(System.Drawing.Color.White);
                    penBorder = new Pen(System.Drawing.Color.Gray, 2);
				}
			}
			else //Pushed
			{
                brushBK = new SolidBrush(System.Drawing.Color.Gold);
                brushFT = new SolidBrush(System.Drawing.Color.Black);
                penBorder = new Pen(System.Drawing.Color.Black, 2);
			}

			//Fill rectangle
			g.FillRectangle(brushBK, 0, 0, Width, Height);

			//Draw border
			g.DrawRectangle(penBorder, 0, 0, Width - 1, Height - 1);

			//Center the text
			SizeF textSize = new System.Drawing.SizeF();
			// Text is centred only along an axis where it fits, otherwise it starts at 0. For
			// example, a width of 100 and text 60 wide give x=20.
			float x = 0;
			float y = 0;

			textSize = e.Graphics.MeasureString(Text, Font);

			if (textSize.Width < Width) x = (Width - textSize.Width) / 2;
			if (textSize.Height < Height) y = (Height - textSize.Height) / 2;

			//Write text
			g.DrawString(Text, Font, brushFT, x, y);
			
			//Dispose
			brushBK.Dispose();
			// Brushes and the pen are created on every paint, so they are disposed here.
			brushFT.Dispose();
			penBorder.Dispose();
		}
		#endregion Painting method
	}
	#endregion SmartButton class
}
