/*
 * Joystick hot zone outlined by a polyline placed relative to m_Position. AddSegment builds the
 * outline, Close joins its last point back to its first, IsPointInside tests clicks against it,
 * and GetBoundary gives the repaint rectangle. While the zone is pressed, Draw hands the pressed
 * bitmap to the owning joystick control instead of painting it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.SCS900.Framework.Data;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
	public class VGAJoyStickButton : VGAGraphicControl
	{
		public VGAJoyStickButton(VGAJoystickControl control, NLSmartBitmap pressedBitmap)
		{
			m_pressedBitmap = new NLSmartBitmap(pressedBitmap);

			m_control = control;
		}

		public NLSmartBitmap m_normalBitmap = null;
		public NLSmartBitmap m_pressedBitmap = null;

		public VGAJoystickControl m_control = null;
		public Point m_Position = new Point();

		public SCS900Polyline m_Boundary = new SCS900Polyline();

		public override Rectangle GetBoundary()
		{
			Rectangle boundary = new Rectangle();

			NLBoundary Boundary = m_Boundary.Boundary;

			// Uses the outline's bounding box, shifted by m_Position and grown by 10 pixels on
			// each side. For example, a box spanning 0 to 40 by 0 to 20 at position (100, 50)
			// gives the rectangle (90, 40, 60, 40).
			boundary = new Rectangle(
				(int)Math.Min(Boundary.MinLoc.x, Boundary.MaxLoc.x) + m_Position.X, 
				(int)Math.Min(Boundary.MinLoc.y, Boundary.MaxLoc.y) + m_Position.Y, 
				(int)Math.Abs(Boundary.MaxLoc.x - Boundary.MinLoc.x),
				(int)Math.Abs(Boundary.MaxLoc.y - Boundary.MinLoc.y));
			boundary.Inflate(10, 10);
			return boundary; 
		}

		public void AddSegment(Point npoint, Point npoint1)
		{
			m_Boundary.AddSegment(new NLLineSegment(new NLLocation(npoint.X, npoint.Y), new NLLocation(npoint1.X, npoint1.Y), false, 0.0, 0.0));
		}

		public void Close()
		{
			if(m_Boundary.SegmentCount > 0)
			{
				if(!m_Boundary.Closed)
				{
					m_Boundary.AddSegment(
						new NLLineSegment(m_Boundary.FinalHLocation(), m_Boundary.InitialHLocation(), false, 0.0, 0.0)
						);
				}
			}
		}

		public override bool IsPointInside(Point point)
		{
			return m_Boundary.IsPointInside(new NLLocation(
				point.X - m_Position.X, 
				point.Y - m_Position.Y));
		}

		public override void Draw(Graphics g, VGAUIBaseControl parentControl)
		{
			if(m_bIsPressed)
			{
				m_control.m_joyStickBitmap = m_pressedBitmap;
			}
		}

	}
}
