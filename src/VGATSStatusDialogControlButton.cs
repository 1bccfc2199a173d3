using System;
using System.Drawing;

using System.Windows.Forms;

using Microsoft.Drawing;

using Brimeto.SCS900.Testing;
using Brimeto.SCS900.Testing.API;
using Brimeto.SCS900.Resources;

using Brimeto.Notelib;

using GardaVel.GestureHelper;

namespace Brimeto.SCS900.UI
{
	namespace VGA 
	{
        #region Buttons
        /// <summary>
        /// Used on the Status Dialog
        /// </summary>
        public class VGATSStatusDialogControlButton
            : 
                VGAUIBaseControl,		// Base UI control class
                IGCUIControl,			// provides a mockable interface for testing
                IGCBitmapButtonControl, // provides a mockable interface for testing
                ITestableElement		// Is a testable element (provides a Mockable interface)
        {

            #region Component Designer generated code
            /// <summary>
            /// Required designer variable.
            /// </summary>
            private System.ComponentModel.IContainer components = null;

            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose( bool disposing )
            {
                if( disposing )
                {
                    if (components != null) 
                    {
                        components.Dispose();
                    }
                }
                base.Dispose( disposing );
            }

            /// <summary>
            /// Required method for Designer support - do not modify
            /// the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent()
            {
                this.SuspendLayout();
                //
                // VGATSStatusDialogControlButton
                //
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
                if( BaseUIControlFactory.Portrait)
                    this.Size= new System.Drawing.Size(126,150);
                else
                    this.Size = new System.Drawing.Size(126, 75);
                
                this.Name = "VGATSStatusDialogControlButton";
                this.ResumeLayout(false);
            }

            #endregion

            #region Properties

            /// <summary>
            /// Used to control an image for the control
            /// Property added to satisfy the ITestable Element Interface
            /// </summary>
            /// <value></value>
            public Brimeto.Notelib.NLSmartBitmap Image
            {
                get{ return _Image;}
                set{ _Image=value; }
            }

            /// <summary>
            /// Used to contol an image to display when the control is disabled
            /// Property added to satisfy the ITestable Element Interface
            /// </summary>
            /// <value></value>
            public Brimeto.Notelib.NLSmartBitmap DisabledImage
            {
                get{ return _DisabledImage;}
                set{ _DisabledImage=value;}
            }

            /// <summary>
            /// Determines if the control responds to the the click event
            /// </summary>
            /// <value></value>
            public bool ClickEnabled
            {
                get{ return m_ClickEnabled;}
                set{ m_ClickEnabled = value;}
            }

            /// <summary>
            /// The prompt text that is displayed to the left of the text (value  of the control)
            /// </summary>
            /// <value></value>
            public Brimeto.Notelib.NLSmartString PromptText
            {
                get {return m_promptText;}
                set 
                {
                    m_promptText=value;
                    Invalidate();
                    Update();
                }
            }
            /// <summary>
            /// The color of the text
            /// </summary>
            /// <value></value>
            public System.Drawing.Color TextColor
            {
                get{return m_textColor;}
                set
                {
                    m_textColor=value;
                    Invalidate();
                    Update();
                }
            }

            /// <summary>
            /// Does the control have a border?
            /// </summary>
            public bool HasBorder
            {
                get { return _HasBorder; }
                set
                {
                    _HasBorder = value;
                    Invalidate();
                    Update();
                }
            }
            /// <summary>
            /// Does this button have more than one state?  In other words, does it stay pushed or depressed
            /// after being pressed?
            /// </summary>
            public bool IsStickyButton
            {
                get { return false; }
                set { }
            }
            /// <summary>
            /// Is the button pushed now?
            /// </summary>
            public bool Pressed
            {
                get { return false; }
                set { }
            }

            /// <summary>
            /// What function this button provides 
            /// </summary>
            public UIBitmapButton ButtonType
            {
                get { return UIBitmapButton.StatusDialog; }
            }

            /// <summary>
            /// Gets the Event ID, should be the same as LogLog
            /// </summary>
            public string EventID
            {
                get
                {
                    return "VGATSStatusDialogControlButton";
                }
            }
            /// <summary>
            /// Button logically has no parent form.  This allows us to use it in the Info Controls though
            /// </summary>
            protected override string GetDefaultAutomationName()
            {
                return EventID;
            }
            #endregion

            #region ITestableElement Implementation
            /// <summary>
            /// Does nothing; the button's images are set through the Image and DisabledImage properties.
            /// Added to satisfy the ITestableElement interface
            /// </summary>
            /// <param name="buttonType">Which button image to set</param>
            /// <param name="bitmap">The bitmap to use</param>
            public void SetBitmap( UIBitmapButton buttonType, Brimeto.Notelib.NLSmartBitmap bitmap)
            {

            }
            #endregion

            protected bool _HasBorder = true;

            // Image to be used if this button is configured to hold an image
            protected Brimeto.Notelib.NLSmartBitmap _Image = null;
            // Image to be used if this control is disabled
            protected Brimeto.Notelib.NLSmartBitmap _DisabledImage = null;

            protected Brimeto.Notelib.NLSmartString m_promptText = NLSmartString.Empty;
            protected System.Drawing.Color m_textColor = System.Drawing.Color.Black;

            private bool m_ClickEnabled = false;

            // This is true if the control has been clicked and hasn't been released
            protected bool _Pushed = false;

            /// <summary>
            /// Constructor
            /// </summary>
            public VGATSStatusDialogControlButton()
            {
                //
                // Required for Windows Form Designer Support
                //
                InitializeComponent();

            }

            /// <summary>
            /// Change the button size based on Portait/Landscape mode and the text scale.
            /// </summary>
            public override void RefreshDisplay()
            {
                // Got to do this through the base class - we are bypassing any of the
                // canonical SCS Virtual Size handling
                base.Width = this.MaximumSize.Width;

                if (BaseUIControlFactory.Portrait)
                    this.Height = (int)(85 * BaseUIControlFactory.TextScalar) * 2;
                else
                    this.Height = (int)(85 * BaseUIControlFactory.TextScalar);
            }


            /// <summary>
            /// Paint the button based on images, text, etc.
            /// </summary>
            protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
            {
                Brimeto.Notelib.NLSmartBitmap mybp = null;
                Graphics g = null;
                Rectangle clientRect;
                RemoveTextFitReports();
                Size bmp = this.ClientSize;

                // Nothing to draw on an empty client area
                if (bmp.Width == 0 || this.ClientSize.Height == 0)
                    return;

                try
                {
                    clientRect = this.ClientRectangle;
                    mybp = new NLSmartBitmap(this.ClientSize.Width, this.ClientSize.Height, "VQM:VGATSStatusDialogControlButton");
                    g = mybp.CreateGraphics();


                    using (System.Drawing.Brush ibr = new SolidBrush(System.Drawing.Color.White))
                    {
                        g.FillRectangle(ibr, clientRect);
                    }

                    if( _HasBorder == true)
                    {
                        g.DrawRoundedRectangle(Color.Black, Color.White,
                                   new Rectangle( 0,0,this.ClientRectangle.Width-1, this.ClientRectangle.Height-1),
                                   new Size(5,5));
                    }

                    // Draw the Image
                    Brimeto.Notelib.NLSmartBitmap bp = _Image;
                    if (this.Enabled == false)
                        bp = _DisabledImage;

                    if (bp != null)
                    {
                        Rectangle imageDestRect = new Rectangle(clientRect.X + 1,
                                                                        clientRect.Y + clientRect.Height / 3 + 1,
                                                                        clientRect.Width - 2,
                                                                        clientRect.Height * 2 / 3 - 2);

                        // Keep the image proportions within the destination area
                        double iscale = (double)bp.Height / (double)imageDestRect.Height;
                        double jscale = (double)bp.Width / (double)imageDestRect.Width;
                        if (jscale > iscale)
                        {
                            imageDestRect.Inflate(0, (int)((bp.Height / jscale) - imageDestRect.Height) / 2);
                        }
                        else
                        {
                            imageDestRect.Inflate((int)((bp.Width / iscale) - imageDestRect.Width) / 2, 0);
                        }

                        // Draw the image including an alpha blending channel if it applies
                        Rectangle srcRect = new Rectangle(0, 0,
                                                                    bp.Width, bp.Height);
                        bp.Draw(g, imageDestRect, srcRect, GraphicsUnit.Pixel);

                    }

                    // We have written the image - no draw the label/text
                    RectangleF textDestRect = new RectangleF(clientRect.X,
                                                                   clientRect.Y,
                                                                   clientRect.Width,
                                                                   clientRect.Height / 3);


                    // Determine Text Color
                    Color textColor = m_textColor;
                    if (this.Enabled == false)
                        textColor = System.Drawing.Color.FromArgb(160, 160, 160);

                    // Draw the Text
                    using (Brush tbr = new SolidBrush(textColor))
                    {
                        Font font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.FontStatusLine);

                        // Get the text to display
                        NLSmartString value;
                        if (this.Text.IsEmpty())
                            value = m_promptText;
                        else
                            value = SCS900Strings.Value_PromptStatusFormat(m_promptText, Text);

                        Size textSize = CFString.MeasureString(g, false, font, value.ToString(),
                                                               this.ClientRectangle, false);

                        ReportTextFitFlagged(value,
                                             new Rectangle((int)textDestRect.X, (int)textDestRect.Y,
                                                           (int)textDestRect.Width, (int)textDestRect.Height),
                                             textSize.Width < this.ClientSize.Width);
                        
                        using (StringFormat format = new StringFormat())
                        {
                            
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Center;
                            g.DrawString(value.ToString(), font, tbr, textDestRect, format);
                        }
                    }

                    // Dispose of the graphics
                    g.Dispose();

                    if (_Pushed)
                    {
                        pe.Graphics.Clear(Color.Gold);
                        mybp.DrawTransparent(pe.Graphics, 0, 0, Color.White, false);
                    }
                    else
                    {
                        NLGraphics.DrawImage(pe.Graphics, mybp, 0, 0);
                    }
                }
                finally
                {
                    // Clean Up
                    if (mybp != null)
                        mybp.Dispose();
                }


            }


            #region Event handlers
            protected override void OnMouseDown(MouseEventArgs e)
            {
                if (this.Enabled == false) return;
                _Pushed = true;
                Invalidate();
                base.Capture = true;
                base.OnMouseDown(e);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                if (this.Enabled == false) return;
                _Pushed = false;
                base.Capture = false;
                Invalidate();
                base.OnMouseUp(e);
            }

            #endregion Event handlers

            #region SCS900Automation Overrides
            /// <summary>
            /// A method for triggering something that is mouse clicked.
            /// Implement and perform whatever is necessary to emulate a mouse click on this UIControl.
            /// Added to satisify SCS900Automation interface ("SCS900Interfaces.cs") needs.
            /// </summary>
            public void PerformButtonClick()
            {
                NLWinAPI.SendMouseTap( this.PointToScreen( new System.Drawing.Point( (2*this.Width/3), this.Height/2)),
                                                            50);
            }
            #endregion
 

            // This addition allows this control to
            // act as a mockableInterface for testing.
            // The control now implements all of the declared
            // interface elements as overrides of the particular
            // elements.
            // 
            // The prefacing of the interface element with the name of the interface is required in order to 
            // use the polymorphism - overloading the particular virtual functions of the base
            #region IGCBitmapButtonControl
            event EventHandler IGCBitmapButtonControl.Click
            {
                add { base.Click += value; }
                remove { base.Click -= value; }
            }

            #endregion

            #region IGCUIControl
            System.Drawing.Point IGCUIControl.Location
            {
                get { return base.Location; }
                set { base.Location = value; }
            }
            System.Drawing.Size IGCUIControl.Size
            {
                get { return base.Size; }
                set { base.Size = value; }
            }

            System.Drawing.Rectangle IGCUIControl.Bounds
            {
                get { return base.Bounds; }
                set { base.Bounds = value; }
            }
            int IGCUIControl.Width
            {
                get { return base.Width; }
                set { base.Width = value; }
            }
            int IGCUIControl.Height
            {
                get { return base.Height; }
                set { base.Height = value; }
            }
            bool IGCUIControl.Visible
            {
                get { return base.Visible; }
                set { base.Visible = value; }
            }
            bool IGCUIControl.Enabled
            {
                get { return base.Enabled; }
                set { base.Enabled = value; }
            }
            bool IGCUIControl.Capture
            {
                get { return base.Capture; }
                set { base.Capture = value; }
            }
            bool IGCUIControl.TabStop
            {
                get { return base.TabStop; }
                set { base.TabStop = value; }
            }
            int IGCUIControl.TabIndex
            {
                get { return base.TabIndex; }
                set { base.TabIndex = value; }
            }
            System.Drawing.Rectangle IGCUIControl.ClientRectangle
            {
                get { return base.ClientRectangle; }
            }
            event PaintEventHandler IGCUIControl.Paint
            {
                add { base.Paint += value; }
                remove { base.Paint -= value; }
            }
            event MouseEventHandler IGCUIControl.MouseMove
            {
                add { base.MouseMove += value; }
                remove { base.MouseMove -= value; }
            }
            event MouseEventHandler IGCUIControl.MouseDown
            {
                add { base.MouseDown += value; }
                remove { base.MouseDown -= value; }
            }
            event MouseEventHandler IGCUIControl.MouseUp
            {
                add { base.MouseUp += value; }
                remove { base.MouseUp -= value; }
            }
            event KeyEventHandler IGCUIControl.KeyDown
            {
                add { base.KeyDown += value; }
                remove { base.KeyDown -= value; }
            }
            event KeyEventHandler IGCUIControl.KeyUp
            {
                add { base.KeyUp += value; }
                remove { base.KeyUp -= value; }
            }
            #endregion IGCUIControl
        }
        #endregion // VGATSStatusDialogControlButton
    }
}
