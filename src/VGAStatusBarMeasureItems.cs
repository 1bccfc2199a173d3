using System;
using System.Windows.Forms;
using System.Drawing;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
	#region Measure Items

	/// <summary>
	/// Represents a Measure Status Bar Item
	/// </summary>
	public abstract class VGAStatusBarMeasureItem : VGAStatusbarItem
	{
		/// <summary>
		/// Defines all Status Bar Bitmap types that a Status Bar Measure Item can represent
		/// </summary>
		public class StatusBarMeasureSPointBitmapTypes : StatusBarBitmapType
		{
			/// <summary>
			/// Measure point.
			/// </summary>
			public static readonly StatusBarMeasureSPointBitmapTypes MeasurePT = new StatusBarMeasureSPointBitmapTypes();

			/// <summary>
			/// Creates the status bar bitmap from the bitmap type.
			/// </summary>
			/// <param name="bitmapType">Bitmap type. For example, MeasurePtBitmap, MeasureSN</param>
			/// <returns>Bitmap for the status bar ite,</returns>
			protected internal override NLSmartBitmap CreateStatusBarBitmap(StatusBarBitmapType bitmapType)
			{
				// Only MeasurePT is recognised, and any other type yields null. Every class that
				// derives from VGAStatusBarMeasureItem without choosing another type shares this
				// one icon.
				if (bitmapType == MeasurePT)
					return GUISettings.ScaleStatusBarItemBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.MeasurePT, false);

				return null;
			}
		}

		#region Construction 

		/// <summary>
		/// Constructor for Status Bar Measure Class
		/// </summary>
		public VGAStatusBarMeasureItem()
			: base(StatusBarMeasureSPointBitmapTypes.MeasurePT)
		{
		}

		#endregion

	}//class VGAStatusBarMeasureItem


	/// <summary>
	/// Represents a Measure Status Bar Item
	/// </summary>
	public class VGAStatusBarMeasureSPointItem : VGAStatusBarMeasureItem, IGCUIControl, IGCStatusBarMeasurePointItem
	{
		/// <summary>
		/// Gets the automation label.
		/// </summary>
		internal override string AutomationLabel
		{
			// Same lookup arguments as the stake items and the other measure items. The random and
			// fixed stakeout item is the one in this file with a key of its own.
			get { return StringLookup.Decrypt("", 57900); }
		}

		#region Construction 

		/// <summary>
		/// Constructor for Status Bar Measure Class
		/// </summary>
		public VGAStatusBarMeasureSPointItem()
		{
		}
		#endregion Construction 

		/// <summary>
		/// Both subclasses of VGAStatusBarMeasureItem report MeasurePt, so code that branches on
		/// GetItemType cannot tell them apart.
		/// </summary>
		public override StatusItemType GetItemType()
		{
			return StatusItemType.MeasurePt;
		}

		#region IGCUIControl Implementation

		// do not remove - we need this property because parent has this property as read-only
		Point IGCUIControl.Location
		{
			// These members can be reached only through an IGCUIControl reference. Code holding
			// the concrete class type goes straight to the inherited Control members.
			get { return base.Location; }
			set { base.Location = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		Size IGCUIControl.Size
		{
			get { return base.Size; }
			set { base.Size = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		Rectangle IGCUIControl.Bounds
		{
			get { return base.Bounds; }
			set { base.Bounds = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		int IGCUIControl.Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		int IGCUIControl.Height
		{
			get { return base.Height; }
			set { base.Height = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		bool IGCUIControl.Visible
		{
			get { return base.Visible; }
			set { base.Visible = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		bool IGCUIControl.Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		bool IGCUIControl.Capture
		{
			get { return base.Capture; }
			set { base.Capture = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		bool IGCUIControl.TabStop
		{
			get { return base.TabStop; }
			set { base.TabStop = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		int IGCUIControl.TabIndex
		{
			get { return base.TabIndex; }
			set { base.TabIndex = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		Rectangle IGCUIControl.ClientRectangle
		{
			// The interface exposes this as read-only, so there is no setter to forward.
			get { return base.ClientRectangle; }
		}


		// do not remove - we need this property because parent has this property as read-only
		event PaintEventHandler IGCUIControl.Paint
		{
			// Adding through the interface or directly on the control reaches the same Paint
			// event. A handler added by either path can therefore be removed by either path.
			add { base.Paint += value; }
			remove { base.Paint -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event MouseEventHandler IGCUIControl.MouseMove
		{
			add { base.MouseMove += value; }
			remove { base.MouseMove -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event MouseEventHandler IGCUIControl.MouseDown
		{
			add { base.MouseDown += value; }
			remove { base.MouseDown -= value; }
		}


		// do not remove - we need this property because parent has this property as read-only
		event KeyEventHandler IGCUIControl.KeyDown
		{
			// Key handlers attach to the control's own KeyDown event, so they fire only when the
			// control raises it.
			add { base.KeyDown += value; }
			remove { base.KeyDown -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event KeyEventHandler IGCUIControl.KeyUp
		{
			add { base.KeyUp += value; }
			remove { base.KeyUp -= value; }
		}

		#endregion
	}//class VGAStatusBarMeasureSPointItem

	#endregion Measure Items

	#region Change Stake Line

	/// <summary>
	/// Represents a Measure Status Bar Item
	/// </summary>
	public class VGAChangeStakeLineMethodStatusItem : VGAStatusBarMeasureItem, IGCUIControl, IGCStatusBarMeasurePointItem
	{
		/// <summary>
		/// Gets the automation label.
		/// </summary>
		internal override string AutomationLabel
		{
			// Same lookup arguments as the measure point item.
			get { return StringLookup.Decrypt("", 57900); }
		}

		#region Construction 

		/// <summary>
		/// Constructor for Status Bar Measure Class
		/// </summary>
		public VGAChangeStakeLineMethodStatusItem()
		{
		}
		#endregion Construction 

		/// <summary>
		/// Reports MeasurePt as well, so item type checks treat this stake line item like the
		/// measure point items. The icon also comes unchanged from VGAStatusBarMeasureItem.
		/// </summary>
		public override StatusItemType GetItemType()
		{
			return StatusItemType.MeasurePt;
		}

		#region IGCUIControl Implementation

		// do not remove - we need this property because parent has this property as read-only
		Point IGCUIControl.Location
		{
			// Explicit forwarders, identical to those in the measure point item. A change in one
			// class usually has to be repeated in each sibling.
			get { return base.Location; }
			set { base.Location = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		Size IGCUIControl.Size
		{
			get { return base.Size; }
			set { base.Size = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		Rectangle IGCUIControl.Bounds
		{
			get { return base.Bounds; }
			set { base.Bounds = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		int IGCUIControl.Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		int IGCUIControl.Height
		{
			get { return base.Height; }
			set { base.Height = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		bool IGCUIControl.Visible
		{
			get { return base.Visible; }
			set { base.Visible = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		bool IGCUIControl.Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		bool IGCUIControl.Capture
		{
			get { return base.Capture; }
			set { base.Capture = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		bool IGCUIControl.TabStop
		{
			get { return base.TabStop; }
			set { base.TabStop = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		int IGCUIControl.TabIndex
		{
			get { return base.TabIndex; }
			set { base.TabIndex = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		Rectangle IGCUIControl.ClientRectangle
		{
			// Read-only in the interface, so only a getter is forwarded.
			get { return base.ClientRectangle; }
		}


		// do not remove - we need this property because parent has this property as read-only
		event PaintEventHandler IGCUIControl.Paint
		{
			// The event accessors forward add and remove to the same Control event. Unsubscribing
			// must use the same delegate instance that was added.
			add { base.Paint += value; }
			remove { base.Paint -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event MouseEventHandler IGCUIControl.MouseMove
		{
			add { base.MouseMove += value; }
			remove { base.MouseMove -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event MouseEventHandler IGCUIControl.MouseDown
		{
			add { base.MouseDown += value; }
			remove { base.MouseDown -= value; }
		}


		// do not remove - we need this property because parent has this property as read-only
		event KeyEventHandler IGCUIControl.KeyDown
		{
			add { base.KeyDown += value; }
			remove { base.KeyDown -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event KeyEventHandler IGCUIControl.KeyUp
		{
			add { base.KeyUp += value; }
			remove { base.KeyUp -= value; }
		}

		#endregion
	}//class VGAChangeStakeLineMethodStatusItem

	#endregion Change Stake Line

	#region Stake Point

	/// <summary>
	/// Represents a Random and Fixed Stakeout Point Status Bar Item.
	/// </summary>
	public class VGAStatusBarRandomFixedStakeoutItem : VGAStatusbarItem, IGCUIControl, IGCRandomFixedStakeoutItem
	{
		/// <summary>
		/// Defines all Status Bar Bitmap types that a Status Bar Stakeout Point Item can represent
		/// </summary>
		public class StatusBarRandomFixedStakeoutBitmapTypes : StatusBarBitmapType
		{
			/// <summary>
			/// Fixed stakeout interval bitmap.
			/// </summary>
			public static readonly StatusBarRandomFixedStakeoutBitmapTypes StakeoutFixedInterval = new StatusBarRandomFixedStakeoutBitmapTypes();

			/// <summary>
			/// Random stakeout interval bitmap.
			/// </summary>
			public static readonly StatusBarRandomFixedStakeoutBitmapTypes StakeoutRandomInterval = new StatusBarRandomFixedStakeoutBitmapTypes();

			/// <summary>
			/// Creates the status bar bitmap from the bitmap type.
			/// </summary>
			/// <param name="bitmapType">Bitmap type. For example, MeasurePtBitmap, MeasureSN</param>
			/// <returns>Bitmap for the status bar ite,</returns>
			protected internal override NLSmartBitmap CreateStatusBarBitmap(StatusBarBitmapType bitmapType)
			{
				// Only the fixed and random interval tokens are recognised, and other types yield
				// null. IsRandom is what switches between the two.
				if (bitmapType == StakeoutFixedInterval)
					return GUISettings.ScaleStatusBarItemBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.stakeout_fixedinterval, false);

				if (bitmapType == StakeoutRandomInterval)
					return GUISettings.ScaleStatusBarItemBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.stakeout_randominterval, false);

				return null;
			}
		}
		/// <summary>
		/// Defaults to false, which matches the fixed interval bitmap the constructor installs. No
		/// picture rebuild is needed until IsRandom is first set.
		/// </summary>
		bool isRandom;

		/// <summary>
		/// Gets the automation label.
		/// </summary>
		internal override string AutomationLabel
		{
			// Looked up with a key of its own, unlike the measure items, which share one key.
			get { return StringLookup.Decrypt("", 63337); }
		}

		public override StatusItemType GetItemType()
		{
			// Reports MeasurePt whether the item shows random or fixed intervals.
			return StatusItemType.MeasurePt;
		}

		#region Construction 

		/// <summary>
		/// Constructor for Status Bar Stakeout Class
		/// </summary>
		public VGAStatusBarRandomFixedStakeoutItem()
			: base(StatusBarRandomFixedStakeoutBitmapTypes.StakeoutFixedInterval)
		{
		}
		#endregion   Construction 

		#region IGCRandomFixedStakeoutItem Implementation

		/// <summary>
		/// Gets or sets a value indicating whether this instance is for random stake point.
		/// </summary>
		/// <value>
		///    If true, this instance is for random stake point.
		///    If false, this instance is for fixed interval stake point.
		/// </value>
		public bool IsRandom
		{
			get
			{
				return isRandom;
			}
			set
			{
				isRandom = value;
				// Unlike MeasurementType on the check item, this setter always rebuilds the
				// picture, even when the value has not changed. True selects the random interval
				// icon and false the fixed one.
				NLSmartBitmap bmp = value ? GetStatusBarBitmap(StatusBarRandomFixedStakeoutBitmapTypes.StakeoutRandomInterval) : GetStatusBarBitmap(StatusBarRandomFixedStakeoutBitmapTypes.StakeoutFixedInterval);
				SetPicture(bmp, false);
			}
		}
		#endregion IGCRandomFixedStakeoutItem Implementation

		#region IGCUIControl Implementation

		/// <summary>
		/// Gets or sets the location.
		/// </summary>
		/// <value>
		/// The location.
		/// </value>
		Point IGCUIControl.Location
		{
			// These explicit members are reachable only through IGCUIControl. Each forwards to the
			// inherited Control member.
			get { return base.Location; }
			set { base.Location = value; }
		}

		/// <summary>
		/// Gets or sets the size.
		/// </summary>
		/// <value>
		/// The size.
		/// </value>
		Size IGCUIControl.Size
		{
			get { return base.Size; }
			set { base.Size = value; }
		}

		/// <summary>
		/// Gets or sets the bounds.
		/// </summary>
		/// <value>
		/// The bounds.
		/// </value>
		Rectangle IGCUIControl.Bounds
		{
			get { return base.Bounds; }
			set { base.Bounds = value; }
		}

		/// <summary>
		/// Gets or sets the width.
		/// </summary>
		/// <value>
		/// The width.
		/// </value>
		int IGCUIControl.Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}

		/// <summary>
		/// Gets or sets the height.
		/// </summary>
		/// <value>
		/// The height.
		/// </value>
		int IGCUIControl.Height
		{
			get { return base.Height; }
			set { base.Height = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IGCUIControl"/> is visible.
		/// </summary>
		/// <value>
		/// <c>true</c> if visible; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.Visible
		{
			get { return base.Visible; }
			set { base.Visible = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IGCUIControl"/> is enabled.
		/// </summary>
		/// <value>
		/// <c>true</c> if enabled; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is capture.
		/// </summary>
		/// <value>
		/// <c>true</c> if capture; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.Capture
		{
			get { return base.Capture; }
			set { base.Capture = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [tab stop].
		/// </summary>
		/// <value>
		/// <c>true</c> if [tab stop]; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.TabStop
		{
			get { return base.TabStop; }
			set { base.TabStop = value; }
		}

		/// <summary>
		/// Gets or sets the index of the tab.
		/// </summary>
		/// <value>
		/// The index of the tab.
		/// </value>
		int IGCUIControl.TabIndex
		{
			get { return base.TabIndex; }
			set { base.TabIndex = value; }
		}

		/// <summary>
		/// Gets the client rectangle.
		/// </summary>
		/// <value>
		/// The client rectangle.
		/// </value>
		Rectangle IGCUIControl.ClientRectangle
		{
			get { return base.ClientRectangle; }
		}


		// do not remove - we need this property because parent has this property as read-only
		event PaintEventHandler IGCUIControl.Paint
		{
			// Event subscription forwards to the control's own events, so handlers survive a
			// change of picture made through IsRandom.
			add { base.Paint += value; }
			remove { base.Paint -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event MouseEventHandler IGCUIControl.MouseMove
		{
			add { base.MouseMove += value; }
			remove { base.MouseMove -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event MouseEventHandler IGCUIControl.MouseDown
		{
			add { base.MouseDown += value; }
			remove { base.MouseDown -= value; }
		}


		// do not remove - we need this property because parent has this property as read-only
		event KeyEventHandler IGCUIControl.KeyDown
		{
			add { base.KeyDown += value; }
			remove { base.KeyDown -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event KeyEventHandler IGCUIControl.KeyUp
		{
			add { base.KeyUp += value; }
			remove { base.KeyUp -= value; }
		}

		#endregion
	}//class VGAStatusBarRandomFixedStakeoutItem

	#endregion  Random And Fixed Stakeout

	#region Stake Nonsurface Point

	/// <summary>
	/// Represents a NonSurface Measure Status Bar Item
	/// </summary>
	public class VGAStatusBarMeasureNSPointItem : VGAStatusbarItem, IGCUIControl, IGCStatusBarMeasurePointItem
	{
		/// <summary>
		/// Defines all Status Bar Bitmap types that a Status Bar Measure Item can represent
		/// </summary>
		public class StatusBarMeasureNSPointBitmapTypes : StatusBarBitmapType
		{
			/// <summary>
			/// StakeNSPT bitmap type object.
			/// </summary>
			public static readonly StatusBarMeasureNSPointBitmapTypes MeasureNSPT = new StatusBarMeasureNSPointBitmapTypes();

			/// <summary>
			/// Creates the status bar bitmap from the bitmap type.
			/// </summary>
			/// <param name="bitmapType">Bitmap type. For example, MeasurePtBitmap, MeasureSN</param>
			/// <returns>Bitmap for the status bar ite,</returns>
			protected internal override NLSmartBitmap CreateStatusBarBitmap(StatusBarBitmapType bitmapType)
			{
				// Only MeasureNSPT is recognised, and any other type yields null. This class
				// derives from VGAStatusbarItem directly, so it does not use the shared measure
				// icon.
				if (bitmapType == MeasureNSPT)
					return GUISettings.ScaleStatusBarItemBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.MeasureNSPT, false);

				return null;
			}
		}

		/// <summary>
		/// Gets the automation label.
		/// </summary>
		internal override string AutomationLabel
		{
			// Same lookup arguments as the measure point item.
			get { return StringLookup.Decrypt("", 57900); }
		}

		#region Construction 

		/// <summary>
		/// Constructor for Status Bar Measure NonSurface class
		/// </summary>
		public VGAStatusBarMeasureNSPointItem()
			: base(StatusBarMeasureNSPointBitmapTypes.MeasureNSPT)
		{
		}

		/// <summary>
		/// Gets the type of the item.
		/// </summary>
		/// <returns>the type of the item</returns>
		public override StatusItemType GetItemType()
		{
			// Reports MeasurePt, the same as the surface point item.
			return StatusItemType.MeasurePt;
		}
		#endregion Construction 



		#region IGCUIControl Implementation

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the location.
		/// </summary>
		/// <value>
		/// The location.
		/// </value>
		Point IGCUIControl.Location
		{
			// Explicit forwarders. These members are reached only through an IGCUIControl
			// reference.
			get { return base.Location; }
			set { base.Location = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the size.
		/// </summary>
		/// <value>
		/// The size.
		/// </value>
		Size IGCUIControl.Size
		{
			get { return base.Size; }
			set { base.Size = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the bounds.
		/// </summary>
		/// <value>
		/// The bounds.
		/// </value>
		Rectangle IGCUIControl.Bounds
		{
			get { return base.Bounds; }
			set { base.Bounds = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the width.
		/// </summary>
		/// <value>
		/// The width.
		/// </value>
		int IGCUIControl.Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the height.
		/// </summary>
		/// <value>
		/// The height.
		/// </value>
		int IGCUIControl.Height
		{
			get { return base.Height; }
			set { base.Height = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IGCUIControl"/> is visible.
		/// </summary>
		/// <value>
		/// <c>true</c> if visible; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.Visible
		{
			get { return base.Visible; }
			set { base.Visible = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IGCUIControl"/> is enabled.
		/// </summary>
		/// <value>
		/// <c>true</c> if enabled; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets a value indicating whether this instance is capture.
		/// </summary>
		/// <value>
		/// <c>true</c> if capture; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.Capture
		{
			get { return base.Capture; }
			set { base.Capture = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets a value indicating whether [tab stop].
		/// </summary>
		/// <value>
		/// <c>true</c> if [tab stop]; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.TabStop
		{
			get { return base.TabStop; }
			set { base.TabStop = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the index of the tab.
		/// </summary>
		/// <value>
		/// The index of the tab.
		/// </value>
		int IGCUIControl.TabIndex
		{
			get { return base.TabIndex; }
			set { base.TabIndex = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets the client rectangle.
		/// </summary>
		/// <value>
		/// The client rectangle.
		/// </value>
		Rectangle IGCUIControl.ClientRectangle
		{
			// Read-only in the interface, so only a getter is forwarded.
			get { return base.ClientRectangle; }
		}


		// do not remove - we need this property because parent has this property as read-only
		event PaintEventHandler IGCUIControl.Paint
		{
			add { base.Paint += value; }
			remove { base.Paint -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event MouseEventHandler IGCUIControl.MouseMove
		{
			add { base.MouseMove += value; }
			remove { base.MouseMove -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event MouseEventHandler IGCUIControl.MouseDown
		{
			add { base.MouseDown += value; }
			remove { base.MouseDown -= value; }
		}


		// do not remove - we need this property because parent has this property as read-only
		event KeyEventHandler IGCUIControl.KeyDown
		{
			add { base.KeyDown += value; }
			remove { base.KeyDown -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event KeyEventHandler IGCUIControl.KeyUp
		{
			add { base.KeyUp += value; }
			remove { base.KeyUp -= value; }
		}


		#endregion
	}//VGAStatusBarMeasureNSPointItem
	#endregion Stake Nonsurface Point

	#region Measure Line

	/// <summary>
	/// Represents a Measure Status Bar Item
	/// </summary>
	public class VGAStatusBarMeasureSurfaceLineItem : VGAStatusbarItem, IGCUIControl, IGCStatusBarMeasureLineItem
	{
		/// <summary>
		/// Defines all Status Bar Bitmap types that a Status Bar Measure Item can represent
		/// </summary>
		public class StatusBarMeasureSurfaceLineBitmapTypes : StatusBarBitmapType
		{
			/// <summary>
			/// Measure SL bitmap type object.
			/// </summary>
			public static readonly StatusBarMeasureSurfaceLineBitmapTypes MeasureSL = new StatusBarMeasureSurfaceLineBitmapTypes();

			/// <summary>
			/// Creates the status bar bitmap from the bitmap type.
			/// </summary>
			/// <param name="bitmapType">Bitmap type. For example, MeasurePtBitmap, MeasureSN</param>
			/// <returns>Bitmap for the status bar ite,</returns>
			protected internal override NLSmartBitmap CreateStatusBarBitmap(StatusBarBitmapType bitmapType)
			{
				// Only MeasureSL is recognised, and any other type yields null.
				if (bitmapType == MeasureSL)
					return GUISettings.ScaleStatusBarItemBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.MeasureSL, false);

				return null;
			}
		}

		/// <summary>
		/// Gets the automation label.
		/// </summary>
		internal override string AutomationLabel
		{
			// Same lookup arguments as the point items.
			get { return StringLookup.Decrypt("", 57900); }
		}

		#region Construction 

		/// <summary>
		/// Constructor for Status Bar Measure Class
		/// </summary>
		public VGAStatusBarMeasureSurfaceLineItem()
			: base(StatusBarMeasureSurfaceLineBitmapTypes.MeasureSL)
		{
		}
		#endregion Construction 

		/// <summary>
		/// This line item still reports MeasurePt, so code keyed on GetItemType treats it like the
		/// point items. Only the interface it implements marks it as a line item.
		/// </summary>
		public override StatusItemType GetItemType()
		{
			return StatusItemType.MeasurePt;
		}

		#region IGCUIControl Implementation

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the location.
		/// </summary>
		/// <value>
		/// The location.
		/// </value>
		Point IGCUIControl.Location
		{
			// Explicit forwarders, identical in shape to those of the point items.
			get { return base.Location; }
			set { base.Location = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the size.
		/// </summary>
		/// <value>
		/// The size.
		/// </value>
		Size IGCUIControl.Size
		{
			get { return base.Size; }
			set { base.Size = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the bounds.
		/// </summary>
		/// <value>
		/// The bounds.
		/// </value>
		Rectangle IGCUIControl.Bounds
		{
			get { return base.Bounds; }
			set { base.Bounds = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the width.
		/// </summary>
		/// <value>
		/// The width.
		/// </value>
		int IGCUIControl.Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the height.
		/// </summary>
		/// <value>
		/// The height.
		/// </value>
		int IGCUIControl.Height
		{
			get { return base.Height; }
			set { base.Height = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IGCUIControl"/> is visible.
		/// </summary>
		/// <value>
		/// <c>true</c> if visible; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.Visible
		{
			get { return base.Visible; }
			set { base.Visible = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IGCUIControl"/> is enabled.
		/// </summary>
		/// <value>
		/// <c>true</c> if enabled; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets a value indicating whether this instance is capture.
		/// </summary>
		/// <value>
		/// <c>true</c> if capture; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.Capture
		{
			get { return base.Capture; }
			set { base.Capture = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets a value indicating whether [tab stop].
		/// </summary>
		/// <value>
		/// <c>true</c> if [tab stop]; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.TabStop
		{
			get { return base.TabStop; }
			set { base.TabStop = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the index of the tab.
		/// </summary>
		/// <value>
		/// The index of the tab.
		/// </value>
		int IGCUIControl.TabIndex
		{
			get { return base.TabIndex; }
			set { base.TabIndex = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets the client rectangle.
		/// </summary>
		/// <value>
		/// The client rectangle.
		/// </value>
		Rectangle IGCUIControl.ClientRectangle
		{
			get { return base.ClientRectangle; }
		}


		// do not remove - we need this property because parent has this property as read-only
		event PaintEventHandler IGCUIControl.Paint
		{
			add { base.Paint += value; }
			remove { base.Paint -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event MouseEventHandler IGCUIControl.MouseMove
		{
			add { base.MouseMove += value; }
			remove { base.MouseMove -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event MouseEventHandler IGCUIControl.MouseDown
		{
			add { base.MouseDown += value; }
			remove { base.MouseDown -= value; }
		}


		// do not remove - we need this property because parent has this property as read-only
		event KeyEventHandler IGCUIControl.KeyDown
		{
			add { base.KeyDown += value; }
			remove { base.KeyDown -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event KeyEventHandler IGCUIControl.KeyUp
		{
			add { base.KeyUp += value; }
			remove { base.KeyUp -= value; }
		}

		#endregion
	}//class VGAStatusBarMeasureSurfaceLineItem

	#endregion Measure Line

	#region Measure Non-Surface Line

	/// <summary>
	/// Represents a Measure Status Bar Item
	/// </summary>
	public class VGAStatusBarMeasureNonSurfaceLineItem : VGAStatusbarItem, IGCUIControl, IGCStatusBarMeasureLineItem
	{
		/// <summary>
		/// Defines all Status Bar Bitmap types that a Status Bar Measure Item can represent
		/// </summary>
		public class StatusBarMeasureNonSurfaceLineBitmapTypes : StatusBarBitmapType
		{
			/// <summary>
			/// Measure NSL bitmap type object.
			/// </summary>
			public static readonly StatusBarMeasureNonSurfaceLineBitmapTypes MeasureNSL = new StatusBarMeasureNonSurfaceLineBitmapTypes();

			/// <summary>
			/// Creates the status bar bitmap from the bitmap type.
			/// </summary>
			/// <param name="bitmapType">Bitmap type. For example, MeasurePtBitmap, MeasureSN</param>
			/// <returns>Bitmap for the status bar ite,</returns>
			protected internal override NLSmartBitmap CreateStatusBarBitmap(StatusBarBitmapType bitmapType)
			{
				// Only MeasureNSL is recognised, and any other type yields null.
				if (bitmapType == MeasureNSL)
					return GUISettings.ScaleStatusBarItemBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.MeasureNSL, false);

				return null;
			}
		}

		/// <summary>
		/// Gets the automation label.
		/// </summary>
		internal override string AutomationLabel
		{
			// Same lookup arguments as the surface line item.
			get { return StringLookup.Decrypt("", 57900); }
		}

		#region constructor 

		/// <summary>
		/// Constructor for Status Bar Measure Class
		/// </summary>
		public VGAStatusBarMeasureNonSurfaceLineItem()
			: base(StatusBarMeasureNonSurfaceLineBitmapTypes.MeasureNSL)
		{
		}
		#endregion Construction 

		/// <summary>
		/// Reports MeasurePt like the surface line item, not a separate line type.
		/// </summary>
		public override StatusItemType GetItemType()
		{
			return StatusItemType.MeasurePt;
		}

		#region IGCUIControl Implementation

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the location.
		/// </summary>
		/// <value>
		/// The location.
		/// </value>
		Point IGCUIControl.Location
		{
			// Explicit forwarders, reachable only through IGCUIControl.
			get { return base.Location; }
			set { base.Location = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the size.
		/// </summary>
		/// <value>
		/// The size.
		/// </value>
		Size IGCUIControl.Size
		{
			get { return base.Size; }
			set { base.Size = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the bounds.
		/// </summary>
		/// <value>
		/// The bounds.
		/// </value>
		Rectangle IGCUIControl.Bounds
		{
			get { return base.Bounds; }
			set { base.Bounds = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the width.
		/// </summary>
		/// <value>
		/// The width.
		/// </value>
		int IGCUIControl.Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the height.
		/// </summary>
		/// <value>
		/// The height.
		/// </value>
		int IGCUIControl.Height
		{
			get { return base.Height; }
			set { base.Height = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IGCUIControl"/> is visible.
		/// </summary>
		/// <value>
		/// <c>true</c> if visible; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.Visible
		{
			get { return base.Visible; }
			set { base.Visible = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IGCUIControl"/> is enabled.
		/// </summary>
		/// <value>
		/// <c>true</c> if enabled; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets a value indicating whether this instance is capture.
		/// </summary>
		/// <value>
		/// <c>true</c> if capture; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.Capture
		{
			get { return base.Capture; }
			set { base.Capture = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets a value indicating whether [tab stop].
		/// </summary>
		/// <value>
		/// <c>true</c> if [tab stop]; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.TabStop
		{
			get { return base.TabStop; }
			set { base.TabStop = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the index of the tab.
		/// </summary>
		/// <value>
		/// The index of the tab.
		/// </value>
		int IGCUIControl.TabIndex
		{
			get { return base.TabIndex; }
			set { base.TabIndex = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets the client rectangle.
		/// </summary>
		/// <value>
		/// The client rectangle.
		/// </value>
		Rectangle IGCUIControl.ClientRectangle
		{
			get { return base.ClientRectangle; }
		}


		// do not remove - we need this property because parent has this property as read-only
		event PaintEventHandler IGCUIControl.Paint
		{
			add { base.Paint += value; }
			remove { base.Paint -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event MouseEventHandler IGCUIControl.MouseMove
		{
			add { base.MouseMove += value; }
			remove { base.MouseMove -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event MouseEventHandler IGCUIControl.MouseDown
		{
			add { base.MouseDown += value; }
			remove { base.MouseDown -= value; }
		}


		// do not remove - we need this property because parent has this property as read-only
		event KeyEventHandler IGCUIControl.KeyDown
		{
			add { base.KeyDown += value; }
			remove { base.KeyDown -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event KeyEventHandler IGCUIControl.KeyUp
		{
			add { base.KeyUp += value; }
			remove { base.KeyUp -= value; }
		}

		#endregion
	}//class VGAStatusBarMeasureNonSurfaceLineItem
	#endregion Measure Non-Surface Line

	#region Measure Control Point

	/// <summary>
	/// Represents a Measure Status Bar Item
	/// </summary>
	public class VGAStatusBarMeasureCtrlPtItem : VGAStatusbarItem, IGCUIControl, IGCStatusBarMeasurePointItem
	{
		/// <summary>
		/// Defines all Status Bar Bitmap types that a Status Bar Measure Item can represent
		/// </summary>
		public class StatusBarMeasureCtrlPtBitmapTypes : StatusBarBitmapType
		{
			/// <summary>
			/// measureCtrlPt bitmap type object
			/// </summary>
			public static readonly StatusBarMeasureCtrlPtBitmapTypes MeasureCtrlPt = new StatusBarMeasureCtrlPtBitmapTypes();

			/// <summary>
			/// Creates the status bar bitmap from the bitmap type.
			/// </summary>
			/// <param name="bitmapType">Bitmap type. For example, MeasurePtBitmap, MeasureSN</param>
			/// <returns>Bitmap for the status bar ite,</returns>
			protected internal override NLSmartBitmap CreateStatusBarBitmap(StatusBarBitmapType bitmapType)
			{
				// Only MeasureCtrlPt is recognised, and any other type yields null.
				if (bitmapType == MeasureCtrlPt)
					return GUISettings.ScaleStatusBarItemBitmap(Brimeto.SCS900.Resources.SCS900Bitmaps.measureCtrlPt, false);

				return null;
			}
		}

		/// <summary>
		/// Gets the automation label.
		/// </summary>
		internal override string AutomationLabel
		{
			// Same lookup arguments as the other measure items.
			get { return StringLookup.Decrypt("", 57900); }
		}

		/// <summary>
		/// Public and writable, so callers can change what GetItemType reports. Most other measure
		/// items here return a fixed MeasurePt instead of a field; this one starts at MeasurePt.
		/// </summary>
		public StatusItemType m_StatusItemType = StatusItemType.MeasurePt;

		#region Construction 

		/// <summary>
		/// Constructor for Status Bar Measure Class
		/// </summary>
		public VGAStatusBarMeasureCtrlPtItem()
			: base(StatusBarMeasureCtrlPtBitmapTypes.MeasureCtrlPt)
		{
		}
		#endregion Construction 

		public override StatusItemType GetItemType()
		{
			// Returns whatever the public field currently holds.
			return m_StatusItemType;
		}

		#region IGCUIControl Implementation

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the location.
		/// </summary>
		/// <value>
		/// The location.
		/// </value>
		Point IGCUIControl.Location
		{
			// Explicit forwarders, reachable only through an IGCUIControl reference.
			get { return base.Location; }
			set { base.Location = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the size.
		/// </summary>
		/// <value>
		/// The size.
		/// </value>
		Size IGCUIControl.Size
		{
			get { return base.Size; }
			set { base.Size = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the bounds.
		/// </summary>
		/// <value>
		/// The bounds.
		/// </value>
		Rectangle IGCUIControl.Bounds
		{
			get { return base.Bounds; }
			set { base.Bounds = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the width.
		/// </summary>
		/// <value>
		/// The width.
		/// </value>
		int IGCUIControl.Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the height.
		/// </summary>
		/// <value>
		/// The height.
		/// </value>
		int IGCUIControl.Height
		{
			get { return base.Height; }
			set { base.Height = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IGCUIControl"/> is visible.
		/// </summary>
		/// <value>
		/// <c>true</c> if visible; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.Visible
		{
			get { return base.Visible; }
			set { base.Visible = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IGCUIControl"/> is enabled.
		/// </summary>
		/// <value>
		/// <c>true</c> if enabled; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets a value indicating whether this instance is capture.
		/// </summary>
		/// <value>
		/// <c>true</c> if capture; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.Capture
		{
			get { return base.Capture; }
			set { base.Capture = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets a value indicating whether [tab stop].
		/// </summary>
		/// <value>
		/// <c>true</c> if [tab stop]; otherwise, <c>false</c>.
		/// </value>
		bool IGCUIControl.TabStop
		{
			get { return base.TabStop; }
			set { base.TabStop = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets or sets the index of the tab.
		/// </summary>
		/// <value>
		/// The index of the tab.
		/// </value>
		int IGCUIControl.TabIndex
		{
			get { return base.TabIndex; }
			set { base.TabIndex = value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		/// <summary>
		/// Gets the client rectangle.
		/// </summary>
		/// <value>
		/// The client rectangle.
		/// </value>
		Rectangle IGCUIControl.ClientRectangle
		{
			get { return base.ClientRectangle; }
		}


		// do not remove - we need this property because parent has this property as read-only
		event PaintEventHandler IGCUIControl.Paint
		{
			add { base.Paint += value; }
			remove { base.Paint -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event MouseEventHandler IGCUIControl.MouseMove
		{
			add { base.MouseMove += value; }
			remove { base.MouseMove -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event MouseEventHandler IGCUIControl.MouseDown
		{
			add { base.MouseDown += value; }
			remove { base.MouseDown -= value; }
		}


		// do not remove - we need this property because parent has this property as read-only
		event KeyEventHandler IGCUIControl.KeyDown
		{
			add { base.KeyDown += value; }
			remove { base.KeyDown -= value; }
		}

		// do not remove - we need this property because parent has this property as read-only
		event KeyEventHandler IGCUIControl.KeyUp
		{
			add { base.KeyUp += value; }
			remove { base.KeyUp -= value; }
		}


		#endregion
	}//class VGAStatusBarMeasureCtrlPtItem
	#endregion
}//namespace
