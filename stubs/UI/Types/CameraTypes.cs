// Stand-in for the host application's camera contract types (namespace Brimeto.SCS900.UI), not in the
// repo: resolution, video property value and range, and the snap event arguments. Plain data carriers
// that do their small work for real (the range converts a value to a percentage).
using System;

namespace Brimeto.SCS900.UI
{
    /// <summary>A picture size a camera offers.</summary>
    public class CameraResolution
    {
        public CameraResolution(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }
    }

    /// <summary>The value of a camera video property (brightness, white balance): a value, or the
    /// camera's default, or automatic control.</summary>
    public struct CameraVideoProperty
    {
        public CameraVideoProperty(int value, bool useAuto, bool useDefault)
        {
            Value = value;
            UseAuto = useAuto;
            UseDefault = useDefault;
        }

        /// <summary>The manual value.</summary>
        public int Value;

        /// <summary>Let the camera control the property.</summary>
        public bool UseAuto;

        /// <summary>Use the camera's default value instead of <see cref="Value"/>.</summary>
        public bool UseDefault;
    }

    /// <summary>The range a camera video property accepts.</summary>
    public class CameraVideoPropertyRange
    {
        public CameraVideoPropertyRange(int min, int max, int step, int defaultValue, bool autoSupported)
        {
            Min = min;
            Max = max;
            Step = step;
            Default = defaultValue;
            AutoSupported = autoSupported;
        }

        public int Min { get; private set; }

        public int Max { get; private set; }

        public int Step { get; private set; }

        public int Default { get; private set; }

        public bool AutoSupported { get; private set; }

        /// <summary>Where value lies in the range, 0..100 (clamped).</summary>
        public int GetValueAsPercentage(int value)
        {
            if (Max <= Min)
            {
                return 50;
            }
            int clamped = Math.Max(Min, Math.Min(Max, value));
            return (int)Math.Round((clamped - Min) * 100.0 / (Max - Min));
        }
    }

    /// <summary>A picture was taken and saved to <see cref="Filename"/>.</summary>
    public class CameraSnappedEventArgs : EventArgs
    {
        public CameraSnappedEventArgs(string filename)
        {
            Filename = filename;
        }

        public string Filename { get; private set; }
    }

    /// <summary>Taking a picture failed with <see cref="ErrorCode"/>.</summary>
    public class CameraSnapFailedEventArgs : EventArgs
    {
        /// <summary>Why taking a picture failed (the camera engine reports these numbers).</summary>
        public enum ErrorCodes
        {
            FileNotExists = 1,
            GC_Camera_File_Operation_Failed = 2,
        }

        public CameraSnapFailedEventArgs(ErrorCodes errorCode)
        {
            ErrorCode = errorCode;
        }

        public ErrorCodes ErrorCode { get; private set; }
    }
}
