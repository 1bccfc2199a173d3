using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System;
using Brimeto.Notelib;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
   public class VGABitmapButton : VGAUIBaseControl, IGCUIControl, ITestableElement, IGCBitmapButtonControl
   {
      #region Constructors

      //===============================================================================
      public VGABitmapButton()
      {
         InitializeComponent();
         m_text = NLSmartString.Empty;
         m_textColor = Color.Black;
         ClickEnabled = true;
      }

      //===============================================================================
      /// <summary>
      /// A button of the given type raising the given event id.
      /// </summary>
      public VGABitmapButton(UIBitmapButton bitmapButtonType, string eventId)
         : this()
      {
         m_bitmapButtonType = bitmapButtonType;
         EventID = eventId;
      }

      //===============================================================================
      ~VGABitmapButton()
      {
         this.Dispose(false);
      }
      #endregion

      #region Functions
      protected bool m_hasBorder;
      private bool m_hasRightDivider;
      public bool HasRightDivider
      {
         get { return this.m_hasRightDivider; }
         set { this.m_hasRightDivider = value; }
      }
      protected bool m_hasTopDivider;
      protected bool m_hasLeftDivider;
      protected NLSmartBitmap TopbarDivider { get { return BaseUIControlFactory.Instance.UISettings.TopbarDividerImage; } }
      private NLSmartBitmap m_bottomDivider;
      private NLSmartBitmap m_topDivider;

      #region Protected members


      protected bool m_hasBottomDivider;

      protected bool _Pushed = false;    // indicates if the button is currently pushed
      protected bool _IsThreeState = false;

      protected bool _lastPushed = false;
      /// <summary>
      /// If set to true then button wil small border around image 
      /// </summary>
      protected bool m_drawBoundary;

      protected NLSmartString m_text;

      //
      // Description: Color of button text.
      protected Color m_textColor;

      protected UIBitmapButton m_bitmapButtonType;
      public bool IsTransparentImage = false;
      private bool m_ownsImage;
      private bool m_ownsPressedImage;
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// Description: Gets the image displayed by the button.
      /// </summary>
      public NLSmartBitmap Image { get; private set; }
      public bool ClickEnabled { get; set; }
      protected NLSmartBitmap PressedImage { get; private set; }

      /// <summary>
      /// virtual method that allows a derived class to do things after the image has been changed
      /// </summary>
      /// <param name="image">The new image</param>
      protected virtual void OnImageChanged(NLSmartBitmap image)
      {
      }
      /// <summary>
      /// virtual method that allows a derived class to do things after the pressed image has been changed
      /// </summary>
      /// <param name="image">The new pressed image</param>
      protected virtual void OnPressedImageChanged(NLSmartBitmap image)
      {
      }

      #endregion

      /// <summary>
      /// Implements ITestableElement and returns the name of control for automation
      /// </summary>
      /// <returns>event id of this button</returns>
      protected override string GetDefaultAutomationName()
      {
         return EventID;
      }

      /// <summary>
      /// Returns a list of ids for this button as well as its children if any
      /// </summary>
      /// <param name="id">An id to match on the control or it's Text</param>
      /// <returns>List of matching references</returns>
      public override IEnumerable<ITestElementReference> FindMatchingControls(string id)
      {
         //First check to see if this is the control
         if (TestElementReference.IsMatch(id, EventID, Text.ToUSEnglish()))
            yield return TestElementReference.Create(this, id);
      }

      //===============================================================================
      public void SetBitmap(UIBitmapButton buttonType, NLSmartBitmap bitmap)
      {
         m_bitmapButtonType = buttonType;
         SetBitmap(bitmap, BaseUIControlFactory.GetBitmapButtonText(buttonType), true);
      }

      //===============================================================================
      public void SetBitmap(NLSmartBitmap bitmap, string eventId, bool disposeOfBitmap)
      {
         if (bitmap == null)
            disposeOfBitmap = false;

         //We need to get rid of the old bitmap first
         if (m_ownsImage && Image != null && Image != bitmap)
         {
            Image.Dispose();
         }

         m_ownsImage = disposeOfBitmap;

         EventID = eventId;
         Image = bitmap;
         OnImageChanged(Image);
      }

      //===============================================================================
      public override bool AutomationClickButton(TestElementReference reference, int itemNo)
      {
         PerformButtonClick();
         return true;
      }

      //===============================================================================
      public override bool AutomationGetControlProperty(TestElementReference reference,
         UIControlProperty property, int itemNo, out object value)
      {
         switch (property)
         {
            case UIControlProperty.Visible:
               {
                  value = base.Visible;
                  return true;
               }
            case UIControlProperty.Enabled:
               {
                  value = base.Enabled;
                  return true;
               }
            default:
               {
                  throw new ArgumentOutOfRangeException(string.Empty);
               }
         }
      }

      //===============================================================================
      public override void GetDisplayedButtonIds(List<string> buttonIds)
      {
         if (!Visible)
            return;

         if (!string.IsNullOrEmpty(EventID))
            buttonIds.Add(EventID);

         base.GetDisplayedButtonIds(buttonIds);
      }

      //===============================================================================
      public void SetPressedBitmap(NLSmartBitmap bitmap, bool disposeOfBitmap = true)
      {
         if (bitmap == null)
            disposeOfBitmap = false;

         if (this.m_ownsPressedImage && PressedImage != null && PressedImage != bitmap)
         {
            PressedImage.Dispose();
         }

         m_ownsPressedImage = disposeOfBitmap;

         PressedImage = bitmap;
         OnPressedImageChanged(PressedImage);
      }


      //===============================================================================
      public void SetBitmaps(NLSmartBitmap bitmap, NLSmartBitmap pressedBitmap,
                              string eventId, bool disposeOfBitmap)
      {
         SetBitmap(bitmap, eventId, disposeOfBitmap);

         EventID = eventId;
         SetPressedBitmap(pressedBitmap, disposeOfBitmap);
      }
      private void UnInitButton()
      {
         if (m_ownsImage)
         {
            m_ownsImage = false;
            if (this.Image != null)
            {
               Image.Dispose();
            }
         }

         if (m_ownsPressedImage)
         {
            m_ownsPressedImage = false;
            if (this.PressedImage != null)
            {
               PressedImage.Dispose();
            }
         }

         if (m_bottomDivider != null)
         {
            m_bottomDivider.Dispose();
         }
         if (m_topDivider != null)
         {
            m_topDivider.Dispose();
         }

         Image = null;
         PressedImage = null;
         return;
      }

      /// <summary>
      /// Sate whether button is three state or two state
      /// Three state means button stays pressed when pressed until it is pressed again,.
      /// </summary>
      public bool IsStickyButton
      {
         get { return _IsThreeState; }
         set { _IsThreeState = value; }
      }

      /// <summary>
      /// Gets and sets the state of button
      /// 
      /// </summary>
      public virtual bool Pressed
      {
         get { return _lastPushed; }
         set
         {
            if (_lastPushed == value)
               return;

            _lastPushed = value;

            this.Invalidate();
         }
      }

      //===============================================================================
      /// <summary>
      /// Description: Gets the width of the bitmap.
      /// </summary>
      public virtual int BitmapWidth => (Image != null) ? Image.Width : 0;

      //===============================================================================
      /// <summary>
      /// Description: Gets the height of the bitmap
      /// </summary>
      public virtual int BitmapHeight => (Image != null) ? Image.Height : 0;

      /// <summary>
      /// In case of bitmap buttons - return bitmap name
      /// </summary>
      public UIBitmapButton ButtonType
      {
         get { return m_bitmapButtonType; }
      }

      /// <summary>
      /// Gets the ID of the event that will occur when this button is pressed.
      /// </summary>
      public string EventID { get; private set; }

      /// <summary>
      /// Gets a flag controlling when the button is in the pressed state.
      /// </summary>
      protected bool ShowPressedButton => _Pushed || (this.IsStickyButton && this._lastPushed);

      /// <summary>
      /// Function is called to set the flag to indicate if we should draw
      /// a border around the button image.
      /// </summary>
      /// <param name="draw">draw a border if true.</param>
      public void DrawBoundry(bool draw)
      {
         this.m_drawBoundary = draw;
      }


      //===============================================================================
      /// <summary>
      /// Gets or sets the HasBorder flag.
      /// </summary>
      /// <value>true if the button has a border around it, false otherwise.</value>
      public bool HasBorder
      {
         get { return m_hasBorder; }
         set { m_hasBorder = value; }
      }

      //===============================================================================
      /// <summary>
      /// Gets or sets the HasTopDivider flag.
      /// </summary>
      /// <value>true if the button has a divider on the top side, false otherwise.</value>
      public bool HasTopDivider
      {
         get { return m_hasTopDivider; }
         set { m_hasTopDivider = value; }
      }

      //===============================================================================
      /// <summary>
      /// Gets or sets the HasLeftDivider flag.
      /// </summary>
      public bool HasLeftDivider
      {
         get { return m_hasLeftDivider; }
         set { m_hasLeftDivider = value; }
      }

      //===============================================================================
      /// <summary>
      /// Gets or sets the HasBottomDivider flag.
      /// </summary>
      /// <value>true if the button has a divider on the bottom side, false otherwise.</value>
      public bool HasBottomDivider
      {
         get { return m_hasBottomDivider; }
         set { m_hasBottomDivider = value; }
      }

      //===============================================================================
      /// <summary>
      /// Gets or sets the text color.
      /// </summary>
      /// <value>
      /// The color of the text.
      /// </value>
      public Color TextColor
      {
         get { return m_textColor; }
         set { m_textColor = value; }
      }

      //===============================================================================
      protected NLSmartBitmap CreatePressedButtonImage(NLSmartBitmap bmp)
      {
         NLSmartBitmap drawBmp;

         // Create a new, cleared NLSmartBitmap and draw it's background
         drawBmp = new NLSmartBitmap(bmp.Width, bmp.Height, "Create Pressed Image Clear");

         using (Graphics g = drawBmp.CreateGraphics())
         {
            //see if there is a image designed for a pressed button background
            if (this.PressedImage != null)
            {
               //use the pressed image
               NLGraphics.DrawImage(g, this.PressedImage, 0, 0);
            }
            else
            {
               g.Clear(System.Drawing.Color.Gold);

               //if for some reason the button is disabled then don't draw it as pressed
               //(reached disabled state because there was an error while the button was pressed)
               if (this.Enabled == false)
                  g.Clear(Color.LightGoldenrodYellow);

#pragma warning disable 618 // 'Brimeto.Notelib.NLSmartBitmap.DrawTransparent(System.Drawing.Graphics, int, int, System.Drawing.Color, bool)' is obsolete
               bmp.DrawTransparent(g, 0, 0, this.BackColor, false);
#pragma warning restore 618
            }
         }
         return drawBmp;
      }

      //===============================================================================
      /// <summary>
      /// Handles adding the pressed button image.
      /// </summary>
      /// <param name="bmp">Image to build on (returned).</param>
      /// <remarks>Derived classes should override this method to create the button's actual state image(s).</remarks>
      public virtual void HandleButtonState(ref NLSmartBitmap bmp)
      {
         NLSmartBitmap pressedBmp = null;

         if (ShowPressedButton)
         {
            pressedBmp = CreatePressedButtonImage(bmp);
            bmp.Dispose();
            bmp = pressedBmp;
         }
      }

      //===============================================================================
      /// <summary>
      /// Function that handles the painting of the background in the control.
      /// </summary>
      /// <param name="e"></param>
      protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
      {
         if (this.IsTransparentImage == false && Image != null)
            return;

         base.OnPaintBackground(e);
      }

      //===============================================================================
      /// <summary>
      /// Function that handles the painting of the control.
      /// </summary>
      /// <param name="pe">PaintEventArgs describing the image area.</param>
      protected override void OnPaint(PaintEventArgs pe)
      {
         if (ClientSize.Width == 0 || ClientSize.Height == 0)
         {
            return;
         }

         NLSmartBitmap bmp = null;

         if (Image != null)
         {
            bmp = new NLSmartBitmap(Width, Height, "Button Bmp " + Image.ID);

            using (Graphics g = bmp.CreateGraphics())
            {
               // Clear bitmap background
               g.Clear(Color.White);

               // Draw the image right the center of the button
               NLGraphics.DrawImage(g, Image, (Width - Image.Width) / 2, (Height - Image.Height) / 2);
            }

            // Create the background images
            HandleButtonState(ref bmp);
         }

         if (!this.IsTransparentImage)
         {
            NLGraphics.DrawImage(pe.Graphics, bmp, 0, 0);
         }
         else
         {
            pe.Graphics.Clear(BackColor);

#pragma warning disable 618 // 'Brimeto.Notelib.NLSmartBitmap.DrawTransparent(System.Drawing.Graphics, int, int, System.Drawing.Color, bool)' is obsolete
            bmp?.DrawTransparent(pe.Graphics, 0, 0, Color.White, false);
#pragma warning restore 618
         }

         DrawBorders(pe.Graphics);

         

         if (!Text.IsEmpty())
         {
            SizeF textSize;
            Rectangle textDrawArea;

            //Draw the text one on top of the image.
            using (SolidBrush drawBrush = new SolidBrush(m_textColor))
            {
               //Find out how much size we have for the text
               textSize = pe.Graphics.MeasureString(Text.ToString(), Font);

               //Create a drawing area
               textDrawArea =
                  new Rectangle((int)(Width / 2.0 - (textSize.Width / 2.0)),
                                (int)(Height / 2.0 - (textSize.Height / 2.0)),
                                (int)(textSize.Width + 5), (int)(textSize.Height));

               //Draw the text
               pe.Graphics.DrawString(Text.ToString(), Font, drawBrush, textDrawArea);
            }

            //Clear the previous text fit reports
            RemoveTextFitReports();

            //Report how the text fits the drawing area
            this.ReportTextFitMeasured(Text, textDrawArea, textSize);
         }

         if (bmp != null)
            bmp.Dispose();
      }

      //===============================================================================
      /// <summary>
      /// Function called when this control is painted to draw any borders on the control.
      /// </summary>
      /// <param name="g">Graphics drawing surface.</param>
      protected void DrawBorders(Graphics g)
      {
         Rectangle drawArea = base.ClientRectangle;
         int drawAreaHeight = drawArea.Height;
         drawArea.Width -= 1;
         drawArea.Height -= 1;

         // Draw the white border.
         if (this.m_hasBorder == true)
         {
            if (Enabled == true)
            {
               g.DrawRectangle(BaseUIControlFactory.Instance.UISettings.BlackPen, drawArea);
            }
            else
            {
               g.DrawRectangle(BaseUIControlFactory.Instance.UISettings.GrayPen, drawArea);
            }
         }

         // Draw the bottom divider.
         if (this.m_hasBottomDivider == true)
         {
            if (this.m_bottomDivider == null)
            {
               this.m_bottomDivider = GUISettings.ResizeBitmap(BaseUIControlFactory.Instance.UISettings.SidebarDivider1Image, Width, BaseUIControlFactory.Instance.UISettings.SidebarDivider1Image.Height, false);
            }
            this.m_bottomDivider.Draw(g, 0, drawAreaHeight - m_bottomDivider.Height);
         }

         // Draw the top divider.
         if (m_hasTopDivider == true)
         {
            if (m_topDivider == null)
               m_topDivider = GUISettings.ResizeBitmap(BaseUIControlFactory.Instance.UISettings.SidebarDividerImage, Width, BaseUIControlFactory.Instance.UISettings.SidebarDividerImage.Height, false);
            m_topDivider.Draw(g, 0, 0);
         }

         // We also want to draw the left divider if applicable.
         if (m_hasLeftDivider == true)
         {
            TopbarDivider.Draw(g, -(TopbarDivider.Width / 2), (Height / 2 - TopbarDivider.Height / 2));
         }
         if (m_hasRightDivider)
         {
            TopbarDivider.Draw(g, Width - TopbarDivider.Width / 2, (Height / 2 - TopbarDivider.Height / 2));
         }
      }

      #region ITestableControl Members


      //===========================================================================
      /// <summary>
      /// Gets or sets the text this button will display.
      /// </summary>
      /// <value>
      /// Text displayed by this button.
      /// </value>
      public override NLSmartString Text
      {
         get { return m_text; }
         set
         {
            m_text = value;
            Invalidate();
         }
      }

      #endregion

      //===============================================================================
      /// <summary>
      /// Function to handle the mouse down event.
      /// </summary>
      /// <param name="e"></param>
      protected override void OnMouseDown(MouseEventArgs e)
      {
         if (ClickEnabled == false)
            return;

         this._Pushed = true;

         this.Refresh();

         System.Threading.Thread.Sleep(200);

         this._Pushed = false;

         this.Refresh();

         base.OnMouseDown(e);
      }

      //===============================================================================
      /// <summary>
      /// Function that handles the mouse up event.
      /// </summary>
      /// <param name="e"></param>
      protected override void OnMouseUp(MouseEventArgs e)
      {
         if (ClickEnabled == false)
            return;

         if (this.IsStickyButton)
            Invalidate();

         base.OnMouseUp(e);
      }

      //===============================================================================
      protected override void OnClick(EventArgs e)
      {
         this._lastPushed = !this._lastPushed;
         base.OnClick(e);
      }

      public void PerformButtonClick()
      {
         if (this.Parent != null)
            NLWinAPI.SendMouseTap(this.Parent.PointToScreen(new Point(this.Location.X + (2 * Width / 3), this.Location.Y + Height / 2)), 50);

      }

      protected override void OnDoubleClick(EventArgs e)
      {
         this._lastPushed = !this._lastPushed;

         base.OnClick(e);
      }

      #region IGCUIControl Members

      private void OnButtonResize(object sender, EventArgs e)
      {
      }

      #endregion

      public override void RefreshDisplay()
      {
         Width = this.BitmapWidth;
         Height = this.BitmapHeight;
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         this.UnInitButton();

         // Make sure to call the base class to clean up
         base.Dispose(disposing);
      }

      #region IGCBitmapButtonControl Members

      event EventHandler IGCBitmapButtonControl.Click
      {
         add { base.Click += value; }
         remove { base.Click -= value; }
      }

      #endregion

      #region IGCUIControl Members

      Point IGCUIControl.Location
      {
         get { return Location; }
         set { Location = value; }
      }

      Size IGCUIControl.Size
      {
         get { return Size; }
         set { Size = value; }
      }

      Rectangle IGCUIControl.Bounds
      {
         get { return Bounds; }
         set { Bounds = value; }
      }

      int IGCUIControl.Width
      {
         get { return Width; }
         set { Width = value; }
      }

      int IGCUIControl.Height
      {
         get { return Height; }
         set { Height = value; }
      }

      bool IGCUIControl.Visible
      {
         get { return Visible; }
         set { Visible = value; }
      }

      bool IGCUIControl.Enabled
      {
         get { return Enabled; }
         set { Enabled = value; }
      }

      bool IGCUIControl.Capture
      {
         get { return Capture; }
         set { Capture = value; }
      }

      bool IGCUIControl.TabStop
      {
         get { return TabStop; }
         set { TabStop = value; }
      }

      int IGCUIControl.TabIndex
      {
         get { return TabIndex; }
         set { TabIndex = value; }
      }

      Rectangle IGCUIControl.ClientRectangle
      {
         get { return ClientRectangle; }
      }

      event PaintEventHandler IGCUIControl.Paint
      {
         add { Paint += value; }
         remove { Paint -= value; }
      }

      event MouseEventHandler IGCUIControl.MouseMove
      {
         add { MouseMove += value; }
         remove { MouseMove -= value; }
      }

      event MouseEventHandler IGCUIControl.MouseDown
      {
         add { MouseDown += value; }
         remove { MouseDown -= value; }
      }

      event MouseEventHandler IGCUIControl.MouseUp
      {
         add { MouseUp += value; }
         remove { MouseUp -= value; }
      }

      event KeyEventHandler IGCUIControl.KeyDown
      {
         add { KeyDown += value; }
         remove { KeyDown -= value; }
      }

      event KeyEventHandler IGCUIControl.KeyUp
      {
         add { KeyUp += value; }
         remove { KeyUp -= value; }
      }

      #endregion

      #endregion

      private void InitializeComponent()
      {
         this.SuspendLayout();
         //
         // VGABitmapButton
         //
         this.Name = "VGABitmapButton";
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
         this.Resize += new System.EventHandler(this.OnButtonResize);
         this.ResumeLayout(false);

      }
   }
}
