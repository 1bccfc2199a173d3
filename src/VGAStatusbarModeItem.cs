/*
 * Shows the current measuring mode as a status bar picture, with click handlers attached at
 * construction. SetMeasureMode picks one of the nested ModeBitmapTypes instances from the mode and
 * from whether the source is GPS. It passes that instance through GetStatusBarBitmap into
 * SetPicture. The nested type's CreateStatusBarBitmap maps each of those instances to a scaled
 * SCS900Bitmaps image. The IGCUIControl members forward each property and event to the inherited
 * control member of the same name, so the item can be driven through that interface.
 */
using System;
using System.Windows.Forms;
using Brimeto.SCS900.Framework;
using Brimeto.SCS900.Framework.Position;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Data.DataManagement;
using Brimeto.SCS900.Resources.Strings;
using System.Drawing;
using Brimeto.Notelib;
using Brimeto.SCS900.Map;
using Brimeto.SCS900.TestHarness;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Status bar item for the measure mode; besides the status bar base it exposes itself through
    /// IGCUIControl and IGCStatusBarModeItem.
    /// </summary>
    public class VGAStatusbarModeItem : VGAStatusbarItem, IGCUIControl, IGCStatusBarModeItem
    {
        #region Fields

        #endregion

        #region Construction/Initialization

        /// <summary>
        /// The item starts with the Walking bitmap type until SetMeasureMode is first called; a
        /// null onItem is allowed and simply attaches no click handler.
        /// </summary>
        public VGAStatusbarModeItem(StatusItemEventHandler onItem)
            : base(ModeBitmapTypes.Walking)
        {
            if (onItem != null)
            {
                ItemClick += onItem;
            }
        }

        #endregion

        /// <summary>
        /// Only Standing, Vehicle and Walking look at bIsGps, choosing a plain picture for GPS and
        /// a prism variant otherwise; every other handled mode has one picture whatever bIsGps is.
        /// For example, Walking with bIsGps false shows WalkingPrismSelected. A mode value with no
        /// case here falls out of the switch and leaves the current picture unchanged.
        /// </summary>
        public void SetMeasureMode(MEASUREMODE mode, bool bIsGps)
        {
            // Each case passes false as the second SetPicture argument, the same as the other
            // callers in these files.
            switch (mode)
            {
                case MEASUREMODE.Standing:
                    {
                        if (bIsGps)
                            SetPicture(GetStatusBarBitmap(ModeBitmapTypes.Standing), false);
                        else
                            SetPicture(GetStatusBarBitmap(ModeBitmapTypes.StandingPrism), false);
                        break;
                    }
                case MEASUREMODE.Vehicle:
                    {
                        if (bIsGps)
                            SetPicture(GetStatusBarBitmap(ModeBitmapTypes.Vehicle), false);
                        else
                            SetPicture(GetStatusBarBitmap(ModeBitmapTypes.VehiclePrismSelected), false);
                        break;
                    }
                case MEASUREMODE.Walking:
                    {
                        if (bIsGps)
                            SetPicture(GetStatusBarBitmap(ModeBitmapTypes.Walking), false);
                        else
                            SetPicture(GetStatusBarBitmap(ModeBitmapTypes.WalkingPrismSelected), false);
                        break;
                    }
                // From here on each mode has a single picture, so bIsGps is not read.
                case MEASUREMODE.Static:
                    {
                        SetPicture(GetStatusBarBitmap(ModeBitmapTypes.Static), false);
                        break;
                    }
                case MEASUREMODE.DRScanning:
                    {
                        SetPicture(GetStatusBarBitmap(ModeBitmapTypes.DRScanning), false);
                        break;
                    }
                case MEASUREMODE.TotalStationDR:
                    {
                        SetPicture(GetStatusBarBitmap(ModeBitmapTypes.TotalStationDR), false);
                        break;
                    }
                case MEASUREMODE.StaticPrism:
                    {
                        SetPicture(GetStatusBarBitmap(ModeBitmapTypes.StaticPrism), false);
                        break;
                    }
                case MEASUREMODE.DRTarget:
                    {
                        SetPicture(GetStatusBarBitmap(ModeBitmapTypes.DRTarget), false);
                        break;
                    }
                // The bitmap type name differs from the mode name here: AveragedDRTarget shows the
                // DRAveraging type.
                case MEASUREMODE.AveragedDRTarget:
                    {
                        SetPicture(GetStatusBarBitmap(ModeBitmapTypes.DRAveraging), false);
                        break;
                    }
                case MEASUREMODE.StandingDynamicTilt:
                    {
                        SetPicture(GetStatusBarBitmap(ModeBitmapTypes.VehicleDynamicTiltSelected), false);
                        break;
                    }
            }
        }

        /// <summary>
        /// Reports this item as the mode item so that callers holding only the base status item
        /// type can tell it apart.
        /// </summary>
        public override StatusItemType GetItemType()
        {
            return StatusItemType.ModeItem;
        }

        #region IGCUIControl Member

        /// <summary>
        /// Explicit interface implementations like this one are reachable only through an
        /// IGCUIControl reference; each getter and setter reads or writes the inherited control
        /// member directly, adding no logic of its own.
        /// </summary>
        System.Drawing.Point IGCUIControl.Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
            }
        }

        System.Drawing.Size IGCUIControl.Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
            }
        }

        System.Drawing.Rectangle IGCUIControl.Bounds
        {
            get
            {
                return base.Bounds;
            }
            set
            {
                base.Bounds = value;
            }
        }

        int IGCUIControl.Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                base.Width = value;
            }
        }

        int IGCUIControl.Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }

        bool IGCUIControl.Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        bool IGCUIControl.Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        bool IGCUIControl.Capture
        {
            get
            {
                return base.Capture;
            }
            set
            {
                base.Capture = value;
            }
        }

        bool IGCUIControl.TabStop
        {
            get
            {
                return base.TabStop;
            }
            set
            {
                base.TabStop = value;
            }
        }

        int IGCUIControl.TabIndex
        {
            get
            {
                return base.TabIndex;
            }
            set
            {
                base.TabIndex = value;
            }
        }

        /// <summary>
        /// ClientRectangle has only a getter here, so the interface gives read-only access to the
        /// inherited value.
        /// </summary>
        System.Drawing.Rectangle IGCUIControl.ClientRectangle
        {
            get
            {
                return base.ClientRectangle;
            }
        }

        /// <summary>
        /// Handlers added or removed through the interface events are subscribed straight to the
        /// inherited control events, so they fire exactly when the control raises them.
        /// </summary>
        event System.Windows.Forms.PaintEventHandler IGCUIControl.Paint
        {
            add
            {
                base.Paint += value;
            }
            remove
            {
                base.Paint -= value;
            }
        }

        event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseMove
        {
            add
            {
                base.MouseMove += value;
            }
            remove
            {
                base.MouseMove -= value;
            }
        }

        event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseDown
        {
            add
            {
                base.MouseDown += value;
            }
            remove
            {
                base.MouseDown -= value;
            }
        }

        event System.Windows.Forms.KeyEventHandler IGCUIControl.KeyDown
        {
            add
            {
                base.KeyDown += value;
            }
            remove
            {
                base.KeyDown -= value;
            }
        }

        event System.Windows.Forms.KeyEventHandler IGCUIControl.KeyUp
        {
            add
            {
                base.KeyUp += value;
            }
            remove
            {
                base.KeyUp -= value;
            }
        }

        #endregion

        #region ITestable Element Member

        internal override string AutomationLabel
        {
            get
            {
                return "";
            }
        }

        #endregion

        #region Nested type: ModeBitmapTypes

        /// <summary>
        /// Set of bitmap keys for the mode item; the instances carry no data of their own, so each
        /// static field is told apart by the comparisons in CreateStatusBarBitmap.
        /// </summary>
        public class ModeBitmapTypes : StatusBarBitmapType
        {
            #region Class Constant/Attribute/Data member declarations

            /// <summary>
            /// Each field is created once as a static readonly instance; SetMeasureMode and the
            /// constructor refer only to these fields.
            /// </summary>
            public static readonly ModeBitmapTypes Standing = new ModeBitmapTypes();

            public static readonly ModeBitmapTypes StandingPrism = new ModeBitmapTypes();
            public static readonly ModeBitmapTypes Vehicle = new ModeBitmapTypes();

            public static readonly ModeBitmapTypes VehiclePrismSelected = new ModeBitmapTypes();
            public static readonly ModeBitmapTypes Walking = new ModeBitmapTypes();

            public static readonly ModeBitmapTypes WalkingPrismSelected = new ModeBitmapTypes();
            public static readonly ModeBitmapTypes Static = new ModeBitmapTypes();
            public static readonly ModeBitmapTypes DRScanning = new ModeBitmapTypes();
            public static readonly ModeBitmapTypes TotalStationDR = new ModeBitmapTypes();
            public static readonly ModeBitmapTypes StaticPrism = new ModeBitmapTypes();
            public static readonly ModeBitmapTypes DRTarget = new ModeBitmapTypes();

            public static readonly ModeBitmapTypes VehicleDynamicTiltSelected = new ModeBitmapTypes();

            public static readonly ModeBitmapTypes DRAveraging = new ModeBitmapTypes();
            #endregion

            #region Construction/Initialization

            /// <summary>
            /// Maps a bitmap key to an image by testing it against each static instance in turn,
            /// then scales the result for the status bar. Some keys point to images with different
            /// names, such as DRTarget to TotalStationDRTarget and DRAveraging to DR_Average2D.
            /// </summary>
            protected internal override NLSmartBitmap CreateStatusBarBitmap(StatusBarBitmapType bitmapType)
            {
                // Stays null when the key matches none of the instances, and that null is what
                // gets passed to the scaling call.
                NLSmartBitmap bitmap = null;
                if (bitmapType == Standing)
                {
                    bitmap = SCS900Bitmaps.Standing;
                }
                else if (bitmapType == StandingPrism)
                {
                    bitmap = SCS900Bitmaps.StandingPrism;
                }
                else if (bitmapType == Vehicle)
                {
                    bitmap = SCS900Bitmaps.Vehicle;
                }
                else if (bitmapType == VehiclePrismSelected)
                {
                    bitmap = SCS900Bitmaps.VehiclePrismSelected;
                }
                else if (bitmapType == Walking)
                {
                    bitmap = SCS900Bitmaps.Walking;
                }
                else if (bitmapType == WalkingPrismSelected)
                {
                    bitmap = SCS900Bitmaps.WalkingPrismSelected;
                }
                else if (bitmapType == Static)
                {
                    bitmap = SCS900Bitmaps.Static;
                }
                else if (bitmapType == DRScanning)
                {
                    bitmap = SCS900Bitmaps.DRScanning;
                }
                else if (bitmapType == TotalStationDR)
                {
                    bitmap = SCS900Bitmaps.TotalStationDR;
                }
                else if (bitmapType == StaticPrism)
                {
                    bitmap = SCS900Bitmaps.StaticPrism;
                }
                else if (bitmapType == DRTarget)
                {
                    bitmap = SCS900Bitmaps.TotalStationDRTarget;
                }
                else if (bitmapType == VehicleDynamicTiltSelected)
                {
                    bitmap = SCS900Bitmaps.VehicleDynamicTiltStatusIcon;
                }
                else if (bitmapType == DRAveraging)
                {
                    bitmap = SCS900Bitmaps.DR_Average2D;
                }

                // Every branch, including the unmatched one, goes through the same scaling call
                // with false as its second argument.
                return GUISettings.ScaleStatusBarItemBitmap(bitmap, false);
            }

            #endregion
        }

        #endregion
    }
}
