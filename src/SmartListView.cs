using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// A ListView implementation with convenience members that a developer might need to use,
	/// such as autosizing columns.
	/// </summary>
	public class SmartListView : ListView
	{
        private IContainer components;
        private GUISettings.FontRole m_smartFontSize;
		
		#region Overridden Methods

        protected override void Dispose(bool disposing)
        {
			if (disposing)
			{
                if (components != null)
				{
                    components.Dispose();
				}

				// The settings singleton outlives the list. These handlers must go, or the
				// disposed control stays reachable and still receives font changes.
				BaseUIControlFactory.Instance.UISettings.FontsChanged -= OnSmartFontChanged;
				BaseUIControlFactory.Instance.UISettings.FontsChanging -= OnSmartFontChanging;
			}
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// This method is called when the list view item is mouse clicked.
        /// We want to tell which item got clicked, however the list view won't
        /// select it even if a mouse up was registered on an item.
        /// So, we need to make sure the item is selected.
        /// </summary>
        /// <param name="e">Mouse event args</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
			//Overridden to allow tasks list views go stale.
			if (FocusedItem == null)
			{
				// With no focused item, the click gets normal handling. Otherwise base.OnMouseUp
				// is never called, so MouseUp handlers do not run.
				base.OnMouseUp(e);
				return;
			}
            //Capture the current mouse position
            Point ptScreenPosition = new Point(e.X, e.Y);

			//Perform a hit test to see which item is located at the given mouse coordinates:
			NLWinAPI.ListViewHitTestInfo hitTestInfo = NLWinAPI.HitTest(this, ptScreenPosition);

	        // The hit test gives a negative index when the point is on no item.
	        if (hitTestInfo.Item >= 0)
	        {
				// Selection is queued until the current message is done. FocusedItem is read when
				// the queued call runs, so it selects the focused item, not necessarily the one
				// hit.
				BeginInvoke(new Action(() => SelectItemAt(FocusedItem.Index)));
	        }
        }
		/// <summary>
		/// This method selects and highlights the item in the supplied index.
		/// </summary>
		/// <param name="selectedIndex">Index of this item in the list.</param>
		private void SelectItemAt(int selectedIndex)
		{
			if (selectedIndex < 0 || selectedIndex > Items.Count)
			{
				return;
			}
			base.Items[selectedIndex].Selected = true;
		}

		/// <summary>
		/// This method raises the "ItemActivate" event which fires when the user
		/// selects (double-clicks) a List View item.
		/// </summary>
		internal void RaiseItemActivate()
		{
			//Since the 'ItemActivate' event handler is enclosed in the List View's "WndProc' method 
			//we need to invoke this method:
			OnItemActivate(new EventArgs());
		}
		#endregion

		#region private helper methods
		/// <summary>
		/// This method changes the selected state of an item within the List-View control.
		/// </summary>
		private void SelectLastItem()
		{
			//Make sure that the item selected is the current one
			SelectItemAt(FocusedItem.Index);
		}

		/// <summary>
		/// This method resizes the columns on a List View appropriately if there is only
		/// 1 column: set it to the full width, adjusting for the vertical scroll bar when there
		/// are more items in the list than can be shown.  If there is not exactly 1 column,
		/// the list view is asked to refresh its columns.
		/// </summary>
		public void AutoResizeColumns()
		{
			switch (Columns.Count)
			{
				case 1:
					// With one column, that column fills the client width. If more items exist
					// than fit, the scroll bar's width is taken off: 300 - 13 = 287 for a 13-pixel
					// bar.
					Columns[0].Width = ClientSize.Width;
					// A MaxItemCountInView of 0 or less never leaves room for the scroll bar.
					if (MaxItemCountInView > 0 && Items.Count > MaxItemCountInView)
					{
						Columns[0].Width -= NLWinAPI.GetSystemMetrics(NLWinAPI.SystemMetricFlags.CXVSCROLL);
					}
					break;
				default:
					//We call SendMessage to force the list view to refresh the columns
					Type type = GetType().BaseType;
					// SendMessage is looked up by name, so the code runs where ListView lacks it.
					MethodInfo methodInfo = type.GetMethod(@"SendMessage");
					if (methodInfo == null) { AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent); break; } // Mono's ListView has no CE header SendMessage: sized to content, as asked with header style none (LVSCW_AUTOSIZE)

					// The HeaderStyle type and its "none" value are found by reflection in the
					// forms assembly. That value is the one argument passed to SendMessage.
					Type hhs = typeof(ColumnHeaderStyle).Assembly.GetType(@"Microsoft.WindowsCE.Forms.HeaderStyle");
					Object obj = hhs.GetField(@"none").GetValue(hhs);
					methodInfo.Invoke(this, new Object[] { obj });

					break;
			}
		}
        #endregion


        /// <summary>
        /// The number of rows that fit without scrolling. AutoResizeColumns uses it to decide
        /// whether to allow for a scroll bar.
        /// </summary>
        public int MaxItemCountInView
        {
            get { return maxItemCountInView; }
            set { maxItemCountInView = value; }
        }

        private int maxItemCountInView;

        #region IGCUIControl Members

        /// <summary>
        /// Gets the font assigned to the control
        /// </summary>
        public new Font Font
        {
            get
            {
                return BaseUIControlFactory.Instance.UISettings.GetCachedFont(FontSettings);
            }
        }

        /// <summary>
        /// Gets / Sets the Smart font size for the screen.
        /// </summary>
        internal virtual GUISettings.FontRole FontSettings
        {
            get
            {
                return m_smartFontSize;
            }
            set
            {
                m_smartFontSize = value;

                // Recalculate the font from the Smart font size
                base.Font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(value);

            }
        }

        private void OnSmartFontChanging(object sender, ILanguageChangedArgs e)
        {
            // A null Font makes the control use its parent's font until OnSmartFontChanged sets
            // the rebuilt one.
            base.Font = null;
        }

        private void OnSmartFontChanged(object sender, ILanguageChangedArgs e)
        {
            // Use the new font in the control.
            base.Font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(FontSettings);
        }

        #endregion
    }
}
