using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Brimeto.Notelib;
using Brimeto.SCS900.Resources;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// VGA Joystick control. It contains 4 joystick buttons and 2 track bar controls for setting
    /// vertical speed and horizontal speed.
    /// </summary>
    public class VGAJoystickControl : VGAUIBaseControl, IGCUIControl, IGCJoystickControl
    {
        /// <summary>
        /// Joystick button for moving right
        /// </summary>
        protected VGAJoyStickButton joyStickButtonRight;
        /// <summary>
        /// Joystick button for moving left
        /// </summary>
        protected VGAJoyStickButton joyStickButtonLeft;
        /// <summary>
        /// Joystick button for moving down
        /// </summary>
        protected VGAJoyStickButton joyStickButtonDown;
        /// <summary>
        /// Joystick button for moving up
        /// </summary>
        protected VGAJoyStickButton joyStickButtonUp;

        /// <summary>
        /// Retrieve default automation name. This control has none.
        /// </summary>
        /// <returns>default automation name</returns>
        protected override string GetDefaultAutomationName()
        {
            // This control has no default automation name.
            return null;
        }

        /// <summary>
        /// Subscribes method to <see cref="VGAJoyStickButton.MouseUp"/> event
        /// for the <see cref="VGAJoystickControl.joyStickButtonUp">Up</see> button.
        /// </summary>
        /// <exception cref="ArgumentNullException"><c>value</c> is a null reference.</exception>
        public event Action UpMouseUp
        {
            // These events forward straight to the inner buttons. The buttons are created in the
            // constructor, so subscribing only works on a constructed control.
            add { joyStickButtonUp.MouseUp += value; }
            remove { joyStickButtonUp.MouseUp -= value; }
        }
        /// <summary>
        /// Subscribes method to <see cref="VGAJoyStickButton.MouseDown"/> event
        /// for the <see cref="VGAJoystickControl.joyStickButtonUp">Up</see> button.
        /// </summary>
        /// <exception cref="ArgumentNullException"><c>value</c> is a null reference.</exception>
        public event Action UpMouseDown
        {
            add { joyStickButtonUp.MouseDown += value; }
            remove { joyStickButtonUp.MouseDown -= value; }
        }

        /// <summary>
        /// Subscribes method to <see cref="VGAJoyStickButton.MouseUp"/> event
        /// for the <see cref="VGAJoystickControl.joyStickButtonDown">Down</see> button.
        /// </summary>
        /// <exception cref="ArgumentNullException"><c>value</c> is a null reference.</exception>
        public event Action DownMouseUp
        {
            add { joyStickButtonDown.MouseUp += value; }
            remove { joyStickButtonDown.MouseUp -= value; }
        }
        /// <summary>
        /// Subscribes method to <see cref="VGAJoyStickButton.MouseDown"/> event
        /// for the <see cref="VGAJoystickControl.joyStickButtonDown">Down</see> button.
        /// </summary>
        /// <exception cref="ArgumentNullException"><c>value</c> is a null reference.</exception>
        public event Action DownMouseDown
        {
            add { joyStickButtonDown.MouseDown += value; }
            remove { joyStickButtonDown.MouseDown -= value; }
        }

        /// <summary>
        /// Subscribes method to <see cref="VGAJoyStickButton.MouseUp"/> event
        /// for the <see cref="VGAJoystickControl.joyStickButtonLeft">Left</see> button.
        /// </summary>
        /// <exception cref="ArgumentNullException"><c>value</c> is a null reference.</exception>
        public event Action LeftMouseUp
        {
            add { joyStickButtonLeft.MouseUp += value; }
            remove { joyStickButtonLeft.MouseUp -= value; }
        }
        /// <summary>
        /// Subscribes method to <see cref="VGAJoyStickButton.MouseDown"/> event
        /// for the <see cref="VGAJoystickControl.joyStickButtonLeft">Left</see> button.
        /// </summary>
        /// <exception cref="ArgumentNullException"><c>value</c> is a null reference.</exception>
        public event Action LeftMouseDown
        {
            add { joyStickButtonLeft.MouseDown += value; }
            remove { joyStickButtonLeft.MouseDown -= value; }
        }

        /// <summary>
        /// Subscribes method to <see cref="VGAJoyStickButton.MouseUp"/> event
        /// for the <see cref="VGAJoystickControl.joyStickButtonRight">Right</see> button.
        /// </summary>
        /// <exception cref="ArgumentNullException"><c>value</c> is a null reference.</exception>
        public event Action RightMouseUp
        {
            add { joyStickButtonRight.MouseUp += value; }
            remove { joyStickButtonRight.MouseUp -= value; }
        }
        /// <summary>
        /// Subscribes method to <see cref="VGAJoyStickButton.MouseDown"/> event
        /// for the <see cref="VGAJoystickControl.joyStickButtonRight">Right</see> button.
        /// </summary>
        /// <exception cref="ArgumentNullException"><c>value</c> is a null reference.</exception>
        public event Action RightMouseDown
        {
            add { joyStickButtonRight.MouseDown += value; }
            remove { joyStickButtonRight.MouseDown -= value; }
        }

        /// <summary>
        /// Get/Set value for vertical speed trackbar.
        /// </summary>
        public int VerticalValue
        {
            // Writes the track bar directly. The 0 to 100 clamp is applied only by the plus and
            // minus handlers.
            get { return trackBarVertSpeed.Value; }
            set { trackBarVertSpeed.Value = value; }
        }
        /// <summary>
        /// Subscribes method to <see cref="VGAJoyStickTrackBar.ValueChanged"/> event
        /// for the vertical <see cref="VGAJoystickControl.trackBarVertSpeed">trackbar</see>.
        /// </summary>
        /// <exception cref="ArgumentNullException"><c>value</c> is a null reference.</exception>
        public event Action VerticalValueChanged
        {
            add { trackBarVertSpeed.ValueChanged += value; }
            remove { trackBarVertSpeed.ValueChanged -= value; }
        }

        /// <summary>
        /// Get/Set value for horizontal speed trackbar.
        /// </summary>
        public int HorizontalValue
        {
            get { return trackBarHorzSpeed.Value; }
            set { trackBarHorzSpeed.Value = value; }
        }
        /// <summary>
        /// Subscribes method to <see cref="VGAJoyStickTrackBar.ValueChanged"/> event
        /// for the horizontal <see cref="VGAJoystickControl.trackBarHorzSpeed">trackbar</see>.
        /// </summary>
        /// <exception cref="ArgumentNullException"><c>value</c> is a null reference.</exception>
        public event Action HorizontalValueChanged
        {
            add { trackBarHorzSpeed.ValueChanged += value; }
            remove { trackBarHorzSpeed.ValueChanged -= value; }
        }

        /// <summary>
        /// Trackbar control for vertical speed
        /// </summary>
        protected VGAJoyStickTrackBar trackBarVertSpeed = new VGAJoyStickTrackBar(Resources.SCS900Bitmaps.VerticalBar);
        /// <summary>
        /// Trackbar control for horizontal speed
        /// </summary>
        protected VGAJoyStickTrackBar trackBarHorzSpeed = new VGAJoyStickTrackBar(Resources.SCS900Bitmaps.HorizontalBar);
        /// <summary>
        /// Set vertical speed smaller
        /// </summary>
        protected VGAJoyStickPlusMinusButton vertMinusButton = new VGAJoyStickPlusMinusButton(
            Resources.SCS900Bitmaps.PlusMinusButton,
            Resources.SCS900Bitmaps.PlusMinusButton_Pressed,
            Resources.SCS900Bitmaps.Minus);
        /// <summary>
        /// Set vertical speed bigger
        /// </summary>
        protected VGAJoyStickPlusMinusButton vertPlusButton = new VGAJoyStickPlusMinusButton(
            Resources.SCS900Bitmaps.PlusMinusButton,
            Resources.SCS900Bitmaps.PlusMinusButton_Pressed,
            Resources.SCS900Bitmaps.Plus);
        /// <summary>
        /// Set horizontal speed smaller
        /// </summary>
        protected VGAJoyStickPlusMinusButton horiMinusButton = new VGAJoyStickPlusMinusButton(
            Resources.SCS900Bitmaps.PlusMinusButton,
            Resources.SCS900Bitmaps.PlusMinusButton_Pressed,
            Resources.SCS900Bitmaps.Minus);
        /// <summary>
        /// Set horizontal speed bigger
        /// </summary>
        protected VGAJoyStickPlusMinusButton horiPlusButton = new VGAJoyStickPlusMinusButton(
            Resources.SCS900Bitmaps.PlusMinusButton,
            Resources.SCS900Bitmaps.PlusMinusButton_Pressed,
            Resources.SCS900Bitmaps.Plus);

        /// <summary>
        /// Text label, it shows "Hori Speed"
        /// </summary>
        protected VGAJoyStickTextBox m_LabelHoriSpeed = new VGAJoyStickTextBox();
        /// <summary>
        /// Text label, it shows "Vert Speed"
        /// </summary>
        protected VGAJoyStickTextBox m_LabelVertSpeed = new VGAJoyStickTextBox();

        /// <summary>
        /// A collection of all graphic controls. All graphics could be found here, from buttons, trackbard to text labels.
        /// </summary>
        protected List<VGAGraphicControl> m_GraphicControls = new List<VGAGraphicControl>();
        /// <summary>
        /// Layouts used in this joystick control
        /// </summary>
        protected FixedGuiControlLayouts m_Layouts = new FixedGuiControlLayouts();

        /// <summary>
        /// Allow users to define their own click event handler
        /// </summary>
        public EventHandler clickEventHandler;

        /// <summary>
        /// Unlike the drawn elements in m_GraphicControls, the search button is a real child
        /// control with its own input.
        /// </summary>
        protected SmartButton m_searchButtonCtrl  = new SmartButton();

        int m_offsetX;
        int m_offsetY;

        /// <summary>
        /// Minimum search button width; OnPaint never makes it narrower than this.
        /// </summary>
        int ClickControlWidth
        {
            get
            {
                return 120;
            }
        }
        /// <summary>
        /// Padding added above and below the text when sizing the search button's height.
        /// </summary>
        int ClickControlHeightExtend
        {
            get
            {
                return 8;
            }
        }
        /// <summary>
        /// Padding added on each side of the text when sizing the search button's width.
        /// </summary>
        int ClickControlWidthExtend
        {
            get
            {
                return 8;
            }
        }

        public NLSmartBitmap m_joyStickBitmap;
        /// <summary>
        /// Drawn over the joystick buttons on every paint, at the same origin as the buttons.
        /// </summary>
        public NLSmartBitmap m_joyStickHomeBitmap = SCS900Bitmaps.Joystick1;

        /// <summary>
        /// Construct a VGA Joystick control
        /// </summary>
        public VGAJoystickControl()
            : base()
        {

            InitializeComponent();

            // Portrait layout moves the joystick group 150 left and 40 down. The buttons then
            // start at (0,40) instead of (150,0).
            m_offsetX = BaseUIControlFactory.Portrait ? 150 : 0;
            m_offsetY = BaseUIControlFactory.Portrait ? 40 : 0;

            #region Right Button
            joyStickButtonRight = new VGAJoyStickButton(this, SCS900Bitmaps.Joystick_Right);
            joyStickButtonRight.m_Position = new Point(150 - m_offsetX, m_offsetY);
            // Each button's hit area is a closed ring sector: the last segment ends where the
            // first begins. Neighbouring sectors share corners such as (225,220) with the Down
            // button.
            joyStickButtonRight.AddSegment(new Point(175, 87), new Point(189, 109));
            joyStickButtonRight.AddSegment(new Point(189, 109), new Point(194, 130));
            joyStickButtonRight.AddSegment(new Point(194, 130), new Point(191, 153));
            joyStickButtonRight.AddSegment(new Point(191, 153), new Point(178, 172));
            joyStickButtonRight.AddSegment(new Point(178, 172), new Point(225, 220));
            joyStickButtonRight.AddSegment(new Point(225, 220), new Point(250, 180));
            joyStickButtonRight.AddSegment(new Point(250, 180), new Point(262, 131));
            joyStickButtonRight.AddSegment(new Point(262, 131), new Point(250, 81));
            joyStickButtonRight.AddSegment(new Point(250, 81), new Point(225, 40));
            joyStickButtonRight.AddSegment(new Point(225, 40), new Point(175, 87));
            m_GraphicControls.Add(joyStickButtonRight);
            #endregion

            #region Left Button
            joyStickButtonLeft = new VGAJoyStickButton(this, SCS900Bitmaps.Joystick_Left);
            joyStickButtonLeft.m_Position = new Point(150 - m_offsetX, m_offsetY);
            joyStickButtonLeft.AddSegment(new Point(91, 84), new Point(42, 36));
            joyStickButtonLeft.AddSegment(new Point(42, 36), new Point(8, 89));
            joyStickButtonLeft.AddSegment(new Point(8, 89), new Point(1, 133));
            joyStickButtonLeft.AddSegment(new Point(1, 133), new Point(8, 183));
            joyStickButtonLeft.AddSegment(new Point(8, 183), new Point(39, 223));
            joyStickButtonLeft.AddSegment(new Point(39, 223), new Point(87, 175));
            joyStickButtonLeft.AddSegment(new Point(87, 175), new Point(75, 157));
            joyStickButtonLeft.AddSegment(new Point(75, 157), new Point(68, 130));
            joyStickButtonLeft.AddSegment(new Point(68, 130), new Point(75, 106));
            joyStickButtonLeft.AddSegment(new Point(75, 106), new Point(91, 84));
            m_GraphicControls.Add(joyStickButtonLeft);
            #endregion

            // Up Button
            joyStickButtonUp = new VGAJoyStickButton(this, SCS900Bitmaps.Joystick_Up);
            // The Up button is built the same way as the other three, with its own closed outline.
            joyStickButtonUp.m_Position = new Point(150 - m_offsetX, m_offsetY);
            joyStickButtonUp.AddSegment(new Point(174, 86), new Point(223, 39));
            joyStickButtonUp.AddSegment(new Point(223, 39), new Point(189, 14));
            joyStickButtonUp.AddSegment(new Point(189, 14), new Point(127, 1));
            joyStickButtonUp.AddSegment(new Point(127, 1), new Point(74, 14));
            joyStickButtonUp.AddSegment(new Point(74, 14), new Point(41, 36));
            joyStickButtonUp.AddSegment(new Point(41, 36), new Point(90, 85));
            joyStickButtonUp.AddSegment(new Point(90, 85), new Point(106, 76));
            joyStickButtonUp.AddSegment(new Point(106, 76), new Point(134, 69));
            joyStickButtonUp.AddSegment(new Point(134, 69), new Point(158, 76));
            joyStickButtonUp.AddSegment(new Point(158, 76), new Point(174, 86));

            m_GraphicControls.Add(joyStickButtonUp);

            #region Down Button
            joyStickButtonDown = new VGAJoyStickButton(this, SCS900Bitmaps.Joystick_Down);
            joyStickButtonDown.m_Position = new Point(150 - m_offsetX, m_offsetY);
            joyStickButtonDown.AddSegment(new Point(86, 175), new Point(39, 224));
            joyStickButtonDown.AddSegment(new Point(39, 224), new Point(78, 252));
            joyStickButtonDown.AddSegment(new Point(78, 252), new Point(134, 261));
            joyStickButtonDown.AddSegment(new Point(134, 261), new Point(184, 250));
            joyStickButtonDown.AddSegment(new Point(184, 250), new Point(225, 220));
            joyStickButtonDown.AddSegment(new Point(225, 220), new Point(178, 174));
            joyStickButtonDown.AddSegment(new Point(178, 174), new Point(160, 188));
            joyStickButtonDown.AddSegment(new Point(160, 188), new Point(133, 193));
            joyStickButtonDown.AddSegment(new Point(133, 193), new Point(109, 189));
            joyStickButtonDown.AddSegment(new Point(109, 189), new Point(86, 175));
            m_GraphicControls.Add(joyStickButtonDown);
            #endregion

            #region Vertical Speed Bar
            // Six levels about 30 apart along the 153-pixel length: the vertical bar lists them in
            // descending order, the horizontal bar in ascending order.
            trackBarVertSpeed.m_Position = new Point(428 - m_offsetX, 51 + m_offsetY);
            trackBarVertSpeed.m_iWidth = 40;
            trackBarVertSpeed.m_iHeight = 153;
            trackBarVertSpeed.m_bIsHorizontal = false;
            trackBarVertSpeed.m_ListOfLevels.Add(150);
            trackBarVertSpeed.m_ListOfLevels.Add(121);
            trackBarVertSpeed.m_ListOfLevels.Add(91);
            trackBarVertSpeed.m_ListOfLevels.Add(61);
            trackBarVertSpeed.m_ListOfLevels.Add(31);
            trackBarVertSpeed.m_ListOfLevels.Add(1);
            m_GraphicControls.Add(trackBarVertSpeed);
            #endregion

            #region Horizontal Speed Bar
            trackBarHorzSpeed.m_Position = new Point(206 - m_offsetX, 281 + m_offsetY);
            trackBarHorzSpeed.m_iWidth = 153;
            trackBarHorzSpeed.m_iHeight = 40;
            trackBarHorzSpeed.m_bIsHorizontal = true;
            trackBarHorzSpeed.m_ListOfLevels.Add(1);
            trackBarHorzSpeed.m_ListOfLevels.Add(31);
            trackBarHorzSpeed.m_ListOfLevels.Add(61);
            trackBarHorzSpeed.m_ListOfLevels.Add(91);
            trackBarHorzSpeed.m_ListOfLevels.Add(121);
            trackBarHorzSpeed.m_ListOfLevels.Add(150);
            m_GraphicControls.Add(trackBarHorzSpeed);
            #endregion

            #region Vertical Minus
            // Placed directly under the vertical bar, which spans Y 51 to 204 before the offset.
            vertMinusButton.m_Position = new Point(428 - m_offsetX, 205 + m_offsetY);
            vertMinusButton.m_iWidth = 40;
            vertMinusButton.m_iHeight = 39;
            vertMinusButton.m_IsPlus = false;
            vertMinusButton.MouseDown += new Action(OnMinusVert);
            m_GraphicControls.Add(vertMinusButton);
            #endregion

            #region Vertical Plus
            // The plus button spans Y 14 to 53, so it overlaps the bar's top by two pixels. A tap
            // there reaches both elements.
            vertPlusButton.m_Position = new Point(428 - m_offsetX, 14 + m_offsetY);
            vertPlusButton.m_iWidth = 40;
            vertPlusButton.m_iHeight = 39;
            vertPlusButton.m_IsPlus = true;
            vertPlusButton.MouseDown += new Action(OnPlusVert);
            m_GraphicControls.Add(vertPlusButton);
            #endregion

            #region Horizontal Minus
            // Spans X 169 to 209 and overlaps the horizontal bar, which starts at 206, by three
            // pixels.
            horiMinusButton.m_Position = new Point(169 - m_offsetX, 281 + m_offsetY);
            horiMinusButton.m_iWidth = 40;
            horiMinusButton.m_iHeight = 39;
            horiMinusButton.m_IsPlus = false;
            horiMinusButton.MouseDown += new Action(OnMinusHori);
            m_GraphicControls.Add(horiMinusButton);
            #endregion

            #region Horizontal Plus
            // Starts one pixel past the horizontal bar's right end (206 + 153 = 359).
            horiPlusButton.m_Position = new Point(360 - m_offsetX, 281 + m_offsetY);
            horiPlusButton.m_iWidth = 40;
            horiPlusButton.m_iHeight = 39;
            horiPlusButton.m_IsPlus = true;
            horiPlusButton.MouseDown += new Action(OnPlusHori);
            m_GraphicControls.Add(horiPlusButton);
            #endregion

            #region Vertical Speed Label
            m_LabelVertSpeed.m_text = SCS900Strings.Lbl_VertSpeed;
            // The vertical label ignores the offsets and takes a fixed position for each
            // orientation.
            if (BaseUIControlFactory.Portrait)
                m_LabelVertSpeed.m_Position = new Point(240, 0); // Text Position
            else
                m_LabelVertSpeed.m_Position = new Point(470, 82); // Text Position

            m_LabelVertSpeed.m_iWidth = 102;
            m_LabelVertSpeed.m_iHeight = 120;
            m_LabelVertSpeed.Alignment = StringAlignment.Near;
            m_LabelVertSpeed.MultiLine = true;
            m_GraphicControls.Add(m_LabelVertSpeed);
            #endregion

            #region Horizontal Speed Label
            m_LabelHoriSpeed.m_text = Resources.SCS900Strings.Lbl_HorzSpeed;
            // The horizontal label follows the joystick offsets, like the bars and buttons.
            m_LabelHoriSpeed.m_Position = new Point(146 - m_offsetX, 325 + m_offsetY); // Text Position
            m_LabelHoriSpeed.m_iWidth = 300;
            m_LabelHoriSpeed.m_iHeight = 40;
            m_LabelHoriSpeed.Alignment = StringAlignment.Center;
            m_LabelHoriSpeed.MultiLine = false;
            m_GraphicControls.Add(m_LabelHoriSpeed);
            #endregion

            BackColor = GUISettings.ControlBackgroundColor;

            #region Search Button
            m_searchButtonCtrl.SmartText = SCS900Strings.Btn_Search;
            // The search button ignores m_offsetX and m_offsetY and uses a fixed location for each
            // orientation.
            if(!BaseUIControlFactory.Portrait) {
                m_searchButtonCtrl.Location = new Point(428, 281);
            } else {
                m_searchButtonCtrl.Location = new Point(10, 400);
            }
            m_searchButtonCtrl.FontSetting = GUISettings.FontRole.Default;
            m_searchButtonCtrl.Width = 120;
            m_searchButtonCtrl.Height = 44;
            // Making this control the parent adds the search button as a child control.
            m_searchButtonCtrl.Parent = this;
            m_searchButtonCtrl.Click += new EventHandler(m_searchButtonCtrl_Click);
            #endregion
      
            // Hooks this control's window procedure so that WM_GetDlgCode_Handler receives message
            // 0x87.
            NLWndProcHooker.HookWndProc(this, WM_GetDlgCode_Handler, 0x87);
        }

        /// <summary>
        /// Allows user to define their own click event handler for the search button
        /// </summary>
        /// <param name="clickHandler"></param>
        public void AddSearchButtonHandler(EventHandler clickHandler)
        {
            // Only one handler is kept: each call replaces the previous one, and null leaves
            // clicks unhandled.
            clickEventHandler = clickHandler;
        }

        #region Handle vertical bar

        /// <summary>
        /// When minus button get clicked, speed will get smaller 
        /// </summary>
        protected void OnMinusVert()
        {
            // Steps down by 20 with a floor of 0: 45 becomes 25 and 15 becomes 0. Only the bar's
            // area is invalidated.
            int val = trackBarVertSpeed.Value;
            if (val <= 0) // it could never less than zero
                val = 0;
            else if (val < 20)
                val = 0;
            else
                val -= 20;
            trackBarVertSpeed.Value = val;
            Invalidate(trackBarVertSpeed.GetBoundary());
        }

        /// <summary>
        /// When plus button get clicked, speed will get bigger 
        /// </summary>
        protected void OnPlusVert()
        {
            // Steps up by 20 with a ceiling of 100: 60 becomes 80 and 85 becomes 100.
            int val = trackBarVertSpeed.Value;
            if (val >= 100) // it could never greater than 100%
                val = 100;
            else if (val > 80)
                val = 100;
            else
                val += 20;
            trackBarVertSpeed.Value = val;
            Invalidate(trackBarVertSpeed.GetBoundary());
        }
        #endregion

        #region Handle Horizontal bar

        /// <summary>
        /// When minus button get clicked, speed will get smaller 
        /// </summary>
        protected void OnMinusHori()
        {
            // Same 20-step rule with a floor of 0 as the vertical minus.
            int val = trackBarHorzSpeed.Value;
            if (val <= 0) // it could never less than zero
                val = 0;
            else if (val < 20)
                val = 0;
            else
                val -= 20;
            trackBarHorzSpeed.Value = val;
            Invalidate(trackBarHorzSpeed.GetBoundary());
        }

        /// <summary>
        /// When plus button get clicked, speed will get bigger 
        /// </summary>
        protected void OnPlusHori()
        {
            // Same 20-step rule with a ceiling of 100 as the vertical plus.
            int val = trackBarHorzSpeed.Value;
            if (val >= 100) // it could never greater than 100%
                val = 100;
            else if (val > 80)
                val = 100;
            else
                val += 20;
            trackBarHorzSpeed.Value = val;
            Invalidate(trackBarHorzSpeed.GetBoundary());
        }
        #endregion

        /// <summary>
        /// Refresh all display.
        /// </summary>
        public override void RefreshDisplay()
        {
            m_Layouts.RefreshDisplay();
        }

        /// <summary>
        /// Handler for on mouse down
        /// </summary>
        /// <param name="e">Argument of mouse event</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // There is no break, so every element containing the point gets the press. In an
            // overlap strip both the bar and the plus or minus button react.
            foreach (VGAGraphicControl g in m_GraphicControls)
            {
                if (g.IsPointInside(new Point(e.X, e.Y)))
                {
                    g.OnMouseDown(this);
                }
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Handler for on mouse up
        /// </summary>
        /// <param name="e">Argument of mouse event</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releases go to every pressed element wherever the pointer is, so lifting outside an
            // element still releases it.
            foreach (VGAGraphicControl g in m_GraphicControls)			
            {
                if (g.m_bIsPressed)
                {

                    g.OnMouseUp(this);
                }
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Press the control
        /// </summary>
        /// <param name="button"></param>
        public void PressButton(VGAJoyStickButton button)
        {
            // Walks the list releasing pressed elements. If the target is already pressed it
            // returns there without pressing it again, and pressed elements later in the list are
            // left as they are.
            foreach (VGAGraphicControl g in m_GraphicControls)
            {
                if (g.m_bIsPressed)
                {
                    if (g == button)
                        return;

                    g.OnMouseUp(this);
                }
            }

            button.OnMouseDown(this);
        }
        /// <summary>
        /// Press the control
        /// </summary>
        public void PressButtonRight()
        {
            PressButton(joyStickButtonRight);
        }
        /// <summary>
        /// Press the control
        /// </summary>
        public void PressButtonLeft()
        {
            PressButton(joyStickButtonLeft);
        }
        /// <summary>
        /// Press the control
        /// </summary>
        public void PressButtonUp()
        {
            PressButton(joyStickButtonUp);
        }
        /// <summary>
        /// Press the control
        /// </summary>
        public void PressButtonDown()
        {
            PressButton(joyStickButtonDown);
        }

        /// <summary>
        /// Handler of the search button click event.
        /// Passes the click on to the user defined handler, if any.
        /// </summary>
        public void m_searchButtonCtrl_Click(object sender, EventArgs e)
        {
            // Clicks are dropped when no handler was added.
            if (clickEventHandler != null)
            {
                //clickEventHandler is not null and so it must be specified by the user that instantiates
                clickEventHandler(sender, e);
            }
        }

        /// <summary>
        /// Simulate a pen up.
        /// </summary>
        public void UpButtons()
        {
            // Releases every pressed element without any pointer position.
            foreach (VGAGraphicControl g in m_GraphicControls)
            {
                if (g.m_bIsPressed)
                {
                    g.OnMouseUp(this);
                }
            }
        }

        /// <summary>
        /// Handler for On paint event.
        /// </summary>
        /// <param name="e">Event argument of PaintEvent</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Reports are cleared first, because each element's Draw reports its text fit through
            // this control.
            RemoveTextFitReports();
            #region Update joystick bitmap
            // Reset on every paint, so any other value assigned to m_joyStickBitmap lasts only
            // until the next paint.
            m_joyStickBitmap = m_joyStickHomeBitmap;
            #endregion

            #region Paint graphics
            // Elements are drawn in list order, later ones over earlier ones. The home bitmap is
            // drawn after all of them, with white treated as transparent.
            foreach (VGAGraphicControl gr in m_GraphicControls)
            {
                gr.Draw(e.Graphics, this);
            }
            if (m_joyStickBitmap != null)
            {
                // Handling Background Joystick home image
                m_joyStickBitmap.DrawTransparent(e.Graphics,
                                                 (150 - m_offsetX), m_offsetY,
                                                 Color.White, false);
            }
            #endregion

            #region Search Button Class
            if(m_searchButtonCtrl != null)
            {
                Rectangle r = m_searchButtonCtrl.ClientRectangle;
                Size textSize = new Size();
                int width = 0;

                // An unlimited width keeps the measurement on a single line.
                r.Width = int.MaxValue;
                //Get the size of the Joystick Control's Search Button's text.
                textSize = CFString.MeasureString(m_searchButtonCtrl, m_searchButtonCtrl.Text, r, false);
                // Width is the text width plus 8 on each side, capped at the control width minus
                // 16, then raised to at least 120. Text 150 wide gives 166. Text 80 wide gives 96,
                // which becomes 120. Because the minimum is applied last, 120 wins even on a
                // control narrower than 136.
                width = textSize.Width + ClickControlWidthExtend * 2;
                width = Math.Min(Width - ClickControlWidthExtend * 2, width);
                width = Math.Max(width, ClickControlWidth);
                // Size is recomputed on every paint, so a text change takes effect at the next
                // paint. Height is the text height plus 8 above and below.
                m_searchButtonCtrl.Width = width;

                // Height auto-size
                    m_searchButtonCtrl.Height = textSize.Height + ClickControlHeightExtend * 2;
            }

            #endregion

        }

        /// <summary>
        /// Disposes the components of this control.
        /// </summary>
        /// <param name="disposing">Whether or not the control should dispose</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method of component designer
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VGAJoystickControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "VGAJoystickControl";
            if (BaseUIControlFactory.Portrait)
                this.Size = new System.Drawing.Size(593, 550);
            else
                this.Size = new System.Drawing.Size(593, 360);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region IGCUIControl Members
        /// <summary>
        /// The explicit interface members forward to the base control, so interface callers see the
        /// same values and events as direct callers.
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
        /// Read-only through the interface.
        /// </summary>
        Rectangle IGCUIControl.ClientRectangle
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
    }
}
