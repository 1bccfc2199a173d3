using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// CF_Picture
    /// </summary>
    public class VGABitmapControl : VGAUIBaseControl, IGCUIControl, IGCBitmapControl
    {
        public UIControlHeightType HeightType
        {
            get { return m_heightType; }
            set { m_heightType = value; }
        }
        
        /// <summary>
        /// Variable holding the smart bitmap to display in the control
        /// </summary>
        protected NLSmartBitmap m_SmartBitmap;
        protected List<NLSmartBitmapStringInfo> m_texts;

        /// <summary>
        /// Get/Set the Alignment for the image
        /// </summary>
        public StringAlignment Alignment
        {
            get { return m_alignmentType; }
            set { m_alignmentType = value; }
        }
        protected StringAlignment m_alignmentType;

        /// <summary>
        /// Sets whether or not the bitmap should fit to the screen
        /// </summary>
        public bool FitToScreen
        {
            get { return m_fitToScreen; }
            set { m_fitToScreen = value; }
        }
        private bool m_fitToScreen;

        /// <summary>
        /// Event ID for the click on the bitmap
        /// </summary>
        public string EventID
        {
            get { return m_EventID; }
            set { m_EventID = value; }
        }
        private string m_EventID;

        /// <summary>
        /// Disables the painting of the background of the control when set to TRUE. This member was added because a background image
        /// has been applied to the parent control of this bitmap control and this background image was not scrolling correctly with
        /// the parent control.
        /// </summary>
        public bool DisablePaintBackground
        {
            get { return m_disablePaintBackground; }
            set { m_disablePaintBackground = value; }
        }
        private bool m_disablePaintBackground;

        /// <summary>
        /// The smart bitmap shown in the control. Setting it resizes the control to the bitmap unless it fits to the screen.
        /// </summary>
        public NLSmartBitmap SmartBitmap
        {
            get { return m_SmartBitmap; }
            private set
            {
                m_SmartBitmap = value;
                if (!FitToScreen && value != null)
                {
                    Width = value.Width;
                    Height = value.Height;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public VGABitmapControl()
        {
            InitializeComponent();

            //Initialize variables
            m_SmartBitmap = null;
            BackColor = GUISettings.ControlBackgroundColor;
            TabStop = false;
            DisablePaintBackground = false;
            FitToScreen = false;

            m_texts = new List<NLSmartBitmapStringInfo>();
        }

        /// <summary>
        /// Override ToString to output the smart bitmap string value
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return m_SmartBitmap == null ? base.ToString() : m_SmartBitmap.ToString();
        }
        
        /// <summary>
        /// Method called when the control is suppose to draw itself to screen
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            //When the control is resized, the texts will be out of the new control position, so clean up them so there is not any text Flying out of bitmap control
            this.RemoveTextFitReports();

            Size clientSize = ClientSize;

            if (clientSize.Width == 0 || clientSize.Height == 0)
            {
                return;
            }

            using (NLSmartBitmap clientBitmap = new NLSmartBitmap(ClientSize.Width, ClientSize.Height, "ClientBitmap"))
            using (Graphics clientGraphics = clientBitmap.CreateGraphics())
            {
                Rectangle clientRect = ClientRectangle;
                using (Brush paintBrush = new SolidBrush(Parent.BackColor))
                {
                    clientGraphics.FillRectangle(paintBrush, clientRect);
                }

                if (m_SmartBitmap != null)
                {
                    int imgWidth = m_SmartBitmap.Width;
                    int imgHeight = m_SmartBitmap.Height;

                    Rectangle destRect;
                    if(FitToScreen == true)
                    {
                        destRect = new Rectangle(0, 0, Width, Height);
                        Rectangle sourceRect = new Rectangle(0, 0, m_SmartBitmap.Width, m_SmartBitmap.Height);

                        //Draw the bitmap over the whole control keeping its aspect ratio
                        m_SmartBitmap.DrawInFixedRatio(clientGraphics, destRect,
                                                 sourceRect,
                                                 GraphicsUnit.Pixel);
                    }
                    else
                    {
                        //For aligning the bitatmp
                        if (m_alignmentType == StringAlignment.Center)
                        {
                            destRect = new Rectangle((Width - imgWidth) / 2, 0, imgWidth, imgHeight);
                        }
                        else if (m_alignmentType == StringAlignment.Far)
                        {
                            destRect = new Rectangle(Width - imgWidth, 0, imgWidth, imgHeight);
                        }
                        else
                        {
                            destRect = clientRect;
                        }

                        //Draw the bitmap on the client bitmap in no stretch uniform fashion
                        Rectangle srcRect = new Rectangle(0, 0, m_SmartBitmap.Width, m_SmartBitmap.Height);
                        m_SmartBitmap.Draw(clientGraphics, destRect, srcRect, GraphicsUnit.Pixel);
                    }
                }

                //Loop through the texts and output to the client bitmap on top of the bitmap
                foreach (NLSmartBitmapStringInfo currnetString in m_texts)
                {
                    //self draw the text on the resource bitmap
                    // skip this if not ok to draw it
                    if (m_SmartBitmap != null)
                    {
                        float xPos = 0;
                        float yPos = currnetString.Rectangle.Top;
                        Rectangle bitRect = currnetString.Rectangle;
                        float textWidthDraw = currnetString.Rectangle.Width;
                        float textHeightDraw = bitRect.Height;

                        int bitmapWidth = m_SmartBitmap.Width;
                        
                        if (m_alignmentType == StringAlignment.Center)
                        {
                            xPos = (Width - bitmapWidth) / 2 + bitRect.Left;
                        }
                        else if (m_alignmentType == StringAlignment.Far)
                        {
                            xPos = (Width - bitmapWidth) + bitRect.Left;
                        }
                        else
                        {
                            xPos = bitRect.Left;
                        }

                        RectangleF textRect = new RectangleF(xPos, yPos, textWidthDraw, textHeightDraw);

                        using (StringFormat stringFormat = new StringFormat())
                        {
                            stringFormat.Alignment = currnetString.AlignmentType;
                            stringFormat.LineAlignment = currnetString.LineAlignmentType;

                            string textToDraw = currnetString.StringValue.ToString();
                            Font cachedFont = BaseUIControlFactory.Instance.UISettings.GetCachedBitmapTextFont(currnetString.FontSize);
                            Size retMeasuredStringDim;
                            Rectangle textBounds = CFString.ToRectange(textRect);
                            textToDraw = CFString.WrapText(clientGraphics, textToDraw, cachedFont, ref textBounds, stringFormat);

                            retMeasuredStringDim = CFString.MeasureString( //Measure the string with the prvided font
                                                   clientGraphics,              //Devie context
                                                   false,                       //No EOL
                                                   cachedFont,                  //The font to use
                                                   textToDraw,                  //The sring to draw
                                                   textBounds,                  //Size specified
                                                   true                         //return portions of the string
                                                   );

                            //When drawing a string it is not being vertically aligned in the rectangle. In Windows Forms, your StringFormat 
                            //only contains properties for the horizontal alignment so it makes it difficult to vertically center 
                            //text depending on the height of it and the rectangle for where you want to draw.
                            //This code will take the external height always and set the internal height to that of the actual text.
                            if (stringFormat.LineAlignment == StringAlignment.Far)
                            {
                                if (textRect.Height > textBounds.Height)
                                {
                                    textRect.Y = textRect.Bottom - textBounds.Height;
                                    textRect.Height = textBounds.Height;
                                }

                                //do the drawing
                                stringFormat.LineAlignment = StringAlignment.Near;
                            }

                            if (textToDraw.Contains("\r\n") &&
                                stringFormat.LineAlignment == StringAlignment.Center)
                            {
                                if (textRect.Height > textBounds.Height)
                                {
                                    //Adjust the rect
                                    textRect.Y = textRect.Y + ((textRect.Height - textBounds.Height) / 2);
                                    textRect.Height = textBounds.Height;
                                }
                                stringFormat.LineAlignment = StringAlignment.Near;
                            }

                            //Determine which color it should be drawn
                            Brush colorToDraw = BaseUIControlFactory.Instance.UISettings.BlackBrush;
                            if (NLSmartBitmapStringInfo.TextColors.White == currnetString.TextColor)
                            {
                                colorToDraw = BaseUIControlFactory.Instance.UISettings.WhiteBrush;
                            }
                            if (NLSmartBitmapStringInfo.TextColors.Gray == currnetString.TextColor)
                            {
                                colorToDraw = BaseUIControlFactory.Instance.UISettings.WorkflowBackgroundColor;
                            }
                            if (NLSmartBitmapStringInfo.TextColors.Yellow == currnetString.TextColor)
                            {
                                colorToDraw = BaseUIControlFactory.Instance.UISettings.YellowBrush;
                            }

                            //Draw it
                            clientGraphics.DrawString(textToDraw, cachedFont, colorToDraw, textRect, stringFormat);

                            //Report the fit for testing
                            this.ReportTextFitAgainstSize(currnetString.StringValue, CFString.ToRectange(textRect), retMeasuredStringDim);
                        }
                    }
                }

                NLGraphics.DrawImage(pe.Graphics, clientBitmap, 0, 0);
            }
        }

        /// <summary>
        /// Method called when the control is suppose to draw its background
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            //If the background painting is disabled then don't paint
            if(DisablePaintBackground == true)
            {
                return;
            }

            base.OnPaintBackground(e);
        }

        /// <summary>
        /// Refresh the button
        /// </summary>
        public override void RefreshDisplay()
        {
            if (FitToScreen == true)
            {
                Size maxSize = this.MaximumSize;
                this.Width = maxSize.Width;
            }
            else
            {
                if (this.IsCompactView == true)
                {
                    if (m_SmartBitmap != null)
                        this.Width = m_SmartBitmap.Width;
                    m_alignmentType = StringAlignment.Near;
                }
                else
                {
                    Size maxSize = this.MaximumSize;
                    this.Width = maxSize.Width;
                    m_alignmentType = StringAlignment.Center;
                }
            }
        }

        /// <summary>
        /// Sets the bitmap and event ID
        /// </summary>
        /// <param name="bitmap">Smart Bitmap to set</param>
        /// <param name="disposeOfBitmap">If TRUE the bitmap passed in will be disposed of by this control at destruction</param>
        /// <param name="eventId">Click event ID</param>
        public void SetBitmap(NLSmartBitmap bitmap, bool disposeOfBitmap, string eventId)
        {
            //There is nothing to dispose of without a bitmap
            if (bitmap == null)
            {
                disposeOfBitmap = false;
            }

            //IF the bitmap is to be disposed of
            //If the bitmap is not null, it is not equal to the passed in bitmap and it is supposed to be disposed of then...
            if (m_SmartBitmap != null && 
                m_SmartBitmap != bitmap && 
                m_disposeOfBitmap == true)
            {
                //Release the bitmap
                DestroyBitmap();
            }

            //Pass in the new bitmap to show
            m_disposeOfBitmap = disposeOfBitmap;

            m_texts.Clear();

            this.EventID = eventId;
            if (bitmap != null && bitmap.Strings != null)
            {
                NLSmartBitmapStringInfo[] strings = bitmap.Strings;
                int i = 0;
                for (i = 0; i < strings.Length; ++i)
                {
                    NLSmartBitmapStringInfo currSring = strings[i];
                    m_texts.Add(currSring);
                }
            }

            //Set the new bitmap
            SmartBitmap = bitmap;
        }

        /// <summary>
        /// Variable that is used to indicate whether or not to dispose of the bitmap at destruction time
        /// </summary>
        private bool m_disposeOfBitmap;

        /// <summary>
        /// Common routine that releases the bitmaps if released
        /// to GDI when passed in by the user of this class. Divided
        /// and created so Regions and Line descendants can share
        /// this common code.
        /// </summary>
        public virtual void DestroyBitmap()
        {
            if (m_disposeOfBitmap == true)
            {
                m_disposeOfBitmap = false;
                if (m_SmartBitmap != null)
                {
                    m_SmartBitmap.Dispose();
                }
            }

            m_SmartBitmap = null;
        }
        private UIControlHeightType m_heightType = UIControlHeightType.Standard;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            //Allow the base class to dispose of its stuff
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                //Make sure any bitmap we own is disposed of
                if (m_disposeOfBitmap == true)
                {
                    m_disposeOfBitmap = false;
                    if (m_SmartBitmap != null)
                    {
                        m_SmartBitmap.Dispose();
                    }
                }
                else
                {
                    m_SmartBitmap = null;
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VGABitmapControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "VGABitmapControl";
            this.Size = new System.Drawing.Size(126, 75);
            this.ResumeLayout(false);
        }
        #endregion

        #region IGCUIControl Members

        Point IGCUIControl.Location
        {
            get
            {
                return Location;
            }
            set
            {
                Location = value;
            }
        }

        Size IGCUIControl.Size
        {
            get
            {
                return Size;
            }
            set
            {
                Size = value;
            }
        }

        Rectangle IGCUIControl.Bounds
        {
            get
            {
                return Bounds;
            }
            set
            {
                Bounds = value;
            }
        }

        int IGCUIControl.Width
        {
            get
            {
                return Width;
            }
            set
            {
                Width = value;
            }
        }

        int IGCUIControl.Height
        {
            get
            {
                return Height;
            }
            set
            {
                Height = value;
            }
        }

        bool IGCUIControl.Visible
        {
            get
            {
                return Visible;
            }
            set
            {
                Visible = value;
            }
        }

        bool IGCUIControl.Enabled
        {
            get
            {
                return Enabled;
            }
            set
            {
                Enabled = value;
            }
        }

        bool IGCUIControl.Capture
        {
            get
            {
                return Capture;
            }
            set
            {
                Capture = value;
            }
        }

        bool IGCUIControl.TabStop
        {
            get
            {
                return TabStop;
            }
            set
            {
                TabStop = value;
            }
        }

        int IGCUIControl.TabIndex
        {
            get
            {
                return TabIndex;
            }
            set
            {
                TabIndex = value;
            }
        }

        Rectangle IGCUIControl.ClientRectangle
        {
            get
            {
                return ClientRectangle;
            }
        }

        event PaintEventHandler IGCUIControl.Paint
        {
            add
            {
                Paint += value;
            }
            remove
            {
                Paint -= value;
            }
        }

        event MouseEventHandler IGCUIControl.MouseMove
        {
            add
            {
                MouseMove += value;
            }
            remove
            {
                MouseMove -= value;
            }
        }

        event MouseEventHandler IGCUIControl.MouseDown
        {
            add
            {
                MouseDown += value;
            }
            remove
            {
                MouseDown -= value;
            }
        }

        event MouseEventHandler IGCUIControl.MouseUp
        {
            add
            {
                MouseUp += value;
            }
            remove
            {
                MouseUp -= value;
            }
        }

        event KeyEventHandler IGCUIControl.KeyDown
        {
            add
            {
                KeyDown += value;
            }
            remove
            {
                KeyDown -= value;
            }
        }

        event KeyEventHandler IGCUIControl.KeyUp
        {
            add
            {
                KeyUp += value;
            }
            remove
            {
                KeyUp -= value;
            }
        }
        #endregion

        #region Automation
        /// <summary>
        /// Gets list of button ids that are controlled by this UI element
        /// </summary>
        /// <param name="buttonIds"></param>
        public override void GetDisplayedButtonIds(List<string> buttonIds)
        {
            if (!string.IsNullOrEmpty(this.EventID))
            {
                buttonIds.Add(this.EventID);
            }
            base.GetDisplayedButtonIds(buttonIds);
        }

        /// <summary>
        /// Returns the default automation name for this UI element
        /// </summary>
        /// <returns></returns>
        protected override string GetDefaultAutomationName()
        {
            return this.EventID;
        }
        #endregion
    }
}
