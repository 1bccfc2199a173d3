/*
 * Shows a list of code strings as a paged grid of sticky toggle buttons below a header that holds
 * a list button and a search combo box. Codes are appended with AddFxlCode. RefreshButtons then
 * builds one button per code, reusing the designer-made model button for the first, and lays out
 * the first page. RefreshDisplay must already have computed the grid slots from the model button's
 * position and the control size. Prev and Next scroll buttons take the last slots of a page when
 * needed and move m_FirstButtonIndex. Clicking a button selects or clears its code, and dragging
 * one reports screen positions through the drag and drop events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    public class VGAFxlCodeListEditControl : VGAUIBaseControl, IGCUIControl, IDisposable, ITestableElement, IGCFxlCodeListEditControl
    {
        protected IContainer components = null;

        /// <summary>
        /// Code of the pressed button; empty means nothing is selected. SelectedCode and
        /// OnClickFxlButton keep it in step with the buttons' Pressed state, and RefreshButtons
        /// reapplies it when it rebuilds the buttons.
        /// </summary>
        protected NLSmartString m_SelectedCode = NLSmartString.Empty;

        /// <summary>
        /// Codes in display order, filled by AddFxlCode. After RefreshButtons, index i of this list
        /// gives the text of m_ListOfButtons[i].
        /// </summary>
        protected List<string> m_ListOfCodes = new List<string>();

        protected List<string> m_ListOfFavoriteCodes = new List<string>();

        protected List<Rectangle> m_ListOfFavoriteButtonPositions = new List<Rectangle>();

        /// <summary>
        /// One button per code; element 0 is m_ButtonFxlModel whenever the list is not empty.
        /// RefreshButtons creates and disposes only the other entries.
        /// </summary>
        protected List<VGAFxlStickyButton> m_ListOfButtons = new List<VGAFxlStickyButton>();

        /// <summary>
        /// Top-left of the first grid slot, taken from the model button's designer location in
        /// RefreshDisplay.
        /// </summary>
        protected Point m_FirstButtonPosition;

        /// <summary>
        /// Index in m_ListOfButtons of the button shown in the first slot of the current page; 0
        /// means the first page, which hides Prev.
        /// </summary>
        protected int m_FirstButtonIndex;

        protected int m_MaxVisibleButtons;

        protected FixedControlLayouts m_Layouts = new FixedControlLayouts();

        protected FixedGuiControlLayouts m_GuiLayouts = new FixedGuiControlLayouts();

        /// <summary>
        /// Grid slots computed row by row by RefreshDisplay. ArrangeButtons fills them in order and
        /// puts Next in the last slot. Prev goes in the slot before it, or in the last slot when
        /// Next is hidden.
        /// </summary>
        protected List<Rectangle> m_ListOfRectangles = new List<Rectangle>();

        /// <summary>
        /// Button that received MouseDown and holds mouse capture; null when no drag is in
        /// progress.
        /// </summary>
        protected IGCBitmapButtonControl m_CapturedFxlButton;

        private VGAScrollButton m_ButtonPrev;

        private VGAScrollButton m_ButtonNext;

        private VGAFxlStickyButton m_ButtonFxlModel;

        private VGABitmapButton m_ButtonListOfCodes;

        private VGAWorkflowComboBoxControl m_EditControlSearchText;

        /// <summary>
        /// Raised after the selection has been updated for the clicked code button.
        /// </summary>
        public event Action<IGCBitmapButtonControl> ClickFxlButton;

        /// <summary>
        /// Raised on MouseUp of the button that started the drag, with the release point in screen
        /// coordinates.
        /// </summary>
        public event Action<IGCBitmapButtonControl, Point> DropFxlButton;

        /// <summary>
        /// Raised on every MouseMove of the captured button, with the pointer position in screen
        /// coordinates.
        /// </summary>
        public event Action<IGCBitmapButtonControl, Point> DragFxlButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Disposes every code button, including the model button when it is in the list;
                // the list is null afterwards.
                if (m_ListOfButtons != null)
                {
                    foreach (VGAFxlStickyButton item in m_ListOfButtons)
                    {
                        item.Dispose();
                    }
                    m_ListOfButtons.Clear();
                    m_ListOfButtons = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Next and Prev are not added to Controls here; ArrangeButtons adds them on the first
        /// layout. X positions are shifted left by FxlWindowOffset, and the model button's location
        /// later becomes the first grid slot.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ButtonNext = new VGAScrollButton();
            this.m_ButtonPrev = new VGAScrollButton();
            this.m_ButtonFxlModel = new VGAFxlStickyButton();
            this.m_ButtonListOfCodes = new VGABitmapButton();
            this.m_EditControlSearchText = new VGAWorkflowComboBoxControl();
            this.SuspendLayout();
            this.m_ButtonNext.Location = new Point(536 - BaseUIControlFactory.FxlWindowOffset, 269);
            this.m_ButtonNext.Name = "m_ButtonNext";
            this.m_ButtonNext.Size = new Size(62, 48);
            this.m_ButtonNext.TabIndex = 8;
            this.m_ButtonPrev.Location = new Point(468 - BaseUIControlFactory.FxlWindowOffset, 269);
            this.m_ButtonPrev.Name = "m_ButtonPrev";
            this.m_ButtonPrev.Size = new Size(62, 48);
            this.m_ButtonPrev.TabIndex = 7;
            this.m_ButtonFxlModel.Location = new Point(135 - BaseUIControlFactory.FxlWindowOffset, 62);
            this.m_ButtonFxlModel.Name = "m_ButtonFxlModel";
            this.m_ButtonFxlModel.Size = new Size(62, 48);
            this.m_ButtonFxlModel.TabIndex = 6;
            this.m_ButtonListOfCodes.Location = new Point(135 - BaseUIControlFactory.FxlWindowOffset, 8);
            this.m_ButtonListOfCodes.Name = "m_ButtonListOfCodes";
            this.m_ButtonListOfCodes.Size = new Size(46, 48);
            this.m_ButtonListOfCodes.TabIndex = 5;
            this.m_ButtonListOfCodes.BackColor = GUISettings.ControlBackgroundColor;
            
            this.m_EditControlSearchText.Location = new Point(187 - BaseUIControlFactory.FxlWindowOffset, 8);
            this.m_EditControlSearchText.Name = "m_EditControlSearchText";
            this.m_EditControlSearchText.Size = new Size(BaseUIControlFactory.FxlComboWidth, 48);
            this.m_EditControlSearchText.TabIndex = 9;
            this.m_EditControlSearchText.LinkEnabled = true;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = Color.White;
            this.Controls.Add(this.m_EditControlSearchText);
            this.Controls.Add(this.m_ButtonFxlModel);
            this.Controls.Add(this.m_ButtonListOfCodes);
            this.Name = "fxlCodeListEditControl";
            this.Size = BaseUIControlFactory.FxlWindowSize;
            this.ResumeLayout(false);
        }

        protected override string GetDefaultAutomationName()
        {
            return null;
        }

        public NLSmartString SelectedCode
        {
            get
            {
                return m_SelectedCode;
            }
            set
            {
                m_SelectedCode = value;
                // Presses every button whose text equals the new code and releases all others; an
                // empty code releases all of them. Duplicate codes leave several buttons pressed.
                foreach (VGAFxlStickyButton listOfButton in m_ListOfButtons)
                {
                    if (!m_SelectedCode.IsEmpty() && listOfButton.Text == m_SelectedCode)
                    {
                        listOfButton.Pressed = true;
                    }
                    else
                    {
                        listOfButton.Pressed = false;
                    }
                }
            }
        }

        /// <summary>
        /// Shared click handler for all code buttons. It reads the clicked button's Pressed state:
        /// pressed selects its text and released clears the selection. It then resyncs all buttons
        /// so that only those matching the selection stay pressed. ClickFxlButton is raised last,
        /// so handlers already see the new SelectedCode.
        /// </summary>
        protected void OnClickFxlButton(IGCBitmapButtonControl button)
        {
            if (button.Pressed)
            {
                m_SelectedCode = button.Text;
            }
            else
            {
                m_SelectedCode = NLSmartString.Empty;
            }
            foreach (VGAFxlStickyButton listOfButton in m_ListOfButtons)
            {
                if (!m_SelectedCode.IsEmpty() && listOfButton.Text == m_SelectedCode)
                {
                    listOfButton.Pressed = true;
                }
                else
                {
                    listOfButton.Pressed = false;
                }
            }
            if (this.ClickFxlButton != null)
            {
                this.ClickFxlButton(button);
            }
        }

        public IGCComboBoxControl GetCodeFiltertComboBox()
        {
            return this.m_EditControlSearchText;
        }

        public IGCBitmapButtonControl GetCodeListButton()
        {
            return m_ButtonListOfCodes;
        }

        /// <summary>
        /// Visits the visible children that derive from VGAUIBaseControl and returns true as soon
        /// as action returns true; hidden children are skipped. If no child stops the walk, the
        /// base implementation decides the result.
        /// </summary>
        public override bool ForEachChildControl(Func<VGAUIBaseControl, bool> action)
        {
            foreach (Control control in Controls)
            {
                VGAUIBaseControl vGAUIBaseControl = control as VGAUIBaseControl;
                if (vGAUIBaseControl != null && control.Visible && action(control as VGAUIBaseControl))
                {
                    return true;
                }
            }
            return base.ForEachChildControl(action);
        }

        /// <summary>
        /// Empties the code and favorite lists and unparents every code button except the model,
        /// resetting paging to the first page. The model button keeps its text and parent until
        /// RefreshButtons runs.
        /// </summary>
        public void RemoveAllFxlCodes()
        {
            m_FirstButtonIndex = 0;
            m_MaxVisibleButtons = 0;
            m_ListOfCodes.Clear();
            m_ListOfFavoriteCodes.Clear();
            m_ListOfFavoriteButtonPositions.Clear();
            foreach (VGAFxlStickyButton item in m_ListOfButtons.FindAll((VGAFxlStickyButton e) => e != m_ButtonFxlModel))
            {
                item.RemoveFromParentControl(this, Controls);
            }
            m_ListOfButtons.Clear();
        }

        /// <summary>
        /// Called on MouseDown. Capturing the mouse keeps MouseMove and MouseUp going to this
        /// button even when the pointer leaves it.
        /// </summary>
        protected void StartDrag(IGCBitmapButtonControl fxlButton)
        {
            fxlButton.Capture = true;
            m_CapturedFxlButton = fxlButton;
        }

        protected void DragMouse(IGCBitmapButtonControl fxlButton, int x, int y)
        {
            if (m_CapturedFxlButton == fxlButton)
            {
                // Mouse coordinates are relative to the button, so they are converted to screen
                // coordinates before being reported.
                Point arg = fxlButton.PointToScreen(new Point(x, y));
                if (this.DragFxlButton != null)
                {
                    this.DragFxlButton(fxlButton, arg);
                }
            }
        }

        protected void EndDrag(IGCBitmapButtonControl fxlButton, int x, int y)
        {
            // Any MouseUp during a drag releases capture, but Drop is raised only for the button
            // that started the drag. The captured button is cleared in every case.
            if (m_CapturedFxlButton != null)
            {
                m_CapturedFxlButton.Capture = false;
                if (m_CapturedFxlButton == fxlButton)
                {
                    Point arg = fxlButton.PointToScreen(new Point(x, y));
                    if (this.DropFxlButton != null)
                    {
                        this.DropFxlButton(fxlButton, arg);
                    }
                }
            }
            m_CapturedFxlButton = null;
        }

        /// <summary>
        /// Visible marks whether a button is currently placed. A button is added only when hidden
        /// and removed only when shown, so a repeated call does nothing more.
        /// </summary>
        private void AddButtonToParentControl(VGAFxlStickyButton button)
        {
            if (!button.Visible)
            {
                button.AddToParentControl(this, Controls);
                button.BringToFront();
                button.Visible = true;
            }
        }

        private void RemoveButtonFromParent(VGAFxlStickyButton button)
        {
            if (button.Visible)
            {
                button.RemoveFromParentControl(this, Controls);
                button.Visible = false;
            }
        }

        /// <summary>
        /// Rebuilds all code buttons from m_ListOfCodes and shows the first page. The model button
        /// is reused for code 0 and kept; every other old button is unparented and disposed. When
        /// there is at least one code, it needs m_ListOfRectangles from RefreshDisplay.
        /// </summary>
        public void RefreshButtons()
        {
            m_FirstButtonIndex = 0;
            m_MaxVisibleButtons = 0;
            foreach (VGAFxlStickyButton item in m_ListOfButtons.FindAll((VGAFxlStickyButton e) => e != m_ButtonFxlModel))
            {
                RemoveButtonFromParent(item);
                item.Dispose();
            }
            m_ListOfButtons.Clear();
            if (m_ListOfCodes.Count() == 0)
            {
                // No codes: the model and both scroll buttons are hidden, and ArrangeButtons is
                // not called, so nothing else is placed.
                m_ButtonFxlModel.Visible = false;
                m_ButtonPrev.Visible = false;
                m_ButtonNext.Visible = false;
            }
            else
            {
                int positionIndex = 0;
                m_ListOfButtons.Add(m_ButtonFxlModel);
                m_ButtonFxlModel.Text = NLSmartString.FromFixedText(m_ListOfCodes[positionIndex]);
                // Every button starts hidden so that ArrangeButtons' add step, which acts only on
                // hidden buttons, places it.
                m_ButtonFxlModel.Visible = false;
                positionIndex++;
                while (positionIndex < m_ListOfCodes.Count)
                {
                    // Each new button takes the model's size and gets the same click and drag
                    // wiring the constructor gives the model. button is declared inside the loop,
                    // so each lambda captures its own button.
                    VGAFxlStickyButton button = new VGAFxlStickyButton();
                    button.Size = m_ButtonFxlModel.Size;
                    button.Click += (sender, args) => OnClickFxlButton(button);
                    button.MouseDown += (sender, args) => StartDrag(button);
                    button.MouseMove += (sender, args) => DragMouse(button, args.X, args.Y);
                    button.MouseUp += (sender, args) => EndDrag(button, args.X, args.Y);
                    button.Text = NLSmartString.FromFixedText(m_ListOfCodes[positionIndex]);
                    button.Visible = false;
                    m_ListOfButtons.Add(button);
                    positionIndex++;
                }
                // Reapplies the current selection to the rebuilt buttons by pressing those whose
                // text matches it.
                if (!m_SelectedCode.IsEmpty())
                {
                    foreach (VGAFxlStickyButton listOfButton in m_ListOfButtons)
                    {
                        if (m_SelectedCode == listOfButton.Text)
                        {
                            listOfButton.Pressed = true;
                        }
                    }
                }
                ArrangeButtons();
            }
        }

        /// <summary>
        /// Moves back one page. With S slots it first tries going back S - 1 buttons, the page size
        /// when only Next is shown. If that start is not 0, the earlier page also needs a Prev
        /// slot, so it goes back S - 2. Example with S = 10: from index 17 the trial is 8, which is
        /// not 0, so the new start is 9. From 9 the trial is 0, so the start is 0.
        /// </summary>
        protected void ClickPrevButton()
        {
            int positionIndex = m_FirstButtonIndex - m_ListOfRectangles.Count() + 1;
            if (positionIndex < 0)
            {
                positionIndex = 0;
            }
            int reservedPositions = 1;
            if (positionIndex != 0)
            {
                reservedPositions++;
            }
            positionIndex = m_FirstButtonIndex - m_ListOfRectangles.Count() + reservedPositions;
            if (positionIndex < 0)
            {
                positionIndex = 0;
            }
            m_FirstButtonIndex = positionIndex;
            ArrangeButtons();
        }

        /// <summary>
        /// Advances by the number of code buttons on the current page, which is the slot count
        /// minus the scroll buttons now shown. Example with 10 slots: on the first page only Next
        /// shows, so the start moves from 0 to 9. From 9 both scroll buttons show, so it moves to
        /// 17.
        /// </summary>
        protected void ClickNextButton()
        {
            int index = 0;
            if (m_ButtonPrev.Visible)
            {
                index++;
            }
            if (m_ButtonNext.Visible)
            {
                index++;
            }
            m_FirstButtonIndex += m_ListOfRectangles.Count() - index;
            ArrangeButtons();
        }

        /// <summary>
        /// Lays out one page starting at m_FirstButtonIndex. It unparents every button, reserves a
        /// slot for Prev when not on the first page, and reserves one for Next when the remaining
        /// buttons don't fit. It fills the other slots in order and then places the scroll buttons.
        /// With no slots and at least one button, placing Next indexes slot -1 and throws, so
        /// RefreshDisplay must run first.
        /// </summary>
        protected void ArrangeButtons()
        {
            foreach (VGAFxlStickyButton item in m_ListOfButtons)
            {
                RemoveButtonFromParent(item);
            }
            int lastButtonOffset = 0;
            if (m_FirstButtonIndex != 0)
            {
                lastButtonOffset++;
            }
            // If the remaining buttons minus one are at least the free slots, they don't all fit,
            // so Next needs a slot. Example with 10 slots and 25 buttons from index 9: Prev takes
            // one slot, and 15 >= 9, so Next takes another and 8 code buttons show.
            if (m_ListOfButtons.Count() - m_FirstButtonIndex - 1 >= m_ListOfRectangles.Count() - lastButtonOffset)
            {
                lastButtonOffset++;
            }
            for (int positionIndex = m_FirstButtonIndex; positionIndex < m_ListOfButtons.Count() && positionIndex - m_FirstButtonIndex < m_ListOfRectangles.Count() - lastButtonOffset; positionIndex++)
            {
                m_ListOfButtons[positionIndex].Location = m_ListOfRectangles[positionIndex - m_FirstButtonIndex].Location;
                AddButtonToParentControl(m_ListOfButtons[positionIndex]);
            }
            // Uses the updated reservation count, so it agrees with the test above: Next shows
            // exactly when a slot was reserved for it.
            if (m_ListOfButtons.Count() - m_FirstButtonIndex - 1 < m_ListOfRectangles.Count() - lastButtonOffset)
            {
                m_ButtonNext.Visible = false;
            }
            else
            {
                m_ButtonNext.Location = m_ListOfRectangles[m_ListOfRectangles.Count() - 1].Location;
                m_ButtonNext.Visible = true;
            }
            if (m_FirstButtonIndex == 0)
            {
                m_ButtonPrev.Visible = false;
            }
            else
            {
                // Prev sits just before Next, or in the last slot when Next is hidden. On the last
                // page this can leave an empty slot between the final code button and Prev; from
                // index 17 of 25 with 10 slots, slot 8 stays empty.
                int buttonPositionIndex = m_ListOfRectangles.Count() - 2;
                if (!m_ButtonNext.Visible)
                {
                    buttonPositionIndex = m_ListOfRectangles.Count() - 1;
                }
                m_ButtonPrev.Location = m_ListOfRectangles[buttonPositionIndex].Location;
                m_ButtonPrev.Visible = true;
            }
            // The scroll buttons join Controls on the first layout and stay there; after that only
            // their Visible state changes.
            if (!Controls.Contains(m_ButtonNext))
            {
                Controls.Add(m_ButtonNext);
            }
            if (!Controls.Contains(m_ButtonPrev))
            {
                Controls.Add(m_ButtonPrev);
            }
        }

        /// <summary>
        /// Only appends; no button appears until RefreshButtons is called. Duplicates are kept and
        /// each gets its own button.
        /// </summary>
        public void AddFxlCode(string code)
        {
            m_ListOfCodes.Add(code);
        }

        /// <summary>
        /// Registers the model button, search combo and list button with m_Layouts and shapes Prev
        /// and Next as rectangular arrow buttons. The model button's events are wired here by hand
        /// because it comes from InitializeComponent and not from the RefreshButtons loop.
        /// </summary>
        public VGAFxlCodeListEditControl()
        {
            InitializeComponent();
            m_ButtonListOfCodes.SetBitmap(SCS900Bitmaps.selectEditFeature, "selectEditFeature", true);
            m_Layouts.AddControl(m_ButtonFxlModel);
            m_Layouts.AddControl(m_EditControlSearchText);
            m_Layouts.AddControl(m_ButtonListOfCodes);
            m_ButtonPrev.Shape = AngleButtonShapes.Rectangle;
            m_ButtonPrev.HasRoundBorder = false;
            m_ButtonPrev.Direction = AngleButtonDirections.Left;
            m_ButtonPrev.Click += m_ButtonPrev_Click;
            m_ButtonNext.Shape = AngleButtonShapes.Rectangle;
            m_ButtonNext.HasRoundBorder = false;
            m_ButtonNext.Direction = AngleButtonDirections.Right;
            m_ButtonNext.Click += m_ButtonNext_Click;
            m_ButtonFxlModel.Click += StickyButton_Click;
            m_ButtonFxlModel.MouseDown += m_ButtonFxlModel_MouseDown;
            m_ButtonFxlModel.MouseMove += m_ButtonFxlModel_MouseMove;
            m_ButtonFxlModel.MouseUp += m_ButtonFxlModel_MouseUp;
            m_EditControlSearchText.BackColor = GUISettings.ControlBackgroundColor;
        }

        /// <summary>
        /// Resizes to MaximumSize, refreshes the layouts and then recomputes the grid slots from
        /// the model button's location. Slots step by the button size plus a 3-pixel gap. A row
        /// wraps when a slot would end past ClientRectangle.Right - 5, and the grid stops at the
        /// first row ending past Height - 5. Example: a button 62 wide, first X 100 and right edge
        /// 400 give slots at X 100, 165, 230 and 295, since 360 + 62 exceeds 395.
        /// </summary>
        public override void RefreshDisplay()
        {
            Size = MaximumSize;
            m_GuiLayouts.RefreshDisplay();
            m_EditControlSearchText.MaximumSize = m_EditControlSearchText.Size;
            m_EditControlSearchText.RefreshDisplay();
            m_FirstButtonPosition = m_ButtonFxlModel.Location;
            m_ListOfRectangles.Clear();
            Point position = m_FirstButtonPosition;
            while (true)
            {
                // The wrap is tested before the height check, so the loop always ends: a button
                // too wide for a row only moves down row by row until the height test returns.
                if (position.X + m_ButtonFxlModel.Width > ClientRectangle.Right - 5)
                {
                    position.X = m_FirstButtonPosition.X;
                    position.Y = position.Y + m_ButtonFxlModel.Height + 3;
                }
                if (position.Y + m_ButtonFxlModel.Height > Height - 5)
                {
                    return;
                }
                Rectangle btnRect = new Rectangle(position.X, position.Y, m_ButtonFxlModel.Width, m_ButtonFxlModel.Height);
                m_ListOfRectangles.Add(btnRect);
                position.X = position.X + m_ButtonFxlModel.Width + 3;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle articleCornerRect;
            using (SolidBrush brush = new SolidBrush(GUISettings.ControlBackgroundColor))
            {
                articleCornerRect = new Rectangle(m_ButtonListOfCodes.Left - 5, 
                                                    2, 
                                                    ClientRectangle.Width - (m_ButtonListOfCodes.Left + 5),
                                                    ClientRectangle.Height - 4);
                e.Graphics.FillRectangle(brush, articleCornerRect);
            }
            using (Pen pen = new Pen(System.Drawing.Color.FromArgb(128, 128, 128)))
            {
                e.Graphics.DrawRectangle(pen, articleCornerRect);
            }
            using (Pen pen2 = new Pen(System.Drawing.Color.FromArgb(64, 64, 64), 2f))
            {
                e.Graphics.DrawLine(pen2, articleCornerRect.Left, m_ButtonListOfCodes.Bottom + 3, articleCornerRect.Right, m_ButtonListOfCodes.Bottom + 3);
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// The explicit IGCUIControl members below forward directly to the inherited Control
        /// members, so interface callers and WinForms see the same values and handlers.
        /// </summary>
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
        /// <summary>
        /// Handlers wired in the constructor. The model button's handlers route to the same
        /// selection and drag logic that RefreshButtons wires to the other buttons through lambdas.
        /// </summary>
        private void m_ButtonPrev_Click(object sender, EventArgs e)
        {
            ClickPrevButton();
        }

        private void m_ButtonNext_Click(object sender, EventArgs e)
        {
            ClickNextButton();
        }

        private void StickyButton_Click(object sender, EventArgs e)
        {
            OnClickFxlButton(m_ButtonFxlModel);
        }

        private void m_ButtonFxlModel_MouseDown(object sender, MouseEventArgs e)
        {
            StartDrag(m_ButtonFxlModel);
        }

        private void m_ButtonFxlModel_MouseMove(object sender, MouseEventArgs e)
        {
            DragMouse(m_ButtonFxlModel, e.X, e.Y);
        }

        private void m_ButtonFxlModel_MouseUp(object sender, MouseEventArgs e)
        {
            EndDrag(m_ButtonFxlModel, e.X, e.Y);
        }
    }
}
