/*
 * Shows battery levels as icons in a status-bar item: the device battery and the first controller
 * battery side by side, or the controller icon alone when the device battery is hidden. Levels
 * arrive through the status setters, which store a percentage and request a redraw only when the
 * value changes. UpdatePicture rebuilds the picture at the current box size, maps each stored
 * level to an image through GetBatteryPicture and places each image with DrawBatteryEx. GetItemNo
 * splits clicks into left and right halves to match the two-icon layout, and the handler given to
 * the constructor is attached to ItemClick.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Brimeto.Notelib;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.UI;
using Brimeto.SCS900.Testing.API;


namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// UI componenet for battery status.
    /// 
    /// This component is acting as status bar item. It's suggested to use UI component factory to create
    /// this GUI item because GUI factory hides all specific GUI implementation of creation of this item.
    /// 
    /// public IGCStatusBarBatteryItem m_testItem = SCS900.Application.UIControlFactory.CreateBatteryItem(new StatusItemEventHandler(onClick));
    /// 
    /// </summary>
    public class VGAStatusBarBatteryItem : VGAStatusbarItem, IGCUIControl, IGCStatusBarBatteryItem
    {
        // m_iController1Percentage is the controller's battery, m_iDevicePercentage is usually the internal battery
        protected int m_iController1Percentage = -1;
        /// <summary>
        /// All three levels start at -1, which GetBatteryPicture maps to the question-mark image
        /// until a real value is set.
        /// </summary>
        protected int m_iController2Percentage = -1;
        protected int m_iDevicePercentage = -1;

        // whether to show the instrument battery
        bool showInternalBattery = true;

        /// <summary>
        /// The two static instances act as keys. The base is built with Battery, which yields a
        /// fixed 40 by 34 bitmap, while UpdatePicture asks for BatteryUpdate, which yields a bitmap
        /// of the requested size. Each overload returns null for the other key.
        /// </summary>
        public class BatteryBitmapTypes : StatusBarBitmapType
        {
            public static readonly BatteryBitmapTypes Battery = new BatteryBitmapTypes();
            public static readonly BatteryBitmapTypes BatteryUpdate = new BatteryBitmapTypes();
            protected internal override Brimeto.Notelib.NLSmartBitmap CreateStatusBarBitmap(StatusBarBitmapType bitmapType)
            {
                if (bitmapType == BatteryBitmapTypes.Battery)
                    return new Brimeto.Notelib.NLSmartBitmap(40, 34, global::Resources.Icons.StatusBar.StatusBar.batteries);
                return null;
            }
            protected internal override Brimeto.Notelib.NLSmartBitmap CreateStatusBarBitmap(int width, int height, StatusBarBitmapType bitmapType)
            {
                if (bitmapType == BatteryBitmapTypes.BatteryUpdate)
                {
                    return new Brimeto.Notelib.NLSmartBitmap(width, height, global::Resources.Icons.StatusBar.StatusBar.internalController);
                }
                return null;
            }
        }

        public VGAStatusBarBatteryItem(StatusItemEventHandler onItem) :
            base(BatteryBitmapTypes.Battery)
        {
            // The initial picture is cleared to slate gray, the same colour DrawBatteryEx treats
            // as transparent. The graphics object is disposed in the finally block even if the
            // fill throws.
            Graphics l_graphicsContext = this.Picture.CreateGraphics();

            try
            {
                l_graphicsContext.FillRectangle(BaseUIControlFactory.Instance.UISettings.SlateGrayBrush,
                       new Rectangle(0, 0, this.Width, this.Height));
            }
            finally
            {
                if (l_graphicsContext != null)
                {
                    l_graphicsContext.Dispose();
                }
            }

            // A null handler is accepted; in that case the constructor attaches no click callback.
            if (onItem != null)
                ItemClick += onItem;  //call back
        }

        internal override string AutomationLabel
        {
            get
            {
                return "Brimeto.SCS900.UI.VGA.";
            }
        }

        /// <summary>
        /// Get status item type.
        /// </summary>
        /// <returns></returns>
        public override StatusItemType GetItemType()
        {
            return StatusItemType.eBattery;
        }

        /// <summary>
        /// Set device battery visibility
        /// </summary>
        /// <param name="bVisible"></param>
        public void SetDeviceBatteryVisibility(bool bVisible)
        {
            // Returning on an unchanged value avoids a redraw request when callers repeat the same
            // setting.
            if (showInternalBattery == bVisible)
                return; //no change

            showInternalBattery = bVisible;

            //show or hide device battery status.
            InvalidatePicture();
        }

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion

        protected Brimeto.Notelib.NLSmartBitmap GetBatteryPicture(int level)
        {
            // int.MaxValue stands for AC power and is checked before the percentage bands. Below
            // it, 80 gives Battery80Image (75 and up), 50 gives Battery40Image (35 to 54), and 4
            // gives Battery0Image. Any negative level, such as the initial -1, gives the
            // question-mark image.
            if (level == int.MaxValue)
                return BaseUIControlFactory.Instance.UISettings.AcPowerImage;

            if (level >= 95)
                return BaseUIControlFactory.Instance.UISettings.Battery100Image;

            if (level >= 75)
                return BaseUIControlFactory.Instance.UISettings.Battery80Image;

            if (level >= 55)
                return BaseUIControlFactory.Instance.UISettings.Battery60Image;

            if (level >= 35)
                return BaseUIControlFactory.Instance.UISettings.Battery40Image;

            if (level >= 15)
                return BaseUIControlFactory.Instance.UISettings.Battery20Image;

            if (level >= 5)
                return BaseUIControlFactory.Instance.UISettings.Battery5Image;

            if (level >= 0)
                return BaseUIControlFactory.Instance.UISettings.Battery0Image;

            return BaseUIControlFactory.Instance.UISettings.BatteryQuestionImage;
        }

        private void DrawBatteryEx(Graphics g, Brimeto.Notelib.NLSmartBitmap image_sm, int x, int y, int targetW, int targetH)
        {
            double widthRatio, heightRatio;

            Rectangle area = new Rectangle(x, y, targetW, targetH);

            // The ratios compare the image with the target area; the larger ratio marks the axis
            // that limits the fit.
            widthRatio = (double)image_sm.Width / (double)area.Width;
            heightRatio = (double)image_sm.Height / (double)area.Height;
            // Inflating by a negative amount shrinks the area on both sides, which centres the
            // image on the other axis. A 20 by 40 image in a 30 by 40 area gives ratios 0.67 and
            // 1.0, so the else branch inflates by (20 - 30) / 2 = -5 and the image starts 5 pixels
            // further right. A 40 by 20 image gives 1.33 and 0.5, and (int)(15 - 40) / 2 = -12
            // moves it 12 pixels down.
            if (widthRatio > heightRatio)
            {
                area.Inflate(0, (int)(image_sm.Height / widthRatio - area.Height) / 2);
            }
            else
            {
                area.Inflate((int)(image_sm.Width / heightRatio - area.Width) / 2, 0);
            }

            // Only the adjusted location is used: the image is drawn at its own width and height,
            // with slate gray pixels left transparent so the cleared background shows through.
            image_sm.DrawTransparent(g, area.Location.X, area.Location.Y, image_sm.Width, image_sm.Height, Color.SlateGray, false);
        }

        /// <summary>
        /// Method to update drawing picture.
        /// </summary>
        public override void UpdatePicture()
        {
            //force to update drawing picture.
            int l_width = this.m_pictureBox.Width;
            int l_heigth = this.m_pictureBox.Height;

            // The picture is replaced with a fresh BatteryUpdate bitmap matching the picture box,
            // so a resized box gets a bitmap of the new size before anything is drawn on it.
            SetPicture(GetStatusBarBitmap(l_width, l_heigth, BatteryBitmapTypes.BatteryUpdate), false);

            Graphics l_graphicsContext = this.Picture.CreateGraphics();

            try
            {
                l_graphicsContext.FillRectangle(BaseUIControlFactory.Instance.UISettings.SlateGrayBrush,
                    new Rectangle(0, 0, l_width, l_heigth));

                Brimeto.Notelib.NLSmartBitmap l_batteryImage = null;
                Brimeto.Notelib.NLSmartBitmap l_batteryImage2 = null;
                Brimeto.Notelib.NLSmartBitmap l_batteryImage3 = null;

                // All three levels are mapped, and the drawing below happens only when every
                // lookup returned an image.
                l_batteryImage2 = GetBatteryPicture(m_iDevicePercentage);
                l_batteryImage = GetBatteryPicture(m_iController1Percentage);
                l_batteryImage3 = GetBatteryPicture(m_iController2Percentage);

                if (l_batteryImage != null && l_batteryImage2 != null && l_batteryImage3 != null)
                {
                    // With the device battery shown, each icon gets half the width less a margin.
                    // For an 80 by 30 picture the device icon fits x = 2, width 36, and the
                    // controller icon x = 42, width 36, both at y = 1 with height 28. When hidden,
                    // the controller icon alone fits x = 2, width 76.
                    if (showInternalBattery)
                    {
                        DrawBatteryEx(l_graphicsContext, l_batteryImage2, 2, 1, l_width / 2 - 4, l_heigth - 2);
                        DrawBatteryEx(l_graphicsContext, l_batteryImage, 2 + l_width / 2, 1, l_width / 2 - 4, l_heigth - 2);
                    }
                    else
                    {
                        DrawBatteryEx(l_graphicsContext, l_batteryImage, 2, 1, l_width - 4, l_heigth - 2);
                    }
                }
            }
            finally
            {
                if (l_graphicsContext != null)
                {
                    l_graphicsContext.Dispose();
                }
            }

            // Invalidate runs after the graphics object is disposed, so the repaint shows the
            // finished picture.
            Invalidate();
        }

        protected override int GetItemNo(int x)
        {
            // Clicks left of the midpoint are item 0 and the rest are item 1; with the device
            // battery shown, these halves match the device and controller icons.
            if (x < (Width / 2))
            {
                return 0;
            }

            return 1;
        }

        #region IGCBatteryItem Members

        public void SetDeviceBatteryStatus(int iPercent)
        {
            // Each setter stores the value and requests a redraw only on a change, so repeating an
            // unchanged percentage costs no repaint. int.MaxValue selects the AC power image and a
            // negative value the question-mark image.
            if (m_iDevicePercentage == iPercent)
                return; //nothing previiously

            m_iDevicePercentage = iPercent;
            InvalidatePicture();
        }

        public void SetControllerBattery1Status(int iPercent)
        {
            if (m_iController1Percentage == iPercent)
                return; //nothing previiously

            m_iController1Percentage = iPercent;
            InvalidatePicture();
        }

        public void SetControllerBattery2Status(int iPercent)
        {
            if (m_iController2Percentage == iPercent)
                return; //nothing previiously

            m_iController2Percentage = iPercent;
            InvalidatePicture();
        }

        /// <summary>
        /// The getters return the stored values, -1 for any level never set.
        /// </summary>
        public int GetDeviceBatteryStatus()
        {
            return m_iDevicePercentage;
        }

        public int GetControllerBattery1Status()
        {
            return m_iController1Percentage;
        }

        public int GetControllerBattery2Status()
        {
            return m_iController2Percentage;
        }
        #endregion

        #region IGCUIControl Members

        /// <summary>
        /// These explicit IGCUIControl members forward to the inherited members of the same name,
        /// so the interface view and the control share one state and one set of event handlers.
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

        #endregion
    }
}
