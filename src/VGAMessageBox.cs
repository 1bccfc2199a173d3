/*
 * A modal message-box form that shows a title, a wrapped status message, optional stacked child
 * controls and a row of up to three buttons inside a centred panel. Setting MessageBoxType decides
 * which buttons show: the Ok and CancelOnly types use the single cancel button, and the Yes/No
 * types add the yes and no buttons. ShowPopup lays out the panel through RefreshDisplay, positions
 * the form, and opens it modally over the parent form. A button click or the Return, Escape or F1
 * keys stores a MessageBoxResultType in Result and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Panel-based message box whose layout is rebuilt by RefreshDisplay each time it is shown.
    /// </summary>
    public class VGAMessageBox : VGABaseDialog
    {
        #region fields

        /// <summary>
        /// Replaced in the constructor by the Ok type through the MessageBoxType setter, which also
        /// sets the two button flags.
        /// </summary>
        private MessageBoxType messageBoxType = MessageBoxType.CancelOnlyWithWarning;
        /// <summary>
        /// Extra controls stacked under the status text by RefreshDisplay, in the order they were
        /// added; null until the first AddChildControl call.
        /// </summary>
        private List<Control> childControls;
        /// <summary>
        /// Captured from TitleText in InitPopup and reported to the test manager in OnPostFormLoad.
        /// </summary>
        private NLSmartString popupName;
        private EventHandler dismissedHandler;
        /// <summary>
        /// Stays at its last value when the form closes without a button click.
        /// </summary>
        private MessageBoxResultType result;
        private bool showCancelButton;
        private bool showYesNoButton;
        private readonly VGABaseForm parentForm;
        private IContainer components;

        protected Panel panel;
        protected VGAUIStaticTextControl statusLabel;
        protected SmartLabel titleLabel;
        protected VGABitmapButton cancelButton;
        protected VGABitmapButton noButton;
        protected VGABitmapButton yesButton;

        #endregion

        #region properties

        NLSmartString PopupName { get { return popupName; } set { popupName = value; } }
        protected int Border { get { return 10; } }
        /// <summary>
        /// Panel width as a share of the screen width, e.g. 640 wide gives 512 in landscape (four
        /// fifths) and 576 in portrait (nine tenths).
        /// </summary>
        int PanelWidth
        {
            get
            {
                if (!BaseUIControlFactory.Portrait)
                {
                    return (BaseUIControlFactory.ScreenWidth * 4) / 5;
                }
                return (BaseUIControlFactory.ScreenWidth * 9) / 10;
            }
        }

        public MessageBoxResultType Result { get { return result; } set { result = value; } }

        public MessageBoxType MessageBoxType
        {
            get { return messageBoxType; }
            set
            {
                messageBoxType = value;
                // For the Ok type the only visible button is cancelButton, so clicking it still
                // sets Result to Cancel.
                ShowCancelButton = MessageBoxType == MessageBoxType.OkCancel ||
                                   MessageBoxType == MessageBoxType.YesNoCancel ||
                                   MessageBoxType == MessageBoxType.CancelOnlyWithWarning ||
                                   MessageBoxType == MessageBoxType.CancelOnlyWithError ||
                                   MessageBoxType == MessageBoxType.Ok;
                ShowYesNoButton = MessageBoxType == MessageBoxType.YesNo ||
                                  MessageBoxType == MessageBoxType.YesNoCancel ||
                                  MessageBoxType == MessageBoxType.YesNoCancelDefaultNo;
            }
        }

        public NLSmartString StatusText { get { return statusLabel.StaticText; } set { statusLabel.StaticText = value; } }
        public Color StatusTextColor { set { statusLabel.TextColor = value; } }
        public NLSmartString TitleText { get { return titleLabel.SmartText; } set { titleLabel.SmartText = value; } }
        public NLSmartString CancelText { get { return cancelButton.Text; } set { cancelButton.Text = value; } }
        public NLSmartString YesText { set { yesButton.Text = value; } }
        public NLSmartString NoText { set { noButton.Text = value; } }

        public bool ShowCancelButton { get { return showCancelButton; } set { showCancelButton = value; } }
        public bool ShowYesNoButton { get { return showYesNoButton; } set { showYesNoButton = value; } }

        /// <summary>
        /// The add and remove accessors are marked Synchronized, so they lock the instance while
        /// changing the handler list.
        /// </summary>
        internal event EventHandler Dismissed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { dismissedHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { dismissedHandler -= value; }
        }

        protected VGABaseForm ParentForm { get { return parentForm; } }

        #endregion

        #region Constructor

        public VGAMessageBox(VGABaseForm form)
        {
            parentForm = form;
            
            // Must run before the text setters below, because those setters reach the button and
            // label objects it creates.
            InitializeComponent();

            Size = new Size(0, 0);
            // The MessageBoxType assignment that follows sets ShowCancelButton back to true,
            // because the Ok type uses the cancel button.
            ShowCancelButton = false;
            CancelText = SCS900Strings.Btn_Cancel;
            YesText=SCS900Strings.Btn_Yes;
            NoText = SCS900Strings.Btn_No;
            // initial message box with "Ok" button
            MessageBoxType = MessageBoxType.Ok;
            childControls = null;

            // Return is passed to OnReturn. Escape and F1 click cancel if it is visible, or
            // otherwise no. The key is marked handled only when a button was clicked.
            KeyDownActions += delegate(object b, KeyEventArgs c)
            {
                if (!c.Handled)
                {
                    switch (c.KeyCode)
                    {
                        case Keys.Return:
                            c.Handled = OnReturn();
                            break;
                        case Keys.Escape:
                        case Keys.F1:
                            if (cancelButton.Visible)
                            {
                                cancelButton.PerformButtonClick();
                                c.Handled = true;
                            }
                            else if (noButton.Visible)
                            {
                                noButton.PerformButtonClick();
                                c.Handled = true;
                            }
                            break;
                    }
                }
            };
            TurnOnDoubleBuffering(panel);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Also called directly from EnsureVGAResolution with null args. With no Owner it does
        /// nothing, otherwise it redraws the owner and rebuilds this layout.
        /// </summary>
        protected void PopupDisplayLanguageChanged(object sender, ILanguageChangedArgs args)
        {
            if(Owner == null)
                return;
            ((Control)Owner).Refresh();
            RefreshDisplay();
            Refresh();
        }

        /// <summary>
        /// Controls added here become children of the panel and are positioned and widened on each
        /// RefreshDisplay.
        /// </summary>
        protected void AddChildControl(Control control)
        {
            if (childControls == null)
                childControls = new List<Control>();
            childControls.Add(control);
            this.panel.Controls.Add(control);
        }
        /// <summary>
        /// Hook for subclasses: they may increase the running bottom coordinate to reserve space
        /// before the buttons are placed.
        /// </summary>
        protected virtual void AdjustWithReserveHeight(ref int iHeight)
        {
        }
        /// <summary>
        /// Only widens the button, never narrows it. When the measured text is wider than the
        /// button, both key bitmaps are rescaled to the new width so the image matches the bounds.
        /// </summary>
        private void FitButtonToText(VGABitmapButton bmp)
        {
            Rectangle r = bmp.Bounds;
            Size string_size = CFString.MeasureString(bmp, bmp.Text.ToString(), r, false);
            if (string_size.Width > bmp.Width)
            {
                bmp.Width = string_size.Width;
                bmp.SetBitmaps(
                    GUISettings.ResizeBitmap(BaseUIControlFactory.Instance.UISettings.GetEnteryKeyImage(), bmp.Width, bmp.Height,
                                             false),
                    GUISettings.ResizeBitmap(BaseUIControlFactory.Instance.UISettings.GetPressedEnterKeyImage(), bmp.Width,
                                             bmp.Height, false), "RightKey.bmp", true);
            }
        }
        /// <summary>
        /// Layout suspension on both the panel and the form batches the many size and position
        /// changes until the ResumeLayout calls at the end.
        /// </summary>
        public override void RefreshDisplay()
        {
            panel.SuspendLayout();
            SuspendLayout();
            StatusTextColor = Color.Black;
            // A default title is chosen only when none was set. For Yes/No types, Question is used
            // only if the yes button still shows the standard Yes text.
            if(TitleText==null || TitleText.IsEmpty())
            {
                switch (MessageBoxType)
                {
                    case MessageBoxType.CancelOnlyWithError:
                        TitleText = SCS900Strings.Title_Error;
                        break;
                    case MessageBoxType.CancelOnlyWithWarning:
                        TitleText = SCS900Strings.Title_Info;
                        break;
                    case MessageBoxType.OkCancel:
                        TitleText = SCS900Strings.Title_Info;
                        break;
                    case MessageBoxType.Ok:
                        TitleText = SCS900Strings.Title_Info;
                        break;
                    case MessageBoxType.YesNo:
                    case MessageBoxType.YesNoCancel:
                        TitleText = yesButton.Text.Equals(SCS900Strings.Btn_Yes) ? SCS900Strings.Title_Question : SCS900Strings.Title_Info;
                        break;
                }
            }
            panel.Width = PanelWidth;
            panel.Left = (Width - panel.Width) / 2;
            titleLabel.Size = new Size(PanelWidth, (int)(30 * BaseUIControlFactory.HeightScalar));
            // The maximum size is set before statusLabel.RefreshDisplay so the text wraps to the
            // panel width, and the label's resulting Height drives the panel height.
            statusLabel.MaximumSize = new Size(PanelWidth - 2 * Border, BaseUIControlFactory.ScreenHeight);
            statusLabel.RefreshDisplay();
            statusLabel.Location = new Point(Border, titleLabel.Height + Border);
            statusLabel.Width = PanelWidth - 2 * Border;
            statusLabel.label.Width = PanelWidth - 2 * Border;
            panel.Height = titleLabel.Height + statusLabel.Height + 2 * Border;

            // Running y coordinate, starting a border below the status text. Each child control
            // advances it by its height plus Border, e.g. two 40-pixel controls move it down by
            // 100.
            int iStatusLabelBottom = statusLabel.Bottom + Border;
            #region additional controls
            if (childControls != null)
            {
                foreach (Control control in childControls)
                {
                    control.Location= new Point(Border, iStatusLabelBottom);
                    control.Width = PanelWidth - 2 * Border;
                    iStatusLabelBottom += control.Height + Border;
                }
                
            }
            #endregion
            AdjustWithReserveHeight(ref iStatusLabelBottom);
            
            // From here the panel height equals the bottom of the content, and each button branch
            // then adds its row.
            panel.Height = iStatusLabelBottom;

            #region button Bottom
            // No buttons: all three are zero width and hidden, and 3 * Border of empty space
            // closes the panel.
            if ((!ShowCancelButton) && (!ShowYesNoButton))
            {
                yesButton.Width = 0;
                noButton.Width = 0;
                cancelButton.Width = 0;
                yesButton.Visible = false;
                noButton.Visible = false;
                cancelButton.Visible = false;
                panel.Height += (3 * Border);
            }
            else if ((ShowCancelButton) && (ShowYesNoButton))//Yes, No and Cancel in one row
            {
                yesButton.Size = new Size((int)(129 * BaseUIControlFactory.WidthScalar), (int)(40 * BaseUIControlFactory.HeightScalar));
                noButton.Size = new Size((int)(129 * BaseUIControlFactory.WidthScalar), (int)(40 * BaseUIControlFactory.HeightScalar));
                cancelButton.Size = new Size((int)(129 * BaseUIControlFactory.WidthScalar), (int)(40 * BaseUIControlFactory.HeightScalar));
                // No is centred and yes and cancel sit a border either side. With a 512 panel and
                // scalar 1: no at 191, yes at 191-129-10=52, cancel at 191+129+10=330.
                noButton.Location = new Point((panel.Width - noButton.Width) / 2, iStatusLabelBottom);
                yesButton.Location = new Point(noButton.Left - yesButton.Width - Border, iStatusLabelBottom);
                cancelButton.Location = new Point(noButton.Left + noButton.Width + Border, iStatusLabelBottom);
                cancelButton.Visible = true;
                yesButton.Visible = true;
                noButton.Visible = true;
                panel.Height += (cancelButton.Height + Border);
            }
            else//only Cancel or only Yes/No
            {
                cancelButton.Size = new Size((int)(129 * BaseUIControlFactory.WidthScalar), (int)(40 * BaseUIControlFactory.HeightScalar));
                // Cancel is centred whether or not it is shown. The yes and no positions are
                // computed too and are shown only when ShowYesNoButton is set.
                cancelButton.Location = new Point((panel.Width - cancelButton.Width) / 2, iStatusLabelBottom);
                if (!ShowCancelButton)
                    cancelButton.Visible = false;
                else
                    cancelButton.Visible = true;
                yesButton.Size = new Size((int)(129 * BaseUIControlFactory.WidthScalar), (int)(40 * BaseUIControlFactory.HeightScalar));
                // Yes ends a border left of centre and no starts a border right of it. With a 512
                // panel: yes at 117, no at 266.
                yesButton.Location = new Point(panel.Width / 2 - yesButton.Width - Border, iStatusLabelBottom);
                noButton.Size = new Size((int)(129 * BaseUIControlFactory.WidthScalar), (int)(40 * BaseUIControlFactory.HeightScalar));
                noButton.Location = new Point(panel.Width / 2 + Border, iStatusLabelBottom);
                //resize
                FitButtonToText(yesButton);
                FitButtonToText(noButton);
                //end resize

                if (noButton.Right > panel.Width)
                {
                    noButton.Left = panel.Width - noButton.Width - 2;
                    yesButton.Left = noButton.Left - yesButton.Width - Border;
                }

                if (ShowYesNoButton)
                {
                    yesButton.Visible = true;
                    noButton.Visible = true;
                }
                else
                {
                    yesButton.Visible = false;
                    noButton.Visible = false;
                }
                panel.Height += (cancelButton.Height + Border);
            }
            // The 2 extra pixels leave room for the one-pixel outline that olPaint draws around
            // the panel.
            Height = panel.Height + 2;
            #endregion

            panel.ResumeLayout();
            ResumeLayout();

        }
        /// <summary>
        /// Draws a black rectangle one pixel outside the panel, assuming the panel is centred in
        /// the form.
        /// </summary>
        void olPaint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawRectangle(BaseUIControlFactory.Instance.UISettings.BlackPen, new Rectangle((Width - panel.Width) / 2 - 1, (Height - panel.Height) / 2 - 1, panel.Width + 2, panel.Height + 2));
        }

        void cancelButtonClick(object sender, EventArgs e)
        {
            Result = MessageBoxResultType.Cancel;
            HidePopup();
        }

        /// <summary>
        /// Yes and no share this handler, and the sender tells them apart.
        /// </summary>
        void YesOrNoButtonClick(object sender, EventArgs e)
        {
            if (sender == yesButton)
                Result = MessageBoxResultType.Yes;
            else
                Result = MessageBoxResultType.No;

            HidePopup();
        }

        protected override NLSmartString GetDialogName()
        {
            return TitleText;
        }

        /// <summary>
        /// The form is sized to the panel plus the outline margin after RefreshDisplay, so the
        /// final panel height is known before it is positioned.
        /// </summary>
        protected virtual void InitPopup()
        {
            RefreshDisplay();

            //resize to suit the panel
            Size = new Size(panel.Width + 2, panel.Height + 2);

            if (BaseUIControlFactory.Portrait)
            {
                //for portrait, put the box in the middle of the screen, above the keyboard if it is shown
                int iX = (BaseUIControlFactory.ScreenWidth - Width) / 2;
                int iY = (BaseUIControlFactory.ScreenHeight - Height) / 2;
                Location = new Point(iX, iY);
                // If the centred box reaches below the keyboard top, it is raised by exactly the
                // overlap, e.g. Bottom 400 with KeyboardTop 360 moves it up 40.
                if (BaseUIControlFactory.ShowingKeyboard && Bottom > BaseUIControlFactory.KeyboardTop)
                {
                    Location = new Point(iX, iY - (Bottom - BaseUIControlFactory.KeyboardTop));
                }
            }
            else
            {
                Location = new Point((BaseUIControlFactory.ScreenWidth - Width) / 2,
                                     (BaseUIControlFactory.ScreenHeight - Height) / 2);
            }
            panel.Location = new Point(1, 1);
            PopupName = TitleText;
        }

        /// <summary>
        /// Order matters: InitPopup builds the layout, EnsureVGAResolution fixes the window style
        /// and position, and only then is the dialog shown modally over ParentForm.
        /// </summary>
        public void ShowPopup()
        {
            InitPopup();
            EnsureVGAResolution();
            if (ActiveControl != null) // Mono gives the keys to the button focused when the box last showed, even one this type hides
                ActiveControl = ShowYesNoButton ? yesButton : cancelButton;
            ShowDialog(ParentForm, true);
        }


        public void HidePopup()
        {
            Close();
        }
        /// <summary>
        /// Runs again on every activation through OnActivated. It strips the window buttons, forces
        /// a fixed single border, and sizes the client area to exactly the panel, placing the panel
        /// at the origin instead of the 1-pixel offset InitPopup uses.
        /// </summary>
        protected override void EnsureVGAResolution()
        {
            PopupDisplayLanguageChanged(this, null);
            if(ControlBox)
            {
                ControlBox = false;
            }
            if(MaximizeBox)
            {
                MaximizeBox = false;
            }
            if(MinimizeBox)
            {
                MinimizeBox = false;
            }
            if(FormBorderStyle!=FormBorderStyle.FixedSingle)
            {
                FormBorderStyle = FormBorderStyle.FixedSingle;
            }
            Size = panel.Size;

            Point loc = new Point(0, 0);
            if (Owner != null)
            {
                loc = Owner.Location;
                // move the popup downwards by the height of the owner's title bar
                int borderWidth = (Owner.Width - Owner.ClientSize.Width) / 2;
                int titleHeight = Owner.Height - Owner.ClientSize.Height - 2 * borderWidth;

                loc.Offset(0, titleHeight);
            }

            // Centres the panel on the screen, shifted by the owner's location and title bar when
            // there is an owner.
            loc.Offset((BaseUIControlFactory.ScreenWidth - panel.Width) / 2, (BaseUIControlFactory.ScreenHeight - panel.Height) / 2);
            Location = loc;

            panel.Location = new Point(0, 0);
            ClientSize = new Size(panel.Width, panel.Height);
        }
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            EnsureVGAResolution();
        }
        /// <summary>
        /// PopupName is set only in InitPopup, so a box that never went through ShowPopup reports
        /// nothing.
        /// </summary>
        protected override void OnPostFormLoad()
        {
            if(PopupName!=null)
                MainUIClass.theTestManager.SendEventPopupDisplayed(PopupName.ToUSEnglish());
        }

        #region Message processing

        /// <summary>
        /// Returns true only if a button was clicked. In that case the key handler marks the key
        /// handled, and otherwise Return passes through unhandled.
        /// </summary>
        bool OnReturn()
        {
            // When yes is visible Return picks yes, except for YesNoCancelDefaultNo, which picks
            // no.
            if (yesButton.Visible)
            {
                (MessageBoxType == MessageBoxType.YesNoCancelDefaultNo ? noButton : yesButton).PerformButtonClick();
                return true;
            }
            // Without yes/no buttons, only the Ok and CancelOnlyWithError types map Return to the
            // cancel button. CancelOnlyWithWarning and OkCancel return false.
            switch (MessageBoxType)
            {
                case MessageBoxType.Ok:
                    if (cancelButton.Visible)
                    {
                        cancelButton.PerformButtonClick();
                        return true;
                    }
                    break;
                case MessageBoxType.CancelOnlyWithError:
                    if (cancelButton.Visible)
                    {
                        cancelButton.PerformButtonClick();
                        return true;
                    }
                    break;
            }
            return false;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Besides the components container, the language-change handler is removed from the
        /// language controller so the controller no longer calls into this form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass3 -=
                    new LanguageChangedHandler(PopupDisplayLanguageChanged);
            }
            base.Dispose(disposing);
        }
        #endregion
        /// <summary>
        /// The sizes and positions set here are starting values. RefreshDisplay recomputes all of
        /// them before display, and the form initially spans the primary screen with a black
        /// background.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel = new System.Windows.Forms.Panel();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            this.cancelButton = new Brimeto.SCS900.UI.VGA.VGABitmapButton();
            this.statusLabel = new VGAUIStaticTextControl();
            this.titleLabel = new Brimeto.SCS900.UI.VGA.SmartLabel();
            this.yesButton = new Brimeto.SCS900.UI.VGA.VGABitmapButton();
            this.noButton = new Brimeto.SCS900.UI.VGA.VGABitmapButton();
            this.panel.Controls.Add(this.noButton);
            this.panel.Controls.Add(this.yesButton);
            this.panel.Controls.Add(this.cancelButton);
            this.panel.Controls.Add(this.statusLabel);
            this.panel.Controls.Add(this.titleLabel);
            // 
            // cancelButton
            // 
            cancelButton.BackColor = Color.DimGray;
            cancelButton.SetBitmaps(BaseUIControlFactory.Instance.UISettings.GetEnteryKeyImage(), BaseUIControlFactory.Instance.UISettings.GetPressedEnterKeyImage(), "RightKey.bmp", false);
            cancelButton.FontSizeSetting = GUISettings.FontRole.Normal;
            this.cancelButton.ForeColor = System.Drawing.Color.White;
            this.cancelButton.BackColor = GUISettings.ButtonBackgroundColor;
            this.cancelButton.Location = new System.Drawing.Point(170, 171);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = this.cancelButton.Image.Size;
            this.cancelButton.HasBorder = false;
            this.cancelButton.TextColor = System.Drawing.Color.White;
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Click += new System.EventHandler(this.cancelButtonClick);
            // 
            // statusLabel
            // 
            this.statusLabel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.statusLabel.FontSizeSetting = GUISettings.FontRole.Message;
            this.statusLabel.HasBorder = false;
            this.statusLabel.IsMultiLine = true;
            this.statusLabel.Location = new System.Drawing.Point(0, 23);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(432, 141);
            this.statusLabel.TabIndex = 0;
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = GUISettings.ControlBackgroundColor;
            this.titleLabel.FontCategory = GUISettings.FontRole.Title;
            this.titleLabel.Location = new System.Drawing.Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(435, (int)(20 * BaseUIControlFactory.HeightScalar));
            // 
            // yesButton
            // 
            yesButton.BackColor = Color.DimGray;
            yesButton.SetBitmaps(BaseUIControlFactory.Instance.UISettings.GetEnteryKeyImage(), BaseUIControlFactory.Instance.UISettings.GetPressedEnterKeyImage(), "RightKey.bmp", false);
            yesButton.FontSizeSetting = GUISettings.FontRole.Normal;
            this.yesButton.ForeColor = System.Drawing.Color.White;
            this.yesButton.BackColor = GUISettings.ButtonBackgroundColor;
            this.yesButton.Location = new System.Drawing.Point(56, 171);
            this.yesButton.Name = "yesButton";
            this.yesButton.Size = this.yesButton.Image.Size;
            this.yesButton.HasBorder = false;
            this.yesButton.TextColor = System.Drawing.Color.White;
            this.yesButton.TabIndex = 4;
            this.yesButton.Click += new System.EventHandler(this.YesOrNoButtonClick);
            // 
            // noButton
            // 
            noButton.BackColor = Color.DimGray;
            noButton.SetBitmaps(BaseUIControlFactory.Instance.UISettings.GetEnteryKeyImage(), BaseUIControlFactory.Instance.UISettings.GetPressedEnterKeyImage(), "RightKey.bmp", false);
            noButton.FontSizeSetting = GUISettings.FontRole.Normal;
            this.noButton.ForeColor = System.Drawing.Color.White;
            this.noButton.BackColor = GUISettings.ButtonBackgroundColor;
            this.noButton.Location = new System.Drawing.Point(283, 171);
            this.noButton.Name = "noButton";
            this.noButton.Size = this.noButton.Image.Size;
            this.noButton.HasBorder = false;
            this.noButton.TextColor = System.Drawing.Color.White;
            this.noButton.TabIndex = 5;
            this.noButton.Click += new System.EventHandler(this.YesOrNoButtonClick);
            // 
            // panel
            // 
            this.panel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel.Location = new System.Drawing.Point(51, 50);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(435, 200);
            // 
            // VGAMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(BaseUIControlFactory.ScreenWidth, BaseUIControlFactory.ScreenHeight);
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.panel);
            this.Name = "VGAMessageBox";
            this.Location = new System.Drawing.Point(0, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            this.ControlBox = false;
            this.MinimizeBox = false;
            this.Bounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.olPaint);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Hot List

        /// <summary>
        /// Collects the displayed strings for test checks. The title counts as fitting only if its
        /// measured width is strictly less than the label width and its height is no more than the
        /// label height, then the status text and each visible button are added.
        /// </summary>
        public override void GetDisplayedText(List<ITestDisplayedStringItem> textErrors)
        {
            base.GetDisplayedText(textErrors);
            var size = titleLabel.Bounds;
            var mySize = CFString.MeasureString(titleLabel, TitleText.ToString(), size, false);
            var fits = ((mySize.Width < size.Width) && (mySize.Height <= size.Height));
            textErrors.Add(FittedTextItem.Create(TitleText, size, Font, fits));
            statusLabel.GetDisplayedText(textErrors);
            if(cancelButton.Visible)
                cancelButton.GetDisplayedText(textErrors);
            if (yesButton.Visible)
                yesButton.GetDisplayedText(textErrors);
            if (noButton.Visible)
                noButton.GetDisplayedText(textErrors);

        }

        /// <summary>
        /// Visits the visible yes, no and cancel buttons in that order and stops at the first
        /// action that returns true. Otherwise it defers to the base controls.
        /// </summary>
        public override bool ForEachControl(Func<VGAUIBaseControl, bool> action)
        {
            if(yesButton.Visible)
                if (action(yesButton))
                    return true;
            if(noButton.Visible)
                if (action(noButton))
                    return true;
            if(cancelButton.Visible)
                if (action(cancelButton))
                    return true;
            return base.ForEachControl(action);
        }
        #endregion
    }
}
