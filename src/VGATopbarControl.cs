/*
 * A toolbar control that keeps a list holding only scrolling topbar item controls. It wraps each
 * incoming data item in one of these controls. AddControl only records a control in the list and
 * does not add it to Controls. Refresh and child traversal go through the list first and then
 * through the base class. Removal detaches each item from this control's Controls and drops it
 * from the list. The explicit IGCUIControl members forward directly to the base Control. The
 * listener, beginning-item and RemoveAllDataItems members are empty virtual hooks for subclasses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Brimeto.SCS900.UI.VGA
{
	public partial class VGATopbarControl : VGAUIBaseControl, IGCUIControl, IScrollingTopbarControl, IDataItemTextChangeListener, IGCToolbar
	{
		/// <summary>
		/// Ten is only the starting capacity; the list grows as needed.
		/// </summary>
		protected List<IGCUIControl> m_controls = new List<IGCUIControl>( 10 );

		#region Constructor
		
		public VGATopbarControl()
		{
			InitializeComponent();
		}
		
		#endregion

		#region IScrollingTopbarControl Members

		public IScrollingTopbarItemControl AddDataItem( IScrollingTopbarItem dataItem )
		{
			// The cast throws InvalidCastException if dataItem is not a VGAScrollingTopbarItem.
			VGAScrollingTopbarItemControl cntrlItem = new VGAScrollingTopbarItemControl( (VGAScrollingTopbarItem)dataItem );
			AddControl( cntrlItem );
			return cntrlItem;
		}
		
		/// <summary>
		/// No scroll offset is kept here, so the first visible item is always index 0.
		/// </summary>
		public virtual int GetBeginningItem()
		{
			return 0;
		}

		public virtual void SetBeginningItem( int iBeginningItem )
		{
		}

		#endregion

		#region IGCToolbar Members
		public virtual void AddControl( IGCUIControl cntrl )
		{
			// Controls of any other type are ignored without error.
			if( !( cntrl is VGAScrollingTopbarItemControl ) )
				return;

			m_controls.Add( cntrl );
		}

		public override void RefreshDisplay()
		{
			// Refreshes every listed child before the base refresh.
			foreach( IGCUIControl control in m_controls )
			{
				control.RefreshDisplay();
			}

			base.RefreshDisplay();
		}

		public virtual void RemoveControl( IGCUIControl cntrl )
		{
			// Detaches the control from Controls first, then drops it from the list, then hands it
			// to DestroyControl.
			cntrl.RemoveFromParentControl( this, Controls );
			m_controls.Remove( cntrl );
			DestroyControl( cntrl );
		}

		public virtual void RemoveAllControls()
		{
			// The loop indexes over the list without changing it, and the list is cleared only
			// once the loop has finished.
			for( int i = 0; i < m_controls.Count; i++ )
			{
				m_controls[ i ].RemoveFromParentControl( this, Controls );
				DestroyControl( m_controls[ i ] );
			}

			m_controls.Clear();
		}

		protected void DestroyControl( IGCUIControl control )
		{
			// Only controls that are not scrolling item controls are disposed here; item controls
			// are left undisposed.
			if( !( control is VGAScrollingTopbarItemControl ) )
				control.Dispose();
		}
	
		public override bool ForEachChildControl( Func<VGAUIBaseControl, bool> action )
		{
			// Each listed child is cast to VGAUIBaseControl. The walk stops and returns true at
			// the first action that returns true; otherwise the base traversal runs.
			foreach( VGAUIBaseControl child in m_controls )
			{
				if( action( child ) )
					return true;
			}
			
			return base.ForEachChildControl( action );
		}
		#endregion

		#region IDataItemTextChangeListener Members
		public virtual void AddDataItemTextChangeListener( IDataItemTextChangeListener listener )
		{
		}

		public virtual void RemoveDataItemTextChangeListener( IDataItemTextChangeListener listener )
		{
		}
		
		public virtual void OnDataItemTextChanged( object sender, TextChangeEventAgrs e )
		{
		}
		#endregion

		#region IGCUIControl Members
		/// <summary>
		/// These explicit interface properties read and write the same base Control properties, so
		/// callers see identical values through either path.
		/// </summary>
		Point IGCUIControl.Location
		{
			get { return base.Location; }
			set{ base.Location = value; }
		}

		Size IGCUIControl.Size
		{
			get { return base.Size; }
			set{ base.Size = value; }
		}

		Rectangle IGCUIControl.Bounds
		{
			get { return base.Bounds; }
			set{ base.Bounds = value; }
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
			set{ base.TabStop = value; }
		}

		int IGCUIControl.TabIndex
		{
			get { return base.TabIndex; }
			set{ base.TabIndex = value; }
		}

		Rectangle IGCUIControl.ClientRectangle
		{
			get { return base.ClientRectangle; }
		}

		/// <summary>
		/// Subscribing through the interface attaches the handler to this control's own event.
		/// </summary>
		event PaintEventHandler IGCUIControl.Paint
		{
			add { Paint += value; }
			remove{ Paint -= value; }
		}

		event MouseEventHandler IGCUIControl.MouseMove
		{
			add{ MouseMove += value; }
			remove{ MouseMove -= value; }
		}

		event MouseEventHandler IGCUIControl.MouseDown
		{
			add{ MouseDown += value; }
			remove{ MouseDown -= value; }
		}

		event MouseEventHandler IGCUIControl.MouseUp
		{
			add{ MouseUp += value; }
			remove{ MouseUp -= value; }
		}

		event KeyEventHandler IGCUIControl.KeyDown
		{
			add{ KeyDown += value; }
			remove{ KeyDown -= value; }
		}

		event KeyEventHandler IGCUIControl.KeyUp
		{
			add{ KeyUp += value; }
			remove{ KeyUp -= value; }
		}
		#endregion

		public virtual void RemoveAllDataItems()
		{
		}

		#region Base Overrides

		protected override string GetDefaultAutomationName()
		{
			return null;
		}
		#endregion
	}
}
