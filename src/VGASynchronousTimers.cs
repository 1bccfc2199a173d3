using Brimeto.SCS900.Framework.Utilities;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// The kinds of host timer (<see cref="TimerManager"/>) the library's own animations run on; the
    /// caller sets the interval it needs (e.g. 40 ms for the marquee progress bar).
    /// </summary>
    internal static class VGASynchronousTimers
    {
        /// <summary>Timer that moves a marquee progress bar.</summary>
        public const TimerType ProgressBarUpdateTimerType = TimerType.GeneralUse;
    }
}
