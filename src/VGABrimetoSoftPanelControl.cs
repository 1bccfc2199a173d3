using System;
using System.Drawing;
using System.Windows.Forms;

using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// Brimeto Soft Panel View Control.
	/// </summary>
	public class VGABrimetoSoftPanelControl : VGAUIBaseControl, IGCUIControl, IGCGpsBrimetoSoftPanelControl
	{
		#region --- Surface Members ---

		private System.ComponentModel.IContainer components = null;
		private Button _buttonOne;	//'1'
		/// <summary>
		/// Never shown itself. OnPaint draws the display inside its bounds using its font, so those
		/// set the display's placement and type size.
		/// </summary>
		private Label _statusPanel;	//Display
		private Button _buttonLess;	//'<'
		private Button _buttonMore;	//'>'
		private Button _buttonQuestion;		//Question
		private Button _buttonZero;	//'0'
		private Button _buttonSpace; //Space
		private Button _buttonPeriod; //'.'
		private Button _buttonDash; //'-'
		private Button _buttonLeft; // Left arrow
		private Button _buttonUp; //Up Arrow
		private Button _buttonDown; //Down Arrow
		private Button _buttonRight; //Right Arrow
		private Button _buttonEnter; //Enter key
		private Button _buttonBackSpace; // Backspace key
		private Button _buttonHome; // Home key
		private Button _buttonClear; // Clear key
		private Button _buttonFunction; // Function key
		private Button _buttonTwo; // 2
		private Button _buttonThree; // 3
		private Button _buttonEight; // 8
		private Button _buttonNine; // 9
		private Button _buttonEqual; // =
		private Button _buttonVolumndUp; // V+ Key
		private Button _buttonVolumnDown; // V- Key
		private Button _buttonA; // A key
		private Button _buttonB; // B key
		#endregion --- Surface Members ---

		#region --- Construction ---

		/// <summary>
		/// Creates the soft panel: the display and its keys.
		/// </summary>
		public VGABrimetoSoftPanelControl()
		{
			InitializeComponent();
			// NoWrap keeps each 40-character display line on one row.
			_statusFormat = new StringFormat(StringFormatFlags.NoWrap);
			// a caption taller than its key is drawn clipped, as on the device (Mono's button text format drops it)
			System.Reflection.FieldInfo keyFormat = typeof(ButtonBase).GetField("text_format_flags", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			foreach (Control key in Controls)
			{
				if (key is Button)
				{
					keyFormat.SetValue(key, (TextFormatFlags)keyFormat.GetValue(key) & ~TextFormatFlags.TextBoxControl);
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			// Released only on an explicit dispose, and nulled so a second call does nothing.
			if (disposing)
			{
				if (_statusFormat != null)
				{
					_statusFormat.Dispose();
					_statusFormat = null;
				}
			}
			base.Dispose(disposing);
		}

		#endregion --- Construction ---

		#region --- Initialization ---


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			_buttonOne = new Button();
			_statusPanel = new Label();
			_buttonLess = new Button();
			_buttonMore = new Button();
			_buttonQuestion = new Button();
			_buttonZero = new Button();
			_buttonSpace = new Button();
			_buttonPeriod = new Button();
			_buttonDash = new Button();
			_buttonLeft = new Button();
			_buttonUp = new Button();
			_buttonDown = new Button();
			_buttonRight = new Button();
			_buttonEnter = new Button();
			_buttonBackSpace = new Button();
			_buttonHome = new Button();
			_buttonClear = new Button();
			_buttonFunction = new Button();
			_buttonTwo = new Button();
			_buttonThree = new Button();
			_buttonEight = new Button();
			_buttonNine = new Button();
			_buttonEqual = new Button();
			_buttonVolumndUp = new Button();
			_buttonVolumnDown = new Button();
			_buttonA = new Button();
			_buttonB = new Button();
			SuspendLayout();
			//
			// _buttonOne
			//
			_buttonOne.Location = new Point(63, 99);
			_buttonOne.Name = "_buttonOne";
			_buttonOne.Size = new Size(54, 19);
			_buttonOne.TabIndex = 7;
			_buttonOne.Text = "1";
			_buttonOne.Click += new EventHandler(On1ButtonClicked);
			//
			// _statusPanel
			//
			_statusPanel.Font = new Font("StatusFont", 7F, FontStyle.Regular);
			_statusPanel.Location = new Point(4, 3);
			_statusPanel.Name = "_statusPanel";
			_statusPanel.Size = new Size(268, 65);
			_statusPanel.Text = "SCS900 Rocks";
			_statusPanel.Visible = false;
			// 
			// _buttonLess
			// 
			_buttonLess.Location = new Point(3, 72);
			_buttonLess.Name = "_buttonLess";
			_buttonLess.Size = new Size(54, 24);
			_buttonLess.TabIndex = 0;
			_buttonLess.Text = "<";
			_buttonLess.Click += new EventHandler(On_Button_Less);
			// 
			// _buttonMore
			// 
			_buttonMore.Location = new Point(63, 72);
			_buttonMore.Name = "_buttonMore";
			_buttonMore.Size = new Size(54, 24);
			_buttonMore.TabIndex = 2;
			_buttonMore.Text = ">";
			_buttonMore.Click += new EventHandler(On_Button_More);
			// 
			// _buttonQuestion
			// 
			_buttonQuestion.Location = new Point(123, 72);
			_buttonQuestion.Name = "_buttonQuestion";
			_buttonQuestion.Size = new Size(54, 24);
			_buttonQuestion.TabIndex = 3;
			_buttonQuestion.Text = "?";
			_buttonQuestion.Click += new EventHandler(On_Button_Question);
			// 
			// _buttonZero
			// 
			_buttonZero.Location = new Point(183, 72);
			_buttonZero.Name = "_buttonZero";
			_buttonZero.Size = new Size(54, 24);
			_buttonZero.TabIndex = 4;
			_buttonZero.Text = "0";

			_buttonZero.Click += new EventHandler(On0ButtonClicked);
			// 
			// _buttonSpace
			// 
			_buttonSpace.Location = new Point(242, 72);
			_buttonSpace.Name = "_buttonSpace";
			_buttonSpace.Size = new Size(58, 24);
			_buttonSpace.TabIndex = 5;
			_buttonSpace.Text = "Space";
			_buttonSpace.Click += new EventHandler(OnSpaceButtonClicked);
			// 
			// _buttonPeriod
			// 
			_buttonPeriod.Location = new Point(3, 99);
			_buttonPeriod.Name = "_buttonPeriod";
			_buttonPeriod.Size = new Size(54, 24);
			_buttonPeriod.TabIndex = 6;
			_buttonPeriod.Text = ".";

			_buttonPeriod.Click += new EventHandler(OnPeriodButtonClicked);
			// 
			// _buttonDash
			// 
			_buttonDash.Location = new Point(183, 99);
			_buttonDash.Name = "_buttonDash";
			_buttonDash.Size = new Size(54, 19);
			_buttonDash.TabIndex = 9;
			_buttonDash.Text = "-";

			_buttonDash.Click += new EventHandler(OnDashButtonClicked);
			// 
			// _buttonLeft
			// 
			_buttonLeft.Location = new Point(3, 126);
			_buttonLeft.Name = "_buttonLeft";
			_buttonLeft.Size = new Size(54, 24);
			_buttonLeft.TabIndex = 11;
			_buttonLeft.Text = "Left";
			_buttonLeft.Click += new EventHandler(OnLeftButtonClicked);
			// 
			// _buttonUp
			// 
			_buttonUp.Location = new Point(63, 120);
			_buttonUp.Name = "_buttonUp";
			_buttonUp.Size = new Size(54, 19);
			_buttonUp.TabIndex = 12;
			_buttonUp.Text = "Up";

			_buttonUp.Click += new EventHandler(OnUpButtonClicked);
			//
			// _buttonDown
			//
			_buttonDown.Location = new Point(123, 120);
			_buttonDown.Name = "_buttonDown";
			_buttonDown.Size = new Size(54, 19);
			_buttonDown.TabIndex = 13;
			_buttonDown.Text = "Down";
			_buttonDown.Click += new EventHandler(OnDownButtonClicked);
			// 
			// _buttonRight
			// 
			_buttonRight.Location = new Point(183, 120);
			_buttonRight.Name = "_buttonRight";
			_buttonRight.Size = new Size(54, 19);
			_buttonRight.TabIndex = 14;
			_buttonRight.Text = "Right";

			_buttonRight.Click += new EventHandler(OnRightButtonClicked);
			// 
			// _buttonEnter
			// 
			_buttonEnter.Location = new Point(123, 141);
			_buttonEnter.Name = "_buttonEnter";
			_buttonEnter.Size = new Size(54, 19);
			_buttonEnter.TabIndex = 18;
			_buttonEnter.Text = "Enter";
			_buttonEnter.Click += new EventHandler(OnEnterButtonClicked);
			// 
			// _buttonBackSpace
			// 
			_buttonBackSpace.Location = new Point(3, 153);
			_buttonBackSpace.Name = "_buttonBackSpace";
			_buttonBackSpace.Size = new Size(54, 24);
			_buttonBackSpace.TabIndex = 16;
			_buttonBackSpace.Text = "Back Space";

			_buttonBackSpace.Click += new EventHandler(OnBackSpaceButtonClicked);
			// 
			// _buttonHome
			// 
			_buttonHome.Location = new Point(123, 162);
			_buttonHome.Name = "_buttonHome";
			_buttonHome.Size = new Size(54, 19);
			_buttonHome.TabIndex = 21;
			_buttonHome.Text = "Home";
			_buttonHome.Click += new EventHandler(OnHomeButtonClicked);
			// 
			// _buttonClear
			// 
			_buttonClear.Location = new Point(183, 141);
			_buttonClear.Name = "_buttonClear";
			_buttonClear.Size = new Size(54, 19);
			_buttonClear.TabIndex = 19;
			_buttonClear.Text = "Clear";

			_buttonClear.Click += new EventHandler(OnClearButtonClicked);
			// 
			// _buttonFunction
			// 
			_buttonFunction.Location = new Point(63, 141);
			_buttonFunction.Name = "_buttonFunction";
			_buttonFunction.Size = new Size(54, 19);
			_buttonFunction.TabIndex = 17;
			_buttonFunction.Text = "Func";
			_buttonFunction.Click += new EventHandler(OnFunctionButtonClicked);
			// 
			// _buttonTwo
			// 
			_buttonTwo.Location = new Point(123, 99);
			_buttonTwo.Name = "_buttonTwo";
			_buttonTwo.Size = new Size(54, 19);
			_buttonTwo.TabIndex = 8;
			_buttonTwo.Text = "2";
			_buttonTwo.Click += new EventHandler(On2ButtonClicked);
			// 
			// _buttonThree
			// 
			_buttonThree.Location = new Point(258, 104);
			_buttonThree.Name = "_buttonThree";
			_buttonThree.Size = new Size(30, 19);
			_buttonThree.TabIndex = 10;
			_buttonThree.Text = "3";
			_buttonThree.Click += new EventHandler(On3ButtonClicked);
			// 
			// _buttonEight
			// 
			_buttonEight.Location = new Point(258, 152);
			_buttonEight.Name = "_buttonEight";
			_buttonEight.Size = new Size(30, 19);
			_buttonEight.TabIndex = 24;
			_buttonEight.Text = "8";
			_buttonEight.Click += new EventHandler(On8ButtonClicked);
			// 
			// _buttonNine
			// 
			_buttonNine.Location = new Point(240, 128);
			_buttonNine.Name = "_buttonNine";
			_buttonNine.Size = new Size(30, 19);
			_buttonNine.TabIndex = 22;
			_buttonNine.Text = "9";
			_buttonNine.Click += new EventHandler(On9ButtonClicked);
			// 
			// _buttonEqual
			// 
			_buttonEqual.Location = new Point(274, 128);
			_buttonEqual.Name = "_buttonEqual";
			_buttonEqual.Size = new Size(30, 19);
			_buttonEqual.TabIndex = 23;
			_buttonEqual.Text = "=";
			_buttonEqual.Click += new EventHandler(OnEqualButtonClicked);
			// 
			// _buttonVolumndUp
			// 
			_buttonVolumndUp.Location = new Point(276, 20);
			_buttonVolumndUp.Name = "_buttonVolumndUp";
			_buttonVolumndUp.Size = new Size(27, 15);
			_buttonVolumndUp.TabIndex = 26;
			_buttonVolumndUp.Click += new EventHandler(On_Button_Volumn_Up);
			// 
			// _buttonVolumnDown
			// 
			_buttonVolumnDown.Location = new Point(276, 37);
			_buttonVolumnDown.Name = "_buttonVolumnDown";
			_buttonVolumnDown.Size = new Size(27, 15);
			_buttonVolumnDown.TabIndex = 27;
			_buttonVolumnDown.Click += new EventHandler(On_Button_Volumn_Down);
			// 
			// _buttonA
			// 
			_buttonA.Location = new Point(276, 3);
			_buttonA.Name = "_buttonA";
			_buttonA.Size = new Size(27,15);
			_buttonA.TabIndex = 25;
			_buttonA.Click += new EventHandler(On_Button_A);
			// 
			// _buttonB
			// 
			_buttonB.Location = new Point(276, 54);
			_buttonB.Name = "_buttonB";
			_buttonB.Size = new Size(27, 15);
			_buttonB.TabIndex = 28;
			_buttonB.Click += new EventHandler(On_Button_B);
			// 
			// SoftPanelControl
			// 
			AutoScaleDimensions = new SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			Controls.Add(_buttonB);
			Controls.Add(_buttonVolumnDown);
			Controls.Add(_buttonVolumndUp);
			Controls.Add(_buttonA);
			Controls.Add(_buttonEight);
			Controls.Add(_buttonEqual);
			Controls.Add(_buttonNine);
			Controls.Add(_buttonHome);
			Controls.Add(_buttonClear);
			Controls.Add(_buttonEnter);
			Controls.Add(_buttonFunction);
			Controls.Add(_buttonBackSpace);
			Controls.Add(_buttonRight);
			Controls.Add(_buttonDown);
			Controls.Add(_buttonUp);
			Controls.Add(_buttonLeft);
			Controls.Add(_buttonThree);
			Controls.Add(_buttonDash);
			Controls.Add(_buttonTwo);
			Controls.Add(_buttonOne);
			Controls.Add(_buttonPeriod);
			Controls.Add(_buttonSpace);
			Controls.Add(_buttonZero);
			Controls.Add(_buttonQuestion);
			Controls.Add(_buttonMore);
			Controls.Add(_statusPanel);
			Controls.Add(_buttonLess);
			Name = "SoftPanelControl";
			Size = new Size(306, 182);
			Paint += new PaintEventHandler(OnPaint);
			ResumeLayout(false);
		}

		protected override string GetDefaultAutomationName()
		{
			// The panel gives no default automation name.
			return null;
		}
		
		#endregion --- Initialization ---

		#region --- SoftPanelView ---

		/// <summary>
		/// A key was pressed on the soft panel (here at the GUI) send soft panel button pressed arguments to 
		/// the registered clients.
		/// </summary>
		/// <name>SoftPanelKeyPressed</name>
		public event SoftPanelKeyPressedEvent SoftPanelKeyPressed;

		/// <summary>
		/// Notify the registered soft panel key pressed clients.
		/// </summary>
		/// <name>OnSoftPanelKeyPressed</name>
		/// <param name="key">soft panel key</param>
		public void OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys key)
		{
			// With no subscribers, a key press is dropped.
			if (SoftPanelKeyPressed != null)
			{
				this.SoftPanelKeyPressed(this, new SoftPanelButtonPressedArgs(key));
			}
		}

		/// <summary>
		/// Set the image to be displayed along with an updated cursor position.
		/// </summary>
		/// <name>SetSoftPanelImage</name>
		/// <param name="image">the image we are displaying</param>
		/// <param name="cursorPos">the cursor position</param>
		public void SetSoftPanelImage(char[] image, uint cursorPos)
		{
			// ignore invalid images
			if (image.Length != SOFT_PANEL_DISPLAY_SIZE)
			{
				return;
			}

			// bfirst_image is also set when any character differs, so it ends up meaning the whole
			// display needs repainting.
			bool bfirst_image = false;
			if (_sp_display_image == null)
			{
				bfirst_image = true;
			}

			if (!bfirst_image)
			{
				for (int i = 0; i < image.Length; ++i)
				{
					if (image[i] != _sp_display_image[i])
					{
						bfirst_image = true;
						break;
					}
				}
			}

			if (bfirst_image)
			{
				// A copy is kept so later changes to the caller's array cannot alter the shown
				// text or the next comparison.
				_sp_display_image = (char[])image.Clone();
				// A new or changed image repaints the whole display area, cursor included.
				Invalidate(_statusPanel.Bounds);
				_sp_cursor_pos = cursorPos;
			}
			else
			{
				//invalidate area around cursor
				Invalidate(verticalBarRectangle(_sp_cursor_pos));
				// With unchanged text, only the old and new cursor cells are repainted: the old
				// bar is erased and the new one drawn.
				Invalidate(verticalBarRectangle(cursorPos));
				_sp_cursor_pos = cursorPos;
			}
		}

		#endregion - SoftPanelView

		#region - VGASoftPanelControl

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>keyPressEventHandler</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void On_Button_Less(
			object sender,
			System.EventArgs e)
		{
			// Each key handler maps one button to one SoftPanelKeys value and raises
			// SoftPanelKeyPressed.
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.BUTTON_LESS);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>keyPressEventHandler</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void On_Button_More(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.BUTTON_MORE);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>keyPressEventHandler</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void On_Button_Question(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.BUTTON_QUESTION);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>keyPressEventHandler</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void On_Button_Volumn_Up(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.BUTTON_VOLUMN_UP);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>keyPressEventHandler</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void On_Button_Volumn_Down(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.BUTTON_VOLUMN_DOWN);	
		}
		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>keyPressEventHandler</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void On_Button_A(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.BUTTON_A);	
		}
		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>keyPressEventHandler</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void On_Button_B(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.BUTTON_B);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>OnSpaceButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void OnSpaceButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_SPACE);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>OnPeriodButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void OnPeriodButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_PERIOD);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>OnDashButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void OnDashButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_DASH);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>OnLeftButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void OnLeftButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_LEFT);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>On1ButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void On1ButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_ONE);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>On0ButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void On0ButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_ZERO);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>OnEnterButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void OnEnterButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_ENTER);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>OnUpButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void OnUpButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_UP);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>On2ButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void On2ButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_TWO);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>OnFunctionButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void OnFunctionButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_FUNCTION);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>On3ButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void On3ButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_THREE);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>OnBackSpaceButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void OnBackSpaceButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_BACK_SPACE);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>On8ButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void On8ButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_EIGHT);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>On9ButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void On9ButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_NINE);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>OnEqualButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void OnEqualButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_EQUAL);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>OnRightButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void OnRightButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_RIGHT);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>OnClearButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void OnClearButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_CLEAR);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>OnHomeButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void OnHomeButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_HOME);	
		}

		/// <summary>
		/// <Handles button press/>
		/// </summary>
		/// <name>OnDownButtonClicked</name>
		/// <param name="sender">object that received event</param>
		/// <param name="e">empty event args</param>
		private void OnDownButtonClicked(
			object sender,
			System.EventArgs e)
		{
			OnSoftPanelKeyPressed(SoftPanelButtonPressedArgs.SoftPanelKeys.KEY_DOWN);	
		}

		/// <summary>
		/// The scs900 StatusPanel paint event handler.
		/// </summary>
		///<param name="sender">owner</param>
		///<params name="e">event arguments</params>
		private void OnPaint(
			object sender,
			PaintEventArgs e)
		{
			// The status Label is hidden, and this handler draws the four text lines, the border
			// and the cursor bar in its place.
			Rectangle rect = _statusPanel.Bounds;
			Rectangle rectClient = rect;

			Graphics g = e.Graphics;
			Pen pen = BaseUIControlFactory.Instance.UISettings.BlackPen;
			SolidBrush blackBrush = BaseUIControlFactory.Instance.UISettings.BlackBrush;
			Size sizeChar = _statusText;
			g.DrawRectangle(pen, rect);
			// The text is inset 2 px inside the drawn border.
			rectClient.Inflate(-2, -2);
			for (int i = 0; i < SOFT_PANEL_DISPLAY_LENGTH; i++)
			{
				string LineText;

				// Until the first valid image arrives, only the border is drawn.
				if (_sp_display_image == null)
				{
					continue;
				}

				LineText = new string(_sp_display_image, i * SOFT_PANEL_DISPLAY_LINE_LENGTH,
					SOFT_PANEL_DISPLAY_LINE_LENGTH);
				g.DrawString(LineText, _statusPanel.Font, blackBrush, rectClient, _statusFormat);
				// Lines advance by the measured height of "A", the same cell height that
				// verticalBarRectangle uses.
				rectClient.Y += sizeChar.Height;
			}

			// No cursor then just return..
			if((!_blink)||(_sp_cursor_pos >= SOFT_PANEL_DISPLAY_SIZE))
			{
				;
			}
			else
			{
				// The bar is drawn only when _blink is set and the position lies inside the 160
				// cells. A position of 160 or more draws no bar.
				g.FillRectangle(blackBrush, verticalBarRectangle(_sp_cursor_pos));
			}
			// _blink flips on every paint, whatever caused it, so the bar appears on every other
			// paint.
			_blink = !_blink;
		}

		/// <summary>
		/// Get the status text size.
		/// </summary>
		private Size _statusText
		{
			get
			{
				// A height of 0 means not yet measured. The size lives in a static field, so the
				// first measurement, made with that panel's font, is shared by every instance.
				if (_statusSizeDisplay.Height == 0)
				{
					Graphics g = CreateGraphics();
					using (g)
					{
						_statusSizeDisplay = CFString.MeasureString(g, _statusPanel.Font, "A");
					}
				}
				return _statusSizeDisplay; 
			}
		}
			
		/// <summary>
		/// The cursor is displayed at position. Given a cursor position
		/// calculate the corresponding rectangle to display the cursor within.
		/// </summary>
		/// <name>verticalBarRectangle</name>
		/// <param name="cursorPos">cursor position</param>
		/// <return>rectangle to display the cursor in</return>
		private Rectangle verticalBarRectangle(uint cursorPos)
		{
			// Cursor 85 gives column 5 and row 2. With 7x12 cells and the display at (4, 3), the
			// bar is at (40, 28) with size 7x12.
			int column = (int) cursorPos % SOFT_PANEL_DISPLAY_LINE_LENGTH;
			int row = (int) cursorPos / SOFT_PANEL_DISPLAY_LINE_LENGTH;
			Size charSize = _statusText;
			Rectangle rect = _statusPanel.Bounds;
			return new Rectangle(rect.X + (column * charSize.Width + 1), 
				rect.Y + (row * charSize.Height + 1), 
				charSize.Width, 
				charSize.Height);
		}
		#endregion - VGASoftPanelControl

		/// <summary>
		/// 160 characters make 4 lines of 40; any other image length is ignored by
		/// SetSoftPanelImage.
		/// </summary>
		private const int SOFT_PANEL_DISPLAY_SIZE = 160;
		private const int SOFT_PANEL_DISPLAY_LENGTH = 4;
		private const int SOFT_PANEL_DISPLAY_LINE_LENGTH = 40;

		/// <summary>
		/// Shared by all instances; see _statusText.
		/// </summary>
		private static Size _statusSizeDisplay = new Size(0,0);
		private char[] _sp_display_image;
		/// <summary>
		/// Toggled on every paint of the panel.
		/// </summary>
		private bool _blink = false;
		/// <summary>
		/// Positions 0 to 159 address a display cell; higher values show no cursor.
		/// </summary>
		private uint _sp_cursor_pos = 0;
		private StringFormat _statusFormat = null;
		private FixedGuiControlLayouts _controlLayout;

		/// <summary>
		/// These interface members forward to the inherited Control members of the same name.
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

		Rectangle IGCUIControl.ClientRectangle 
		{ 
			get 
			{ 
				return base.ClientRectangle; 
			} 
		} 

		event System.Windows.Forms.PaintEventHandler IGCUIControl.Paint 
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

		event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseMove 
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

		event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseDown 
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

		event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseUp 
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

		event System.Windows.Forms.KeyEventHandler IGCUIControl.KeyDown 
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

		event System.Windows.Forms.KeyEventHandler IGCUIControl.KeyUp 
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
	}
}
