/*
 * Runs a DirectShow preview graph in which the capture device's preview stream feeds a Sample
 * Grabber filter fixed to 24-bit RGB, whose callback object keeps the latest frame. Overrides here
 * add the grabber, bind the first video input device whose PID is not 0x5264, render the stream in
 * FinalizeDS, record the frame size and centre the video window. A failed attach tears the graph
 * down. SnapSample asks the callback for a shot, polls for it and copies the stored rows into a
 * Bitmap in reverse order.
 */
#region Using Directives

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.WindowsCE.Forms;

using Brimeto.Notelib;
using BrimetoDsTypeLib;
using System.Threading;

#endregion

namespace Brimeto.SCS900.UI.VGA.Camera
{
	public abstract class TabletCamera : DirectShowCamera
	{
		#region Protected Members
		/// <summary>
		/// Created in CreateDSComponents and nulled by DestroyFilterGraph; the same object is the
		/// graph's grabber filter and the renderer end of RenderStream.
		/// </summary>
		protected ISampleGrabber m_pGrabber = null;

		protected uint m_dwGraphRegister = 0;

		/// <summary>
		/// Created once per camera and reused across graph rebuilds; it receives frames and holds
		/// the last one, plus the window and size set in ReadVideoDimensions.
		/// </summary>
		protected SampleGrabberCB m_sampleGrabber = new SampleGrabberCB();
		#endregion

		#region Internal Members
		protected abstract bool IsCorrectCameraPID(int pid);
		#endregion

		#region Unmanaged Members

		Guid CLSID_SampleGrabber = new Guid("C1F400A0-3F08-11D3-9F0B-006008039E37");

		#endregion

		#region Constructor

		public TabletCamera()
			: base()
		{
		}

		#endregion

		#region Overrides

		public override bool AttachToHost(Rectangle formRect, UserControl hostWindow)
		{
			if (!base.AttachToHost(formRect, hostWindow))
				return false;

			System.Windows.Forms.Cursor orgCur = System.Windows.Forms.Cursors.WaitCursor;
			System.Windows.Forms.Cursor.Current = orgCur;

			// On failure the partly built graph is destroyed, and the cursor is reset on both
			// paths.
			if (InitFilterGraph()) // Before running
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

				return true;
			}
			else
			{
				DestroyFilterGraph();

				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				return false;
			}
		}

		protected override bool CreateDSComponents()
		{
			if (!base.CreateDSComponents())
				return false;

			// Made from its CLSID only after the base components exist; InitalizeFilterGraph and
			// ReadVideoDimensions depend on it.
			m_pGrabber = (ISampleGrabber)Activator.CreateInstance(Type.GetTypeFromCLSID(CLSID_SampleGrabber));

			return true;
		}
		public override void DetachFromHost()
		{
			DestroyFilterGraph();

			base.DetachFromHost();
		}

		protected override void DestroyFilterGraph()
		{
			DestroyDS();

			m_pGrabber = null;
		}

		protected override bool InitFilterGraph()
		{
			// Configuration runs only after InitializeDS succeeds; a false from either makes
			// AttachToHost destroy the graph.
			if (!InitializeDS()) return false;

			if (!InitDefaultConfiguration()) return false;

			return true;
		}

		protected override bool InitalizeFilterGraph()
		{
			if (!base.InitalizeFilterGraph()) return false;

			_AMMediaType mt = new _AMMediaType();

			// Sets the media type to 24-bit RGB
			mt.majortype = MEDIATYPE_Video;
			mt.subtype = MEDIASUBTYPE_RGB24;

			// The type is set before the filter joins the graph, so pins connected to it negotiate
			// RGB24 video.
			m_pGrabber.SetMediaType(ref mt);

			// Adds the SampleGrabber filter to the graph.
			m_pGraph.AddFilter((IBaseFilter)m_pGrabber, "Sample Grabber");

			return true;
		}

		bool ReadVideoDimensions()
		{
			VIDEOINFOHEADER vh= default(VIDEOINFOHEADER);
			_AMMediaType MediaType = new _AMMediaType();

			// Only valid once the grabber's input is connected, which is why FinalizeDS calls this
			// after RenderStream.
			m_pGrabber.GetConnectedMediaType(ref MediaType);
			vh = (VIDEOINFOHEADER)Marshal.PtrToStructure((IntPtr)MediaType.pbFormat, typeof(VIDEOINFOHEADER));

			m_sampleGrabber.m_pRenderWnd = m_pStreamWnd;
			m_sampleGrabber.m_lWidth = vh.bmiHeader.biWidth;
			m_sampleGrabber.m_lHeight = vh.bmiHeader.biHeight;

			// Samples are not buffered and one-shot mode is off, so each sample goes to the
			// callback; mode 1 selects BufferCB.
			m_pGrabber.SetBufferSamples(OAFALSE);
			m_pGrabber.SetOneShot(OAFALSE);
			m_pGrabber.SetCallback((ISampleGrabberCB)m_sampleGrabber, 1);

			return true;
		}

		protected override bool FinalizeDS()
		{
			// Resolution is chosen before RenderStream connects the pins, because the connected
			// type fixes the frame size read next.
			if (!SetResolution()) return false;

			IBaseFilter pRenderer = (IBaseFilter)m_pGrabber;
			IBaseFilter pCapture = m_pCaptureFilter;
			IBaseFilter pNullFilter = null;
			m_pGraphBuilder.RenderStream(ref PIN_CATEGORY_PREVIEW, ref MEDIATYPE_Video, pCapture, pRenderer, pNullFilter);
			if(!ReadVideoDimensions()) return false;

			System.Drawing.Rectangle renderSize = ComputeStreamWndRect(m_eCurrentResolution.Width, m_eCurrentResolution.Height);

			if (m_pVideoWindow != null)
			{
				System.Drawing.Rectangle r = StreamWindowBounds;

				// Centres the video in the stream window: bounds of 800x480 with a 640x480 render
				// rect give left 80 and top 0, while a larger rect gives negative offsets.
				int newLeft = (r.Width - renderSize.Width) / 2;
				int newTop = (r.Height - renderSize.Height) / 2;
				m_pVideoWindow.Owner = (int)m_pStreamWnd.Handle;
				m_pVideoWindow.SetWindowPosition(newLeft, newTop, renderSize.Width, renderSize.Height);
				m_pVideoWindow.WindowStyle = 0x44000000; // WS_CHILD | WS_CLIPSIBLINGS
				m_pVideoWindow.Visible = OATRUE;
			}

			return true;
		}
		#endregion

		#region Protected members
		protected string ReadStringProperty(IPropertyBag propertyBag, string propertyName)
		{
			// Any read error yields an empty string.
			Object val = "";
			try
			{
				propertyBag.Read(propertyName, ref val, IntPtr.Zero);
			}
			catch { return string.Empty; }

			return (string)val;
		}
		#endregion

		#region Public members
		internal bool TryGetLastFrame(out VIDEOFRAME videoFrame)
		{
			// A frame counts only if the callback has stored a non-null buffer with non-zero size;
			// otherwise an empty VIDEOFRAME and false are returned.
			byte[] arrPixels = m_sampleGrabber.m_LastVideoFrame.pBuffer;

			if (arrPixels != null)
			{
				if (m_sampleGrabber.m_LastVideoFrame.lBufferSize != 0)
				{
					videoFrame = m_sampleGrabber.m_LastVideoFrame;
					return true;
				}
			}

			videoFrame = new VIDEOFRAME();
			return false;
		}
		#endregion

		#region ICamera Overrides
		/// <summary>
		/// Get a snapshot image
		/// </summary>
		/// <returns>Notelib.NLSmartBitmap</returns>
		public override NLSmartBitmap SnapSample()
		{
			// Polls the grab flag every 200 ms for up to 3000 ms; if it is still set, null is
			// returned.
			m_sampleGrabber.StartGrabbingShot();
			uint startTO = Notelib.NLHelpers.SafeGetTickCount();

			bool grabbing = true;
			while (grabbing &&
				Notelib.NLHelpers.SafeGetTickCount() - startTO < 3000u)
			{
				grabbing = m_sampleGrabber.m_bGrabShot;
				System.Threading.Thread.Sleep(200);
			}

			if (grabbing)
				return null;

			VIDEOFRAME sample;

			if (!TryGetLastFrame(out sample)) return null;

			Bitmap img = new Bitmap(sample.lFrameWidth, sample.lFrameHeight, PixelFormat.Format24bppRgb);

			// Bitmap image data
			System.Drawing.Imaging.BitmapData ImgBitmapData = img.LockBits(new System.Drawing.Rectangle(
				new Point(0, 0), new Size(sample.lFrameWidth, sample.lFrameHeight)),
				ImageLockMode.ReadWrite,
				PixelFormat.Format24bppRgb);

			int dst_step, count, dest, src, lineSize;
			IntPtr scan0Point;

			dst_step = ImgBitmapData.Stride;
			lineSize = ImgBitmapData.Stride;
			scan0Point = ImgBitmapData.Scan0;
			// Each buffer row is written starting at the bitmap's last row and moving upward,
			// which flips the image. Each copy moves one Stride, so the buffer needs Stride times
			// height bytes. For 640x480 RGB24 the Stride is 1920, so the first row lands at Scan0
			// + 1920*479.
			src = scan0Point.ToInt32() + lineSize * (sample.lFrameHeight - 1);
			dest = 0;
			count = 0;
			while (count < sample.lFrameHeight)
			{
				Marshal.Copy(
					sample.pBuffer,
					dest,
					new IntPtr(src),
					dst_step
					);

				src -= lineSize;
				dest += dst_step;
				count++;
			}

			img.UnlockBits(ImgBitmapData);
			return new NLSmartBitmap(img, "Camera");

		}
		#endregion

		#region Camera Functions
		protected override bool BindCameraToCaptureFilter()
		{
			bool result = false;
			// Cleared first so a failed search leaves no earlier filter behind.
			m_pCaptureFilter = null;
			ICreateDevEnum createDevEnum = (ICreateDevEnum)Activator.CreateInstance(Type.GetTypeFromCLSID(CLSID_SystemDeviceEnum));

			if (createDevEnum == null)
				return false;

			#region Enumerate video devices
			IEnumMoniker enumMonikerCurr;
			createDevEnum.CreateClassEnumerator(ref CLSID_VideoInputDeviceCategory, out enumMonikerCurr, 0);

			if (enumMonikerCurr == null)
				return false;

			enumMonikerCurr.Reset();

			while (true)
			{
				uint dwGetted = 0;
				IMoniker currMoniker = null;
				// The loop ends when no moniker comes back, so with no devices, or only skipped
				// ones, the result stays false.
				enumMonikerCurr.RemoteNext(1, out currMoniker, out dwGetted);
				if (currMoniker == null)
					break;

				object ppVal;
				currMoniker.RemoteBindToStorage(null, null, ref IID_IPropertyBag, out ppVal);
				IPropertyBag pPropertyBag = (IPropertyBag)ppVal;
				ReadStringProperty(pPropertyBag, "FriendlyName");
				string currPath = ReadStringProperty(pPropertyBag, "DevicePath");
				Marshal.ReleaseComObject(ppVal);
				ppVal = null;

				// Attempt to find the PID in the active path
				int PID;
				getPIDFromActiveName(currPath, out PID);
				// A path without a parsable PID gives -1 and is accepted.
				if (PID == 0x5264)
					continue;

				object filter;
				currMoniker.RemoteBindToObject(null, null, ref IID_IBaseFilter, out filter);
				m_pCaptureFilter = (IBaseFilter)filter;
				result = true;
				break;
			}
			#endregion

			return result;
		}

		private bool getPIDFromActiveName(string activePath, out int pid)
		{
			try
			{
				// Parses the text after "PID_" in the first '&'-separated component that contains
				// it as hex, so "PID_5264" gives 0x5264. A null path, a parse error or no match
				// gives -1 and false.
				string[] components = activePath.Split('&');
				foreach (string component in components)
				{
					int i = component.IndexOf("PID_");
					if (i >= 0)
					{
						pid = int.Parse(component.Substring(i + 4), System.Globalization.NumberStyles.AllowHexSpecifier);
						return true;
					}
				}
			}
			catch(Exception )
			{
			}
			pid = -1;
			return false;
		}

		#endregion
	}
}
