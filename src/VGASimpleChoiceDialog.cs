/*
 * Shows a modal list of choices and records which one the user picks. Callers add choices, each
 * stored as a ChoiceItem with its text, optional ID, image index, label and enabled flag. They may
 * also set a title, highlight text and close-button flag, then call ShowDialog. ShowDialog fills
 * the list control, sizes it to the screen, creates an opaque helper form and runs the modal loop.
 * A list click, Return, a number key (when enabled in the constructor) or the hardware action key
 * on an enabled item stores that item's index and text and closes with OK. Escape closes with
 * Cancel only when ShowCloseButton is set, and Choice, ChoiceIndex and ChoiceID are read after
 * ShowDialog returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.SCS900.UI;
using Brimeto.Notelib;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA {
    /// <summary>
    /// VGA implementation of a simple choice dialog.
    /// </summary>
    public class VGASimpleChoiceDialog : VGABaseDialog, IGCSimpleChoiceDialog {
        #region Internal Member Variables

        /// <summary>
        /// Choices in the order they were added; a choice's position here is the index returned by
        /// the Add methods and the row index used in the list control.
        /// </summary>
        private List<ChoiceItem> m_listOChoices;
        /// <summary>
        /// Text of the activated choice, set just before the dialog closes with OK.
        /// </summary>
        private INLFormattableSmartString m_smsChoice;

        /// <summary>
        /// Starts at -1 and is overwritten with the selected row index whenever an activation is
        /// attempted, even when the item turns out to be disabled and the dialog stays open.
        /// </summary>
        private int m_iChoiceIndex;
        private NLSmartString m_strTitle;

        /// <summary>
        /// Set from the constructor argument and read only by OnKeyDown, where it turns on the 1-9
        /// number-key shortcuts.
        /// </summary>
        private bool m_bShowCloseBox;
        /// <summary>
        /// Written by InternalGetHighlightIndex each time it runs.
        /// </summary>
        private int m_iHighlightIndex;

        /// <summary>
        /// Text of the choice to preselect; Empty means the first row.
        /// </summary>
        private NLSmartString m_strHighlight;

        /// <summary>
        /// Exists only while ShowDialog is running; it is null before the dialog is shown and again
        /// after it returns.
        /// </summary>
        private VGAOpaqueSimpleChoiceDialogHelper m_OpaqueForm;

        #endregion

        private System.ComponentModel.IContainer components;

        #region Controls

        public VGAListViewControl m_list;

        #endregion

        /// <summary>
        /// Creates the dialog; with bEnableNumKeyShortcut the keys 1-9 choose the first nine items.
        /// </summary>
        public VGASimpleChoiceDialog(bool bEnableNumKeyShortcut) {
            // The shortcut flag is kept in m_bShowCloseBox; the close button itself is controlled
            // separately by ShowCloseButton.
            m_bShowCloseBox = bEnableNumKeyShortcut;
            m_listOChoices = new List<ChoiceItem>();
            // -1 marks "nothing chosen yet".
            m_iChoiceIndex = -1;
            m_strTitle = NLSmartString.Empty;
            m_strHighlight = NLSmartString.Empty;
            InitializeComponent();
        }

        public override bool ForEachControl(Func<VGAUIBaseControl, bool> action) {
            // The list is offered to the action first; once the action returns true, the walk
            // stops and the base controls are never visited.
            if (action(m_list)) return true;

            return base.ForEachControl(action);
        }

        public void SetTitle(NLSmartString strTitle) {
            m_strTitle = strTitle;
        }

        protected override string GetDialogID() {
            return "SIMPLECHOICEDLG";
        }

        /// <summary>
        /// While the dialog is shown, the helper form's non-empty text takes precedence; otherwise
        /// the stored title is reported.
        /// </summary>
        protected override NLSmartString GetDialogName() {
            // We need to check for null here, as the dialog
            // may be instantiated but not shown yet.
            if (m_OpaqueForm == null)
                return m_strTitle;

            if (!NLSmartString.IsNullOrEmpty(m_OpaqueForm.Text))
                return m_OpaqueForm.Text;

            return m_strTitle;
        }

        /// <summary>
        /// Backing field for ShowCloseButton. ShowDialog passes it to the helper form, and the key
        /// handlers use it to decide whether Escape cancels.
        /// </summary>
        private bool m_bShowCloseButton;

        /// <summary>
        /// Returns whether the close button is displayed at
        /// the top of this dialog or not.
        /// Must be called before ShowDialog.
        /// </summary>
        public bool ShowCloseButton {
            get { return m_bShowCloseButton; }
            set { m_bShowCloseButton = value; }
        }

        #region IGCSimpleChoiceDialog Members

        /// <summary>
        /// Enabled or disables a choice based on its choice ID.
        /// Each ID must be unique.
        /// </summary>
        /// <param name="choiceID">Choice ID of the choice to enable.</param>
        /// <param name="bEnabled">True if the choice is enabled; False to disable.</param>
        public void EnableChoice(int choiceID, bool bEnabled) {
            // Every item with a matching ID is changed, not just the first. Choices added without
            // an ID all carry -1, so EnableChoice(-1, false) disables all of them at once.
            foreach (ChoiceItem item in m_listOChoices) {
                if (item.Id == choiceID) {
                    item.Enabled = bEnabled;
                }
            }
        }

        /// <summary>
        /// Enables or disables a choice based on its index.
        /// </summary>
        /// <param name="iIndex">Zero-based order added.</param>
        /// <param name="bEnabled">True to enable; False to disable.</param>
        public void EnableChoiceIndex(int iIndex, bool bEnabled) {
            // An index at or past the end is silently ignored.
            if (iIndex >= m_listOChoices.Count)
                return;

            m_listOChoices[iIndex].Enabled = bEnabled;
        }

        /// <summary>
        /// Adds a label (aside from the choice) that will appear next to the choice string.
        /// </summary>
        /// <param name="choice">The choice string.</param>
        /// <param name="choiceID">A custom choice ID for this choice which can be retrieved later.</param>
        /// <param name="imageIndex">Index of the image to display next to string.</param>
        /// <param name="label">The label to display next to the choice.</param>
        public int AddChoiceWithImageAndLabel(INLFormattableSmartString choice, int choiceID, int imageIndex, NLSmartString label) {
            // New items start enabled. The return value is the zero-based position, for example 2
            // for the third choice added.
            m_listOChoices.Add(new ChoiceItem(choice, choiceID, imageIndex, label));
            return m_listOChoices.Count - 1;
        }

        public int AddChoiceWithImageAndLabel(INLFormattableSmartString choice, int imageIndex, NLSmartString label) {
            // Each overload that omits an argument fills it with -1: the ID here, and the image
            // index in the label-only forms.
            return AddChoiceWithImageAndLabel(choice, -1, imageIndex, label);
        }

        public int AddChoiceWithLabel(INLFormattableSmartString choice, int choiceID, NLSmartString label) {
            return AddChoiceWithImageAndLabel(choice, choiceID, -1, label);
        }

        public int AddChoiceWithLabel(INLFormattableSmartString choice, NLSmartString label) {
            return AddChoiceWithImageAndLabel(choice, -1, label);
        }

        /// <summary>
        /// Adds an image that will appear next to the choice string.
        /// </summary>
        /// <param name="choice">The choice string.</param>
        /// <param name="choiceID">A custom choice ID for this choice which can be retrieved later.</param>
        /// <param name="imageIndex">Index of the image to display next to string.</param>
        public int AddChoiceWithImage(INLFormattableSmartString choice, int choiceID, int imageIndex) {
            // The missing-string marker stored as the label tells ShowDialog to display the choice
            // text instead of a label.
            m_listOChoices.Add(new ChoiceItem(choice, choiceID, imageIndex, NLConstants.NL_MISSING_SMARTSTRING));
            return m_listOChoices.Count - 1;
        }

        public int AddChoiceWithImage(INLFormattableSmartString choice, int imageIndex) {
            return AddChoiceWithImage(choice, -1, imageIndex);
        }

        /// <summary>
        /// Adds a choice to this dialog.
        /// </summary>
        /// <param name="choice">The choice string.</param>
        /// <param name="choiceID">A custom choice ID for this choice which can be retrieved later.</param>
        public int AddChoice(INLFormattableSmartString choice, int choiceID) {
            return AddChoiceWithImage(choice, choiceID, -1);
        }

        /// <summary>
        /// Adds a choice to this dialog.
        /// </summary>
        /// <param name="choice">The choice string.</param>
        public int AddChoice(INLFormattableSmartString choice) {
            return AddChoiceWithImage(choice, -1);
        }

        /// <summary>
        /// The string of the choice selected, only valid after ShowDialog returns DialogResult.OK.
        /// </summary>
        public INLFormattableSmartString Choice {
            get { return m_smsChoice; }
        }

        /// <summary>
        /// Zero-based index of the choice selected. Only valid after ShowDialog returns DialogResult.OK.
        /// </summary>
        public int ChoiceIndex {
            get { return m_iChoiceIndex; }
        }

        /// <summary>
        /// Choice ID of the choice selected, only valid after ShowDialog returns DialogResult.OK.
        /// </summary>
        public int ChoiceID {
            // Looks up the ID through the stored index, so it depends on ChoiceIndex pointing at a
            // real item.
            get { return m_listOChoices[m_iChoiceIndex].Id; }
        }

        /// <summary>
        /// Sets the image list containing the images that can be used in the choice.
        /// </summary>
        public ImageList ImageList {
            // Forwarded straight to the list control; ChoiceItem.ImageIndex values index into this
            // list.
            set { m_list.ImageList = value; }
        }

        #endregion

        #region IGCSimpleChoiceDialogParameterization Members

        public NLSmartString HighlightName {
            get { return m_strHighlight; }
            set { m_strHighlight = value; }
        }

        private int InternalGetHighlightIndex() {
            // We set it directly so that the variable serves as a
            // cache of sorts.
            if (m_strHighlight == NLSmartString.Empty)
                m_iHighlightIndex = 0;
            else
                m_iHighlightIndex = m_listOChoices.FindIndex(
                    delegate(ChoiceItem item) {
                        return item.Text == m_strHighlight;
                    });

            return m_iHighlightIndex;
        }

        #endregion

        /// <summary>
        /// Call ShowDialog to show/modally display this dialog.
        /// </summary>
        /// <param name="parentForm">The parent of this dialog.</param>
        /// <returns>Returns whether the choice was selected or not.</returns>
        public override DialogResult ShowDialog(Form parentForm) {
            Form oParentForm = parentForm;
            this.Owner = oParentForm;
            // List rows are added in the same order as m_listOChoices, so row i and item i line up
            // only while the list control started out empty.
            for (int i = 0; i < m_listOChoices.Count; ++i) {
                ChoiceItem lblc = m_listOChoices[i];
                // When a label was supplied, the row shows the label in place of the choice text;
                // Choice still reports the choice text.
                bool bLabelOrChoice = lblc.Label == NLConstants.NL_MISSING_SMARTSTRING;
                if (bLabelOrChoice)
                    m_list.AddItem(lblc.Text);
                else
                    m_list.AddItem(lblc.Label);
                // Disabled items stay in the list but are drawn gray. The activation handlers
                // refuse them, so the dialog stays open.
                if (!lblc.Enabled)
                    m_list.GetItem(i).ForeColor = Color.Gray;
                m_list.SetItemImage(i, lblc.ImageIndex);
            }

            // On a device the list width is capped at a fraction of the screen width. For a
            // 480-pixel portrait screen that is 480*4/5 = 384, and for an 800-pixel landscape
            // screen it is 800*2/5 = 320. The height keeps its current value. This replaces the
            // cap set in InitializeComponent.
            if (!BaseUIControlFactory.IsEmulatorUI)
                // Made the list almost as wide as the screen.
                m_list.MaximumSize =
                    new Size(
                        BaseUIControlFactory.Portrait ?
                        BaseUIControlFactory.ScreenWidth * 4 / 5 :
                        BaseUIControlFactory.ScreenWidth * 2 / 5,
                        m_list.Height);

            // The visible row count is the smaller of the choice count and 20 (portrait) or 8
            // (landscape). For example, 12 choices in landscape show 8 rows and scroll.
            int iNumItemsToSET = BaseUIControlFactory.Portrait ? 20 : 8;
            m_list.ViewableItemCount = m_listOChoices.Count > iNumItemsToSET ? iNumItemsToSET : m_listOChoices.Count;

            // The highlight is resolved only now, after all rows exist, so the name can match any
            // added choice.
            m_list.SelectItem(InternalGetHighlightIndex());
            m_list.RefreshDisplay();
            // A single click on a row goes through m_list_Activate, the same select-and-close path
            // as the keys.
            m_list.SetActivationHandler(ItemActivation.OneClick, new EventHandler(m_list_Activate));

            // Limit the list to the screen size.
            int nHeight = m_list.Height > BaseUIControlFactory.ScreenHeight ?
            BaseUIControlFactory.ScreenHeight : m_list.Height;
            // The list is clamped to the screen size in each dimension independently.
            int nWidth = m_list.Width > BaseUIControlFactory.ScreenWidth ? BaseUIControlFactory.ScreenWidth : m_list.Width;
            m_list.Size = new Size(nWidth, nHeight);
            // The dialog covers the parent's whole client area from the top-left corner.
            ClientSize = parentForm.ClientSize;
            Location = new Point(0, 0);

            // The helper is built after sizing. It receives the close-button flag, so
            // ShowCloseButton must be set before this call.
            m_OpaqueForm = new VGAOpaqueSimpleChoiceDialogHelper(this, parentForm, ShowCloseButton);

            // The helper's own text is kept unless a non-empty title was set.
            if (!m_strTitle.IsEmpty())
                m_OpaqueForm.Text = m_strTitle;

            // Blocks until one of the close paths sets DialogResult.
            DialogResult result = base.ShowDialog();

            // Disposing and nulling the helper makes GetDialogName fall back to m_strTitle again.
            m_OpaqueForm.Dispose();
            m_OpaqueForm = null;
            this.Owner = null;

            #region Collection to clean up delegate objects.
            System.GC.Collect();
            #endregion //Collection to clean up delegate objects.

            return result;
        }

        protected override void OnLoad(EventArgs e) {
            // Focus goes to the list so that key presses reach the list selection handled in
            // OnKeyDown.
            m_list.Focus();

            // Scrolls the preselected row into view when it lies beyond the visible rows.
            if (m_list.SelectedIndices.Count > 0)
                m_list.EnsureVisible(m_list.SelectedIndices[0]);

            base.OnLoad(e);
        }

        protected override void OnPostFormLoad() {
            base.OnPostFormLoad();
            // Registers this dialog as the active popup while it is shown; OnClosing clears it
            // again.
            BaseUIControlFactory.Instance.ActivePopupForm = this;
        }

        protected override void OnClosing(CancelEventArgs e) {
            BaseUIControlFactory.Instance.ActivePopupForm = null;
            base.OnClosing(e);
        }

        /// <summary>
        /// Handles a one-click activation: only an enabled selected row stores its text and closes
        /// with OK.
        /// </summary>
        private void m_list_Activate(object sender, EventArgs arg) {
            int nNumItems = m_list.SelectedIndices.Count;
            if (nNumItems > 0) {
                m_iChoiceIndex = m_list.SelectedIndices[0];
                // A disabled row leaves the dialog open, but m_iChoiceIndex already points at it.
                if (!m_listOChoices[m_iChoiceIndex].Enabled)
                    return;

                m_smsChoice = m_listOChoices[m_iChoiceIndex].Text;

                DoClose();
                DialogResult = DialogResult.OK;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            if (!e.Handled) {
                // Without a close button, Escape is swallowed here and base.OnKeyDown is skipped.
                // With one, Escape falls through and is handled on key-up.
                if (e.KeyCode == Keys.Escape) {
                    if (!ShowCloseButton) {
                        e.Handled = true;
                        return;
                    }
                }

                if (e.KeyCode == Keys.Return) {
                    int nNumItems = m_list.SelectedIndices.Count;
                    if (nNumItems > 0) {
                        m_iChoiceIndex = m_list.SelectedIndices[0];
                        // A disabled selection returns early without marking the event handled and
                        // without calling base.OnKeyDown.
                        if (!m_listOChoices[m_iChoiceIndex].Enabled)
                            return;

                        m_smsChoice = m_listOChoices[m_iChoiceIndex].Text;
                        DoClose();
                        DialogResult = DialogResult.OK;
                    }
                    // Return is marked handled even when nothing is selected.
                    e.Handled = true;
                }

                // The number keys 1 to 9 pick a choice directly.
                if (m_bShowCloseBox && e.KeyCode >= Keys.D1 && e.KeyCode <= Keys.D9) {
                    // Maps D1 to index 0 through D9 to index 8; for example, pressing 3 gives 2,
                    // the third choice.
                    int nIndex = (int)e.KeyCode - (int)Keys.D1;
                    // Digits beyond the number of choices are still marked handled but do nothing.
                    if (nIndex < m_listOChoices.Count) {
                        m_iChoiceIndex = nIndex;
                        // The row is selected and redrawn before the enabled check, so a disabled
                        // choice is visibly highlighted even though the dialog stays open.
                        m_list.SelectItem(m_iChoiceIndex);
                        Refresh();
                        if (!m_listOChoices[m_iChoiceIndex].Enabled)
                            return;

                        m_smsChoice = m_listOChoices[m_iChoiceIndex].Text;
                        DoClose();
                        DialogResult = DialogResult.OK;
                    }
                    e.Handled = true;
                }

                // Unhandled keys are translated to hardware keys. OnHardwareKeyDown returns false,
                // so this step never marks them handled.
                if (!e.Handled) {
                    NLPlatform.HardwareKeys hw;
                    if (NLPlatform.Current.WindowsKeyToHardwareKey(e.KeyCode, out hw))
                        e.Handled = this.OnHardwareKeyDown(hw, e);
                }
            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e) {
            switch (e.KeyCode) {
                case Keys.Escape:
                    // Only with a close button does Escape cancel the dialog; otherwise the key-up
                    // is swallowed.
                    if (ShowCloseButton) {
                        DoClose();
                        e.Handled = true;
                        DialogResult = DialogResult.Cancel;
                    }
                    else
                        e.Handled = true;
                    break;
                default:
                    break;
            }

            base.OnKeyUp(e);
        }

        protected override bool OnHardwareKeyDown(NLPlatform.HardwareKeys hardwareKey, KeyEventArgs e) {
            return false;
        }

        protected override bool OnHardwareKeyUp(NLPlatform.HardwareKeys hardwareKey, KeyEventArgs e) {
            switch (hardwareKey) {
                // The action key follows the same path as Return. A disabled selection returns
                // false without setting Handled, while an empty selection is still reported as
                // handled.
                case NLPlatform.HardwareKeys.ActionKey: {
                        int nNumItems = m_list.SelectedIndices.Count;

                        if (nNumItems > 0) {
                            m_iChoiceIndex = m_list.SelectedIndices[0];
                            if (!m_listOChoices[m_iChoiceIndex].Enabled)
                                return false;

                            m_smsChoice = m_listOChoices[m_iChoiceIndex].Text;

                            DoClose();
                            DialogResult = DialogResult.OK;
                        }
                    }
                    e.Handled = true;
                    return true;

                default:
                    break;
            }
            return false;
        }

        protected override void Dispose(bool disposing) {
            // components is never assigned here, so this branch runs only if it is set elsewhere.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the full-screen borderless layout and initial list limits: 9/10 of the screen
        /// width, 4/5 of the screen height, and 23 or 16 visible rows. ShowDialog later overrides
        /// the width cap and row count.
        /// </summary>
        private void InitializeComponent() {
            this.m_list = new VGAListViewControl();
            this.m_list.AddColumn(NLSmartString.Empty);
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(192F, 192F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(BaseUIControlFactory.ScreenWidth, BaseUIControlFactory.ScreenHeight);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(0, 0);
            this.Name = StringLookup.Decrypt("", 58365);
            this.Text = StringLookup.Decrypt("", 58365);
            this.m_list.ViewableItemCount = BaseUIControlFactory.Portrait ? 23 : 16;
            this.m_list.HasMargin = false;
            this.m_list.MaximumSize = new Size(BaseUIControlFactory.ScreenWidth / 10 * 9, BaseUIControlFactory.ScreenHeight / 5 * 4);
            this.m_list.LabeledBy = this;
            this.Controls.Add(this.m_list);
            this.ResumeLayout(false);
        }

        void DoClose() {
            Close();
        }

        #region ITestableElement implementation

        public override ITestMenuItem[] MenuItems {
            // Exposes the choices to the testing API in added order. Each item's test ID is its
            // choice text in US English.
            get { return m_listOChoices.ToArray(); }
        }

        #endregion

        #region IGCDialog Members

        /// <summary>
        /// The explicit interface members below forward directly to the Form members, so IGCDialog
        /// and IGCUIControl callers see the same state as the form itself.
        /// </summary>
        DialogResult IGCDialog.DialogResult {
            get {
                return this.DialogResult;
            }
            set {
                this.DialogResult = value;
            }
        }

        Point IGCUIControl.Location {
            get {
                return base.Location;
            }
            set {
                base.Location = value;
            }
        }

        Size IGCUIControl.Size {
            get {
                return base.Size;
            }
            set {
                base.Size = value;
            }
        }

        Rectangle IGCUIControl.Bounds {
            get {
                return base.Bounds;
            }
            set {
                base.Bounds = value;
            }
        }

        int IGCUIControl.Width {
            get {
                return base.Width;
            }
            set {
                base.Width = value;
            }
        }

        int IGCUIControl.Height {
            get {
                return base.Height;
            }
            set {
                base.Height = value;
            }
        }

        bool IGCUIControl.Visible {
            get {
                return base.Visible;
            }
            set {
                base.Visible = value;
            }
        }

        bool IGCUIControl.Enabled {
            get {
                return base.Enabled;
            }
            set {
                base.Enabled = value;
            }
        }

        bool IGCUIControl.Capture {
            get {
                return base.Capture;
            }
            set {
                base.Capture = value;
            }
        }

        bool IGCUIControl.TabStop {
            get {
                return base.TabStop;
            }
            set {
                base.TabStop = value;
            }
        }

        int IGCUIControl.TabIndex {
            get {
                return base.TabIndex;
            }
            set {
                base.TabIndex = value;
            }
        }

        Rectangle IGCUIControl.ClientRectangle {
            get {
                return base.ClientRectangle;
            }
        }

        event PaintEventHandler IGCUIControl.Paint {
            add {
                base.Paint += value;
            }
            remove {
                base.Paint -= value;
            }
        }

        event MouseEventHandler IGCUIControl.MouseMove {
            add {
                base.MouseMove += value;
            }
            remove {
                base.MouseMove -= value;
            }
        }

        event MouseEventHandler IGCUIControl.MouseDown {
            add {
                base.MouseDown += value;
            }
            remove {
                base.MouseDown -= value;
            }
        }

        event MouseEventHandler IGCUIControl.MouseUp {
            add {
                base.MouseUp += value;
            }
            remove {
                base.MouseUp -= value;
            }
        }

        event KeyEventHandler IGCUIControl.KeyDown {
            add {
                base.KeyDown += value;
            }
            remove {
                base.KeyDown -= value;
            }
        }

        event KeyEventHandler IGCUIControl.KeyUp {
            add {
                base.KeyUp += value;
            }
            remove {
                base.KeyUp -= value;
            }
        }

        #endregion

        /// <summary>
        /// Holds one choice together with its display data. It also acts as the test menu item for
        /// the testing API.
        /// </summary>
        private class ChoiceItem : ITestMenuItem {
            INLFormattableSmartString m_smsChoice;
            int m_iChoiceID;
            int m_imageIndex;

            bool m_bEnabled;
            NLSmartString m_strLabel;

            #region Members

            public INLFormattableSmartString Text {
                get {
                    return m_smsChoice;
                }

                set {
                    m_smsChoice = value;
                }
            }

            public int Id {
                get {
                    return m_iChoiceID;
                }

                set {
                    m_iChoiceID = value;
                }
            }

            public int ImageIndex {
                get {
                    return m_imageIndex;
                }

                set {
                    m_imageIndex = value;
                }
            }

            public bool Enabled {
                get {
                    return m_bEnabled;
                }
                set {
                    m_bEnabled = value;
                }
            }

            public NLSmartString Label {
                get {
                    return m_strLabel;
                }

                set {
                    m_strLabel = value;
                }
            }

            #endregion

            #region Testing API

            /// <summary>
            /// Test identifier derived from the choice text rather than from the numeric Id, so two
            /// choices with the same text share a test ID.
            /// </summary>
            public string ID {
                get {
                    return Text.ToSmartString().ToUSEnglish();
                }
            }

            #endregion

            public ChoiceItem(INLFormattableSmartString choice, int choiceID, int imageIndex, NLSmartString label) {
                // Every new choice starts enabled; only EnableChoice and EnableChoiceIndex change
                // this.
                Enabled = true;
                Text = choice;
                Id = choiceID;
                ImageIndex = imageIndex;
                Label = label;
            }
        }
    }
}
