/*
 * A touch button control that paints a filled triangle or circle in ButtonColor and shows a gold
 * background while pressed. OnPaint draws everything onto an off-screen bitmap first, then copies
 * it to the screen in one step. OnMouseDown sets Pushed and OnMouseUp clears it, and each calls
 * Invalidate so OnPaint picks the matching look. The control's own MouseDown and MouseUp events
 * are raised through HandleMouseDown and HandleMouseUp. The IGCUIControl members forward to the
 * inherited Control members.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
	public class VGAJoystickButton : VGAUIBaseControl, IGCUIControl, IGCJoystickButton
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		#region Local Variables and Properties
		/// <summary>
		/// Chooses the paint path in OnPaint: gold background when true, plain copy of the canvas
		/// when false.
		/// </summary>
		private bool			Button_Pushed = false;
		private AngleButtonDirections	Button_Direction = AngleButtonDirections.A_UP;
		private JoystickButtonShapes	Button_Shape = JoystickButtonShapes.ARROW;
		private Color			JSButtonColor = Color.Transparent;
		public bool Pushed{get{return Button_Pushed;}set{Button_Pushed = value;}}
		public AngleButtonDirections Direction{get {return Button_Direction;}set{Button_Direction = value;}}
		public JoystickButtonShapes Shape{get{return Button_Shape;}set{Button_Shape = value;}}
		public Color ButtonColor{get{return JSButtonColor;}set{JSButtonColor = value;}}
		#endregion 
		
		#region Local Events
		/// <summary>
		/// The new keyword hides Control.MouseDown and Control.MouseUp. OnMouseDown and OnMouseUp
		/// never call their base versions, so only handlers added to these events hear pointer
		/// presses.
		/// </summary>
		public new event System.Windows.Forms.MouseEventHandler MouseDown;
		public new event System.Windows.Forms.MouseEventHandler MouseUp;

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components!=null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// VGAJoystickButton
			// 
			base.AutoScaleDimensions = new System.Drawing.SizeF( 192, 192 );
			this.BackColor = Color.White;
			this.BorderStyle = BorderStyle.FixedSingle;
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.Name = "VGAJoystickButton";
			this.Size = new System.Drawing.Size(119,119);
			this.ResumeLayout(false);
		}
		#endregion

		protected override string GetDefaultAutomationName()
		{
			return null;
		}


		#region Local Methods
		public VGAJoystickButton()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Base class use this method to refresh screen
		/// </summary>
		public override void RefreshDisplay()
		{
			
		}
		#endregion

		#region GUI Events Management
		/// <summary>
		/// Creates a bitmap button.
		/// </summary>
		/// <param name="pe"></param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			Notelib.NLSmartBitmap	canvas;
			Graphics		graphics;		
			Rectangle		rect; 
			Rectangle		holder;
			// Stops painting when the client area is empty, because no canvas can be sized to
			// zero.
			if (ClientSize.Width == 0 || ClientSize.Height == 0)
				return;
			canvas = new Notelib.NLSmartBitmap(ClientSize.Width, ClientSize.Height, "JoystickButtonBitmap");
			graphics = canvas.CreateGraphics();
			rect = ClientRectangle;
			// Draw white filled rectangle first
			using (Brush b = new SolidBrush(Color.White))
			{
				graphics.FillRectangle(b, rect);
			}
			// Draw button
			holder = rect;
			// Moves the shape 2 px in from each edge so it stays clear of the 1 px border drawn
			// later. For a 117×117 client area the shape box runs from 2 to 115.
			holder.Inflate(-2, -2);
			if (Shape == JoystickButtonShapes.ARROW)
			{
				// Four points, with the last one repeating the first, so the outline closes back
				// on its start.
				Point[] pts = new Point[4];
				switch(Direction )
				{
					case AngleButtonDirections.A_UP:
						pts[0] = new Point(holder.Left, holder.Bottom);
						pts[1] = new Point(holder.Right, holder.Bottom);
						// The tip sits halfway across. With Left 2 and Right 115, its x is 117 / 2
						// = 58 in integer division.
						pts[2] = new Point((holder.Right + holder.Left) / 2, holder.Top);
						pts[3] = new Point(holder.Left, holder.Bottom);
						break;
					case AngleButtonDirections.A_DOWN:
						pts[0] = new Point(holder.Left, holder.Top);
						pts[1] = new Point(holder.Right, holder.Top);
						pts[2] = new Point((holder.Right + holder.Left) / 2, holder.Bottom);
						pts[3] = new Point(holder.Left, holder.Top);
						break;
					case AngleButtonDirections.A_LEFT:
						pts[0] = new Point(holder.Right, holder.Bottom);
						pts[1] = new Point(holder.Right, holder.Top);
						pts[2] = new Point(holder.Left, (holder.Bottom + holder.Top) / 2);
						pts[3] = new Point(holder.Right, holder.Bottom);
						break;
					// Any direction other than the three above draws a triangle pointing right.
					default:
						pts[0] = new Point(holder.Left, holder.Bottom);
						pts[1] = new Point(holder.Left, holder.Top);
						pts[2] = new Point(holder.Right, (holder.Bottom + holder.Top) / 2);
						pts[3] = new Point(holder.Left, holder.Bottom);
						break;
				}

				using (Brush brush = new SolidBrush(ButtonColor))
					graphics.FillPolygon(brush, pts);
			}
			else if (Shape == JoystickButtonShapes.CIRCLE)
			{
				// Any shape other than ARROW or CIRCLE leaves only the white background and the
				// border.
				using (Brush brush = new SolidBrush(ButtonColor))
					graphics.FillEllipse(brush, holder);
			}
 
			// Draw button border
			using (Pen p = new Pen(Color.LightGray))
			{
				// Width-1 and Height-1 keep the right and bottom edges of the border inside the
				// client area.
				graphics.DrawRectangle(p, 0, 0, ClientRectangle.Width-1, ClientRectangle.Height-1);
			}
			// Draw button 
			if (Pushed)
			{
				// Pressed look: gold fills the screen, then the canvas is drawn with White, the
				// background fill colour from above, as its colour argument.
				pe.Graphics.Clear(Color.Gold);
				canvas.DrawTransparent(pe.Graphics, 0, 0, Color.White, false);
			}
			else
			{
				Notelib.NLGraphics.DrawImage(pe.Graphics, canvas, 0, 0);
			}

			// The canvas is disposed first, then the Graphics made from it.
			if (canvas != null)
				canvas.Dispose();
			graphics.Dispose();
		}

		/// <summary>
		/// Public, so callers can raise MouseDown without a real press. It skips the Enabled check
		/// that OnMouseDown makes.
		/// </summary>
		public void HandleMouseDown(MouseEventArgs e)
		{
			if (MouseDown!=null)
				MouseDown.Invoke(this,e);
		}

		/// <summary>
		/// Processes the pen mouse down event for this form
		/// </summary>
		/// <param name="e">The event arguments for the pen mouse down event</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// A disabled button ignores the press, so it shows no pushed state and raises no
			// event.
			if (Enabled)
			{
				Pushed = true;
				Invalidate();
				HandleMouseDown(e);
			}
		}

		public void HandleMouseUp(MouseEventArgs e)
		{
			if (MouseUp!=null)
				MouseUp.Invoke(this,e);
		}

		/// <summary>
		/// Processes the pen mouse up event for this form
		/// </summary>
		/// <param name="e">The event arguments for the pen mouse up event</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Pushed is cleared before the Enabled check. A button disabled while held down still
			// goes back to its unpressed look; only the event is withheld.
			Pushed = false;
			Invalidate();
			if (!Enabled)
				return;
			HandleMouseUp( e );
		}

		#endregion

		#region "Explicit Interface Member Implementations" 
 
		/// <summary>
		/// Each explicit member forwards to the inherited Control member of the same name, so
		/// callers using the interface read and change the control itself.
		/// </summary>
		Point IGCUIControl.Location 
		{ 
			get{return Location;} 
			set{Location = value;} 
		} 

		Size IGCUIControl.Size 
		{ 
			get{return Size;} 
			set{Size = value;} 
		} 

		Rectangle IGCUIControl.Bounds 
		{ 
			get{return Bounds;} 
			set{Bounds = value;} 
		} 

		int IGCUIControl.Width 
		{ 
			get{return Width;} 
			set{Width = value;} 
		} 

		int IGCUIControl.Height 
		{ 
			get{return Height;} 
			set{Height = value;} 
		} 

		bool IGCUIControl.Visible
		{ 
			get{return Visible;} 
			set{Visible = value;} 
		} 
		 
		bool IGCUIControl.Enabled
		{ 
			get{return Enabled;} 
			set{Enabled = value;} 
		} 
 
		bool IGCUIControl.Capture 
		{ 
			get{return Capture;} 
			set{Capture = value;} 
		} 
 
		bool IGCUIControl.TabStop 
		{ 
			get{return TabStop;} 
			set{TabStop = value;} 
		} 
 
		int IGCUIControl.TabIndex 
		{ 
			get{return TabIndex;} 
			set{TabIndex = value;} 
		} 
 
		Rectangle IGCUIControl.ClientRectangle
		{
			get{return ClientRectangle;} 
		}

		event PaintEventHandler IGCUIControl.Paint 
		{ 
			add {Paint += value;} 
			remove {Paint -= value;} 
		} 

		event MouseEventHandler IGCUIControl.MouseMove 
		{ 
			add {MouseMove += value;} 
			remove {MouseMove -= value;} 
		} 
 
		event KeyEventHandler IGCUIControl.KeyDown 
		{ 
			add {KeyDown += value;} 
			remove {KeyDown -= value;} 
		} 
 
		event KeyEventHandler IGCUIControl.KeyUp 
		{ 
			add {KeyUp += value;} 
			remove {KeyUp -= value;} 
		} 
		#endregion


	}
}
