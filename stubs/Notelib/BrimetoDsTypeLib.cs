// Stand-in for BrimetoDsTypeLib, the DirectShow type library (tlbimp-style interop) used by the
// DirectShow tablet cameras. Plain stand-in for camera hardware: the interfaces and structures carry
// the members the camera classes call so that they compile; on this machine no COM class creates them.
using System;
using System.Runtime.InteropServices;

namespace BrimetoDsTypeLib
{
    public enum CameraControlProperty
    {
        Pan = 0,
        Tilt = 1,
        Roll = 2,
        Zoom = 3,
        Exposure = 4,
        Iris = 5,
        Focus = 6,
        /// <summary>The tablet driver's white-balance control (value after the standard ones).</summary>
        WhiteBalance = 7
    }

    [Flags]
    public enum CameraControlFlags
    {
        Auto = 1,
        Manual = 2
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct tagRECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BITMAPINFOHEADER
    {
        public uint biSize;
        public int biWidth;
        public int biHeight;
        public ushort biPlanes;
        public ushort biBitCount;
        public uint biCompression;
        public uint biSizeImage;
        public int biXPelsPerMeter;
        public int biYPelsPerMeter;
        public uint biClrUsed;
        public uint biClrImportant;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct VIDEOINFOHEADER
    {
        public tagRECT rcSource;
        public tagRECT rcTarget;
        public uint dwBitRate;
        public uint dwBitErrorRate;
        public long AvgTimePerFrame;
        public BITMAPINFOHEADER bmiHeader;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct _AMMediaType
    {
        public Guid majortype;
        public Guid subtype;
        public int bFixedSizeSamples;
        public int bTemporalCompression;
        public uint lSampleSize;
        public Guid formattype;
        public IntPtr pUnk;
        public uint cbFormat;
        public IntPtr pbFormat;
    }

    /// <summary>
    /// Empty in this stub, as are IMediaSample and IBindCtx below, whereas the DirectShow and COM
    /// interfaces they imitate declare methods, such as EnumPins and FindPin on IBaseFilter. None
    /// of these interfaces carries the ComImport and Guid attributes that a type-library import
    /// gives, so no COM object can be cast to them.
    /// </summary>
    public interface IBaseFilter
    {
    }

    public interface IMediaSample
    {
    }

    public interface IBindCtx
    {
    }

    /// <summary>
    /// The DirectShow IGraphBuilder declares far more, including Connect, Render and RenderFile;
    /// this stub keeps only AddFilter and RemoveFilter.
    /// </summary>
    public interface IGraphBuilder
    {
        void AddFilter(IBaseFilter pFilter, string pName);
        void RemoveFilter(IBaseFilter pFilter);
    }

    public interface ICaptureGraphBuilder2
    {
        void SetFiltergraph(IGraphBuilder pfg);
        void RenderStream(ref Guid pCategory, ref Guid pType, object pSource, IBaseFilter pfCompressor, IBaseFilter pfRenderer);
        void FindInterface(ref Guid pCategory, ref Guid pType, IBaseFilter pf, ref Guid riid, out object ppint);
    }

    public interface IMediaControl
    {
        void Run();
        void Stop();
    }

    public interface IVideoWindow
    {
        int Owner { get; set; }
        int WindowStyle { get; set; }
        int Visible { get; set; }
        void SetWindowPosition(int Left, int Top, int Width, int Height);
    }

    public interface IAMCameraControl
    {
        void GetRange(int Property, out int pMin, out int pMax, out int pSteppingDelta, out int pDefault, out int pCapsFlags);
        void Set(int Property, int lValue, int Flags);
        void Get(int Property, out int lValue, out int Flags);
    }

    public interface IAMVideoProcAmp
    {
        void GetRange(int Property, out int pMin, out int pMax, out int pSteppingDelta, out int pDefault, out int pCapsFlags);
        void Set(int Property, int lValue, int Flags);
        void Get(int Property, out int lValue, out int Flags);
    }

    public interface IAMStreamConfig
    {
        void GetNumberOfCapabilities(out int piCount, out int piSize);
        void GetStreamCaps(int iIndex, out IntPtr ppmt, IntPtr pSCC);
        void SetFormat(IntPtr pmt);
    }

    public interface ISampleGrabberCB
    {
        void SampleCB(double SampleTime, IMediaSample pSample);
        void BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen);
    }

    public interface ISampleGrabber
    {
        void SetOneShot(int OneShot);
        void SetMediaType(ref _AMMediaType pType);
        void GetConnectedMediaType(ref _AMMediaType pType);
        void SetBufferSamples(int BufferThem);
        void SetCallback(ISampleGrabberCB pCallback, int WhichMethodToCallback);
    }

    public interface IPropertyBag
    {
        void Read(string pszPropName, ref object pVar, IntPtr pErrorLog);
    }

    public interface IMoniker
    {
        void RemoteBindToObject(IBindCtx pbc, IMoniker pmkToLeft, ref Guid riidResult, out object ppvResult);
        void RemoteBindToStorage(IBindCtx pbc, IMoniker pmkToLeft, ref Guid riid, out object ppvObj);
    }

    public interface IEnumMoniker
    {
        void RemoteNext(uint celt, out IMoniker rgelt, out uint pceltFetched);
        void Reset();
    }

    public interface ICreateDevEnum
    {
        void CreateClassEnumerator(ref Guid clsidDeviceClass, out IEnumMoniker ppEnumMoniker, int dwFlags);
    }
}
