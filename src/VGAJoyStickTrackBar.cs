/*
 * Graphic track bar that draws its bitmap at m_Position, then fills gold bands between consecutive
 * pixel offsets in m_ListOfLevels, filling more bands as Value grows. Setting Value raises
 * ValueChanged only on a real change, and hit testing uses an inclusive m_iWidth by m_iHeight
 * rectangle.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
	public class VGAJoyStickTrackBar : VGAGraphicControl
	{
		public VGAJoyStickTrackBar( NLSmartBitmap normalBitmap)
		{
			m_normalBitmap = new NLSmartBitmap(normalBitmap);
		}

		public NLSmartBitmap m_normalBitmap = null;

		public override Rectangle GetBoundary()
		{
			return new Rectangle( 
				m_Position.X,
				m_Position.Y,
				m_iWidth,
				m_iHeight);
		}

		public Point m_Position = new Point();

		public int m_iWidth = 0;

		public int m_iHeight = 0;

		public int m_iValue = 0;

		public int Value
		{ 
			get 
			{
				return m_iValue; 
			} 
			set
			{
				if (m_iValue != value)
				{
					m_iValue = value; 
				
					if (ValueChanged != null)
						ValueChanged();
				}
			} 
		}

        public event Action ValueChanged;

        public List<int> m_ListOfLevels = new List<int>();

		public override bool IsPointInside(Point point)
		{
			if (point.X >= m_Position.X)
			{
				if (point.Y >= m_Position.Y)
				{
					if(point.X <= m_Position.X + m_iWidth)
					{
						if(point.Y <= m_Position.Y + m_iHeight)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		public override void Draw( Graphics g, VGAUIBaseControl parentControl)
		{
			m_normalBitmap.DrawTransparent(g, m_Position.X, m_Position.Y, Color.White, false);
			int iStep = 20;

			Brush brush = new SolidBrush(Color.Gold); 
			for(int i = 0; i < m_ListOfLevels.Count; ++i)
			{
				if(i == 0)
					continue;

				// Band i is filled only while Value exceeds (i - 1) * 20. With Value 45, bands 1,
				// 2 and 3 fill (thresholds 0, 20 and 40), and band 4 (threshold 60) stops the
				// loop. A Value of 0 fills nothing.
				if (Value <= (i - 1) * iStep)
					break;

				int iYMin = (int)Math.Min(m_ListOfLevels[i - 1], m_ListOfLevels[i]);
				int iYMax = (int)Math.Max(m_ListOfLevels[i - 1], m_ListOfLevels[i]);

				if (m_bIsHorizontal)
				{
					// Levels are offsets along the bar's axis. Each band is inset one pixel from
					// its levels and three pixels from each bitmap edge across the bar.
					g.FillRectangle(
						brush, 
						(iYMin) + m_Position.X + 1, m_Position.Y + 3,
						iYMax - iYMin - 1, m_normalBitmap.Height - 6);
				}
				else
				{
					g.FillRectangle(
						brush, 
						m_Position.X + 3, (iYMin) + m_Position.Y + 1,
						m_normalBitmap.Width - 6, iYMax- iYMin - 1);
				}
			}
			brush.Dispose();
		}

		public bool m_bIsHorizontal = false;

	}
}
