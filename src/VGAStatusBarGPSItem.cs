/*
 * Draws a GPS status bar item that switches every two seconds between two views: a two-line
 * readout of horizontal and vertical precision, and a strip of three areas showing satellite
 * count, a connection icon and a correction icon. The IGCStatusBarGPSItem setters store receiver
 * state in protected fields and call InvalidatePicture only when a value actually changes, while
 * UpdatePicture reads those fields to paint the current view. The nested bitmap type class maps
 * identity keys to icons, and GetCorrectionImage chooses the key from the correction type, its
 * enabled flag and the stored RTK solution type. The m_bShowPrecision flag, flipped by the timer,
 * is shared state that drives painting, sub-item count, click hit-testing and the automation
 * label.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Position;
using Brimeto.SCS900.Framework.Utilities;
using Brimeto.SCS900.Testing.API;

using Brimeto.SCS900.Resources;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// GPS item in the status bar control
    /// </summary>
	public class VGAStatusBarGPSItem : VGAStatusbarItem, IGCStatusBarGPSItem
	{
		/// <summary>
		/// Last satellite count passed to SetGPSNumber; drawn as text in the first area of the
		/// three-area view.
		/// </summary>
		protected int m_iSatelliteNum;
		/// <summary>
		/// Chooses between the connected and not-connected GPS icon in the second area.
		/// </summary>
		protected bool m_bIsConnected;
		/// <summary>
		/// Correction method that GetCorrectionImage maps to the icon in the third area.
		/// </summary>
		protected GPSCorrectionTypes m_correctionType;
		/// <summary>
		/// Selects the enabled or disabled variant of the correction icon.
		/// </summary>
		protected bool m_bCorrectionEnabled;
		/// <summary>
		/// Full label-plus-value text for horizontal precision; the constructor formats it with the
		/// not-available value, and SetPrecision later replaces it with the caller's already
		/// formatted string.
		/// </summary>
		protected NLSmartString m_HoriPrecision;
		protected NLSmartString m_VertPrecision;
		/// <summary>
		/// RTK solution type from SetPrecision; a fixed WHDGPS solution makes radio and network
		/// corrections show the FX status icon instead.
		/// </summary>
		protected rtkSolutionType m_soultionType;
		/// <summary>
		/// This control has three area, it will switch between precision and correct automatically with timer.
		/// </summary>
		protected Timer m_SwitchTimer;
		/// <summary>
		/// True while the precision view is shown; false selects the three-area view. It starts
		/// false, and each timer tick inverts it.
		/// </summary>
		protected bool m_bShowPrecision;

        /// <summary>
        /// indicate GPS bitmap types
        /// </summary>
        public new class GpsBitmapTypes : StatusBarBitmapType
        {
            /// <summary>
            /// Each key is a distinct instance compared by reference in CreateStatusBarBitmap;
            /// `new` hides the base class's Gps member so this class's key is used.
            /// </summary>
            public static readonly new GpsBitmapTypes Gps = new GpsBitmapTypes();
            public static readonly GpsBitmapTypes GpsUpdate = new GpsBitmapTypes();
            public static readonly GpsBitmapTypes FXStatus = new GpsBitmapTypes();
            public static readonly GpsBitmapTypes Radio = new GpsBitmapTypes();
            public static readonly GpsBitmapTypes RadioDisabled = new GpsBitmapTypes();
            public static readonly GpsBitmapTypes Vrs = new GpsBitmapTypes();
            public static readonly GpsBitmapTypes VrsDisconnected = new GpsBitmapTypes();
            public static readonly GpsBitmapTypes OmnistarSignal = new GpsBitmapTypes();
            public static readonly GpsBitmapTypes OmnistarSignalDisabled = new GpsBitmapTypes();
            public static readonly GpsBitmapTypes WaasSignal = new GpsBitmapTypes();
            public static readonly GpsBitmapTypes WaasSignalDisabled = new GpsBitmapTypes();
            public static readonly GpsBitmapTypes Wi_FiStatus = new GpsBitmapTypes();
            public static readonly GpsBitmapTypes Wi_FiStatusDisabled = new GpsBitmapTypes();
            public static readonly GpsBitmapTypes RTXstatus = new GpsBitmapTypes();
            public static readonly GpsBitmapTypes RTXstatusDisabled = new GpsBitmapTypes();
            public static readonly GpsBitmapTypes GPS_connection = new GpsBitmapTypes();
            public static readonly GpsBitmapTypes GPS_noconnection = new GpsBitmapTypes();

            #region Overrides of StatusBarBitmapType
            /// <summary>
            /// Maps a key to its icon through an if-else chain and scales the result for the status
            /// bar. Gps gets a blank 80 by 34 bitmap rather than a resource icon. Any key not
            /// listed, GpsUpdate included, leaves bmp null before scaling.
            /// </summary>
            protected internal override NLSmartBitmap CreateStatusBarBitmap(StatusBarBitmapType bitmapType)
            {
                NLSmartBitmap bmp = null;
                if (bitmapType == Gps)
                {
                    bmp = new NLSmartBitmap(80, 34, "gps");
                }
                else if (bitmapType == FXStatus)
                {
                    bmp = SCS900Bitmaps.FXStatus;
                }
                else if (bitmapType == Radio)
                {
                    bmp = SCS900Bitmaps.radio;
                }
                else if (bitmapType == RadioDisabled)
                {
                    bmp = SCS900Bitmaps.RadioDisabled;
                }
                else if (bitmapType == Vrs)
                {
                    bmp = SCS900Bitmaps.vrs;
                }
                else if (bitmapType == VrsDisconnected)
                {
                    bmp = SCS900Bitmaps.vrsdisconnected;
                }
                else if (bitmapType == OmnistarSignal)
                {
                    bmp = SCS900Bitmaps.OmnistarSignal;
                }
                else if (bitmapType == OmnistarSignalDisabled)
                {
                    bmp = SCS900Bitmaps.OmnistarSignalDisabled;
                }
                else if (bitmapType == WaasSignal)
                {
                    bmp = SCS900Bitmaps.WaasSignal;
                }
                else if (bitmapType == WaasSignalDisabled)
                {
                    bmp = SCS900Bitmaps.WaasSignalDisabled;
                }
                else if (bitmapType == Wi_FiStatus)
                {
                    bmp = SCS900Bitmaps.Wi_FiStatus;
                }
                else if (bitmapType == Wi_FiStatusDisabled)
                {
                    bmp = SCS900Bitmaps.Wi_FiStatusDisabled;
                }
                else if (bitmapType == RTXstatus)
                {
                    bmp = SCS900Bitmaps.RTXstatus;
                }
                else if (bitmapType == RTXstatusDisabled)
                {
                    bmp = SCS900Bitmaps.RTXstatusDisabled;
                }
                else if (bitmapType == GPS_connection)
                {
                    bmp = SCS900Bitmaps.GPS;
                }
                else if (bitmapType == GPS_noconnection)
                {
                    bmp = SCS900Bitmaps.GPS_noconnection;
                }

                return GUISettings.ScaleStatusBarItemBitmap(bmp, true);
            }

            /// <summary>
            /// Sized overload: only GpsUpdate is handled, producing a fresh canvas of the requested
            /// size that UpdatePicture paints on; every other key returns null.
            /// </summary>
            protected internal override NLSmartBitmap CreateStatusBarBitmap(int width, int height, StatusBarBitmapType bitmapType)
            {
                if (bitmapType == GpsUpdate)
                {
                    return new NLSmartBitmap(width, height, "currentgpssignal");
                }
                return null;
            }
            #endregion
        }

        /// <summary>
        /// Supplies the picture control subtype used for this item's m_pictureBox.
        /// </summary>
        protected override PictureControl CreatePictureControl()
        {
            return new GpsPictureControl();
        }

        internal override string AutomationLabel
        {
            // The label follows the current view, so automation sees a different name after each
            // timer switch.
            get { return m_bShowPrecision ? "StatusbarGpsPrecision" : "StatusbarGpsBar"; }
        }

        public override StatusItemType GetItemType()
        {
            return StatusItemType.GPS;
        }
		
		/// <summary>
		/// Subscribes the optional click handler, starts the view-switch timer, sets the sub-item
		/// count for the starting view and seeds both precision strings with the not-available
		/// value wrapped in their abbreviated labels, so the precision view has text before
		/// SetPrecision is first called.
		/// </summary>
		public VGAStatusBarGPSItem(StatusItemEventHandler onItem):base(GpsBitmapTypes.Gps)
		{
			if(onItem != null)
                ItemClick += onItem;

            // A 2000 ms interval means the view alternates every two seconds, for example
            // precision for two seconds, then the three-area strip for two.
            m_SwitchTimer = TimerManager.CreateTimer(TimerType.GPS_SWITCH);
            m_SwitchTimer.Interval = 2000;
            m_SwitchTimer.Enabled = true;
			m_SwitchTimer.Tick+=new EventHandler(SwitchTimer_Tick);

            // m_bShowPrecision is still at its default of false here, so the item normally starts
            // with three clickable sub-items.
            if (m_bShowPrecision)
                m_pictureBox.m_iItemCount = 1;
            else
                m_pictureBox.m_iItemCount = 3;
            m_HoriPrecision = SCS900Strings.Value_N_A;
            m_VertPrecision = SCS900Strings.Value_N_A;
            m_HoriPrecision = SCS900Strings.ValueLabelWithValueFormat(SCS900Strings.Lbl_HorzPrecision_Abbr, m_HoriPrecision);
            m_VertPrecision = SCS900Strings.ValueLabelWithValueFormat(SCS900Strings.Lbl_VertPrecision_Abbr, m_VertPrecision);
            // Dispose removes this subscription only when disposing is true.
            MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 += new LanguageChangedHandler(LanguageControllerActiveDisplayLanguageChanged);
		}

        /// <summary>
        /// Repaints right away on a display language change so labels and the culture-dependent
        /// font choice in UpdatePicture are picked up.
        /// </summary>
        void LanguageControllerActiveDisplayLanguageChanged(object sender, ILanguageChangedArgs e)
        {
            UpdatePicture();
        }

        /// <summary>
        /// Returns a reference to this item when the id matches either view's automation label,
        /// whichever view is showing, then yields whatever the base class matches.
        /// </summary>
        public override IEnumerable<ITestElementReference> FindMatchingControls(string id)
        {
            if (TestElementReference.IsMatch(id, new string[] { "StatusbarGpsPrecision", "StatusbarGpsBar" }))
                yield return TestElementReference.Create(this, id);

            foreach (ITestElementReference match in base.FindMatchingControls(id))
                yield return match;
        }

        /// <summary>
        /// Sets the view flag from the matched label and hands the click to the base class. The
        /// sub-item count and the picture are left as they are, and the next timer tick inverts the
        /// flag again.
        /// </summary>
        public override bool AutomationClickButton(TestElementReference reference, int itemNo)
        {
            if (reference.IsMatch("StatusbarGpsPrecision"))
            {
                m_bShowPrecision = true;
            }
            else if (reference.IsMatch("StatusbarGpsBar"))
            {
                m_bShowPrecision = false;
            }

            return base.AutomationClickButton(reference, itemNo);
        }

        /// <summary>
        /// Only Enable and Visible are answered, straight from the control; asking for any other
        /// property throws ArgumentOutOfRangeException.
        /// </summary>
        public override bool AutomationGetControlProperty(TestElementReference reference, UIControlProperty property, int itemNo, out object value)
        {
            switch (property)
            {
                case UIControlProperty.Enable:
                    value = base.Enabled;
                    return true;

                case UIControlProperty.Visible:
                    value = base.Visible;
                    return true;

                default:
                    throw new ArgumentOutOfRangeException("property");
            }
        }

		/// <summary>
		/// Flips the view, sets the sub-item count to match it (1 for precision, 3 for the strip)
		/// and repaints immediately instead of waiting for invalidation.
		/// </summary>
		protected void SwitchTimer_Tick(object sender,EventArgs e)
		{
			m_bShowPrecision = !m_bShowPrecision;
			if(m_bShowPrecision)
				m_pictureBox.m_iItemCount = 1;
			else
				m_pictureBox.m_iItemCount = 3;
			UpdatePicture();
		}

		/// <summary>
		/// The timer is disabled and released whether or not disposing is true, so no more switches
		/// happen during teardown; the language handler is removed only on an explicit dispose,
		/// before base cleanup runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (m_SwitchTimer != null)
            {
                m_SwitchTimer.Enabled = false;
                m_SwitchTimer = null;
            }
            if (disposing)
            {
                MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 -= LanguageControllerActiveDisplayLanguageChanged;
            }

            base.Dispose(disposing);
		}
		/// <summary>
		/// Overriding the method to get the mouse position
		/// </summary>
		protected override int GetItemNo(int x)
		{
			// In the three-area view the width is split into equal thirds using integer math. With
			// Width 90, x 0 to 29 gives 0, x 30 to 59 gives 1, and x 60 to 89 gives 2. The
			// precision view has one area, so it always returns 0.
			if (!m_bShowPrecision)
            {//has subitem, there are three subitems
                if (x < Width / 3)
                    return 0;
                else if (x < Width * 2 / 3)
                    return 1;
                else
                    return 2;
            }
			return 0;
		}

        #region IGCStatusBarGPSItem Members

        /// <summary>
        /// The set methods below share one pattern: store the value and invalidate the picture only
        /// when it differs from the stored one, so repeated updates with the same data cause no
        /// redraw.
        /// </summary>
        public void SetGPSNumber(int iNumber)
        {
            // don't redraw if nothing changed
            if (m_iSatelliteNum == iNumber)
                return;

            m_iSatelliteNum = iNumber;
            InvalidatePicture();
        }

        public int GetGPSNumber()
        {
            return m_iSatelliteNum;
        }

        public void SetGPSConnection(bool connected)
        {
            // don't redraw if nothing changed
            if (m_bIsConnected == connected)
                return;

            m_bIsConnected = connected;
            InvalidatePicture();
        }

        public bool GetGPSConnection()
        {
            return m_bIsConnected;
        }

        public void SetGPSCorrectionMethod(GPSCorrectionTypes correctionType)
        {
            // don't redraw if nothing changed
            if (m_correctionType == correctionType)
                return;

            m_correctionType = correctionType;
            InvalidatePicture();
        }

        public GPSCorrectionTypes GetGPSCorrectionMethod()
        {
            return m_correctionType;
        }

        public void SetCorrectionMethodStatus(bool bEnable)
        {
            // don't redraw if nothing changed
            if (m_bCorrectionEnabled == bEnable)
                return;

            m_bCorrectionEnabled = bEnable;
            InvalidatePicture();
        }

        public bool GetCorrectionMethodStatus()
        {
            return m_bCorrectionEnabled;
        }

        /// <summary>
        /// Both inputs are turned into smart strings before comparing. The solution type is stored
        /// on every call, but only a change in either string triggers InvalidatePicture.
        /// </summary>
        public void SetPrecision(INLFormattableSmartString horiPrecision, INLFormattableSmartString vertPrecision, rtkSolutionType solutionType)
        {
            NLSmartString hori = horiPrecision.ToSmartString();
            NLSmartString vert = vertPrecision.ToSmartString();
            m_soultionType = solutionType;
            if (m_HoriPrecision.Equals(hori) && m_VertPrecision.Equals(vert))
                return;

            m_HoriPrecision = hori;
            m_VertPrecision = vert;
            InvalidatePicture();
        }

        /// <summary>
        /// Returns the stored strings and solution type exactly as kept, including the initial
        /// not-available text if SetPrecision was never called.
        /// </summary>
        public void GetPrecision(out NLSmartString hzPrecision, out NLSmartString vtPrecision, out rtkSolutionType solutionType)
        {
            hzPrecision = m_HoriPrecision;
            vtPrecision = m_VertPrecision;
            solutionType = m_soultionType;

        }
        #endregion

        /// <summary>
        /// Radio-type and network corrections share one rule: a fixed WHDGPS solution shows the FX
        /// status icon whatever bEnabled is; otherwise the enabled flag picks the normal or
        /// disabled icon. OmniSTAR, WAAS, Wi-Fi and the RTK type ignore the solution type. An
        /// unlisted correction type gives null, and UpdatePicture then draws no correction icon.
        /// </summary>
        protected NLSmartBitmap GetCorrectionImage(GPSCorrectionTypes correctionType, bool bEnabled)
        {
            switch (correctionType)
            {
                case GPSCorrectionTypes.GPS_CORRECTION_NONE:
                case GPSCorrectionTypes.GPS_RADIO_CORRECTION:
                case GPSCorrectionTypes.GPS_SBAS_CORRECTION:
                case GPSCorrectionTypes.GPS_CMR_RADIO_CORRECTION:
                case GPSCorrectionTypes.GPS_RTCM_RADIO_CORRECTION:
                    if (m_soultionType == rtkSolutionType.RTK_SOLUTION_FIXED_WHDGPS)
                        return GetStatusBarBitmap(GpsBitmapTypes.FXStatus);

                    if (bEnabled)
                        return GetStatusBarBitmap(GpsBitmapTypes.Radio);
                    else
                        return GetStatusBarBitmap(GpsBitmapTypes.RadioDisabled);

                case GPSCorrectionTypes.GPS_RTCM3_NETWORK:
                case GPSCorrectionTypes.GPS_CMR_NETWORK:
                    if (m_soultionType == rtkSolutionType.RTK_SOLUTION_FIXED_WHDGPS)
                        return GetStatusBarBitmap(GpsBitmapTypes.FXStatus);

                    if (bEnabled)
                        return GetStatusBarBitmap(GpsBitmapTypes.Vrs);
                    else
                        return GetStatusBarBitmap(GpsBitmapTypes.VrsDisconnected);

                case GPSCorrectionTypes.GPS_OMNISTAR_CORRECTION:
                    if (bEnabled)
                        return GetStatusBarBitmap(GpsBitmapTypes.OmnistarSignal);
                    else
                        return GetStatusBarBitmap(GpsBitmapTypes.OmnistarSignalDisabled);

                case GPSCorrectionTypes.GPS_WAAS_CORRECTION:
                    if (bEnabled)
                        return GetStatusBarBitmap(GpsBitmapTypes.WaasSignal);
                    else
                        return GetStatusBarBitmap(GpsBitmapTypes.WaasSignalDisabled);

                case GPSCorrectionTypes.GPS_Wi_FI_CORRECTION:
                    if (bEnabled)
                        return GetStatusBarBitmap(GpsBitmapTypes.Wi_FiStatus);
                    else
                        return GetStatusBarBitmap(GpsBitmapTypes.Wi_FiStatusDisabled);

                case GPSCorrectionTypes.GPS_CORRECTION_RTK:
                    if (bEnabled)
                        return GetStatusBarBitmap(GpsBitmapTypes.RTXstatus);
                    else
                        return GetStatusBarBitmap(GpsBitmapTypes.RTXstatusDisabled);
            }
            return null;
        }
        
		//Draw the GPS Picture
		public override void UpdatePicture()
		{
            // The canvas is the picture box size times the factory scalars, truncated to int; a
            // 100 by 34 box with a width scalar of 1.5 and a height scalar of 1 gives 150 by 34.
            int width = (int)(m_pictureBox.Width * BaseUIControlFactory.WidthScalar);
            int height = (int)(m_pictureBox.Height * BaseUIControlFactory.HeightScalar);

            // A new canvas of that size is set as the picture on every call, and the graphics
            // below draw onto it.
            SetPicture(GetStatusBarBitmap(width, height, GpsBitmapTypes.GpsUpdate), false);

			using(Graphics grp = Picture.CreateGraphics())
			{
                // Clears the whole canvas first so nothing from the previous view remains.
                grp.FillRectangle(BaseUIControlFactory.Instance.UISettings.SlateGrayBrush, new Rectangle(0, 0, width, height));
				//First Area - Precision or current correction method
				if(m_bShowPrecision)
				{
                    Font precisionFont;
                    // German display text uses the smaller font role; every other culture uses the
                    // normal font role.
                    if (BaseUIControlFactory.Instance.Application.LanguageController.ActiveDisplayLanguage.CultureName == "DE-DE")
                    {
                        precisionFont = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.Small);
                    }
                    else
                    {
                        precisionFont = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.Font);
                    }

                    System.Drawing.Brush brush;
                    // Red appears only when out-of-tolerance blinking is switched on and the blink
                    // is in its on phase, so the text flashes red and white; otherwise it is
                    // white.
                    if (BaseUIControlFactory.Instance.BlinkGpsOutOfToleranceOn && BaseUIControlFactory.Instance.BlinkGpsOutOfToleranceNow)
                        brush = BaseUIControlFactory.Instance.UISettings.RedBrush;
                    else
                        brush = BaseUIControlFactory.Instance.UISettings.WhiteBrush;

					// Integer halving: a height of 34 gives two 17-pixel rows, while an odd height
					// of 35 gives 17 plus a second row starting at 17.
					RectangleF rtHori = new RectangleF(0, 0, (float)width, (float)(height/2));
					using (StringFormat format = new StringFormat())
					{
                        format.Alignment = StringAlignment.Center;
						// The top text is aligned to the bottom of its half and the bottom text to
						// the top of its half, so the two lines sit together around the centre
						// line.
						format.LineAlignment = StringAlignment.Far;
						using(Bitmap bmp = new Bitmap((int)rtHori.Width,(int)rtHori.Height))
						{
							using(Graphics gpr = System.Drawing.Graphics.FromImage(bmp))
							{
                                // Text is drawn into an off-screen bitmap filled with the
                                // background colour, then copied with that colour treated as
                                // transparent, so only the glyphs reach the canvas.
                                gpr.Clear(GUISettings.StatusBarControlBackgroundColor);
								// Shifts the horizontal text one pixel down inside its bitmap.
								RectangleF rtHori2 = new RectangleF(0, 1, rtHori.Width, rtHori.Height);
                                gpr.DrawString(m_HoriPrecision.ToString(), precisionFont, brush, rtHori2, format);

							}
                            grp.DrawTransparentImage(bmp, (int)rtHori.X, (int)rtHori.Y, GUISettings.StatusBarControlBackgroundColor, false);
						}
                       
					}

					// The bottom half follows the same off-screen draw-and-copy steps as the top
					// half, with the vertical precision string.
					RectangleF rtVert = new RectangleF(0,height/2,width,height/2);
					using(StringFormat format = new StringFormat())
					{
						format.Alignment = StringAlignment.Center;
						format.LineAlignment = StringAlignment.Near;
						using(Bitmap bmp = new Bitmap((int)rtVert.Width,(int)rtVert.Height))
						{
							using(Graphics gpr = System.Drawing.Graphics.FromImage(bmp))
							{
                                gpr.Clear(GUISettings.StatusBarControlBackgroundColor);
								RectangleF rtVert2 = new RectangleF(0,0,rtVert.Width,rtVert.Height);
                                gpr.DrawString(m_VertPrecision.ToString(), precisionFont, brush, rtVert2, format);
							}
                            grp.DrawTransparentImage(bmp, (int)rtVert.X, (int)rtVert.Y, GUISettings.StatusBarControlBackgroundColor, false);
						}
					}
				}
				else	//Show three important item	--- Signal/Connection/Correct
				{
					// First Area,Satellite number
					RectangleF rtSignalArea = new RectangleF(0,0,(float)(width/3),(float)height);
					// SubValue is the default font for the count; the ShrinkStatusBarText setting
					// swaps in the normal font role.
					Font font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.SubValue);
                    if (BaseUIControlFactory.ShrinkStatusBarText) font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.Font);
					using(SolidBrush whiteBrush = new SolidBrush(Color.White))
					{
						using(StringFormat format = new StringFormat())
						{
                            format.Alignment = StringAlignment.Far;
							format.LineAlignment = StringAlignment.Center;
							using(Bitmap bmp = new Bitmap((int)rtSignalArea.Width,(int)rtSignalArea.Height))
							{
								using(Graphics gpr = System.Drawing.Graphics.FromImage(bmp))
								{
									gpr.Clear(GUISettings.StatusBarControlBackgroundColor);
                                    // The text rectangle is shortened by StatusbarTextOffset,
                                    // which moves the right-aligned, vertically centred count up
                                    // by half that offset.
                                    RectangleF rt = new RectangleF(0, 0, rtSignalArea.Width, rtSignalArea.Height - BaseUIControlFactory.StatusbarTextOffset);
									gpr.DrawString(m_iSatelliteNum.ToString(), font, whiteBrush, rt, format);
                                    
								}
                                grp.DrawTransparentImage(bmp, (int)rtSignalArea.X, (int)rtSignalArea.Y, GUISettings.StatusBarControlBackgroundColor, false);
							}						
						}
					}

					// Draw Connection Condition
					NLSmartBitmap conditionImage; 
					// Both icons use SlateGray as the transparent colour, so those pixels leave
					// the canvas unchanged.
					if(m_bIsConnected)
						conditionImage = GetStatusBarBitmap(GpsBitmapTypes.GPS_connection);
					else
                        conditionImage = GetStatusBarBitmap(GpsBitmapTypes.GPS_noconnection);
                    // Drawn 5 pixels left of the first third; with a width of 150 the icon starts
                    // at x 45.
                    conditionImage.DrawTransparent(grp, width / 3 + 1 - 6, 0, conditionImage.Width, conditionImage.Height, Color.SlateGray, false);
					// Draw different image according to correction method
                    NLSmartBitmap bitmap = GetCorrectionImage(m_correctionType, m_bCorrectionEnabled);
                    // Starts 5 pixels left of the second third, at x 95 for a width of 150;
                    // skipped when GetCorrectionImage returns null.
                    if (bitmap != null)
                        bitmap.DrawTransparent(grp, width * 2 / 3 + 1 - 6, 0, bitmap.Width, bitmap.Height, Color.SlateGray, false);
					
				}
			}
			// Asks the control to repaint so the newly drawn canvas is shown.
			Invalidate();
		}

        #region IGCUIControl Members

        /// <summary>
        /// The explicit IGCUIControl members below just forward each property to the Control member
        /// of the same name, with no added logic.
        /// </summary>
        Point IGCUIControl.Location
        {
            get
            {
                return this.Location;
            }
            set
            {
                this.Location = value;
            }
        }

        Size IGCUIControl.Size
        {
            get
            {
                return this.Size;
            }
            set
            {
                this.Size = value;
            }
        }

        Rectangle IGCUIControl.Bounds
        {
            get
            {
                return this.Bounds;
            }
            set
            {
                this.Bounds = value;
            }
        }

        int IGCUIControl.Width
        {
            get
            {
                return this.Width;
            }
            set
            {
                this.Width = value;
            }
        }

        int IGCUIControl.Height
        {
            get
            {
                return this.Height;
            }
            set
            {
                this.Height = value;
            }
        }

        bool IGCUIControl.Visible
        {
            get
            {
                return this.Visible;
            }
            set
            {
                this.Visible = value;
            }
        }

        bool IGCUIControl.Enabled
        {
            get
            {
                return this.Enabled;
            }
            set
            {
                this.Enabled = value;
            }
        }

        bool IGCUIControl.Capture
        {
            get
            {
                return this.Capture;
            }
            set
            {
                this.Capture = value;
            }
        }

        bool IGCUIControl.TabStop
        {
            get
            {
                return this.TabStop;
            }
            set
            {
                this.TabStop = value;
            }
        }

        int IGCUIControl.TabIndex
        {
            get
            {
                return this.TabIndex;
            }
            set
            {
                this.TabIndex = value;
            }
        }

        Rectangle IGCUIControl.ClientRectangle
        {
            get { return this.ClientRectangle; }
        }

        /// <summary>
        /// The interface events attach and detach handlers directly on this control's own Paint,
        /// mouse and key events.
        /// </summary>
        event PaintEventHandler IGCUIControl.Paint
        {
            add
            {
                this.Paint += value;
            }
            remove
            {
                this.Paint -= value;
            }
        }

        event MouseEventHandler IGCUIControl.MouseMove
        {
            add
            {
                this.MouseMove += value;
            }
            remove
            {
                this.MouseMove -= value;
            }
        }

        event MouseEventHandler IGCUIControl.MouseDown
        {
            add
            {
                this.MouseDown += value;
            }
            remove
            {
                this.MouseDown -= value;
            }
        }

        event KeyEventHandler IGCUIControl.KeyDown
        {
            add
            {
                this.KeyDown += value;
            }
            remove
            {
                this.KeyDown -= value;
            }
        }

        event KeyEventHandler IGCUIControl.KeyUp
        {
            add
            {
                this.KeyUp += value;
            }
            remove
            {
                this.KeyUp -= value;
            }
        }

        #endregion
    }
}
