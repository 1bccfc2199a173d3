/*
 * Drives a camera through a DirectShow filter graph that renders the preview into a host
 * UserControl and saves grabbed frames as image files. A host is attached first. InitFilterGraph
 * then builds the graph in a fixed order: components, device binding by the derived class, capture
 * filter, capture format and preview rendering. It then reapplies the stored video properties,
 * while DestroyDS stops and releases everything. The chosen resolution, the streaming flag and the
 * brightness and white-balance settings live in fields that survive DestroyDS. This lets
 * ChangeResolution tear the graph down, rebuild it with the new format, and restart streaming if
 * it was running.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Brimeto.Notelib;
using BrimetoDsTypeLib;

#endregion

namespace Brimeto.SCS900.UI.VGA.Camera
{
	/// <summary>
	/// Base of the cameras driven through a DirectShow filter graph
	/// (capture filter -> [derived filters] -> video renderer owned by the stream window).
	/// The derived classes add their own filters (<see cref="InitalizeFilterGraph"/>), render the
	/// stream (<see cref="FinalizeDS"/>), pick the capture device (<see cref="BindCameraToCaptureFilter"/>)
	/// and grab the snapshots (<see cref="SnapSample"/>).
	/// </summary>
	public abstract class DirectShowCamera : IGCCamera, IDisposable
	{
		#region Protected Members
		/// <summary>
		/// Filter graph manager, null whenever no graph is built. ChangeResolution checks it to
		/// decide whether a rebuild is needed.
		/// </summary>
		protected IGraphBuilder m_pGraph = null;

		/// <summary>
		/// Capture graph builder bound to m_pGraph by SetFiltergraph; FindInterface and
		/// RenderStream go through it.
		/// </summary>
		protected ICaptureGraphBuilder2 m_pGraphBuilder = null;

		/// <summary>
		/// InitalizeFilterGraph fails while this is still null after BindCameraToCaptureFilter.
		/// </summary>
		protected IBaseFilter m_pCaptureFilter = null;

		protected IMediaControl m_pMediaControl = null;

		/// <summary>
		/// May stay null if the graph lacks IVideoWindow; FinalizeDS then renders without placing
		/// the video window.
		/// </summary>
		protected IVideoWindow m_pVideoWindow = null;

		/// <summary>
		/// Null when the capture filter lacks IAMCameraControl; m_pVideoProcAmp is likewise null
		/// without IAMVideoProcAmp, and the video property methods then return false or null.
		/// </summary>
		protected CameraControl m_pCameraControl = null;

		protected IAMVideoProcAmp m_pVideoProcAmp = null;

		protected UserControl m_pStreamWnd = null;

		/// <summary>
		/// Frame size requested from the capture pin, either chosen by ChangeResolution or picked
		/// by SetResolution.
		/// </summary>
		protected CameraResolution m_eCurrentResolution;

		/// <summary>
		/// True once a resolution was chosen. It stays true across DestroyDS, so a rebuilt graph
		/// keeps the same size.
		/// </summary>
		protected bool m_bHasResolution = false;

		/// <summary>
		/// Set only by StartStream after Run succeeds; cleared by StopStream and DestroyDS.
		/// </summary>
		protected bool m_bStreaming = false;

		protected bool m_bFlashOn = false;

		/// <summary>
		/// Last values passed to ChangeVideoProperty; m_bBrightnessChanged and
		/// m_bWhiteBalanceChanged mark which ones InitDefaultConfiguration reapplies.
		/// </summary>
		protected CameraVideoProperty m_Brightness;

		protected CameraVideoProperty m_WhiteBalance;

		protected bool m_bBrightnessChanged = false;

		protected bool m_bWhiteBalanceChanged = false;
		#endregion

		#region Unmanaged Members

		/// <summary>
		/// Non-readonly fields because FindInterface and RenderStream take these identifiers by
		/// ref, which constants and readonly fields cannot be passed as.
		/// </summary>
		protected Guid CLSID_FilterGraph = new Guid("E436EBB3-524F-11CE-9F53-0020AF0BA770");
		protected Guid CLSID_CaptureGraphBuilder2 = new Guid("BF87B6E1-8C27-11D0-B3F0-00AA003761C5");
		protected Guid CLSID_SystemDeviceEnum = new Guid("62BE5D10-60EB-11D0-BD3B-00A0C911CE86");
		protected Guid CLSID_VideoInputDeviceCategory = new Guid("860BB310-5D01-11D0-BD3B-00A0C911CE86");

		protected Guid IID_IPropertyBag = new Guid("55272A00-42CB-11CE-8135-00AA004BB851");
		protected Guid IID_IBaseFilter = new Guid("56A86895-0AD4-11CE-B03A-0020AF0BA770");
		protected Guid IID_IAMStreamConfig = new Guid("C6E13340-30AC-11D0-A18C-00A0C9118956");

		protected Guid MEDIATYPE_Video = new Guid("73646976-0000-0010-8000-00AA00389B71");
		protected Guid MEDIASUBTYPE_RGB24 = new Guid("E436EB7D-524F-11CE-9F53-0020AF0BA770");
		protected Guid FORMAT_VideoInfo = new Guid("05589F80-C356-11CE-BF01-00AA0055595A");

		protected Guid PIN_CATEGORY_CAPTURE = new Guid("FB6C4281-0353-11D1-905F-0000C0CC16BA");
		protected Guid PIN_CATEGORY_PREVIEW = new Guid("FB6C4282-0353-11D1-905F-0000C0CC16BA");

		/// <summary>
		/// Values for IVideoWindow.Visible.
		/// </summary>
		protected const int OATRUE = -1;
		protected const int OAFALSE = 0;

		// VideoProcAmpProperty
		private const int VideoProcAmp_Brightness = 0;
		/// <summary>
		/// Property indices passed to IAMVideoProcAmp GetRange, Get and Set.
		/// </summary>
		private const int VideoProcAmp_WhiteBalance = 7;

		// VideoProcAmpFlags / CameraControlFlags
		private const int Flags_Auto = 1;
		/// <summary>
		/// Flags_Auto is also the bit tested in the caps and flags returned by the device.
		/// </summary>
		private const int Flags_Manual = 2;

		#endregion

		#region Events
		/// <summary>
		/// Delegates behind the explicit event accessors; they are raised only through
		/// OnPictureTaken and OnTakingPictureFailed.
		/// </summary>
		private EventHandler<CameraSnappedEventArgs> m_PictureTaken;
		private EventHandler<CameraSnapFailedEventArgs> m_TakingPictureFailed;

		public event EventHandler<CameraSnappedEventArgs> PictureTaken
		{
			add { m_PictureTaken += value; }
			remove { m_PictureTaken -= value; }
		}

		public event EventHandler<CameraSnapFailedEventArgs> TakingPictureFailed
		{
			add { m_TakingPictureFailed += value; }
			remove { m_TakingPictureFailed -= value; }
		}

		protected void OnPictureTaken(string fileName)
		{
			if (m_PictureTaken != null)
				m_PictureTaken(this, new CameraSnappedEventArgs(fileName));
		}

		protected void OnTakingPictureFailed(CameraSnapFailedEventArgs.ErrorCodes error)
		{
			if (m_TakingPictureFailed != null)
				m_TakingPictureFailed(this, new CameraSnapFailedEventArgs(error));
		}
		#endregion

		#region Constructor

		public DirectShowCamera()
		{
			// Starts detached, so StreamWindowBounds stays empty until AttachToHost.
			StreamWindowBounds = Rectangle.Empty;
		}

		public void Dispose()
		{
			// With a host attached, DetachFromHost both destroys the graph and clears the host;
			// otherwise only the graph is released.
			if (m_pStreamWnd != null)
				DetachFromHost();
			else
				DestroyDS();
		}

		#endregion

		#region Host window

		/// <summary>
		/// Client area of the window the stream is rendered in (empty while detached).
		/// </summary>
		public Rectangle StreamWindowBounds { get; private set; }

		public virtual bool AttachToHost(Rectangle formRect, UserControl hostWindow)
		{
			if (hostWindow == null)
				return false;

			// Moving to another host tears the graph down first, because its video window is owned
			// by the old host. Attaching the same host again only refreshes the bounds.
			if (m_pStreamWnd != null && m_pStreamWnd != hostWindow)
				DetachFromHost();

			m_pStreamWnd = hostWindow;
			StreamWindowBounds = hostWindow.ClientRectangle;
			// No graph is built here. The bounds are copied once, so a later resize of the host is
			// not reflected until the next attach.
			return true;
		}

		public virtual void DetachFromHost()
		{
			// The graph is destroyed before the host reference is dropped, so the video window's
			// owner is cleared while the host still exists.
			DestroyDS();

			m_pStreamWnd = null;
			StreamWindowBounds = Rectangle.Empty;
		}

		/// <summary>
		/// The rectangle (inside the stream window) of a video of the given size shown
		/// at its aspect ratio, as large as the window allows, centred.
		/// </summary>
		protected Rectangle ComputeStreamWndRect(int width, int height)
		{
			// Example: bounds 320x240 and video 640x360 give scale min(0.5, 0.667) = 0.5, so the
			// size is 320x180 and the rectangle is (0, 30, 320, 180).
			Rectangle bounds = StreamWindowBounds;
			Size size = CameraHelper.ComputeStreamWndSize(bounds.Size, new Size(width, height));
			return new Rectangle((bounds.Width - size.Width) / 2, (bounds.Height - size.Height) / 2, size.Width, size.Height);
		}

		#endregion

		#region Filter graph

		/// <summary>
		/// Creates the filter graph manager and the capture graph builder.
		/// </summary>
		protected virtual bool CreateDSComponents()
		{
			// Exceptions thrown here, and by the cast below, are caught by InitializeDS, which
			// then returns false.
			m_pGraph = (IGraphBuilder)Activator.CreateInstance(Type.GetTypeFromCLSID(CLSID_FilterGraph));
			m_pGraphBuilder = (ICaptureGraphBuilder2)Activator.CreateInstance(Type.GetTypeFromCLSID(CLSID_CaptureGraphBuilder2));

			if (m_pGraph == null || m_pGraphBuilder == null)
				return false;

			// Must come before any FindInterface or RenderStream call so the builder works on this
			// graph.
			m_pGraphBuilder.SetFiltergraph(m_pGraph);

			// The hard cast requires IMediaControl, while the video window is optional through as.
			m_pMediaControl = (IMediaControl)m_pGraph;
			m_pVideoWindow = m_pGraph as IVideoWindow;

			return true;
		}

		/// <summary>
		/// Puts the capture filter in the graph and takes its camera controls.
		/// </summary>
		protected virtual bool InitalizeFilterGraph()
		{
			if (m_pCaptureFilter == null)
				return false;

			// The filter must be in the graph before GetStreamConfig and RenderStream can use it.
			m_pGraph.AddFilter(m_pCaptureFilter, "Video Capture");

			IAMCameraControl cameraControl = m_pCaptureFilter as IAMCameraControl;
			m_pCameraControl = cameraControl != null ? new CameraControl(cameraControl) : null;
			m_pVideoProcAmp = m_pCaptureFilter as IAMVideoProcAmp;

			return true;
		}

		/// <summary>
		/// Renders the preview stream into the stream window.
		/// </summary>
		protected virtual bool FinalizeDS()
		{
			// The capture format is set before RenderStream connects the pins downstream of the
			// capture filter.
			if (!SetResolution()) return false;

			IBaseFilter pNullFilter = null;
			// Null intermediate and sink filters let the builder choose the renderer for the
			// preview pin.
			m_pGraphBuilder.RenderStream(ref PIN_CATEGORY_PREVIEW, ref MEDIATYPE_Video, m_pCaptureFilter, pNullFilter, pNullFilter);

			if (m_pVideoWindow != null && m_pStreamWnd != null)
			{
				// Uses the aspect-preserving fit of the current resolution inside the host.
				Rectangle renderRect = ComputeStreamWndRect(m_eCurrentResolution.Width, m_eCurrentResolution.Height);
				// Making the host the owner turns the renderer into a child window of the host.
				m_pVideoWindow.Owner = (int)m_pStreamWnd.Handle;
				m_pVideoWindow.SetWindowPosition(renderRect.Left, renderRect.Top, renderRect.Width, renderRect.Height);
				m_pVideoWindow.WindowStyle = 0x44000000; // WS_CHILD | WS_CLIPSIBLINGS
				m_pVideoWindow.Visible = OATRUE;
			}

			return true;
		}

		/// <summary>
		/// Binds the capture device to <see cref="m_pCaptureFilter"/>.
		/// </summary>
		protected abstract bool BindCameraToCaptureFilter();

		/// <summary>
		/// Builds the whole graph: components, capture device, filters, rendering.
		/// </summary>
		protected bool InitializeDS()
		{
			try
			{
				// Order matters. The device is bound only after the graph and builder exist,
				// InitalizeFilterGraph needs that filter, and FinalizeDS needs the filter in the
				// graph. A false step stops the build and leaves the earlier parts for DestroyDS
				// to release.
				if (!CreateDSComponents()) return false;

				if (!BindCameraToCaptureFilter()) return false;

				if (!InitalizeFilterGraph()) return false;

				if (!FinalizeDS()) return false;
			}
			catch (COMException)
			{
				return false;
			}
			catch (InvalidCastException)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Stops the stream, takes the video window from the stream window and releases the graph.
		/// </summary>
		protected void DestroyDS()
		{
			// Errors from Stop and from hiding the window are swallowed, so the references below
			// are still released.
			try
			{
				if (m_pMediaControl != null)
					m_pMediaControl.Stop();

				if (m_pVideoWindow != null)
				{
					m_pVideoWindow.Visible = OAFALSE;
					m_pVideoWindow.Owner = 0;
				}
			}
			catch (COMException)
			{
			}

			// The resolution, m_bHasResolution and the stored video properties are kept for the
			// next build.
			m_bStreaming = false;
			m_pMediaControl = null;
			m_pVideoWindow = null;
			m_pCameraControl = null;
			m_pVideoProcAmp = null;

			// Released in the order capture filter, builder, graph; ReleaseComObject skips null
			// and non-COM objects.
			ReleaseComObject(m_pCaptureFilter);
			m_pCaptureFilter = null;
			ReleaseComObject(m_pGraphBuilder);
			m_pGraphBuilder = null;
			ReleaseComObject(m_pGraph);
			m_pGraph = null;
		}

		private static void ReleaseComObject(object o)
		{
			if (o != null && Marshal.IsComObject(o))
				Marshal.ReleaseComObject(o);
		}

		protected virtual bool InitFilterGraph()
		{
			// InitDefaultConfiguration runs only after a complete build, when m_pVideoProcAmp can
			// be available.
			if (!InitializeDS()) return false;

			return InitDefaultConfiguration();
		}

		protected virtual void DestroyFilterGraph()
		{
			DestroyDS();
		}

		/// <summary>
		/// Applies the video properties chosen so far to the new graph.
		/// </summary>
		protected virtual bool InitDefaultConfiguration()
		{
			// Only properties set through ChangeVideoProperty are pushed; all others keep the
			// device's values.
			if (m_bBrightnessChanged)
				ApplyVideoProperty(CameraVideoPropertyId.Brightness, m_Brightness);
			if (m_bWhiteBalanceChanged)
				ApplyVideoProperty(CameraVideoPropertyId.WhiteBalance, m_WhiteBalance);
			return true;
		}

		#endregion

		#region Resolutions

		private IAMStreamConfig GetStreamConfig()
		{
			// Returns null before the graph and capture filter exist, and also when FindInterface
			// fails. Callers treat null as having no stream config.
			if (m_pGraphBuilder == null || m_pCaptureFilter == null)
				return null;

			object config = null;
			try
			{
				m_pGraphBuilder.FindInterface(ref PIN_CATEGORY_CAPTURE, ref MEDIATYPE_Video, m_pCaptureFilter, ref IID_IAMStreamConfig, out config);
			}
			catch (COMException)
			{
				return null;
			}
			return config as IAMStreamConfig;
		}

		/// <summary>
		/// Walks the video formats of the capture pin; stops when <paramref name="visit"/> returns true.
		/// </summary>
		private void ForEachStreamCaps(IAMStreamConfig config, Func<IntPtr, Size, bool> visit)
		{
			int count, size;
			config.GetNumberOfCapabilities(out count, out size);

			// One capability buffer, at least 128 bytes, is reused for every index.
			IntPtr pSCC = Marshal.AllocCoTaskMem(Math.Max(size, 128));
			try
			{
				for (int i = 0; i < count; i++)
				{
					IntPtr pmt;
					config.GetStreamCaps(i, out pmt, pSCC);
					if (pmt == IntPtr.Zero)
						continue;

					_AMMediaType mt = (_AMMediaType)Marshal.PtrToStructure(pmt, typeof(_AMMediaType));
					bool stop = false;
					IntPtr pbFormat = (IntPtr)mt.pbFormat;
					// Only VideoInfo formats with a format block reach the visitor; other formats
					// are freed and skipped.
					if (mt.formattype == FORMAT_VideoInfo && pbFormat != IntPtr.Zero)
					{
						VIDEOINFOHEADER vh = (VIDEOINFOHEADER)Marshal.PtrToStructure(pbFormat, typeof(VIDEOINFOHEADER));
						// biHeight is negative for top-down bitmaps, so its absolute value is the
						// frame height.
						stop = visit(pmt, new Size(vh.bmiHeader.biWidth, Math.Abs(vh.bmiHeader.biHeight)));
					}

					// The format block and media type are freed after the visit, so a visitor must
					// use pmt before returning.
					if (pbFormat != IntPtr.Zero)
						Marshal.FreeCoTaskMem(pbFormat);
					Marshal.FreeCoTaskMem(pmt);

					if (stop)
						break;
				}
			}
			finally
			{
				Marshal.FreeCoTaskMem(pSCC);
			}
		}

		/// <summary>
		/// Sets the capture format to the current resolution (or takes the camera's default one).
		/// </summary>
		protected bool SetResolution()
		{
			// Fetched before the resolution pick; GetAvailableResolutions queries the stream
			// config again itself.
			IAMStreamConfig config = GetStreamConfig();

			if (!m_bHasResolution)
			{
				List<CameraResolution> resolutions;
				CameraResolution defaultResolution;
				// With no formats, the window size is used and true is returned without setting
				// m_bHasResolution, so the next build asks the pin again.
				if (!GetAvailableResolutions(out resolutions, out defaultResolution))
				{
					m_eCurrentResolution = new CameraResolution(StreamWindowBounds.Width, StreamWindowBounds.Height);
					return true;
				}
				// a derived camera may have left the default out of its list: take its largest then
				m_eCurrentResolution = defaultResolution;
				// Example: the pin reports 640x480, 320x240, 1280x960. The default 640x480 is in
				// the base list, so it stays current; otherwise the last list entry is taken.
				if (resolutions.Count > 0 && !resolutions.Exists((CameraResolution r) => r.Width == defaultResolution.Width && r.Height == defaultResolution.Height))
					m_eCurrentResolution = resolutions[resolutions.Count - 1];
				m_bHasResolution = true;
			}

			// Without a stream config the resolution is remembered but nothing is applied to the
			// pin.
			if (config == null)
				return true;

			int width = m_eCurrentResolution.Width;
			int height = m_eCurrentResolution.Height;
			try
			{
				// The first capability whose size equals the current resolution gets SetFormat and
				// ends the walk. If none matches, the pin keeps its format and true is still
				// returned.
				ForEachStreamCaps(config, (IntPtr pmt, Size size) =>
				{
					if (size.Width != width || size.Height != height)
						return false;
					config.SetFormat(pmt);
					return true;
				});
			}
			catch (COMException)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The frame sizes the capture pin offers, smallest first; the default is the pin's first format.
		/// </summary>
		public virtual bool GetAvailableResolutions(out List<CameraResolution> resolutions, out CameraResolution defaultResolution)
		{
			resolutions = new List<CameraResolution>();
			defaultResolution = new CameraResolution(0, 0);

			IAMStreamConfig config = GetStreamConfig();
			if (config == null)
				return false;

			List<Size> sizes = new List<Size>();
			try
			{
				ForEachStreamCaps(config, (IntPtr pmt, Size size) =>
				{
					// Formats with the same size but different subtypes collapse into one entry.
					if (!sizes.Contains(size))
						sizes.Add(size);
					return false;
				});
			}
			catch (COMException)
			{
				return false;
			}

			if (sizes.Count == 0)
				return false;

			// The default is read before sorting. Pin order 640x480, 320x240, 1280x960 gives the
			// default 640x480 and the list 320x240, 640x480, 1280x960, sorted by pixel count;
			// sizes with equal pixel counts have no guaranteed order.
			defaultResolution = new CameraResolution(sizes[0].Width, sizes[0].Height);
			sizes.Sort((Size a, Size b) => (a.Width * a.Height).CompareTo(b.Width * b.Height));
			foreach (Size size in sizes)
				resolutions.Add(new CameraResolution(size.Width, size.Height));

			return true;
		}

		public bool ChangeResolution(CameraResolution resolution, bool forceChange)
		{
			// forceChange rebuilds even when the size is already current.
			if (!forceChange && m_bHasResolution
				&& m_eCurrentResolution.Width == resolution.Width && m_eCurrentResolution.Height == resolution.Height)
				return true;

			m_eCurrentResolution = resolution;
			m_bHasResolution = true;

			// Without a host or graph only the choice is stored; the next InitFilterGraph applies
			// it through SetResolution.
			if (m_pStreamWnd == null || m_pGraph == null)
				return true;

			// the capture format can only change on a stopped, disconnected graph: build it again
			bool wasStreaming = m_bStreaming;
			DestroyFilterGraph();
			if (!InitFilterGraph())
				return false;

			// Streaming restarts only if it was running before the rebuild.
			return !wasStreaming || StartStream();
		}

		#endregion

		#region Stream

		public bool StartStream()
		{
			if (m_pMediaControl == null)
				return false;

			// Repeated starts return true without calling Run again.
			if (m_bStreaming)
				return true;

			try
			{
				m_pMediaControl.Run();
			}
			catch (COMException)
			{
				return false;
			}

			m_bStreaming = true;
			return true;
		}

		public bool StopStream()
		{
			// Stopping when nothing runs counts as success, and the flag is forced false.
			if (!m_bStreaming || m_pMediaControl == null)
			{
				m_bStreaming = false;
				return true;
			}

			try
			{
				m_pMediaControl.Stop();
			}
			catch (COMException)
			{
				return false;
			}

			m_bStreaming = false;
			return true;
		}

		/// <summary>
		/// Grabs the next frame of the stream.
		/// </summary>
		/// <returns>the frame, or null when none came</returns>
		public abstract NLSmartBitmap SnapSample();

		/// <summary>
		/// Grabs a frame and writes it to <paramref name="fileName"/>; the picture is complete when this returns.
		/// </summary>
		public bool StartTakingPicture(string fileName, ImageFormat format, out bool completed)
		{
			completed = false;

			// A null frame is reported through TakingPictureFailed with FileNotExists.
			NLSmartBitmap sample = SnapSample();
			if (sample == null)
			{
				OnTakingPictureFailed(CameraSnapFailedEventArgs.ErrorCodes.FileNotExists);
				return false;
			}

			try
			{
				// A null format saves as JPEG. Any exception from Save is reported as a
				// file-operation failure.
				sample.InternalImage.Save(fileName, format ?? ImageFormat.Jpeg);
			}
			catch (Exception)
			{
				OnTakingPictureFailed(CameraSnapFailedEventArgs.ErrorCodes.GC_Camera_File_Operation_Failed);
				return false;
			}
			finally
			{
				// The frame is disposed whether or not it was saved.
				sample.Dispose();
			}

			// completed becomes true only here, just before PictureTaken is raised on the caller's
			// thread.
			completed = true;
			OnPictureTaken(fileName);
			return true;
		}

		#endregion

		#region Camera selection

		/// <summary>
		/// One capture device is bound (see <see cref="BindCameraToCaptureFilter"/>).
		/// </summary>
		public virtual uint CameraCount { get { return 1; } }

		public virtual bool SwitchCamera(uint cameraIndex)
		{
			// Only index 0 is accepted, and nothing is switched.
			return cameraIndex == 0;
		}

		#endregion

		#region Properties

		public bool IsCameraPropertyAvailable(CameraPropertyId property)
		{
			// DirectShow has no flash control
			return false;
		}

		public bool ChangeFlash(bool enable)
		{
			// Flash stays off: enabling reports false and disabling reports true.
			m_bFlashOn = false;
			return !enable;
		}

		public bool IsFlashOn()
		{
			return m_bFlashOn;
		}

		private static int ToVideoProcAmpProperty(CameraVideoPropertyId property)
		{
			switch (property)
			{
				case CameraVideoPropertyId.Brightness:
					return VideoProcAmp_Brightness;
				case CameraVideoPropertyId.WhiteBalance:
					return VideoProcAmp_WhiteBalance;
			}
			// Other properties map to -1, which every caller treats as unsupported.
			return -1;
		}

		private bool ApplyVideoProperty(CameraVideoPropertyId property, CameraVideoProperty value)
		{
			int prop = ToVideoProcAmpProperty(property);
			if (m_pVideoProcAmp == null || prop < 0)
				return false;

			try
			{
				int min, max, step, def, caps;
				m_pVideoProcAmp.GetRange(prop, out min, out max, out step, out def, out caps);
				// Example: range 0..255 with Value 300 sets 255, and Value -5 sets 0. UseDefault
				// ignores Value and uses the device default, while UseAuto selects the auto flag
				// instead of manual.
				int val = value.UseDefault ? def : Math.Max(min, Math.Min(max, value.Value));
				m_pVideoProcAmp.Set(prop, val, value.UseAuto ? Flags_Auto : Flags_Manual);
			}
			catch (COMException)
			{
				return false;
			}
			return true;
		}

		public bool ChangeVideoProperty(CameraVideoPropertyId property, CameraVideoProperty value)
		{
			switch (property)
			{
				case CameraVideoPropertyId.Brightness:
					m_Brightness = value;
					m_bBrightnessChanged = true;
					break;
				case CameraVideoPropertyId.WhiteBalance:
					m_WhiteBalance = value;
					m_bWhiteBalanceChanged = true;
					break;
				default:
					return false;
			}

			// applied now if the graph is built, else when it is (InitDefaultConfiguration)
			return m_pVideoProcAmp == null || ApplyVideoProperty(property, value);
		}

		public bool GetVideoProperty(CameraVideoPropertyId property, out int value, out bool usingAuto)
		{
			value = -1;
			usingAuto = false;

			int prop = ToVideoProcAmpProperty(property);
			if (m_pVideoProcAmp == null || prop < 0)
				return false;

			try
			{
				int flags;
				m_pVideoProcAmp.Get(prop, out value, out flags);
				// Auto mode is reported when the Flags_Auto bit is set in the returned flags.
				usingAuto = (flags & Flags_Auto) != 0;
			}
			catch (COMException)
			{
				return false;
			}
			return true;
		}

		public bool IsVideoPropertyAvailable(CameraVideoPropertyId property)
		{
			// False whenever no graph is built, since the range query needs m_pVideoProcAmp.
			return GetVideoPropertyRange(property) != null;
		}

		public CameraVideoPropertyRange GetVideoPropertyRange(CameraVideoPropertyId property)
		{
			int prop = ToVideoProcAmpProperty(property);
			if (m_pVideoProcAmp == null || prop < 0)
				return null;

			try
			{
				int min, max, step, def, caps;
				m_pVideoProcAmp.GetRange(prop, out min, out max, out step, out def, out caps);
				// The Flags_Auto bit in caps marks that the device supports auto mode for this
				// property.
				return new CameraVideoPropertyRange(min, max, step, def, (caps & Flags_Auto) != 0);
			}
			catch (COMException)
			{
				return null;
			}
		}

		public virtual bool SupportsAutoFocusActionControl
		{
			get { return false; }
		}

		public virtual void HandleAutoFocusActionPressed()
		{
		}

		#endregion

		#region CameraControl

		/// <summary>
		/// The capture filter's IAMCameraControl, callable with the property and flags given
		/// as DirectShow numbers or as the type library's enums.
		/// </summary>
		protected class CameraControl
		{
			/// <summary>
			/// Wraps the interface taken in InitalizeFilterGraph; every call forwards directly to
			/// it.
			/// </summary>
			private readonly IAMCameraControl m_control;

			public CameraControl(IAMCameraControl control)
			{
				m_control = control;
			}

			public void GetRange(int property, out int min, out int max, out int steppingDelta, out int defaultValue, out int capsFlags)
			{
				m_control.GetRange(property, out min, out max, out steppingDelta, out defaultValue, out capsFlags);
			}

			public void GetRange(CameraControlProperty property, out int min, out int max, out int steppingDelta, out int defaultValue, out int capsFlags)
			{
				// The enum overloads cast to int and forward to the numeric overloads.
				GetRange((int)property, out min, out max, out steppingDelta, out defaultValue, out capsFlags);
			}

			public void Set(int property, int value, int flags)
			{
				m_control.Set(property, value, flags);
			}

			public void Set(CameraControlProperty property, int value, CameraControlFlags flags)
			{
				Set((int)property, value, (int)flags);
			}

			public void Get(int property, out int value, out int flags)
			{
				m_control.Get(property, out value, out flags);
			}
		}

		#endregion
	}
}
