/*
 * Shows one bitmap, loaded from a file, in a zoomed picture box that fills the control. SetImage
 * releases any earlier bitmap and loads a new one with the transparency colour. It then hands the
 * bitmap to the picture box without passing ownership, so ClearImage, which also runs on dispose,
 * stays responsible for disposing it. Each real size change resizes the picture box to match and
 * binds the bitmap to it again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Testing.API;
namespace Brimeto.SCS900.UI.VGA
{
	public class VGAViewImageControl : VGAUIBaseControl, IGCUIControl, IDisposable, ITestableElement, IGCViewImageControl
	{
		/// <summary>
		/// ClearImage disposes whatever instance this field holds when it runs, so the control owns
		/// the bitmap it refers to.
		/// </summary>
		public NLSmartBitmap SmartBitmap;

		protected SmartPictureBox PictureControl;

		protected override string GetDefaultAutomationName()
		{
			return null;
		}

		/// <summary>
		/// The picture box takes the control's size at construction, and OnResize keeps it matched
		/// after that. Zoom mode scales the image to fit while keeping its aspect ratio.
		/// </summary>
		public VGAViewImageControl()
		{
			PictureControl = new SmartPictureBox();
			PictureControl.Bounds = new Rectangle(0, 0, base.Width, base.Height);
			SetObjectProperty(PictureControl, "SizeMode", PictureBoxSizeMode.Zoom);
			base.Controls.Add(PictureControl);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				ClearImage();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// A null or empty name just leaves the control with no image. Both paths return true.
		/// </summary>
		public bool SetImage(string fileName)
		{
			ClearImage();
			if (string.IsNullOrEmpty(fileName))
			{
				return true;
			}
			SmartBitmap = new NLSmartBitmap(fileName, SCS900ImageProperties.ImageTransparencyColor);
			HandleImagesProperties();
			return true;
		}

		/// <summary>
		/// A second call does nothing, because the field is set to null after disposal.
		/// </summary>
		public void ClearImage()
		{
			NLSmartBitmap smartBitmap = SmartBitmap;
			if (smartBitmap != null)
			{
				PictureControl.ClearBitmap(); // the picture box must not keep showing the disposed picture
				SmartBitmap.Dispose();
				SmartBitmap = null;
			}
		}

		/// <summary>
		/// Only the width is forced to the maximum, and the height stays as it is. A change in
		/// width raises OnResize, which binds the image again.
		/// </summary>
		public override void RefreshDisplay()
		{
			base.RefreshDisplay();
			base.Width = MaximumSize.Width;
		}

		/// <summary>
		/// The comparison skips the rebind when the picture box already matches the control's size.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (PictureControl.Width != base.Width || PictureControl.Height != base.Height)
			{
				PictureControl.Size = base.Size;
				HandleImagesProperties();
			}
		}

		/// <summary>
		/// Passing disposeOfBitmap as false keeps ownership with this control, so the picture box
		/// can be cleared or rebound without destroying SmartBitmap.
		/// </summary>
		private void HandleImagesProperties()
		{
			PictureControl.ClearBitmap();
			PictureControl.SetBitmap(SmartBitmap, disposeOfBitmap: false);
		}

		/// <summary>
		/// Each explicit IGCUIControl property and event below reads, writes or subscribes on the
		/// matching base member.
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
	}
}
