using System;
using System.Drawing;
using Brimeto.Notelib;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// This is the UI element that contains the VGA version of the UI status bar WAN item.
    /// </summary>
    public class VGAStatusBarWANItem : VGAStatusbarItem, IGCUIControl, IGCStatusBarWANItem
    {
        #region Definitions of the different WAN status bar item bitmaps
        /// <summary>
        /// This class contains all the StatusBar bitmaps for the WAN item of the Status Bar
        /// </summary>
        public class StatuBarWANBitmapTypes : VGAStatusbarItem.StatusBarBitmapType
        {
            /// <summary>
            /// Statusbar bitmap indicating that the WAN is not initialized.
            /// </summary>
            public static readonly StatuBarWANBitmapTypes Wan = new StatuBarWANBitmapTypes();
            /// <summary>
            /// Statusbar bitmap indicating that there are wireless data to be transmitted/received.
            /// </summary>
            public static readonly StatuBarWANBitmapTypes WanUpdate = new StatuBarWANBitmapTypes();
            /// <summary>
            /// Statusbar bitmap indicating that wireless signal stength is 100%.
            /// </summary>
            public static readonly StatuBarWANBitmapTypes Signal100 = new StatuBarWANBitmapTypes();
            /// <summary>
            /// Statusbar bitmap indicating that wireless signal stength is 75%.
            /// </summary>
            public static readonly StatuBarWANBitmapTypes Signal75 = new StatuBarWANBitmapTypes();
            /// <summary>
            /// Statusbar bitmap indicating that wireless signal stength is 50%.
            /// </summary>
            public static readonly StatuBarWANBitmapTypes Signal50 = new StatuBarWANBitmapTypes();
            /// <summary>
            /// Statusbar bitmap indicating that wireless signal stength is 25%.
            /// </summary>
            public static readonly StatuBarWANBitmapTypes Signal25 = new StatuBarWANBitmapTypes();
            /// <summary>
            /// Statusbar bitmap indicating that wireless signal stength is 0%.
            /// </summary>
            public static readonly StatuBarWANBitmapTypes Signal0 = new StatuBarWANBitmapTypes();

            /// <summary>
            /// Creates a <see cref="NLSmartBitmap">NLSmartBitmap</see> that represents specified 
			/// StatusBar item type.
            /// </summary>
            /// <param name="bitmapType"></param>
            /// <returns>A <see cref="NLSmartBitmap">NLSmartBitmap</see>.</returns>
            protected internal override NLSmartBitmap CreateStatusBarBitmap(StatusBarBitmapType bitmapType)
            {
                // Only the plain keys are handled here. WanUpdate and any other key leave the
                // bitmap null, and that null is passed to the scaler.
                NLSmartBitmap bitmap = null;
                if (bitmapType == Wan)
                {
                    bitmap = SCS900Bitmaps.WAN;
                }
                else if (bitmapType == Signal100)
                {
                    bitmap = SCS900Bitmaps.Signal100;
                }
                else if (bitmapType == Signal75)
                {
                    bitmap = SCS900Bitmaps.Signal75;
                }
                else if (bitmapType == Signal50)
                {
                    bitmap = SCS900Bitmaps.Signal50;
                }
                else if (bitmapType == Signal25)
                {
                    bitmap = SCS900Bitmaps.Signal25;
                }
                else if (bitmapType == Signal0)
                {
                    bitmap = SCS900Bitmaps.Signal0;
                }

                return GUISettings.ScaleStatusBarItemBitmap(bitmap, false);

            }
            
			/// <summary>
			/// Creates a <see cref="NLSmartBitmap">NLSmartBitmap</see> with specified width and 
			/// height that represents specified StatusBar item type.
			/// </summary>
			/// <param name="width"></param>
			/// <param name="height"></param>
			/// <param name="bitmapType"></param>
			/// <returns>A <see cref="NLSmartBitmap">NLSmartBitmap</see>.</returns>
            protected internal override NLSmartBitmap CreateStatusBarBitmap(int width, int height, StatusBarBitmapType bitmapType)
            {
                // Sized overload. Only WanUpdate is answered here, and every other key gets null.
                if (bitmapType == WanUpdate)
                {
                    // A black bitmap of the requested size, used by UpdatePicture as the blank
                    // surface it paints the background and signal icon onto.
                    return new NLSmartBitmap(width, height, Color.Black);
                }

                return null;
            }
        }
        #endregion		// Definitions of the different WAN status bar item bitmaps

		/// <summary>
		/// Creates the WAN status bar item.
		/// </summary>
		public VGAStatusBarWANItem(StatusItemEventHandler onItem)
			: base(StatuBarWANBitmapTypes.Wan)
		{
			// onItem may be null. In that case no click handler is attached.
			if (onItem != null)
				ItemClick += onItem;
		}

        #region Private Implementation

        /// <summary>
        /// Indicates if the current WAN item is being drawn the first time.
        /// </summary>
        protected bool m_bFirstTimeDraw = true;
        /// <summary>
        /// The current signal strength.
        /// </summary>
        protected int m_iSignalStength = -1;
        /// <summary>
        /// The signal strength that has been drawn.
        /// </summary>
        protected int m_iSignalStengthDrawn;
        #endregion
        #region Public Implementation

        #region Implementation of the IStatusBarWANItem interface

        /// <summary>
        /// Gets the Type of StatusBar item which this item represents.
        /// </summary>
        /// <returns>A <see cref="StatusItemType">StatusItemType</see> 
        /// constant.</returns>
        public override StatusItemType GetItemType()
        {
            return StatusItemType.Wan;
        }
        
		/// <summary>
		/// This is a method called when the item needs to adjust to a new size.
		/// </summary>
		/// <param name="iWidth">Width of the item.</param>
		/// <param name="iHeight">Height of the item.</param>
		/// <param name="bkgdImage">The background bitmap.</param>
		public override void AdjustSize(int iWidth, int iHeight, NLSmartBitmap bkgdImage)
		{
			// The base adjusts size first, so UpdatePicture reads the new m_pictureBox dimensions.
			// UpdatePicture still applies its own early-return check.
			base.AdjustSize(iWidth, iHeight, bkgdImage); 
			UpdatePicture();
		}
        
        /// <summary>
        /// Stores the strength and invalidates the picture only on change.
        /// </summary>
        public void SetSignalStrength(int iSignalStrength)
        {
            // The field starts at -1. Because of that, the first call with any value of 0 or more
            // counts as a change.
            if (m_iSignalStength == iSignalStrength) return;
            m_iSignalStength = iSignalStrength;
            InvalidatePicture();
        }
        
        /// <summary>
        /// Get the signal strength status bar bitmap.
        /// </summary>
        /// <param name="iSignalStrength">THe level of requested signal strength.</param>
        /// <returns></returns>
        protected NLSmartBitmap GetSignalImage(int iSignalStrength)
        {
            // The thresholds are tested from highest to lowest, so each check only sees values
            // below the previous one. For example, 80 fails the 95 check and gets Signal75, and 94
            // also gets Signal75.
            if (iSignalStrength >= 95)
            {
                return GetStatusBarBitmap(StatuBarWANBitmapTypes.Signal100);
            }
            if (iSignalStrength >= 75)
            {
                return GetStatusBarBitmap(StatuBarWANBitmapTypes.Signal75);
            }
            
            if (iSignalStrength >= 50)
            {
                return GetStatusBarBitmap(StatuBarWANBitmapTypes.Signal50);
            }
            
            if (iSignalStrength >= 25)
            {
                return GetStatusBarBitmap(StatuBarWANBitmapTypes.Signal25);
            }

            // Anything below 25 lands here, including the initial -1 and any other negative value.
            return GetStatusBarBitmap(StatuBarWANBitmapTypes.Signal0);
        }

        /// <summary>
        /// Rebuilds the picture at the current box size, as a SlateGray background with the signal
        /// icon on top. It is skipped when nothing changed since the last draw.
        /// </summary>
        public override void UpdatePicture()
        {
            // Make sure that unless we're setting FirstTimeDraw to false, the 
            // we draw a new picture box everytime we need to update the SignalStrength or in the case of when 
            // it's the first time that we 'draw' the picture box.
            if (!m_bFirstTimeDraw && m_iSignalStengthDrawn == m_iSignalStength)
            {
               return;
            }
            
            // The drawn state is recorded before drawing. The flag matters because
            // m_iSignalStengthDrawn starts at 0. Without the flag, a SetSignalStrength(0) before
            // the first draw would match it and nothing would ever be drawn.
            m_bFirstTimeDraw = false;
            m_iSignalStengthDrawn = m_iSignalStength;

            // The size is read from m_pictureBox each time, so the blank bitmap matches the box as
            // it is now.
            int iPictureWidth = m_pictureBox.Width;
            int iPictureheight = m_pictureBox.Height;

            // The blank sized bitmap is set before Picture.CreateGraphics, and the fill and icon
            // are then drawn through Picture.
            SetPicture(GetStatusBarBitmap(iPictureWidth, iPictureheight, StatuBarWANBitmapTypes.WanUpdate), false);

            // The using block disposes the Graphics once the fill and icon are drawn.
            using (Graphics pictureGraphics = Picture.CreateGraphics())
            {
                // set background color
                pictureGraphics.FillRectangle(BaseUIControlFactory.Instance.UISettings.SlateGrayBrush,
                                              0, 0, iPictureWidth, iPictureheight);
                // m_iSignalStengthDrawn equals m_iSignalStength at this point, since it was copied
                // above.
                NLSmartBitmap bitmapImage = GetSignalImage(m_iSignalStengthDrawn);

                // The transparent color passed is SlateGray, the same color as the background
                // fill.
                bitmapImage.DrawTransparentInFixedRatio
                    (pictureGraphics, 0, 0, iPictureWidth, iPictureheight, Color.SlateGray, false);
            }
            // Invalidate runs after the drawing is finished, so the repaint shows the completed
            // picture.
            Invalidate();
        }
        
		#endregion		// Implementation of the IStatusBarWANItem interface

		#region Overrides of UIControl

		/// <summary>
		/// Gets or sets the location of the control.
		/// </summary>
		Point IGCUIControl.Location
		{
			get					{ return base.Location; }
			set					{ base.Location = value; }
		}

		/// <summary>
		/// Gets or sets the size of the control.
		/// </summary>
		Size IGCUIControl.Size
		{
			get					{ return base.Size; }
			set					{ base.Size = value; }
		}

		/// <summary>
		/// Gets or sets the bounds of the control.
		/// </summary>
		Rectangle IGCUIControl.Bounds
		{
			get					{ return base.Bounds; }
			set					{ base.Bounds = value; }
		}

		/// <summary>
		/// Gets or sets the width of the control, in pixels.
		/// </summary>
		int IGCUIControl.Width
		{
			get					{ return base.Width; }
			set					{ base.Width = value; }
		}

		/// <summary>
		/// Gets or sets the height of the control, in pixels.
		/// </summary>
		int IGCUIControl.Height
		{
			get					{ return base.Height; }
			set					{ base.Height = value; }
		}

		/// <summary>
		/// Gets or sets whether the control is visible.
		/// </summary>
		bool IGCUIControl.Visible
		{
			get					{ return base.Visible; }
			set					{ base.Visible = value; }
		}

		/// <summary>
		/// Gets or sets whether the control is enabled.
		/// </summary>
		bool IGCUIControl.Enabled
		{
			get					{ return base.Enabled; }
			set					{ base.Enabled = value; }
		}
		
		/// <summary>
		/// Gets or sets whether the control transaction is captured by this control.
		/// </summary>
		bool IGCUIControl.Capture
		{
			get					{ return base.Capture; }
			set					{ base.Capture = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the tab key may select this control.
		/// </summary>
		bool IGCUIControl.TabStop
		{
			get					{ return base.TabStop; }
			set					{ base.TabStop = value; }
		}

		/// <summary>
		/// Gets or sets the order index in the tab rotation.
		/// </summary>
		int IGCUIControl.TabIndex
		{
			get					{ return base.TabIndex; }
			set					{ base.TabIndex = value; }
		}
        
		/// <summary>
		/// Gets the client area of the control.
		/// </summary>
        Rectangle IGCUIControl.ClientRectangle
        {
            get { return base.ClientRectangle; }
        }
        
		/// <summary>
		/// Occurs when repainting the control is required.
		/// </summary>
		event System.Windows.Forms.PaintEventHandler IGCUIControl.Paint
		{
			add						{ base.Paint += value; }
			remove					{ base.Paint -= value; }
		}

		/// <summary>
		/// Occurs when the Mouse pointer moves over the control.
		/// </summary>
		event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseMove
		{
			add						{ base.MouseMove += value; }
			remove					{ base.MouseMove -= value; }
		}

		/// <summary>
		/// Occurs when the Mouse button is pressed while the pointer is over the control.
		/// </summary>
		event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseDown
		{
			add						{ base.MouseDown += value; }
			remove					{ base.MouseDown -= value; }
		}

		/// <summary>
		/// Occurs when a key is pressed down while the control has focus.
		/// </summary>
		event System.Windows.Forms.KeyEventHandler IGCUIControl.KeyDown
		{
			add						{ base.KeyDown += value; }
			remove					{ base.KeyDown -= value; }
		}

		/// <summary>
		/// Occurs when a key is released while the control has focus.
		/// </summary>
		event System.Windows.Forms.KeyEventHandler IGCUIControl.KeyUp
		{
			add						{ base.KeyUp += value; }
			remove					{ base.KeyUp -= value; }
		}

		#endregion		// Implementation of UIControl		
        #endregion		// Public Implementation

        #region Testing Support

        /// <summary>
        /// The automation label the testing API uses to find this item.
        /// </summary>
        internal override string AutomationLabel
        {
            get { return "StatusBarWANItem"; }
        }
       

        #endregion		// Testing Support
    }
}
