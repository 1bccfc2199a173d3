using System;
#if XML_UCS
#else
#endif
using System.Drawing;
using System.Windows.Forms;
using Brimeto.SCS900.Data;

using Brimeto.SCS900.UI;
using Brimeto.SCS900.Map;

namespace Brimeto.SCS900.UI.VGA
{
    public partial class VGAMapButtons : VGAUIBaseControl
    {
        private bool m_bHidingSwitchView = false;
        public bool HasZoomToHereButton { get; private set; }
        public bool HasXSectionButton { get; private set; }
        public bool HasVProfileButton { get; private set; }
        
        protected override string GetDefaultAutomationName()
        {
            return null;
        }

        static VGAMapButtons()
        {
        }


        public VGAMapButtons(bool bHasZoomToHereButton, bool bHasXSectionButton, bool bHasVProfileButton)
        {
            HasZoomToHereButton = bHasZoomToHereButton;
            HasXSectionButton = bHasXSectionButton;
            HasVProfileButton = bHasVProfileButton;
            InitializeComponent();
            AdjustLayout();
            m_bAllControlsVisible = true;
            m_RectangleIsSet = false;
            foreach (Control control in this.Controls)
            {
                control.MouseUp += new MouseEventHandler(VGAMapButtons_MouseUp);
            }
        }

        void VGAMapButtons_MouseUp(object sender, MouseEventArgs e)
        {
        }

        public VGAMapButtons()
        {
            HasZoomToHereButton = true;
            HasXSectionButton = true;
            HasVProfileButton = false;
            InitializeComponent();
            AdjustLayout();
        }

        /// <summary>
        /// Trick to dynamically change layout of the control to accommodate both landscape 
        /// and portrait modes, while at the same time support the designer created 
        /// layout.
        /// </summary>
        private void AdjustLayout()
        {
            if (BaseUIControlFactory.Portrait)
            {
                ArrangeForLandscape();
            }
            else
            {
                ArrangeForPortrait();
            }
        }

        void ArrangeForLandscape()
        {
            int w = 0, h = 0;
            bool bTabStop = true;
            foreach (Control control in Controls)
            {
                if (control is VGABitmapButton)
                {
                    var button = control as VGABitmapButton;
                    if (button == this.buttonXSection)
                    {
                        if (!this.buttonXSection.Visible || m_bHidingSwitchView)
                        {
                            continue;
                        }
                    }

                    if (control == this.buttonBlank2)
                    {
                        if (!ShowSwitchButton || m_bHidingSwitchView)
                        {
                            this.buttonBlank2.Visible = true;
                        }
                        else
                        {
                            this.buttonBlank2.Visible = false;
                            continue;
                        }
                    }
                    //
                    // use the larger value to get the landscape larger height
                    //
                    
                    button.Size = new Size(button.Image.Size.Width, button.Image.Size.Height);
                    if (h < button.Height)
                    {
                        h = button.Height;
                    }
                    button.Location = new Point(w, 0);

                    w += button.Width;

                    button.HasBorder = false;                    

                    button.HasBottomDivider = false;
                    button.HasLeftDivider = !bTabStop;
                    button.HasTopDivider = false;

                    button.HasRightDivider = (button != Controls[Controls.Count - 1]);
                    bTabStop = false;
                }
            }
            w += 2;
            if (w > BaseUIControlFactory.MaxToolbarWidth)
            {
                //
                // the VGA UI controls' widths cannot exceed the width of the largest VGA display size
                //
                w = BaseUIControlFactory.MaxToolbarWidth;
            }
            TabStop = bTabStop;
            Size = new Size(w, h);
        }

        void ArrangeForPortrait()
        {
            int w = 0, h = 0;
            TabStop = false;
            VGABitmapButton prevButton = null;
            VGABitmapButton lastButton = null;
            foreach(Control control in Controls)
            {
                if (control is VGABitmapButton)
                {
                    var button = control as VGABitmapButton;
                    if (button == this.buttonXSection)
                    {
                        if (!this.buttonXSection.Visible || m_bHidingSwitchView)
                        {
                            continue;
                        }
                    }

                    if (control == this.buttonBlank2 || control == this.buttonBlank1)
                    {
                        control.Visible = false;
                    }
                    else
                    {
                        if (prevButton != null)
                        {
                            prevButton.HasBottomDivider = true;
                        }

                        //
                        // use the larger value to get the portrait larger width
                        //
                        button.Size = new Size(button.Image.Size.Width, button.Image.Size.Height);
                        if (w < button.Width)
                        {
                            w = button.Width;
                        }
                        button.Location = new Point(0, h);
                        h += (button.Height - BaseUIControlFactory.ToolbarHeightAdjustment);
                        button.HasBottomDivider = false;
                        button.HasTopDivider = false;
                        button.HasBorder = false;
                        if (lastButton == null)
                        {
                            lastButton = button;
                        }
                        prevButton = button;
                    }
                }
            }
            if (lastButton != null)
            {
                lastButton.HasTopDivider = false;
            }
            h += 2;
            if (h > BaseUIControlFactory.MaxToolbarHeight)
            {
                h = BaseUIControlFactory.MaxToolbarHeight;
            }
            Size = new Size(w, h);
            DumpItemInfo();
        }

        void DumpItemInfo()
        {
        }

        #region Button event handlers

        private void ButtonZoomWindow_Click(object sender, EventArgs e)
        {
            bool bHasFocus = this.buttonZoomWindow.Focus();
            if (MapButtonClicked != null)
            {
                MapButtonClicked(MapButtonAction.zoom_window);
            }
        }

        private void ButtonZoomIn_Click(object sender, EventArgs e)
        {
            bool bHasFocus = this.buttonZoomIn.Focus();
            if (MapButtonClicked != null)
            {
                MapButtonClicked(MapButtonAction.zoom_in);
            }
        }

        private void ButtonZoomOut_Click(object sender, EventArgs e)
        {
            bool bHasFocus = this.buttonZoomOut.Focus();
            if (MapButtonClicked != null)
            {
                MapButtonClicked(MapButtonAction.zoom_out);
            }
        }

        private void ButtonZoomAll_Click(object sender, EventArgs e)
        {
            bool bHasFocus = this.buttonZoomAll.Focus();
            if (MapButtonClicked != null)
            {
                MapButtonClicked(MapButtonAction.zoom_all);
            }
        }

        private void ButtonZoomHere_Click(object sender, EventArgs e)
        {
            bool bHasFocus = this.buttonZoomHere.Focus();
            if (MapButtonClicked != null)
            {
                MapButtonClicked(MapButtonAction.zoom_here);
            }
        }

        private void ButtonZoomSetting_Click(object sender, EventArgs e)
        {
            bool bHasFocus = this.buttonZoomSetting.Focus();
            if (MapButtonClicked != null)
            {
                MapButtonClicked(MapButtonAction.zoom_setting);
            }
        }


        private void ButtonXSection_Click(object sender, EventArgs e)
        {
            bool bFirstView;
            bool bHasFocus = this.buttonXSection.Focus();
            if ( MapButtonClicked != null )
            { 
                //
                // view will be switched only if the operation in the client succeeded
                //
                bFirstView = this.buttonXSection.IsFirstView();
                if ( MapButtonClicked(MapButtonAction.x_section ) )
                {
                    if ( bFirstView == this.buttonXSection.IsFirstView() )
                    {
                        this.buttonXSection.SwitchView();
                    }
                }
            }
        }

        private void ButtonVProfile_Click(object sender, EventArgs e)
        {
            bool bFirstView;
            bool bHasFocus = this.buttonVProfile.Focus();
            if (MapButtonClicked != null)
            {
                //
                // view will be switched only if the operation in the client succeeded
                //
                bFirstView = this.buttonVProfile.IsFirstView();
                if (MapButtonClicked(MapButtonAction.v_profile))
                {
                    if (bFirstView == this.buttonVProfile.IsFirstView())
                    {
                        this.buttonVProfile.SwitchView();
                    }
                }
            }
        }
        #endregion



        public bool HideMapButtons
        {
            get
            {
                foreach (Control control in Controls)
                {
                    if (control is VGABitmapButton)
                    {
                        return control.Visible;
                    }
                }
                return Controls[0].Visible;
            }

            set
            {
                foreach (Control control in Controls)
                {
                    VGABitmapButton button = control as VGABitmapButton;
                    if (button != null)
                    {
                        button = control as VGABitmapButton;
                        if (button != this.buttonXSection)
                        {
                            button.Visible = value;
                        }
                    }
                }
                if (value == false)
                {
                    //
                    // existing map button bounds for later restoration
                    //
                    m_vgaMapButtonsRectangle = new Rectangle(Left,Top,Width,Height);
                    m_RectangleIsSet = true;
                    if ( HasXSectionButton )
                    {
                        if ( this.buttonXSection.Visible )
                        {
                            Location = Parent.PointToClient(this.PointToScreen(this.buttonXSection.Location));
                            //
                            // adjust width of containing control
                            //
                            Width = this.buttonXSection.Width;
                            //
                            // adjust height of containing control
                            //
                            int h;
                            Point p;
                            h = this.buttonXSection.Height;
                            p = this.buttonXSection.Location;
                            if ( (h + p.Y) > Height )
                            {
                                h = Height - p.Y;
                            }
                            Height = h;
                            m_bAllControlsVisible = false;
                            buttonXSection.Location = new Point(0,0);
                            return;
                        }
                    }
                    Visible = value;
                }
                else
                {
                    if ( m_bAllControlsVisible )
                    {
                        //
                        // if all of the buttons are visible then
                        // the map buttons are not currently hidden
                        // and we are just changing their visibility
                        //
                        // no need to rearrange controls or restore rect
                        //
                        Visible = value;
                        return;
                    }
                    //
                    // restore rect.
                    //
                    if (m_RectangleIsSet)
                    {
                        Location = m_vgaMapButtonsRectangle.Location;
                        Width = m_vgaMapButtonsRectangle.Width;
                        Height = m_vgaMapButtonsRectangle.Height;
                    }
                    AdjustLayout();
                    m_bAllControlsVisible = true;
                    Visible = value;
                }
            }
        }

        public VGASwitchViewButton SwitchButton
        {
            get
            {
                if ( HasVProfileButton )
                {
                    return this.buttonVProfile;
                }
                else
                {
                    return this.buttonXSection;
                }
            }
        }

        public bool ShowSwitchButton
        {
            get
            {
                return SwitchButton != null && SwitchButton.Visible;
            }

            set
            {
                if (value)
                {
                    if (SwitchButton != null)
                    {
                        SwitchButton.Visible = value;
                    }
                    AdjustLayout();
                    return;
                }

                m_bHidingSwitchView = true;
                AdjustLayout();
                m_bHidingSwitchView = false;
                if (SwitchButton != null)
                {
                    SwitchButton.Visible = value;
                }
            }
        }

        #region MapButtonClient methods
        //
        // called when a new map is loaded asynchronously
        //
        public void RefreshOnNewMap(IGCMapFrame mapFrame)
        {
            if (mapFrame.IsZoomRect)
            {
                buttonZoomWindow.Pressed = true;
            }
            else
            {
                buttonZoomWindow.Pressed = false;
            }
        }
        #endregion

        public override bool ForEachChildControl(Func<VGAUIBaseControl, bool> action)
        {
            foreach (Control control in Controls)
            {
                VGABitmapButton childControl = control as VGABitmapButton;
                if (childControl != null)
                {
                    if (action(childControl))
                        return true;
                }
            }
            return base.ForEachChildControl(action);
        }



    }
}
