/*
 * Implements a combo box made of a label, a read-only clickable text box and a drop-down arrow
 * picture, with the items shown in a separate popup panel (ComboBoxListControl) that hosts an
 * owner-drawn DropdownListBox. Clicking the text box or arrow, or pressing Enter, asks
 * start-editing handlers for permission, and ShowDropdown then works out screen coordinates and
 * opens the popup. A click, Tab or Enter in the list closes it and raises SelectedIndexChanged,
 * which copies the item text into the text box and raises OnSelectedItemChanged. Items can be
 * marked as favorite, link or underlined, which changes the separators and icons drawn, and each
 * item index may have controls attached, created at once or through a delegate on first selection,
 * that RefreshDisplay lays out below the combo row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Brimeto.Notelib;
using Brimeto.SCS900.Data.DataManagement;
using Brimeto.SCS900.Map;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Workflow combo box control.
    /// Combines a label, a read only text box and a drop down arrow with a
    /// custom dropdown list to implement combo-box like behaviour.
    /// </summary>
    public class VGAWorkflowComboBoxControl : VGAContainerControl, IGCUIControl, IGCComboBoxControl
    {
        /// <summary>
        /// The width and height of a drop down arrow widget in pixels.
        /// </summary>
        private static int DROPDOWN_ARROW_SIZE = (int)(35d * BaseUIControlFactory.DropDownScalar);

        /// <summary>
        /// Raised at the start of every ShowDropdown call, before any position is measured, with
        /// null event arguments.
        /// </summary>
        public event EventHandler OnBeforeShowDropDown;

        /// <summary>
        /// Raised from the arrow picture's Click event; opening the list is done separately by the
        /// MouseUp handler.
        /// </summary>
        public event EventHandler OnClickArrowBox;

        /// <summary>
        /// The spacing between the edge of the dropdown list control and
        /// the drop down arrow.
        /// </summary>
        private int DropPanelButtonOffsetFromRightEdge
        {
            get { return 2; }
        }

        /// <summary>
        /// Popup panel for the list: the combo hands it preferred screen geometry through Show,
        /// RefreshDisplay turns that into panel and list bounds, and picks flow back to the combo
        /// through SelectedIndexChanged.
        /// </summary>
        public class ComboBoxListControl : VGAControlPopupPanel
        {
            protected override string GetDefaultAutomationName()
            {
                // Returns null, so the popup supplies no automation name of its own.
                return null;
            }

            /// <summary>
            /// Preferred horizontal position on screen of the dropdown list
            /// in pixel coordinates from the left edge of the screen.
            /// </summary>
            public int PreferredLeft
            {
                get { return preferredLeft; }
                set { preferredLeft = value; }
            }

            /// <summary>
            /// Preferred horizontal position on screen of the dropdown list
            /// in pixel coordinates from the right edge of the screen.
            /// </summary>
            public int PreferredRight
            {
                // Used as an x coordinate in RefreshDisplay, which sets panel.Left to
                // PreferredRight minus the panel width; values of 0 or less mean unset.
                get { return preferredRight; }
                set { preferredRight = value; }
            }

            /// <summary>
            /// Preferred vertical position on screen of the top edge of the dropdown list
            /// in pixel coordinates from the top edge of the screen.
            /// </summary>
            public int PreferredTop
            {
                get { return preferredTop; }
                set { preferredTop = value; }
            }

            /// <summary>
            /// Preferred vertical position on screen of the bottom edge of the dropdown list
            /// in pixel coordinates from the bottom edge of the screen.
            /// </summary>
            public int PreferredBottom
            {
                // Used as a y coordinate in RefreshDisplay, which ends the list at PreferredBottom
                // when it is placed above the text box; values of 0 or less mean unset.
                get { return preferredBottom; }
                set { preferredBottom = value; }
            }

            /// <summary>
            /// Preferred width of the dropdown list in pixels.
            /// </summary>
            public int PreferredWidth
            {
                get { return preferredWidth; }
                set { preferredWidth = value; }
            }

            /// <summary>
            /// Whether the vertical scroll bar should be visible.
            /// </summary>
            public bool ShowScrollbar
            {
                get { return dropdown.ShowScrollbar; }
                set { dropdown.ShowScrollbar = value; }
            }

            /// <summary>
            /// The item index at the top of the dropdown list display panel.
            /// </summary>
            public int TopIndex
            {
                get { return dropdown.TopIndex; }
                set { dropdown.TopIndex = value; }
            }

            /// <summary>
            /// The currently selected item index in the dropdown list.
            /// </summary>
            public int SelectedIndex
            {
                get { return dropdown.SelectedIndex; }
                set { dropdown.SelectedIndex = value; }
            }

            /// <summary>
            /// The list of items in the dropdown list.
            /// </summary>
            public System.Collections.Generic.List<INLFormattableSmartString> Items
            {
                // Returns the list's own collection, so adding or removing here changes what the
                // dropdown shows.
                get { return dropdown.Items; }
            }

            /// <summary>
            /// Return the index of the next item in the list which matches the given
            /// keyboard typed character.  Wraps to the top of the list if the key character
            /// something beyond the last entry.  Returns -1 if no item matches.
            /// </summary>
            /// <param name="c">Keyboard character</param>
            /// <returns>Found index, or -1 if none found.</returns>
            public int GetNextMatchingItem(char c)
            {
                return dropdown.GetNextMatchingItem(c);
            }

            /// <summary>
            /// Set color used for hightlighting the selected item.
            /// </summary>
            public Color HighlightColor
            {
                get { return dropdown.HighlightColor; }
                set { dropdown.HighlightColor = value; }
            }

            public bool FavoriteEnabled
            {
                get { return dropdown.FavoriteEnabled; }
                set { dropdown.FavoriteEnabled = value; }
            }

            public bool LinkEnabled
            {
                get { return dropdown.LinkEnabled; }
                set { dropdown.LinkEnabled = value; }
            }

            public ArrayList LinkItems
            {
                get { return dropdown.LinkList; }
            }

            public ArrayList FavoriteItems
            {
                get { return dropdown.FavoriteList; }
            }

            public ArrayList UnderLineItems
            {
                get { return dropdown.UnderlineList; }
            }

            /// <summary>
            /// Store the selected index of the control before we popped up, so we can
            /// revert it if the user presses esc.
            /// </summary>
            public int PreviousIndex
            {
                // Kept on the DropdownListBox; OnInit overwrites it each time the list is shown,
                // and the combo's SelectedIndex setter overwrites it on each assignment.
                get { return dropdown.PreviousIndex; }
                set { dropdown.PreviousIndex = value; }
            }

            /// <summary>
            /// Whether the next ENTER key press should be eaten up or not.
            /// </summary>
            public bool EatNextEnterPress
            {
                // Consumed by HandleKeyDown, which clears it after swallowing one Return.
                get { return eatNextEnterPress; }
                set { eatNextEnterPress = value; }
            }

            /// <summary>
            /// Inset of the item text and of the separator lines in pixels.
            /// </summary>
            private static int ITEM_MARGIN = 4;

            /// <summary>
            /// Distance kept between the dropdown list and the screen edges in pixels.
            /// </summary>
            private static int SCREEN_MARGIN = 20;
            private DropdownListBox dropdown;
            //The spin box which is attached
            private VGAWorkflowComboBoxControl m_parentComboBox;
            public event EventHandler SelectedIndexChanged;

            // Whether the on-screen keyboard was sent to the background when the list was shown.
            private bool m_bCapture = false;

            // Preferred dropdown list geometry settings
            int preferredLeft, preferredRight, preferredTop, preferredBottom,
                preferredWidth;
            private bool eatNextEnterPress;

            public ComboBoxListControl(VGAWorkflowComboBoxControl comboBoxControl)
            {
                // Geometry starts at -1, meaning no preference; RefreshDisplay only uses values
                // greater than 0. The list's click and key events are routed back into this panel,
                // and the list is placed inside the inherited panel.
                preferredLeft = -1;
                preferredRight = -1;
                preferredTop = -1;
                preferredBottom = -1;
                this.m_parentComboBox = comboBoxControl;
                dropdown = new DropdownListBox(this);
                dropdown.Location = new Point(0, 0);
                dropdown.Click += new EventHandler(OnClick);
                dropdown.KeyDown += new KeyEventHandler(HandleDropdown_KeyDown);
                dropdown.KeyUp += new KeyEventHandler(HandleDropdown_KeyUp);
                panel.Controls.Add(dropdown);
            }

            public bool EnableItem(INLFormattableSmartString item, bool bEnabled)
            {
                return dropdown.EnableItem(item, bEnabled);
            }

            protected override void PopupDisplayLanguageChanged(object sender,
                ILanguageChangedArgs args)
            {
                // When the language changes while the list is open, the popup is closed, the
                // parent is captured again as the background bitmap and the combo reopens the list
                // with the same Enter-eating setting, so the list is shown again under the new
                // language; the reopen passes sendEvent false, so no close-popup event key is
                // attached.
                if (ShowingPopup)
                {
                    Control parentControl = m_parentDialog;
                    HidePopup(false);
                    Background = VGAOpaqueDialogHelper
                        .ControlAsBackgroundBitmap(parentControl, false);

                    m_parentComboBox.ShowDropdown(EatNextEnterPress, false);
                }
            }

            public override void RefreshDisplay()
            {
                SuspendLayout();
                panel.SuspendLayout();

                dropdown.UpdateScrollBarInfo();
                dropdown.BackColor = Color.White;

                // With a preferred top the list runs from there down to SCREEN_MARGIN above the
                // screen bottom; for example screen height 640 and PreferredTop 300 give 640 - 300
                // - 20 = 320.
                if (this.PreferredTop > 0)
                {
                    panel.Top = this.PreferredTop;
                    dropdown.Height = BaseUIControlFactory.ScreenHeight - panel.Top - SCREEN_MARGIN;
                    panel.Height = dropdown.Height;
                }

                // If not every item fits and the space above the text box is larger by more than
                // one item, the list is placed above instead, ending at PreferredBottom. For
                // example PreferredBottom 500 and height 320 give 500 - 20 - 320 = 160, above the
                // item height, so the height becomes 480 and Top becomes 20.
                if (this.dropdown.ViewableItemCount < this.dropdown.Items.Count)
                {
                    if (this.PreferredBottom > 0 &&
                        this.PreferredBottom - SCREEN_MARGIN - dropdown.Height > dropdown.ItemHeight)
                    {
                        dropdown.Height = this.PreferredBottom - SCREEN_MARGIN;
                        panel.Top = this.PreferredBottom - dropdown.Height;
                        panel.Height = dropdown.Height;
                    }
                }

                // Width starts at the preferred width; if the widest measured item needs more, the
                // panel grows to that width plus 5 pixels and the list follows it.
                dropdown.Width = this.PreferredWidth;
                panel.Width = this.PreferredWidth;
                int neededWidth = dropdown.ComputeDropdownWidth(
                    this.PreferredLeft, this.PreferredRight, panel.Width);
                if (neededWidth > panel.Width)
                {
                    panel.Width = neededWidth + 5;
                    dropdown.Width = panel.Width;
                }

                // The left edge comes from PreferredLeft when set; otherwise the right edge is
                // aligned to PreferredRight; with neither set Left is left unchanged.
                if (this.PreferredLeft > 0)
                    panel.Left = this.PreferredLeft;
                else if (this.PreferredRight > 0)
                    panel.Left = this.PreferredRight - panel.Width;
                // Scrolls so that the current selection is visible when the list opens; -1 skips
                // this.
                if (dropdown.SelectedIndex >= 0)
                    dropdown.EnsureVisible(dropdown.SelectedIndex);

                // Every item is measured against the list bounds and its text fit reported. On the
                // first pass the first item that is too wide switches the font to the
                // fourteen-point role and sets measurePass to 1, so the loop measures all items
                // again with the smaller font and then stops; if all fit, one pass is enough.
                // Reports are cleared at the start of each pass, so only the last pass's reports
                // remain.
                int measurePass = 0;
                while (true)
                {
                    RemoveTextFitReports();
                    CFString.MeasureStrings(BaseUIControlFactory.Instance.ControlGraphics,
                        true, false, dropdown.Font, this.Items.Cast<object>(),
                        dropdown.Bounds, false,
                        (object b, Size c) =>
                        {
                            // On the first pass shrink the font once if an item does not fit.
                            if (measurePass == 0 && c.Width > dropdown.Bounds.Width)
                            {
                                dropdown.Font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(
                                    GUISettings.FontRole.FOURTEEN_POINT_FONT);
                                measurePass++;
                            }
                            ReportTextFitAgainstSize(((INLFormattableSmartString)b).ToSmartString(),
                                dropdown.Bounds, c);
                        });

                    if (measurePass != 1)
                        break;
                    measurePass++;
                }

                panel.ResumeLayout();
                ResumeLayout();
            }

            #region IGCDialogControl Members

            internal override bool IsLayoutDeferred
            {
                // Layout is held back while the popup is on screen.
                get { return IsShowingPopup; }
            }

            #endregion

            internal void InitializeList()
            {
                // Records the current selection as PreviousIndex, so a later Escape or an outside
                // tap can restore it.
                dropdown.OnInit();
            }

            #region IGCControlPopupCanvas Members

            /// <summary>
            /// Bring us up as a child dialog of the parent but do not take the focus.
            /// </summary>
            /// <param name="parentControl"></param>
            public void Show(Control parentControl, int preferredLeft,
                int preferredRight, int preferredTop, int preferredBottom,
                int width, bool sendEvent)
            {
                // The geometry is stored for RefreshDisplay and the current selection recorded as
                // the fallback for cancel. In portrait mode a visible on-screen keyboard is sent
                // to the background so the list is not covered, and HidePopup brings it back. The
                // close-popup event key is attached only when sendEvent is true.
                this.PreferredLeft = preferredLeft;
                this.PreferredRight = preferredRight;
                this.PreferredTop = preferredTop;
                this.PreferredBottom = preferredBottom;
                this.PreferredWidth = width;
                dropdown.OnInit();
                if ((BaseUIControlFactory.Portrait == true) &&
                    (BaseUIControlFactory.ShowingKeyboard == true))
                {
                    m_bCapture = true;
                    BaseUIControlFactory.SetKeyboardToBackground();
                }
                ShowPopup(parentControl, sendEvent
                    ? NLSmartString.FromFixedText(VGAControlPopupPanel.EL_EVENT_KEY_ClosePopupSelectDropDownItem)
                    : null);
            }

            public override void HidePopup(bool fromMouseDown)
            {
                // fromMouseDown treats the close as a cancel and restores the selection from
                // before the list opened.
                if (fromMouseDown)
                {
                    SelectedIndex = dropdown.PreviousIndex;
                }
                // Focus returns to the combo before the base class closes the popup; in portrait
                // the keyboard is brought forward only if Show had sent it to the background.
                m_parentComboBox.Focus();
                base.HidePopup(fromMouseDown);
                if (BaseUIControlFactory.Portrait == true && m_bCapture == true)
                {
                    BaseUIControlFactory.SetKeyboardToForeground();
                }
            }

            public bool ShowingPopup
            {
                // True while the popup has a parent dialog.
                get { return m_parentDialog != null; }
            }

            #endregion

            private void OnClick(object sender, EventArgs eventArgs)
            {
                // The popup is closed before SelectedIndexChanged is raised, so the combo's
                // handler runs with the list hidden and focus back on the combo.
                this.Refresh();
                HidePopup(false);
                if (SelectedIndexChanged != null)
                    SelectedIndexChanged(this, eventArgs);
            }

            public override void HandleKeyDown(KeyEventArgs e)
            {
                // When EatNextEnterPress is set, the next Return key-down is swallowed once and
                // the flag cleared; other keys go to the list first and then to the base panel.
                if (eatNextEnterPress && e.KeyCode == Keys.Return)
                {
                    eatNextEnterPress = false;
                    e.Handled = true;
                    return;
                }
                dropdown.ProcessKeyEvent(e);
                base.HandleKeyDown(e);
            }

            private void HandleDropdown_KeyDown(object s, KeyEventArgs e)
            {
                // The list's own key events are routed through the panel, so the Enter-eating
                // check applies to them too.
                HandleKeyDown(e);
            }

            private void HandleDropdown_KeyUp(object s, KeyEventArgs e)
            {
                HandleKeyUp(e);
            }

            /// <summary>
            /// Custom OwnerDrawnList
            /// </summary>
            internal class DropdownListBox : OwnerDrawnList
            {
                /// <summary>
                /// Windows message and virtual-key codes used by the window-procedure hooks below.
                /// </summary>
                private const uint WM_KEYDOWN = 0x100;
                private const uint WM_KEYUP = 0x101;
                private const uint VK_TAB = 0x09;
                private const uint VK_SHIFT = 0x10;

                //Image for link items
                private NLSmartBitmap m_linkImage;
                /// <summary>
                /// Marked items. Drawing compares the last entry of FavoriteList and LinkList by
                /// reference to place a separator, and other checks use Contains.
                /// </summary>
                public ArrayList FavoriteList;
                public ArrayList LinkList;
                public ArrayList UnderlineList;
                // Whether a Tab key down was forwarded and its key up is still expected.
                private bool m_tabKeyDown;
                private bool favoriteEnabled;
                private bool linkEnabled;
                //Indicates the index prior to the drop down being shown.
                private int m_iPreviousIndex;

                /// <summary>
                /// Whether the Favorite Item is Enabled.
                /// </summary>
                public bool FavoriteEnabled
                {
                    get { return favoriteEnabled; }
                    set { favoriteEnabled = value; }
                }

                /// <summary>
                /// Whether the LinkItem Feature is Enabled.
                /// </summary>
                public bool LinkEnabled
                {
                    get { return linkEnabled; }
                    set { linkEnabled = value; }
                }

                /// <summary>
                /// Stores the index of the dropdown list selection prior to showing the dropdown list.
                /// </summary>
                public int PreviousIndex
                {
                    get { return m_iPreviousIndex; }
                    set { m_iPreviousIndex = value; }
                }

                /// <summary>
                /// Reference to the combo box list owning this control.
                /// </summary>
                private ComboBoxListControl ParentList
                {
                    get; set;
                }

                /// <summary>
                /// Constructor.
                /// </summary>
                public DropdownListBox(ComboBoxListControl parentList)
                {
                    ParentList = parentList;

                    FavoriteList = new ArrayList();
                    LinkList = new ArrayList();
                    UnderlineList = new ArrayList();
                    favoriteEnabled = false;
                    linkEnabled = false;
                    m_linkImage = BaseUIControlFactory.Instance.UISettings.GetComboBoxLinkImage();
                    // FontsChanging clears the font and FontsChanged loads the eighteen-point font
                    // again; Dispose removes both handlers, since the settings object would
                    // otherwise keep this list referenced.
                    BaseUIControlFactory.Instance.UISettings.FontsChanged += new LanguageChangedHandler(Refresh);
                    BaseUIControlFactory.Instance.UISettings.FontsChanging += new LanguageChangedHandler(Rebuild);

                    Font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.EIGHTEEN_POINT_FONT);
                    ItemHeight = BaseUIControlFactory.Instance.UISettings.GetTextLineHeight(GUISettings.FontRole.EIGHTEEN_POINT_FONT);
                    ShowScrollbar = true;
                    // Raw WM_KEYDOWN and WM_KEYUP messages are hooked so that Tab, with the Shift
                    // state, reaches OnKeyDown and OnKeyUp as a KeyEventArgs.
                    NLWndProcHooker.HookWndProc(this, new NLWndProcHooker.WndProcCallback(HandleKeyDownMessage), WM_KEYDOWN);
                    NLWndProcHooker.HookWndProc(this, new NLWndProcHooker.WndProcCallback(HandleKeyUpMessage), WM_KEYUP);
                }

                private void Rebuild(object sender, ILanguageChangedArgs args)
                {
                    this.Font = null;
                }

                private void Refresh(object sender, ILanguageChangedArgs args)
                {
                    this.Font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.EIGHTEEN_POINT_FONT);
                }

                private int HandleKeyDownMessage(
                    IntPtr hWnd,
                    uint msg,
                    uint wParam,
                    int lParam,
                    ref bool bHandled)
                {
                    // Only Tab is handled; GetKeyState returns a negative value while Shift is
                    // held, which adds Keys.Shift. The return value is 0 when handled and -1
                    // otherwise.
                    if (wParam == VK_TAB) // Tab key
                    {
                        KeyEventArgs e;
                        if (NLWinAPI.GetKeyState(VK_SHIFT) < 0)
                            e = new KeyEventArgs(Keys.Tab | Keys.Shift);
                        else
                            e = new KeyEventArgs(Keys.Tab);

                        OnKeyDown(e);
                        bHandled = true;
                        m_tabKeyDown = true;
                    }
                    return bHandled ? 0 : -1;
                }

                private int HandleKeyUpMessage(
                    IntPtr hWnd,
                    uint msg,
                    uint wParam,
                    int lParam,
                    ref bool bHandled)
                {
                    // A Tab key-up is converted only after its key-down was, so a Tab pressed
                    // before the list took the keys produces no lone key-up.
                    if (m_tabKeyDown && wParam == VK_TAB) // Tab key
                    {
                        KeyEventArgs e;
                        if (NLWinAPI.GetKeyState(VK_SHIFT) < 0)
                            e = new KeyEventArgs(Keys.Tab | Keys.Shift);
                        else
                            e = new KeyEventArgs(Keys.Tab);

                        OnKeyUp(e);
                        bHandled = true;
                        m_tabKeyDown = false;
                    }
                    return bHandled ? 0 : -1;
                }

                protected override void Dispose(bool disposing)
                {
                    if (disposing)
                    {
                        BaseUIControlFactory.Instance.UISettings.FontsChanging -= new LanguageChangedHandler(Rebuild);
                        BaseUIControlFactory.Instance.UISettings.FontsChanged -= new LanguageChangedHandler(Refresh);
                    }

                    base.Dispose(disposing);
                }

                /// <summary>
                /// Remember the selection before the dropdown list is shown.
                /// </summary>
                public override void OnInit()
                {
                    // Called each time the list is shown, so PreviousIndex is always the selection
                    // from just before opening.
                    PreviousIndex = SelectedIndex;
                }

                //Method to process the forwarded keys received from the spinner box.
                protected override bool ProcessKey(System.Windows.Forms.KeyEventArgs e)
                {
                    // Tab and Enter both act as a click, which closes the popup and commits the
                    // pick through ComboBoxListControl.OnClick; Escape restores the pre-open index
                    // and closes without raising SelectedIndexChanged. Other keys go to the base
                    // list and return its result.
                    if (e.KeyCode == Keys.Tab)
                    {
                        OnClick(e);
                    }
                    else if (e.KeyCode == Keys.Enter)
                    {
                        OnClick(e);
                    }
                    else if (e.KeyCode == Keys.Escape)
                    {
                        SelectedIndex = this.PreviousIndex;
                        ParentList.HidePopup(false);
                    }
                    else
                        return base.ProcessKey(e);

                    return true;
                }

                //Method to process the forwarded KeyDown events received from the spinner box.
                public void ProcessKeyEvent(System.Windows.Forms.KeyEventArgs e)
                {
                    // Handled reflects whether ProcessKey used the key, so the panel's base
                    // HandleKeyDown can see that.
                    e.Handled = ProcessKey(e);
                }

                //Method to calculate the maximum width used for the list items in the spinner box
                public int ComputeDropdownWidth(int iPreferredLeft, int iPreferredRight, int iMinWidth)
                {
                    // Items are measured against the whole screen, so the result is not limited by
                    // the list's current size.
                    int width = 0;
                    Rectangle bounds = new Rectangle(0, 0,
                        BaseUIControlFactory.ScreenWidth, BaseUIControlFactory.ScreenHeight);

                    CFString.MeasureStrings(BaseUIControlFactory.Instance.ControlGraphics,
                        true, false, Font, this.Items.Cast<object>(), bounds, false,
                        (object b, Size c) =>
                        {
                            // Each item needs its text width plus a margin on both sides, plus the
                            // link image and two more margins for a link item, plus the scrollbar
                            // when one is needed. For example text 150 with a 16-pixel image and a
                            // 13-pixel scrollbar gives 150 + 8 + 16 + 8 + 13 = 195.
                            int workingWidth = c.Width + 2 * ITEM_MARGIN;
                            if (linkEnabled)
                            {
                                if (LinkList.Count > 0 && LinkList.Contains(b))
                                    workingWidth = workingWidth + m_linkImage.Width +
                                        2 * ITEM_MARGIN;
                            }
                            if (IsScrollBarNeeded) workingWidth = workingWidth + SCROLL_WIDTH;
                            width = Math.Max(width, workingWidth);
                        });

                    // A right-anchored list is capped at its right edge less ITEM_MARGIN, a
                    // left-anchored one at the screen's right edge; with PreferredRight 180 a
                    // width of 195 becomes 176.
                    if (iPreferredRight > 0)
                        width = Math.Min(width, iPreferredRight - ITEM_MARGIN);
                    else if (iPreferredLeft > 0)
                        width = Math.Min(width, BaseUIControlFactory.ScreenWidth - iPreferredLeft);
                    return width;
                }

                protected override void OnDrawItem(object sender, DrawItemEventArgs e)
                {
                    // Draws the background and the unwrapped text inset by ITEM_MARGIN, then a
                    // white-over-gray separator along the bottom of underlined items and of the
                    // last link and last favorite, plus a link icon on link items, before the base
                    // drawing.
                    Rectangle textBounds = e.Bounds;
                    textBounds.X = textBounds.X + ITEM_MARGIN;
                    textBounds.Y = textBounds.Y + ITEM_MARGIN;
                    // Only the plain Selected state is highlighted; any other state value gets the
                    // normal background.
                    if (e.State == DrawItemState.Selected)
                        e.DrawBackground(this.HighlightColor);
                    else
                        e.DrawBackground(this.BackColor);

                    // Disabled items are drawn in gray.
                    SolidBrush solidBrush = new
                        SolidBrush(e.State == DrawItemState.Disabled ? Color.Gray : SystemColors.ControlText);

                    StringFormat stringFormat = new StringFormat();
                    stringFormat.FormatFlags = StringFormatFlags.NoWrap;
                    e.Graphics.DrawString((Items[e.Index]).ToString(), e.Font,
                        solidBrush, textBounds, stringFormat);
                    stringFormat.Dispose();
                    solidBrush.Dispose();

                    if (UnderlineList.Contains((object)Items[e.Index]))
                    {
                        //draw a white line
                        e.Graphics.DrawLine(BaseUIControlFactory.Instance.UISettings.WhitePen,
                            ITEM_MARGIN, e.Bounds.Bottom - 1,
                            e.Bounds.Width - ITEM_MARGIN, e.Bounds.Bottom - 1);

                        //draw the below gray line
                        e.Graphics.DrawLine(BaseUIControlFactory.Instance.UISettings.GrayPen,
                            ITEM_MARGIN, e.Bounds.Bottom,
                            e.Bounds.Width - ITEM_MARGIN, e.Bounds.Bottom);
                    }
                    if (linkEnabled && LinkList.Count > 0 && (object)Items[e.Index] == LinkList[LinkList.Count - 1])
                    {
                        //draw a white line
                        e.Graphics.DrawLine(BaseUIControlFactory.Instance.UISettings.WhitePen,
                            ITEM_MARGIN, e.Bounds.Bottom - 1,
                            e.Bounds.Width - ITEM_MARGIN, e.Bounds.Bottom - 1);

                        //draw the below gray line
                        e.Graphics.DrawLine(BaseUIControlFactory.Instance.UISettings.GrayPen,
                            ITEM_MARGIN, e.Bounds.Bottom,
                            e.Bounds.Width - ITEM_MARGIN, e.Bounds.Bottom);
                    }
                    if (linkEnabled && LinkList.Count > 0)
                        if (LinkList.Contains(Items[e.Index]))
                        {
                            var imageBounds = e.Bounds;
                            // x puts the icon 2 * ITEM_MARGIN in from the item's right edge; y
                            // centres it within a row's height and adds e.Index row heights.
                            var x = imageBounds.Width - 2 * ITEM_MARGIN - m_linkImage.Width;
                            var y = (imageBounds.Height - m_linkImage.Height) / 2 +
                                e.Index * imageBounds.Height;

                            NLGraphics.DrawImage(e.Graphics, m_linkImage, x, y);
                        }

                    if (favoriteEnabled)
                        if (FavoriteList.Count > 0)
                            if ((object)Items[e.Index] == FavoriteList[FavoriteList.Count - 1])
                            {
                                //draw a white line
                                e.Graphics.DrawLine(BaseUIControlFactory.Instance.UISettings.WhitePen,
                                    ITEM_MARGIN, e.Bounds.Bottom - 1,
                                    e.Bounds.Width - ITEM_MARGIN, e.Bounds.Bottom - 1);

                                //draw the below gray line
                                e.Graphics.DrawLine(BaseUIControlFactory.Instance.UISettings.GrayPen,
                                    ITEM_MARGIN, e.Bounds.Bottom,
                                    e.Bounds.Width - ITEM_MARGIN, e.Bounds.Bottom);
                            }

                    base.OnDrawItem(sender, e);
                }
            }
        }

        private void InitializeComponent()
        {
            this.labelOptionsList = new SmartLabel();
            this.textBox = new ClickableTextBox();
            this.pictureboxDropDown = new SmartPictureBox();
            this.SuspendLayout();
            // 
            // labelOptionsList
            // 
            this.labelOptionsList.FontCategory = GUISettings.FontRole.TWENTY_TWO_POINT_FONT;
            this.labelOptionsList.ForeColor = Color.Black;
            this.labelOptionsList.BackColor = GUISettings.ControlBackgroundColor;
            this.labelOptionsList.Location = new System.Drawing.Point(0, 0);
            this.labelOptionsList.Name = "labelOptionsList";
            this.labelOptionsList.Size = new System.Drawing.Size(119, 21);
            // 
            // textBox
            // 
            this.textBox.FontSetting = GUISettings.FontRole.EIGHTEEN_POINT_FONT;
            this.textBox.Location = new System.Drawing.Point(94, 0);
            this.textBox.BackColor = System.Drawing.Color.White;
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = true;
            this.textBox.Multiline = false;
            this.textBox.Size = new System.Drawing.Size(128, 21);
            this.textBox.TabIndex = 0;
            this.textBox.TabStop = true;
            this.textBox.Clicked += new ClickableTextBox.onClick(HandleOnTextBox_Clicked);
            this.textBox.KeyDown += new KeyEventHandler(HandleOnKeyDown);
            //
            //pictureboxDropDown
            //
            this.pictureboxDropDown.SetBitmap(BaseUIControlFactory.Instance.UISettings.GetDropDownArrowImage(), false);
            this.pictureboxDropDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureboxDropDown.Location = new System.Drawing.Point(222, 0);
            this.pictureboxDropDown.BackColor = System.Drawing.Color.FromArgb(208, 208, 208);
            this.pictureboxDropDown.Name = "pictureboxDropDown";
            this.pictureboxDropDown.MouseDown += new System.Windows.Forms.MouseEventHandler(HandlePicureDropDown_MouseDown);
            this.pictureboxDropDown.MouseUp += new System.Windows.Forms.MouseEventHandler(HandlePicureDropDown_MouseUp);
            //
            //Combobox Control
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = GUISettings.ControlBackgroundColor;
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.pictureboxDropDown);
            this.Controls.Add(this.labelOptionsList);
            this.Name = "WorkFlowComboBoxControl";
            this.Size = new System.Drawing.Size(268, 43);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // The popup list is disposed with the combo and the field set to null; the
            // self-subscription to OnSelectedItemChanged is removed whether or not disposing is
            // true.
            if (disposing == true)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (m_listControl != null)
                {
                    m_listControl.Dispose();
                    m_listControl = null;
                }
            }

            OnSelectedItemChanged -= HandleComboBoxWithBitmapButtonListItemSelectedChanged;

            base.Dispose(disposing);
        }

        // Private members.
        protected ComboBoxListControl m_listControl;
        //dictionary that maps an item to one or more controls that should be drawn instead of this control
        private System.Collections.Generic.Dictionary<int, IGCUIControl[]> m_attachedControlsByItemIndex;
        //list of delegate created controls to attach when selected... cannot be created until needed
        private System.Collections.Generic.Dictionary<int, AttachControlDelegate> m_attachedControlDelegates;
        /// <summary>
        /// For each index that has a delegate: true once the delegate has run and its controls are
        /// in m_attachedControlsByItemIndex, false while still pending.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, bool> m_attachedDelegatesAreCreated;
        //The list of all IGCBitmapButtonControls on this ComboBox
        private System.Collections.Generic.List<IGCBitmapButtonControl> m_bitmapButtonControlsList = null;
        //The event to handle the selected item changed event
        private EventHandler eventSelectedItemChanged;
        // The labels of this control.
        private IContainer components;
        private SmartLabel labelOptionsList;
        /// <summary>
        /// Unformatted label text; the label control shows the formatted version.
        /// </summary>
        private NLSmartString m_copySmartLabelString;
        private SmartPictureBox pictureboxDropDown;
        // The text box which displays the content 
        protected ClickableTextBox textBox;
        /// <summary>
        /// When true the text box is sized to its own text, the control width becomes the screen
        /// width, and attached-control switching stops at its first check.
        /// </summary>
        protected bool ShouldShowTextBoxAsLabel { get; set; }
        public bool AutoPopupInTask { get; set; }

        /// <summary>
        /// Chooses the order of text box and arrow in RefreshDisplay and which edge of the list
        /// ShowDropdown anchors.
        /// </summary>
        public TextDisplayPositionType TextDisplayPositionType { get; set; }

        public NLSmartString LabelText
        {
            get
            {
                return m_copySmartLabelString;
            }
            set
            {
                m_copySmartLabelString = value;
                labelOptionsList.SmartText = SCS900Strings.ValueLabelFormat(value);
            }
        }

        protected override string GetDefaultAutomationName()
        {
            // The automation name is the label text in US English.
            return m_copySmartLabelString.ToUSEnglish();
        }

        public INLFormattableSmartString SelectedItem
        {
            // Null when nothing is selected.
            get { return (this.m_listControl.SelectedIndex >= 0) ? this.m_listControl.Items[this.m_listControl.SelectedIndex] : null; }
            set
            {
                // Selects the first item for which Equals returns true, through SelectedIndex so
                // the text box is updated; with no match the selection is cleared to -1.
                for (int index = 0; index < this.m_listControl.Items.Count; ++index)
                {
                    if (this.m_listControl.Items[index].Equals((object)value))
                    {
                        this.SelectedIndex = index;
                        return;
                    }
                }
                this.SelectedIndex = -1;
            }
        }

        public int SelectedIndex
        {
            get
            {
                return this.m_listControl.SelectedIndex;
            }
            set
            {
                // The old index becomes PreviousIndex, which the selection-changed handler
                // compares against; then the new item's text, or empty text for -1, is shown. No
                // selection event is raised here.
                this.m_listControl.PreviousIndex = this.m_listControl.SelectedIndex;
                this.m_listControl.SelectedIndex = value;
                if (this.m_listControl.SelectedIndex >= 0)
                    this.textBox.SmartText = this.m_listControl.Items[this.m_listControl.SelectedIndex].ToSmartString();
                else
                    this.textBox.SmartText = NLSmartString.Empty;
            }
        }

        public void SetSelectedIndexAndRefresh(int nItemIndex)
        {
            // Records the current index as previous, tells start-editing handlers that execution
            // is interrupted, sets the index straight on the list, then runs the same commit path
            // as a pick in the list, which updates the text box and raises OnSelectedItemChanged
            // and finish-editing.
            m_listControl.InitializeList();
            NotifyStartEditingEventHandlers(this, new StartEditingEventArgs(NextPanelActionType.INTERRUPT_EXECUTION));
            this.m_listControl.SelectedIndex = nItemIndex;
            HandleComboBoxListItemSelect(this, new EventArgs());
        }

        public IList<INLFormattableSmartString> DataSource
        {
            set
            {
                // Appends to the existing items; nothing is cleared first.
                for (int index = 0; index < value.Count; ++index)
                    this.m_listControl.Items.Add(value[index]);
            }
        }

        public IEnumerable<INLFormattableSmartString> Items
        {
            get
            {
                // Yields the list's items lazily in order, one at a time as the caller enumerates.
                for (int i = 0; i < this.m_listControl.Items.Count; ++i)
                    yield return m_listControl.Items[i];
            }
        }

        // Must call at parent level add all controls of controlDelegate
        public void AttachControls(int nItemIndex, AttachControlDelegate controlDelegate)
        {
            // Out-of-range indexes are ignored. For the selected item the delegate runs now; for
            // any other item it is stored and run on that item's first selection by
            // HandleComboBoxWithBitmapButtonListItemSelectedChanged.
            if (nItemIndex < 0 || nItemIndex >= m_listControl.Items.Count)
                return;
            if (SelectedIndex == nItemIndex)
            {
                IGCUIControl[] tmpControls = controlDelegate();
                AttachControls(nItemIndex, tmpControls);
                m_attachedControlDelegates[nItemIndex] = controlDelegate;
                m_attachedDelegatesAreCreated[nItemIndex] = true;
            }
            else
            {
                m_attachedControlDelegates[nItemIndex] = controlDelegate;
                m_attachedDelegatesAreCreated[nItemIndex] = false;
            }
        }
        //FOR ALREADY LOADED CONTROLS

        public void AttachControls(int nItemIndex, 
            IGCUIControl[] controls)
        {
            if (nItemIndex < 0 || nItemIndex >= m_listControl.Items.Count)
                return;

            // The controls start hidden and are added as children; RefreshDisplay shows and lays
            // out only the set for the selected item.
            m_attachedControlsByItemIndex[nItemIndex] = controls;

            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].Visible = false;
                AddControl(controls[i]);
            }
        }
       
        public int AddItem(INLFormattableSmartString item)
        {
            this.m_listControl.Items.Add(item);
            // Returns the index of the new item, which is always the last one.
            return this.m_listControl.Items.Count - 1;
        }

        public int AddItem(INLFormattableSmartString item, Boolean bFavoriteItem, Boolean bLinkItem)
        {
            this.m_listControl.Items.Add(item);
            var strLastItem = m_listControl.Items.Count - 1;
            // A link item is recorded only when it is the first item or follows another link item,
            // so links form one run at the top; adding A(link), B(link), C, D(link) puts A and B
            // in LinkItems but not D. Both flags are ignored while the matching feature is off.
            if (this.LinkEnabled)
            {
                if (bLinkItem)
                {
                    object lastMember = null;
                    if (strLastItem - 1 >= 0)
                        lastMember = m_listControl.Items[strLastItem - 1];

                    if (lastMember == null || m_listControl.LinkItems.Contains(lastMember))
                        m_listControl.LinkItems.Add(item);
                }
            }
            if (this.FavoriteEnabled)
            {
                if (bFavoriteItem)
                {
                    m_listControl.FavoriteItems.Add(item);
                }
            }

            return (strLastItem);
        }

        public int AddItem(INLFormattableSmartString item, Boolean bFavoriteItem, Boolean bLinkItem, Boolean bDrawUnderLine)
        {
            this.m_listControl.Items.Add(item);
            var strLastItem = m_listControl.Items.Count - 1;
            if (this.LinkEnabled)
            {
                if (bLinkItem)
                {
                    object lastMember = null;
                    if (strLastItem - 1 >= 0)
                        lastMember = m_listControl.Items[strLastItem - 1];

                    if (lastMember == null || m_listControl.LinkItems.Contains(lastMember))
                        m_listControl.LinkItems.Add(item);
                }
            }
            if (this.FavoriteEnabled)
            {
                if (bFavoriteItem)
                {
                    m_listControl.FavoriteItems.Add(item);
                }
            }
            // Underlining is recorded whatever the link and favorite settings are.
            if (bDrawUnderLine == true)
            {
                m_listControl.UnderLineItems.Add(item);
            }
            return strLastItem;
        }

        public bool EnableItem(INLFormattableSmartString item, bool bEnabled)
        {
            return m_listControl.EnableItem(item, bEnabled);
        }

        public void RemoveItem(INLFormattableSmartString item)
        {
            // Link and favorite entries are removed only while those features are enabled.
            bool returnValue = m_listControl.Items.Remove(item);
            if (this.LinkEnabled)
                m_listControl.LinkItems.Remove(item);
            if (this.FavoriteEnabled)
                this.m_listControl.FavoriteItems.Remove(item);
        }

        public void RemoveAll()
        {
            // Clears the items and the shown text; link and favorite lists are cleared only while
            // those features are enabled.
            m_listControl.Items.Clear();
            textBox.SmartText = NLSmartString.Empty;
            if (this.LinkEnabled)
                m_listControl.LinkItems.Clear();
            if (this.FavoriteEnabled)
                m_listControl.FavoriteItems.Clear();
        }

        public bool FavoriteEnabled
        {
            get { return m_listControl.FavoriteEnabled; }
            set { m_listControl.FavoriteEnabled = value;  }
        }

        public bool LinkEnabled
        {
            get { return m_listControl.LinkEnabled; }
            set { m_listControl.LinkEnabled = value; }
        }

        public event EventHandler OnSelectedItemChanged
        {
            add
            {
                // The delegate field is kept explicitly so HandleComboBoxListItemSelect can invoke
                // it directly.
                this.eventSelectedItemChanged = (EventHandler)Delegate.Combine((Delegate)this.eventSelectedItemChanged,
                    (Delegate)value);
            }
            remove
            {
                this.eventSelectedItemChanged = (EventHandler)Delegate.Remove((Delegate)this.eventSelectedItemChanged,
                    (Delegate)value);
            }
        }

        public VGAWorkflowComboBoxControl()
        {
            m_copySmartLabelString = NLSmartString.Empty;
            this.InitializeComponent();

            //Add Dropdown list
            this.m_listControl = new ComboBoxListControl(this);
            this.m_listControl.TabStop = false;
            this.m_listControl.BackColor = System.Drawing.Color.White;
            this.m_listControl.HighlightColor = System.Drawing.Color.Gold;
            this.m_listControl.SelectedIndexChanged += new EventHandler(HandleComboBoxListItemSelect);
            this.m_listControl.FontSizeSetting = this.FontSizeSetting;

            this.GotFocus += new EventHandler(this.HandleOnGotFocus);
            this.LostFocus += new EventHandler(this.HandleOnLostFocus);
            this.KeyDown += new KeyEventHandler(this.HandleOnKeyDown);
            this.KeyUp += new KeyEventHandler(this.HandleOnKeyUp);
            this.KeyPress += new KeyPressEventHandler(this.HandleOnKeyPress);
            // On CE the combo itself holds the focus; Mono hands a container's focus on to its active child, the text box.
            this.textBox.KeyUp += new KeyEventHandler(this.HandleOnKeyUp);
            this.textBox.KeyPress += new KeyPressEventHandler(this.HandleOnKeyPress);

            this.FavoriteEnabled = false;
            this.LinkEnabled = false;
            this.TabStop = true;
            this.WidthType = UIControlWidthType.FULL_SCREEN;
            this.TextDisplayPositionType = TextDisplayPositionType.LABEL_AND_TEXTBOX;
            // Drop down list combo control by default is read only
            // and only displays the translated text from the list of
            // values that it is actually a wrapper for.
            this.ShouldShowTextBoxAsLabel = false;
            this.FontSizeSetting = GUISettings.FontRole.TWENTY_TWO_POINT_FONT;
            this.m_attachedControlsByItemIndex = new System.Collections.Generic.Dictionary<int, IGCUIControl[]>();
            this.m_attachedControlDelegates = new System.Collections.Generic.Dictionary<int, AttachControlDelegate>();
            this.m_attachedDelegatesAreCreated = new System.Collections.Generic.Dictionary<int, bool>();

            this.m_bitmapButtonControlsList = null;
            // This self-subscription is what creates, shows and hides attached controls when the
            // selection changes.
            this.OnSelectedItemChanged += new EventHandler(this.HandleComboBoxWithBitmapButtonListItemSelectedChanged);

            this.pictureboxDropDown.Size = new System.Drawing.Size(DROPDOWN_ARROW_SIZE, DROPDOWN_ARROW_SIZE);
            this.pictureboxDropDown.Click += new EventHandler(this.HandlePictureDropDown_Click);
        }

        private void HandlePictureDropDown_Click(object sender, EventArgs e)
        {
            if (this.OnClickArrowBox != null)
            {
                this.OnClickArrowBox(sender, e);
            }
        }

        private void HandleOnKeyDown(object sender, KeyEventArgs args)
        {
            // Only the platform's hardware Enter key opens the list, marked as keyboard-opened so
            // the next Return reaching the list is swallowed.
            bool isEnterKey = Brimeto.Notelib.NLPlatform.Current.IsHardwareKey(Brimeto.Notelib.NLPlatform.HardwareKeys.Enter, args.KeyCode);
            if (!isEnterKey)
                return;

            this.HandleOnBeforeDropdown(true);
            args.Handled = true;
        }

        private void HandleOnKeyUp(object sender, KeyEventArgs args)
        {
            // Up and Down act on key-up, move the selection and open the list.
            if (args.KeyCode == Keys.Up || args.KeyCode == Keys.Down)
            {
                this.MoveSelection(args.KeyCode);
                args.Handled = true;
            }
        }

        private void MoveSelection(Keys kc)
        {
            // With no selection Up picks the last item and Down the first; otherwise the index
            // moves by one and stays put at the ends without wrapping, so with 3 items and index 2
            // Down stays at 2. The list is shown in every case with items, and the text box only
            // changes when the list commits.
            int count = this.m_listControl.Items.Count;
            if (count == 0)
                return;

            int index = this.m_listControl.SelectedIndex;
            if (index == -1)
            {
                if (kc == Keys.Up)
                    index = count - 1;
                else
                    index = 0;
                this.m_listControl.SelectedIndex = index;
            }
            else
            {
                index = kc == Keys.Up ? index - 1 : index + 1;
                if (index >= 0 && index < count)
                {
                    this.m_listControl.SelectedIndex = index;
                }
            }

            this.ShowDropdown();
        }

        private void HandleOnKeyPress(object sender, KeyPressEventArgs args)
        {
            // Type-ahead: a matching item is selected and the list shown; a character with no
            // match is left unhandled.
            int nextMatchingItem = this.m_listControl.GetNextMatchingItem(args.KeyChar);
            if (nextMatchingItem < 0)
                return;

            args.Handled = true;
            this.m_listControl.SelectedIndex = nextMatchingItem;
            this.ShowDropdown();
        }


        private void HandleOnLostFocus(object sender, EventArgs args)
        {
            if (this.ShouldShowTextBoxAsLabel) return;
        }

        private void HandleOnGotFocus(object sender, EventArgs args)
        {
            if (this.ShouldShowTextBoxAsLabel) return;
        }

        private void HandleComboBoxListItemSelect(object sender, EventArgs e)
        {
            // Commit path for a pick: ignored while an editing event is being handled. Otherwise
            // it shows the item text, lays the control out again when it acts as a label, raises
            // OnSelectedItemChanged with null arguments and then the finish-editing handlers with
            // the original sender.
            if (this.IsHandlingEditingEvent)
                return;
            this.textBox.SmartText = this.m_listControl.Items[this.m_listControl.SelectedIndex].ToSmartString();
            if (this.ShouldShowTextBoxAsLabel)
            {
                this.RefreshDisplay();
                this.Refresh();
            }
            if (this.eventSelectedItemChanged != null)
                this.eventSelectedItemChanged((object)this, (EventArgs)null);
            this.NotifyFinishEditingEventHandlers(sender, e);
        }

        /// <summary>
        /// The total width of the entire control as set by its container.
        /// The default is 268 pixels, and this is subdivided into the
        /// width of the label on the left, the width of the text box
        /// in the middle, and the width of bitmap button on the right
        /// that opens and closes the dropdown control.
        /// </summary>
        public UIControlWidthType WidthType { get; set; }

        /// <summary>
        /// Wraps the label text and resizes the label to fit it.
        /// </summary>
        private void textBox_ResizeToFit()
        {
            // Only the top-aligned label alignments set the string format; any other alignment
            // keeps its defaults.
            var sf = new StringFormat();

            Graphics g = CreateGraphics();

            try
            {
                ContentAlignment align = labelOptionsList.TextAlign;
                switch (align)
                {
                    case ContentAlignment.TopCenter:
                        sf.LineAlignment = StringAlignment.Near;
                        sf.Alignment = StringAlignment.Center;
                        break;
                    case ContentAlignment.TopLeft:
                        sf.LineAlignment = StringAlignment.Near;
                        sf.Alignment = StringAlignment.Near;
                        break;
                    case ContentAlignment.TopRight:
                        sf.LineAlignment = StringAlignment.Near;
                        sf.Alignment = StringAlignment.Far;
                        break;
                }

                var layoutRect = new Rectangle(0, 0, this.MaximumSize.Width, 0);

                // WrapText updates layoutRect to the wrapped size within the MaximumSize width;
                // the label then ends up at least MaximumSize.Width wide.
                CFString.WrapText(g, labelOptionsList.Text, labelOptionsList.Font, ref layoutRect, sf);

                labelOptionsList.Width = Math.Max(layoutRect.Width, MaximumSize.Width);
                labelOptionsList.Height = layoutRect.Height;
            }
            finally
            {
                // The Graphics and StringFormat are released even when measuring throws.
                g.Dispose();
                sf.Dispose();
            }
        }

        public virtual int GetTextBoxHeight()
        {
            // Derived classes can override this to change the row height RefreshDisplay uses for
            // the text box, arrow and buttons.
            return textBox.Height;
        }

        public override void RefreshDisplay()
        {
            SuspendLayout();
            RemoveTextFitReports();

            // The control always takes the full width its container allows before the row is laid
            // out.
            base.Width = MaximumSize.Width;
            pictureboxDropDown.Size = new Size(DROPDOWN_ARROW_SIZE, DROPDOWN_ARROW_SIZE);

            // ensure that first index is selected
            // this will refresh all controls that are attached to a combobox
            if (this.SelectedIndex == -1)
            {
                // Selecting through SelectedIndex updates the text box but raises no selection
                // event.
                if (this.m_listControl.Items.Count > 0)
                    SelectedIndex = 0;
            }
            int controlWidth;
            if (ShouldShowTextBoxAsLabel)
                controlWidth = BaseUIControlFactory.ScreenWidth;
            else
                controlWidth = GetWidthFromWidthType(WidthType);

            //calcuate total width of all images on right
            int totalControlWidth = 0;
            // Space for the bitmap buttons is each button's width plus XMargin; two 30-pixel
            // buttons with XMargin 4 reserve 68 pixels.
            if (this.m_bitmapButtonControlsList != null)
                foreach (IGCBitmapButtonControl bitmapButton in this.m_bitmapButtonControlsList)
                    totalControlWidth = totalControlWidth + bitmapButton.Width + XMargin;

            int totalNeededWidth = 0;
            if (NLSmartString.IsNullOrEmpty(this.LabelText) == false)
            {
                // The label is measured against an unlimited width; if it would reach
                // MaximumSize.Width it is wrapped by textBox_ResizeToFit, otherwise it takes the
                // measured size.
                totalNeededWidth = int.MaxValue;
                var rect = new Rectangle(labelOptionsList.Left, labelOptionsList.Top, totalNeededWidth, labelOptionsList.Height);
                var sizeBW = CFString.MeasureString(labelOptionsList, labelOptionsList.Text, rect, false);
                bool doWordWrap = false;

                if (sizeBW.Width >= MaximumSize.Width)
                    doWordWrap = true;

                if (doWordWrap == false)
                {
                    labelOptionsList.Size = new Size(
                        Math.Min(sizeBW.Width, MaximumSize.Width),
                        sizeBW.Height);

                    ReportTextFitFlagged(labelOptionsList.SmartText,
                        labelOptionsList.ClientRectangle, sizeBW.Width <= labelOptionsList.ClientRectangle.Width);
                }
                else
                {
                    textBox_ResizeToFit();
                    ReportTextFitFlagged(labelOptionsList.SmartText,
                        labelOptionsList.ClientRectangle, labelOptionsList.Width <= labelOptionsList.ClientRectangle.Width);
                }
            }
            else
            {
                labelOptionsList.Width = 0;
            }

            Rectangle boxBounds = new Rectangle(0, 0, MaximumSize.Width, textBox.Height);
            Size tbSizeBW = CFString.MeasureString(textBox, textBox.Text, boxBounds, false);

            // As a label the box is as wide as its text less the buttons; otherwise it fills
            // controlWidth less arrow and buttons, for example 268 - 35 - 0 = 233.
            if (ShouldShowTextBoxAsLabel)
                textBox.Width = tbSizeBW.Width - totalControlWidth;
            else
                textBox.Width = controlWidth - pictureboxDropDown.Width - totalControlWidth;

            textBox.ShouldShowTextBoxAsLabel = ShouldShowTextBoxAsLabel;

            Control firstControl;
            Control secondControl;
            Point controlPositionTest = labelOptionsList.Location;
            // Checks whether label and control row fit on one line, with 4 pixels of slack; with
            // the label 119 wide at x 0, XInterval 6 and controlWidth 268 the total is 389, so on
            // a 300-wide control box and arrow move below the label, right-aligned.
            int totalCurrentWidth = controlPositionTest.X + labelOptionsList.Width +
                XInterval + controlWidth - 4;
            if (this.IsCompactView == false && ShouldShowTextBoxAsLabel == false && totalCurrentWidth > Width)
            {
                //move combo box text box down to next line
                textBox.Location = new Point(
                    this.Width - controlWidth,
                    labelOptionsList.Location.Y + labelOptionsList.Height + YInterval + 1);
                pictureboxDropDown.Location = new Point(
                    textBox.Location.X + textBox.Width,
                    labelOptionsList.Location.Y + labelOptionsList.Height + YInterval + 1);
                firstControl = textBox;
                secondControl = pictureboxDropDown;
            }
            else
            {
                int left;
                // With a label the row is right-aligned; without one it starts where the
                // zero-width label sits.
                if (labelOptionsList.Width != 0)
                    left = Width - controlWidth;
                else
                    left = labelOptionsList.Location.X;

                // The default order is text box then arrow; TEXTBOX_AND_LABEL puts the arrow
                // first, and LABEL_ONLY collapses the text box to zero width and shows only the
                // arrow.
                switch (this.TextDisplayPositionType)
                {
                    case TextDisplayPositionType.TEXTBOX_AND_LABEL:
                        firstControl = this.pictureboxDropDown;
                        secondControl = this.textBox;
                        break;
                    case TextDisplayPositionType.LABEL_ONLY:
                        firstControl = this.pictureboxDropDown;
                        secondControl = null;
                        this.textBox.Width = 0;
                        this.textBox.Location = new Point(left, 0);
                        break;
                    default:
                        firstControl = this.textBox;
                        secondControl = this.pictureboxDropDown;
                        break;
                }

                firstControl.Location = new Point(left, 0);
                if (secondControl != null)
                    secondControl.Location = new Point(firstControl.Left + firstControl.Width, 0);
            }

            // The row height is the taller of text box and arrow, and every button is given this
            // height too.
            int totalTextBoxHeight = Math.Max(GetTextBoxHeight(), pictureboxDropDown.Height);

            int btnRightOffset = XMargin;
            //set the position of all BitmapButtons after the last control, then resize them
            if (this.m_bitmapButtonControlsList != null)
            {
                foreach (IGCBitmapButtonControl bitmapButton in this.m_bitmapButtonControlsList)
                {
                    // Buttons follow the second control in the order added, each XMargin after the
                    // previous one.
                    bitmapButton.Location = new Point(
                        secondControl.Location.X + secondControl.Width + btnRightOffset,
                        secondControl.Location.Y);
                    bitmapButton.RefreshDisplay();
                    btnRightOffset = btnRightOffset + bitmapButton.Width + XMargin;
                    bitmapButton.Height = totalTextBoxHeight;
                }
            }

            // In label and compact modes the control shrinks to its content, and for
            // LABEL_AND_TEXTBOX the box and arrow are packed against the label.
            if (this.ShouldShowTextBoxAsLabel || this.IsCompactView)
            {
                base.Width = labelOptionsList.Width + textBox.Width + pictureboxDropDown.Width;
                if (this.TextDisplayPositionType == TextDisplayPositionType.LABEL_AND_TEXTBOX)
                {
                    textBox.Left = labelOptionsList.Left + labelOptionsList.Width;
                    pictureboxDropDown.Left = textBox.Left + textBox.Width;
                }
            }

            //adjust the picture box height 
            if (textBox.Height != totalTextBoxHeight)
            {
                textBox.Height = totalTextBoxHeight;
            }
            if (pictureboxDropDown.Height != totalTextBoxHeight)
            {
                pictureboxDropDown.Height = totalTextBoxHeight;
            }
            int newHeight = textBox.Location.Y + totalTextBoxHeight;

            // As a label the shorter of text box and arrow is centred against the other.
            if (this.ShouldShowTextBoxAsLabel)
            {
                //center the two relative to eachother
                if (textBox.Height < pictureboxDropDown.Height)
                {
                    textBox.Top = textBox.Top + (pictureboxDropDown.Height - textBox.Height) / 2;
                }
                else
                {
                    pictureboxDropDown.Top = pictureboxDropDown.Top + (textBox.Height - pictureboxDropDown.Height) / 2;
                }
            }

            IGCUIControl[] attachedControls;

            // The selected item's attached controls are made visible and flowed below the row, and
            // their height is added to the control's height.
            if (m_attachedControlsByItemIndex.TryGetValue(this.SelectedIndex, out attachedControls))
            {
                ControlFlowLayout layout = new ControlFlowLayout();
                layout.OriginX = 0;
                layout.OriginY = newHeight;
                layout.RightMargin = XInterval;
                layout.LineSpacing = YInterval;
                layout.AvailableWidth = base.Width;
                layout.LeftMargin = 0;
                layout.BottomMargin = YMargin;

                for (int i = 0; i < attachedControls.Length; i++)
                {
                    attachedControls[i].Visible = true;
                    layout.LayoutControl(attachedControls[i]);
                }
                newHeight = newHeight + layout.ContentHeight;
            }

            base.Height = newHeight;
            ResumeLayout(false);
        }

        public void ShowDropdown()
        {
            // Opens the list without eating the next Enter and with the close-popup event key
            // attached.
            ShowDropdown(false, true);
        }

        public void ShowDropdown(bool eatNextEnterPress, bool sendEvent)
        {
            if (this.OnBeforeShowDropDown != null)
                this.OnBeforeShowDropDown(this, null);

            // All positions are in the top-level window's coordinates: bottom is the text box's
            // top edge, for a list above, and top is its bottom edge, for a list below.
            var locationToControl = this.textBox.Parent.PointToScreen(new Point(this.textBox.Left, this.textBox.Top));
            var listLocation = this.textBox.Parent.PointToScreen(new Point(this.textBox.Left, this.textBox.Bottom));
            var p = this.TopLevelControl.Location;
            var bottom = locationToControl.Y - p.Y;
            var top = listLocation.Y - p.Y;
            int left;
            int right;

            // LABEL_AND_TEXTBOX anchors the list's right edge to the arrow's right edge, and
            // TEXTBOX_AND_LABEL anchors its left edge. Otherwise the list is left-anchored when
            // there is at least as much room to the right; screen 480, box at x 100 and arrow 35
            // give 100 <= 345, so it is left-anchored.
            if (this.TextDisplayPositionType == TextDisplayPositionType.LABEL_AND_TEXTBOX)
            {
                left = -1;
                right = locationToControl.X - p.X + this.textBox.Width + this.pictureboxDropDown.Width - 1;
            }
            else if (this.TextDisplayPositionType == TextDisplayPositionType.TEXTBOX_AND_LABEL)
            {
                left = locationToControl.X - p.X;
                right = -1;
            }
            else if (locationToControl.X - p.X <= BaseUIControlFactory.ScreenWidth - (locationToControl.X - p.X) - this.pictureboxDropDown.Width)
            {
                left = locationToControl.X - p.X;
                right = -1;
            }
            else
            {
                left = -1;
                right = locationToControl.X - p.X + this.pictureboxDropDown.Width - 1;
            }

            this.m_listControl.EatNextEnterPress = eatNextEnterPress;
            // The preferred width covers the text box and arrow together, less one pixel.
            this.m_listControl.Show(base.TopLevelControl, left, right, top, bottom, this.textBox.Width + this.pictureboxDropDown.Width - 1, sendEvent);
        }

        private void HandleOnBeforeDropdown(bool eatNextEnterPress)
        {
            if (IsHandlingEditingEvent) return;

            // Opens the list only when NotifyStartEditingEventHandlers returns false; the argument
            // tells handlers whether the forward key or a touch started it.
            NextPanelActionType arg = eatNextEnterPress ? NextPanelActionType.CHANGE_PANELS_USING_FORWARD_KEY : NextPanelActionType.CHANGE_PANELS_USING_TOUCH;
            if (!this.NotifyStartEditingEventHandlers((object)this, new VGAUIBaseControl.StartEditingEventArgs(arg)))
                this.ShowDropdown(eatNextEnterPress, true);
        }

        private void HandlePicureDropDown_MouseDown(object sender, MouseEventArgs args)
        {
            // Shows the highlighted arrow while it is pressed.
            this.pictureboxDropDown.SetBitmap(BaseUIControlFactory.Instance.UISettings.GetDropDownArrowImage_Highlighted(), false);
        }

        private void HandlePicureDropDown_MouseUp(object sender, MouseEventArgs args)
        {
            // Restores the normal arrow; releasing outside the arrow cancels. Inside, the thread
            // waits 150 ms, the list is requested, and the form is repainted unless the control
            // was disposed meanwhile, with any exception from the repaint swallowed.
            Point point = new Point(args.X, args.Y);
            this.pictureboxDropDown.SetBitmap(BaseUIControlFactory.Instance.UISettings.GetDropDownArrowImage(), false);
            Rectangle clientRectangle = this.pictureboxDropDown.ClientRectangle;
            if (!clientRectangle.Contains(point))
                return;

            System.Threading.Thread.Sleep(150);

            HandleOnBeforeDropdown(false);

            try
            {
                if (!IsDisposed)
                {
                    Form form = this.FindForm();
                    if (form != null)
                        form.Invalidate();
                }
            }
            catch { }
        }

        void HandleHighlightedBitmapButton_MouseUp(object sender, EventArgs args)
        {
            HandleOnBeforeDropdown(false);
        }

        void HandleOnTextBox_Clicked(object sender, EventArgs args)
        {
            HandleOnBeforeDropdown(false);
        }

        private void HandleComboBoxWithBitmapButtonListItemSelectedChanged(object sender, EventArgs args)
        {
            // Runs on every OnSelectedItemChanged. Pending delegate controls for the new index are
            // created first; then, if the index really changed and either the old or the new index
            // has attached controls, the old set is hidden and the panel refreshed so
            // RefreshDisplay shows the new set.
            if (ShouldShowTextBoxAsLabel)
                return;
            if (m_attachedControlDelegates.Count != 0)
            {
                if (m_attachedDelegatesAreCreated.ContainsKey(SelectedIndex) && m_attachedDelegatesAreCreated[SelectedIndex] == false)
                {
                    AttachControlDelegate createControls = this.m_attachedControlDelegates[SelectedIndex];
                    IGCUIControl[] comboControls = createControls();
                    AttachControls(this.SelectedIndex, comboControls);
                    m_attachedDelegatesAreCreated[SelectedIndex] = true;
                }
            }
            // PreviousIndex is the index from before the change, set by the SelectedIndex setter
            // or by InitializeList when the list opened.
            if (SelectedIndex == m_listControl.PreviousIndex)
                return;
            if (m_attachedControlsByItemIndex.Count == 0)
                return;
            IGCUIControl[] attachedControls;
            IGCUIControl[] previousAttachedControls;
            bool returnValue = m_attachedControlsByItemIndex.TryGetValue(SelectedIndex, out attachedControls);
            bool previousReturnValue = m_attachedControlsByItemIndex.TryGetValue(m_listControl.PreviousIndex,
                out previousAttachedControls);
            if (returnValue == false && previousReturnValue == false)
                return;
            if (previousAttachedControls != null)
                if (previousAttachedControls.Length > 0)
                {
                    int i = 0;
                    while (i < previousAttachedControls.Length)
                    {
                        previousAttachedControls[i].Visible = false;
                        i = i + 1;
                    }
                }

            RefreshPanelDisplay();

        }

        #region Testing API
        public override bool AutomationSetItemValue(TestElementReference reference, string value)
        {
            // Setting a value means selecting the list item with that English text.
            return AutomationSelectListItem(reference, value);
        }

        public override string AutomationGetItemValue(TestElementReference reference)
        {
            // Empty text when nothing is selected; otherwise the item's ToString text.
            if (SelectedIndex < 0)
                return "";
            return SelectedItem.ToString();
        }

        public override bool AutomationSelectListItem(TestElementReference reference, string itemInEnglish)
        {
            // Match is case-insensitive on the invariant culture against English text; the first
            // match is committed like SetSelectedIndexAndRefresh, except that PreviousIndex comes
            // from the SelectedIndex setter.
            for (int iIndex = 0; iIndex < m_listControl.Items.Count; ++iIndex)
            {
                INLFormattableSmartString item = m_listControl.Items[iIndex];
                if (string.Compare(item.ToSmartString().ToUSEnglish(), itemInEnglish, true,
                    System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    NotifyStartEditingEventHandlers(this,
                        new StartEditingEventArgs(NextPanelActionType.INTERRUPT_EXECUTION));

                    SelectedIndex = iIndex;
                    HandleComboBoxListItemSelect(this, new EventArgs());

                    return true;
                }
            }
            return base.AutomationSelectListItem(reference, itemInEnglish);
        }

        public override int? AutomationListCount(TestElementReference reference)
        {
            // Returns the item count, including 0 for an empty list; the base is asked only when
            // the list or its items are missing.
            if (m_listControl != null && m_listControl.Items != null && m_listControl.Items.Count >= 1)
            {
                return m_listControl.Items.Count;
            }
            else if (m_listControl != null && m_listControl.Items != null && m_listControl.Items.Count < 1)
            {
                return 0;
            }
            else
                return base.AutomationListCount(reference);
        }

        public override bool AutomationOptionNotInList(TestElementReference reference, string itemInEnglish)
        {
            //Compare the item in English with the list of selection in English
            for (int iIndex = 0; iIndex < m_listControl.Items.Count; ++iIndex)
            {
                INLFormattableSmartString item = m_listControl.Items[iIndex];
                // Returns false as soon as an item's English text matches; otherwise the base
                // decides.
                if (string.Compare(item.ToSmartString().ToUSEnglish(), itemInEnglish, true,
                    System.Globalization.CultureInfo.InvariantCulture) == 0)
                    return false;
            }
            return base.AutomationOptionNotInList(reference, itemInEnglish);
        }

        public override bool AutomationToggleDropDown(TestElementReference reference)
        {
            // Closes an open list as a normal close, not a cancel, or opens a closed one; the
            // result is always true.
            if (m_listControl.IsShowingPopup)
            {
                m_listControl.HidePopup(false);
            }
            else
            {
                ShowDropdown();
            }

            return true;
        }

        #endregion
        /// <summary>
        /// Adds a bitmap button to this combo box; it is laid out to the right of the drop down arrow.
        /// </summary>
        /// <param name="bitmapButton"></param>
        public void AddBitmapButton(IGCBitmapButtonControl bitmapButton)
        {
            // The button list is created on first use; RefreshDisplay places buttons to the right
            // of the arrow in the order added.
            if (m_bitmapButtonControlsList == null)
                m_bitmapButtonControlsList = new List<IGCBitmapButtonControl>();
            bitmapButton.AddToParentControl(this, this.Controls);
            m_bitmapButtonControlsList.Add(bitmapButton);
        }

        public void OpenComboBox()
        {
            ShowDropdown();
        }

       #region IGCUI Control MEMBERS

        Point IGCUIControl.Location
        {
            get
            {
                // The explicit IGCUIControl members pass straight through to the base Control
                // members.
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
        #endregion

        /// <summary>
        /// Applies the action to the shown dropdown list, the bitmap buttons and the controls
        /// attached to the selected item; stops as soon as the action returns true.
        /// </summary>
        public override bool ForEachChildControl(Func<VGAUIBaseControl, bool> action)
        {
            // Order is the open popup, then the bitmap buttons, then the selected item's attached
            // controls, then the base; the first true result stops the walk.
            if (m_listControl.ShowingPopup)
                if (action(this.m_listControl))
                    return true;

            if (this.m_bitmapButtonControlsList != null)
            {
                //iterate through all control
                foreach (IGCBitmapButtonControl bitmapButton in this.m_bitmapButtonControlsList)
                {
                    // Each bitmap button must be a VGAUIBaseControl for this cast to succeed.
                    VGAUIBaseControl e = (VGAUIBaseControl)bitmapButton;
                    {
                        if (action(e))
                            return true;
                    }
                }
            }

            int selectedIndex = m_listControl.SelectedIndex;

            if (selectedIndex >= 0)
            {
                IGCUIControl[] collection;
                if (m_attachedControlsByItemIndex.TryGetValue(selectedIndex, out collection))
                {
                    foreach (VGAUIBaseControl uiControl in collection)
                    {
                        if (action(uiControl))
                            return true;
                    }
                }
            }

            return base.ForEachChildControl(action);
        }

        public override IEnumerable<ITestElementReference> FindMatchingControls(string id)
        {
            // The combo itself matches an id naming its selected item, ahead of any matches the
            // base finds.
            if (this.SelectedItem != null)
            {
                if (TestElementReference.IsMatch(id, new NLSmartString[] { SelectedItem.ToSmartString() }))
                {
                    yield return
                        TestElementReference.Create((ITestableControl)this, id);
                }
            }
            var refList = base.FindMatchingControls(id);
            foreach (var rf in refList)
            {
                yield return rf;
            }
        }

        internal override GUISettings.FontRole FontSizeSetting
        {
            get { return base.FontSizeSetting; }
            set 
            { 
                base.FontSizeSetting = value; 
                // Keeps the popup list's font setting in step with the combo's.
                m_listControl.FontSizeSetting = value;
            }
        }
    }
}
