/*
 * Defines three status-bar items, all derived from VGAStatusbarItem, that each show an icon picked
 * from an enum value passed to the constructor. Each class pairs a nested bitmap-type class with a
 * static GetImageType. The nested class has static instances that serve as keys, and its
 * CreateStatusBarBitmap turns a key into a scaled bitmap. GetImageType maps the enum value to a
 * key and runs inside the base-constructor call, before the instance exists. The check-measurement
 * item also stores its current type and swaps its picture when that type changes. Each
 * IGCUIControl member is an explicit implementation that forwards to the inherited control member
 * of the same name.
 */
using System.Drawing;
using System.Windows.Forms;
using Brimeto.SCS900.Map;
using Brimeto.SCS900.Resources;
using Brimeto.Notelib;
using Brimeto.SCS900.TestHarness;
using Brimeto.SCS900.Testing.API;
using Brimeto.SCS900;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// Status-bar item whose icon reflects a road stakeout type; the type is fixed at construction
	/// because this class exposes no way to change it.
	/// </summary>
	public class VGAStatusBarStakeRoadTypeItem : Brimeto.SCS900.UI.VGA.VGAStatusbarItem, IGCUIControl, IGCStatusBarItem, IGCStatusBarMeasurePointItem
	{
		/// <summary>
		/// GetImageType must be static because it is evaluated in the base initializer; for
		/// example, RoadStakeoutType.catchpoint becomes StakeoutRoadwayCatchPoint before the base
		/// constructor receives it.
		/// </summary>
		public VGAStatusBarStakeRoadTypeItem(RoadStakeoutType roadStakeoutType)
			:base(GetImageType(roadStakeoutType))
		{
		}

		/// <summary>
		/// The three instances carry no data of their own, so each one is told apart only by
		/// reference identity, and CreateStatusBarBitmap matches on that identity.
		/// </summary>
		public class StatusBarStakeRoadBitmapTypes : VGAStatusbarItem.StatusBarBitmapType
		{
			public static readonly StatusBarStakeRoadBitmapTypes StakeoutRoadwayFeature = new StatusBarStakeRoadBitmapTypes();
			public static readonly StatusBarStakeRoadBitmapTypes StakeoutRoadwayCatchPoint = new StatusBarStakeRoadBitmapTypes();
			public static readonly StatusBarStakeRoadBitmapTypes StakeoutRoadwayLocation = new StatusBarStakeRoadBitmapTypes();
			
			/// <summary>
			/// Checks the key against each static instance by reference and returns the matching
			/// stakeout bitmap, passed through GUISettings.ScaleStatusBarItemBitmap with false as
			/// its second argument.
			/// </summary>
			protected internal override NLSmartBitmap CreateStatusBarBitmap(StatusBarBitmapType bitmapType)
			{
				if (bitmapType == StakeoutRoadwayFeature)
					return GUISettings.ScaleStatusBarItemBitmap(SCS900Bitmaps.StakeoutRoadwayFeature, false);

				if (bitmapType == StakeoutRoadwayCatchPoint)
					return GUISettings.ScaleStatusBarItemBitmap(SCS900Bitmaps.StakeoutRoadwayCatchPoint, false);

				if(bitmapType == StakeoutRoadwayLocation)
					return GUISettings.ScaleStatusBarItemBitmap(SCS900Bitmaps.StakeoutRoadwayLocation, false);

				// A key that is not one of this class's three instances gets null rather than a
				// bitmap.
				return null;
			}
		}
		/// <summary>
		/// Only feature and catchpoint have their own cases; every other RoadStakeoutType value
		/// falls to the default and shows the location icon.
		/// </summary>
		protected static StatusBarStakeRoadBitmapTypes GetImageType(RoadStakeoutType roadStakeoutType)
		{
            switch (roadStakeoutType)
			{
                case RoadStakeoutType.feature:
					return StatusBarStakeRoadBitmapTypes.StakeoutRoadwayFeature;
                case RoadStakeoutType.catchpoint:
					return StatusBarStakeRoadBitmapTypes.StakeoutRoadwayCatchPoint;
				default:
					return StatusBarStakeRoadBitmapTypes.StakeoutRoadwayLocation;
			}
		}
		/// <summary>
		/// Public and mutable; GetItemType reads it on each call, so assigning it after
		/// construction changes what the item reports.
		/// </summary>
		public StatusItemType m_StatusItemType = StatusItemType.StatusItemDynamic;
		
		public override StatusItemType GetItemType()
		{
			return m_StatusItemType;
		}

		/// <summary>
		/// Computed on every read through StringLookup.Decrypt; the value is not cached.
		/// </summary>
		internal override string AutomationLabel
		{
			get 
			{
				return StringLookup.Decrypt("", 57900);
			}
		}

		#region "IGCUIControl Members"
		/// <summary>
		/// Explicit interface members are reachable only through an IGCUIControl reference, and
		/// each one reads or writes the inherited control member unchanged.
		/// </summary>
		Point IGCUIControl.Location
		{
			get { return base.Location; }
			set { base.Location = value; }
		}

		Size IGCUIControl.Size
		{
			get { return base.Size; }
			set { base.Size = value; }
		}

		Rectangle IGCUIControl.Bounds
		{
			get { return base.Bounds; }
			set { base.Bounds = value; }
		}

		int IGCUIControl.Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}

		int IGCUIControl.Height
		{
			get { return base.Height; }
			set { base.Height = value; }
		}

		bool IGCUIControl.Visible
		{
			get { return base.Visible; }
			set { base.Visible = value; }
		}

		bool IGCUIControl.Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		bool IGCUIControl.Capture
		{
			get { return base.Capture; }
			set { base.Capture = value; }
		}

		bool IGCUIControl.TabStop
		{
			get{ return base.TabStop; }
			set{ base.TabStop =value; }
		}
 
		int IGCUIControl.TabIndex
		{
			get{ return base.TabIndex; }
			set{ base.TabIndex =value; }
		}
 
		/// <summary>
		/// Read-only here, matching the inherited property, which has no setter.
		/// </summary>
		Rectangle IGCUIControl.ClientRectangle
		{
			get { return base.ClientRectangle; }
		}
 
		/// <summary>
		/// Adding or removing a handler through the interface changes the inherited event directly,
		/// so a handler added through either path can be removed through the other if the same
		/// delegate is passed.
		/// </summary>
		event PaintEventHandler IGCUIControl.Paint
		{
			add    { base.Paint    += value; }
			remove { base.Paint    -= value; }
		}

		event MouseEventHandler IGCUIControl.MouseMove
		{ 
			add    { base.MouseMove+= value; }
			remove { base.MouseMove-= value; }
		}

		event MouseEventHandler IGCUIControl.MouseDown         
		{ 
			add    { base.MouseDown+= value; }
			remove { base.MouseDown-= value; }
		}

		event KeyEventHandler IGCUIControl.KeyDown            
		{
			add    { base.KeyDown  += value; }
			remove { base.KeyDown  -= value; }
		}

		event KeyEventHandler IGCUIControl.KeyUp              
		{ 
			add    { base.KeyUp    += value; }
			remove { base.KeyUp    -= value; }
		}
		#endregion
	}
	
	/// <summary>
	/// Status-bar item whose icon reflects a side-slope stakeout type, built the same way as the
	/// road item but with its own keys and bitmaps.
	/// </summary>
	public class VGAStatusBarStakeTypeItem : VGAStatusbarItem, IGCUIControl, IGCStatusBarItem, IGCStatusBarMeasurePointItem
	{
		public VGAStatusBarStakeTypeItem(StakeoutType stakeoutType)
			:base(GetImageType(stakeoutType))
		{
		}

		public class StatusBarStakeBitmapTypes : VGAStatusbarItem.StatusBarBitmapType
		{
			public static readonly StatusBarStakeBitmapTypes StakeoutSideSlopeRefLine = new StatusBarStakeBitmapTypes();
			public static readonly StatusBarStakeBitmapTypes StakeoutSideSlopeCatchPoint = new StatusBarStakeBitmapTypes();
			public static readonly StatusBarStakeBitmapTypes StakeoutSideSlopeSideSlope = new StatusBarStakeBitmapTypes();
			
			/// <summary>
			/// Same reference match as in the road item, but it returns the side-slope bitmaps and
			/// returns null for any other key.
			/// </summary>
			protected internal override NLSmartBitmap CreateStatusBarBitmap(StatusBarBitmapType bitmapType)
			{
				if (bitmapType == StakeoutSideSlopeRefLine)
					return GUISettings.ScaleStatusBarItemBitmap(SCS900Bitmaps.StakeoutSideSlopeRefLine, false);

				if (bitmapType == StakeoutSideSlopeCatchPoint)
					return GUISettings.ScaleStatusBarItemBitmap(SCS900Bitmaps.StakeoutSideSlopeCatchPoint, false);

				if(bitmapType == StakeoutSideSlopeSideSlope)
					return GUISettings.ScaleStatusBarItemBitmap(SCS900Bitmaps.StakeoutSideSlopeSideSlope, false);

				return null;
			}
		}
		/// <summary>
		/// StakeoutType.feature maps to the reference-line icon; every value other than feature or
		/// catchpoint shows the side-slope icon.
		/// </summary>
		protected static StatusBarStakeBitmapTypes GetImageType(StakeoutType stakeoutType)
		{
			switch (stakeoutType)
			{
                case StakeoutType.feature:
					return StatusBarStakeBitmapTypes.StakeoutSideSlopeRefLine;
                case StakeoutType.catchpoint:
					return StatusBarStakeBitmapTypes.StakeoutSideSlopeCatchPoint;
				default:
					return StatusBarStakeBitmapTypes.StakeoutSideSlopeSideSlope;
			}
		}
		public StatusItemType m_StatusItemType = StatusItemType.StatusItemDynamic;
		
		public override StatusItemType GetItemType()
		{
			return m_StatusItemType;
		}

		/// <summary>
		/// Passes the same arguments to StringLookup.Decrypt as the road item, so both stake items
		/// report the same label.
		/// </summary>
		internal override string AutomationLabel
		{
			get 
			{
				return StringLookup.Decrypt("", 57900);
			}
		}
		#region "IGCUIControl Members"
		/// <summary>
		/// Forwarders identical in behaviour to those of the road item.
		/// </summary>
		Point IGCUIControl.Location
		{
			get { return base.Location; }
			set { base.Location = value; }
		}

		Size IGCUIControl.Size
		{
			get { return base.Size; }
			set { base.Size = value; }
		}

		Rectangle IGCUIControl.Bounds
		{
			get { return base.Bounds; }
			set { base.Bounds = value; }
		}

		int IGCUIControl.Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}

		int IGCUIControl.Height
		{
			get { return base.Height; }
			set { base.Height = value; }
		}

		bool IGCUIControl.Visible
		{
			get { return base.Visible; }
			set { base.Visible = value; }
		}

		bool IGCUIControl.Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		bool IGCUIControl.Capture
		{
			get { return base.Capture; }
			set { base.Capture = value; }
		}

		bool IGCUIControl.TabStop
		{
			get{ return base.TabStop; }
			set{ base.TabStop =value; }
		}
 
		int IGCUIControl.TabIndex
		{
			get{ return base.TabIndex; }
			set{ base.TabIndex =value; }
		}
 
		Rectangle IGCUIControl.ClientRectangle
		{
			get { return base.ClientRectangle; }
		}
 
		event PaintEventHandler IGCUIControl.Paint
		{
			add    { base.Paint    += value; }
			remove { base.Paint    -= value; }
		}

		event MouseEventHandler IGCUIControl.MouseMove
		{ 
			add    { base.MouseMove+= value; }
			remove { base.MouseMove-= value; }
		}

		event MouseEventHandler IGCUIControl.MouseDown         
		{ 
			add    { base.MouseDown+= value; }
			remove { base.MouseDown-= value; }
		}

		event KeyEventHandler IGCUIControl.KeyDown            
		{
			add    { base.KeyDown  += value; }
			remove { base.KeyDown  -= value; }
		}

		event KeyEventHandler IGCUIControl.KeyUp              
		{ 
			add    { base.KeyUp    += value; }
			remove { base.KeyUp    -= value; }
		}
		#endregion
	}

	/// <summary>
	/// Status-bar item for a check-measurement type; unlike the two stake items, its type and icon
	/// can change after construction.
	/// </summary>
	public class VGAStatusBarCheckMeasurementTypeItem : VGAStatusbarItem, IGCUIControl, IGCStatusBarItem, IGCCheckMeasurementTypeItem
	{
		/// <summary>
		/// Holds the type currently shown; the MeasurementType setter keeps it in step with the
		/// picture.
		/// </summary>
		CheckMeasurementType m_CheckType;

		/// <summary>
		/// The base constructor has already set the initial picture from checkType, so this line
		/// only records the value for later comparison in the setter.
		/// </summary>
		public VGAStatusBarCheckMeasurementTypeItem(CheckMeasurementType checkType)
			:base(GetImageType(checkType))
		{
			m_CheckType = checkType;
		}

		public class StatusBarCheckMeasurementBitmapTypes : VGAStatusbarItem.StatusBarBitmapType
		{
			public static readonly StatusBarCheckMeasurementBitmapTypes CheckTopOfPipe = new StatusBarCheckMeasurementBitmapTypes();
			public static readonly StatusBarCheckMeasurementBitmapTypes CheckInvertLocation = new StatusBarCheckMeasurementBitmapTypes();
			public static readonly StatusBarCheckMeasurementBitmapTypes CheckTopOfBell = new StatusBarCheckMeasurementBitmapTypes();
			
			/// <summary>
			/// Maps each check key to its pipe, invert or bell status bitmap, scaled the same way
			/// as the stake items; any other key gets null.
			/// </summary>
			protected internal override NLSmartBitmap CreateStatusBarBitmap(StatusBarBitmapType bitmapType)
			{
				if (bitmapType == CheckTopOfPipe)
					return GUISettings.ScaleStatusBarItemBitmap(SCS900Bitmaps.TopOfPipe_Status, false);
								
				if (bitmapType == CheckInvertLocation)
					return GUISettings.ScaleStatusBarItemBitmap(SCS900Bitmaps.PipeInvert_Status, false);				

				if (bitmapType == CheckTopOfBell)
					return GUISettings.ScaleStatusBarItemBitmap(SCS900Bitmaps.TopOfBell_Status, false);
								
				return null;
			}
		}
		/// <summary>
		/// TBMCheckAsBuiltPipe shows the invert icon and ProfileTBC shows the top-of-bell icon;
		/// every other CheckMeasurementType value shows the top-of-pipe icon.
		/// </summary>
		protected static StatusBarCheckMeasurementBitmapTypes GetImageType(CheckMeasurementType checkType)
		{
			switch (checkType)
			{
				case CheckMeasurementType.TBMCheckAsBuiltPipe:
					return StatusBarCheckMeasurementBitmapTypes.CheckInvertLocation;
				
				case CheckMeasurementType.ProfileTBC:
					return StatusBarCheckMeasurementBitmapTypes.CheckTopOfBell;
								
				default:
					return StatusBarCheckMeasurementBitmapTypes.CheckTopOfPipe;
			}
		}

		/// <summary>
		/// Setting the current value does nothing. For example, changing ProfileTBC to
		/// TBMCheckAsBuiltPipe stores the new value, maps it to CheckInvertLocation, fetches that
		/// bitmap through GetStatusBarBitmap and hands it to SetPicture with false. Switching
		/// between two values that share the top-of-pipe icon still calls SetPicture.
		/// </summary>
		public CheckMeasurementType MeasurementType
		{	
			get { return m_CheckType;}
			set 
			{ 
				if (m_CheckType != value)
				{
					m_CheckType = value;
					SetPicture(GetStatusBarBitmap(GetImageType(value)), false);
				}
			}
		}

		/// <summary>
		/// Public and mutable like its counterparts; GetItemType returns whatever value it holds at
		/// the time of the call.
		/// </summary>
		public StatusItemType m_StatusItemType = StatusItemType.StatusItemDynamic;
		
		public override StatusItemType GetItemType()
		{
			return m_StatusItemType;
		}

		/// <summary>
		/// Uses a different Decrypt argument from the two stake items, so this item's label differs
		/// from theirs.
		/// </summary>
		internal override string AutomationLabel
		{
			get 
			{
				return StringLookup.Decrypt("", 61929);
			}
		}
		#region "IGCUIControl Members"
		/// <summary>
		/// Forwarders identical in behaviour to those of the stake items.
		/// </summary>
		Point IGCUIControl.Location
		{
			get { return base.Location; }
			set { base.Location = value; }
		}

		Size IGCUIControl.Size
		{
			get { return base.Size; }
			set { base.Size = value; }
		}

		Rectangle IGCUIControl.Bounds
		{
			get { return base.Bounds; }
			set { base.Bounds = value; }
		}

		int IGCUIControl.Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}

		int IGCUIControl.Height
		{
			get { return base.Height; }
			set { base.Height = value; }
		}

		bool IGCUIControl.Visible
		{
			get { return base.Visible; }
			set { base.Visible = value; }
		}

		bool IGCUIControl.Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		bool IGCUIControl.Capture
		{
			get { return base.Capture; }
			set { base.Capture = value; }
		}

		bool IGCUIControl.TabStop
		{
			get{ return base.TabStop; }
			set{ base.TabStop =value; }
		}
 
		int IGCUIControl.TabIndex
		{
			get{ return base.TabIndex; }
			set{ base.TabIndex =value; }
		}
 
		Rectangle IGCUIControl.ClientRectangle
		{
			get { return base.ClientRectangle; }
		}
 
		/// <summary>
		/// Event forwarding works as in the other items; removal needs the same delegate that was
		/// added.
		/// </summary>
		event PaintEventHandler IGCUIControl.Paint
		{
			add    { base.Paint    += value; }
			remove { base.Paint    -= value; }
		}

		event MouseEventHandler IGCUIControl.MouseMove
		{ 
			add    { base.MouseMove+= value; }
			remove { base.MouseMove-= value; }
		}

		event MouseEventHandler IGCUIControl.MouseDown         
		{ 
			add    { base.MouseDown+= value; }
			remove { base.MouseDown-= value; }
		}

		event KeyEventHandler IGCUIControl.KeyDown            
		{
			add    { base.KeyDown  += value; }
			remove { base.KeyDown  -= value; }
		}

		event KeyEventHandler IGCUIControl.KeyUp              
		{ 
			add    { base.KeyUp    += value; }
			remove { base.KeyUp    -= value; }
		}
		#endregion
	}
}
