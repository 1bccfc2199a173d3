/*
 * Draws a square percent-complete tile and sizes itself from the screen width. Setting
 * PercentComplete invalidates the control, and OnPaint then fills a background square, draws a
 * white square with a bitmap stretched over it, and centres the percentage text inside.
 * RefreshDisplay works out the tile size from platform-specific inset ratios of the screen width
 * and passes it to ResizeWithBorder. The explicit IGCUIControl members hand every property and
 * event straight to the inherited control, so code holding the interface sees the same state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Testing.API;
namespace Brimeto.SCS900.UI.VGA
{
	public class VGAUtilityDashboard : VGAToolbar, IGCUIControl, IDisposable, ITestableElement, IToolbar, ILightbar, IDataItemCutFillChangeListner, IUtilityDashboard
	{
		private const int SIZE = 8;

		private UtilityDashBoardStates utilityDashboardState;

		private UtilityDashBoardStates previousUtilityDashboardState;

		private IContainer components;

		private string percentComplete;

		private UtilityDashBoardStates initialUtilityDashboardState = UtilityDashBoardStates.InUse;

		private NLSmartBitmap imageUp = SCS900Bitmaps.percentageInspection;

		/// <summary>
		/// Each explicit IGCUIControl property and event below reads, writes or subscribes on the
		/// matching base member, and keeps no separate state.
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

		/// <summary>
		/// The string is drawn exactly as stored, with no formatting. The setter calls Invalidate,
		/// so the new text shows on the next paint and not straight away.
		/// </summary>
		public string PercentComplete
		{
			get
			{
				return percentComplete;
			}
			set
			{
				percentComplete = value;
				Invalidate();
			}
		}

		/// <summary>
		/// InitializeComponent runs first so that the components container exists and DPI
		/// auto-scaling is set before the toolbar orientation is changed.
		/// </summary>
		public VGAUtilityDashboard()
		{
			InitializeComponent();
			base.Orientation = ToolbarOrientation.Vertical;
		}

		public void OnDataItemCutFillChanged(object sender, CutFillChangeEventArgs e)
		{
		}

		/// <summary>
		/// Every read builds a new Font, which the caller must dispose, as
		/// DrawPercentageIndicatorIcon does with a using block. A non-emulated "WM" platform or
		/// "CE" gets 12 pt, and any other platform gets 18 pt.
		/// </summary>
		private Font PercentFont
		{
			get
			{
				if (BaseUIControlFactory.Instance.Application.PlatformInternalName == "WM" && !BaseUIControlFactory.Instance.Application.Emulated)
				{
					return new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular);
				}
				if (BaseUIControlFactory.Instance.Application.PlatformInternalName == "CE")
				{
					return new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular);
				}
				return new Font(FontFamily.GenericSansSerif, 18f, FontStyle.Regular);
			}
		}

		/// <summary>
		/// The tile side is the width minus four gaps, and the tile is placed one gap in from the
		/// top-left corner. For example, with a width of 100 and a gap of 5, size is 80 and the
		/// tile spans 5 to 85, while the background square spans 0 to 80.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int size = base.Width - 4 * LightbarDefaults.GapWidth;
			int y = LightbarDefaults.GapWidth;
			int x = LightbarDefaults.GapWidth;
			e.Graphics.FillRectangle(BaseUIControlFactory.Instance.UISettings.WorkflowBackgroundColor, new Rectangle(0, 0, size, size));
			DrawPercentageIndicatorIcon(e.Graphics, x, y, size);
		}

		/// <summary>
		/// Maps the state to a fill colour, and any value not listed keeps red. It fills the square
		/// and then draws the bitmap over it at the same bounds.
		/// </summary>
		private void DrawIconBackground(UtilityDashBoardStates state, Graphics g, int x, int y, int size)
		{
			Color color = Color.Red;
			switch (state)
			{
			case UtilityDashBoardStates.Redline:
				color = Color.Red;
				break;
			case UtilityDashBoardStates.Completed:
				color = Color.LightGreen;
				break;
			case UtilityDashBoardStates.InUse:
				color = Color.Orange;
				break;
			case UtilityDashBoardStates.NotStarted:
				color = Color.White;
				break;
			}
			using (Brush brush = new SolidBrush(color))
			{
				g.FillRectangle(brush, new Rectangle(x, y, size, size));
			}
			// The source rectangle covers the whole bitmap, so the full image is scaled to
			// size×size whatever its own dimensions are.
			Rectangle source = new Rectangle(0, 0, imageUp.Width, imageUp.Height);
			imageUp.Draw(g, new Rectangle(x, y, size, size), source, GraphicsUnit.Pixel);
		}

		private int OffsetInner(int parent, int size)
		{
			return parent + size / 8;
		}

		private int OffsetOuter(int parent, int size)
		{
			return parent + size / 8 * 7;
		}

		private int Transpose(int parent, int size)
		{
			return parent + size / 2;
		}

		private void DrawTriangleIcon(Brush brush, Graphics g, int x, int y, int size)
		{
			int left = x - 2;
			int right = x + 2;
			int top = y + 4;
			int bottom = size - 4;
			Point[] upper = new Point[3]
			{
				new Point(x, y),
				new Point(left, top),
				new Point(right, top)
			};
			g.FillPolygon(brush, upper);
			Point[] lower = new Point[3]
			{
				new Point(x, size),
				new Point(left, bottom),
				new Point(right, bottom)
			};
			g.FillPolygon(brush, lower);
		}

		private void DrawOvalIcon(Brush brush, Graphics g, int x, int y, int size)
		{
			int left = x - 2;
			int top = y + size / 2 - 2;
			g.FillEllipse(brush, left, top, 4, 4);
		}

		private void DrawChevronIcon(Pen pen, Graphics g, int x, int y, int size)
		{
			int middle = y + size / 2;
			Point tip = new Point(x, middle);
			Point left = new Point(x - size / 3, middle + size / 3);
			Point right = new Point(x + size / 3, middle + size / 3);
			Point[] points = new Point[3]
			{
				left,
				tip,
				right
			};
			g.DrawLines(pen, points);
		}

		/// <summary>
		/// The background is drawn in the NotStarted state, so here it is always white whatever
		/// state fields the control holds. The brush and font are both disposed when the block
		/// ends.
		/// </summary>
		private void DrawPercentageIndicatorIcon(Graphics g, int x, int y, int size)
		{
			DrawIconBackground(UtilityDashBoardStates.NotStarted, g, x, y, size);
			using (Brush brush = new SolidBrush(Color.Black))
			using (Font percentFont = PercentFont)
			{
				SizeF sizeF = g.MeasureString(PercentComplete, percentFont);
				// Centres the text horizontally and centres it on the line one third of the way
				// down. For example, with size 80 and text measuring 30×20, x moves by 40−15 = 25
				// and y by 26.67−10 = 16.67, which the cast truncates to 16. Text wider than the
				// tile gives a negative offset.
				x = x + (int)(size / 2d - sizeF.Width / 2d);
				y = y + (int)(size / 3d - sizeF.Height / 2d);
				g.DrawString(PercentComplete, percentFont, brush, x, y);
			}
		}

		private void DrawInUseIndicatorIcon(Graphics g, int x, int y, int size)
		{
			DrawIconBackground(UtilityDashBoardStates.InUse, g, x, y, size);
			using (Pen pen = new Pen(Color.White, 1f))
			{
				pen.DashStyle = DashStyle.Dash;
				g.DrawLine(pen, x + size / 10, y + size / 3 * 2, x + size / 10 * 8, y + size / 10);
				pen.DashStyle = DashStyle.Solid;
				g.DrawLine(pen, x + size / 10, y + size / 3 * 2, x + size / 10 * 8, y + size / 2 + 3);
			}
		}

		/// <summary>
		/// Starts from the InsetMiddle ratio of the screen width. "CE" first picks InsetInner, but
		/// it also matches the second check, so both "GD" and "CE" end up with InsetSmall. The
		/// result is then doubled; for example, a ratio of 0.1 on a 480-pixel screen gives 48, and
		/// the tile becomes 96×96.
		/// </summary>
		public override void RefreshDisplay()
		{
			int size = (int)(BaseUIControlFactory.ScreenWidth * LightbarDefaults.InsetMiddle);
			if (BaseUIControlFactory.Instance.Application.PlatformInternalName == "CE")
			{
				size = (int)(BaseUIControlFactory.ScreenWidth * LightbarDefaults.InsetInner);
			}
			if (BaseUIControlFactory.Instance.Application.PlatformInternalName == "GD" || BaseUIControlFactory.Instance.Application.PlatformInternalName == "CE")
			{
				size = (int)(BaseUIControlFactory.ScreenWidth * LightbarDefaults.InsetSmall);
			}
			size *= 2;
			ResizeWithBorder(new Size(size, size));
		}

		/// <summary>
		/// The components container is released only on an explicit dispose, and the base class
		/// always gets the call afterwards.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			base.AutoScaleMode = AutoScaleMode.Dpi;
		}
	}
}
