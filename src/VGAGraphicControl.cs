/*
 * Base for small graphic elements drawn inside a host control. OnMouseDown and OnMouseUp flip the
 * shared pressed flag, repaint just the element's boundary at once through Invalidate and Update,
 * then raise the matching event. Subclasses override GetBoundary, IsPointInside and Draw.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brimeto.SCS900.UI.VGA
{
	public class VGAGraphicControl
	{
		public event Action MouseDown;
		public event Action MouseUp;

		/// <summary>
		/// Default Constructor
		/// </summary>
		public VGAGraphicControl()
		{
		}

		public void OnMouseDown(Control control)
		{
			// A second press without a release is ignored, so MouseDown fires once per press.
			if(m_bIsPressed)
				return ;

			m_bIsPressed = true;

			control.Invalidate(GetBoundary());
			control.Update();
			if(MouseDown != null)
				MouseDown();
		}

		public void OnMouseUp(Control control)
		{
			if(!m_bIsPressed)
				return ;

			m_bIsPressed = false;

			control.Invalidate(GetBoundary());
			control.Update();
			if(MouseUp != null)
				MouseUp();
		}

		public virtual Rectangle GetBoundary()
		{
			Rectangle outbound = new Rectangle();
			return outbound; 
		}

		public virtual bool IsPointInside(Point point)
		{
			return false;
		}

		public virtual void Draw(Graphics g, VGAUIBaseControl parentControl)
		{
		}

		public bool m_bIsPressed = false;
	}
}
