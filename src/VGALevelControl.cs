using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using Brimeto.SCS900.Resources;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Summary description for LevelControl.
    /// </summary>
    public class VGALevelControl : VGAUIBaseControl, IGCUIControl, IGCLevelControl
    {
        #region Generated code.
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The windows form for the level control.
        /// </summary>
        private LevelControl pictureBox;
        /// <summary>
        /// The text field for the trunnion value.
        /// </summary>
        private VGAUIStaticTextControl trunnionControl;
        /// <summary>
        /// The text field for the sighting value.
        /// </summary>
        private VGAUIStaticTextControl sightingControl;
        /// <summary>
        /// The text field for the trunnion value label.
        /// </summary>
        private VGAUIStaticTextControl labelTrunnionControl;
        /// <summary>
        /// The text field for the sighting value label.
        /// </summary>
        private VGAUIStaticTextControl labelSightingControl;
        /// <summary>
        /// The text field for the compensator status label.
        /// </summary>
        private VGAUIStaticTextControl labelCompensatorStatus;
        /// <summary>
        /// Radio button selection for the compensator state.
        /// </summary>
        private VGARadioButtonGroupControl compensatorStatus;
        /// <summary>
        /// Selection for the laser plummet.
        /// </summary>
        private VGAWorkflowComboBoxControl laserPlummet;

        /// <summary>
        /// Any or all of the managed resources that are being used by this control
        /// are disposed.
        /// </summary>
        /// <param name="disposing">True if all managed resources are to be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // Dispose the fixed background images that are being used.
            if (m_Image != null)
            {
                // These images are released whether or not disposing is true. Only components
                // depends on that flag.
                m_Image.Dispose();
                m_Image = null;
            }
            if (m_Image1 != null)
            {
                m_Image1.Dispose();
                m_Image1 = null;
            }
            if (m_SightingImage != null)
            {
                m_SightingImage.Dispose();
            }
            m_SightingImage = null;
            if (m_TrunnionImage != null)
            {
                m_TrunnionImage.Dispose();
            }
            m_TrunnionImage = null;
            if (m_SightingImage1 != null)
            {
                m_SightingImage1.Dispose();
            }
            m_SightingImage1 = null;
            if (m_TrunnionImage1 != null)
            {
                m_TrunnionImage1.Dispose();
            }
            m_TrunnionImage1 = null;
            if (m_BallImage != null)
            {
                m_BallImage.Dispose();
            }
            m_BallImage = null;
            if (m_SightingBallImage != null)
            {
                m_SightingBallImage.Dispose();
            }
            m_SightingBallImage = null;
            if (m_TrunnioningBallImage != null)
            {
                m_TrunnioningBallImage.Dispose();
            }
            m_TrunnioningBallImage = null;
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox = new Brimeto.SCS900.UI.VGA.LevelControl();
            this.compensatorStatus = new Brimeto.SCS900.UI.VGA.VGARadioButtonGroupControl();
            this.sightingControl = new Brimeto.SCS900.UI.VGA.VGAUIStaticTextControl();
            this.labelCompensatorStatus = new Brimeto.SCS900.UI.VGA.VGAUIStaticTextControl();
            this.labelSightingControl = new Brimeto.SCS900.UI.VGA.VGAUIStaticTextControl();
            this.trunnionControl = new Brimeto.SCS900.UI.VGA.VGAUIStaticTextControl();
            this.labelTrunnionControl = new Brimeto.SCS900.UI.VGA.VGAUIStaticTextControl();
            this.laserPlummet = new Brimeto.SCS900.UI.VGA.VGAWorkflowComboBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            if (BaseUIControlFactory.Portrait)
                this.pictureBox.Location = new System.Drawing.Point(30, 180);
            else
                this.pictureBox.Location = new System.Drawing.Point(193, 16);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(285, 285);
            this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
            // 
            // trunnionControl
            // 
            if (BaseUIControlFactory.Portrait)
                this.trunnionControl.Location = new System.Drawing.Point(136, 480);
            else
                this.trunnionControl.Location = new System.Drawing.Point(295, 342);
            this.trunnionControl.Name = "trunnionControl";
            this.trunnionControl.Size = new System.Drawing.Size(140, 39);
            this.trunnionControl.FontSizeSetting = GUISettings.FontRole.Medium;
            this.trunnionControl.TabIndex = 34;
            // 
            // sightingControl
            // 
            if (BaseUIControlFactory.Portrait)
                this.sightingControl.Location = new System.Drawing.Point(250, 150);
            else
                this.sightingControl.Location = new System.Drawing.Point(475, 181);
            this.sightingControl.Name = "sightingControl";
            this.sightingControl.Size = new System.Drawing.Size(140, 40);
            this.sightingControl.FontSizeSetting = GUISettings.FontRole.Medium;
            this.sightingControl.TabIndex = 35;
            // 
            // labelTrunnionControl
            // 
            if (BaseUIControlFactory.Portrait)
                this.labelTrunnionControl.Location = new System.Drawing.Point(0, 480);
            else
                this.labelTrunnionControl.Location = new System.Drawing.Point(160, 342);
            this.labelTrunnionControl.Name = "labelTrunnionControl";
            this.labelTrunnionControl.Size = new System.Drawing.Size(136, 39);
            this.labelTrunnionControl.TabIndex = 36;
            this.labelTrunnionControl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelTrunnionControl.FontSizeSetting = GUISettings.FontRole.Medium;
            // 
            // labelSightingControl
            // 
            if (BaseUIControlFactory.Portrait)
                this.labelSightingControl.Location = new System.Drawing.Point(250, 110);
            else
                this.labelSightingControl.Location = new System.Drawing.Point(475, 141);
            this.labelSightingControl.Name = "labelSightingControl";
            this.labelSightingControl.Size = new System.Drawing.Size(140, 40);
            this.labelSightingControl.TabIndex = 37;
            this.labelSightingControl.FontSizeSetting = GUISettings.FontRole.Medium;
            // 
            // labelCompensatorStatus
            // 
            this.labelCompensatorStatus.Location = new System.Drawing.Point(11, 16);
            this.labelCompensatorStatus.Name = "labelCompensatorStatus";
            this.labelCompensatorStatus.Size = new System.Drawing.Size(400, 40);
            this.labelCompensatorStatus.TabIndex = 38;
            this.labelCompensatorStatus.FontSizeSetting = GUISettings.FontRole.Medium;
            // 
            // compensatorStatus
            // 
            this.compensatorStatus.Location = new System.Drawing.Point(11, 60);
            this.compensatorStatus.Name = "compensatorStatus";
            this.compensatorStatus.Size = new System.Drawing.Size(176, 94);
            this.compensatorStatus.FontSizeSetting = GUISettings.FontRole.Medium;
            this.compensatorStatus.TabIndex = 32;
            // 
            // laserPlummet
            // 
            if (BaseUIControlFactory.Portrait)
                this.laserPlummet.Location = new System.Drawing.Point(11, 520);
            else
                this.laserPlummet.Location = new System.Drawing.Point(11, 200);

            this.laserPlummet.Name = "laserPlummet";
            this.laserPlummet.Size = new System.Drawing.Size(176, 94);
            this.laserPlummet.FontSizeSetting = GUISettings.FontRole.Medium;
            this.laserPlummet.TabIndex = 56;
            this.laserPlummet.WidthType = UIControlWidthType.Narrow;
            // 
            // VGALevelControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.compensatorStatus);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.trunnionControl);
            this.Controls.Add(this.sightingControl);
            this.Controls.Add(this.labelTrunnionControl);
            this.Controls.Add(this.labelSightingControl);
            this.Controls.Add(this.labelCompensatorStatus);
            this.Controls.Add(this.laserPlummet);
            this.Name = "VGALevelControl";
            if (BaseUIControlFactory.Portrait)
                this.Size = new System.Drawing.Size(594, 590);
            else
            {
                this.Size = new System.Drawing.Size(594, (int)(366 * BaseUIControlFactory.TextScalar));
            }
            this.BackColor = GUISettings.ControlBackgroundColor;

            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Gons per radian: 200/π ≈ 63.662, since 200 gon equal π radians.
        /// </summary>
        protected const double RHO = (200 / System.Math.PI);
        protected const double MAX_DIV = 0.00432; // Defines the max diversion of the scalar in gons.
        protected const double MAX_DIV_2D = 0.00360;
        protected const double MAX_LENGTH = 35;   // Defines the max scalar distance
        protected const double SIXSEC_CAP = 0.06;   // Defines the amount of the scalar distance that represents 6 seconds of arc.
        protected const double MAX_DIV_FINE = (MAX_DIV/3); // This decreases the scale by 3 to improve the precision of the bubble.
        protected const double MAX_DIV_2D_FINE = (MAX_DIV_2D / 3); // This decreases the scale by 3 to improve the precision of the bubble.
        // The list of rectangles has to be a class member so that rectangles left over from a previous draw can be properly repainted
        protected List<System.Drawing.Rectangle> m_ListOfDrawnAreas = new List<System.Drawing.Rectangle>();
        /// <summary>
        /// Starting value. HasTiltData checks these with NLConstants.IsMissingValue, and no bubble
        /// is drawn unless both pass.
        /// </summary>
        protected double m_dTrunnion = -9.99e+27;
        protected double m_dSighting = -9.99e+27;
        protected System.Drawing.Point m_ptPosition = new System.Drawing.Point(0, 0);
        /// <summary>
        /// Starts at (-1,-1), so the first SetTiltData normally sees a change and draws.
        /// </summary>
        protected System.Drawing.Point m_ptDrawnPosition = new System.Drawing.Point(-1, -1);
        protected NLSmartBitmap m_Image = SCS900Bitmaps.LevelBackground;
        protected NLSmartBitmap m_Image1 = SCS900Bitmaps.LevelForeground;
        protected NLSmartBitmap m_SightingImage = SCS900Bitmaps.SightingBackground;
        protected NLSmartBitmap m_TrunnionImage = SCS900Bitmaps.TrunnionBackground;
        protected NLSmartBitmap m_SightingImage1 = SCS900Bitmaps.SightingForeground;
        protected NLSmartBitmap m_TrunnionImage1 = SCS900Bitmaps.TrunnionForeground;
        protected NLSmartBitmap m_BallImage = SCS900Bitmaps.LevelBubbleGreen;
        protected NLSmartBitmap m_SightingBallImage = SCS900Bitmaps.LevelBubbleGreenSighting;
        protected NLSmartBitmap m_TrunnioningBallImage = SCS900Bitmaps.LevelBubbleGreenTrunnioning;
        protected NLSmartBitmap m_DrawingImage;
        protected System.Drawing.Rectangle m_PictureBoxRect;
        protected FixedGuiControlLayouts m_Layouts = new FixedGuiControlLayouts();

        public VGALevelControl()
        {
            // This call is required by the Win Form designer.
            InitializeComponent();
            trunnionControl.HasBorder = false;
            sightingControl.HasBorder = false;
            labelTrunnionControl.HasBorder = false;
            labelSightingControl.HasBorder = false;
            labelCompensatorStatus.HasBorder = false;

            // Set up the positional manager.
            m_Layouts.AddControl(trunnionControl, 50);
            m_Layouts.AddControl(sightingControl, 50);
            m_Layouts.AddControl(compensatorStatus, 50);
            m_Layouts.AddControl(laserPlummet, 50);
            m_Layouts.AddControl(labelTrunnionControl, 50);
            m_Layouts.AddControl(labelSightingControl, 50);
            m_Layouts.AddControl(labelCompensatorStatus, 100);

            // By default the mapping is to keep the relative positions
            // now add the fluid position information.
            if (BaseUIControlFactory.Portrait)
            {
                // Fixed positions and sizes only used in the portrait display mode.
                m_PictureBoxRect = new System.Drawing.Rectangle(pictureBox.Location.X,
                    pictureBox.Location.Y, pictureBox.Size.Width, pictureBox.Size.Height);

            }
            else
            {
                // In Landscape the picturebox slides up below the compensatorStatus Title.
                // All other controls remain in thier exact proportions.
                m_PictureBoxRect = new System.Drawing.Rectangle(pictureBox.Location.X,
                    labelCompensatorStatus.Bounds.Bottom + YMargin, pictureBox.Size.Width, pictureBox.Size.Height);

            }
            // The composite holds the main image, a 5-px gap and the sighting strip side by side,
            // with a 5-px gap and the trunnion strip below. DrawPicture uses the same offsets.
            m_DrawingImage = new NLSmartBitmap(m_Image.Width + m_SightingImage.Width + 5,
                m_Image.Height + m_TrunnionImage.Height + 5, "CleanImage");
        }

        protected override string GetDefaultAutomationName()
        {
 	        return null;	// No longer needed!
        }

        /// <summary>
        /// Refreshes the display of the control.
        /// </summary>
        public override void RefreshDisplay()
        {
            // redraw the picture.
            DrawPicture();
            // pictureBox is not registered with m_Layouts, so its bounds are set here from
            // m_PictureBoxRect after the layout refresh.
            m_Layouts.RefreshDisplay();
            // Fixed position and size for the picturebox.
            pictureBox.Location = new System.Drawing.Point(m_PictureBoxRect.Location.X,
                    m_PictureBoxRect.Location.Y);
            pictureBox.Size = m_PictureBoxRect.Size;
        }

        #region IGCLevelControl Members
        /// <summary>
        /// Gets the trunnion text control.
        /// </summary>
        /// <returns>The trunnion text control</returns>
        public IGCStaticTextControl GetTrunnionControl()
        {
            return trunnionControl;
        }
        public IGCStaticTextControl GetSightingControl()
        {
            return sightingControl;
        }

        /// <summary>
        /// Gets the trunnion label text control.
        /// </summary>
        /// <returns>The trunnion label text control</returns>
        public IGCStaticTextControl GetTrunnionLabelControl()
        {
            return labelTrunnionControl;
        }
        public IGCStaticTextControl GetSightingLabelControl()
        {
            return labelSightingControl;
        }

        public IGCStaticTextControl GetCompensatorStatusLabelControl()
        {
            return labelCompensatorStatus;
        }
        public IGCRadioButtonGroupControl GetCompensatorStatusControl()
        {
            return compensatorStatus;
        }
        public IGCComboBoxControl GetLaserPlummetControl()
        {
            return laserPlummet;
        }

        public double Sighting
        {
            get { return m_dSighting; }
        }
        public double Trunnion
        {
            get { return m_dTrunnion; }
        }
        #endregion

        private void pictureBox_Paint(object sender, PaintEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;

            // Clear the background in case of overlapping controls
            g.Clear(GUISettings.ControlBackgroundColor);

            // Paint shows only the cached composite that DrawPicture built. Nothing is computed
            // here.
            if (m_DrawingImage != null)
            {
                NLGraphics.DrawImage(e.Graphics, m_DrawingImage, 0, 0);
            }
        }

        #region DelegatingMethods
        /// <summary>
        /// Gets or sets the location of the control.
        /// </summary>
        Point IGCUIControl.Location { get { return base.Location; } set { base.Location = value; } }
        /// <summary>
        /// Gets or sets the size of the control.
        /// </summary>
        Size IGCUIControl.Size { get { return base.Size; } set { base.Size = value; } }
        /// <summary>
        /// Gets or sets the bounding rectangle of the control.
        /// </summary>
        Rectangle IGCUIControl.Bounds { get { return base.Bounds; } set { base.Bounds = value; } }
        /// <summary>
        /// Gets or sets the width of the control.
        /// </summary>
        int IGCUIControl.Width { get { return base.Width; } set { base.Width = value; } }
        /// <summary>
        /// Gets or sets the height of the control.
        /// </summary>
        int IGCUIControl.Height { get { return base.Height; } set { base.Height = value; } }
        /// <summary>
        /// Gets or sets the visible state of the control.
        /// </summary>
        bool IGCUIControl.Visible { get { return base.Visible; } set { base.Visible = value; } }
        /// <summary>
        /// Gets or sets the enabled state of the control.
        /// </summary>
        bool IGCUIControl.Enabled { get { return base.Enabled; } set { base.Enabled = value; } }
        /// <summary>
        /// Gets or sets the captured state of the control.  When the control
        /// is captured all input even if the control is not visible (in view)
        /// will go to the control.
        /// </summary>
        bool IGCUIControl.Capture { get { return base.Capture; } set { base.Capture = value; } }
        /// <summary>
        /// Gets or sets tab stop flag that defines if the tab key moves the input
        /// focus to this control.
        /// </summary>
        bool IGCUIControl.TabStop { get { return base.TabStop; } set { base.TabStop = value; } }
        /// <summary>
        /// Gets or sets the tab index for this control that defines the ordering
        /// of the tab keys moving the focus between the set of controls.
        /// </summary>
        int IGCUIControl.TabIndex { get { return base.TabIndex; } set { base.TabIndex = value; } }
        /// <summary>
        /// Gets the client rectangle for this control.
        /// </summary>
        Rectangle IGCUIControl.ClientRectangle { get { return base.ClientRectangle; } }
        /// <summary>
        /// Defines the event handler for painting events.
        /// </summary>
        event PaintEventHandler IGCUIControl.Paint { add { base.Paint += value; } remove { base.Paint -= value; } }
        /// <summary>
        /// Defines the event handler for mouse move events.
        /// </summary>
        event MouseEventHandler IGCUIControl.MouseMove { add { base.MouseMove += value; } remove { base.MouseMove -= value; } }
        /// <summary>
        /// Defines the event handler for mouse down events.
        /// </summary>
        event MouseEventHandler IGCUIControl.MouseDown { add { base.MouseDown += value; } remove { base.MouseDown -= value; } }
        /// <summary>
        /// Defines the event handler for mouse up events.
        /// </summary>
        event MouseEventHandler IGCUIControl.MouseUp { add { base.MouseUp += value; } remove { base.MouseUp -= value; } }
        /// <summary>
        /// Defines the event handler for keyboard down events.
        /// </summary>
        event KeyEventHandler IGCUIControl.KeyDown { add { base.KeyDown += value; } remove { base.KeyDown -= value; } }
        /// <summary>
        /// Defines the event handler for keyboard up events.
        /// </summary>
        event KeyEventHandler IGCUIControl.KeyUp { add { base.KeyUp += value; } remove { base.KeyUp -= value; } }
        #endregion

        public override bool ForEachChildControl(Func<VGAUIBaseControl, bool> action)
        {
            // The layout-managed controls are visited first, and the walk stops as soon as the
            // action returns true.
            if (m_Layouts.ForEachChildControl(action))
                return true;
            return base.ForEachChildControl(action);
        }
        #region TiltData Methods
        // The rectangle for the level ball has to be invalidated before its new location is computed
        // because the new location may be outside of the rectangles defined by the current m_ptPosition
        // and the previous m_ptDrawnPosition
        protected void InvalidateRectangles()
        {
            foreach (Rectangle rect in m_ListOfDrawnAreas)
                pictureBox.Invalidate(rect);
        }

        protected bool HasTiltData()
        {
            if (NLConstants.IsMissingValue(m_dTrunnion) || NLConstants.IsMissingValue(m_dSighting))
                return false;
            return true;
        }

        /// <summary>
        /// Computes new values for m_ptPosition based on the values for
        /// trunnion and sighting
        /// </summary>
        public void ComputeBallLocations()
        {
            // m_Image is set to null in Dispose, so this returns without work after disposal.
            if (null == m_Image)
                return;

            double dTrunnionTilt = NLMath.RAD2GON(m_dTrunnion);
            double dSighting = NLMath.RAD2GON(m_dSighting);
            // Limit the sighting so that it is never < -0.28
            dSighting = Math.Max(dSighting, -0.28);
            // Change the trunnionTilt from -0.28 to 0.28
            dTrunnionTilt = Math.Min(dTrunnionTilt, 0.28);
            dTrunnionTilt = Math.Max(dTrunnionTilt, -0.28);
            // Change the sighting from -0.28 to 0.28
            dSighting = Math.Min(dSighting, 0.28);
            // Fixed scaling factor for the offsets.
            double dScaleFactor = 52.5;
            // Compute an x and y offset from the center of the compensator picture.
            int nYOffset = (int)(dScaleFactor * (dSighting / RHO / MAX_DIV_2D));
            // The trunnion offset is negated, so a positive trunnion moves the bubble left. Both
            // offsets are truncated toward zero by the int cast.
            int nXOffset = (int)(dScaleFactor * ((-1.0 * (dTrunnionTilt / RHO)) / MAX_DIV_2D));
            // The end result is that m_ptPosition is always centered in the middle of the image
            // with a small bias.
            m_ptPosition.X = (int)(m_Image.Width / 2) + nXOffset;
            m_ptPosition.Y = (int)(m_Image.Height / 2) + nYOffset;
        }

        /// <summary>
        /// Draws the bubble.
        /// </summary>
        protected void DrawPicture()
        {
            // The rectangles from the previous draw are dropped here. SetTiltData invalidates them
            // before this call so that they still repaint.
            m_ListOfDrawnAreas.Clear();
            System.Drawing.Point pt = m_ptPosition;

            using (System.Drawing.Graphics grfx = m_DrawingImage.CreateGraphics())
            {
                // Clear the background in case of overlapping controls
                grfx.Clear(GUISettings.ControlBackgroundColor);

                int nWidth = m_Image.Width;
                int nHeight = m_Image.Height;

                // Draw the gray background.
                m_Image.DrawTransparent(grfx, 0, 0, System.Drawing.Color.Black, false);

                // Draw the foreground of the level.
                m_Image1.DrawTransparent(grfx, 0, 0, Color.Black, false);

                // Draw the background image from the right.
                m_SightingImage.DrawTransparent(grfx, m_Image.Width + 5, 0, Color.Black, false);

                // Draw the sighting background color picture.
                m_SightingImage1.DrawTransparent(grfx, m_Image.Width + 5, 0, Color.Black, false);

                // Draw the background image from the bottom.
                m_TrunnionImage.DrawTransparent(grfx, 0, m_Image.Height + 5, Color.Black, false);

                // Draw the trunnion background image.
                m_TrunnionImage1.DrawTransparent(grfx, 0, m_Image.Height + 5, Color.Black, false);

                //******************
                int nCenterX = m_Image.Width / 2;
                //******************

                // Do some calculation with vectors and vector magnitude.
                int nMagnitude = (int)Math.Round(Math.Sqrt((pt.X - nCenterX) * (pt.X - nCenterX) +
                    (pt.Y - nCenterX) * (pt.Y - nCenterX)));

                int nR = 90;
                // Both axes use nCenterX, half the image width, as the center. Example: offsets of
                // (64, 64) give a magnitude of round(90.5) = 91, which is past the 90-px radius,
                // so the bubble is pulled back onto the circle at the same angle.
                if (nMagnitude > nR) // if the magnitude is greater than the radius then the bubble is kept on the circle.
                {
                    double dTheta = NLMath.RobustAtan2(pt.Y - Convert.ToDouble(nCenterX), pt.X - Convert.ToDouble(nCenterX));
                    pt.X = Convert.ToInt32(Math.Round(nR * Math.Cos(dTheta)) + nCenterX);
                    pt.Y = Convert.ToInt32(Math.Round(nR * Math.Sin(dTheta)) + nCenterX);
                }

                //******************
                NLSmartBitmap img;

                if (HasTiltData())
                {
                    // Draw the green level bubble
                    img = SCS900Bitmaps.LevelBubbleGreen;

                    pt.X -= (img.Width) / 2;
                    pt.Y -= (img.Height) / 2;

                    // Each drawn area is padded by 5 px on every side so that invalidating it
                    // fully covers the bubble image.
                    m_ListOfDrawnAreas.Add(new System.Drawing.Rectangle(pt.X - 5, pt.Y - 5, img.Width + 10, img.Height + 10));
                    img.DrawTransparent(grfx, pt.X, pt.Y, Color.Black, false);

                    //******************
                    // **** Set up the sighting bubble.
                    img = m_SightingBallImage;
                    pt = m_ptPosition;
                    // The sighting bubble's center sits 3 px inside the right edge of the
                    // composite. Only its Y follows the tilt.
                    pt.X = m_DrawingImage.Width - (img.Width) / 2 - 3;   // Fixed location at the right edge.

                    int nY = pt.Y;
                    int nYBottomMargin = nHeight - (img.Height) / 2;
                    int nYTopMargin = (img.Height) / 2;

                    // Verify that the sighting bubble stays inside the edges of the sighting image.
                    if (nY > nYBottomMargin)
                        pt.Y = nYBottomMargin;
                    if (nY < nYTopMargin)
                        pt.Y = nYTopMargin;

                    // The center is converted to the top-left corner that DrawTransparent expects.
                    pt.X -= (img.Width) / 2;
                    pt.Y -= (img.Height) / 2;

                    m_ListOfDrawnAreas.Add(new System.Drawing.Rectangle(pt.X - 5, pt.Y - 5, img.Width + 10, img.Height + 10));
                    img.DrawTransparent(grfx, pt.X, pt.Y, Color.Black, false);

                    //******************
                    // **** Set up the trunnion bubble.
                    img = m_TrunnioningBallImage;
                    pt = m_ptPosition;
                    // The trunnion bubble's center sits 3 px above the bottom edge. Only its X
                    // follows the tilt, clamped to the main image's width below.
                    pt.Y = m_DrawingImage.Height - (img.Height) / 2 - 3;   // Fixed location at the bottom edge.

                    int nX = pt.X;
                    int nXRightMargin = nWidth - (img.Width) / 2;
                    int nXLeftMargin = (img.Width) / 2;

                    // Verify that the trunnion bubble stays inside the edges of the bubble area.
                    if (nX > nXRightMargin)
                        pt.X = nXRightMargin;
                    if (nX < nXLeftMargin)
                        pt.X = nXLeftMargin;

                    pt.X -= (img.Width) / 2;
                    pt.Y -= (img.Height) / 2;

                    m_ListOfDrawnAreas.Add(new System.Drawing.Rectangle(pt.X - 5, pt.Y - 5, img.Width + 10, img.Height + 10));
                    img.DrawTransparent(grfx, pt.X, pt.Y, Color.Black, false);
                }
            }
            m_ptDrawnPosition = m_ptPosition;
        }

        /// <summary>
        /// Sets the tilt data.
        /// </summary>
        /// <param name="trunnion">The trunnion.</param>
        /// <param name="sighting">The sighting.</param>
        public void SetTiltData(double trunnion, double sighting)
        {
            m_dTrunnion = trunnion;
            m_dSighting = sighting;

            // Compute the new position of the bubble.
            ComputeBallLocations();

            // Redraws only when the bubble moved. The old rectangles are invalidated before
            // DrawPicture clears and rebuilds the list, and the new ones after, so both the
            // vacated and the newly covered areas repaint.
            if (m_ptDrawnPosition != m_ptPosition)
            {
                // Invalidate the old areas, redraw the picture and then invalidate the new areas.
                InvalidateRectangles();
                DrawPicture();
                InvalidateRectangles();

                // Forces the invalidated areas to paint now rather than on the next idle paint.
                pictureBox.Update();
            }
        }
        #endregion
    }
}
