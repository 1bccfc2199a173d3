/*
 * Shows a marquee-style progress bar that animates on a timer. RefreshDisplay sizes the control to
 * its MaximumSize width and a 30 pixel height, then builds the bar and the timer the first time
 * either is missing. Each 40 ms tick calls the bar's MarqueeUpdate. StopTimer disposes the timer
 * and clears it, so a later RefreshDisplay starts a new one. AdvanceProgress needs the bar to
 * exist, through RefreshDisplay or ConfigureProgressBar.
 */
using Brimeto.SCS900.UI.VGA;
using DrawingPoint = System.Drawing.Point;
using DrawingSize = System.Drawing.Size;

internal partial class MarqueeProgressControl : VGAUIBaseControl
{
    protected override string GetDefaultAutomationName()
    {
        return null;
    }

    private const int ProgressBarHeight = 30;

    private ProgressBar m_pBar = null;

    private System.Windows.Forms.Timer m_progressTimer = null;

    public MarqueeProgressControl()
    {
        VGAUIBaseControl.ApplyDefaultControlProperty(this);
    }

    /// <summary>
    /// Each call creates a new bar and adds it to Controls, replacing the reference in m_pBar.
    /// xWidthParam sets its width, while the height stays at ProgressBarHeight.
    /// </summary>
    public void ConfigureProgressBar(int xWidthParam)
    {

        m_pBar = new ProgressBar();
        m_pBar.Location = new DrawingPoint(0, 0);
        m_pBar.Size = new DrawingSize(xWidthParam, ProgressBarHeight);
        m_pBar.Minimum = 0;
        m_pBar.Maximum = 100;
        m_pBar.Value = 0;

        m_pBar.BackgroundDrawMethod = ProgressBar.DrawMethod.Stretch;
        m_pBar.BackgroundLeadingSize = 12;
        m_pBar.BackgroundTrailingSize = 12;

        m_pBar.ForegroundDrawMethod = ProgressBar.DrawMethod.Stretch;
        m_pBar.ForegroundLeadingSize = 12;
        m_pBar.ForegroundTrailingSize = 12;

        m_pBar.OverlayDrawMethod = ProgressBar.DrawMethod.Stretch;
        m_pBar.OverlayLeadingSize = 12;
        m_pBar.OverlayTrailingSize = 12;

        m_pBar.BackgroundPicture = BaseUIControlFactory.Instance.UISettings.GetProgressBarBackgroundImage();
        m_pBar.ForegroundPicture = BaseUIControlFactory.Instance.UISettings.GetProgressBarForegroundImage();
        m_pBar.OverlayPicture = BaseUIControlFactory.Instance.UISettings.GetProgressBarOverlayImage();
        m_pBar.Marquee = ProgressBar.MarqueeStyle.BlockWrap;
        m_pBar.Type = ProgressBar.BarType.Marquee;

        m_pBar.MarqueeWidth = 40;

        m_pBar.Name = "Work Progress";

        Controls.Add(m_pBar);
    }

    private void MarqueeUpdate(object sender, System.EventArgs args)
    {
         m_pBar.MarqueeUpdate();
    }

    public override void RefreshDisplay()
    {
        SuspendLayout();
        DrawingSize tempSize = MaximumSize;

        this.Width = tempSize.Width;
        this.Height = ProgressBarHeight;
        if (m_pBar == null)
        {
            // The bar is built from this.Width after the assignment above, so it matches the
            // control's width.
            this.ConfigureProgressBar(this.Width);
        }
        if (m_progressTimer == null)
        {
            m_progressTimer = Brimeto.SCS900.Framework.Utilities.TimerManager.CreateTimer(VGASynchronousTimers.ProgressBarUpdateTimerType);
            m_progressTimer.Interval = 40;
            m_progressTimer.Enabled = true;
            m_progressTimer.Tick += new System.EventHandler(MarqueeUpdate);
            m_pBar.Value = 0;
        }
        // Passing false resumes layout without forcing an immediate layout pass.
        ResumeLayout(false);
    }

    public void StopTimer()
    {
        if (m_progressTimer != null)
        {
            m_progressTimer.Enabled = false;
            m_progressTimer.Dispose();
            m_progressTimer = null;
        }
    }

    #region Action methods

    public void AdvanceProgress()
    {
        // Steps by 10 within the bar's 0 to 100 range, so ten calls from 0 reach 100. Refresh
        // repaints at once instead of waiting for the next paint.
        m_pBar.Value = m_pBar.Value + 10;
        this.Refresh();
    }
    #endregion
}
