using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Microsoft.Drawing;
using Brimeto.Notelib;
using Brimeto.SCS900.Resources;

namespace Brimeto.SCS900.UI.VGA
{
    public class VGAScrollButton : VGAUIBaseControl, IGCUIControl, IGCScrollButton
    {
        #region Members

        private System.ComponentModel.IContainer components;
        private bool _hasRoundBorder;
        private bool _pushed;
        private AngleButtonDirections _direction;
        private AngleButtonShapes _shape;
        private System.Drawing.Color _buttonColor;
		#endregion

		#region Properties

		/// <summary>
		/// Gets and sets whether the border of the control is rounded or not.
		/// </summary>
		public bool HasRoundBorder
		{
			get { return _hasRoundBorder; }
			set { _hasRoundBorder = value; }
		}

        /// <summary>
        /// Gets and sets whether the control is currently on a Pushed state or not.
        /// </summary>
        public bool Pushed
        {
            get { return _pushed; }
            set { _pushed = value; }
        }

        /// <summary>
        /// Gets and sets the direction of the Scrollbutton.
        /// </summary>
        public AngleButtonDirections Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        /// <summary>
        /// Gets or sets the shape of the scrollbutton.
        /// </summary>
        public AngleButtonShapes Shape
        {
            get { return _shape; }
            set { _shape = value; }
        }

        /// <summary>
        /// Gets or sets the button color.
        /// </summary>
        public Color ButtonColor
        {
            get { return _buttonColor; }
            set { _buttonColor = value; }
        }

		#endregion

		#region GetDefaultAutomationName
		/// <summary>
		/// For the VGA & DP displays we need to return a default automation name as we don't use any text controls.
		/// </summary>
		protected override string GetDefaultAutomationName()
		{
			return null;
		}
		#endregion

		#region Constructor

		public VGAScrollButton()
        {
            this.InitializeComponent();
            this.Shape = AngleButtonShapes.Triangle;
            this.ButtonColor = Color.Black;
            this.BorderStyle = BorderStyle.None;
			this.TabStop = false;

			this.HasRoundBorder = true;
        }
		#endregion

		#region Functions
		public override void RefreshDisplay()
        {
            this.Width = this.MaximumSize.Width;
            this.Height = 42;
        }

        /// <summary>
        /// On paint we will draw our own border and background with the proper color for the status that it is in (Pushed or not)
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
			if (ClientSize.Width == 0 || ClientSize.Height == 0)
			{
				return;
			}

			Graphics rootGraph = pe.Graphics;

			Bitmap innerImage = new Bitmap(ClientSize.Width, ClientSize.Height);
			Graphics graph = Graphics.FromImage(innerImage);

			Rectangle rectBG = ClientRectangle; 

			Color clrTabBorder = Color.DarkGray;
			Color clrTabBkgrnd = GUISettings.ControlBackgroundColor; 
			Color clrArrowFill = this.ButtonColor;

			if (this.Pushed)
			{
				clrTabBorder = Color.Gray;
				clrTabBkgrnd = Color.Gold;
			}

			graph.Clear(clrTabBkgrnd);

			rectBG.Width -= 1;
			rectBG.Height -= 1;
		
			if (true == this.HasRoundBorder)
			{
				graph.DrawRoundedRectangle(clrTabBorder, clrTabBkgrnd, rectBG, new Size(5, 5));
			}
			else
			{
				graph.DrawRectangle(BaseUIControlFactory.Instance.UISettings.BlackPen, rectBG);
			}

			Rectangle internalRect = rectBG;
			internalRect.Inflate(-5, -5);

			if (AngleButtonShapes.Triangle == this.Shape)
			{
				Point[] buttonPoints = new Point[4];

				switch (this.Direction)
				{
					case AngleButtonDirections.Up:
					{
						buttonPoints[0] = new Point(internalRect.Left, internalRect.Bottom);
						buttonPoints[1] = new Point(internalRect.Right, internalRect.Bottom);
						buttonPoints[2] = new Point((internalRect.Right + internalRect.Left) / 2, internalRect.Top);
						buttonPoints[3] = new Point(internalRect.Left, internalRect.Bottom);
						break;
					}
					case AngleButtonDirections.Down:
					{
						buttonPoints[0] = new Point(internalRect.Left, internalRect.Top);
						buttonPoints[1] = new Point(internalRect.Right, internalRect.Top);
						buttonPoints[2] = new Point((internalRect.Right + internalRect.Left) / 2, internalRect.Bottom);
						buttonPoints[3] = new Point(internalRect.Left, internalRect.Top);
						break;
					}
					case AngleButtonDirections.Left:
					{
						buttonPoints[0] = new Point(internalRect.Right, internalRect.Bottom);
						buttonPoints[1] = new Point(internalRect.Right, internalRect.Top);
						buttonPoints[2] = new Point(internalRect.Left, (internalRect.Bottom + internalRect.Top)/2);
						buttonPoints[3] = new Point(internalRect.Right, internalRect.Bottom);
						break;
					}
					case AngleButtonDirections.Right:
					default:
					{
						buttonPoints[0] = new Point(internalRect.Left, internalRect.Bottom);
						buttonPoints[1] = new Point(internalRect.Left, internalRect.Top);
						buttonPoints[2] = new Point(internalRect.Right, (internalRect.Bottom + internalRect.Top)/2);
						buttonPoints[3] = new Point(internalRect.Left, internalRect.Bottom);
						break;
					}
				}

				using (Brush brush = new SolidBrush(clrArrowFill))
				{
					graph.FillPolygon(brush, buttonPoints);
				}
			}
			else
			{
				Point[] buttonPoints = new Point[8];

				int nStepX = internalRect.Width;
				int nStepY = internalRect.Height;
				
				switch (this.Direction)
				{
					// Up-pointing double arrow
					case AngleButtonDirections.Up:
					{
						buttonPoints[0] = new Point(internalRect.Left + nStepX/2, internalRect.Top);
						buttonPoints[1] = new Point(internalRect.Right, internalRect.Top + nStepY/2);
						buttonPoints[2] = new Point(internalRect.Right - nStepX/4, internalRect.Top + nStepY/2);
						buttonPoints[3] = new Point(internalRect.Right - nStepX/4, internalRect.Bottom);
						buttonPoints[4] = new Point(internalRect.Left + nStepX/4, internalRect.Bottom);
						buttonPoints[5] = new Point(internalRect.Left + nStepX/4, internalRect.Top + nStepY/2);
						buttonPoints[6] = new Point(internalRect.Left, internalRect.Top + nStepY/2);
						buttonPoints[7] = new Point(internalRect.Left + nStepX/2, internalRect.Top);
						break;
					}

					// Down-pointing double arrow
					case AngleButtonDirections.Down:
					{
						buttonPoints[0] = new Point(internalRect.Left + nStepX/2, internalRect.Bottom);
						buttonPoints[1] = new Point(internalRect.Left, internalRect.Bottom - nStepY/2);
						buttonPoints[2] = new Point(internalRect.Left + nStepX/4, internalRect.Bottom - nStepY/2);
						buttonPoints[3] = new Point(internalRect.Left + nStepX/4, internalRect.Top);
						buttonPoints[4] = new Point(internalRect.Right - nStepX/4, internalRect.Top);
						buttonPoints[5] = new Point(internalRect.Right - nStepX/4, internalRect.Bottom - nStepY/2);
						buttonPoints[6] = new Point(internalRect.Right, internalRect.Bottom - nStepY/2);
						buttonPoints[7] = new Point(internalRect.Left + nStepX/2, internalRect.Bottom);
						break;
					}

					// Left-pointing double arrow
					case AngleButtonDirections.Left:
					{
						buttonPoints[0] = new Point(internalRect.Left, internalRect.Bottom - nStepY/2);
						buttonPoints[1] = new Point(internalRect.Left + nStepX/2, internalRect.Bottom);
						buttonPoints[2] = new Point(internalRect.Left + nStepX/2, internalRect.Bottom - nStepY/4);
						buttonPoints[3] = new Point(internalRect.Right, internalRect.Bottom - nStepY/4);
						buttonPoints[4] = new Point(internalRect.Right, internalRect.Top + nStepY/4);
						buttonPoints[5] = new Point(internalRect.Right - nStepX/2, internalRect.Top + nStepY/4);
						buttonPoints[6] = new Point(internalRect.Right - nStepX/2, internalRect.Top);
						buttonPoints[7] = new Point(internalRect.Left, internalRect.Bottom - nStepY/2);
						
						break;
					}

					// Right-pointing double arrow
					case AngleButtonDirections.Right:
					default:
					{
						buttonPoints[0] = new Point(internalRect.Right, internalRect.Top + nStepY/2);
						buttonPoints[1] = new Point(internalRect.Right - nStepX/2, internalRect.Top);
						buttonPoints[2] = new Point(internalRect.Right - nStepX/2, internalRect.Top + nStepY/4);
						buttonPoints[3] = new Point(internalRect.Left, internalRect.Top + nStepY/4);
						buttonPoints[4] = new Point(internalRect.Left, internalRect.Bottom - nStepY/4);
						buttonPoints[5] = new Point(internalRect.Left + nStepX/2, internalRect.Bottom - nStepY/4);
						buttonPoints[6] = new Point(internalRect.Left + nStepX/2, internalRect.Bottom);
						buttonPoints[7] = new Point(internalRect.Right, internalRect.Top + nStepY/2);

						break;
					}
				}

				using (Brush brush = new SolidBrush(clrArrowFill))
				{
					graph.FillPolygon(brush, buttonPoints);
				}
			}

			Brimeto.Notelib.NLGraphics.DrawImage(rootGraph, innerImage, 0, 0);

			innerImage.Dispose();
			graph.Dispose();
        }
		#endregion

		#region Events

		/// <summary>
		/// When the mouse down event is fired by the click on the button, we will refresh the screen
		/// so that we can show the user that the button is in the ON state. 
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (this.Enabled)
			{
				Pushed = true;

				// We invalidate on the way down so that we can show the color change on the button
				// to show that it is being pressed.
				Invalidate();

				// Call the base class to fire the MouseDown events...
				base.OnMouseDown(e);
			}
		}

		/// <summary>
		/// When the mouseup event is fired, then we will make sure that we refresh the screen and show 
		/// that it is no longer in the SELECTED state.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// When the mouse up is fired, then we will set the Pushed boolean to false
			// so that we can show that the button is back in the not selected mode.
			this.Pushed = false;

			// Invalidate on the way up so that the color is returned to the original color
			// so that we can show that it is no longer being pressed.
			Invalidate();

			// Only an enabled button passes the event on.
			if (this.Enabled)
			{
				// Call the base class to fire the MouseUp events...
				base.OnMouseUp(e);
			}
		}
		#endregion

		#region Device Template Methods...

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if( components != null )
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// VGAScrollButton
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Name = "VGAScrollButton";
			this.Size = new System.Drawing.Size(119, 119);
			this.ResumeLayout(false);

		}
		#endregion

        #endregion


        #region Added the interface needed for the interface to conform to the controls that will
        // be sued on the DP
        event EventHandler IGCScrollButton.Click
        {
            add { base.Click += value; }
            remove { base.Click -= value; }
        }
        #endregion

        #region Implementation of IGCUIControl

        Point IGCUIControl.Location
        {
            get { return this.Location; }
            set { this.Location = value; }
        }

        Size IGCUIControl.Size
        {
            get { return this.Size; }
            set { this.Size = value; }
        }

        Rectangle IGCUIControl.Bounds
        {
            get { return this.Bounds; }
            set { this.Bounds = value; }
        }

        int IGCUIControl.Width
        {
            get { return this.Width; }
            set { this.Width = value; }
        }

        int IGCUIControl.Height
        {
            get { return this.Height; }
            set { this.Height = value; }
        }

        bool IGCUIControl.Visible
        {
            get { return this.Visible; }
            set { this.Visible = value; }
        }

        bool IGCUIControl.Enabled
        {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }

        bool IGCUIControl.Capture
        {
            get { return this.Capture; }
            set { this.Capture = value; }
        }

        bool IGCUIControl.TabStop
        {
            get { return this.TabStop; }
            set { this.TabStop = value; }
        }

        int IGCUIControl.TabIndex
        {
            get { return this.TabIndex; }
            set { this.TabIndex = value; }
        }

        Rectangle IGCUIControl.ClientRectangle
        {
            get { return this.ClientRectangle; }
        }

        event PaintEventHandler IGCUIControl.Paint
        {
            add { this.Paint += value; }
            remove { this.Paint -= value; }
        }

        event MouseEventHandler IGCUIControl.MouseMove
        {
            add { this.MouseMove += value; }
            remove { this.MouseMove -= value; }
        }

        event MouseEventHandler IGCUIControl.MouseDown
        {
            add { this.MouseDown += value; }
            remove { this.MouseDown -= value; }
        }

        event MouseEventHandler IGCUIControl.MouseUp
        {
            add { this.MouseUp += value; }
            remove { this.MouseUp -= value; }
        }

        event KeyEventHandler IGCUIControl.KeyDown
        {
            add { this.KeyDown += value; }
            remove { this.KeyDown -= value; }
        }

        event KeyEventHandler IGCUIControl.KeyUp
        {
            add { this.KeyUp += value; }
            remove { this.KeyUp -= value; }
        }

        #endregion
    }
}
