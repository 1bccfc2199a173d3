using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Base class for implementing status bar items. 
    /// <note>Status bar items serve the direct and indirect purpose of presenting 
    /// information and interact directly with the user.</note>
    /// </summary>
    public abstract class VGAStatusbarItem : VGAUIBaseControl, IGCUIControl, IGCStatusBarItem
    {
        #region Inner class definition

        /// <summary>
        /// Reference to a type of bitmap to be used in a status bar
        /// </summary>
        public class StatusBarBitmapType
        {
            protected StatusBarBitmapType() { }
            protected internal virtual NLSmartBitmap CreateStatusBarBitmap(StatusBarBitmapType bitmapType) { return null; }
            protected internal virtual NLSmartBitmap CreateStatusBarBitmap(int width, int height, StatusBarBitmapType bitmapType) { return null; }
        }

        #endregion

        #region Private data

        /// <summary>
        /// The stored cached bitmaps
        /// </summary>
        private static Dictionary<StatusBarBitmapType, NLSmartBitmap> m_cachedBitmaps;

        /// <summary>
        /// Picture control containing bitmap
        /// </summary>
        protected PictureControl m_pictureBox;

        /// <summary>
        /// Handlers called when the item is clicked
        /// </summary>
        private StatusItemEventHandler m_StatusItemEventHandlers;

        /// <summary>
        /// Indicates if the bitmap needs updating or not
        /// </summary>
        private bool m_pictureAlreadyInvalidated;

        /// <summary>
        /// Indicates if the item is Active
        /// </summary>
        private bool m_IsActive = true;

        /// <summary>
        /// Indicates if the Active state has changed
        /// </summary>
        private Action<IGCStatusBarItem> m_ActiveStateChanged;

        #endregion

        #region Abstract Property

        internal abstract string AutomationLabel { get; }

        #endregion
                
        #region Public Event

        /// <summary>
        /// Occurs when the item is clicked
        /// </summary>
        public event StatusItemEventHandler ItemClick
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_StatusItemEventHandlers += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_StatusItemEventHandlers -= value;
            }
        }
        #endregion

        /// <summary>
        /// Returns the default automation name
        /// </summary>
        /// <returns>The default automation name</returns>
        protected override string GetDefaultAutomationName()
        {
            return AutomationLabel;
        }

        /// <summary>
        /// Gets the type of the item.  This is used to assist with positioning of the control
        /// in the status bar relative to other controls.
        /// </summary>
        /// <returns>item type</returns>
        public virtual StatusItemType GetItemType()
        {
            return StatusItemType.Default;
        }

        /// <summary>
        /// Creates the main picture box in this control.
        /// </summary>
        /// <returns>the picture control</returns>
        protected virtual PictureControl CreatePictureControl()
        {
            return new PictureControl();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VGAStatusbarItem"/> class.
        /// </summary>
        public VGAStatusbarItem(StatusBarBitmapType bitmapType)
        {
            SuspendLayout();

            // Create the background picture
            m_pictureBox = CreatePictureControl();
            m_pictureBox.Location = new Point(0, 0);
            m_pictureBox.Name = "BitMap";
            m_pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;

            if (bitmapType != null)
            {
                m_pictureBox.SetBitmap(GetStatusBarBitmap(bitmapType), false);
            }

            m_pictureBox.Size = Size;
            m_pictureBox.m_iItemCount = 1;

            Controls.Add(m_pictureBox);

            m_pictureBox.MouseUp += new MouseEventHandler(PictureBox_MouseUp);

            BackColor = Color.White;
            Name = "BatteryStatus";
            ResumeLayout(false);
        }

        /// <summary>
        /// Clears the cached bitmaps.
        /// </summary>
        internal static void ClearBitmapCache()
        {
            if (m_cachedBitmaps != null)
            {
                foreach (NLSmartBitmap item in m_cachedBitmaps.Values)
                {
                    item.Dispose();
                }
                m_cachedBitmaps.Clear();
            }
            m_cachedBitmaps = null;
        }

        /// <summary>
        /// Provide access to the status bar bitmap allowing
        /// it to be dynamically updated by applications as required.
        /// </summary>
        /// <returns>The status bar bitmap</returns>
        public NLSmartBitmap Picture
        {
            get
            {
                return m_pictureBox.SmartBitmap;
            }
        }

        /// <summary>
        /// Provide access to the status bar bitmap allowing
        /// it to be dynamically updated by applications as required.
        /// </summary>
        /// <param name="bitmap">The new bitmap</param>
        /// <param name="disposeOfBitmap">Whether to dispose of the bitmap</param>
        public void SetPicture(NLSmartBitmap bitmap, bool disposeOfBitmap)
        {
            m_pictureBox.SetBitmap(bitmap, disposeOfBitmap);
        }

        /// <summary>
        /// Clears the status bar bitmap.
        /// </summary>
        public void ClearPicture()
        {
            SetPicture(null, false);
        }

        /// <summary>
        /// Provide access to the background picture bitmap
        /// </summary>
        /// <param name="bitmap">The new bitmap</param>
        /// <param name="disposeOfBitmap">Whether to dispose of the bitmap</param>
        public void SetBackgroundPicture(NLSmartBitmap bitmap, bool disposeOfBitmap)
        {
            m_pictureBox.SetBackgroundImage(bitmap, disposeOfBitmap);
        }

        /// <summary>
        /// Clears the background picture bitmap.
        /// </summary>
        public void ClearBackgroundPicture()
        {
            SetBackgroundPicture(null, false);
        }

        /// <summary>
        /// Gets the status bar bitmap.
        /// </summary>
        /// <param name="bitmapType">The bitmap type.</param>
        /// <returns>The status bar bitmap</returns>
        protected NLSmartBitmap GetStatusBarBitmap(StatusBarBitmapType bitmapType)
        {
            NLSmartBitmap bitmap = GetCachedBitmap(bitmapType);
            if (bitmap == null)
            {
                bitmap = bitmapType.CreateStatusBarBitmap(bitmapType);
                if (bitmap != null)
                {
                    SetCachedBitmap(bitmapType, bitmap);
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Gets the status bar bitmap.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="bitmapType">The bitmap type.</param>
        /// <returns>The status bar bitmap</returns>
        protected NLSmartBitmap GetStatusBarBitmap(int width, int height, StatusBarBitmapType bitmapType)
        {
            NLSmartBitmap bitmap = GetCachedBitmap(bitmapType);
            if ((bitmap == null) || (width != bitmap.Width) || (height != bitmap.Height))
            {
                bitmap = bitmapType.CreateStatusBarBitmap(width, height, bitmapType);
                if (bitmap != null)
                {
                    SetCachedBitmap(bitmapType, bitmap);
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Sets the cached bitmap.
        /// </summary>
        /// <param name="bitmapType">The bitmap type.</param>
        /// <param name="bitmap">The bitmap.</param>
        private void SetCachedBitmap(StatusBarBitmapType bitmapType, NLSmartBitmap bitmap)
        {
            if (m_cachedBitmaps == null)
            {
                m_cachedBitmaps = new Dictionary<StatusBarBitmapType, NLSmartBitmap>();
            }

            if (m_cachedBitmaps.ContainsKey(bitmapType))
            {
                m_cachedBitmaps[bitmapType].Dispose();
            }
            m_cachedBitmaps[bitmapType] = bitmap;
        }

        /// <summary>
        /// Gets the cached bitmap.
        /// </summary>
        /// <param name="bitmapType">The bitmap type.</param>
        /// <returns>The cached bitmap reference</returns>
        private NLSmartBitmap GetCachedBitmap(StatusBarBitmapType bitmapType)
        {
            if (m_cachedBitmaps == null)
            {
                return null;
            }

            if (!m_cachedBitmaps.ContainsKey(bitmapType))
            {
                return null;
            }

            return m_cachedBitmaps[bitmapType];
        }

        /// <summary>
        /// Raised when a Click has been called from the automation layer.
        /// </summary>
        /// <param name="reference">Refrence for the parameter passed from Automation</param>
        /// <param name="itemNo">The item number of the icon clicked or -1 if no clicked item</param>
        /// <returns>True if the button was Clicked, false otherwise</returns>
        public override bool AutomationClickButton(TestElementReference reference, int itemNo)
        {
            if (m_StatusItemEventHandlers == null)
            {
                m_pictureBox.SimulateClick();
            }
            else
            {
                this.BeginInvoke(m_StatusItemEventHandlers, new object[] { itemNo });
            }
            return true;
        }

        /// <summary>
        /// Get specific property from the control
        /// The definition of this is:
        /// Visible = is the button visible
        /// Enabled = is the button Enabled
        /// </summary>
        /// <param name="property">The property to Get</param>
        /// <param name="itemNo">The item number of the icon clicked or -1 if no clicked item</param>
        /// <param name="value">output value</param>
        /// <returns>True if it succeeded</returns>
        public override bool AutomationGetControlProperty(TestElementReference reference, UIControlProperty property, int itemNo, out object value)
        {
            switch (property)
            {
                case UIControlProperty.Visible:
                    value = Visible;
                    break;
                case UIControlProperty.Enabled:
                    value = Enabled;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("property");
            }
            return true;
        }

        /// <summary>
        /// Get all displayed Buttons Ids, this method does not
        /// get the buttons that are available only the ones that are displayed to
        /// present to a tester.
        /// </summary>
        /// <param name="buttonIds">Button Ids</param>
        public override void GetDisplayedButtonIds(List<string> buttonIds)
        {
            if (!String.IsNullOrEmpty(AutomationLabel))
            {
                buttonIds.Add(AutomationLabel);
            }
            base.GetDisplayedButtonIds(buttonIds);
        }

        /// <summary>
        /// Provide access to the background picture bitmap allowing
        /// it to be dynamically updated by applications as required.
        /// </summary>
        /// <returns>The background picture bitmap</returns>
        public NLSmartBitmap BackgroundPicture
        {
            get
            {
                return m_pictureBox.BackgroundImage;
            }
        }

        /// <summary>
        /// Used to adjust the size of the control.
        /// You <b>must</b> override this method otherwise all
        /// bitmaps will be distorted.
        /// </summary>
        /// <param name="iWidth">The new width for the control.</param>
        /// <param name="iHeight">The new height for the control.</param>
        /// <param name="bkgdImage">The background image with the correct width and height</param>
        public virtual void AdjustSize(int iWidth, int iHeight, NLSmartBitmap bkgdImage)
        {
            Width = iWidth;
            Height = iHeight;
            m_pictureBox.Width = iWidth;
            m_pictureBox.Height = iHeight;

            SetBackgroundPicture(bkgdImage, true);
        }

        /// <summary>
        /// Gets the Item number
        /// </summary>
        /// <param name="x">X point</param>
        /// <returns>The Item Number</returns>
        protected virtual int GetItemNo(int x)
        {
            return 0;
        }

        /// <summary>
        /// Picture box mouse uppo event handler
        /// </summary>
        /// <param name="sender">Picture box sender</param>
        /// <param name="e">Mouse event args</param>
        protected void PictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            int itemNumber = GetItemNo(e.X);
            if (m_StatusItemEventHandlers != null)
            {
                m_StatusItemEventHandlers(itemNumber);
            }
        }
        /// <summary>
        /// Occurs when the picture control receives a mouse up event.
        /// </summary>
        public event MouseEventHandler MouseUp
        {
            add
            {
                m_pictureBox.MouseUp += value;
            }
            remove
            {
                m_pictureBox.MouseUp -= value;
            }
        }

        /// <summary>
        /// Occurs when the picture control receives a click.
        /// </summary>
        public event EventHandler Click
        {
            add
            {
                m_pictureBox.Click += value;
            }
            remove
            {
                m_pictureBox.Click -= value;
            }
        }

        /// <summary>
        /// Called to update the picture on the status bar item. Implementations 
        /// should update this whenever the picture changes.
        /// </summary>
        public virtual void UpdatePicture()
        {

        }

        /// <summary>
        /// Called when the bit mat needs to be redrawn
        /// </summary>
        protected void InvalidatePicture()
        {
            if (m_pictureAlreadyInvalidated)
            {
                return;
            }

            m_pictureAlreadyInvalidated = true;

            // Queue up the update picture method in the UI thread so we 
            // can control access of the thread and avoid stalls in the UI
            BeginInvoke(new Action(InvalidatePictureInternal));
        }
        #region Dispose Pattern

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Released unmanaged data
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Gets or sets the Active state of the status bar item, if the item is
        /// not Active the users will not see the item in the status bar.
        /// The controller for the Status bar will need to call the
        /// IsActiveChanged method whenever the Active status changes.
        /// </summary>
        /// <value>True if item is Active, false otherwise</value>
        public bool IsActive
        {
            get { return m_IsActive; }
            set
            {
                if (m_IsActive != value)
                {
                    m_IsActive = value;
                    if (m_ActiveStateChanged != null)
                    {
                        m_ActiveStateChanged(this);
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when the Active state of this item has changed
        /// </summary>
        public event Action<IGCStatusBarItem> ActiveStateChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_ActiveStateChanged += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_ActiveStateChanged -= value;
            }
        }

        #region IGCUIControl Methods

        /// <summary>
        /// Gets or sets the location of the control.
        /// </summary>
        Point IGCUIControl.Location
        {
            get
            {
                return Location;
            }
            set
            {
                Location = value;
            }
        }

        /// <summary>
        /// Gets or sets the size of the control.
        /// </summary>
        Size IGCUIControl.Size
        {
            get
            {
                return Size;
            }
            set
            {
                Size = value;
            }
        }

        /// <summary>
        /// Gets or sets the bounding rectangle of the control.
        /// </summary>
        Rectangle IGCUIControl.Bounds
        {
            get
            {
                return Bounds;
            }
            set
            {
                Bounds = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of the control in pixels.
        /// </summary>
        int IGCUIControl.Width
        {
            get
            {
                return Width;
            }
            set
            {
                Width = value;
            }
        }

        /// <summary>
        /// Gets or sets the height of the control in pixels.
        /// </summary>
        int IGCUIControl.Height
        {
            get
            {
                return Height;
            }
            set
            {
                Height = value;
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the control.
        /// </summary>
        bool IGCUIControl.Visible
        {
            get
            {
                return Visible;
            }
            set
            {
                Visible = value;
            }
        }

        /// <summary>
        /// Gets or sets the enabled state of the control.
        /// </summary>
        bool IGCUIControl.Enabled
        {
            get
            {
                return Enabled;
            }
            set
            {
                Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the capture state of the control.
        /// </summary>
        bool IGCUIControl.Capture
        {
            get
            {
                return Capture;
            }
            set
            {
                Capture = value;
            }
        }

        /// <summary>
        /// Gets or sets the tab stop value.
        /// </summary>
        bool IGCUIControl.TabStop
        {
            get
            {
                return TabStop;
            }
            set
            {
                TabStop = value;
            }
        }

        /// <summary>
        /// Gets or sets the tab index value.
        /// </summary>
        int IGCUIControl.TabIndex
        {
            get
            {
                return TabIndex;
            }
            set
            {
                TabIndex = value;
            }
        }

        /// <summary>
        /// Get the client rectangle, in client space
        /// </summary>
        Rectangle IGCUIControl.ClientRectangle
        {
            get
            {
                return ClientRectangle;
            }
        }

        /// <summary>
        /// Called when the control needs to be painted.
        /// </summary>
        event PaintEventHandler IGCUIControl.Paint
        {
            add
            {
                Paint += value;
            }
            remove
            {
                Paint -= value;
            }
        }

        /// <summary>
        /// Called on mouse move events.
        /// </summary>
        event MouseEventHandler IGCUIControl.MouseMove
        {
            add
            {
                MouseMove += value;
            }
            remove
            {
                MouseMove -= value;
            }
        }

        /// <summary>
        /// Called on mouse down events.
        /// </summary>
        event MouseEventHandler IGCUIControl.MouseDown
        {
            add
            {
                MouseDown += value;
            }
            remove
            {
                MouseDown -= value;
            }
        }

        /// <summary>
        /// Called on key down events.
        /// </summary>
        event KeyEventHandler IGCUIControl.KeyDown
        {
            add
            {
                KeyDown += value;
            }
            remove
            {
                KeyDown -= value;
            }
        }

        /// <summary>
        /// Called on key up events.
        /// </summary>
        event KeyEventHandler IGCUIControl.KeyUp
        {
            add
            {
                KeyUp += value;
            }
            remove
            {
                KeyUp -= value;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Called to update the picture on the status bar item. Implementations should update this whenever the picture changes.
        /// </summary>
        private void InvalidatePictureInternal()
        {
            UpdatePicture();

            m_pictureAlreadyInvalidated = false;
        }
        #endregion
    }
}
