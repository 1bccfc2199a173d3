using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// A VGA specific implementation of the GCClickableBitmap control.
	/// </summary>
	public class VGAClickableBitmapControl : VGABitmapControl, IGCUIControl, IGCBitmapControl, IGCClickableBitmapControl
	{
		private List<ClickableRegion> m_areas;
		protected bool m_bRefreshAfterNotify;
		private bool m_OnlyNotify;

		#region Constructor(s)
		/// <summary>
		/// Constructs a new VGAClickableBitmapControl
		/// </summary>
		public VGAClickableBitmapControl()
		{
			m_areas = new List<ClickableRegion>();
		}
		#endregion

		#region Public interface methods

        /// <summary>
        /// Sets whether or not the control should refresh itself after 
        /// the RegionClickCallback callback function returns.
        /// </summary>
        /// <param name="bRefreshAfterNotify">True to refresh after the 
        /// RegionClickCallback callback function returns.
        /// False, otherwise.</param>
        public void SetRefreshAfterNotify(bool bRefreshAfterNotify)
        {
            m_bRefreshAfterNotify = bRefreshAfterNotify;
        }


        /// <summary>
        /// Sets if the button should only call the notification function and not do anything else.
        /// </summary>
        /// <param name="OnlyNotify">If true, a click only calls the notification function.</param>
        public void SetOnlyNotify(bool OnlyNotify)
        {
            m_OnlyNotify = OnlyNotify;
        }
		
		/// <summary>
		/// This method sets the all of the bitmaps for the control at one time.
		/// </summary>
		/// <param name="clickableBitmap">NLSmartClickableBitmap object.</param>
		/// <param name="disposeOfBitmap">True of the bitmap should be disposed of when a new one is assigned.</param>
		/// <param name="bitmapID">String specifying the ID for the bitmap.</param>
		public void SetBitmap(NLSmartClickableBitmap clickableBitmap, bool disposeOfBitmap, String bitmapID)
		{
			// the bitmap before (destroyed with its regions' bitmaps if owned) and its regions' controls go first
			base.SetBitmap(clickableBitmap, disposeOfBitmap, bitmapID);
			foreach (ClickableRegion clickableArea in m_areas)
				clickableArea.BitmapControl.Dispose();
			m_areas.Clear();

			int i = 1;

			foreach (NLBitmapRegion bmpRegion in clickableBitmap.BitmapRegions)
			{
				VGABitmapControl bitmapControl = new VGABitmapControl();
				bitmapControl.SetBitmap(bmpRegion.InitialBitmap, false, bitmapID + @"/" + i++);

				bitmapControl.Click += bitmapControl_Click;
				bitmapControl.DoubleClick += bitmapControl_Click;
				Controls.Add(bitmapControl);
					
				m_areas.Add(new ClickableRegion(bitmapControl, bmpRegion));
			}
		}

		/// <summary>
		/// This method destroys any of the smart bitmaps used by this control.
		/// </summary>
		public override void DestroyBitmap()
		{
			base.DestroyBitmap();
			foreach (ClickableRegion clickableArea in m_areas)
			{
				clickableArea.Region.PushedBitmap.Dispose();

				NLSmartBitmap[] bitmaps = clickableArea.Region.Bitmaps;

				for (int i = 0; i < bitmaps.Length; i++)
				{
					NLSmartBitmap bitmap = bitmaps[i];
					bitmap.Dispose();
				}
			}
		}
		
		/// <summary>
		/// This method is called when a Click event occurs on the picture box
		/// </summary>
		/// <param name="sender">The picture box clicked</param>
		/// <param name="e">Event args</param>
		void bitmapControl_Click(object sender, EventArgs e)
		{
            foreach (ClickableRegion clickableArea in m_areas)
			{
				if (sender == clickableArea.BitmapControl)
				{
                    if (clickableArea.ClickEnabled)
                    {
                        NLSmartBitmap origBitmap = clickableArea.BitmapControl.SmartBitmap;
                        if (!m_OnlyNotify)
                        {
                            clickableArea.BitmapControl.SetBitmap(clickableArea.Region.PushedBitmap, false,
                                                                    clickableArea.BitmapControl.EventID);

                            clickableArea.BitmapControl.Refresh();
                            Thread.Sleep(200);

                            if (m_bRefreshAfterNotify)
                            {
                                clickableArea.RaiseClicked();
                                clickableArea.BitmapControl.SetBitmap(origBitmap, false, clickableArea.BitmapControl.EventID);
                                clickableArea.BitmapControl.Refresh();
                            }
                            else
                            {
                                clickableArea.BitmapControl.SetBitmap(origBitmap, false, clickableArea.BitmapControl.EventID);
                                clickableArea.BitmapControl.Refresh();
                                clickableArea.RaiseClicked();
                            }
                        }
                        else
                        {
                            clickableArea.RaiseClicked();
                        }
                        return;
                    }
				}
			}
		}

		/// <summary>
		/// This method refeshes the clickable area.
		/// </summary>
		public override void RefreshDisplay()
		{
			base.RefreshDisplay(); 
            foreach (ClickableRegion clickableArea in m_areas)
            {
                clickableArea.BitmapControl.Top = clickableArea.Region.RegionPos.Y;
                clickableArea.BitmapControl.Left = clickableArea.Region.RegionPos.X;

                if (m_alignmentType == StringAlignment.Center)
                {
                    clickableArea.BitmapControl.Left += (Width - SmartBitmap.Width) / 2;
                }
                else if (m_alignmentType == StringAlignment.Far)
                {
                    clickableArea.BitmapControl.Left += Width - SmartBitmap.Width;
                }
            }
		}

		/// <summary>
		/// This method sets the bitmap displayed in a region to a bitmap in the internal array list.
		/// </summary>
		/// <param name="regionIndex">The index of the region in the array list.</param>
		/// <param name="bitmapIndex">The index of the bitmap in the region.</param>
		public void SetRegionBitmapIndex(int regionIndex, int bitmapIndex)
		{
			if (regionIndex < 0 || regionIndex >= m_areas.Count ||
				bitmapIndex < 0 || bitmapIndex >= m_areas[regionIndex].Region.Bitmaps.Length)
			{
				return;
			}

			m_areas[regionIndex].BitmapControl.SetBitmap(m_areas[regionIndex].Region.Bitmaps[bitmapIndex], false, 
				m_areas[regionIndex].BitmapControl.EventID);
			m_areas[regionIndex].BitmapControl.Refresh();
		}

		/// <summary>
		/// Enables or disables clicking on a given region 
		/// </summary>
		/// <param name="regionIndex">The region to enable or disable clicking on</param>
		/// <param name="bEnabled">True/False to determine whether or not this region can be clicked</param>
		public void EnableRegionClick(int regionIndex, bool bEnabled)
		{
			if (regionIndex < 0 || regionIndex >= m_areas.Count)
			{
				return;
			}

			m_areas[regionIndex].ClickEnabled = bEnabled;
		}

		/// <summary>
		/// Sets the method called when a region is clicked
		/// </summary>
		/// <param name="regionIndex">The region to use the event handler for</param>
		/// <param name="eventHandler">The method to call</param>
		public void SetRegionClickEventHandler(int regionIndex, EventHandler eventHandler)
		{
			if (regionIndex < 0 || regionIndex >= m_areas.Count)
			{
				return;
			}

			m_areas[regionIndex].Clicked += eventHandler;
		}
		#endregion
		
		#region Private class that provides a manager for each clickable region
		private class ClickableRegion
		{
			private EventHandler m_event;
			private VGABitmapControl m_picture;
			private NLBitmapRegion m_region;
			private bool m_Enabled;
			
			public event EventHandler Clicked
			{
				add { m_event += value; }
				remove { m_event -= value; }
			}
			public VGABitmapControl BitmapControl
			{
				get { return m_picture; }
				private set { m_picture = value; }
			}

			public NLBitmapRegion Region
			{
				get { return m_region; }
				private set { m_region = value; }
			}

			public bool ClickEnabled
			{
				get { return m_Enabled; }
				set { m_Enabled = value; }
			}

			public ClickableRegion(VGABitmapControl bitmapControl, NLBitmapRegion region)
			{
				BitmapControl = bitmapControl;

				Region = region;

				m_Enabled = region.IsClickEnabled;
			}

			public void RaiseClicked()
			{
				if (m_event != null)
				{
					m_event(null, null);
				}
			}
		}
		#endregion

		#region IGCUIControl Interface Members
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
			get { return base.TabStop; }
			set { base.TabStop = value; }
		}

		int IGCUIControl.TabIndex
		{
			get { return base.TabIndex; }
			set { base.TabIndex = value; }
		}
		Rectangle IGCUIControl.ClientRectangle
		{
			get { return base.ClientRectangle; }
		}

		event System.Windows.Forms.PaintEventHandler IGCUIControl.Paint
		{
			add { base.Paint += value; }
			remove { base.Paint -= value; }
		}

		event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseMove
		{
			add { base.MouseMove += value; }
			remove { base.MouseMove -= value; }
		}

		event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseDown
		{
			add { base.MouseDown += value; }
			remove { base.MouseDown -= value; }
		}

		event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseUp
		{
			add { base.MouseUp += value; }
			remove { base.MouseUp -= value; }
		}

		event System.Windows.Forms.KeyEventHandler IGCUIControl.KeyDown
		{
			add { base.KeyDown += value; }
			remove { base.KeyDown -= value; }
		}

		event System.Windows.Forms.KeyEventHandler IGCUIControl.KeyUp
		{
			add { base.KeyUp += value; }
			remove { base.KeyUp -= value; }
		}
		#endregion

	
	}
}
