using System;
using System.ComponentModel;
using System.Windows.Forms;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// A track bar control for the VGA user interface.
	/// </summary>
	public class VGATrackBar : Brimeto.SCS900.UI.VGA.VGAUIBaseControl, IGCTrackBar
	{
        #region Implementation of the IGCTrackBar Interface
        /// <summary>
        /// See <see cref="IGCTrackBar.LargeChange">IGCTrackBar.LargeChange</see>.
        /// </summary>
        public int LargeChange
        {
            get { return m_trackBar.LargeChange; }
            // The inner TrackBar throws ArgumentOutOfRangeException for a negative change value.
            set { m_trackBar.LargeChange = value; }
        }

        /// <summary>
        /// See <see cref="IGCTrackBar.Maximum">IGCTrackBar.Maximum</see>.
        /// </summary>
        public int Maximum
        {
            get { return m_trackBar.Maximum; }
            // Setting Maximum below Minimum lowers Minimum to match, and Value is pulled into the
            // new range; no exception is raised.
            set { m_trackBar.Maximum = value; }
        }

        /// <summary>
        /// See <see cref="IGCTrackBar.Minimum">IGCTrackBar.Minimum</see>.
        /// </summary>
        public int Minimum
        {
            get { return m_trackBar.Minimum; }
            // Setting Minimum above Maximum raises Maximum to match, and Value is pulled into the
            // new range.
            set { m_trackBar.Minimum = value; }
        }

        /// <summary>
        /// See <see cref="IGCTrackBar.Orientation">IGCTrackBar.Orientation</see>.
        /// </summary>
        public Orientation Orientation
        {
            get { return m_trackBar.Orientation; }
            set { m_trackBar.Orientation = value; }
        }

        /// <summary>
        /// See <see cref="IGCTrackBar.SmallChange">IGCTrackBar.SmallChange</see>.
        /// </summary>
        public int SmallChange
        {
            get { return m_trackBar.SmallChange; }
            set { m_trackBar.SmallChange = value; }
        }

        /// <summary>
        /// See <see cref="IGCTrackBar.TickFrequency">IGCTrackBar.TickFrequency</see>.
        /// </summary>
        public int TickFrequency
        {
            get { return m_trackBar.TickFrequency; }
            set { m_trackBar.TickFrequency = value; }
        }

        /// <summary>
        /// See <see cref="IGCTrackBar.TickStyle">IGCTrackBar.TickStyle</see>.
        /// </summary>
        public TickStyle TickStyle
        {
            get { return m_trackBar.TickStyle; }
            set { m_trackBar.TickStyle = value; }
        }

        /// <summary>
        /// See <see cref="IGCTrackBar.Value">IGCTrackBar.Value</see>.
        /// </summary>
        public int Value
        {
            get { return m_trackBar.Value; }
            // Throws ArgumentOutOfRangeException outside Minimum..Maximum, so set the range before
            // the value.
            set { m_trackBar.Value = value; }
        }

        /// <summary>
        /// See <see cref="IGCTrackBar.ValueChanged">IGCTrackBar.ValueChanged</see>.
        /// </summary>
        public event EventHandler ValueChanged
        {
            // Handlers attach to the inner TrackBar, so the sender they receive is that TrackBar,
            // not this control.
            add { m_trackBar.ValueChanged += value; }
            remove { m_trackBar.ValueChanged -= value; }
        }

	    #endregion

        #region Private Implementation
	    /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The UI Track Bar control.
        /// </summary>
        private System.Windows.Forms.TrackBar m_trackBar;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            
			base.Dispose( disposing );
        }


        /// <remarks>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </remarks>
        private void InitializeComponent()
        {
            this.m_trackBar = new System.Windows.Forms.TrackBar();
            this.SuspendLayout();
            // 
            // m_trackBar
            // 
            this.m_trackBar.Dock = DockStyle.Fill;
            this.m_trackBar.Location = new System.Drawing.Point(0, 0);
            this.m_trackBar.Name = "SCS900TrackBar";
            this.m_trackBar.Size = new System.Drawing.Size(119, 119);
            this.m_trackBar.TabIndex = 0;
            // 
            // UIControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Controls.Add(this.m_trackBar);
            this.Name = "UIControl";
            this.Size = new System.Drawing.Size(119, 119);
            this.ResumeLayout(false);
        }
        #endregion        
        #region Testing Support

        protected override string GetDefaultAutomationName()
        {
            // With no default name, AutomationName and AutomationID stay null unless one of them
            // or LabeledBy is set, so automation cannot find this control by name otherwise.
            return null;
        }

        #endregion  //  Testing Support

        #region Overrides of VGAUIBaseControl
        /// <summary>
        /// Perform a display refresh.
        /// </summary>
        public override void RefreshDisplay()
        {          
        }       
        #endregion
        
		
#region constructors
		public VGATrackBar()
		{			
			// The base constructor has already turned on double buffering and set gestures when
			// InitializeComponent adds the docked TrackBar.
			InitializeComponent();

		}
#endregion

		#region Overrides of UIControl

		/// <summary>
		/// Gets or sets the location of the control.
		/// </summary>
		System.Drawing.Point IGCUIControl.Location
		{
			// These re-implement IGCUIControl the same way the base class does and act on the
			// outer control, not on m_trackBar.
			get					{ return base.Location; }
			set					{ base.Location = value; }
		}

		/// <summary>
		/// Gets or sets the size of the control.
		/// </summary>
		System.Drawing.Size IGCUIControl.Size
		{
			get					{ return base.Size; }
			set					{ base.Size = value; }
		}

		/// <summary>
		/// Gets or sets the bounds of the control.
		/// </summary>
		System.Drawing.Rectangle IGCUIControl.Bounds
		{
			get					{ return base.Bounds; }
			set					{ base.Bounds = value; }
		}

		/// <summary>
		/// Gets or sets the width of the control, in pixels.
		/// </summary>
		int IGCUIControl.Width
		{
			get					{ return base.Width; }
			set					{ base.Width = value; }
		}

		/// <summary>
		/// Gets or sets the height of the control, in pixels.
		/// </summary>
		int IGCUIControl.Height
		{
			get					{ return base.Height; }
			set					{ base.Height = value; }
		}

		/// <summary>
		/// Gets or sets whether the control is visible.
		/// </summary>
		bool IGCUIControl.Visible
		{
			get					{ return base.Visible; }
			set					{ base.Visible = value; }
		}

		/// <summary>
		/// Gets or sets whether the control is enabled.
		/// </summary>
		bool IGCUIControl.Enabled
		{
			get					{ return base.Enabled; }
			set					{ base.Enabled = value; }
		}
		
		/// <summary>
		/// Gets or sets whether the control transaction is captured by this control.
		/// </summary>
		bool IGCUIControl.Capture
		{
			get					{ return base.Capture; }
			set					{ base.Capture = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the tab key may select this control.
		/// </summary>
		bool IGCUIControl.TabStop
		{
			get					{ return base.TabStop; }
			set					{ base.TabStop = value; }
		}

		/// <summary>
		/// Gets or sets the order index in the tab rotation.
		/// </summary>
		int IGCUIControl.TabIndex
		{
			get					{ return base.TabIndex; }
			set					{ base.TabIndex = value; }
		}
        
		/// <summary>
		/// Gets the client area of the control.
		/// </summary>
		System.Drawing.Rectangle IGCUIControl.ClientRectangle
        {
            get { return base.ClientRectangle; }
        }
        
		/// <summary>
		/// Occurs when repainting the control is required.
		/// </summary>
		event System.Windows.Forms.PaintEventHandler IGCUIControl.Paint
		{
			// Pointer and key events here belong to the outer control; since m_trackBar fills it,
			// input over the slider is raised on the inner TrackBar and does not reach these
			// handlers.
			add						{ base.Paint += value; }
			remove					{ base.Paint -= value; }
		}

		/// <summary>
		/// Occurs when the Mouse pointer moves over the control.
		/// </summary>
		event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseMove
		{
			add						{ base.MouseMove += value; }
			remove					{ base.MouseMove -= value; }
		}

		/// <summary>
		/// Occurs when the Mouse button is pressed while the pointer is over the control.
		/// </summary>
		event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseDown
		{
			add						{ base.MouseDown += value; }
			remove					{ base.MouseDown -= value; }
		}

		///<summary>
		///Occurs when the mouse button is released while pointer is over the control.
		///</summary>
		event System.Windows.Forms.MouseEventHandler IGCUIControl.MouseUp
		{
			add						{ base.MouseUp += value; }
			remove					{ base.MouseUp -= value; }
		}


		/// <summary>
		/// Occurs when a key is pressed down while the control has focus.
		/// </summary>
		event System.Windows.Forms.KeyEventHandler IGCUIControl.KeyDown
		{
			add						{ base.KeyDown += value; }
			remove					{ base.KeyDown -= value; }
		}

		/// <summary>
		/// Occurs when a key is released while the control has focus.
		/// </summary>
		event System.Windows.Forms.KeyEventHandler IGCUIControl.KeyUp
		{
			add						{ base.KeyUp += value; }
			remove					{ base.KeyUp -= value; }
		}
		#endregion		// Implementation of UIControl		
	}

}
