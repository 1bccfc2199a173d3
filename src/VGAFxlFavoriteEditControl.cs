/*
 * A Windows Forms control that shows a code list with Code and Name columns beside a favorites
 * list with a Code column. Left and right scroll buttons sit between the two lists, and up and
 * down buttons sit under the favorites list. The constructor sets up both lists and registers the
 * buttons and lists with two layout helpers. It also cuts one bitmap strip into eight icons for
 * the code list. RefreshDisplay resizes the control, then asks both helpers to reposition. Test
 * automation reaches each child through getters that return interfaces, and every IGCUIControl
 * member forwards to the base Control.
 */
namespace Brimeto.SCS900.UI.VGA
{
    using System;
    using System.ComponentModel;
    using System.Drawing; 
    using System.Windows.Forms;


    using Brimeto.SCS900.Testing.API;
    using Brimeto.SCS900.UI;
    using Brimeto.Notelib;
    using Brimeto.SCS900.Resources;

    using Brimeto.SCS900.Resources.Strings;

    public class VGAFxlFavoriteEditControl : VGAUIBaseControl, IGCUIControl, IGCFxlFavoriteEditControl
	{
        #region Protected Members 

        /// <summary>
        /// Captured in the constructor right after InitializeComponent, so it holds the designer
        /// size of 585 by 311. RefreshDisplay reads only its height.
        /// </summary>
        protected Size                  m_OriginalSize;

        #endregion

		#region Private Members 

		private System.ComponentModel.IContainer components;

        private VGAListViewControl      m_CodeListView;
        private VGAListViewControl      m_FavoriteListView;
        /// <summary>
        /// The buttons are internal rather than private, so other code in the same assembly can
        /// reach them directly as well as through the getters.
        /// </summary>
        internal VGAScrollButton        m_RightButton;
        internal VGAScrollButton        m_LeftButton;
		internal VGAScrollButton        m_UpButton;
		internal VGAScrollButton        m_DownButton;
        
        #endregion

		#region Automation Methods 

        protected override string GetDefaultAutomationName()
        {
            return null;
        }

        /// <summary>
        /// returns the code list view
        /// </summary>
        public IGCListViewControl       GetCodeListView()
        {
            return m_CodeListView;
        }

        /// <summary>
        /// Returns the favorite list view
        /// </summary>
        public IGCListViewControl       GetFavoriteListView()
        {
            return m_FavoriteListView;
        }

        /// <summary>
        /// The left button
        /// </summary>
        public IGCScrollButton          GetLeftButton()
        {
            return m_LeftButton;
        }

        /// <summary>
        /// The right button
        /// </summary>
        public IGCScrollButton          GetRightButton()
        {
            return m_RightButton;
        }

        /// <summary>
        /// The up button
        /// </summary>
        public IGCScrollButton          GetUpButton()
        {
            return m_UpButton;
        }

        /// <summary>
        /// The down button
        /// </summary>
        public IGCScrollButton          GetDownButton()
        {
            return m_DownButton;
        }


        #endregion

        #region Layout Members

        /// <summary>
        /// m_Layouts receives the four scroll buttons with no extra argument. m_GuiLayouts receives
        /// the two list views with a number each. RefreshDisplay refreshes both.
        /// </summary>
        protected FixedControlLayouts   m_Layouts = new FixedControlLayouts();
        protected FixedGuiControlLayouts m_GuiLayouts = new FixedGuiControlLayouts();

        #endregion

        #region Construction

        public VGAFxlFavoriteEditControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            
            // Save this size,  so the designer can reset it.
            m_OriginalSize = this.Size;

            // Set up the code and favorite list views
            m_CodeListView.ViewableItemCount = 8;
            // The code list shows eight rows and the favorites list six, which suits its shorter
            // designer height of 230 against 311.
            m_FavoriteListView.ViewableItemCount = 6;
            // Only the code list gets clickable headers and a Name column. The favorites list
            // shows just the Code column.
            m_CodeListView.ColumnHeaderStyle = ColumnHeaderStyle.Clickable;
            m_CodeListView.ShowColumnHeaders = true;
            m_CodeListView.AddColumn(SCS900Strings.Column_FXL_Code);
            m_CodeListView.AddColumn(SCS900Strings.Column_FXL_Name);
            m_FavoriteListView.ShowColumnHeaders = true;
            m_FavoriteListView.AddColumn(SCS900Strings.Column_FXL_Code);

			// The code list is registered with 50 and the favorites list with 35. Nothing here
			// defines these values, so check them against FixedGuiControlLayouts before changing
			// them.
			m_GuiLayouts.AddControl(m_CodeListView, 50);
            m_GuiLayouts.AddControl(m_FavoriteListView, 35);

            m_Layouts.AddControl(m_RightButton);
            m_Layouts.AddControl(m_LeftButton);
			m_Layouts.AddControl(m_UpButton);
			m_Layouts.AddControl(m_DownButton);

            // Wire Up Scroll Buttons
            m_RightButton.Direction = AngleButtonDirections.Left;
            m_RightButton.Shape     = AngleButtonShapes.Rounded;
            // All four buttons share the rounded shape and black colour. Only their Direction
            // values differ.
            m_RightButton.ButtonColor = Color.Black;
            m_LeftButton.Direction  = AngleButtonDirections.Right;
            m_LeftButton.Shape      = AngleButtonShapes.Rounded;
            m_LeftButton.ButtonColor = Color.Black;
			m_UpButton.Direction    = AngleButtonDirections.Up ;
			m_UpButton.Shape        = AngleButtonShapes.Rounded;
			m_UpButton.ButtonColor = Color.Black;
			m_DownButton.Direction  = AngleButtonDirections.Down;
			m_DownButton.Shape      = AngleButtonShapes.Rounded;
            m_DownButton.ButtonColor = Color.Black;

            // Slices the strip into icons whose image-list index follows the order in which they
            // are added, index 0 through 7.
            ImageList il;
            { // Add Icons for the list
                il = new System.Windows.Forms.ImageList();
                // The picture is resized to 400 by 25 so that it divides exactly into eight tiles
                // of 50 by 25. Tile i starts at x = i × 50; for example, the fourth tile (index 3)
                // covers x 150 to 199.
                NLSmartBitmap Strips = NLGraphics.ResizePicture(SCS900Bitmaps.fxl_ListImg, new Size(400, 25), true);
                // ImageSize must be set before slicing, because every rectangle below takes its
                // width and height from it.
                il.ImageSize = new Size(50, 25);

                // 1, 0
                Strips.GetRegion(new Rectangle(0 * il.ImageSize.Width, 0, il.ImageSize.Width, il.ImageSize.Height)).AddToImageList(il);

                // 2, 0
                Strips.GetRegion(new Rectangle(1 * il.ImageSize.Width, 0, il.ImageSize.Width, il.ImageSize.Height)).AddToImageList(il);
                // 3, 0
                Strips.GetRegion(new Rectangle(2 * il.ImageSize.Width, 0, il.ImageSize.Width, il.ImageSize.Height)).AddToImageList(il);
                // 4, 0
                Strips.GetRegion(new Rectangle(3 * il.ImageSize.Width, 0, il.ImageSize.Width, il.ImageSize.Height)).AddToImageList(il);
                // 5, 0
                Strips.GetRegion(new Rectangle(4 * il.ImageSize.Width, 0, il.ImageSize.Width, il.ImageSize.Height)).AddToImageList(il);
                // 6, 0
                Strips.GetRegion(new Rectangle(5 * il.ImageSize.Width, 0, il.ImageSize.Width, il.ImageSize.Height)).AddToImageList(il);
                // 7, 0
                Strips.GetRegion(new Rectangle(6 * il.ImageSize.Width, 0, il.ImageSize.Width, il.ImageSize.Height)).AddToImageList(il);
                // 8, 0
                Strips.GetRegion(new Rectangle(7 * il.ImageSize.Width, 0, il.ImageSize.Width, il.ImageSize.Height)).AddToImageList(il);

                // The resized strip is disposed only after all eight regions have been added to
                // the image list.
                Strips.Dispose();
                
                // Only the code list gets icons. The favorites list has no ImageList assigned
                // here.
                m_CodeListView.ImageList = il;
            }

        }


        #endregion

		#region Top Level Setup 

        public override void RefreshDisplay() 
		{
			// Height goes back to the designer height of 311, and width is set to the MaximumSize
			// width. The size is set before the layouts refresh, so they run against the new
			// dimensions.
			Height = m_OriginalSize.Height;
            Size maximumSize = MaximumSize;
            Width = maximumSize.Width; 
			
			m_Layouts.RefreshDisplay();
            m_GuiLayouts.RefreshDisplay();
			return;
		}


        /// <summary>
        /// Visits children in Controls order, which follows the Add calls in InitializeComponent:
        /// down, up, left, right, favorites, code. Children that are not VGAUIBaseControl or are
        /// hidden are skipped. The first action that returns true stops the walk and returns true;
        /// if none does, the base implementation runs.
        /// </summary>
        public override bool ForEachChildControl(Func<VGAUIBaseControl, bool> action)
        {
            foreach (Control control in Controls)
            {
                VGAUIBaseControl me = control as VGAUIBaseControl;

                if (me == null) continue;
                if (!me.Visible) continue;
                if (action(control as VGAUIBaseControl)) return true;
            }

            return base.ForEachChildControl(action);
        }
        
		#endregion 

        #region IDisposable Members

		/// <summary>
		/// The components container is disposed only on an explicit dispose. base.Dispose runs in
		/// both cases, so it releases the child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
                }
			}
            
            base.Dispose( disposing );

		}
		
        #endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows.Forms Designer support.
		/// Do not change the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_CodeListView = new Brimeto.SCS900.UI.VGA.VGAListViewControl();
            this.m_FavoriteListView = new Brimeto.SCS900.UI.VGA.VGAListViewControl();
            this.m_RightButton = new Brimeto.SCS900.UI.VGA.VGAScrollButton();
            this.m_LeftButton = new Brimeto.SCS900.UI.VGA.VGAScrollButton();
            this.m_UpButton = new Brimeto.SCS900.UI.VGA.VGAScrollButton();
            this.m_DownButton = new Brimeto.SCS900.UI.VGA.VGAScrollButton();
            this.SuspendLayout();
            // 
            // m_CodeListView
            // 
            this.m_CodeListView.Location = new System.Drawing.Point(0, 0);
            this.m_CodeListView.Name = "m_CodeListView";
            this.m_CodeListView.Size = new System.Drawing.Size(360, 311);
            this.m_CodeListView.TabIndex = 21;
            // 
            // m_FavoriteListView
            // 
            this.m_FavoriteListView.Location = new System.Drawing.Point(412, 0);
            this.m_FavoriteListView.Name = "m_FavoriteListView";
            this.m_FavoriteListView.Size = new System.Drawing.Size(170, 230);
            this.m_FavoriteListView.TabIndex = 22;
            // 
            // m_RightButton
            // 
            this.m_RightButton.Location = new System.Drawing.Point(366, 29);
            this.m_RightButton.Name = "m_RightButton";
            this.m_RightButton.Size = new System.Drawing.Size(40, 86);
            this.m_RightButton.TabIndex = 25;
            // 
            // m_LeftButton
            // 
            this.m_LeftButton.Location = new System.Drawing.Point(366, 135);
            this.m_LeftButton.Name = "m_LeftButton";
            this.m_LeftButton.Size = new System.Drawing.Size(40, 86);
            this.m_LeftButton.TabIndex = 26;
            // 
            // m_UpButton
            // 
            this.m_UpButton.Location = new System.Drawing.Point(424, 271);
            this.m_UpButton.Name = "m_UpButton";
            this.m_UpButton.Size = new System.Drawing.Size(68, 40);
            this.m_UpButton.TabIndex = 27;
            // 
            // m_DownButton
            // 
            this.m_DownButton.Location = new System.Drawing.Point(498, 271);
            this.m_DownButton.Name = "m_DownButton";
            this.m_DownButton.Size = new System.Drawing.Size(68, 40);
            this.m_DownButton.TabIndex = 28;
            // 
            // VGAFxlFavoriteEditControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = GUISettings.ControlBackgroundColor;
            this.Controls.Add(this.m_DownButton);
            this.Controls.Add(this.m_UpButton);
            this.Controls.Add(this.m_LeftButton);
            this.Controls.Add(this.m_RightButton);
            this.Controls.Add(this.m_FavoriteListView);
            this.Controls.Add(this.m_CodeListView);
            this.Name = "VGAFxlFavoriteEditControl";
            this.Size = new System.Drawing.Size(585, 311);
            this.ResumeLayout(false);

		}
		#endregion

        #region IGCUIControl Members

        /// <summary>
        /// The explicit IGCUIControl members pass each get and set straight to the inherited
        /// Control member. Code holding the interface therefore sees and changes the same state as
        /// the control itself.
        /// </summary>
        Point IGCUIControl.Location
        {
            get { return base.Location; }
            set { base.Location = value; }
        }

        Size IGCUIControl.Size
        {
            get { return base.Size; }
            set { base.Size = value; }
        }

        Rectangle IGCUIControl.Bounds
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

        /// <summary>
        /// ClientRectangle is read-only on the interface, matching Control.
        /// </summary>
        Rectangle IGCUIControl.ClientRectangle
        {
            get { return base.ClientRectangle; }
        }

        /// <summary>
        /// The add and remove accessors attach handlers to the control's own events. A handler
        /// added through the interface fires exactly as one added directly, and must be removed the
        /// same way.
        /// </summary>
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

        #endregion
    }
}
