/*
 * Draws the stakeout detail-mode guide on the map: an arrow bitmap plus one or two distance
 * labels, placed from the drawing surface's right side and the map frame's top edge. The data come
 * from the user, target and optional total-station instrument locations. Callers push these
 * locations through the setters. The UserLocation setter derives a heading from consecutive
 * positions and runs UpdateUserAngle on it. Draw checks validity and the guide type, then
 * GetDetailModeDirection picks an arrow from the deltas computed by GetUserDeltaDistance. Finally
 * it draws the arrow and its labels. Turning Enable off clears all location state through
 * ResetVars and notifies listeners. The angle and haveInstLocation fields are shared across all of
 * these steps.
 */
namespace Brimeto.SCS900.UI.VGA
{
	using System;
	using System.Drawing;
	using Brimeto.Notelib;
	using Brimeto.SCS900.UI;
	using Brimeto.SCS900.Framework;
	using Brimeto.SCS900.Framework.Converter;
	using Brimeto.SCS900.Framework.Workflow;
	using Brimeto.SCS900.Framework.WorkflowArgs;
	using Brimeto.SCS900.Framework.Map;
	using Brimeto.SCS900.Resources;
	using Brimeto.SCS900.Map;

	/// <summary>
	/// Acts as both a map draw operation and a detail-mode draw operation. InputHandler returns
	/// null, so it takes no map input.
	/// </summary>
	internal class StakeoutGuideDrawer : IGCMapGraphicDrawOperations, IGCDetailModeDrawOperation
	{
		/// <summary>
		/// This multicast delegate backs both the EnableDetailModeChanged event and the Add/Remove
		/// listener methods. Listeners added either way receive the same notifications.
		/// </summary>
		private DetailModeVisibility enableDetailModeDelegate;
		private NLLocation bTargetLocation;
		private NLLocation bUserLocation;
		private NLLocation bInstLocation;
		/// <summary>
		/// This flag is set by the first valid InstLocation and cleared only by ResetVars. While it
		/// is true, the validity checks and delta computations take the total-station path, even
		/// after the instrument location has been reset to invalid.
		/// </summary>
		private bool haveInstLocation;
		/// <summary>
		/// This value is fixed at construction, and ResetVars leaves it unchanged. It only affects
		/// how UpdateUserAngle treats the heading.
		/// </summary>
		private bool haveBaseLocation;
		private NLLocation prevUserLocation;
		private bool enableDetailMode;
		/// <summary>
		/// Holds the tick count of the last UserLocation update that replaced a valid location. A
		/// value of 0 means there is no timestamp yet, so the next such update only records the
		/// time.
		/// </summary>
		private uint durationTime;
		private double userSpeed;
		private IGCMapFrame mapFrame;
		/// <summary>
		/// The value -9.99E+27 marks an unknown heading. ResetVars restores it, and
		/// GetUserDeltaDistance uses the same value for an unset delta.
		/// </summary>
		private double angle = -9.99E+27;

		/// <summary>
		/// Both accessors lock the instance while they combine or remove handlers. The handlers are
		/// invoked from the Enable setter and from AddEnableDetailModeChangeListener.
		/// </summary>
		internal event DetailModeVisibility EnableDetailModeChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add => this.enableDetailModeDelegate = (DetailModeVisibility)Delegate.Combine(this.enableDetailModeDelegate, value);
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove => this.enableDetailModeDelegate = (DetailModeVisibility)Delegate.Remove(this.enableDetailModeDelegate, value);
		}

		/// <summary>
		/// Sets the map frame to be used for projection.
		/// </summary>
		public IGCMapFrame CurrentMapFrame
		{
			set => this.mapFrame = value;
		}

		/// <summary>
		/// Returns flag about Inst-Rod distance status i.e. valid or not.
		/// </summary>
		public bool IsTotalStationReady => this.haveInstLocation && this.bInstLocation.IsValid();

		/// <summary>
		/// Sets target location which is the location of point to be staked out.
		/// </summary>
		public NLLocation TargetLocation
		{
			set
			{
				// IsEqual2d is called on the stored location, which ResetVars fills during
				// construction. The first assignment therefore compares against an invalid
				// location rather than null.
				if (this.bTargetLocation.IsEqual2d(value) == true)
				{
					return;
				}

				this.bTargetLocation = value;
			}
		}

		/// <summary>
		/// Sets instrument location which is Total Station location when connected to base handler.
		/// <para>
		/// A null or invalid value resets the instrument location.
		/// </para>
		/// </summary>
		public NLLocation InstLocation
		{
			set
			{
				// This reset leaves haveInstLocation untouched. After an instrument drops out,
				// IsTotalStationReady and IsDetailedModeValid both report false until a valid
				// location returns or Enable is turned off.
				if (value == null || value.IsValid() == false)
				{
					this.bInstLocation = NLLocation.GetInvalidLoc();
					return;
				}

				if (this.bInstLocation.IsEqual2d(value) == true)
				{
					return;
				}

				this.haveInstLocation = true;
				this.bInstLocation = value;
			}
		}

		/// <summary>
		/// Sets user location which is rough user location confirming NLLocation.IsValid() = true.
		/// if value = NLLocation.GetInvalidLoc(), reset of user location.
		/// </summary>
		public NLLocation UserLocation
		{
			get => this.bUserLocation;
			set
			{
				// Setting the same 2D position again changes nothing, including the speed
				// timestamp and the heading.
				if (this.bUserLocation.IsEqual2d(value) == true)
				{
					return;
				}

				// isValid describes the location being replaced and is read before the assignment
				// below. Speed and heading are only computed from a previous valid point.
				bool isValid = this.bUserLocation.IsValid();
				if (isValid == true)
				{
					if (this.durationTime != 0)
					{
						uint tickCount = NLHelpers.SafeGetTickCount();
						// Tick counts are unsigned, so the subtraction still yields the elapsed
						// milliseconds across a counter wrap. For example, moving 2.0 units over
						// 4000 ms gives a secdelta of 4.0 and a userSpeed of 0.5 units per second.
						double secdelta = (tickCount - this.durationTime) / 1000d;
						this.userSpeed = value.Inverse(this.bUserLocation) / secdelta;
					}

					this.durationTime = NLHelpers.SafeGetTickCount();
				}

				// The replaced location becomes prevUserLocation even when it is invalid. The
				// heading below is taken only when that previous point was valid.
				this.prevUserLocation = this.bUserLocation;
				this.bUserLocation = value;
				if (this.Enable == true && isValid == true)
				{
					// Inverse from the previous to the new position writes angle through its out
					// parameter. The angle is then adjusted for grid direction and passed to
					// UpdateUserAngle, which may override it.
					this.prevUserLocation.Inverse(value, out this.angle);
					this.angle = Formatters.Instance.AdjustForGridDirection(this.angle);
					this.UpdateUserAngle();
				}
			}
		}

		/// <summary>
		/// Enable and disable detailed mode for the Stake Out page.
		/// </summary>
		public bool Enable
		{
			get => this.enableDetailMode;
			set
			{
				// Assigning the same value again neither resets state nor notifies listeners.
				if (this.enableDetailMode == value)
				{
					return;
				}

				this.enableDetailMode = value;
				if (this.enableDetailMode == false)
				{
					// Turning detail mode off discards all locations, the speed, the heading and
					// the instrument flag, so re-enabling starts with no position history.
					this.ResetVars();
				}

				// Listeners are notified after any reset, so a handler that reads this object when
				// it is disabled sees the cleared state.
				this.enableDetailModeDelegate?.Invoke(this, new DetailModeVisibleArgs(this.enableDetailMode));
			}
		}

		/// <summary>
		/// Updates the angle of stake out user location so that the compass needle can be rotated accordingly.
		/// </summary>
		public void UpdateUserAngle()
		{
			// With a valid guide type of 1 and no instrument, or a type of 2 with an instrument
			// but no base location, the heading is pinned to PI/2. Type 1 with an instrument and a
			// base location passes the heading through NLMath.Mod2PI. Type 1 with an instrument
			// and no base, and type 2 with both, return with the heading unchanged. Every other
			// case, including an invalid parameter, falls through to the Mod2PI call at the end.
			if (((Param)MapOptionArgs.StakeoutGuideType).IsValid == true)
			{
				int guide = MapOptionArgs.StakeoutGuideType.IntValue;
				if (guide == 1)
				{
					if (this.haveInstLocation == false)
					{
						this.angle = Math.PI / 2d;
						return;
					}

					if (this.haveBaseLocation == true)
					{
						this.angle = NLMath.Mod2PI(this.angle);
					}

					return;
				}

				if (guide == 2 && this.haveInstLocation == true)
				{
					if (this.haveBaseLocation == false)
					{
						this.angle = Math.PI / 2;
					}

					return;
				}
			}

			this.angle = NLMath.Mod2PI(this.angle);
		}
		//------------------------------------------------------------------------------
		private void ResetVars()
		{
			// ResetVars is called by the constructor and when Enable is set to false. It does not
			// touch haveBaseLocation or enableDetailMode.
			this.bTargetLocation = NLLocation.GetInvalidLoc();
			this.bUserLocation = NLLocation.GetInvalidLoc();
			this.bInstLocation = NLLocation.GetInvalidLoc();
			this.prevUserLocation = NLLocation.GetInvalidLoc();
			this.durationTime = 0u;
			this.userSpeed = -9.99E+27;
			this.angle = -9.99E+27;
			this.haveInstLocation = false;
		}

		/// <summary>
		/// Returns flag about detailed mode data validity, i.e., correct user location and target location,
		/// instrument location if connected to a total station, or previous user location otherwise.
		/// </summary>
		/// <returns></returns>
		private bool IsDetailedModeValid()
		{
			// Without an instrument, the previous user location must be valid, because the heading
			// comes from two positions. With an instrument, the instrument location must be valid
			// instead.
			return this.Enable == true 
				&& (this.haveInstLocation == false || this.bInstLocation.IsValid() == true) 
				&& this.bTargetLocation.IsValid() == true
				&& this.bUserLocation.IsValid() == true 
				&& (this.haveInstLocation == true || this.prevUserLocation.IsValid() == true);
		}

		/// <summary>
		/// Entry point to add event listener.
		/// </summary>
		/// <param name="listener">IDetailModeVisibilityChangeListner instance.</param>
		public void AddEnableDetailModeChangeListener(IDetailModeVisibilityChangeListner listener)
		{
			// Removing the handler before combining it keeps repeated calls with the same listener
			// from adding a second subscription through this method.
			this.enableDetailModeDelegate = (DetailModeVisibility)Delegate.Remove(this.enableDetailModeDelegate, new DetailModeVisibility(listener.OnDetailModeEnable));
			this.enableDetailModeDelegate = (DetailModeVisibility)Delegate.Combine(this.enableDetailModeDelegate, new DetailModeVisibility(listener.OnDetailModeEnable));
			if (this.enableDetailModeDelegate != null)
			{
				// The whole invocation list is called with the current state, so every existing
				// listener is notified, not only the one just added.
				this.enableDetailModeDelegate.Invoke(this, new DetailModeVisibleArgs(this.enableDetailMode));
			}
		}

		/// <summary>
		/// Entry point to remove listener.
		/// </summary>
		/// <param name="listener">IDetailModeVisibilityChangeListner instance.</param>
		public void RemoveEnableDetailModeChangeListener(IDetailModeVisibilityChangeListner listener)
		{
			this.enableDetailModeDelegate = (DetailModeVisibility)Delegate.Remove(this.enableDetailModeDelegate, new DetailModeVisibility(listener.OnDetailModeEnable));
		}

		/// <summary>
		/// Draws the detailed mode.
		/// </summary>
		/// <param name="drawer"></param>
		public void Draw(IGCMapGraphicDrawer drawer)
		{
			bool targetNearInstLocation = false;
			// Nothing is drawn when the data are incomplete, or when the guide type is invalid or
			// 0.
			if (this.IsDetailedModeValid() == false ||
				(((Param)MapOptionArgs.StakeoutGuideType).IsValid == false || MapOptionArgs.StakeoutGuideType.IntValue == 0))
			{
				return;
			}

			DetailModeBitmaps detailModeImage;
			double deltaEast;
			double deltaNorth;
			if (this.GetDetailModeDirection(out detailModeImage, out deltaEast, out deltaNorth) == false)
			{
				return;
			}

			// Compares the horizontal distance between the target and the user with the stakeout
			// horizontal tolerance. The resulting flag is passed to GetDetailImage for both the
			// arrow and the label sizing.
			if (this.bTargetLocation.Inverse(this.UserLocation) < WorkflowArgs.StakeoutSettingArgs.HorizontalTolerance.DoubleValue)
			{
				targetNearInstLocation = true;
			}

			// The arrow is drawn first and the labels second, so the labels paint on top wherever
			// the two overlap.
			this.DrawDetailMode(drawer, detailModeImage, targetNearInstLocation);
			this.DrawDistanceDetail(drawer, detailModeImage, deltaEast, deltaNorth, targetNearInstLocation);
		}

		/// <summary>
		/// Returns input handler.
		/// </summary>
		public IGCMapInputHandler InputHandler => null;

		/// <summary>
		/// Constructor for the Map Stake Out class.
		/// </summary>
		public StakeoutGuideDrawer(bool haveBaseLocation)
		{
			// ResetVars runs first so every location field holds an invalid location before any
			// setter calls IsEqual2d on it.
			this.ResetVars();
			this.haveBaseLocation = haveBaseLocation;
		}

		/// <summary>
		/// To calculate Detail Mode image point with respect to the map frame and distance panel.
		/// </summary>
		/// <param name="drawer">GCMapPaintDrawer</param>
		private Point GetDetailModeImagePoint(IGCMapGraphicDrawer drawer)
		{
			Point point = default;
			// The sizes come from an empty label and the South arrow, whatever direction is being
			// drawn, so the anchor does not move when the arrow changes.
			var stakeoutImage = BaseUIControlFactory.Instance.UISettings.GetDetailTextLable(NLSmartString.Empty);
			var displayImage = BaseUIControlFactory.Instance.UISettings.GetDetailImage(DetailModeBitmaps.South, false);
			int topEdge = this.mapFrame == null ? 0 : this.mapFrame.GetTopEdge;
			int num = drawer.GetDrawingSurfaceSize().Width;
			if (this.mapFrame != null)
			{
				// With a map frame, the right bound moves in by the frame's right edge and by
				// MapDetailedModeOffset. Without a frame, the bound is the full surface width and
				// the top is 0.
				num = drawer.GetDrawingSurfaceSize().Width - this.mapFrame.GetRightEdge - BaseUIControlFactory.MapDetailedModeOffset;
			}

			// For example, a bound of 400, a 60x60 arrow and a 40x20 empty label give X = 400 -
			// (30 + 40 + 10) = 320 and Y = top + (30 + 40) = top + 70. This point is the arrow's
			// centre.
			point.X = num - (displayImage.Width / 2 + stakeoutImage.Width + stakeoutImage.Width / 4);
			point.Y = topEdge + (displayImage.Height / 2 + stakeoutImage.Height * 2);
			return point;
		}

		/// <summary>
		/// Draws Detailed mode arrow based on Detail Mode area and target location with respect to User Roughly location.
		/// </summary>
		/// <param name="drawer">GCMapPaintDrawer</param>
		/// <param name="fillHorzArrow">Detail Mode area</param>
		/// <param name="specialNearDistance">true if the user is within the horizontal tolerance of the target.</param>
		private void DrawDetailMode(IGCMapGraphicDrawer drawer, DetailModeBitmaps fillHorzArrow, bool specialNearDistance)
		{
			var detailPoint = this.GetDetailModeImagePoint(drawer);
			var displayImage = BaseUIControlFactory.Instance.UISettings.GetDetailImage(fillHorzArrow, specialNearDistance);
			// The image is centred on the point, then shifted by minus the transformer's buffer
			// device origin plus the drawer offset. GetDetailModeDistancePoint applies the same
			// shift to the labels.
			displayImage.Draw(drawer.GetDrawingSurface(), detailPoint.X - (displayImage.Width / 2) - drawer.GetTransformer().GetBufferDeviceX() + drawer.GetOffsetX(), detailPoint.Y - (displayImage.Height / 2) - drawer.GetTransformer().GetBufferDeviceY() + drawer.GetOffsetY());
		}

		/// <summary>
		/// Draws Distance panel of Detailed mode with respect to Detail Mode area and delta distance.
		/// </summary>
		/// <param name="drawer">Display map.</param>
		/// <param name="detailModeImage">Detail Mode area.</param>
		/// <param name="deltaEast">distance difference along easting.</param>
		/// <param name="deltaNorth">distance difference along northing.</param>
		/// <param name="specialNearDistance">true if the user is within the horizontal tolerance of the target.</param>
		private void DrawDistanceDetail(IGCMapGraphicDrawer drawer, DetailModeBitmaps detailModeImage, double deltaEast, double deltaNorth, bool specialNearDistance)
		{
			var detailModeBitmapModesPos = this.GetDetailModeImagePoint(drawer);
			var detailModeBitmapModeSize = BaseUIControlFactory.Instance.UISettings.GetDetailImage(detailModeImage, specialNearDistance).Size;
			// The labels show absolute values to two decimals, and the arrow direction carries the
			// sign.
			var deltaEastText = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.AlwaysDisplay2Precision).ToString(Math.Abs(deltaEast), false, false);
			var deltaNorthText = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.AlwaysDisplay2Precision).ToString(Math.Abs(deltaNorth), false, false);
			NLSmartBitmap distanceImage;
			NLSmartBitmap distanceValueImage;
			Point eastPoint;
			Point northPoint;

			// Diagonal directions draw two labels and the four cardinal directions draw one. The
			// slot passed to GetDetailModeDistancePoint decides where each label sits. Each label
			// is drawn as a bitmap, and DrawBlackRect then paints its strings again at the same
			// point.
			switch (detailModeImage)
			{
				case DetailModeBitmaps.North:
					distanceValueImage = BaseUIControlFactory.Instance.UISettings.GetDetailTextLable(deltaNorthText);
					northPoint = this.GetDetailModeDistancePoint(detailModeBitmapModesPos, detailModeBitmapModeSize, DetailModeBitmaps.North, distanceValueImage.Size, drawer);
					distanceValueImage.Draw(drawer.GetDrawingSurface(), northPoint.X, northPoint.Y);
					this.DrawBlackRect(drawer, distanceValueImage, northPoint);
					break;
				// NorthEast pairs the East slot with the North slot. SouthEast, SouthWest and
				// NorthWest pair East with South, South with West, and West with North.
				case DetailModeBitmaps.NorthEast:
					distanceImage = BaseUIControlFactory.Instance.UISettings.GetDetailTextLable(deltaEastText);
					eastPoint = this.GetDetailModeDistancePoint(detailModeBitmapModesPos, detailModeBitmapModeSize, DetailModeBitmaps.East, distanceImage.Size, drawer);
					distanceImage.Draw(drawer.GetDrawingSurface(), eastPoint.X, eastPoint.Y);
					this.DrawBlackRect(drawer, distanceImage, eastPoint);
					distanceValueImage = BaseUIControlFactory.Instance.UISettings.GetDetailTextLable(deltaNorthText);
					northPoint = this.GetDetailModeDistancePoint(detailModeBitmapModesPos, detailModeBitmapModeSize, DetailModeBitmaps.North, distanceValueImage.Size, drawer);
					distanceValueImage.Draw(drawer.GetDrawingSurface(), northPoint.X, northPoint.Y);
					this.DrawBlackRect(drawer, distanceValueImage, northPoint);
					break;
				case DetailModeBitmaps.East:
					distanceImage = BaseUIControlFactory.Instance.UISettings.GetDetailTextLable(deltaEastText);
					eastPoint = this.GetDetailModeDistancePoint(detailModeBitmapModesPos, detailModeBitmapModeSize, DetailModeBitmaps.East, distanceImage.Size, drawer);
					distanceImage.Draw(drawer.GetDrawingSurface(), eastPoint.X, eastPoint.Y);
					this.DrawBlackRect(drawer, distanceImage, eastPoint);
					break;
				case DetailModeBitmaps.SouthEast:
					distanceImage = BaseUIControlFactory.Instance.UISettings.GetDetailTextLable(deltaEastText);
					eastPoint = this.GetDetailModeDistancePoint(detailModeBitmapModesPos, detailModeBitmapModeSize, DetailModeBitmaps.East, distanceImage.Size, drawer);
					distanceImage.Draw(drawer.GetDrawingSurface(), eastPoint.X, eastPoint.Y);
					this.DrawBlackRect(drawer, distanceImage, eastPoint);
					distanceValueImage = BaseUIControlFactory.Instance.UISettings.GetDetailTextLable(deltaNorthText);
					northPoint = this.GetDetailModeDistancePoint(detailModeBitmapModesPos, detailModeBitmapModeSize, DetailModeBitmaps.South, distanceValueImage.Size, drawer);
					distanceValueImage.Draw(drawer.GetDrawingSurface(), northPoint.X, northPoint.Y);
					this.DrawBlackRect(drawer, distanceValueImage, northPoint);
					break;
				case DetailModeBitmaps.South:
					distanceValueImage = BaseUIControlFactory.Instance.UISettings.GetDetailTextLable(deltaNorthText);
					northPoint = this.GetDetailModeDistancePoint(detailModeBitmapModesPos, detailModeBitmapModeSize, DetailModeBitmaps.South, distanceValueImage.Size, drawer);
					distanceValueImage.Draw(drawer.GetDrawingSurface(), northPoint.X, northPoint.Y);
					this.DrawBlackRect(drawer, distanceValueImage, northPoint);
					break;
				case DetailModeBitmaps.SouthWest:
					distanceValueImage = BaseUIControlFactory.Instance.UISettings.GetDetailTextLable(deltaNorthText);
					northPoint = this.GetDetailModeDistancePoint(detailModeBitmapModesPos, detailModeBitmapModeSize, DetailModeBitmaps.South, distanceValueImage.Size, drawer);
					distanceValueImage.Draw(drawer.GetDrawingSurface(), northPoint.X, northPoint.Y);
					this.DrawBlackRect(drawer, distanceValueImage, northPoint);
					distanceImage = BaseUIControlFactory.Instance.UISettings.GetDetailTextLable(deltaEastText);
					eastPoint = this.GetDetailModeDistancePoint(detailModeBitmapModesPos, detailModeBitmapModeSize, DetailModeBitmaps.West, distanceImage.Size, drawer);
					distanceImage.Draw(drawer.GetDrawingSurface(), eastPoint.X, eastPoint.Y);
					this.DrawBlackRect(drawer, distanceImage, eastPoint);
					break;
				case DetailModeBitmaps.West:
					distanceImage = BaseUIControlFactory.Instance.UISettings.GetDetailTextLable(deltaEastText);
					eastPoint = this.GetDetailModeDistancePoint(detailModeBitmapModesPos, detailModeBitmapModeSize, DetailModeBitmaps.West, distanceImage.Size, drawer);
					distanceImage.Draw(drawer.GetDrawingSurface(), eastPoint.X, eastPoint.Y);
					this.DrawBlackRect(drawer, distanceImage, eastPoint);
					break;
				case DetailModeBitmaps.NorthWest:
					distanceImage = BaseUIControlFactory.Instance.UISettings.GetDetailTextLable(deltaEastText);
					eastPoint = this.GetDetailModeDistancePoint(detailModeBitmapModesPos, detailModeBitmapModeSize, DetailModeBitmaps.West, distanceImage.Size, drawer);
					distanceImage.Draw(drawer.GetDrawingSurface(), eastPoint.X, eastPoint.Y);
					this.DrawBlackRect(drawer, distanceImage, eastPoint);
					distanceValueImage = BaseUIControlFactory.Instance.UISettings.GetDetailTextLable(deltaNorthText);
					northPoint = this.GetDetailModeDistancePoint(detailModeBitmapModesPos, detailModeBitmapModeSize, DetailModeBitmaps.North, distanceValueImage.Size, drawer);
					distanceValueImage.Draw(drawer.GetDrawingSurface(), northPoint.X, northPoint.Y);
					this.DrawBlackRect(drawer, distanceValueImage, northPoint);
					break;
				// Any other value draws no labels.
				default:
					break;
			}
		}

		private void DrawBlackRect(IGCMapGraphicDrawer drawer, NLSmartBitmap displayImage, Point bmpPoint)
		{
			// A bitmap without an image is skipped, so it gets no repaint of its strings.
			if (!displayImage.HasImage)
			{
				return;
			}

			NLSmartBitmapStringInfo[] strings = displayImage.Strings;
			for (int num = 0; num < strings.Length; num++)
			{
				NLSmartBitmapStringInfo stringInfo = strings[num];
				float num2 = bmpPoint.X;
				float num3 = bmpPoint.Y;
				float width = stringInfo.Rectangle.Width;
				float height = stringInfo.Rectangle.Height;
				// Each string's rectangle keeps only its width and height. Its position is the
				// label's top-left point, so offsets inside the bitmap are not applied.
				RectangleF rectangleF = new RectangleF(num2, num3, width, height);
				using (StringFormat stringFormat = new StringFormat())
				{
					stringFormat.Alignment = stringInfo.AlignmentType;
					stringFormat.LineAlignment = stringInfo.LineAlignmentType;
					Font cachedBitmapTextFont = BaseUIControlFactory.Instance.UISettings.GetCachedBitmapTextFont(stringInfo.FontSize);
					string text = stringInfo.StringValue.ToString();
					Rectangle logicalBounds = CFString.ToRectange(rectangleF);
					// WrapText may change both the text and, through ref, the bounds. The
					// alignment steps below compare those bounds with the original rectangle.
					text = CFString.WrapText(drawer.GetDrawingSurface(), text, cachedBitmapTextFont, ref logicalBounds, stringFormat);
					CFString.MeasureString(drawer.GetDrawingSurface(), false, cachedBitmapTextFont, text, logicalBounds, true);
					// Far alignment becomes a rectangle bottom-aligned to the wrapped height and
					// drawn Near. For example, a rectangle 30 high at Y 100 with 18-high text
					// moves to Y 112 with height 18.
					if (stringFormat.LineAlignment == StringAlignment.Far)
					{
						if (rectangleF.Height > (float)logicalBounds.Height)
						{
							rectangleF.Y = rectangleF.Bottom - (float)logicalBounds.Height;
							rectangleF.Height = logicalBounds.Height;
						}

						stringFormat.LineAlignment = StringAlignment.Near;
					}

					// Centred text gets the same shrink-and-Near step, but only when it contains
					// the resource string keyed StrWOTemporatilySuspended. The text is placed half
					// the spare height down: with a 30-high rectangle and 18 of text, Y moves down
					// 6.
					if (text.Contains(Resource.GetString("StrWOTemporatilySuspended")) && stringFormat.LineAlignment == StringAlignment.Center)
					{
						if (rectangleF.Height > (float)logicalBounds.Height)
						{
							rectangleF.Y += (rectangleF.Height - logicalBounds.Height) / 2f;
							rectangleF.Height = logicalBounds.Height;
						}

						stringFormat.LineAlignment = StringAlignment.Near;
					}

					// Every string is painted with UISettings.BlackBrush.
					drawer.GetDrawingSurface().DrawString(text, cachedBitmapTextFont, BaseUIControlFactory.Instance.UISettings.BlackBrush, rectangleF, stringFormat);
				}
			}
		}

		private Point GetDetailModeDistancePoint(Point detailModePoint, Size detailSize, DetailModeBitmaps detailFillImage, Size bmpSize, IGCMapGraphicDrawer drawer)
		{
			Point point = default;
			// Each slot is positioned relative to the arrow's centre. North puts the label below
			// the arrow, South above it, East to the left and West to the right, each with a gap
			// of a quarter label height. For example, North with a 60-high arrow, a 40x20 label
			// and a centre of (320, 170) gives X = 320 - 20 = 300 and Y = 170 + 30 + 5 = 205.
			switch (detailFillImage)
			{
				case DetailModeBitmaps.North:
					point.X = detailModePoint.X - bmpSize.Width / 2;
					point.Y = detailModePoint.Y + (detailSize.Height / 2) + bmpSize.Height / 4;
					break;
				case DetailModeBitmaps.East:
					point.X = detailModePoint.X - detailSize.Width / 2 - (bmpSize.Width + (bmpSize.Height / 4));
					point.Y = detailModePoint.Y - bmpSize.Height / 2;
					break;
				case DetailModeBitmaps.South:
					point.X = detailModePoint.X - bmpSize.Width / 2;
					point.Y = detailModePoint.Y - (detailSize.Height / 2) - (bmpSize.Height + bmpSize.Height / 4);
					break;
				case DetailModeBitmaps.West:
					point.X = detailModePoint.X + (detailSize.Width / 2) + bmpSize.Height / 4;
					point.Y = detailModePoint.Y - bmpSize.Height / 2;
					break;
				// Any other slot returns (0, 0) without the buffer shift.
				default:
					return point;
			}

			// This is the same shift as in DrawDetailMode, so the arrow and the labels share one
			// coordinate space.
			point.X = point.X - drawer.GetTransformer().GetBufferDeviceX() + drawer.GetOffsetX();
			point.Y = point.Y - drawer.GetTransformer().GetBufferDeviceY() + drawer.GetOffsetY();
			return point;
		}

		/// <summary>
		/// Returns directions to be displayed based on delta distance.
		/// If delta east distance is zero then only north or south direction will be displayed.
		/// If delta north distance is zero then only east or west direction will be displayed.
		/// The directions are reversed for south azimuth grids and for total station guidance.
		/// </summary>
		/// <param name="detailModeImage">Direction enum</param>
		/// <param name="deltaEast">Delta distance along easting.</param>
		/// <param name="deltaNorth">Delta distance along northing.</param>
		/// <returns>Always true.</returns>
		private bool GetDetailModeDirection(out DetailModeBitmaps detailModeImage, out double deltaEast, out double deltaNorth)
		{
			// West is the value left in place if the delta computation reports failure.
			detailModeImage = DetailModeBitmaps.West;
			if (this.GetUserDeltaDistance(out deltaEast, out deltaNorth) == false)
			{
				return true;
			}

			// reverse flips both axes of the chosen arrow. It is set when the grid coordinate
			// setting is 2, or when an instrument is present and the guide type is valid and not
			// 2.
			bool reverse = OpenWOWorkflowArgs.GridCoord.IntValue == 2
				|| (this.haveInstLocation == true
					&& ((Param)MapOptionArgs.StakeoutGuideType).IsValid == true
					&& MapOptionArgs.StakeoutGuideType.IntValue != 2);
			bool eastZero = NLMath.IsZeroDistance(deltaEast);
			bool northZero = NLMath.IsZeroDistance(deltaNorth);

			// Without reverse, the east/west part of the arrow is opposite in sign to deltaEast,
			// and the north/south part follows deltaNorth. Positive east and north therefore give
			// NorthWest. If one delta counts as zero under NLMath.IsZeroDistance and the other
			// does not, the arrow reduces to a cardinal direction; if both are zero, the diagonal
			// stays. For example, deltaEast 0 and deltaNorth -1.5 with no reverse reach the second
			// block as SouthWest, then become South.
			if (deltaEast >= 0d && deltaNorth >= 0d)
			{
				detailModeImage = reverse ? DetailModeBitmaps.SouthEast : DetailModeBitmaps.NorthWest;
				if (eastZero == true && northZero == false)
				{
					detailModeImage = reverse ? DetailModeBitmaps.South : DetailModeBitmaps.North;
				}
				else if (eastZero == false && northZero == true)
				{
					detailModeImage = reverse ? DetailModeBitmaps.East : DetailModeBitmaps.West;
				}

				return true;
			}

			if (deltaEast >= 0d && deltaNorth < 0d)
			{
				detailModeImage = reverse ? DetailModeBitmaps.NorthEast : DetailModeBitmaps.SouthWest;
				if (eastZero == true && northZero == false)
				{
					detailModeImage = reverse ? DetailModeBitmaps.North : DetailModeBitmaps.South;
				}
				else if (eastZero == false && northZero == true)
				{
					detailModeImage = reverse ? DetailModeBitmaps.East : DetailModeBitmaps.West;
				}

				return true;
			}

			if (deltaEast < 0d && deltaNorth >= 0d)
			{
				detailModeImage = reverse ? DetailModeBitmaps.SouthWest : DetailModeBitmaps.NorthEast;
				if (eastZero == true && northZero == false)
				{
					detailModeImage = reverse ? DetailModeBitmaps.South : DetailModeBitmaps.North;
				}
				else if (eastZero == false && northZero == true)
				{
					detailModeImage = reverse ? DetailModeBitmaps.West : DetailModeBitmaps.East;
				}

				return true;
			}

			// This is the remaining case, with both deltas negative.
			detailModeImage = reverse ? DetailModeBitmaps.NorthWest : DetailModeBitmaps.SouthEast;
			if (eastZero == true && northZero == false)
			{
				detailModeImage = reverse ? DetailModeBitmaps.North : DetailModeBitmaps.South;
			}
			else if (eastZero == false && northZero == true)
			{
				detailModeImage = reverse ? DetailModeBitmaps.West : DetailModeBitmaps.East;
			}

			return true;
		}

		/// <summary>
		/// Gets delta northing and easting distance shown in detail mode.
		/// </summary>
		/// <param name="deltaEast">Distance along easting.</param>
		/// <param name="deltaNorth">Distance along northing.</param>
		/// <returns>Always true.</returns>
		private bool GetUserDeltaDistance(out double deltaEast, out double deltaNorth)
		{
			NLLocation target = default;
			// Both deltas start at the sentinel, and the sign flips below are skipped while a
			// value still holds it.
			deltaEast = -9.99E+27;
			deltaNorth = -9.99E+27;
			// The geometric path is used when there is no instrument, or when the guide type is 2
			// even with an instrument. Otherwise the instrument path below is taken.
			if (this.haveInstLocation == false ||
				(((Param)MapOptionArgs.StakeoutGuideType).IsValid == true && MapOptionArgs.StakeoutGuideType.IntValue == 2))
			{
				NLLocation xLocation;
				// Intersects the line through the user along the heading with the perpendicular
				// line through the target. deltaNorth is the distance from the user to that
				// intersection along the heading, and deltaEast is the distance from the
				// intersection to the target. Both are therefore measured relative to the heading,
				// not to grid north.
				NLMath.LineXLine(this.UserLocation, this.angle, this.bTargetLocation, NLMath.Mod2PI(this.angle + (Math.PI / 2)), out xLocation);
				deltaNorth = this.UserLocation.Inverse(xLocation);
				deltaEast = xLocation.Inverse(this.bTargetLocation);

				// A point 1000 units along the heading forms the line tested by GetSideOfLine. A
				// Left result negates deltaEast.
				target = this.UserLocation.Traverse2D(this.angle, 1000d);

				if (deltaEast != -9.99E+27 && NLMath.GetSideOfLine(this.bTargetLocation, target, this.UserLocation) == NLMath.SideType.Left)
				{
					deltaEast = -deltaEast;
				}

				// A point 1000 units along the perpendicular forms the second line, and a Left
				// result negates deltaNorth.
				target = this.UserLocation.Traverse2D(NLMath.Mod2PI(this.angle + (Math.PI / 2)), 1000d);

				if (deltaNorth != -9.99E+27 && NLMath.GetSideOfLine(this.bTargetLocation, this.UserLocation, target) == NLMath.SideType.Left)
				{
					deltaNorth = -deltaNorth;
				}
			}
			else
			{
				// With an instrument, ComputeDownAndOut uses the user, instrument and target
				// locations. Its north component is then negated unless it still holds the
				// sentinel.
				NLMath.ComputeDownAndOut(this.bUserLocation, this.bInstLocation, this.bTargetLocation, out deltaNorth, out deltaEast);
				if (deltaNorth != -9.99E+27)
				{
					deltaNorth = -deltaNorth;
				}
			}

			return true;
		}
	}
}
