/*
 * Shows a heartbeat indicator in the status bar: the active icon for Blue, nothing for Other, and
 * a blinking broken icon for Error. SetStatus changes the state and seeds the blink timing,
 * Process500msUITimer advances the blink from tick counts, and UpdatePicture draws whatever the
 * status and IsActive currently say. These three share the blink fields, so a status change has to
 * go through SetStatus to restart the cycle.
 */
using System;
using Brimeto.SCS900.UI;
using Brimeto.Notelib;
using Brimeto.SCS900.UI.VGA;
using Brimeto.SCS900.Framework.WorkflowArgs;
using Brimeto.SCS900.Resources;

internal class HeartbeatStatusItem : VGAStatusbarItem, IGCStatusBarHeartbeatStatusItem
{
    private enum BlinkPhase
    {
        Off = 0,
        On = 1,
    }

    /// <summary>
    /// Bitmap keys compared by reference; CreateStatusBarBitmap throws for any instance other than
    /// Active or Broken.
    /// </summary>
    protected class HeartbeatBitmapType : StatusBarBitmapType
    {

        protected internal override NLSmartBitmap CreateStatusBarBitmap(StatusBarBitmapType bitmapType)
        {
            if (bitmapType == Active)
            {
                return GUISettings.ScaleStatusBarItemBitmap(SCS900Bitmaps.StatusBar_Heartbeat_Active, false);
            }
            else if (bitmapType == Broken)
            {
                return GUISettings.ScaleStatusBarItemBitmap(SCS900Bitmaps.StatusBar_Heartbeat_Broken, false);
            }
            else
            {
                throw new ArgumentOutOfRangeException("bitmapType");
            }
        }
        public static readonly HeartbeatBitmapType Active = new HeartbeatBitmapType();
        public static readonly HeartbeatBitmapType Broken = new HeartbeatBitmapType();
    }

    /// <summary>
    /// Initializes the <see cref="HeartbeatStatusItem"/> wrapper class.
    /// </summary>
    /// <param name="handler">Event handler to attach.</param>
    public HeartbeatStatusItem(StatusItemEventHandler handler)
        : base(null)
    {
        // Store default blink parameters.
        m_iBlinkDuration = (int)HeartbeatArgs.ErrorBlinkDuration;
        m_iBlinkInterval = HeartbeatArgs.ErrorBlinkInterval;

        // Attach generic event listener
        if (handler != null)
        {
            ItemClick += handler;
        }

        // Starts with no icon: Other with IsActive false, so the UpdatePicture call below clears
        // the picture.
        m_HeartbeatStatus = HeartbeatUIStatuses.Other;
        IsActive = false;

        // Update the picture immediately
        UpdatePicture();
    }


    #region VGAStatusbarItem overrides

    public override StatusItemType GetItemType()
    {
        return StatusItemType.Heartbeat;
    }

    public override void Process500msUITimer(uint tickCount)
    {

        // Only Error blinks. In phase Off the broken icon is visible (IsActive true) until more
        // than BlinkDuration ticks have passed, then phase On hides it for more than BlinkInterval
        // ticks. Example: duration 1000 and error set at tick 5000, so the first timer call after
        // tick 6000 hides the icon. The unsigned subtraction still gives the elapsed count if the
        // tick counter wraps.
        if (m_HeartbeatStatus == HeartbeatUIStatuses.Error)
        {
            if (m_BlinkState == BlinkPhase.Off)
            {
                if ((tickCount - m_TickSinceLastChange) > m_iBlinkDuration)
                {
                    m_BlinkState = BlinkPhase.On;
                    m_TickSinceLastChange = tickCount;
                    IsActive = false;
                    UpdatePicture();
                }
            }
            else if (m_BlinkState == BlinkPhase.On &&
                     ((tickCount - m_TickSinceLastChange) > m_iBlinkInterval))
            {
                m_BlinkState = BlinkPhase.Off;
                m_TickSinceLastChange = tickCount;
                IsActive = true;
                UpdatePicture();
            }
        }

        //Update the base control
        base.Process500msUITimer(tickCount);

    }

    public override void UpdatePicture()
    {
        switch (m_HeartbeatStatus)
        {
            case HeartbeatUIStatuses.Blue:
                SetPicture(GetStatusBarBitmap(HeartbeatBitmapType.Active), false);
                break;
            case HeartbeatUIStatuses.Error:
                // For Error, IsActive alone decides visibility, so the timer only flips IsActive
                // and calls back here.
                if (IsActive)
                {
                   SetPicture(GetStatusBarBitmap(HeartbeatBitmapType.Broken), false);
                }
                else
                {
                    ClearPicture();
                }
                break;
            case HeartbeatUIStatuses.Other:
                ClearPicture();
                break;
        }
        // Repaint is requested for every status, including when the picture was just cleared.
        Invalidate();

        base.UpdatePicture();
    }

    internal override String AutomationLabel
    {
        get { return "AccessHeartbeatIndicator"; }
    }

    #endregion VGAStatusbarItem overrides

    /// <summary>
    /// Heartbeat status of this status bar item
    /// </summary>
    public HeartbeatUIStatuses Status
    {
        get
        {
            return m_HeartbeatStatus;
        }
        private set
        {
            m_HeartbeatStatus = value;
        }
    }

    /// <summary>
    /// Heartbeat icon blink interval in milliseconds
    /// </summary>
    public int BlinkInterval
    {
        get { return m_iBlinkInterval; }
        set { m_iBlinkInterval = value; }
    }

    /// <summary>
    /// Heartbeat icon blink duration in milliseconds
    /// </summary>
    public int BlinkDuration
    {
        get { return m_iBlinkDuration; }
        set { m_iBlinkDuration = value; }
    }

    /// <summary>
    /// Set the statusitem's visual status to the desired one
    /// </summary>
    public void SetStatus(HeartbeatUIStatuses status)
    {
        // If there's no change, do nothing
        if (m_HeartbeatStatus == status)
        {
            return;
        }

        // An unchanged status returns early above, so repeated Error calls don't restart the blink
        // timing.
        m_HeartbeatStatus = status;

        // Error starts visible: IsActive true with phase Off shows the broken icon at once, and
        // the first hide comes after BlinkDuration.
        IsActive = m_HeartbeatStatus == HeartbeatUIStatuses.Blue
            || m_HeartbeatStatus == HeartbeatUIStatuses.Error;

        if (status == HeartbeatUIStatuses.Error)
        {
            m_BlinkState = BlinkPhase.Off;
            // Timing is measured from the status change, not from any earlier blink.
            m_TickSinceLastChange = NLHelpers.SafeGetTickCount();
        }

        // Update status bar
        UpdatePicture();
    }

    #region Member variables

    /// <summary>
    /// Off means the broken icon is showing, On means it is hidden.
    /// </summary>
    BlinkPhase m_BlinkState;
    // m_TickSinceLastChange will also be used to remember the tick count since the last error
    uint m_TickSinceLastChange;
    HeartbeatUIStatuses m_HeartbeatStatus;
    /// <summary>
    /// Hidden time in ticks during Error; a new value applies at the next timer comparison without
    /// resetting the phase.
    /// </summary>
    int m_iBlinkInterval;
    /// <summary>
    /// Visible time in ticks during Error, including the first visible stretch after SetStatus.
    /// </summary>
    int m_iBlinkDuration;

    #endregion
}
