/*
 * Shows a short code string in white on a slate-gray status bar panel. The constructor starts from
 * the Fxl bitmap and fills it gray. SetFxlCode stores the code and calls UpdatePicture, which
 * swaps in an FxlUpdate bitmap of the current picture size, refills it, and copies the text on
 * through a color-keyed transparent draw. The nested bitmap type class builds each bitmap type
 * from a resource name based on the namespace. The explicit IGCUIControl members forward to the
 * inherited control members.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using Brimeto.Notelib;
using Brimeto.SCS900.UI;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// Provides access to the FXL/UXL status panel, which uses 
	/// custom bitmaps.  We have to provide one that's a little bigger, then use 
	/// code to draw the FXL/UXL message on top of that.
	/// </summary>
	public class VGAStatusBarFxlItem : VGAStatusbarItem, IGCUIControl, IDisposable, ITestableElement, IGCStatusBarItem, IGCStatusBarFxlItem
	{
		#region StatusBarBitmapType 

		public class FxlBitmapTypes : VGAStatusbarItem.StatusBarBitmapType
		{
			public static readonly FxlBitmapTypes Fxl = new FxlBitmapTypes();
			public static readonly FxlBitmapTypes FxlUpdate = new FxlBitmapTypes();
		
			/// <summary>
			/// The unsized overload builds only Fxl, at a fixed 40x34. Any other type, FxlUpdate
			/// included, returns null.
			/// </summary>
			protected internal override NLSmartBitmap CreateStatusBarBitmap(StatusBarBitmapType bitmapType)
			{
				NLSmartBitmap bitmap = null;
				if (bitmapType == FxlBitmapTypes.Fxl)
				{
					bitmap = new NLSmartBitmap(40, 34, typeof(VGAStatusBarFxlItem).Namespace + ".FXLStoppedSmall.bmp");
				}
			
				return bitmap;
			}
			
			/// <summary>
			/// The sized overload builds only FxlUpdate, so UpdatePicture asks for that type with
			/// the current picture size. Other types return null.
			/// </summary>
			protected internal override NLSmartBitmap CreateStatusBarBitmap(int width, int height, StatusBarBitmapType bitmapType)
			{
				NLSmartBitmap bitmap = null;
				if (bitmapType == FxlUpdate)
				{
					bitmap = new NLSmartBitmap(width, height, typeof(VGAStatusBarFxlItem).Namespace + ".TESmallFxlInBackLightUpdate.bmp");
				}
				
				return bitmap;
			}
		}
		
		#endregion
		
		#region NestedClass

		#endregion
		#region Members

		internal override string AutomationLabel { get { return this.GetType().Namespace + "."; } }

		/// <summary>
		/// Stays null until SetFxlCode runs. UpdatePicture calls ToString on it, so a code must be
		/// set before any redraw.
		/// </summary>
		protected NLSmartString m_Code;

		#endregion

		#region Methods

		/// <summary>
		/// Fills the whole control area of the starting Fxl bitmap with slate gray, which leaves
		/// the panel blank until a code is set.
		/// </summary>
		public VGAStatusBarFxlItem() : base(FxlBitmapTypes.Fxl)
		{
			Graphics graphics = Picture.CreateGraphics();
			try
			{
				graphics.FillRectangle(BaseUIControlFactory.Instance.UISettings.SlateGrayBrush,
                    new Rectangle(0, 0, Width, Height));
			}
			finally
			{
				if (graphics != null)
					((IDisposable)graphics).Dispose();
			}
		}

		public override StatusItemType GetItemType()
		{
			return StatusItemType.FxlPanel;
		}
        
		/// <summary>
		/// The code is stored before the redraw because UpdatePicture reads m_Code.
		/// </summary>
		public void SetFxlCode(NLSmartString code)
		{
			m_Code = code;
			UpdatePicture();
		}

		public NLSmartString GetFxlCode()
		{
			return m_Code;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		public override void UpdatePicture()
		{
			// The assert fires in debug builds. The early return covers release builds, where
			// there is no picture to size from.
			Debug.Assert(Picture != null);
			if (Picture == null)
				return;

			int width = Picture.Width;
			int height = Picture.Height;
			// The picture is replaced before the Graphics is created from it, so the drawing below
			// lands on the new bitmap.
			SetPicture(GetStatusBarBitmap(width, height, FxlBitmapTypes.FxlUpdate) , false);
			Graphics graphics = Picture.CreateGraphics();
			try
			{
				graphics.FillRectangle(BaseUIControlFactory.Instance.UISettings.SlateGrayBrush,
					new Rectangle(0, 0, width, height));

				Font font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.Small3);
				Brush b = new SolidBrush(Color.White);
				RectangleF r = new RectangleF(0, 0, width, height);
				string c = m_Code.ToString();
				// Only the first four characters are shown, so "ABCDEF" becomes "ABCD".
				if (c.Length > 4 )
					c = c.Substring(0,4);

				SizeF size = graphics.MeasureString(c, font);

				StringFormat sf;
				// If the text is too wide for one line, a space is put after the second character
				// so it can wrap to two lines: "ABCD" becomes "AB CD". Vertical alignment keeps
				// its default here, so the two lines start at the top. A string that fits stays on
				// one line, centered both ways.
				if (size.Width > r.Width)
				{
					if (c.Length > 2)
						c = c.Substring(0, 2) + " " + c.Substring(2);
					sf = new StringFormat();
					sf.Alignment = StringAlignment.Center;
				}
				else
				{
					sf = new StringFormat();
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Center;
				}
				using (Bitmap transBMP = new Bitmap((int)width, (int)height)) // must draw the text on a solid background for transparent drawing to work
				{
					using (Graphics TransBMPgraphics = Graphics.FromImage(transBMP))
					{
						// The background uses the same color that is later passed to
						// DrawTransparentImage. That lets only the text pixels be copied over the
						// slate-gray fill.
						TransBMPgraphics.Clear(GUISettings.StatusBarControlBackgroundColor);
						TransBMPgraphics.DrawString(c, font, b, r, sf);
					}
					NLGraphics.DrawTransparentImage(
						graphics,
						transBMP,
						(int)r.X,
						(int)r.Y,
						GUISettings.StatusBarControlBackgroundColor,
						false);
				}
				sf.Dispose();
				b.Dispose();

			}
			finally
			{
				if (graphics != null)
					((IDisposable)graphics).Dispose();
			}
			// Invalidate queues a repaint so the redrawn picture appears.
			Invalidate();
		}
		#endregion
		
		#region IGCUIControl Members

		/// <summary>
		/// Each explicit IGCUIControl property reads or writes the inherited member of the same
		/// name.
		/// </summary>
		Point IGCUIControl.Location
		{
			get
			{
				return Location;
			}
			set
			{
				Location = value;
			}
		}

		Size IGCUIControl.Size
		{
			get
			{
				return Size;
			}
			set
			{
				Size = value;
			}
		}

		Rectangle IGCUIControl.Bounds
		{
			get
			{
				return Bounds;
			}
			set
			{
				Bounds = value;
			}
		}

		int IGCUIControl.Width
		{
			get
			{
				return Width;
			}
			set
			{
				Width = value;
			}
		}

		int IGCUIControl.Height
		{
			get
			{
				return Height;
			}
			set
			{
				Height = value;
			}
		}

		bool IGCUIControl.Visible
		{
			get
			{
				return Visible;
			}
			set
			{
				Visible = value;
			}
		}

		bool IGCUIControl.Enabled
		{
			get
			{
				return Enabled;
			}
			set
			{
				Enabled = value;
			}
		}

		bool IGCUIControl.Capture
		{
			get
			{
				return Capture;
			}
			set
			{
				Capture = value;
			}
		}

		bool IGCUIControl.TabStop
		{
			get
			{
				return TabStop;
			}
			set
			{
				TabStop = value;
			}
		}

		int IGCUIControl.TabIndex
		{
			get
			{
				return TabIndex;
			}
			set
			{
				TabIndex = value;
			}
		}

		Rectangle IGCUIControl.ClientRectangle
		{
			get
			{
				return ClientRectangle;
			}
		}

		/// <summary>
		/// The add and remove accessors pass handlers to the inherited events, so interface
		/// subscribers receive this control's events.
		/// </summary>
		event PaintEventHandler IGCUIControl.Paint
		{
			add
			{
				Paint += value;
			}
			remove
			{
				Paint -= value;
			}
		}

		event MouseEventHandler IGCUIControl.MouseMove
		{
			add
			{
				MouseMove += value;
			}
			remove
			{
				MouseMove -= value;
			}
		}

		event MouseEventHandler IGCUIControl.MouseDown
		{
			add
			{
				MouseDown += value;
			}
			remove
			{
				MouseDown -= value;
			}
		}

		event KeyEventHandler IGCUIControl.KeyDown
		{
			add
			{
				KeyDown += value;
			}
			remove
			{
				KeyDown -= value;
			}
		}

		event KeyEventHandler IGCUIControl.KeyUp
		{
			add
			{
				KeyUp += value;
			}
			remove
			{
				KeyUp -= value;
			}
		}

		#endregion
		
		#region WindowsTitle Members
		#endregion
	}
}
