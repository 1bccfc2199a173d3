/*
 * Turns a form into a dialog over a captured picture of its parent form. Initialize copies the
 * parent's pixels from the screen, optionally darkens them, and shows them in a stretched picture
 * box behind a frame panel. It then paints the panel's border, a gray title bar, the title text
 * and an X mark on the panel. A MouseDown records where the panel was pressed, and the following
 * Click closes the dialog if that point lies in the close box, but only while the close button is
 * enabled. Dispose undoes Initialize's event hookups and control additions, and a display language
 * change re-captures the background.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.SCS900.Testing.API;
using Brimeto.SCS900.Map;
using Brimeto.Notelib;
using Brimeto.SCS900.Driver.GPS;

namespace Brimeto.SCS900.UI.VGA
{
    public class VGAOpaqueDialogHelper : IDisposable
    {
        private const uint SRCCOPY = 0x00CC0020;

        /// <summary>
        /// Computed once per instance from the scale factor at construction; for example, a scalar
        /// of 1.5 gives a 60-pixel title bar.
        /// </summary>
        protected int TitleBarHeight = (int)(40 * BaseUIControlFactory.HeightScalar);

        protected Form m_Form;
        protected Panel m_FrameBox;
        protected Form m_ParentForm;
        protected SmartPictureBox m_StaticBackground;
        /// <summary>
        /// Recomputed on every paint that draws the title bar; until then it is an empty rectangle,
        /// so Contains is false and clicks on the panel do not close.
        /// </summary>
        protected Rectangle m_CloseBoxRectangle;
        /// <summary>
        /// Stored in panel client coordinates by MouseDown, which is the same space as
        /// m_CloseBoxRectangle, so Click can test it directly.
        /// </summary>
        protected Point m_CloseBoxClickPosition;
        protected bool m_AutoAdjustHorizontalPosition = true;
        protected bool m_AutoAdjustVerticalPosition = true;
        
        // for IDisposable
        protected bool m_isDisposed;

        // used for drawing text
        protected NLSmartString m_text;

        /// <summary>
        /// Valid only after Initialize has created the picture box.
        /// </summary>
        public Image BackgroundImage()
        {
            return this.m_StaticBackground.Image;
        }

        /// <summary>
        /// Read when Initialize captures the background; changing it later has no effect on the
        /// current picture.
        /// </summary>
        public bool m_bDarkBackground = true;
        /// <summary>
        /// Read on every paint, so hiding the title bar also stops the close box from being
        /// recalculated.
        /// </summary>
        public bool m_bShowTitleBar = true;

        #region IGCControl Members
        /// <summary>
        /// Write-only; takes effect the next time AdjustFramePosition runs, which the constructors
        /// may already have done.
        /// </summary>
        public bool AutoAdjustHorizontalPosition
        {
            set { m_AutoAdjustHorizontalPosition = value; }
        }

        public bool AutoAdjustVerticalPosition
        {
            set { m_AutoAdjustVerticalPosition = value; }
        }
        /// <summary>
        /// Setting a new title does not repaint; it appears on the panel's next Paint.
        /// </summary>
        public NLSmartString Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        #endregion

        #region IDisposable Members
        /// <summary>
        /// Guarded by m_isDisposed, so a second call returns at once instead of unhooking and
        /// removing controls again.
        /// </summary>
        public virtual void Dispose()
        {
            if (m_isDisposed)
            {
                return;
            }

            MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass3 -= OnLanguageChanged;
            ReleaseBackgroundBitmap();

            if (m_FrameBox != null)
            {
                m_FrameBox.Paint -= frameBox_Paint;
                m_StaticBackground.Click -= m_StaticBackGround_Click;
                m_Form.Controls.Remove(m_StaticBackground);
                m_FrameBox.Click -= frameBox_Click;
                m_FrameBox.MouseDown -= frameBox_MouseDown;
                m_FrameBox.SendToBack();
                m_Form.Controls.Remove(m_FrameBox);
                // A panel passed in by the caller is detached but left for the caller to dispose.
                if (m_bWeCreatedFrameBox)
                {
                    m_FrameBox.Dispose();
                    m_FrameBox = null;
                    m_bWeCreatedFrameBox = false;
                }
            }

            m_isDisposed = true;
        }
        #endregion

        private void ReleaseBackgroundBitmap()
        {
            // Initialize passes true with a bitmap it captured itself and false with a
            // caller-supplied one; here null is set with false.
            m_StaticBackground.SetBitmap(null, false);
        }

        public int GetTitleHeight()
        {
            return TitleBarHeight;
        }

        /// <summary>
        /// When the dialog is a separate form it is closed with Cancel; when the overlay sits on
        /// the parent form itself, disposing removes the overlay instead.
        /// </summary>
        protected virtual void Close()
        {
            if (m_Form != m_ParentForm) 
            {
                m_Form.DialogResult = DialogResult.Cancel;
                m_Form.Close();
                return;
            }
            Dispose();
        }
        #region UI handlers

        protected void m_StaticBackGround_Click(object sender, EventArgs e)
        {
            if(false == m_bShowCloseButton)
            {
                // if close button is not show, we ignore clicking
                return;
            }
            this.Close();
        }

        protected void frameBox_Click(object sender, EventArgs e)
        {
            if(false == m_bShowCloseButton)
            {
                // if close button is not show, we ignore clicking
                return;
            }
            
            // Uses the point from the preceding MouseDown, because Click carries no coordinates.
            if (m_CloseBoxRectangle.Contains(m_CloseBoxClickPosition))
            {
                this.Close();
            }
        }
        
        protected void frameBox_MouseDown(object sender, MouseEventArgs e)
        {
            m_CloseBoxClickPosition = new Point(e.X, e.Y);
        }

        protected void frameBox_Paint(object sender, PaintEventArgs e) 
        {
            Pen blackPen = BaseUIControlFactory.Instance.UISettings.BlackPen; // shared pen, should not be disposed
            Rectangle rectangle = m_FrameBox.ClientRectangle;
            // DrawRectangle covers Width+1 by Height+1 pixels, so shrinking by one keeps the right
            // and bottom edges inside the client area.
            rectangle.Width = rectangle.Width - 1;
            rectangle.Height--;
            e.Graphics.DrawRectangle(blackPen, rectangle);
            if (!m_bShowTitleBar)
            {
                return;
            }

            Brush lightGrayBrush = new SolidBrush(Color.LightGray);
            Rectangle titleRectangle = rectangle;
            // Starts at (1,1), inside the one-pixel border, and is one pixel narrower again so the
            // fill does not cover the right border line.
            titleRectangle.Location = new Point(1, 1);
            titleRectangle.Width -= 1;
            titleRectangle.Height = this.GetTitleHeight();
            e.Graphics.FillRectangle(lightGrayBrush, titleRectangle);

            if (!m_text.IsEmpty())
            {
                int xAdjust = 8;
                int yAdjust = 4;
                // Inset 8 pixels from the left and 4 from the top; the rectangle is kept for
                // GetDisplayedText.
                this.titleTextRectangle = new Rectangle(titleRectangle.X + xAdjust, titleRectangle.Y + yAdjust, titleRectangle.Width - xAdjust, titleRectangle.Height - yAdjust);
                Font font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.Normal16);
                string text = m_text.ToString();
                e.Graphics.DrawString(m_text.ToString(), font, BaseUIControlFactory.Instance.UISettings.BlackBrush, titleTextRectangle);
                // The measured size is saved so the automation report can compare it with
                // titleTextRectangle.
                this.textSize = CFString.MeasureString(e.Graphics, font, text);
            }
            else
            {
                // A zero width makes GetDisplayedText report nothing for an empty title.
                this.textSize = new Size(0, 0);
            }

            this.m_CloseBoxRectangle = titleRectangle;
            // A square of title height at the right end of the bar; for a 300-wide panel and a
            // 40-pixel title, the box is at x=258, y=1, and 40 wide, and its centre is (278,21).
            this.m_CloseBoxRectangle.Location = new Point(titleRectangle.Width - this.GetTitleHeight(), 1);
            this.m_CloseBoxRectangle.Width = GetTitleHeight();
            Pen blackWidePen = new Pen(Color.Black, 4f);
            var closeCenter = new Point((this.m_CloseBoxRectangle.Left + this.m_CloseBoxRectangle.Right) / 2,
                (this.m_CloseBoxRectangle.Top + this.m_CloseBoxRectangle.Bottom) / 2);
            // Half the length of each X arm; a 40-pixel title gives 40/2-10 = 10, so the X spans
            // 20 by 20 pixels.
            int titleHeightBy2 = this.GetTitleHeight() / 2 - 10;
            if (this.m_bShowCloseButton)
            {
                // The close box is still computed when the button is hidden, but both click
                // handlers ignore clicks in that case.
                e.Graphics.DrawLine(blackWidePen, closeCenter.X - titleHeightBy2, closeCenter.Y - titleHeightBy2, closeCenter.X + titleHeightBy2, closeCenter.Y + titleHeightBy2);
                e.Graphics.DrawLine(blackWidePen, closeCenter.X - titleHeightBy2, closeCenter.Y + titleHeightBy2, closeCenter.X + titleHeightBy2, closeCenter.Y - titleHeightBy2);
            }

            lightGrayBrush.Dispose();
            blackWidePen.Dispose();
        }
        
        #endregion

        /// <summary>
        /// Written by frameBox_Paint and read by GetDisplayedText, so both stay at their defaults
        /// until the first paint with a title bar.
        /// </summary>
        private Rectangle titleTextRectangle;
        private Size textSize;

        #region UI construction constructors
        /// <summary>
        /// Gates both click handlers and the drawing of the X.
        /// </summary>
        private bool m_bShowCloseButton = true;

        /// <summary>
        /// This overload always centres the frame by passing true for adjustFramePosition.
        /// </summary>
        public VGAOpaqueDialogHelper(
            Form form, Form parentForm, Panel frameBox, NLSmartBitmap backImage, 
            INLFormattableSmartString title, bool bDarkBackground, bool bShowCloseButton)
        {
            
	        m_bDarkBackground = bDarkBackground;
            
            this.Initialize(form, parentForm, frameBox, backImage, title, true, bShowCloseButton);
        }

        public VGAOpaqueDialogHelper(
            Form form,Form parentForm, Panel frameBox, NLSmartBitmap backImage,
            INLFormattableSmartString title, bool adjustFramePosition, bool bDarkBackground, bool bShowCloseButton)
        {
            m_bDarkBackground = bDarkBackground;
            this.Initialize(form, parentForm, frameBox, backImage, title, adjustFramePosition, bShowCloseButton);
        }

        public virtual void GetDisplayedText(List<ITestDisplayedStringItem> textErrors)
        {
            // Width is above zero only after a paint drew a non-empty title with the title bar
            // shown.
            if (this.textSize.Width > 0)
            {
                Font fTitle = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.Normal16);
                textErrors.Add(FittedTextItem.CreateFittingSize(
                    Text, this.titleTextRectangle, fTitle, this.textSize));
            }
        }

        /// <summary>
        /// True only when Initialize created the panel, in which case Dispose disposes it.
        /// </summary>
        private bool m_bWeCreatedFrameBox;

        /// <summary>
        /// Must run exactly once before painting or disposing, because every handler uses the form,
        /// panel and picture box set up here.
        /// </summary>
        protected void Initialize(
            Form form, Form parentForm, Panel frameBox, NLSmartBitmap backImage,
            INLFormattableSmartString title, bool adjustFramePosition, bool bShowCloseButton)
        {
            m_bShowCloseButton = bShowCloseButton;
            if (title != null)
            {
                m_text = title.ToSmartString();
            }
            else
            {
                m_text = NLSmartString.Empty;
            }
            m_Form = form;
            m_ParentForm = parentForm;

            if (frameBox != null)
            {
                this.m_FrameBox = frameBox;
                m_bWeCreatedFrameBox = false;
            }
            else
            {
                m_bWeCreatedFrameBox = true;
                // The created panel has zero size, so until its size is set it shows nothing, and
                // centring it uses its zero size.
                m_FrameBox = new Panel();
                VGAUIBaseControl.ApplyDefaultControlProperty(m_FrameBox);
                m_FrameBox.Size = new Size(0, 0);
                this.m_FrameBox.Location = new Point(0, 0);
                m_Form.Controls.Add(m_FrameBox);
            }
            m_FrameBox.Paint += frameBox_Paint;

            m_StaticBackground = new SmartPictureBox();
            // Sized to the form's client area at this moment; later resizes of the form do not
            // resize it.
            this.m_StaticBackground.Size = new Size(
                this.m_Form.ClientRectangle.Width, this.m_Form.ClientRectangle.Height);
            m_StaticBackground.SizeMode = PictureBoxSizeMode.StretchImage;
            if (backImage == null)
            {
                // With no image supplied, the parent's current screen pixels become the
                // background.
                this.m_StaticBackground.SetBitmap(ControlAsBackgroundBitmap(m_ParentForm, m_bDarkBackground), true);
            }
            else
            {
                m_StaticBackground.SetBitmap(backImage, false);
            }
            this.m_StaticBackground.Location = new Point(0, 0);

            this.m_StaticBackground.Click += m_StaticBackGround_Click;
            m_Form.Controls.Add(m_StaticBackground);
            // The background goes to the front first and the panel after it, so the panel ends up
            // above the background.
            this.m_StaticBackground.BringToFront();
            m_FrameBox.BringToFront();
            m_FrameBox.Click += frameBox_Click;
            m_FrameBox.MouseDown += frameBox_MouseDown;
            if (adjustFramePosition)
            {
                this.AdjustFramePosition();
            }
            // Subclass hook, called after all controls and handlers are in place.
            this.OnInitialized();
            // Subscribed last; Dispose removes this subscription.
            MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass3 += OnLanguageChanged;
        }

        private void OnLanguageChanged(object sender, ILanguageChangedArgs args)
        {
            // Removing both overlay controls and refreshing the parent lets the screen copy pick
            // up the parent redrawn in the new language rather than the old overlay.
            m_Form.Controls.Remove(this.m_StaticBackground);
            this.m_Form.Controls.Remove(m_FrameBox);
            this.m_ParentForm.Refresh();
            // Reuses the picture box's current bitmap as the target and passes true, so the new
            // capture is darkened.
            this.m_StaticBackground.SetBitmap(ControlAsBackgroundBitmap(this.m_ParentForm, true, this.m_StaticBackground.SmartBitmap), false);
            this.m_Form.Controls.Add(m_FrameBox);
            m_Form.Controls.Add(this.m_StaticBackground);
            this.m_StaticBackground.BringToFront();
            this.m_FrameBox.BringToFront();
            this.m_ParentForm.Refresh();
        }

        protected virtual void OnInitialized()
        {
        }

        public void AdjustFramePosition()
        {
            // Centres each enabled axis using integer division; for example, a form 640 wide and a
            // panel 300 wide gives x=170.
            this.m_FrameBox.Location = new Point(this.m_AutoAdjustHorizontalPosition ? (this.m_Form.Width - this.m_FrameBox.Width) / 2 : this.m_FrameBox.Location.X,
                this.m_AutoAdjustVerticalPosition ? (this.m_Form.Height - this.m_FrameBox.Height) / 2 : this.m_FrameBox.Location.Y);
        }
        #endregion

        #region Opaque background rectangle drawing

        public static NLSmartBitmap ControlAsBackgroundBitmap(Control control, bool bDarkBackground)
        {
            return ControlAsBackgroundBitmap(control, bDarkBackground, null);
        }

        /// <summary>
        /// Captures into existingBitmap when one is given, otherwise into a new bitmap of the
        /// control's client size.
        /// </summary>
        public static NLSmartBitmap ControlAsBackgroundBitmap(Control control, bool bDarkBackground, NLSmartBitmap existingBitmap)
        {
            Rectangle cr = control.ClientRectangle;
            int newWidth = cr.Width;
            int newHeight = cr.Height;
            Graphics gBitmap = null;
            IntPtr bitmapGraphicsHDC = IntPtr.Zero;
            SCS900MapUnmanaged.NativeDeviceContext newDC = null;

            NLSmartBitmap resultBitmap = null != existingBitmap ? existingBitmap :
                new NLSmartBitmap(newWidth, newHeight, "VGAOpaqueDialogHelper.cs");

            if (null != resultBitmap)
            {
                // Flushes pending paints so the screen copy shows the control's current content.
                control.Update();

                // Mono: a window's device context cannot be read back (BitBlt); copy the control's pixels from the screen.
                gBitmap = resultBitmap.CreateGraphics();
                // Copies from the screen, so any window covering the control at that moment is
                // captured too.
                gBitmap.CopyFromScreen(control.PointToScreen(cr.Location), Point.Empty, new Size(newWidth, newHeight));
                gBitmap.Dispose();
            }
            else
            {
                // Reached only if no bitmap could be obtained, so null is returned.
                return resultBitmap;
            }

            if (bDarkBackground)
            {
                // create semi-transparent black pixels
                NLSmartBitmap darkBMP = new NLSmartBitmap(newWidth, newHeight, "VGAOpaqueDialogHelper.cs");
                if (darkBMP != null)
                {
                    Graphics opaqueGraphics = darkBMP.CreateGraphics();
                    try
                    {
                        using (Brush blackBrush = new SolidBrush(Color.DarkGray))
                        {
                            opaqueGraphics.FillRectangle(blackBrush, new Rectangle(0, 0, newWidth, newHeight));
                        }
                    }
                    finally
                    {
                        if (opaqueGraphics != null)
                        {
                            opaqueGraphics.Dispose();
                        }
                    }

                    Graphics backgroundGraphics = resultBitmap.CreateGraphics();
                    // Draws the gray bitmap over the captured image through OpaqueDrawer with the
                    // value 192, which darkens the background.
                    OpaqueDrawer.DrawOpaqueImage(new OpaqueDrawArgs(backgroundGraphics,
                                                                    darkBMP, 0, 0,
                                                                    darkBMP.Width, darkBMP.Height, 192));
                    darkBMP.Dispose();
                    backgroundGraphics.Dispose();
                }
            }
            return resultBitmap;
        }
        #endregion

    #region IGCControl similar functions and properties
    public IGCUIControl LabeledBy
    {
        // Always null, and setting this property always throws.
        get
        {
            return null;
        }
        set
        {
            throw new InvalidOperationException("");
        }
    }

    public string AutomationID
    {
        get
        {
            // Mirrors AutomationName, so the automation ID is the title in US English.
            return this.AutomationName;
        }
        set
        {
            throw new InvalidOperationException("");
        }
    }

    public string AutomationName
    {
        get
        {
            return this.Text.ToUSEnglish();
        }
        set
        {
            throw new InvalidOperationException("");
        }
    }
    public IEnumerable<ITestElementReference> FindMatchingControls(string id)
    {
        // Yields no matches, so search requests find no child controls.
        yield break;
    }
    /// <summary>
    /// Adds no properties to the list.
    /// </summary>
    public void GetSupportedAutomationProperties(List<TestAutomationProperties> properties)
    {
    }
    #endregion
    }
}
