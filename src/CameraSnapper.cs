/*
 * Launches an external camera engine process and talks to it through window messages. Start runs
 * the engine with the handle of a message window created here. It then pumps messages for up to
 * ten seconds until the engine returns a settings string, which LoadSettings parses into the
 * engine window handle, resolutions and a video property range. Commands and WM_COPYDATA payloads
 * are only sent once mEngineStarted is set. Replies are turned into the Snapped and SnapFailed
 * events. ShutdownProcess closes the engine and resets all state so Start can be called again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Application;
using Brimeto.SCS900.UI;
using Brimeto.SCS900.UI.VGA;

internal class CameraSnapper
{
    internal const uint SnapCommand = 0x8032;
    internal const uint StatusCommand = 0x8033;
    internal const uint StopCommand = 0x8034;
    internal const uint RefreshCommand = 0x8035;
    internal const uint SetRegionCommand = 0x8036;
    internal const uint SetPropertyCommand = 0x8037;
    internal const uint ShutdownCommand = 0x8038;
    internal const uint ReleaseCommand = 0x803C;
    internal const uint ActivateCommand = 0x803D;
    /// <summary>
    /// Standard Win32 message numbers; STILL_ACTIVE is the exit code GetExitCodeProcess reports for
    /// a process that has not yet ended.
    /// </summary>
    private const uint WM_CLOSE = 0x0010;
    private const uint WM_COPYDATA = 0x004A;
    private const uint STILL_ACTIVE = 259;
    /// <summary>
    /// Volatile because Start polls it in a loop while message handling sets it through
    /// LoadSettings.
    /// </summary>
    private volatile bool mEngineStarted;
    private bool mConfigured;
    private NLWinAPI.ProcessInfo mCameraEngineProcess;
    private bool mHasSettings;
    private bool mSettingsFlag;
    private bool mAutoFocus;
    private bool mIsFixedSize;
    private CameraVideoPropertyRange mVideoRange;
    private CameraResolution mVideoResolution;
    private IMessageWindow mMessageWindow;
    /// <summary>
    /// Used until a FOCUS entry supplies real bounds; mRangeDefault is also what ApplyProperty
    /// sends when a property asks for its default.
    /// </summary>
    private int mRangeMin = -3;
    private int mRangeMax = 3;
    private int mRangeDefault = 3;
    /// <summary>
    /// Guards Start and ParseWindowHandle. C# lock is reentrant, so a message dispatched by
    /// DoEvents on the thread holding the lock can still enter ParseWindowHandle.
    /// </summary>
    private object mLocker = new object();
    private IntPtr mWindowHandle = IntPtr.Zero;
    private List<CameraResolution> mResolutions = new List<CameraResolution>();
    public CameraVideoPropertyRange VideoRange
    {
        get { return mVideoRange; }
        private set { mVideoRange = value; }
    }
    private CameraResolution VideoResolution
    {
        get { return mVideoResolution; }
        set { mVideoResolution = value; }
    }
    private IMessageWindow InternalMessageWindow
    {
        get { return mMessageWindow; }
        set { mMessageWindow = value; }
    }
    public void Shutdown()
    {
        ShutdownProcess();
    }
    public void Snap()
    {
        // Passes the message window handle as wParam. The outcome is reported later through
        // Snapped or SnapFailed, raised from HandleMessage.
        SendCommand(SnapCommand, InternalMessageWindow.Handle, IntPtr.Zero);
    }
    public void CloseCamera()
    {
        SendCommand(ShutdownCommand, IntPtr.Zero, IntPtr.Zero);
    }
    public int GetStatus()
    {
        return SendCommand(StatusCommand, IntPtr.Zero, IntPtr.Zero);
    }
    public void Stop()
    {
        SendCommand(StopCommand, IntPtr.Zero, IntPtr.Zero);
    }
    public void Refresh()
    {
        // Posted rather than sent, so this returns at once without waiting for the engine's reply.
        SendCommand(RefreshCommand, IntPtr.Zero, IntPtr.Zero, true);
    }
    public void SetRegion(Rectangle rc)
    {
        SnapRegion region = new SnapRegion();
        region.Left = rc.Left;
        region.Top = rc.Top;
        region.Width = rc.Width;
        region.Height = rc.Height;
        // Pins a boxed copy of the struct so its address stays valid for the synchronous
        // SendMessage. The handle is freed only after the send returns.
        GCHandle pinnedRegion = GCHandle.Alloc(region, GCHandleType.Pinned);
        NLWinAPI.CopyDataStruct copyData = new NLWinAPI.CopyDataStruct();
        copyData.dwData = new IntPtr(SetRegionCommand);
        copyData.cbData = Marshal.SizeOf(region);
        copyData.lpData = pinnedRegion.AddrOfPinnedObject();
        SendCopyData(ref copyData);
        pinnedRegion.Free();
    }
    private int GetPropertyValue(int aValue)
    {
        return aValue;
    }
    /// <summary>
    /// True only when both bounds lie past ±100, for example -200 and 200; -200 with 50 does not
    /// count.
    /// </summary>
    private bool IsRangeOutOfBounds
    {
        get { return mRangeMin < -100 && mRangeMax > 100; }
    }
    public void ApplyProperty(bool isEnabled,
                              CameraVideoProperty aProperty,
                              CameraResolution resolution,
                              CameraVideoProperty aUnused)
    {
        VideoPropertyData data = new VideoPropertyData();
        // Values are passed through unchanged; UseDefault takes the last default reported by the
        // engine.
        int value = aProperty.UseDefault ? mRangeDefault : GetPropertyValue(aProperty.Value);
        data.Enabled = isEnabled;
        // Without a FOCUS range from the engine, 50 is sent as the percentage.
        data.Percentage = HasVideoRange ? VideoRange.GetValueAsPercentage(value) : 50;
        data.Width = resolution.Width;
        data.Height = resolution.Height;
        data.Mode = 1;
        // If the engine has not started, SendCopyData drops the message and the pinned data is
        // simply freed.
        GCHandle hgc = GCHandle.Alloc(data, GCHandleType.Pinned);
        NLWinAPI.CopyDataStruct MDS = new NLWinAPI.CopyDataStruct();
        MDS.dwData = new IntPtr(SetPropertyCommand);
        MDS.cbData = Marshal.SizeOf(data);
        MDS.lpData = hgc.AddrOfPinnedObject();
        SendCopyData(ref MDS);
        hgc.Free();
    }
    public IntPtr GetWindowHandle()
    {
        return mWindowHandle;
    }
    public bool IsConfigured()
    {
        return mConfigured;
    }
    public bool IsRunning()
    {
        return mEngineStarted;
    }
    public event EventHandler<CameraSnappedEventArgs> Snapped;
    public event EventHandler<CameraSnapFailedEventArgs> SnapFailed;
    protected void OnSnapped(string aFullFileName)
    {
        if (Snapped != null)
            Snapped(this, new CameraSnappedEventArgs(aFullFileName));
    }
    protected void OnSnapFailed(CameraSnapFailedEventArgs.ErrorCodes aError)
    {
        if (SnapFailed != null)
            SnapFailed(this, new CameraSnapFailedEventArgs(aError));
    }
    public bool Start(IApplication aApplication)
    {
        InternalMessageWindow = aApplication.CreateMessageWindow(HandleMessage);
        lock (mLocker)
        {
            if (mEngineStarted)
                return true;
            // A process that was launched but has not reported its settings also counts as
            // started, so repeated calls never launch a second engine.
            if (mCameraEngineProcess.ProcessId != 0)
                return true;
            string programName = aApplication.ProgramPath + "VGA\\CameraEngine.exe";
            if (!File.Exists(programName))
                return false;
            mConfigured = false;
            // The engine receives the message window handle as a decimal command-line argument.
            uint number = (uint)(int)(IntPtr)InternalMessageWindow.Handle;
            string arguments = number.ToString();
            if (!NLWinAPI.CreateProcess(programName, arguments, out mCameraEngineProcess))
                return false;
            // Unsigned subtraction keeps the elapsed time right across tick counter wraparound: a
            // start of 4294967000 and a current value of 200 give 496.
            uint start = NLHelpers.SafeGetTickCount();
            while (!mEngineStarted)
            {
                if (NLHelpers.SafeGetTickCount() - start >= 10000u)
                    break;
                // Pumping messages here lets the engine's WM_COPYDATA settings reach HandleMessage
                // and set mEngineStarted, which ends the loop early.
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(200);
            }
            return mEngineStarted;
        }
    }
    internal bool HandleMessage(MessageWindowMessage aMessage)
    {
        if (aMessage.Msg == WM_COPYDATA)
        {
            NLWinAPI.CopyDataStruct MDS =
                (NLWinAPI.CopyDataStruct)Marshal.PtrToStructure(aMessage.LParam, typeof(NLWinAPI.CopyDataStruct));
            // Any other WM_COPYDATA is still reported as handled, but its payload is ignored.
            if ((int)MDS.dwData != (int)SnapCommand)
                return true;
            // The payload is read as a null-terminated UTF-16 string.
            string settings = Marshal.PtrToStringUni(MDS.lpData);
            LoadSettings(settings);
            return true;
        }
        // Messages other than WM_COPYDATA and RefreshCommand are returned as unhandled.
        if (aMessage.Msg != RefreshCommand)
            return false;
        // A wParam of 1 means success. The image is expected at a fixed file under the program
        // path, and a missing file is reported as FileNotExists.
        if ((int)aMessage.WParam == 1)
        {
            string snapFilename = MainUIClass.Application.ProgramPath + "image.raw.bin";
            if (File.Exists(snapFilename))
                OnSnapped(snapFilename);
            else
                OnSnapFailed(CameraSnapFailedEventArgs.ErrorCodes.FileNotExists);
            return true;
        }
        // On failure, lParam carries the error code and is cast straight to the enum.
        CameraSnapFailedEventArgs.ErrorCodes ecErrCode = (CameraSnapFailedEventArgs.ErrorCodes)(int)aMessage.LParam;
        OnSnapFailed(ecErrCode);
        return true;
    }
    public bool LoadSettings(string aSettings)
    {
        mConfigured = true;
        // mConfigured becomes true even when parsing fails. mEngineStarted then stays false, and
        // every later command returns without sending.
        mEngineStarted = ParseSettings(aSettings);
        return mEngineStarted;
    }
    public void ShutdownProcess()
    {
        uint dwExitCode;
        if (mCameraEngineProcess.ProcessId == 0)
            return;
        // The engine window is known only after a VIDEO entry was parsed. Otherwise WM_CLOSE is
        // posted to the engine's main thread instead.
        bool hasWindow = mWindowHandle != IntPtr.Zero;
        if (hasWindow)
            SendCommand(WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
        else
            NLWinAPI.PostThreadMessage((uint)mCameraEngineProcess.ThreadId, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
        // Waits up to 3 seconds for a clean exit, then forcibly terminates the engine if it still
        // reports STILL_ACTIVE.
        NLWinAPI.WaitForSingleObject(mCameraEngineProcess.hProcess, 3000u);
        NLWinAPI.GetExitCodeProcess(mCameraEngineProcess.hProcess, out dwExitCode);
        if (dwExitCode == STILL_ACTIVE)
            NLWinAPI.TerminateProcess(mCameraEngineProcess.hProcess, IntPtr.Zero);
        ((IDisposable)InternalMessageWindow).Dispose();
        InternalMessageWindow = null;
        // Clearing ProcessId is what lets the next Start launch a new engine.
        mCameraEngineProcess = new NLWinAPI.ProcessInfo();
        mWindowHandle = IntPtr.Zero;
        mEngineStarted = false;
        mConfigured = false;
    }
    private void SendCopyData(ref NLWinAPI.CopyDataStruct aMDS)
    {
        if (!mEngineStarted)
            return;
        NLWinAPI.SendMessage(mWindowHandle, WM_COPYDATA, IntPtr.Zero, ref aMDS);
    }
    private int SendCommand(uint aMsgNum, IntPtr aWParam, IntPtr aLParam)
    {
        return SendCommand(aMsgNum, aWParam, aLParam, false);
    }
    private int SendCommand(uint aMsgNum, IntPtr aWParam, IntPtr aLParam, bool aPost)
    {
        // Returns -1 without sending while the engine is not started. A posted command always
        // returns 0, and a sent one returns the engine's reply.
        if (!mEngineStarted)
            return -1;
        if (!aPost)
            return NLWinAPI.SendMessage(mWindowHandle, aMsgNum, aWParam, aLParam);
        NLWinAPI.PostMessage(mWindowHandle, aMsgNum, aWParam, aLParam);
        return 0;
    }
    public bool HasSettings
    {
        get { return mHasSettings; }
    }
    public bool HasVideoRange
    {
        get { return VideoRange != null; }
    }
    public bool AutoFocus
    {
        get { return mAutoFocus; }
    }
    public bool IsFixedSize
    {
        get { return mIsFixedSize; }
    }
    /// <summary>
    /// Hands out the internal list itself, so a later EXPOSURE entry that clears and refills it
    /// changes what the caller holds.
    /// </summary>
    public void GetResolutions(out List<CameraResolution> resolutions, out CameraResolution videoResolution)
    {
        resolutions = mResolutions;
        videoResolution = VideoResolution;
    }
    private bool ParseSettings(string aSettings)
    {
        // The format is KEY,value entries separated by '|', and the value is everything after the
        // first comma. For example, VIDEO,1234|FOCUS,1,0,-3:3 feeds 1234 to ParseWindowHandle and
        // 1,0,-3:3 to ParseVideoRange.
        string[] entries = aSettings.Split(new char[] { '|' });
        for (int i = 0; i < entries.Length; i++)
        {
            string entry = entries[i];
            if (string.IsNullOrEmpty(entry))
                continue;
            int separator = entry.IndexOf(',');
            if (separator < 0)
                continue;
            string key = entry.Substring(0, separator);
            string value = entry.Substring(separator + 1);
            bool ok;
            switch (key)
            {
                case "VIDEO":
                    ok = ParseWindowHandle(value);
                    break;
                case "SNAP":
                    ok = ParseSettingsEntry(value);
                    break;
                case "EXPOSURE":
                    ok = ParseResolutions(value);
                    break;
                case "SETTINGS_WB":
                    ok = ParseAutoFocus(value);
                    break;
                case "FOCUS":
                    ok = ParseVideoRange(value);
                    break;
                default:
                    ok = true;
                    break;
            }
            // The first failing entry stops parsing. Entries applied before it keep their effect,
            // and unknown keys are skipped.
            if (!ok)
                return false;
        }
        return true;
    }
    private bool ParseWindowHandle(string aValues)
    {
        lock (mLocker)
        {
            uint num = uint.Parse(aValues);
            // Zero and uint.MaxValue are rejected as window handles. Non-numeric text makes
            // uint.Parse throw.
            if (num == 0u || num == uint.MaxValue)
                return false;
            mWindowHandle = new IntPtr((long)num);
            return true;
        }
    }
    private bool ParseSettingsEntry(string aValues)
    {
        string[] values = aValues.Split(new char[] { ',' });
        if (values.Length < 3)
            return false;
        mSettingsFlag = values[0] == "1";
        mHasSettings = true;
        return true;
    }
    private bool ParseResolutions(string aValues)
    {
        CameraResolution videoResolution;
        // Splits on both ',' and ':', so 1,640x480:320x240 gives the fixed-size flag 1, the
        // current resolution 640x480 and one listed resolution. At least one listed entry is
        // required.
        string[] resolutions = aValues.Split(new char[] { ',', ':' });
        if (resolutions.Length < 3)
            return false;
        if (string.IsNullOrEmpty(resolutions[0]) || string.IsNullOrEmpty(resolutions[1]))
            return false;
        mIsFixedSize = resolutions[0] == "1";
        if (!TryParseResolution(resolutions[1], out videoResolution))
            return false;
        VideoResolution = videoResolution;
        // The list is cleared before refilling, so a bad later item leaves it partly filled while
        // the method returns false.
        mResolutions.Clear();
        for (int resIdx = 2; resIdx < resolutions.Length; resIdx++)
        {
            CameraResolution camResolution;
            if (!TryParseResolution(resolutions[resIdx], out camResolution))
                return false;
            mResolutions.Add(camResolution);
        }
        return true;
    }
    private bool TryParseResolution(string aValue, out CameraResolution aResolution)
    {
        // A value needs exactly one 'x' or 'X', as in 640x480. Non-numeric sides make int.Parse
        // throw.
        string[] parts = aValue.Split(new char[] { 'x', 'X' });
        if (parts.Length != 2)
        {
            aResolution = new CameraResolution(0, 0);
            return false;
        }
        int width = int.Parse(parts[0]);
        int height = int.Parse(parts[1]);
        aResolution = new CameraResolution(width, height);
        return true;
    }
    private bool ParseAutoFocus(string aValues)
    {
        string[] values = aValues.Split(new char[] { ',' });
        if (values.Length < 1 || string.IsNullOrEmpty(values[0]))
            return false;
        mAutoFocus = false;
        return true;
    }
    private bool ParseVideoRange(string aValues)
    {
        // Reset first, so a disabled or failed FOCUS entry leaves HasVideoRange false.
        VideoRange = null;
        string[] values = aValues.Split(new char[] { ',' });
        if (values.Length < 1 || string.IsNullOrEmpty(values[0]))
            return false;
        bool enabled = values[0] == "1";
        if (!enabled)
            return true;
        mRangeDefault = int.Parse(values[1]);
        string[] minMax = values[2].Split(new char[] { ':' });
        if (minMax.Length < 2)
            return false;
        mRangeMin = int.Parse(minMax[0]);
        mRangeMax = int.Parse(minMax[1]);
        // For 1,2,-5:5 the range becomes -5 to 5 with step 1 and default 2. Bounds past ±100 on
        // both sides fall back to -3 to 3 with default 0, while the parsed fields keep the
        // reported values.
        if (IsRangeOutOfBounds)
            VideoRange = new CameraVideoPropertyRange(-3, 3, 1, 0, false);
        else
            VideoRange = new CameraVideoPropertyRange(mRangeMin, mRangeMax, 1, mRangeDefault, false);
        return true;
    }
    private struct SnapRegion
    {
        public int Left;
        public int Top;
        public int Width;
        public int Height;
    }
    private struct VideoPropertyData
    {
        /// <summary>
        /// Marshals Enabled as a single byte rather than the default four-byte BOOL.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool Enabled;
        public int Width;
        public int Height;
        public int Mode;
        public int Percentage;
    }
}
