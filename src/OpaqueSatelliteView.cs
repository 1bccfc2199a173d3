/*
 * Draws a round sky plot of satellite positions, with an optional elevation-mask ring and a
 * flashing icon for each satellite used in the position. SetSvOutputData copies the receiver data,
 * projects each satellite onto the plot and stores the pixel points in m_SatPositions in the same
 * order as the satellite list. OnPaint renders through DrawObjects into an off-screen bitmap and
 * reads those points by index. A 500 ms timer flips a phase counter and repaints, and the phase
 * picks which of two icons a used satellite gets. The mask ring is computed only inside
 * SetSvOutputData, so SetElevationMask takes effect on the next data update.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

using Brimeto.SCS900.Framework.Position;
using Brimeto.SCS900.Framework;
using Brimeto.Notelib;

using Brimeto.SCS900.Resources.Strings;
using Brimeto.SCS900.Resources;

namespace Brimeto.SCS900.UI.VGA
{
    public class OpaqueSatelliteView: Control
    {
        protected gpsSvOutputData m_SvOutputData;
        /// <summary>
        /// Holds one point per entry of m_SvOutputData.m_svList, at the same index; (-100, -100)
        /// marks an entry that is not drawn.
        /// </summary>
        protected List<Point> m_SatPositions;
        /// <summary>
        /// An empty rectangle means no mask ring is drawn.
        /// </summary>
        protected Rectangle m_MaskRectangle;

        protected Color waasTextColor = Color.Magenta;
        protected Color glonassTextColor = Color.Red;
        protected Color compassTextColor = Color.Blue;
        protected Color galileoTextColor = Color.DarkGreen;
        protected Color qzssTextColor = Color.OliveDrab;
        /// <summary>
        /// Blink phase, always 0 or 1 after each tick.
        /// </summary>
        protected int m_iCounter;
        /// <summary>
        /// Elevation mask in degrees; 0 turns the mask ring off.
        /// </summary>
        protected int m_iElevationMask;
        protected Timer m_Timer;
        /// <summary>
        /// Each system has three icons: the plain and "2" icons alternate for a flashing satellite,
        /// and the "3" icon is the steady one for a satellite that is not flashing.
        /// </summary>
        protected NLSmartBitmap SkyPlotNorthBitmap;
        protected Icon CompassIcon;
        protected Icon Compass2Icon;
        protected Icon Compass3Icon;
        protected Icon GalileoIcon;
        protected Icon Galileo2Icon;
        protected Icon Galileo3Icon;
        protected Icon QzssIcon;
        protected Icon Qzss2Icon;
        protected Icon Qzss3Icon;
        protected Icon WaasSatIcon;
        protected Icon Waas2SatIcon;
        protected Icon Waas3SatIcon;
        protected Icon GlonassIcon;
        protected Icon Glonass2Icon;
        protected Icon Glonass3Icon;
        protected Icon SatelliteIcon;
        protected Icon Satellite2Icon;
        protected Icon Satellite3Icon;

        /// <summary>
        /// Creates the sky plot: no data yet, its icons, and the timer that blinks the used satellites.
        /// </summary>
        public OpaqueSatelliteView()
        {
            m_SvOutputData = new gpsSvOutputData();
            m_SatPositions = new List<Point>();

            SkyPlotNorthBitmap = SCS900Bitmaps.SkyPlotNorth;
            CompassIcon = SCS900Icons.CompassIcon;
            Compass2Icon = SCS900Icons.Compass2Icon;
            Compass3Icon = SCS900Icons.Compass3Icon;
            GalileoIcon = SCS900Icons.GalileoIcon;
            Galileo2Icon = SCS900Icons.Galileo2Icon;
            Galileo3Icon = SCS900Icons.Galileo3Icon;
            QzssIcon = SCS900Icons.QzssIcon;
            Qzss2Icon = SCS900Icons.Qzss2Icon;
            Qzss3Icon = SCS900Icons.Qzss3Icon;
            WaasSatIcon = SCS900Icons.WaasSatIcon;
            Waas2SatIcon = SCS900Icons.Waas2SatIcon;
            Waas3SatIcon = SCS900Icons.Waas3SatIcon;
            GlonassIcon = SCS900Icons.GlonassIcon;
            Glonass2Icon = SCS900Icons.Glonass2Icon;
            Glonass3Icon = SCS900Icons.Glonass3Icon;
            SatelliteIcon = SCS900Icons.SatelliteIcon;
            Satellite2Icon = SCS900Icons.Satellite2Icon;
            Satellite3Icon = SCS900Icons.Satellite3Icon;

            // At 500 ms per tick and two phases, each icon of a flashing satellite shows for half
            // a second, so one full blink takes a second.
            m_Timer = new Timer();
            m_Timer.Interval = 500;
            m_Timer.Tick += new EventHandler(m_Timer_Tick);
            m_Timer.Enabled = true;
        }

        /// <summary>
        /// Only stores the value; the ring is recomputed on the next SetSvOutputData call.
        /// </summary>
        public void SetElevationMask(int iMask)
        {
            m_iElevationMask = iMask;
        }

        public void SetSvOutputData(gpsSvOutputData svOutputData)
        {
            // The previous validity is kept so that losing data repaints once to clear the
            // satellites, while repeated invalid updates cause no repaint.
            bool bWasValid = m_SvOutputData.m_bValidData;

            m_SvOutputData.m_bValidData = svOutputData.m_bValidData;
            m_SvOutputData.m_iNumSatsLocked = svOutputData.m_iNumSatsLocked;
            m_SvOutputData.m_iNumSatsUsedInFix = svOutputData.m_iNumSatsUsedInFix;
            m_SvOutputData.m_iNumSatsUsedInPos = svOutputData.m_iNumSatsUsedInPos;

            m_SvOutputData.m_svList.Clear();
            foreach (gpsSvInfo svInfo in svOutputData.m_svList)
                m_SvOutputData.AddSvInfo(svInfo);

            // With invalid data the points and mask ring are not rebuilt; DrawObjects returns
            // before drawing satellites, so the stale points are never read.
            if (!m_SvOutputData.m_bValidData)
            {
                if (bWasValid)
                {
                    Invalidate();
                    Update();
                }
                return;
            }

            // Takes a 14-pixel margin and then shrinks the longer side equally from both ends to
            // get a centred square; for a 200x150 client, 172x122 becomes 122x122 at X 39, the
            // same square that DrawObjects builds.
            Rectangle rect = ClientRectangle;

            rect.Inflate(-14, -14);

            if (rect.Width > rect.Height)
                rect.Inflate((rect.Height - rect.Width) / 2, 0);
            else
                rect.Inflate(0, (rect.Width - rect.Height) / 2);

            if (m_iElevationMask != 0)
            {
                // Radius shrinks linearly from the full plot radius at 0 degrees to zero at 90;
                // for a 122-pixel plot and a 10-degree mask, 61 * 80 / 90 = 54.2, truncated to 54.
                int maskRadius = (int)((Math.PI / 2 - (Math.PI / 180) * m_iElevationMask) * rect.Height / 2 / (Math.PI / 2));

                m_MaskRectangle = rect;
                // Inflating by 54 - 61 = -7 on each side gives a concentric 108-pixel ring.
                m_MaskRectangle.Inflate(maskRadius - rect.Height / 2, maskRadius - rect.Height / 2);
            }
            else
            {
                m_MaskRectangle = new Rectangle();
            }

            Point center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            int radius = rect.Height / 2;
            double x, y;            

            m_SatPositions.Clear();

            foreach (gpsSvInfo sv in m_SvOutputData.m_svList)
            {
                // m_dElev is in radians; anything under 1 degree or over 90 gets the off-plot
                // sentinel instead of being skipped, so indices still match the satellite list.
                if (sv.m_dElev < Math.PI / 180.0 || sv.m_dElev > Math.PI / 2)
                {
                    m_SatPositions.Add(new Point(-100, -100));
                }
                else
                {
                    // Radial distance is linear in elevation: 90 degrees lands on the centre and 0
                    // on the outer circle; at 45 degrees with radius 61 it is 30.5 pixels.
                    x = (Math.PI / 2 - sv.m_dElev) * radius / (Math.PI / 2);
                    y = sv.m_dAzi;

                    // Azimuth is used in radians from the screen's right, counter-clockwise; Y is
                    // subtracted because screen Y grows downward, so azimuth pi/2 plots straight
                    // up.
                    m_SatPositions.Add(new Point(center.X + (int)(x * Math.Cos((y))),
                                                 center.Y - (int)(x * Math.Sin((y)))));
                }
            }

            Invalidate();
            Update();
        }

		/// <summary>
		/// Flips m_iCounter 0 -&gt; 1 -&gt; 0 and forces a repaint so the used satellites swap
		/// icons.
		/// </summary>
		protected void m_Timer_Tick(object sender, EventArgs e)
		{
			m_iCounter++;
			if(m_iCounter == 2)
			{
				m_iCounter = 0;
			}

			Invalidate();
			Update();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Bitmaps and icons are disposed only on explicit disposal; the timer is stopped first
            // and nulled so a later call skips it.
            if (disposing == true)
            {
                SkyPlotNorthBitmap.Dispose();
                CompassIcon.Dispose();
                Compass2Icon.Dispose();
                Compass3Icon.Dispose();
                GalileoIcon.Dispose();
                Galileo2Icon.Dispose();
                Galileo3Icon.Dispose();
                QzssIcon.Dispose();
                Qzss2Icon.Dispose();
                Qzss3Icon.Dispose();
                WaasSatIcon.Dispose();
                Waas2SatIcon.Dispose();
                Waas3SatIcon.Dispose();
                GlonassIcon.Dispose();
                Glonass2Icon.Dispose();
                Glonass3Icon.Dispose();
                SatelliteIcon.Dispose();
                Satellite2Icon.Dispose();
                Satellite3Icon.Dispose();
                if (m_Timer != null)
                {
                    m_Timer.Enabled = false;
                    m_Timer.Dispose();
                    m_Timer = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Picks the top-left point of a satellite's label. Near the right half of the outer circle
        /// (within 5 pixels) the label goes to the left and is pushed vertically towards the
        /// centre, so it stays inside the circle; elsewhere it sits 10 right and 9 up. With centre
        /// (100,100), radius 61 and point (158,100), the distance is 58, 61 - 58 = 3 &lt; 5, and Y
        /// is not above centre, so the label lands at (148, 91).
        /// </summary>
        protected Point GetSatDrawPoint(Point point, Rectangle rect)
        {
            Point textPos;

            textPos = new Point();

            Point center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            int radius = rect.Height / 2;
            double dis = Math.Sqrt((point.X - center.X) * (point.X - center.X) + (point.Y - center.Y) * (point.Y - center.Y));

            if (radius - dis < 5 && point.X > center.X)
            {
                textPos.X = point.X - 10;

                if (point.Y >= center.Y)
                {
                    textPos.Y = point.Y - 9;
                }
                else
                {
                    textPos.Y = point.Y + 9;
                }
            }
            else
            {
                textPos.X = point.X + 10;
                textPos.Y = point.Y - 9;
            }

            return textPos;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Don't paint background so that we don't wipe out portion outside of skyplot
            // This will cause a flicker that's disrupting in a GUI wizard
        }

        /// <summary>
        /// Everything is drawn into a bitmap the size of the control and copied to the screen in
        /// one step; together with the empty background handler this avoids visible flicker.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {   
            using (Brush br = new SolidBrush(BackColor))
            {
                using (Image img = new Bitmap(Width, Height))
                {
                    using (Graphics g = Graphics.FromImage(img))
                    {
                        // The bitmap starts with no background, so it is filled with BackColor
                        // before drawing.
                        g.FillRectangle(br, new Rectangle(0, 0, Width, Height));
                        DrawObjects(g);
                    }

                    NLGraphics.DrawImage(e.Graphics, img, 0, 0);
                }
            }
        }

        /// <summary>
        /// Draws the north marker, the horizon circle and the mask ring even without valid data;
        /// satellites and labels follow only when the data is valid.
        /// </summary>
        public virtual void DrawObjects(Graphics g)
        {
            Rectangle rect = this.ClientRectangle;

            // Squares first and then takes the margin, the reverse order of SetSvOutputData, which
            // gives the same centred square for the projected points.
            if (rect.Width > rect.Height)
                rect.Inflate((rect.Height - rect.Width) / 2, 0);
            else if (rect.Height > rect.Width)
                rect.Inflate(0, (rect.Width - rect.Height) / 2);

            SkyPlotNorthBitmap.DrawTransparent(g, 2, 10, Color.White, false);

            rect.Inflate(-14, -14);

            g.DrawEllipse(BaseUIControlFactory.Instance.UISettings.BlackPen, rect);

            if (!m_MaskRectangle.IsEmpty)
            {
                g.DrawEllipse(BaseUIControlFactory.Instance.UISettings.BlackPen, m_MaskRectangle);
            }

            if (!m_SvOutputData.m_bValidData)
                return;    

            Brush darkBrush = new SolidBrush(Color.Black);
            Brush waasTextBrush = new SolidBrush(waasTextColor);
            Brush glonassTextBrush = new SolidBrush(glonassTextColor);
            Brush compassTextBrush = new SolidBrush(compassTextColor);
            Brush qzssTextBrush = new SolidBrush(qzssTextColor);
            Brush galileoTextBrush = new SolidBrush(galileoTextColor);
            Brush textBrush = null;
            gpsSvInfo gpsSV;
            Font font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.fixedFontStyle);
            Point satPos;
            Point textPos = new Point();
            string info;
            int n;

            // n indexes both the satellite list and m_SatPositions; this holds because both are
            // rebuilt together whenever the data is valid.
            for (n = 0; n < m_SvOutputData.m_svList.Count(); n++)
            {
                if (m_SatPositions[n].X == -100)
                    continue;

                satPos = m_SatPositions[n];
                // Shifts the point 5 pixels up and left so the icon sits around the projected
                // position; the label is placed from this shifted point.
                satPos.X -= 5;
                satPos.Y -= 5;

                gpsSV = m_SvOutputData.m_svList[n];
               
                // Compass, Galileo and QZSS are chosen by type; the other satellites are then told
                // apart by PRN range in the order below.
                if (gpsSV.m_svType == rtkSvType.rtk_SATELLITE_TYPE_COMPASS)
                {
                    if (!gpsSV.m_bUsedInPos)
                        g.DrawIcon(Compass3Icon, satPos.X, satPos.Y);
                    else
                    {
                        // Used satellites alternate between the plain and "2" icon on each timer
                        // phase; unused ones keep the "3" icon.
                        if (m_iCounter % 2 == 0)
                            g.DrawIcon(CompassIcon, satPos.X, satPos.Y);
                        else
                            g.DrawIcon(Compass2Icon, satPos.X, satPos.Y);
                    }
                    textBrush = compassTextBrush;

                    info = string.Format("{0:00}", gpsSV.m_iPrn);
                }
                else if (gpsSV.m_svType == rtkSvType.rtk_SATELLITE_TYPE_GALILEO)
                {
                    if (!gpsSV.m_bUsedInPos)
                        g.DrawIcon(Galileo3Icon, satPos.X, satPos.Y);
                    else
                    {
                        if (m_iCounter % 2 == 0)
                            g.DrawIcon(GalileoIcon, satPos.X, satPos.Y);
                        else
                            g.DrawIcon(Galileo2Icon, satPos.X, satPos.Y);
                    }

                    textBrush = galileoTextBrush;

                    info = string.Format("{0:00}", gpsSV.m_iPrn);
                }
                else if (gpsSV.m_svType == rtkSvType.rtk_SATELLITE_TYPE_QZSS)
                {
                    if (!gpsSV.m_bUsedInPos)
                        g.DrawIcon(Qzss3Icon, satPos.X, satPos.Y);
                    else
                    {
                        if (m_iCounter % 2 == 0)
                            g.DrawIcon(QzssIcon, satPos.X, satPos.Y);
                        else
                            g.DrawIcon(Qzss2Icon, satPos.X, satPos.Y);
                    }

                    textBrush = qzssTextBrush;

                    info = string.Format("{0:00}", gpsSV.m_iPrn);
                }
                else if (gpsSV.m_iPrn > 119)
                {
                    if (!gpsSV.m_bHealthy)
                        g.DrawIcon(Waas3SatIcon, satPos.X, satPos.Y);
                    else
                    {
                        if (m_iCounter % 2 == 0)
                            g.DrawIcon(WaasSatIcon, satPos.X, satPos.Y);
                        else
                            g.DrawIcon(Waas2SatIcon, satPos.X, satPos.Y);
                    }

                    textBrush = waasTextBrush;

                    info = string.Format("{0:000}", gpsSV.m_iPrn);
                }
                else if (gpsSV.m_iPrn > 51 && gpsSV.m_iPrn < 76)
                {
                    if (!gpsSV.m_bUsedInPos)
                        g.DrawIcon(Glonass3Icon, satPos.X, satPos.Y);
                    else
                    {
                        if (m_iCounter % 2 == 0)
                            g.DrawIcon(GlonassIcon, satPos.X, satPos.Y);
                        else
                            g.DrawIcon(Glonass2Icon, satPos.X, satPos.Y);
                    }

                    textBrush = glonassTextBrush;

                    info = string.Format("{0:00}", gpsSV.m_iPrn - 51);
                }
                else
                {
                    if (!gpsSV.m_bUsedInPos)
                        g.DrawIcon(Satellite3Icon, satPos.X, satPos.Y);
                    else
                    {
                        if (m_iCounter % 2 == 0)
                            g.DrawIcon(SatelliteIcon, satPos.X, satPos.Y);
                        else
                            g.DrawIcon(Satellite2Icon, satPos.X, satPos.Y);
                    }

                    textBrush = darkBrush;

                    info = string.Format("{0:00}", gpsSV.m_iPrn);
                }

                // Uses the same plot rectangle as the horizon circle so the edge test in
                // GetSatDrawPoint matches the drawn circle.
                textPos = GetSatDrawPoint(satPos, rect);
                using (StringFormat strFormat = new StringFormat())
                {
                    strFormat.Alignment = StringAlignment.Near;
                    strFormat.FormatFlags = StringFormatFlags.NoClip;
                    strFormat.LineAlignment = StringAlignment.Near;
                    g.DrawString(info, font, textBrush, textPos.X, textPos.Y, strFormat);
                }
            }

            // The brushes are created on every paint and released after the loop.
            darkBrush.Dispose();
            compassTextBrush.Dispose();
            glonassTextBrush.Dispose();
            galileoTextBrush.Dispose();
            waasTextBrush.Dispose();
            qzssTextBrush.Dispose();
        }
    }
}
