/*
 * Shows a total-station status icon in a status bar item, chosen from a set of status flags and an
 * EDM mode. Callers push state through SetStatusMode and SetEDMMode, which store the value and
 * call InvalidatePicture only when it actually changed. UpdatePicture turns the stored pair into
 * one nested TsBitmapTypes token, and that token's CreateStatusBarBitmap maps it to a scaled
 * bitmap resource. An optional action given to SetUpdateAction runs once a second on a timer, so a
 * caller can refresh the state periodically. IGCUIControl is implemented by forwarding every
 * member to the base control.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Position;
using Brimeto.SCS900.Framework.Utilities;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Testing.API;
using Brimeto.SCS900.UI;

#endregion

namespace Brimeto.SCS900.UI.VGA
{
    public class VGAStatusBarTSItem : VGAStatusbarItem, IGCUIControl, IGCStatusBarTSItem
    {
        /// <summary>
        /// Status flags combined bitwise; UpdatePicture tests single bits with (m_mode &amp; X) ==
        /// X, so several flags can be set at once.
        /// </summary>
        protected TSStatusMode m_mode;
        protected EDMMODE m_edmMode;
        /// <summary>
        /// Caller-supplied callback run on each tick of m_updateTimer; null means no timer is
        /// running.
        /// </summary>
        protected Action m_updateAction;
        protected System.Windows.Forms.Timer m_updateTimer;

        internal override string AutomationLabel
        {
	        get
	        {
	            return "";
            }
        }
        // 给自定义Status控件传入单击StatusBarTSItem的回调函数，UpdatePicture刷新状态图像。
        public VGAStatusBarTSItem(StatusItemEventHandler onItem) : 
                base(VGAStatusBarTSItem.TsBitmapTypes.GPSStatusTemp)
        {
            // A null handler is allowed and simply leaves ItemClick without a subscriber from this
            // constructor.
            if (onItem != null)
            {
                base.ItemClick += onItem;
            }
            this.UpdatePicture();
        }

        // 返回StatusBaritem类型为全站仪。
        public override StatusItemType GetItemType()
        {
            return StatusItemType.StatusItemTS;
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        // 设置m_mode为传入的mode，然后刷新bitmap。
        public void SetStatusMode(TSStatusMode mode)
        {
            // The early return skips the redraw when nothing changed. The whole flag set is
            // replaced, not merged, so callers must pass every bit they want kept.
            if (mode == this.m_mode)
            {
                return;
            }
            this.m_mode = mode;
            this.InvalidatePicture();
        }
        public void SetEDMMode(EDMMODE mode)
        {
            // Same guard as SetStatusMode, so repeated identical EDM updates do not trigger a
            // redraw.
            if (this.m_edmMode == mode)
            {
                return;
            }
            this.m_edmMode = mode;
            this.InvalidatePicture();
        }
        // 返回mode，用于外界读取mode
        public TSStatusMode GetStatusMode()
        {
            return this.m_mode;
        }

        public EDMMODE GetEDMMode()
        {
            return this.m_edmMode;
        }

        public void SetUpdateAction(Action updateAction)
        {
            // The new action is stored before the old timer is dropped. Any previous timer is
            // disabled and released first, so at most one timer from this item keeps firing.
            // Passing null therefore stops periodic updates altogether.
            this.m_updateAction = updateAction;

            if (this.m_updateTimer != null)
            {
                this.m_updateTimer.Enabled = false;
                this.m_updateTimer = null;
            }
            if (this.m_updateAction == null)
            {
                return;
            }
            // The timer comes from TimerManager but its interval is then forced to 1000 ms, so the
            // action runs about once per second whatever interval that type would otherwise have.
            this.m_updateTimer = TimerManager.CreateTimer(Brimeto.SCS900.Framework.Utilities.TimerType.GPS_DISPLAY_INTERVAL);
            m_updateTimer.Interval = 1000;

            this.m_updateTimer.Tick += new EventHandler(OnUpdateAction);
            this.m_updateTimer.Enabled = true;
        }

        private void OnUpdateAction(object sender, EventArgs e) 
        {
            // Only subscribed after SetUpdateAction has checked the action for null, so the stored
            // delegate is set whenever this handler runs from that timer.
            m_updateAction();
        }

        public override void UpdatePicture()
        {
            // LOST is checked first and overrides every other flag and the EDM mode. For example,
            // LOST together with CONNECTED still shows TotalStationLost.
            if ((this.m_mode & TSStatusMode.LOST) == TSStatusMode.LOST)
            {
                SetPicture(GetStatusBarBitmap((VGAStatusBarTSItem.TsBitmapTypes.TotalStationLost)), false);
            }
            else if (this.m_edmMode == EDMMODE.TRACKING)
            {
                // Inside each EDM branch, HAS_LASER is tested before AUTOLOCK, so a mode with both
                // bits follows the laser path. For example, HAS_LASER|AUTOLOCK|LOCKED without
                // CONNECTED in tracking mode gives TotalStation1, not the autolock icon.
                if ((this.m_mode & TSStatusMode.HAS_LASER) == TSStatusMode.HAS_LASER)
                {
                    if ((this.m_mode & TSStatusMode.CONNECTED) == TSStatusMode.CONNECTED)
                        SetPicture(GetStatusBarBitmap((VGAStatusBarTSItem.TsBitmapTypes.TotalStationDR_Tracking)), false);
                    else
                        SetPicture(GetStatusBarBitmap((VGAStatusBarTSItem.TsBitmapTypes.TotalStation1)), false);
                }
                else if ((this.m_mode & TSStatusMode.AUTOLOCK) == TSStatusMode.AUTOLOCK)
                {
                    // The autolock path decides on LOCKED alone and never looks at CONNECTED. A
                    // missing lock always shows TotalStationTargetLost.
                    if ((this.m_mode & TSStatusMode.LOCKED) == TSStatusMode.LOCKED)
                        SetPicture(GetStatusBarBitmap((VGAStatusBarTSItem.TsBitmapTypes.TotalStationAutolockTracking)), false);
                    else
                        SetPicture(GetStatusBarBitmap((VGAStatusBarTSItem.TsBitmapTypes.TotalStationTargetLost)), false);
                }
                else
                {
                    // With neither laser nor autolock set, CONNECTED picks the plain tracking
                    // icon. Without CONNECTED the icon falls back to TotalStation1, the same icon
                    // the laser path shows when disconnected.
                    if ((this.m_mode & TSStatusMode.CONNECTED) == TSStatusMode.CONNECTED)
                        SetPicture(GetStatusBarBitmap((VGAStatusBarTSItem.TsBitmapTypes.TotalStationTracking)), false);
                    else
                        SetPicture(GetStatusBarBitmap((VGAStatusBarTSItem.TsBitmapTypes.TotalStation1)), false);
                }
            }
            else
            {
                // Any EDM mode other than TRACKING comes here and uses the standard-mode
                // counterparts of the tracking icons. The laser, autolock and plain paths are
                // ordered the same way as in the tracking branch.
                if ((this.m_mode & TSStatusMode.HAS_LASER) == TSStatusMode.HAS_LASER)
                {
                    if ((this.m_mode & TSStatusMode.CONNECTED) == TSStatusMode.CONNECTED)
                        SetPicture(GetStatusBarBitmap((VGAStatusBarTSItem.TsBitmapTypes.TotalStationLaser)), false);
                    else
                        SetPicture(GetStatusBarBitmap((VGAStatusBarTSItem.TsBitmapTypes.TotalStation1)), false);
                }
                else if ((this.m_mode & TSStatusMode.AUTOLOCK) == TSStatusMode.AUTOLOCK)
                {
                    if ((this.m_mode & TSStatusMode.LOCKED) == TSStatusMode.LOCKED)
                        SetPicture(GetStatusBarBitmap((VGAStatusBarTSItem.TsBitmapTypes.TotalStationAutolockStandard)), false);
                    else
                        SetPicture(GetStatusBarBitmap((VGAStatusBarTSItem.TsBitmapTypes.TotalStationTargetLost)), false);
                }
                else
                {
                    if ((this.m_mode & TSStatusMode.CONNECTED) == TSStatusMode.CONNECTED)
                        SetPicture(GetStatusBarBitmap((VGAStatusBarTSItem.TsBitmapTypes.TotalStationStandard)), false);
                    else
                        SetPicture(GetStatusBarBitmap((VGAStatusBarTSItem.TsBitmapTypes.TotalStation1)), false);
                }
            }
                // Forces a repaint once a bitmap has been chosen. Because exactly one branch above
                // calls SetPicture, every call paints a single icon.
                base.Invalidate();
        }

        /// <summary>
        /// Each IGCUIControl member is an explicit implementation that reads or writes the matching
        /// base control property. Code reaching the item only through the interface therefore sees
        /// the real control geometry and state.
        /// </summary>
        Point IGCUIControl.Location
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
        Size IGCUIControl.Size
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
        Rectangle IGCUIControl.Bounds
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
        Rectangle IGCUIControl.ClientRectangle
        {
            get
            {
                return base.ClientRectangle;
            }
        }
        /// <summary>
        /// The interface events add and remove handlers directly on the base control events, so a
        /// handler attached through IGCUIControl is removed the same way.
        /// </summary>
        event PaintEventHandler IGCUIControl.Paint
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
        event MouseEventHandler IGCUIControl.MouseMove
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
        event MouseEventHandler IGCUIControl.MouseDown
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
        event KeyEventHandler IGCUIControl.KeyDown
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
        event KeyEventHandler IGCUIControl.KeyUp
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
        /// <summary>
        /// Each static readonly instance is a distinct object used as an identity token.
        /// CreateStatusBarBitmap compares tokens by reference, and adding a new icon needs both a
        /// new field here and a new branch there.
        /// </summary>
        protected class TsBitmapTypes : VGAStatusbarItem.StatusBarBitmapType
        {
            public static readonly VGAStatusBarTSItem.TsBitmapTypes GPSStatusTemp = new VGAStatusBarTSItem.TsBitmapTypes();
            public static readonly VGAStatusBarTSItem.TsBitmapTypes TotalStationLost = new VGAStatusBarTSItem.TsBitmapTypes();
            public static readonly VGAStatusBarTSItem.TsBitmapTypes TotalStationDR_Tracking = new VGAStatusBarTSItem.TsBitmapTypes();
            public static readonly VGAStatusBarTSItem.TsBitmapTypes TotalStation1 = new VGAStatusBarTSItem.TsBitmapTypes();
            public static readonly VGAStatusBarTSItem.TsBitmapTypes TotalStationAutolockTracking = new VGAStatusBarTSItem.TsBitmapTypes();
            public static readonly VGAStatusBarTSItem.TsBitmapTypes TotalStationTargetLost = new VGAStatusBarTSItem.TsBitmapTypes();
            public static readonly VGAStatusBarTSItem.TsBitmapTypes TotalStationTracking = new VGAStatusBarTSItem.TsBitmapTypes();
            public static readonly VGAStatusBarTSItem.TsBitmapTypes TotalStationLaser = new VGAStatusBarTSItem.TsBitmapTypes();
            public static readonly VGAStatusBarTSItem.TsBitmapTypes TotalStationAutolockStandard = new VGAStatusBarTSItem.TsBitmapTypes();
            public static readonly VGAStatusBarTSItem.TsBitmapTypes TotalStationStandard = new VGAStatusBarTSItem.TsBitmapTypes();

            /// <summary>
            /// GPSStatusTemp is tested first, and every other token goes through the chain of
            /// reference comparisons. A token matching none of the listed fields leaves result
            /// null, and that null is still passed to the scaling call.
            /// </summary>
            protected internal override NLSmartBitmap CreateStatusBarBitmap(VGAStatusbarItem.StatusBarBitmapType bitmapType) 
            {
                NLSmartBitmap result = null;
                // 1. 把传进来的bitmapType 和 [ TotalStation... ] 的bitmap,根据具体类型，选出返回值
                if (bitmapType != TsBitmapTypes.GPSStatusTemp)
                {
                    if (bitmapType == TsBitmapTypes.TotalStationLost)
                    {
                        result = SCS900Bitmaps.TotalStationLost;
                    }
                    else if (bitmapType == TsBitmapTypes.TotalStationDR_Tracking)
                    {
                        result = SCS900Bitmaps.TotalStationDR_Tracking;
                    }
                    else if (bitmapType == TsBitmapTypes.TotalStation1)
                    {
                        result = SCS900Bitmaps.TotalStation1;
                    }
                    else if (bitmapType == TsBitmapTypes.TotalStationAutolockTracking)
                    {
                        result = SCS900Bitmaps.TotalStationAutolockTracking;
                    }
                    else if (bitmapType == TsBitmapTypes.TotalStationTargetLost)
                    {
                        result = SCS900Bitmaps.TotalStationTargetLost;
                    }
                    else if (bitmapType == TsBitmapTypes.TotalStationTracking)
                    {
                        result = SCS900Bitmaps.TotalStationTracking;
                    }
                    else if (bitmapType == TsBitmapTypes.TotalStationLaser)
                    {
                        result = SCS900Bitmaps.TotalStationLaser;
                    }
                    else if (bitmapType == TsBitmapTypes.TotalStationAutolockStandard)
                    {
                        result = SCS900Bitmaps.TotalStationAutolockStandard;
                    }
                    else if (bitmapType == TsBitmapTypes.TotalStationStandard)
                    {
                        result = SCS900Bitmaps.TotalStationStandard;
                    }
                }
                else 
                {
                    result = SCS900Bitmaps.GPSStatusTemp;
                }
                // 2.把result 传入 [GUISettings.ScaleStatusBarItemBitmap(传入bitmap,大小调整Boolean)]里，ScaleStatusBarItemBitmap可以返回NLSmartBitmap。
                return GUISettings.ScaleStatusBarItemBitmap(result, false);
            }   
        }
    }
}
