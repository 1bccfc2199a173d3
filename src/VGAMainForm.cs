/*
 * Hosts the full-screen main map form and lays out its chrome around the map: up to three stacked
 * top toolbars, left toolbars and lightbars, status bar items and up to two bottom menu buttons.
 * Each add method places a control from BaseUIControlFactory metrics, records it in
 * m_controlsToRemove and attaches it with AddToParentControl. The matching remove methods detach
 * it again through that list. While a menu is shown, a VGAOpaqueMainDialogHelper draws it over a
 * cached snapshot of the form. The test hooks then read text and controls from that helper instead
 * of the top toolbars. SetFeatureController must be called before the form loads, because OnLoad
 * uses the controller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.FeatureSet;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
	public class VGAMainForm : VGAMapBaseForm, IGCUIControl, IDisposable, ITestableElement, IGCForm, ITestDialog, ITestTranslatableForm, IGCMapBaseForm, IGCMainForm
	{
		/// <summary>
		/// Left margin shared by top bars, left bars and lightbars; it is read once from the
		/// factory when the class is first used.
		/// </summary>
		protected static int m_iMarginLeft = BaseUIControlFactory.MainformMarginLeft;

		/// <summary>
		/// Snapshot of the form used as the backdrop for menus; DisplayMenu creates it only while
		/// it is null, so later menus reuse the first capture.
		/// </summary>
		public Brimeto.Notelib.NLSmartBitmap m_BackgroundImage;

		/// <summary>
		/// A value above zero means a menu level is open, which stops the map from taking keys.
		/// </summary>
		public int m_iMenuLevel;

		protected IFeatureController m_featureController;

		protected VGAOpaqueMainDialogHelper m_OpaqueDialogHelper;

		/// <summary>
		/// Fixed slots for top toolbars; a null slot is free and is skipped when heights are summed
		/// or bars are refreshed.
		/// </summary>
		protected IGCToolbar[] m_topbars = new IGCToolbar[3];

		/// <summary>
		/// At most two menu buttons are kept; AddMenuButtons ignores any beyond this.
		/// </summary>
		protected IGCUIControl[] m_menuButtons = new IGCUIControl[2];

		protected List<IToolbar> m_leftbars = new List<IToolbar>();

		/// <summary>
		/// The 10 is only the starting capacity, not a limit on status items.
		/// </summary>
		protected List<IGCStatusBarItem> m_statusbarItems = new List<IGCStatusBarItem>(10);

		/// <summary>
		/// Most recently added lightbar; in portrait, AddLeftbar does not stack a new left bar
		/// above this one.
		/// </summary>
		private IToolbar mLastLightbar;

		/// <summary>
		/// Top of the most recently placed left bar, reset to 0 when left bars are cleared.
		/// </summary>
		private int leftbarTop;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Scaled slot height, for example 45 * 2.0 = 90 pixels when HeightScalar is 2.0; the cast
		/// truncates any fraction.
		/// </summary>
		protected int TopbarHeight => (int)(45.0 * BaseUIControlFactory.HeightScalar);

		/// <summary>
		/// Total height of the occupied top bar slots, with no margin added, unlike TopAreaHeight.
		/// </summary>
		protected override int HeightOfTopbars
		{
			get
			{
				int height = 0;
				foreach (IGCToolbar iGCToolbar in m_topbars)
				{
					if (iGCToolbar != null)
					{
						height += iGCToolbar.Height;
					}
				}
				return height;
			}
		}

		/// <summary>
		/// The explicit IGCUIControl members below only pass through to the matching Form
		/// properties and events, so the form can be handled as a generic UI control.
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

		Rectangle IGCUIControl.ClientRectangle => base.ClientRectangle;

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

		event MouseEventHandler IGCUIControl.MouseUp
		{
			add
			{
				base.MouseUp += value;
			}
			remove
			{
				base.MouseUp -= value;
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

		public VGAMainForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// True while m_iMenuLevel is positive; HandleKeyInMap relies on this to keep keys away
		/// from the map while a menu is open.
		/// </summary>
		public bool ShowingMenus()
		{
			return m_iMenuLevel > 0;
		}

		protected override bool HandleKeyInMap()
		{
			return !ShowingMenus();
		}

		/// <summary>
		/// m_featureController must already be set by SetFeatureController, or this throws
		/// NullReferenceException when the form loads.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			m_featureController.ActivateInitialFeature();
			if (MainUIClass.MainFormDisplayedAction != null)
			{
				MainUIClass.MainFormDisplayedAction.Invoke(this);
			}
			Icon = Properties.Resources.MainFormIcon;
		}

		/// <summary>
		/// Puts the bar in the first free slot i at top = m_iMarginTop + i * TopbarHeight, so with
		/// a 45-pixel height slot 2 sits 90 pixels below the top margin; if all three slots are
		/// taken, the bar is neither placed nor attached.
		/// </summary>
		public void AddTopbarControl(IGCToolbar control)
		{
			int width = BaseUIControlFactory.ScreenWidth - (m_iMarginLeft + VGAMapBaseForm.m_iMarginRight);
			bool added = false;
			for (int i = 0; i < m_topbars.Length; i++)
			{
				if (m_topbars[i] == null)
				{
					control.Bounds = new Rectangle(m_iMarginLeft, VGAMapBaseForm.m_iMarginTop + (i * TopbarHeight), width, TopbarHeight);
					m_topbars[i] = control;
					added = true;
					break;
				}
			}
			if (!added)
			{
				return;
			}
			// The exact type is compared, so subclasses of VGAFixedTopbarControl do not get the
			// divider.
			if (control.GetType() == typeof(VGAFixedTopbarControl))
			{
				((IFixedTopbarControl)control).ShouldShowDivider = true;
			}
			// Recording the bar here lets RemoveTopbarControl and RemoveAllTopControls find and
			// detach it later.
			m_controlsToRemove.Add(control);
			control.AddToParentControl(this, base.Controls);
			control.RefreshDisplay();
		}

		protected override void EnsureVGAResolution()
		{
			base.EnsureVGAResolution();
		}

		/// <summary>
		/// Returns the slot count, 3, when every slot is filled.
		/// </summary>
		private int FirstEmptyTopbarIndex
		{
			get
			{
				int index = 0;
				while (index < m_topbars.Length)
				{
					if (m_topbars[index] == null)
					{
						break;
					}
					index++;
				}
				return index;
			}
		}

		/// <summary>
		/// The loop runs at most once and acts as a null guard; the bar is hidden during layout and
		/// its old visibility is restored at the end.
		/// </summary>
		public void AddLeftbar(IToolbar leftbar)
		{
			while (leftbar != null)
			{
				bool visible = leftbar.Visible;
				if (visible)
				{
					leftbar.Visible = false;
				}
				int left = m_iMarginLeft;
				// Refreshing first gives the bar its real Height before the portrait top is worked
				// out from it.
				leftbar.RefreshDisplay();
				int heightBelow = (BaseUIControlFactory.ShowingKeyboard ? BaseUIControlFactory.KeyboardHeight : 0) + leftbar.Height;
				// Portrait places the bar near the bottom of the form, above the keyboard when it
				// is shown; landscape places it just under the top bars.
				int top = (BaseUIControlFactory.Portrait ? (base.Height - heightBelow - BaseUIControlFactory.LeftBarYOffset) : (HeightOfTopbars + VGAMapBaseForm.m_iMarginTop));
				// In landscape each new bar goes to the right of the previous one, at that bar's X
				// plus its Width.
				if (m_leftbars.Count > 0 && !BaseUIControlFactory.Portrait)
				{
					left = m_leftbars[m_leftbars.Count - 1].Location.X + m_leftbars[m_leftbars.Count - 1].Width;
				}
				else if (m_leftbars.Count > 0 && m_leftbars[m_leftbars.Count - 1] != mLastLightbar)
				{
					// In portrait the bar stacks directly above the previous one; for example, a
					// previous bar at Y=500 and a new bar 60 high give top 440. If the previous
					// bar is the last lightbar, the bottom-based top is kept instead.
					top = m_leftbars[m_leftbars.Count - 1].Location.Y - leftbar.Height;
				}
				m_leftbars.Add(leftbar);
				leftbar.Location = new Point(left, top);
				leftbarTop = top;
				m_controlsToRemove.Add(leftbar);
				leftbar.AddToParentControl(this, base.Controls);
				leftbar.BringToFront();
				leftbar.RefreshDisplay();
				if (visible)
				{
					leftbar.Visible = true;
				}
				break;
			}
		}

		public int GetLeftbarTop()
		{
			return leftbarTop;
		}

		/// <summary>
		/// A lightbar always starts at the left margin under the top bars; in portrait it also
		/// drops below the map toolbar buttons.
		/// </summary>
		public void AddLightbar(IToolbar leftbar)
		{
			while (leftbar != null)
			{
				bool visible = leftbar.Visible;
				if (visible)
				{
					leftbar.Visible = false;
				}
				m_leftbars.Add(leftbar);
				mLastLightbar = leftbar;
				int top = (BaseUIControlFactory.Portrait ? (HeightOfTopbars + VGAMapBaseForm.m_iMarginTop + BaseUIControlFactory.MapToolbarButtonHeight) : (HeightOfTopbars + VGAMapBaseForm.m_iMarginTop));
				leftbar.Location = new Point(m_iMarginLeft, top);
				m_controlsToRemove.Add(leftbar);
				leftbar.AddToParentControl(this, base.Controls);
				leftbar.BringToFront();
				leftbar.RefreshDisplay();
				if (visible)
				{
					leftbar.Visible = true;
				}
				break;
			}
		}

		/// <summary>
		/// Detaches each left bar that is still recorded in m_controlsToRemove, and has every
		/// VGALightbarToolbar destroy its own controls, before all left bar state is reset.
		/// </summary>
		public void RemoveAllLeftbars()
		{
			for (int i = 0; i < m_leftbars.Count; i++)
			{
				for (int j = 0; j < m_controlsToRemove.Count; j++)
				{
					if (m_leftbars[i] == m_controlsToRemove[j])
					{
						m_controlsToRemove[j].RemoveFromParentControl(this, base.Controls);
						m_controlsToRemove.RemoveAt(j);
						break;
					}
				}
				if (m_leftbars[i].GetType() == typeof(VGALightbarToolbar))
				{
					((VGALightbarToolbar)m_leftbars[i]).DestroyLightBarControls();
				}
			}
			mLastLightbar = null;
			m_leftbars.Clear();
			leftbarTop = 0;
		}

		/// <summary>
		/// Detaches the bar and frees its slot so a later AddTopbarControl can reuse it; the bar is
		/// not disposed here.
		/// </summary>
		public void RemoveTopbarControl(IGCToolbar control)
		{
			for (int i = 0; i < m_controlsToRemove.Count; i++)
			{
				if (control == m_controlsToRemove[i])
				{
					m_controlsToRemove[i].RemoveFromParentControl(this, base.Controls);
					m_controlsToRemove.RemoveAt(i);
					break;
				}
			}
			for (int j = 0; j < m_topbars.Length; j++)
			{
				if (control == m_topbars[j])
				{
					m_topbars[j] = null;
					break;
				}
			}
		}

		/// <summary>
		/// Scrolling top bars first stop listening to each other and drop their data items, before
		/// any bar is detached.
		/// </summary>
		public void RemoveAllTopControls()
		{
			List<IScrollingTopbarControl> list = new List<IScrollingTopbarControl>();
			for (int i = 0; i < m_topbars.Length; i++)
			{
				if (m_topbars[i] is IScrollingTopbarControl scrollingTopbarControl)
				{
					list.Add(scrollingTopbarControl);
				}
			}
			for (int j = 0; j < list.Count; j++)
			{
				for (int k = 0; k < list.Count; k++)
				{
					if (j != k)
					{
						// Each scrolling top bar must also implement IDataItemTextChangeListener,
						// or this cast throws InvalidCastException.
						list[k].RemoveDataItemTextChangeListener((IDataItemTextChangeListener)list[j]);
					}
				}
				list[j].RemoveAllDataItems();
			}
			// Only bars still recorded in m_controlsToRemove are detached and disposed, but every
			// slot is cleared either way.
			for (int l = 0; l < m_topbars.Length; l++)
			{
				for (int m = 0; m < m_controlsToRemove.Count; m++)
				{
					if (m_topbars[l] == m_controlsToRemove[m])
					{
						m_controlsToRemove[m].RemoveFromParentControl(this, base.Controls);
						((IDisposable)m_controlsToRemove[m]).Dispose();
						m_controlsToRemove.RemoveAt(m);
						break;
					}
				}
				m_topbars[l] = null;
			}
		}

		/// <summary>
		/// Status items are detached and disposed, so they cannot be added again after this call.
		/// </summary>
		public override void RemoveStatusBars()
		{
			foreach (IGCStatusBarItem item in m_statusbarItems)
			{
				item.RemoveFromParentControl(this, base.Controls);
				((IDisposable)item).Dispose();
			}
			m_statusbarItems.Clear();
		}

		/// <summary>
		/// The item stays hidden while it is sized and placed, then gets back the visibility it had
		/// on entry.
		/// </summary>
		public override void AddStatusBarItem(IGCStatusBarItem item)
		{
			bool visible = item.Visible;
			item.Visible = false;
			item.AddToParentControl(this, base.Controls);
			m_statusbarItems.Add(item);
			item.BringToFront();
			StatusItemType itemType = item.GetItemType();
			int statusbarHeight = BaseUIControlFactory.StatusbarHeight;
			int width = BaseUIControlFactory.StatusbarDefaultWidth;
			switch (itemType)
			{
			case StatusItemType.Connection:
				width = BaseUIControlFactory.StatusbarConnectionWidth;
				break;
			case StatusItemType.AutoZoom:
				width = BaseUIControlFactory.StatusbarDefaultWidth;
				break;
			default:
				// WAN, battery and charging items share the battery width; other types not matched
				// above keep the default width.
				width = ((itemType == StatusItemType.WAN || itemType == StatusItemType.Battery || itemType == StatusItemType.Charging) ? BaseUIControlFactory.StatusbarBatteryWidth : width);
				break;
			}
			int top = BaseUIControlFactory.StatusbarTop;
			int left;
			switch (itemType)
			{
			case StatusItemType.Mode:
				left = BaseUIControlFactory.StatusbarModeLeft;
				break;
			case StatusItemType.Connection:
				left = BaseUIControlFactory.StatusbarConnectionLeft;
				break;
			case StatusItemType.WAN:
			case StatusItemType.Battery:
			case StatusItemType.Charging:
				left = BaseUIControlFactory.StatusbarBatteryLeft;
				break;
			case StatusItemType.AutoZoom:
				left = BaseUIControlFactory.StatusbarWanLeft;
				break;
			case StatusItemType.ActiveFeature:
				left = BaseUIControlFactory.StatusbarFeatureLeft;
				break;
			case StatusItemType.ActiveFeature1:
				left = BaseUIControlFactory.StatusbarFeature1Left;
				break;
			// Item types with no column of their own get left = -1.
			default:
				left = -1;
				break;
			}
			item.Location = new Point(left, top);
			item.Size = new Size(width, statusbarHeight);
			// The background is cut from the map border image at the item's position in form
			// coordinates, so the item blends into the frame behind it.
			Rectangle bounds = item.ClientRectangle;
			bounds.Location = item.Location;
			item.AdjustSize(width, statusbarHeight, VGAMapFrame.CreateMapBorderBackgroundImage(bounds));
			item.Visible = visible;
		}

		/// <summary>
		/// Layout is suspended so adding many items triggers a single layout pass.
		/// </summary>
		public override void AddStatusBarItems(IGCStatusBarItem[] items)
		{
			SuspendLayout();
			for (int i = 0; i < items.Length; i++)
			{
				IGCStatusBarItem item = items[i];
				AddStatusBarItem(item);
			}
			ResumeLayout();
		}

		/// <summary>
		/// Packs the occupied slots from the top margin downward, so empty slots leave no gaps; for
		/// example, with slot 0 empty, 45-pixel bars in slots 1 and 2 land at the margin and 45
		/// pixels below it. The width here also leaves room for the keyboard.
		/// </summary>
		public void RefreshTopBars(bool bBringToFrontNow)
		{
			int top = VGAMapBaseForm.m_iMarginTop;
			for (int i = 0; i < m_topbars.Length; i++)
			{
				IGCToolbar iGCToolbar = m_topbars[i];
				if (iGCToolbar != null)
				{
					iGCToolbar.Bounds = new Rectangle(m_iMarginLeft, top, BaseUIControlFactory.ScreenWidth - (m_iMarginLeft + VGAMapBaseForm.m_iMarginRight) - BaseUIControlFactory.KeyboardWidth, iGCToolbar.Height);
					iGCToolbar.RefreshDisplay();
					top += iGCToolbar.Height;
					if (bBringToFrontNow)
					{
						iGCToolbar.BringToFront();
					}
				}
			}
		}

		public void InvalidateTopBars()
		{
			foreach (IGCToolbar iGCToolbar in m_topbars)
			{
				if (iGCToolbar != null)
				{
					iGCToolbar.Invalidate(iGCToolbar.ClientRectangle);
				}
			}
		}

		public override void RefreshDisplay()
		{
			// Status items are brought to the front after the top bars are refreshed, so they stay
			// drawn above them.
			TurnOnCompositeDrawingForTopLevelForm();
			RefreshTopBars(bBringToFrontNow: false);
			foreach (IGCStatusBarItem statusbarItem in m_statusbarItems)
			{
				statusbarItem.BringToFront();
			}
			base.RefreshDisplay();
		}

		/// <summary>
		/// While a menu is open, the helper's text is reported first and then the base form's text.
		/// </summary>
		public override void GetDisplayedText(List<ITestDisplayedStringItem> textErrors)
		{
			if (HasMenus())
			{
				m_OpaqueDialogHelper.GetDisplayedText(textErrors);
			}
			base.GetDisplayedText(textErrors);
		}

		/// <summary>
		/// Visits top bars (skipped while a menu is open), menu buttons, status items, visible
		/// controls of the left bars, and finally the base controls, stopping at the first action
		/// that returns true.
		/// </summary>
		public override bool ForEachControl(Func<VGAUIBaseControl, bool> action)
		{
			if (!HasMenus())
			{
				for (int j = 0; j < m_topbars.Length; j++)
				{
					// Each top bar is cast directly, so it must derive from VGAUIBaseControl.
					VGAUIBaseControl topbar = (VGAUIBaseControl)m_topbars[j];
					if (topbar != null && action(topbar))
					{
						return true;
					}
				}
			}

			for (int i = 0; i < m_menuButtons.Length; i++)
			{
				VGAUIBaseControl menu = m_menuButtons[i] as VGAUIBaseControl;
				if (menu != null && action(menu))
				{
					return true;
				}
			}

			foreach (IGCStatusBarItem m_statusbarItem in m_statusbarItems)
			{
				if (action((VGAUIBaseControl)m_statusbarItem))
				{
					return true;
				}
			}
			foreach (IToolbar itb in m_leftbars)
			{
				foreach (IGCUIControl current in itb.GetControls())
				{
					if (current.Visible)
					{
						bool flag = current is VGAUIBaseControl;
						if (flag && (action((VGAUIBaseControl)current)))
						{
							return true;
						}
					}
				}
			}
			return base.ForEachControl(action);
		}

		/// <summary>
		/// Top bars are disposed and cleared after the base removal; among the left bars, only the
		/// first lightbar found has its controls destroyed.
		/// </summary>
		public override void RemoveAllControls()
		{
			base.RemoveAllControls();
			for (int i = 0; i < m_topbars.Length; i++)
			{
				if (m_topbars[i] != null)
				{
					((IDisposable)m_topbars[i]).Dispose();
					m_topbars[i] = null;
				}
			}
			for (int j = 0; j < m_leftbars.Count; j++)
			{
				if (m_leftbars[j].GetType() == typeof(VGALightbarToolbar))
				{
					((VGALightbarToolbar)m_leftbars[j]).DestroyLightBarControls();
					break;
				}
			}
			m_leftbars.Clear();
			leftbarTop = 0;
		}

		/// <summary>
		/// Null entries are skipped and at most two buttons are stored, laid out left to right
		/// along the bottom edge; with a 4-pixel interval and 100-pixel buttons, they start at x =
		/// 4 and x = 108.
		/// </summary>
		public void AddMenuButtons(IGCUIControl[] menuButtons)
		{
			int left = VGAMapBaseForm.m_verticalInterval;
			int buttonIndex = 0;
			for (int i = 0; i < menuButtons.Length; i++)
			{
				IGCUIControl iGCUIControl = menuButtons[i];
				if (iGCUIControl == null)
				{
					continue;
				}
				if (buttonIndex == m_menuButtons.Length)
				{
					return;
				}
				iGCUIControl.Location = new Point(left, BaseUIControlFactory.ScreenHeight - (VGAMapBaseForm.m_iMarginBottom + iGCUIControl.Height));
				m_controlsToRemove.Add(iGCUIControl);
				iGCUIControl.AddToParentControl(this, base.Controls);
				m_menuButtons[buttonIndex++] = iGCUIControl;
				left += iGCUIControl.Width + VGAMapBaseForm.m_verticalInterval;
			}
		}

		/// <summary>
		/// Removing the buttons also disposes the menu helper, so any open menu goes away with
		/// them.
		/// </summary>
		public void RemoveMenuButtons()
		{
			for (int i = 0; i < m_menuButtons.Length; i++)
			{
				IGCUIControl iGCUIControl = m_menuButtons[i];
				if (iGCUIControl != null)
				{
					m_menuButtons[i] = null;
					iGCUIControl.RemoveFromParentControl(this, base.Controls);
				}
			}
			RemoveOpaqueDialogHelper();
		}

		private void RemoveOpaqueDialogHelper()
		{
			if (m_OpaqueDialogHelper != null)
			{
				m_OpaqueDialogHelper.Dispose();
				m_OpaqueDialogHelper = null;
			}
		}

		private bool HasMenus()
		{
			return m_OpaqueDialogHelper != null && m_OpaqueDialogHelper.HasMenus;
		}

		public override ITestDisplayedStringsReport GenerateDisplayStringsReport(string reportId)
		{
			if (HasMenus())
			{
				return m_OpaqueDialogHelper.GenerateDisplayStringsReport(reportId);
			}
			return base.GenerateDisplayStringsReport(reportId);
		}

		/// <summary>
		/// Any previous menu helper is disposed first, so only one menu overlay exists at a time;
		/// the main menu sets its items per row from the item count, while feature menus use a
		/// fixed value.
		/// </summary>
		public void DisplayMenu(IGCMenuItem[] items, INLFormattableSmartString title, bool IsMainMenu)
		{
			RemoveOpaqueDialogHelper();
			if (m_BackgroundImage == null)
			{
				m_BackgroundImage = VGAOpaqueDialogHelper.ControlAsBackgroundBitmap(this, true);
			}
			m_OpaqueDialogHelper = new VGAOpaqueMainDialogHelper(this, items, m_BackgroundImage, title, IsMainMenu ? BaseUIControlFactory.MainMenuItemsPerRow(items.Length) : BaseUIControlFactory.FeatureMenuItemsPerRow);
		}

		/// <summary>
		/// The factory's top margin is added once, and only when at least one top bar exists; in
		/// portrait the map button row height is always added.
		/// </summary>
		protected override int TopAreaHeight
		{
			get
			{
				int height = 0;
				foreach (IGCToolbar iGCToolbar in m_topbars)
				{
					if (iGCToolbar != null)
					{
						if (height == 0)
						{
							height = BaseUIControlFactory.TopMargin;
						}
						height += iGCToolbar.Size.Height;
					}
				}
				if (BaseUIControlFactory.Portrait)
				{
					height += m_vgaMapButtons.Height;
				}
				return height;
			}
		}

		/// <summary>
		/// Returns the rightmost edge of the vertical left bars, or 0 when there are none.
		/// </summary>
		protected override int GetLeftEdge()
		{
			int result = 0;
			using (List<IToolbar>.Enumerator enumerator = m_leftbars.GetEnumerator())
			{
				IToolbar itb;
				while (enumerator.MoveNext())
				{
					itb = enumerator.Current;
					if (itb.Orientation == ToolbarOrientation.Vertical)
					{
						Point location = itb.Location;
						if (location.X + itb.Size.Width > result)
						{
							result = location.X + itb.Size.Width;
						}
					}
				}
			}
			return result;
		}

		public void SetFeatureController(IFeatureController featureController)
		{
			m_featureController = featureController;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sizes a borderless, fixed-position form to the factory screen size; in the emulator UI
		/// it instead gets a fixed dialog border and a control box, with no minimize or maximize
		/// buttons.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			base.AutoScaleDimensions = new SizeF(192f, 192f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			AutoScroll = false;
			BackColor = Color.White;
			base.ClientSize = new Size(BaseUIControlFactory.ScreenWidth, BaseUIControlFactory.ScreenHeight);
			base.Location = new Point(0, 0);
			Name = "";
			base.WindowState = FormWindowState.Normal;
			base.ControlBox = false;
			base.MinimizeBox = false;
			base.MaximizeBox = false;
			base.FormBorderStyle = FormBorderStyle.None;
			if (BaseUIControlFactory.IsEmulatorUI)
			{
				base.FormBorderStyle = FormBorderStyle.FixedDialog;
				base.ControlBox = true;
				base.MaximizeBox = false;
				base.MinimizeBox = false;
			}
			ResumeLayout(performLayout: false);
		}
	}
}
