/*
 * Hosts a workflow dialog that stacks its content controls vertically inside an inner panel
 * (pFather), which sits in an outer panel (pGrandpa) beside a custom vertical scrollbar, under a
 * title label and divider and an optional tab strip, with three bottom buttons and centred status
 * bar items. OnLoad sizes the frame and places the buttons and status items. RefreshDisplay then
 * measures every child through RefreshControlsDisplay, stacks the children with
 * FixControlPositions and decides whether the scrollbar is needed, narrowing the content when it
 * is. Scrolling never moves pFather itself: vScrollBar_ValueChanged and MoveControls shift each
 * child's Top by the scaled scrollbar value, and pFatherVisualHeight carries the measured content
 * height from layout to scrolling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.SCS900.Resources;
using Brimeto.Notelib;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    public partial class VGAFlowLayoutDialog : VGABaseDialog, IGCUIControl, IGCForm, IGCDialog, IGCFlowLayoutDialog
    {
		#region Variables
		/// <summary>
		/// True from construction or load until the end of the next RefreshDisplay. While it is
		/// true, HasVisibleHelpDisplayUponEntry can report help, the keyboard is hidden on refresh,
		/// and the automatic scroll to the bottom is skipped.
		/// </summary>
		private bool m_bHasInit = false;
        private SmartPictureBox pictureBox1;
		/// <summary>
		/// When true, RefreshDisplay keeps the start-up splash picture on screen even after content
		/// has been laid out.
		/// </summary>
		private bool bAutoAccept;
		
        /// <summary>
        /// All three button events are raised with the dialog as sender and null EventArgs, so
        /// handlers must not read e.
        /// </summary>
        public event EventHandler OnCancel;
        public event EventHandler OnOK;
        public event EventHandler OnBack;
        /// <summary>
        /// Posted with BeginInvoke at the end of OnLoad, so it fires after the load handler has
        /// returned.
        /// </summary>
        public event EventHandler OnDialogLoaded;
		
		/// <summary>
		/// Static, so all instances share one background bitmap. OnLoad loads it the first time;
		/// GetBackgroundImage and pGrandpa_Paint need it loaded.
		/// </summary>
		protected static Brimeto.Notelib.NLSmartBitmap m_backgroundImage;
		
        /// <summary>
        /// Filled by AddStatusItem before the form loads; OnLoad parents and places every item in
        /// the list.
        /// </summary>
        protected List<IGCStatusBarItem> m_StatusItems = new List<IGCStatusBarItem>();
        /// <summary>
        /// Union of all status item bounds, grown by 2 pixels on each side. It stays empty when
        /// there are no items, which makes HandleStatusItems do nothing.
        /// </summary>
        protected Rectangle m_StatusItemsBorder = new Rectangle(0, 0, 0, 0);
        /// <summary>
        /// Last horizontal shift HandleStatusItems applied to centre the status items.
        /// </summary>
        protected int m_StatusItemsBorderOffset = 0;
        /// <summary>
        /// Passed by ref into RefreshControlsDisplay, which sets it to false on every call.
        /// </summary>
        protected bool m_supressSecondRefresh = true;
        protected bool m_moveBackButton = false;

		private Color m_bottomColor = Color.Lime;
		private Color m_middleColor = Color.Gold;
		private Color m_topColor = Color.LightGray;

		/// <summary>
		/// Layout metrics are read from BaseUIControlFactory once, when the type is first used, and
		/// do not follow later changes to the factory values.
		/// </summary>
		private static int vScrollBarSize = BaseUIControlFactory.FlowlayoutScrollWidth;
		private static int iMargin = BaseUIControlFactory.FlowlayoutMargin;
		private static int iBottomMargin = BaseUIControlFactory.FlowlayoutBottomMargin;
		private static int iButtonBottomMargin = BaseUIControlFactory.MainformMarginBottom;
		private static int iButtonInterval = BaseUIControlFactory.MainformVerticalInterval;
		#endregion

		#region ConstructorDestructor
        /// <summary>
        /// The constructor sets the flags first, then builds the designer controls, then sizes the
        /// divider from its image and hooks the tab strip. HandleStatusItems is posted with
        /// BeginInvoke, and it returns at once unless OnLoad has already computed a non-empty
        /// m_StatusItemsBorder.
        /// </summary>
        public VGAFlowLayoutDialog()
        {
			pFatherVisualHeight = 0;
			m_bHasInit = true;
			TabViewEnabled = false;
            ScrollBarAtTop = false;
            pictureBox1 = null;
            bAutoAccept = false;
			
        	InitializeComponent();
			SuspendLayout();
			
			lUnderLine.Size = BaseUIControlFactory.Instance.UISettings.GetWorkflowDividerImage().Size;
            tabControl.OnOpenPanel += new System.EventHandler(this.OnTabControlOpenPanel);
            EnsureVGAResolution();
            BeginInvoke(new Action(HandleStatusItems));
        }
		#endregion
		
		#region Public Methods
        /// <summary>
        /// Covers the whole client area with a picture box. OnLoad brings it to the front, and
        /// RefreshDisplay removes and disposes it once content has height, unless bAutoAccept is
        /// true. Call it before the form loads so OnLoad raises it above the buttons.
        /// </summary>
        public void ShowBackgroundAtStart(Notelib.NLSmartBitmap background, bool bAutoAccept)
        {
            this.bAutoAccept = bAutoAccept;
            pictureBox1 = new SmartPictureBox();
            pictureBox1.SetBitmap(background, false);
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.Size = new Size(ClientSize.Width, ClientSize.Height);
            Controls.Add(pictureBox1);
        }

        /// <summary>
        /// Client width less whatever the keyboard takes: the fixed keyboard width when the active
        /// panel has focused editable text, else the keyboard width if a keyboard is showing, else
        /// nothing. For example, with a client width of 640 and a showing keyboard 200 wide, the
        /// result is 440.
        /// </summary>
        private int MinimumFormWidth
        {
            get
            {
                return ClientSize.Width - (HasVisibleHelpDisplayUponEntry() ? BaseUIControlFactory.FixedKeyboardWidth : (BaseUIControlFactory.ShowingKeyboard ? BaseUIControlFactory.KeyboardWidth : 0));
            }
        }
        protected virtual bool HasKeyboard
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Same rule as MinimumFormWidth applied to pGrandpa's height, and it also subtracts one
        /// iMargin.
        /// </summary>
        private int MinimumFormHeight
        {
            get
            {
                return pGrandpa.Height - (HasVisibleHelpDisplayUponEntry() ? BaseUIControlFactory.FixedKeyboardHeight : (BaseUIControlFactory.ShowingKeyboard ? BaseUIControlFactory.KeyboardHeight : 0)) - iMargin;
            }
        }
        private bool HasVisibleHelpDisplayUponEntry()
        {
            return HasVisibleHelpDisplayUponEntry(false);
        }
        /// <summary>
        /// Returns false while m_bHasInit is false, unless the caller says a display refresh is
        /// running. Otherwise it is true only when the active panel exists and its focused item is
        /// editable text.
        /// </summary>
        private bool HasVisibleHelpDisplayUponEntry(bool isRefreshingDisplay)
        {
            if (!m_bHasInit && !isRefreshingDisplay)
            {
                return false;
            }

            VGAExpandablePanel activePanel = GetActivePanel();
            return activePanel != null && activePanel.IsFocusedTextEditable();
        }

        /// <summary>
        /// Sets m_bHasInit before the base load, so keyboard-aware sizes below can see the active
        /// panel.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            m_bHasInit = true;
            base.OnLoad(e);

            // Size the top level controls
            lUnderLine.Location = new Point(3, 35);
            // pGrandpa fills the client area. pFather and the scrollbar are placed inside it,
            // shrunk by the margins and by any keyboard area.
            pGrandpa.Location = new Point(0, 0);
            pGrandpa.Size = new Size(ClientSize.Width, ClientSize.Height);
            if (m_backgroundImage == null)
            {
                m_backgroundImage = BaseUIControlFactory.Instance.UISettings.GetWorkflowBackgroundImage();
            }

            pFather.Location = new Point(iMargin, iMargin);
            pFather.Size = new Size(MinimumFormWidth - iMargin * 2, MinimumFormHeight - iBottomMargin);
            vScrolBar.Size = new Size(vScrollBarSize, pFather.Height);
            vScrolBar.Location = new Point(MinimumFormWidth - vScrolBar.Width - iMargin, iMargin);
            // The tab strip, buttons and divider start with zero height and only get real heights
            // in RefreshDisplay, so nothing shows half laid out before the first refresh.
            tabControl.Height = 0;
            backButton.TabStop = false;
            okButton.Size = okButton.Image.Size;
            cancelButton.Size = cancelButton.Image.Size;
            backButton.Size = backButton.Image.Size;
            cancelButton.Location = new Point(iButtonInterval, BaseUIControlFactory.ScreenHeight - (iButtonBottomMargin + cancelButton.Height));
            okButton.Location = new Point(BaseUIControlFactory.ScreenWidth - iButtonInterval - okButton.Width, BaseUIControlFactory.ScreenHeight - (iButtonBottomMargin + okButton.Height));
            // In landscape the back button sits one interval left of OK. For example, a screen 640
            // wide, an interval of 10 and two buttons 150 wide give 640-10-150-10-150 = 320. In
            // portrait it is centred instead: 320-75 = 245.
            int MoveLeftOffset = BaseUIControlFactory.ScreenWidth - iButtonInterval - okButton.Width - iButtonInterval - backButton.Width;
            if (BaseUIControlFactory.Portrait)
            {
                MoveLeftOffset = BaseUIControlFactory.ScreenWidth / 2 - backButton.Width / 2;
            }
            backButton.Location = new Point(MoveLeftOffset, BaseUIControlFactory.ScreenHeight - (iButtonBottomMargin + cancelButton.Height));
            cancelButton.Height = 0;
            okButton.Height = 0;
            backButton.Height = 0;
            lUnderLine.Height = 0;

            m_StatusItemsBorder = new Rectangle(0, 0, 0, 0);
            // Each item is parented and placed, then its bounds are merged into
            // m_StatusItemsBorder. The first item starts the rectangle and later ones are unioned
            // in. For example, items at (100,0,50,20) and (160,0,40,20) give (100,0,100,20), which
            // Inflate turns into (98,-2,104,24).
            foreach (IGCStatusBarItem item in m_StatusItems)
            {
                AddStatusBarItemToParent(item);
                item.BringToFront();
                if (m_StatusItemsBorder.Width == 0)
                {
                    m_StatusItemsBorder = new Rectangle(item.Location.X, item.Location.Y, item.Size.Width, item.Size.Height);
                }
                else
                {
                    m_StatusItemsBorder = Rectangle.Union(m_StatusItemsBorder, new Rectangle(item.Location.X, item.Location.Y, item.Size.Width, item.Size.Height));
                }
            }
            if (m_StatusItemsBorder.Width > 0)
            {
                m_StatusItemsBorder.Inflate(2, 2);
            }
            if (OnDialogLoaded != null)
            {
                BeginInvoke(OnDialogLoaded);
            }

            // A splash picture, when present, must stay above everything; otherwise the bottom
            // buttons are raised above the content panels.
            if (pictureBox1 != null)
            {
                pictureBox1.BringToFront();
            }
            else
            {
                cancelButton.BringToFront();
                okButton.BringToFront();
                backButton.BringToFront();
            }
            FormLoaded(this, new EventArgs());
        }
		
        /// <summary>
        /// With a splash picture showing, composite drawing is switched on later through a posted
        /// call, after pending messages have been handled, rather than during load.
        /// </summary>
        private void FormLoaded(object sender, EventArgs e)
        {
            if (pictureBox1 != null)
            {
                BeginInvoke(new EventHandler(DelayedFormLoaded));
                return;
            }
            EnableCompositeDrawing();
        }

        private void EnableCompositeDrawing()
        {
            TurnOnCompositeDrawingForTopLevelForm();
        }

        private void DelayedFormLoaded(object sender, EventArgs e)
        {
            EnableCompositeDrawing();
        }

        /// <summary>
        /// Parents the item on the form itself, not on pFather, so content scrolling never moves
        /// it. Width and left edge come from the item type: battery, charging and solar share one
        /// slot, connection has its own width, and an unlisted type gets the default width with
        /// left set to -1. The item then gets a frame background cut for its exact screen bounds.
        /// </summary>
        protected void AddStatusBarItemToParent(IGCStatusBarItem item)
        {
            item.AddToParentControl(this, Controls);
            item.BringToFront();

            StatusItemType itemType = item.GetItemType();
            int height = BaseUIControlFactory.StatusbarHeight;
            int width = BaseUIControlFactory.StatusbarDefaultWidth;
            if (itemType == StatusItemType.connectionStatus)
            {
                width = BaseUIControlFactory.StatusbarConnectionWidth;
            }
            else if (itemType == StatusItemType.batterStatus || itemType == StatusItemType.chargingStatus || itemType == StatusItemType.solarStatus)
            {
                width = BaseUIControlFactory.StatusbarBatteryWidth;
            }

            int top = BaseUIControlFactory.StatusbarTop;
            int left;
            switch (itemType)
            {
                case StatusItemType.modeStatus:
                    left = BaseUIControlFactory.StatusbarModeLeft;
                    break;
                case StatusItemType.connectionStatus:
                    left = BaseUIControlFactory.StatusbarConnectionLeft;
                    break;
                case StatusItemType.batterStatus:
                case StatusItemType.chargingStatus:
                case StatusItemType.solarStatus:
                    left = BaseUIControlFactory.StatusbarBatteryLeft;
                    break;
                case StatusItemType.wanStatus:
                    left = BaseUIControlFactory.StatusbarWanLeft;
                    break;
                case StatusItemType.featureStatus:
                    left = BaseUIControlFactory.StatusbarFeatureLeft;
                    break;
                case StatusItemType.feature1Status:
                    left = BaseUIControlFactory.StatusbarFeature1Left;
                    break;
                default:
                    left = -1;
                    break;
            }
            item.Location = new Point(left, top);
            item.Size = new Size(width, height);

            Rectangle itemBounds = item.ClientRectangle;
            itemBounds.Location = item.Location;
            item.AdjustSize(width, height, VGAMapFrame.CreateMapBorderBackgroundImage(itemBounds));
        }
		#endregion
		
		#region Required Methods
        /// <summary>
        /// Copies the part of the shared background image under rect into a new bitmap of rect's
        /// size. The caller owns the returned bitmap.
        /// </summary>
        protected static Notelib.NLSmartBitmap GetBackgroundImage(Rectangle rect)
        {
            Brimeto.Notelib.NLSmartBitmap bmp = new Brimeto.Notelib.NLSmartBitmap(rect.Width, rect.Height, "");
            using (Graphics memoryGraph = bmp.CreateGraphics())
            {
                m_backgroundImage.Draw(memoryGraph, 0, 0, rect, GraphicsUnit.Pixel);
            }
            return bmp;
        }
        /// <summary>
        /// Derived classes should implement this to override the default behavior.
        /// </summary>
        protected virtual bool ShouldHideTitleControl
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Base dialogs have no main control. When a subclass returns one, RefreshDisplay may give
        /// it the leftover height, and ActiveMap exposes it if it is an ITestMap.
        /// </summary>
        protected virtual IGCMainControl MainControl
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Getter returns NLSmartString.Empty when the label has no text. Setter also copies the
        /// label's resolved text into the form's Text, which GetDialogName and the window caption
        /// rely on.
        /// </summary>
        public NLSmartString TitleText
        {
            get
            {
                if (lChild.SmartText != null)
                    return lChild.SmartText;
                else
                    return NLSmartString.Empty;
            }
            set
            {
                lChild.SmartText = value;
                Text = lChild.Text;
            }
        }

        public bool TabViewEnabled
        {
            get
            {
                return m_TabViewEnabled;
            }
            set
            {
                m_TabViewEnabled = value;
            }
        }
        private bool m_TabViewEnabled;
		
        public bool ScrollBarAtTop
        {
            get
            {
                return m_ScrollBarAtTop;
            }
            set
            {
                m_ScrollBarAtTop = value;
            }
        }
        private bool m_ScrollBarAtTop;

        public void AddStatusItem(IGCStatusBarItem statusItem)
        {
            m_StatusItems.Add(statusItem);
        }

        /// <summary>
        /// Matches the exact runtime type only, so an item of a derived type is not found. Returns
        /// the first match, or null when none matches.
        /// </summary>
        public IGCStatusBarItem GetStatusItem(Type itemType)
        {
            IGCStatusBarItem goodItem = null;
            goodItem = m_StatusItems.FirstOrDefault(item => item.GetType() == itemType);
            if (goodItem != null)
            {
                return goodItem;
            }
            return null;
        }

        /// <summary>
        /// Returns the dialog to a reusable blank state: it clears the title, flags, tabs and
        /// status items and takes the splash picture off the form.
        /// </summary>
        internal virtual void ResetState()
        {
            TitleText = NLSmartString.Empty;
            TabViewEnabled = false;
            ScrollBarAtTop = false;
            bAutoAccept = false;
            tabControl.RemoveAllTabs();
            Controls.Remove(pictureBox1);
            m_StatusItems.Clear();
        }

        protected virtual void OnTabControlOpenPanel(object sender, EventArgs e)
        {
        }

        protected virtual VGAExpandablePanel GetActivePanel()
        {
            return null;
        }

        /// <summary>
        /// Centres the whole group of status items horizontally on the form, provided the group has
        /// width and at least one item is visible. For example, with a form 640 wide and a border
        /// at X 98 and 104 wide, offset = 320-52-98 = 170, so the border and every item move right
        /// by 170. Each item then gets a background regenerated for its new bounds.
        /// </summary>
        protected void HandleStatusItems()
        {
            if (m_StatusItemsBorder.Width <= 0)
            {
                return;
            }

            bool hasVisibleItem = false;
            foreach (IGCStatusBarItem statusItem in m_StatusItems)
            {
                // Only accept visible items for this
                if (!statusItem.Visible)
                {
                    continue;
                }
                hasVisibleItem = true;
                break;
            }
            if (!hasVisibleItem)
            {
                return;
            }

            int offset = ((Width / 2) - (m_StatusItemsBorder.Width / 2)) - m_StatusItemsBorder.X;
            if (offset != 0)
            {
                m_StatusItemsBorder.X += offset;
                foreach (IGCStatusBarItem statusItem in m_StatusItems)
                {
                    statusItem.Location = new Point(statusItem.Location.X + offset, statusItem.Location.Y);
                    statusItem.SetBackgroundPicture(VGAMapFrame.CreateFrameBackgroundImage(new Rectangle(statusItem.Location.X, statusItem.Location.Y, statusItem.Width, statusItem.Height)), true);
                }
                m_StatusItemsBorderOffset = offset;
            }
        }

		/// <summary>
		/// Turns the scrollbar value into a pixel offset. Because RefreshDisplay sets Maximum to
		/// pFatherVisualHeight, a zero Minimum makes the offset equal the value. For example, a
		/// value of 100 with Max 800, Min 0 and a height of 800 gives 100*800/800 = 100.
		/// </summary>
		private void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
		    int iPos = vScrolBar.Value * pFatherVisualHeight / (vScrolBar.Maximum - vScrolBar.Minimum);
		    MoveControls(iPos);
		}

		/// <summary>
		/// Total content height measured by the last RefreshDisplay. A change in it is what makes
		/// the scrollbar range get recomputed.
		/// </summary>
		private int pFatherVisualHeight;
        /// <summary>
        /// Clamps the offset to the range 0 to visualEnd, the last offset that still fills the
        /// view. For example, with Max 800, Min 0, LargeChange 400 and a height of 800, visualEnd =
        /// 401*800/800 = 401. It then restacks every pFather child, including the title and tab
        /// strip, edge to edge with no margins, shifted up by the offset. The
        /// vScrollBar_ValueChanged caller ignores the returned clamped offset.
        /// </summary>
        private int MoveControls(int iPos)
        {
	        int visualEnd = (vScrolBar.Maximum - vScrolBar.LargeChange + 1) * pFatherVisualHeight / (vScrolBar.Maximum - vScrolBar.Minimum);
	        if (iPos < 0)
	        {
	        	iPos = 0;
	        }
	        else if (iPos > visualEnd)
	        {
	        	iPos = visualEnd;
	        }
	        int iTop = 0;
            for (int iIndex = 0; iIndex < pFather.Controls.Count; iIndex++)
            {
                pFather.Controls[iIndex].Top = iTop - iPos;
                iTop += pFather.Controls[iIndex].Height;
            }

            return iPos;
        }
        
        /// <summary>
        /// Does nothing when the text is unchanged. A hidden button takes the new text without
        /// repainting, and empty text is not raised above other controls.
        /// </summary>
        public void SetCancelButtonText(NLSmartString text)
        {
            if (!cancelButton.Text.Equals(text))
            {
                cancelButton.Text = text;
                if (!cancelButton.Visible)
                {
                	return;
                }
                if (!text.IsEmpty())
                {
                	cancelButton.BringToFront();
                }
                cancelButton.Invalidate();
            }
        }

        public NLSmartString GetCancelButtonText()
        {
            return cancelButton.Text;
        }

        public void SetOkButtonText(NLSmartString text)
        {
            if (!okButton.Text.Equals(text))
            {
                okButton.Text = text;
                if (!okButton.Visible)
                {
                	return;
                }
                if (!text.IsEmpty())
                {
                    okButton.BringToFront();
                }
                
                okButton.Invalidate();
            }
        }
		
        public NLSmartString GetOkButtonText()
        {
            return okButton.Text;
        }

        public void SetBackButtonText(NLSmartString text)
        {
            if (!backButton.Text.Equals(text))
            {
                backButton.Text = text;
                if (!backButton.Visible)
                {
                	return;
                }
                if (!text.IsEmpty())
                {
                    backButton.BringToFront();
                }
                backButton.Invalidate();
            }
        }

        /// <summary>
        /// Moves the back button onto the cancel button's spot only when moving is requested and
        /// the back button is visible at that moment.
        /// </summary>
        public void MoveBackButton(bool move)
        {
        	m_moveBackButton = move;
        	if(m_moveBackButton && backButton.Visible) {
        		backButton.Location = cancelButton.Location;
        		backButton.Invalidate();
        		backButton.BringToFront();
        	}
        }

        public NLSmartString GetBackButtonText()
        {
            return backButton.Text;
        }

        public void EnableCancleButton(bool bEnabled)
        {
        }

        /// <summary>
        /// Acts only on a real change. A newly shown button is repainted and raised, because
        /// content controls may have been drawn over it.
        /// </summary>
        public void ShowCancelButton(bool bShow)
        {
            if (cancelButton.Visible != bShow)
            {
                cancelButton.Visible = bShow;
                if (cancelButton.Visible)
                {
                    cancelButton.Invalidate();
                    cancelButton.BringToFront();
                }
            }
        }

        public void ShowOkButton(bool bShow)
        {
            if (okButton.Visible != bShow)
            {
                okButton.Visible = bShow;
                if (okButton.Visible)
                {
                    okButton.Invalidate();
                    okButton.BringToFront();
                }
            }
        }

        public void EnableOKButton(bool bEnabled)
        {
        }

        public void ShowBackButton(bool bShowed)
        {
            if (backButton.Visible != bShowed)
            {
                backButton.Visible = bShowed;
                if (backButton.Visible)
                {
                    backButton.Invalidate();
					backButton.BringToFront();
                }
            }
        }
        protected void cancelButton_Click(object sender, EventArgs e)
        {
            if (OnCancel != null)
            {
                OnCancel(this, null);
            }
        }
        protected void okButton_Click(object sender, EventArgs e)
        {
            if (OnOK != null)
            {
                OnOK(this, null);
            }
        }

        protected void backButton_Click(object sender, EventArgs e)
        {
            if (OnBack != null)
            {
                OnBack(this, null);
            }
        }
        protected override string GetDialogID()
        {
            return null;
        }
        protected override NLSmartString GetDialogName()
        {
            return TitleText;
        }

        private void pGrandpa_Paint(object sender, PaintEventArgs e)
        {	
        	BaseUIControlFactory.Instance.UISettings.RenderBitmapTiles(e.Graphics, m_backgroundImage);
        }
		
        private void pFather_Paint(object sender, PaintEventArgs e)
        {
        }

        #endregion
        #region ITestChildInfo Members

        /// <summary>
        /// Test view of the dialog's maps: empty when there is no active map, otherwise a
        /// one-element array.
        /// </summary>
        public override ITestMap[] Maps
        {
            get
            {
                ITestMap activeMap = ActiveMap;
                if (activeMap == null)
                {
                    return new ITestMap[0];
                }
                else
                {
                    return new ITestMap[] { activeMap };
                }
            }
        }
        public override ITestMap ActiveMap
        {
            get { return MainControl as ITestMap; }
        }

        /// <summary>
        /// Only when the scrollbar is visible; the return value says whether it was. The new value
        /// is clamped to Minimum and Maximum. For example, a value of 350 plus 100 with Maximum 400
        /// sets 400, and MoveControls then limits the actual offset to visualEnd.
        /// </summary>
        public override bool MoveScrollBar(int iValue)
        {
            if (vScrolBar.Visible == true)
            {
                int iTmpPos = vScrolBar.Value + iValue;
                if (iTmpPos < vScrolBar.Minimum)
                {
                    vScrolBar.Value = vScrolBar.Minimum;
                }
                else if (iTmpPos > vScrolBar.Maximum)
                {
                    vScrolBar.Value = vScrolBar.Maximum;
                }
                else
                {
                    vScrolBar.Value = iTmpPos;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false when the scrollbar is hidden or already at Minimum, so callers can tell
        /// that nothing moved.
        /// </summary>
        public override bool PageUpScrollBar()
        {
            if (vScrolBar.Visible == true && vScrolBar.Value > vScrolBar.Minimum)
            {
                int iTmpPos = vScrolBar.Value - vScrolBar.LargeChange;
                if (iTmpPos < vScrolBar.Minimum)
                {
                    vScrolBar.Value = vScrolBar.Minimum;
                }
                else
                {
                    vScrolBar.Value = iTmpPos;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false when hidden or already at Maximum. A page step past Maximum is clamped to
        /// Maximum.
        /// </summary>
        public override bool PageDownScrollBar()
        {
            if (vScrolBar.Visible == true && vScrolBar.Value < vScrolBar.Maximum)
            {
                int iTmpPos = vScrolBar.Value + vScrolBar.LargeChange;
                if (iTmpPos > vScrolBar.Maximum)
                {
                    vScrolBar.Value = vScrolBar.Maximum;
                }
                else
                {
                    vScrolBar.Value = iTmpPos;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Visits controls in a fixed order and stops at the first action that returns true: tab
        /// strip, OK, cancel, back, then pFather content, then status items, then the base class.
        /// If any active, openable expandable panel is open, only those panels are visited and all
        /// other expandable panels are skipped in the second pass. Every status item must be a
        /// VGAUIBaseControl or the cast throws.
        /// </summary>
        public override bool ForEachControl(Func<VGAUIBaseControl, bool> action)
        {
        	if(action(this.tabControl)) return true;
        	if(action(this.okButton)) return true;
        	if(action(this.cancelButton)) return true;
        	if(action(this.backButton)) return true;
        	bool foundIt = false;
        	for (int i = 0; i < pFather.Controls.Count; i++) {
        		VGAExpandablePanel panel = pFather.Controls[i] as VGAExpandablePanel;
        		if(panel != null) {
        			if(panel.IsActive) {
	        			if(panel.IsOpenable) {
	        				if(panel.IsOpened) {
	        					foundIt = true;
        						if(action(panel))
        							return true;
	        				}
        				}
        			}
        		}
        	}
        	for (int i = 0; i < pFather.Controls.Count; i++) {
        		VGAUIBaseControl control = pFather.Controls[i] as VGAUIBaseControl;
        		if(control != null) {
        			if(control is VGAExpandablePanel && foundIt)
        				continue;
        			if(action(control))
        				return true;
        		}
			}
			foreach (IGCStatusBarItem statusBarItem in m_StatusItems) {
				if(action((VGAUIBaseControl)statusBarItem))
					return true;
			}
			return base.ForEachControl(action);
        }
		#region Selection
		/// <summary>
		/// Sets the value to Maximum. The offset MoveControls applies is still clamped to
		/// visualEnd.
		/// </summary>
		public void ScrollToBottom()
		{
			if (vScrolBar.Visible)
			{
				vScrolBar.Value = vScrolBar.Maximum;
			}
		}

		/// <summary>
		/// For each pFather child, walks up the target's parent chain until it reaches that child,
		/// then sums the Y positions along the chain to get the target's top relative to pFather.
		/// Below the view, the scrollbar value is set to the bottom edge. For example, a control at
		/// Y 30 in a panel at Y 500, 40 tall, in a view 400 high gives 570. Above the view, the
		/// value is reduced by the overshoot, but not below 0.
		/// </summary>
		public void ScrollToControl(Control control)
		{
			if (!vScrolBar.Visible)
			{
				return;
			}

			List<Control> list = new System.Collections.Generic.List<global::System.Windows.Forms.Control>();
			bool found = false;
			for (int i = 0; i < pFather.Controls.Count; i++)
			{
				IGCUIControl child = pFather.Controls[i] as IGCUIControl;

				// get list of ancestors for the control
				Control search = control;
				list.Clear();
				while (search != null)
				{
					list.Add(search);

					// Handle if we have the right control
					if (child == search)
					{
						found = true;
						break;
					}

					// move up the tree
					search = search.Parent;
				}

				// Handle not found
				if (!found)
				{
					continue;
				}

				// If we found it ... figure out the offset
				int position = 0;
				foreach (global::System.Windows.Forms.Control inList in list)
				{
					position += (inList.Location.Y);
				}

				// figure out actual position (delta)
				int determined = 0;
				if (position < 0)
				{
					determined = position - control.Height;
				}
				else
				{
					determined = position + control.Height;
				}

				// is the control not in the view
				if (determined > pFather.Height)
				{
					vScrolBar.Value = determined;
					return;
				}

				if (determined < 0)
				{
					// scroll bar pos
					int newValue = vScrolBar.Value + determined;

					if (newValue < 0)
					{
						newValue = 0;
					}

					vScrolBar.Value = newValue;
					return;
				}

				// The control is viewable ... don't do anything
				return;
			}
		}
		#endregion
        #endregion

		#region IGCUIControl Members
		/// <summary>
		/// The explicit interface members below forward straight to the form's own properties and
		/// events, so code using the IGC interfaces sees the same state as code using the form.
		/// </summary>
		DialogResult IGCDialog.DialogResult
        {
            get
            {
                return this.DialogResult;
            }
            set
            {
                this.DialogResult = value;
            }

        }
        Point IGCUIControl.Location
        {
            get
            {
                return this.Location;
            }
            set
            {
                this.Location = value;
            }

        }

        Size IGCUIControl.Size
        {

            get
            {
                return this.Size;
            }
            set
            {
                this.Size = value;
            }
        }

        Rectangle IGCUIControl.Bounds
        {
            get
            {
                return this.Bounds;
            }
            set
            {
                this.Bounds = value;
            }
        }
        int IGCUIControl.Width
        {
            get
            {
                return this.Width;
            }
            set
            {
                this.Width = value;
            }
        }
        int IGCUIControl.Height
        {
            get
            {
                return this.Height;
            }
            set
            {
                this.Height = value;
            }
        }
        bool IGCUIControl.Visible
        {
            get
            {
                return this.Visible;
            }
            set
            {
                this.Visible = value;
            }
        }
        bool IGCUIControl.Enabled
        {
            get
            {
                return this.Enabled;
            }
            set
            {
                this.Enabled = value;
            }
        }
        bool IGCUIControl.Capture
        {

            get
            {
                return this.Capture;
            }
            set
            {
                this.Capture = value;
            }
        }
        bool IGCUIControl.TabStop
        {
            get
            {
                return this.TabStop;
            }
            set
            {
                this.TabStop = value;
            }
        }
        int IGCUIControl.TabIndex
        {
            get
            {
                return this.TabIndex;
            }
            set
            {
                this.TabIndex = value;
            }
        }
        Rectangle IGCUIControl.ClientRectangle
        {
            get { return ClientRectangle; }
        }
        event PaintEventHandler IGCUIControl.Paint
        {
            add
            {
                this.Paint += value;
            }
            remove
            {
                this.Paint -= value;
            }

        }
        event MouseEventHandler IGCUIControl.MouseMove
        {
            add
            {
                this.MouseMove += value;
            }
            remove
            {
                this.MouseMove -= value;
            }

        }
        event MouseEventHandler IGCUIControl.MouseDown
        {
            add
            {
                this.MouseDown += value;
            }
            remove
            {
                this.MouseDown -= value;
            }

        }
        event MouseEventHandler IGCUIControl.MouseUp
        {
            add
            {
                this.MouseUp += value;
            }
            remove
            {
                this.MouseUp -= value;
            }
        }
        event KeyEventHandler IGCUIControl.KeyDown
        {
            add
            {
                this.KeyDown += value;
            }
            remove
            {
                this.KeyDown -= value;
            }

        }
        event KeyEventHandler IGCUIControl.KeyUp
        {
            add
            {
                this.KeyUp += value;
            }
            remove
            {
                this.KeyUp -= value;
            }
        }
        #endregion

		#region Display
        /// <summary>
        /// The title counts as fitting only when the measured text is strictly narrower and
        /// strictly shorter than the label bounds. The result is reported with the form's Font.
        /// </summary>
        public override void GetDisplayedText(List<ITestDisplayedStringItem> textErrors)
        {
            base.GetDisplayedText(textErrors);
            Rectangle aRect = lChild.Bounds;
            Size fontSize = CFString.MeasureString(lChild, TitleText.ToString(), aRect, false);
            bool isFitting;
            if (fontSize.Width >= aRect.Width)
            {
                isFitting = false;
            }
            else if (fontSize.Height >= aRect.Height)
			{
				isFitting = false;
			}
            else
            {
                isFitting = true;
            }
            textErrors.Add(FittedTextItem.Create(TitleText, aRect, Font, isFitting));
        }

        /// <summary>
        /// Content goes into pFather, and its order in pFather.Controls sets the top-to-bottom
        /// order that FixControlPositions and MoveControls use.
        /// </summary>
        public void AddControl(IGCUIControl control)
        {
            control.AddToParentControl(this, pFather.Controls);
        }
        public void RemoveControl(IGCUIControl control)
        {
            control.RemoveFromParentControl(this, pFather.Controls);
        }
		#endregion

		/// <summary>
		/// Gives each IGCUIControl child in pFather a maximum size of maxWidth by pFather's height,
		/// refreshes it and sums the heights, adding iMargin after every child except the last
		/// index. For example, heights 100, 50 and 80 with a margin of 10 give 250. Children that
		/// are not IGCUIControl add no height but still count for that last-index test.
		/// </summary>
		protected virtual int RefreshControlsDisplay(int maxWidth, int maxHeight, ref bool supressSecondRefresh)
        {
            supressSecondRefresh = false;
            // this function should return the actual bottome of the controls
            int totalHeight = 0;
            NLTimeIt timeIt = NLTimeIt.Create("");
            for (int i = 0; i < pFather.Controls.Count; i++)
            {
                IGCUIControl innerGCCtrl = pFather.Controls[i] as IGCUIControl;

                // handle if not a iguicontrol
                if (innerGCCtrl == null)
                {
                    continue;
                }

                // Assign the max width
                innerGCCtrl.MaximumSize = new Size(maxWidth, pFather.Height);
                innerGCCtrl.RefreshDisplay();

                // Get the total height
                totalHeight += innerGCCtrl.Height;
                if (i < pFather.Controls.Count - 1)
                {
                    totalHeight += iMargin;
                }
			}
            timeIt.Dispose();
			
            return totalHeight;
        }
        
        /// <summary>
        /// Stacks content children from startHeight down with no gaps. The first placed child, and
        /// any child at index 3, goes at startHeight; each other child goes directly below the
        /// previous one. Every child other than the three skipped ones must implement IGCUIControl.
        /// </summary>
        private void FixControlPositions(int startHeight)
        {
			IGCUIControl last = null;
        	for (int i = 0; i < pFather.Controls.Count; i++)
            {
            	// 因为 tabControl lUnderLine 也在 pFather 中，所以需要过滤掉
            	if(pFather.Controls[i] == lChild || pFather.Controls[i] == tabControl || pFather.Controls[i] == lUnderLine) continue;

                IGCUIControl innerGCCtrl = pFather.Controls[i] as IGCUIControl;
				if(i == 3 || last == null) {
                	innerGCCtrl.Location = new Point(0, startHeight);
				} else {
					innerGCCtrl.Location = new Point(0, (last.Location.Y + last.Height));
				}
				last = innerGCCtrl;
			}
        }

        /// <summary>
        /// When m_bFromInvokeRefresh is set, the current scroll position is kept across the
        /// refresh.
        /// </summary>
        public override void RefreshDisplay()
        {
            if (m_bFromInvokeRefresh)
            {
                RefreshDisplay(true, false);
            }
            else
            {
                RefreshDisplay(false, false);
            }
        }

        /// <summary>
        /// Marks the refresh as running so the keyboard-aware sizes can see help entry. The
        /// keyboard is hidden only on the first refresh after load, or when the caller asks for
        /// first-refresh handling.
        /// </summary>
        public void RefreshDisplay(bool bKeepVScrollValue, bool treatAsFirstRefreshDisplayForKeyboard)
        {
            IsRefreshingDisplay = true;
            if (m_bHasInit || treatAsFirstRefreshDisplayForKeyboard)
            {
                BaseUIControlFactory.HideKeyboard(this);
            }
            pFather.SuspendLayout();
            this.SuspendLayout();
            cancelButton.Height = okButton.Height = backButton.Height = 0; // Mono: a late size report can give a button hidden at load its height back while its window stays unmapped
            // Button heights come back from their images here, after OnLoad set them to 0.
            cancelButton.Height = cancelButton.Image.Height;
            okButton.Height = okButton.Image.Height;
            backButton.Height = backButton.Image.Height;
            pFather.Width = MinimumFormWidth - iMargin * 2;
            pFather.Height = MinimumFormHeight - iBottomMargin;
            lChild.Width = pFather.Width;
            lUnderLine.Width = pFather.Width - 8;
            vScrolBar.Size = new Size(vScrollBarSize, pFather.Height);
            vScrolBar.Location = new Point(MinimumFormWidth - vScrolBar.Width - iMargin, iMargin);
            int nextTop = 0;
            // A title too wide for one line gets a double-height label: 70 instead of 35 units,
            // scaled by HeightScalar. The divider sits right under the label, and content starts 3
            // pixels below it.
            if (!ShouldHideTitleControl)
            {
                Rectangle aRect = lChild.Bounds;
                Size fontSize = CFString.MeasureString(lChild, TitleText.ToString(), aRect, false);
                if (fontSize.Width >= aRect.Width)
				{
					lChild.Height = (int) (70 * BaseUIControlFactory.HeightScalar);
					lUnderLine.Location = new Point(3, lChild.Height);
				}
				else
				{
					lChild.Height = (int) (35 * BaseUIControlFactory.HeightScalar);
					lUnderLine.Location = new Point(3, lChild.Height);
				}
                lUnderLine.Height = BaseUIControlFactory.Instance.UISettings.GetWorkflowDividerImage().Height;
                nextTop += lChild.Height + 3;
            }
            else
            {
                lChild.Height = 0;
                lUnderLine.Height = 0;
            }
            IGCMainControl mc = MainControl;
            // With tabs on and no main control, the active expandable panel takes the main
            // control's role for height sharing below.
            if (TabViewEnabled)
            {
                tabControl.TabStop = true;
                if (mc == null)
                {
                    if (GetActivePanel() != null)
                    {
                        mc = GetActivePanel();
                    }
                }
                tabControl.Top = nextTop;
                tabControl.MaximumSize = new Size(pFather.Width, pFather.Height);
                tabControl.RefreshDisplay();
            }
            else
            {
                tabControl.TabStop = false;
                tabControl.Height = 0;
            }
            int iVisualHeight = pFather.Height;
            // Content width before any scrollbar is known leaves a third of a margin spare.
            int iInnerMaxWidth = pFather.Width - iMargin / 3;
            int startHeight = nextTop + tabControl.Height;
            if (mc != null)
            {
                mc.ResetCustomHeight();
            }
            m_supressSecondRefresh = true;

            int totalHeight = 0;
            if (mc == null)
            {
                // If the last layout was more than twice the visible height, the content is
                // assumed to scroll, so it is laid out straight away at the width left beside the
                // scrollbar. Only if it then fits is it laid out again through the full-width
                // path.
                if (pFatherVisualHeight > iVisualHeight * 2)
                {
                    iInnerMaxWidth = pFather.Width - vScrolBar.Width;
                    totalHeight = startHeight + RefreshControlsDisplay(iInnerMaxWidth, iVisualHeight, ref m_supressSecondRefresh);
                    FixControlPositions(startHeight);
                    if (totalHeight < iVisualHeight)
                    {
                        FixControlPositions(iVisualHeight, startHeight, ref totalHeight, ref iInnerMaxWidth);
                    }
                }
                else
                {
                    FixControlPositions(iVisualHeight, startHeight, ref totalHeight, ref iInnerMaxWidth);
                }
            }
            else
            {
                // When everything fits, the main control takes the spare height. For example, a
                // visible height of 400 and a content height of 300 give it 100 more, and the
                // content is then measured and stacked again.
                if (FixControlPositions(iVisualHeight, startHeight, ref totalHeight, ref iInnerMaxWidth))
                {
                    mc.SetCustomHeight(iVisualHeight - totalHeight);
                    totalHeight = startHeight + RefreshControlsDisplay(iInnerMaxWidth, iVisualHeight, ref m_supressSecondRefresh);
                    FixControlPositions(startHeight);
                }
            }
            // Remove the bitmap
            if (totalHeight > 0)
            {
                if (!bAutoAccept)
                {
                    if (pictureBox1 != null)
                    {
                        if (pictureBox1.Image != null)
                        {
                            Controls.Remove(pictureBox1);
                            pictureBox1.Image.Dispose();
                            pictureBox1 = null;
                        }
                    }
                }
            }
            // The scrollbar range is rebuilt whenever the content height changed, and also on any
            // refresh not treated as a first keyboard refresh. Otherwise only the current value is
            // reapplied.
            bool needToClimbDisplay = false;
            if (pFatherVisualHeight != totalHeight)
            {
                pFatherVisualHeight = totalHeight;
                needToClimbDisplay = true;
            }
            else if (!treatAsFirstRefreshDisplayForKeyboard)
			{
				needToClimbDisplay = true;
			}
            // Content that fits needs no scrolling: the value is reset to 0 and the children keep
            // the positions FixControlPositions gave them.
            if (pFatherVisualHeight <= iVisualHeight)
            {
                vScrolBar.Value = 0;
                vScrolBar.Visible = false;
            }
            else
            {
                vScrolBar.Visible = true;

                // Here we adjust the down size  
				pFather.Width = pGrandpa.Width - (vScrolBar.Width + iMargin * 2);
                if (TabViewEnabled)
                {
                    NLTimeIt timeIt = NLTimeIt.Create("RDtV");
                    tabControl.MaximumSize = new Size(pFather.Width, tabControl.Height);
                    tabControl.RefreshDisplay();
                    timeIt.Dispose();
                }
                if (needToClimbDisplay)
                {
                    vScrolBar.Maximum = pFatherVisualHeight;
                    // The thumb size matches the visible fraction. For example, content 800 high
                    // in a view 400 high, with Minimum 0, gives 800*400/800 = 400, half the range.
                    vScrolBar.LargeChange = (vScrolBar.Maximum - vScrolBar.Minimum) * iVisualHeight / pFatherVisualHeight;
                    vScrolBar.SmallChange = 20;

                    // Reapplying the current value moves the freshly stacked children back to the
                    // same scroll offset. Two specific workflow titles instead jump to the bottom,
                    // except on a first keyboard refresh.
                    if (bKeepVScrollValue)
                    {
                        vScrollBar_ValueChanged(null, null);
                        if (TitleText == SCS900Strings.Workflow_ReceiverSetup || TitleText == SCS900Strings.Task_StyleGuideDefinition)
                        {
                            if (!treatAsFirstRefreshDisplayForKeyboard)
                            {
                                ScrollToBottom();
                            }
                        }
                    }
                    else
                    {
                        // On refreshes after the first since load, the view scrolls to the bottom
                        // unless ScrollBarAtTop asks for the top.
                        if (!m_bHasInit)
                        {
                            if (!ScrollBarAtTop)
                            {
                                vScrolBar.Value = vScrolBar.Maximum;
                            }
                        }
                    }
                }
                else
                {
                    vScrollBar_ValueChanged(null, null);
                }
            }
            pFather.ResumeLayout();
            this.ResumeLayout(false);
            // Clears the first-refresh marker before focus is restored, so later refreshes take
            // the non-initial paths.
            m_bHasInit = false;
            VGAExpandablePanel activeExpandablePanel = GetActivePanel();
            if (activeExpandablePanel != null)
            {
                activeExpandablePanel.RestoreFocus();
            }
            IsRefreshingDisplay = false;
        }

        /// <summary>
        /// Lays out at innerWidth and adds startHeight. If the result is taller than maxHeight, it
        /// narrows innerWidth by the scrollbar width, which the caller also sees, and lays out
        /// again. Returns whether the final height fits. For example, a maxHeight of 400, a start
        /// of 40 and 380 of content give 420, which triggers the narrower pass; a reflow to 370
        /// gives 410, so it returns false.
        /// </summary>
        private bool FixControlPositions(int maxHeight, int startHeight, ref int totalHeight, ref int innerWidth)
        {
            totalHeight = RefreshControlsDisplay(innerWidth, maxHeight, ref m_supressSecondRefresh);
            totalHeight = totalHeight + startHeight;
            FixControlPositions(startHeight);
            if (totalHeight > maxHeight)
            {
                innerWidth = pFather.Width - vScrolBar.Width;
                totalHeight = startHeight + RefreshControlsDisplay(innerWidth, maxHeight, ref m_supressSecondRefresh);
                FixControlPositions(startHeight);
            }
            return totalHeight <= maxHeight;
        }
    }
}
