/*
 * Draws a tilt level bubble: a dark gray outer ring, an inner circle sized to the tilt tolerance,
 * a green or red bubble bitmap placed by the current tilt, a text strip, and minimize and restore
 * icons. Each Paint first shifts the area in DrawBubbleTiltText, then recomputes every layout
 * rectangle in MeasureBullsEye, and only then runs the Draw methods that read those rectangles.
 * The click handlers hit-test against the rectangles left by the last Paint, so they need at least
 * one Paint first. SetTilt stores a reading and asks the owner to redraw, while TiltToScreen and
 * ScreenToTilt convert between tilt and pixels using the same sensitivity scale.
 */
using System;
using System.Drawing;

using Brimeto.Notelib;

using Brimeto.SCS900.Data;
using Brimeto.SCS900.Driver.GPS;
using Brimeto.SCS900.Framework;
using Brimeto.SCS900.Map;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Data.DataManagement;
using Brimeto.SCS900.Driver.GPS.Workflows.Tilt;

namespace Brimeto.SCS900.UI.VGA
{
  public class TiltBubbleDrawer : IDisposable, IGCTiltBubbleDrawer
  {
    /// <summary>
    /// Both bubble bitmaps are released and nulled by Dispose, so a second Dispose does nothing;
    /// the green width also sizes the inner circle and the red width sets the clamp on the outer
    /// ring.
    /// </summary>
    private NLSmartBitmap m_bmpBubbleGreen = SCS900Bitmaps.E_BubbleGreen;
    private NLSmartBitmap m_bmpBubbleRed = SCS900Bitmaps.E_BubbleRed;

    /// <summary>
    /// Serves both as the starting antenna height and as the fallback height in MeasureBullsEye
    /// when the offset from the real height is zero or negative.
    /// </summary>
    private const double c_TargetRingWidthInches = 1.8;

    private Rectangle m_RctBubble;
    private Rectangle m_RctLittleGreenCircle;
    private Rectangle m_RctBigGreenCircle;
    private Rectangle m_RctBubbleText;
    private Rectangle m_RctLevelArea;
    private Rectangle m_RctWarningText;
    private Rectangle m_RctIconMinimize;
    private Rectangle m_RctIconRestore;
    /// <summary>
    /// Centre of the outer ring; bubble clamping and the inner circle are built around it.
    /// </summary>
    private Point m_ptBullsEye;
    /// <summary>
    /// Replaced by SetAntennaHeight and read only when MeasureBullsEye runs, so a new height shows
    /// on the next Paint.
    /// </summary>
    private double m_dAntennaHeight = c_TargetRingWidthInches;
    /// <summary>
    /// Overwritten from the workflow bubble settings whenever layout or a tilt conversion runs, so
    /// this initial value is not used by those paths.
    /// </summary>
    private double m_dSensitivity = 40;
    /// <summary>
    /// Null in either axis means no reading; Tilt, the bubble drawing and SetTilt's change test all
    /// check both fields.
    /// </summary>
    public Nullable<double> TiltX;
    public Nullable<double> TiltY;
    double m_dTolerance = 0.02;
    /// <summary>
    /// Static, so it is loaded and scaled on the first measure and then shared by every instance.
    /// </summary>
    private static NLSmartBitmap m_bmpRestoreLevelBubble = null;
    /// <summary>
    /// Set in MeasureBullsEye to 24 * 2 / 10, which is 4 in integer arithmetic, and used to inset
    /// the line in the minimize box.
    /// </summary>
    private int m_iCrossLineOffset = 0;
    /// <summary>
    /// When true and not in portrait mode, the drawing area is moved up by one big-font line
    /// height.
    /// </summary>
    protected bool bAjustForXsectionTextY = false;

    /// <summary>
    /// Set by SetTilt and cleared at the end of every Paint.
    /// </summary>
    private bool m_bBubbleNeedsRedraw = false;
    private EventHandler<BubbleClickedEventArgs> m_eventClicked;
    public bool bTextAreaClicked = false;
    /// <summary>
    /// Static, so minimizing or restoring through any instance affects every drawer.
    /// </summary>
    public static bool bMinimizeLevelBubble = false;

    // region of the screen underneath bubble
    private Rectangle m_RectBubbleTarget;
    /// <summary>
    /// Set by MeasureBullsEye to the part of the area above the text strip; the outer ring is
    /// centred inside it.
    /// </summary>
    public Rectangle TargetRect
    {
      get { return m_RectBubbleTarget; }
      private set { m_RectBubbleTarget = value; }
    }

    private Font BigFont
    {
      get { return BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.BubbleTiltDrawerBigFont); }
    }

    private Font NormalFont
    {
      get { return BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.BubbleTiltDrawerNormalFont); }
    }
    
    /// <summary>
    /// Total tilt magnitude from the two axes, for example TiltX 3 and TiltY 4 give 5; null if
    /// either axis is missing.
    /// </summary>
    public Nullable<double> Tilt
    {
      get
      {
        if (!TiltX.HasValue || !TiltY.HasValue)
          return null;
        return Math.Sqrt(TiltX.Value * TiltX.Value + TiltY.Value * TiltY.Value);
      }
    }

    /// <summary>
    /// Called by SetTilt only when the tilt actually changes.
    /// </summary>
    public Action RedrawRequestHandler
    {
      get { return m_RedrawRequestHandler; }
      set { m_RedrawRequestHandler = value; }
    }
    Action m_RedrawRequestHandler = null;

    public TiltBubbleDrawer()
    {
    }

    public void Dispose()
    {
      if (m_bmpBubbleGreen != null)
      {
        m_bmpBubbleGreen.Dispose();
        m_bmpBubbleGreen = null;
      }

      if (m_bmpBubbleRed != null)
      {
        m_bmpBubbleRed.Dispose();
        m_bmpBubbleRed = null;
      }
    }

    // measures the bullseye
    private void MeasureBullsEye(Graphics g, Rectangle rectBubble)
    {
      // Only the height of the measured size is used, to size the text strip.
      Size szBigCharacter = CFString.MeasureString(g, BigFont, "");

      int iBigHeight = szBigCharacter.Height;

      iBigHeight += 4;

      // The text strip sits along the bottom, 2 px above the bottom edge; for a 200 px tall area
      // and a 16 px font height it is 20 px tall and starts 22 px above the bottom.
      m_RctBubbleText = new Rectangle(rectBubble.Left, rectBubble.Bottom - iBigHeight - 2, rectBubble.Width, iBigHeight);

      // The target area keeps what is left after the strip and 4 px more, 176 px in that example.
      int iBubbleHeight = rectBubble.Height - iBigHeight - 4;

      int iBubbleTop = rectBubble.Top;
      TargetRect = new Rectangle(rectBubble.Left, iBubbleTop, rectBubble.Width, iBubbleHeight);

      m_RctLevelArea = rectBubble;

      int iDiameterSmall = 24;
      // A 24 px square at the top right corner with a 2 px margin.
      int iIconRestoreX = rectBubble.Left + rectBubble.Width - (iDiameterSmall + 2); // Right part of area

      m_iCrossLineOffset = (iDiameterSmall * 2) / 10;
      m_RctIconRestore = new Rectangle(iIconRestoreX, rectBubble.Top, iDiameterSmall, iDiameterSmall);

      if (m_bmpRestoreLevelBubble == null)
        m_bmpRestoreLevelBubble = GUISettings.ScaleBitmap(SCS900Bitmaps.eBubbleMinIcon);

      int bmpRestoreLevelBubbleHeight = m_bmpRestoreLevelBubble.Height;

      // A square as tall as the restore bitmap, placed in the bottom right corner.
      m_RctIconMinimize = new Rectangle(rectBubble.Right - bmpRestoreLevelBubbleHeight, rectBubble.Bottom - bmpRestoreLevelBubbleHeight, bmpRestoreLevelBubbleHeight, bmpRestoreLevelBubbleHeight);

      Size szSize = CFString.MeasureString(g, BigFont, "");

      // Room for four lines of big text plus 4 px.
      int iTextHeight = szSize.Height * 4 + 4;

      // Area of the warning text shown while the bubble is not calibrated
      m_RctWarningText = new Rectangle(rectBubble.Left, rectBubble.Top + m_RctIconRestore.Height / 2, rectBubble.Width, iTextHeight);

      Rectangle rectTargetCursor = TargetRect;

      // The ring diameter is the smaller target side less 10, leaving at least 5 px of margin; a
      // 300 by 176 target gives 166, centred with a left offset of (300 - 166) / 2 = 67.
      int iRingDiameter = Math.Min(rectTargetCursor.Width - 10, TargetRect.Height - 10);
      m_RctBigGreenCircle = new Rectangle(TargetRect.Left + (TargetRect.Width - iRingDiameter) / 2, TargetRect.Top + (TargetRect.Height - iRingDiameter) / 2, iRingDiameter, iRingDiameter);

      m_ptBullsEye = new Point((m_RctBigGreenCircle.Left + m_RctBigGreenCircle.Right) / 2, (m_RctBigGreenCircle.Top + m_RctBigGreenCircle.Bottom) / 2);

      m_dSensitivity = WorkflowArgs.eBubbleSettingsArgs.eBubbleSensitivity.IntValue;

      // Same scale as TiltToScreen, so the rings and the bubble use one pixels-per-angle value.
      double dAngleScaleFactor = m_dSensitivity * 0.0001454441043328608;

      // DpiX / 25.4 is pixels per millimetre; dividing by the angle per millimetre gives pixels
      // per radian of tilt.
      double dPixelPerAngle = BaseUIControlFactory.Instance.UISettings.DpiX / 25.4 / dAngleScaleFactor;

      int iRingRadius = m_RctBigGreenCircle.Width / 2;

      // The sine of the tilt angle at the ring edge times the antenna height gives the offset that
      // a bubble on the outer ring represents.
      double dOffset = Math.Sin(iRingRadius / dPixelPerAngle) * m_dAntennaHeight;
      if (dOffset <= 0 || NLMath.IsZeroDistance(dOffset))
        dOffset = Math.Sin(iRingRadius / dPixelPerAngle) * c_TargetRingWidthInches;

      m_dTolerance = WorkflowArgs.eBubbleSettingsArgs.eBubbleTiltTolerance.DoubleValue;

      // Make the inner circle's radius equivalent to the tilt tolerance
      int iRadius = (int)Math.Round(m_dTolerance / dOffset * iRingRadius);
      // Adding half the bubble width lets the inner circle enclose the whole bubble when its
      // centre sits at the tolerance.
      iRadius += m_bmpBubbleGreen.Width / 2;

      m_RctBubble = new Rectangle(m_ptBullsEye.X, m_ptBullsEye.Y, 0, 0);
      m_RctBubble.Inflate(iRadius, iRadius);

      // The inner circle is clamped to the outer ring, while m_RctBubble above keeps the unclamped
      // radius.
      iRadius = Math.Min(iRadius, iRingRadius);

      m_RctLittleGreenCircle = new Rectangle(m_ptBullsEye.X, m_ptBullsEye.Y, 0, 0);
      m_RctLittleGreenCircle.Inflate(iRadius, iRadius);
    }

    /// <summary>
    /// Changes the caller's rectangle through ref, so Paint lays everything out in the shifted
    /// area.
    /// </summary>
    private void DrawBubbleTiltText(Graphics g, ref Rectangle rectBubble)
    {
      // Get the UIFactory.
      IGCUIFactory UIFactory = GCDocumentManager.Instance.Application.UIFactory;

      IGCMainForm MainForm = BaseUIControlFactory.Instance.GetMainForm();

      // in portrait mode the bubble is moved up above the left bar
      if (BaseUIControlFactory.Portrait)
      {
        int y = MainForm.GetLeftbarTop();
        // The area is moved only when both its Y and the left bar top are positive; it then ends 5
        // px above the bar, and the early return skips the cross-section shift.
        if (rectBubble.Y > 0 && y > 0)
          rectBubble.Y = y - rectBubble.Height - 5;
        return; //all done
      }

      if (bAjustForXsectionTextY)
      {
        Size szSize = CFString.MeasureString(g, BigFont, "");

        int iOffsetY = szSize.Height;

        rectBubble.Y -= iOffsetY;
      }
    }

    public void Paint(Graphics g, Rectangle controlRect, bool bCalledFromControl)
    {
      // An empty area is skipped before layout, so the hit-test rectangles keep their values from
      // the previous Paint.
      if (controlRect.Width == 0 || (controlRect.Height == 0))
        return;

      // Must run before MeasureBullsEye because it shifts controlRect, which the layout then uses.
      DrawBubbleTiltText(g, ref controlRect);
      MeasureBullsEye(g, controlRect);

      bool bDrawBubble = !bMinimizeLevelBubble;
      // Painting from the control always shows the full bubble, even while the shared minimize
      // flag is set.
      if (bCalledFromControl)
        bDrawBubble = true;

      if (bDrawBubble)
      {
        DrawBubbleBackground(g, controlRect);
        DrawLevelRings(g);

        if (GPSInterface.TheReceivers.TiltState.eBubbleIsCalibrated())
        {
          DrawCalibratedLevelBubble(g);
          DrawCirclesFrames(g);
          DrawBubbleText(g);
        }
        else
        {
          // An uncalibrated bubble always counts as out of tolerance.
          GPSInterface.isOutOfTiltTolerance = true;
          DrawNotCalibratedText(g);
        }
      }

      // The icons are drawn only outside the control: the restore bitmap while minimized,
      // otherwise the boxed minimize line; when minimized, nothing else is painted.
      if (!bCalledFromControl)
      {
        if (bMinimizeLevelBubble)
          DrawRestoreLevelBubbleIcon(g);
        else
          DrawMinimizedLevelBubble(g);
      }

      m_bBubbleNeedsRedraw = false;
    }

    // warning text while the bubble is not calibrated
    private void DrawNotCalibratedText(Graphics g)
    {
      // NoClip lets the warning text run past its rectangle; it is centred across and aligned to
      // the top.
      StringFormat format = new StringFormat(StringFormatFlags.NoClip);
      format.LineAlignment = StringAlignment.Near;
      format.Alignment = StringAlignment.Center;

      NLSmartString nssText = NLSmartString.FromFixedText("");

      g.DrawString(NLSmartString.SafeToString(nssText), BigFont, BaseUIControlFactory.Instance.UISettings.RedBrush, m_RctWarningText, format);
    }

    // background of the control area
    private void DrawBubbleBackground(Graphics g, Rectangle controlRect)
    {
      g.FillRectangle(BaseUIControlFactory.Instance.UISettings.LightGrayBrush, controlRect);
    }

    // target rings
    private void DrawLevelRings(Graphics g)
    {
      g.FillEllipse(BaseUIControlFactory.Instance.UISettings.DarkGrayBrush, m_RctBigGreenCircle);
      // The inner circle is filled after the outer ring, so it covers the ring's centre.
      g.FillEllipse(BaseUIControlFactory.Instance.UISettings.WorkflowBackgroundColor, m_RctLittleGreenCircle);
    }

    // target frames
    private void DrawCirclesFrames(Graphics g)
    {
      // Paint draws these outlines after the bubble, so they stay on top of it.
      g.DrawEllipse(BaseUIControlFactory.Instance.UISettings.BlackPen, m_RctBigGreenCircle);
      g.DrawEllipse(BaseUIControlFactory.Instance.UISettings.BlackPen, m_RctLittleGreenCircle);
    }

    //bubble
    private void DrawCalibratedLevelBubble(Graphics g)
    {
      // Set first so that a missing tilt leaves the state out of tolerance and nothing is drawn.
      GPSInterface.isOutOfTiltTolerance = true;

      if (!TiltX.HasValue || !TiltY.HasValue)
        return;

      int x, y;
      TiltToScreen(TiltX.Value, TiltY.Value, out x, out y);

      // Y is negated so the angle follows upward-positive axes, which is why y is subtracted when
      // clamping below.
      NLLocation ptBullsEye = new NLLocation(m_ptBullsEye.X, -m_ptBullsEye.Y);
      NLLocation curPos = new NLLocation(x, -y);

      double dAngle;
      // Used as the distance from the centre plus half the bubble width, so it measures the
      // bubble's far edge, and dAngle as the direction.
      double dDistanceToCenter = ptBullsEye.Inverse(curPos, out dAngle) + m_bmpBubbleGreen.Width / 2d;

      // Colour depends on the sensor tilt error in metres against the tolerance setting, not on
      // the bubble's screen position.
      GPSInterface.isOutOfTiltTolerance = GnssSensorTiltState.TiltErrorInMeters > WorkflowArgs.eBubbleSettingsArgs.eBubbleTiltTolerance.DoubleValue;

      // values that display the same are treated as within tolerance
      if (GPSInterface.isOutOfTiltTolerance)
      {
        NLSmartString nssTolerance = Framework.Converter.Formatters.Instance.GetDoubleFormatter(Framework.Converter.DoubleFormatTypes.Distance2Digit).ToString(WorkflowArgs.eBubbleSettingsArgs.eBubbleTiltTolerance.DoubleValue, false, true, 3);
        NLSmartString nssError = Framework.Converter.Formatters.Instance.GetDoubleFormatter(Framework.Converter.DoubleFormatTypes.Distance2Digit).ToString(GnssSensorTiltState.TiltErrorInMeters, false, true, 3);
        GPSInterface.isOutOfTiltTolerance = !nssTolerance.Equals(nssError);
      }

      // keep the bubble on the outer ring
      if (dDistanceToCenter > m_RctBigGreenCircle.Width / 2)
      {
        // Keeps the bubble on the same direction but with its edge inside the ring; a 166 px ring
        // and a 20 px bubble put its centre 73 px from the bullseye.
        int iMaxDistance = m_RctBigGreenCircle.Width / 2 - m_bmpBubbleRed.Width / 2;
        x = m_ptBullsEye.X + (int)(iMaxDistance * Math.Cos(dAngle));
        y = m_ptBullsEye.Y - (int)(iMaxDistance * Math.Sin(dAngle));
      }

      // Red out of tolerance, green otherwise, drawn centred on x, y with black treated as
      // transparent.
      NLSmartBitmap bmpBubble = GPSInterface.isOutOfTiltTolerance ? m_bmpBubbleRed : m_bmpBubbleGreen;
      bmpBubble.DrawTransparent(g, x - bmpBubble.Width / 2, y - bmpBubble.Height / 2, Color.Black, false);
    }

    private void DrawBubbleText(Graphics g)
    {
      // Display circle toleance angle
      double? Tilt = this.Tilt;
      // The strip is drawn blank when there is no tilt or either sensor text is empty.
      if (!Tilt.HasValue 
            || GnssSensorTiltState.TiltAngleText.IsEmpty() || GnssSensorTiltState.TiltErrorText.IsEmpty())
      {
        CFString.DrawCenteredString(g, true, "", BigFont, BaseUIControlFactory.Instance.UISettings.BlackBrush, m_RctBubbleText, false);
        return;
      }

      string compoundTextStr = "{0} {1}";
     
      var compoundText = NLCompoundSmartString.ConvertFixedText(compoundTextStr,
        new NLSmartString[] { GnssSensorTiltState.TiltAngleText, GnssSensorTiltState.TiltErrorText });

      // draw the text
      if (BaseUIControlFactory.TextScalar > 1)
      {
        CFString.DrawCenteredString(g, true, compoundText.ToString(), NormalFont, BaseUIControlFactory.Instance.UISettings.BlackBrush, m_RctBubbleText, false);
      }
      else
        CFString.DrawCenteredString(g, true, compoundText.ToString(), BigFont, BaseUIControlFactory.Instance.UISettings.BlackBrush, m_RctBubbleText, false);
    }

    // restore icon, shown while the bubble is minimized
    private void DrawRestoreLevelBubbleIcon(Graphics g)
    {
      // The bitmap's top left is placed at the bottom right square set in MeasureBullsEye.
      m_bmpRestoreLevelBubble.DrawTransparent(g, m_RctIconMinimize.X, m_RctIconMinimize.Y, false);
    }

    // minimize icon
    private void DrawMinimizedLevelBubble(Graphics g)
    {
      // A 24 px box with a horizontal line through its middle inset by m_iCrossLineOffset, running
      // from Left + 4 to Right - 4 at Top + 12.
      g.DrawRectangle(BaseUIControlFactory.Instance.UISettings.BlackPen, m_RctIconRestore);

      int y = m_RctIconRestore.Top + (m_RctIconRestore.Height / 2);

      // Horizontal
      g.DrawLine(BaseUIControlFactory.Instance.UISettings.BlackPen, m_RctIconRestore.Left + m_iCrossLineOffset, y, m_RctIconRestore.Right - m_iCrossLineOffset, y);
    }

    public void SetTilt(Nullable<double> tiltX, Nullable<double> tiltY)
    {
      // Nullable equality treats two nulls as equal, so repeating a null reading requests no
      // redraw.
      if (TiltX == tiltX && TiltY == tiltY)
        return;

      TiltX = tiltX;
      TiltY = tiltY;

      if (RedrawRequestHandler != null)
        RedrawRequestHandler();

      m_bBubbleNeedsRedraw = true;
    }

    public void SetAntennaHeight(Nullable<double> antennaHeight)
    {
      // A null height is ignored and the previous height is kept.
      if (!antennaHeight.HasValue || m_dAntennaHeight == antennaHeight)
        return;

      m_dAntennaHeight = (double) antennaHeight;
    }

    public void TiltToScreen(double tiltX, double tiltY, out int xPos, out int yPos)
    {
      // Reread on every call, so a settings change affects the next conversion at once.
      m_dSensitivity = WorkflowArgs.eBubbleSettingsArgs.eBubbleSensitivity.IntValue;

      // 0.0001454441043328608 is 30 seconds of arc in radians
      double dAngleScaleFactor = m_dSensitivity * 0.0001454441043328608;

      double dPixelPerAngle = BaseUIControlFactory.Instance.UISettings.DpiX / 25.4 / dAngleScaleFactor;

      // The test reads the TiltX and TiltY fields, not the arguments; with either null both
      // outputs are 0.
      if (TiltX.HasValue && TiltY.HasValue)
      {
        // Positive X tilt moves the bubble left and positive Y moves it down; at 96 DPI and
        // sensitivity 40 about 649.7 px per radian, so X 0.01 gives -6.5, truncated to -6 px from
        // the centre.
        double? tiltXNegated = -tiltX;

        double? x = tiltXNegated * dPixelPerAngle;
        double? y = tiltY * dPixelPerAngle;

        xPos = (int)x.Value + (TargetRect.Left + TargetRect.Right) / 2;
        yPos = (int)y.Value + (TargetRect.Top + TargetRect.Bottom) / 2;
      }
      else
      {
        xPos = 0;
        yPos = 0;
      }
    }

    /// <summary>
    /// Reverses TiltToScreen from the centre of the last TargetRect, for example centre X 150 and x
    /// 157 give tiltX = -7 / 649.7, about -0.0108.
    /// </summary>
    public void ScreenToTilt(int x, int y, out double tiltX, out double tiltY)
    {
      m_dSensitivity = WorkflowArgs.eBubbleSettingsArgs.eBubbleSensitivity.IntValue;

      // 0.0001454441043328608 is 30 seconds of arc in radians
      double dAngleScaleFactor = m_dSensitivity * 0.0001454441043328608;

      double dPixelPerAngle = BaseUIControlFactory.Instance.UISettings.DpiX / 25.4 / dAngleScaleFactor;

      tiltY = (y - (TargetRect.Top + TargetRect.Bottom) / 2) / dPixelPerAngle;
      tiltX = ((TargetRect.Left + TargetRect.Right) / 2 - x) / dPixelPerAngle;
    }

    #region Event Handling
    public event EventHandler<BubbleClickedEventArgs> Clicked
    {
      add { m_eventClicked += value; }
      remove { m_eventClicked -= value; }
    }
    #endregion
    public bool IsTextAreaClicked()
    {
      return this.bTextAreaClicked;
    }

    public bool HandleRestoreIconClicked(int x, int y)
    {
      // Hits in the bottom right square clear the shared minimize flag; the result is true only on
      // a hit.
      if (m_RctIconMinimize.Contains(x, y))
        bMinimizeLevelBubble = false;
      else
        return false;

      return true;
    }

    public bool HandleMinimizeIconClicked(int x, int y)
    {
      // Hits in the top right square set the shared minimize flag.
      if (m_RctIconRestore.Contains(x, y))
        bMinimizeLevelBubble = true;
      else
        return false;

      return true;
    }

    public bool HandleLevelAreaClicked(int x, int y)
    {
      // Tests against the whole area from the last layout.
      return m_RctLevelArea.Contains(x, y);
    }

    public bool HandleBubbleClicked(int x, int y)
    {
      // Reset on every call, and set only when the hit is in the text strip but outside the
      // target.
      this.bTextAreaClicked = false;
      if (!TargetRect.Contains(x, y))
      {
        if (!m_RctBubbleText.Contains(x, y))
          return false;

        this.bTextAreaClicked = true;
      }

      Rectangle rect = TargetRect;
      int left = (rect.Left + TargetRect.Right) / 2;

      rect = TargetRect;
      int top = (rect.Top + TargetRect.Bottom) / 2;

      int distance = NLMath.Distance(x, y, left, top);

      // Points on or beyond the outer ring are rejected unless they are in the text strip; with a
      // 166 px ring, a distance of 83 px is rejected.
      if (distance * 2 >= m_RctBigGreenCircle.Width && !m_RctBubbleText.Contains(x, y))
        return false;

      double posX, posY;
      ScreenToTilt(x, y, out posX, out posY);

      BubbleClickedEventArgs eventArgs = new BubbleClickedEventArgs(posX, posY);
      if (m_eventClicked != null)
        m_eventClicked(this, eventArgs);

      // The result is whatever Handled value the Clicked subscribers leave on the arguments.
      return eventArgs.Handled;
    }

  }
}
