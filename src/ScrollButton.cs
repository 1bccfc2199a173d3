/*
 * Draws a clickable scroll button as a rounded border around a triangle pointing in
 * ButtonDirection, or around a circle, filled with ButtonColor. Each paint first draws into an
 * off-screen bitmap and then copies it to the screen in one call. A mouse press marks the button
 * pushed and repaints it with a darker border and an inverted symbol colour. A mouse release
 * clears that state. Changing any appearance property repaints at once.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Imaging;
using Microsoft.Drawing;
using Brimeto.Notelib;
 
namespace Brimeto.SCS900.UI.VGA
{
	public class ScrollButton : Control 
	{
	// Fields
	protected Color  _buttonColor = Color.Black;
	/// <summary>
	/// Only the mouse handlers read this field, and it does not change how the button is drawn.
	/// </summary>
	protected bool  _Enabled = true;
	protected bool  _Pushed = false;

	protected ButtonDirections  _buttonDirection = ButtonDirections.up;
	protected  ButtonShapes _buttonShape = ButtonShapes.triangle;
	private System.ComponentModel.IContainer components = null;
	
	// Properties
	public bool Enabled
	{
		get {return _Enabled;}
		set {_Enabled = value;}
	}
	
	public bool Pushed
	{
		get {return _Pushed;}
		// Invalidate marks the control for repainting, and Update then repaints it at once instead
		// of waiting for queued messages.
		set {_Pushed = value;Invalidate();Update();}
	}

	public Color ButtonColor
	{
		get {return _buttonColor;}
		set {_buttonColor = value;Invalidate();Update();}
	}
	
	public ButtonDirections ButtonDirection
	{
		get { return _buttonDirection;}
		set {_buttonDirection = value;	Invalidate();Update();	}
	}
	
	public ButtonShapes ButtonShape
	{
		get {return _buttonShape;}
		set	{_buttonShape = value;Invalidate();	Update();}

		}

	// Enums
	public enum ButtonDirections
	{
		left,
		right,
		up,
		down
	}

	public enum ButtonShapes
	{
		circle,
		triangle
	}
 	/// <summary> 

	/// Clean up any resources being used. 

	/// </summary> 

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

	#region Component Designer generated code 

	/// <summary> 

	/// Required method for Designer support - do not modify 

	/// the contents of this method with the code editor. 

	/// </summary> 

	private void InitializeComponent() 

	{ 

		this.components = new System.ComponentModel.Container(); 

	} 

	#endregion 

		
	public ScrollButton()
	{
		
		InitializeComponent();
	}



	protected override void OnPaint( PaintEventArgs pe)
	{
		// A bitmap cannot have a zero width or height, so painting is skipped in that case.
		if (this.ClientSize.Width == 0 || this.ClientSize.Height == 0)
		{
			return;
		}

		Bitmap disImage = new Bitmap(this.ClientSize.Width,this.ClientSize.Height);
		Color borderFillColor = Color.DarkGray;
		Graphics graphics = Graphics.FromImage(disImage);
		Rectangle rect;
		Color  shadowColor = Color.White;
		Color shadowColor2 = ButtonColor;

		
		graphics.Clear(Color.White);
		if (Pushed)
		{
			// Flip shadow and invert the symbol colour
			borderFillColor = Color.Gray;
			shadowColor = Color.Black;
			Color highColor = ButtonColor;
			unchecked
			{
				// Each channel is subtracted from 255, so a black ButtonColor gives a white symbol
				// while pushed, and (255,0,0) becomes (0,255,255).
				shadowColor2 = Color.FromArgb(((int)0xFF)-highColor.R,((int)0xFF)-highColor.G,((int)0xFF)-highColor.B);
			}
		}
		rect =  this.ClientRectangle;
		
		// Shrinking by one pixel keeps the outline's right and bottom edges inside the bitmap.
		rect.Width  -= 1;
		rect.Height -= 1;
		
		GraphicsExtension.DrawRoundedRectangle(graphics,borderFillColor,shadowColor,
			rect,new Size(5,5));


		Rectangle inner = rect;
		// For a 40x30 control, rect is 39x29 and inner spans 5 to 34 across and 5 to 24 down, so
		// the up triangle has its base from (5,24) to (34,24) and its apex at (19,5).
		inner. Inflate(-5,-5);
		if (_buttonShape == ButtonShapes.triangle)
		{
			// Draw inner triangle
			Point[]  points= new Point[4];
			switch (_buttonDirection)
			{
				case ButtonDirections.up:
					points[0] = new Point(inner.Left,inner.Bottom);
					points[1] = new Point(inner.Right,inner.Bottom);
					points[2] = new Point((inner.Right+inner.Left)/2,inner.Top);
					points[3] = new Point(inner.Left,inner.Bottom);

					break;
				case ButtonDirections.down:
					points[0] = new Point(inner.Left,inner.Top);
					points[1] = new Point(inner.Right,inner.Top);
					points[2] = new Point((inner.Right+inner.Left)/2,inner.Bottom);
					points[3] = new Point(inner.Left,inner.Top);
					break;
				case ButtonDirections.left:
					points[0] = new Point(inner.Right,inner.Bottom);
					points[1] = new Point(inner.Right,inner.Top);
					points[2] = new Point(inner.Left,(inner.Bottom+inner.Top)/2);
					points[3] = new Point(inner.Right,inner.Bottom);
					break;
				// Any direction not matched above draws a right-pointing triangle.
				default: // right
					points[0] = new Point(inner.Left,inner.Bottom);
					points[1] = new Point(inner.Left,inner.Top);
					points[2] = new Point(inner.Right,(inner.Bottom+inner.Top)/2);
					points[3] = new Point(inner.Left,inner.Bottom);

					break;
			}
			Brush fill = new SolidBrush(shadowColor2);
			try
			{
				graphics.FillPolygon(fill,points);
			}
			finally
			{
				if (fill!=null) fill.Dispose();
			}
		}
		else if (_buttonShape == ButtonShapes.circle)
		{

		
			Brush fill = new SolidBrush(shadowColor2);
			try
			{
				graphics.FillEllipse(fill,inner);
			}
			finally
			{
				if (fill != null) fill.Dispose();
			}
		}
		// Copying the finished image in one call means the separate drawing steps never show on
		// screen.
		NLGraphics.DrawImage(pe.Graphics,disImage,0,0);
		if (disImage!= null)
		{
			disImage.Dispose();
		}

		graphics.Dispose();
	}
	
	protected override void OnMouseDown(MouseEventArgs e)
	{
		if (_Enabled)
		{
			// Setting the field directly defers the repaint to Invalidate. The MouseDown event is
			// raised only when the button is enabled.
			this._Pushed = true;
			this.Invalidate();
			base.OnMouseDown (e);
		}
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		// The pushed state is cleared even when the button is disabled, but MouseUp subscribers
		// are notified only when it is enabled.
		this._Pushed = false;
		this.Invalidate();
		if (_Enabled)
		{
			
			base.OnMouseUp (e);
			return;
		}
	}
		
	}
}
