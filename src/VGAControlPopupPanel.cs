using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.SCS900.Resources.Strings;
using Brimeto.SCS900.Resources;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
    #region VGA Control Popup Panel

    /// <summary>
    /// A user control that can get popped up onto the vertical workflow template.
    /// This control sits on the parent and keeps a copy of the parent's background
    /// while it is displayed, and releases the bitmap when it is hidden.
    /// </summary>
    public abstract class VGAControlPopupPanel : VGAUIBaseControl
    {
        /// <summary>
        /// Event text sent to the test harness when a drop-down list pops up (it is closed by selecting an item).
        /// </summary>
        public const string EL_EVENT_KEY_ClosePopupSelectDropDownItem = "ClosePopupSelectDropDownItem";

        #region Member Variables

        private IContainer components;
        protected Panel panel;
        private NLSmartBitmap m_Background;
        protected Control m_parentDialog;

        private EventHandler m_dialogClosedHandler;


        //-----
        // Indicates that the control needs to be manually reset, as opposed to resetting when the background is clicked.
        private bool m_bNeedManualReset;

        // Flag indicating the popup is being shown.
        private bool m_bIsShowingPopup;

        #endregion

        #region Language Changed - Popup specific language changed, when the language changes the popup has a chance to refresh its data

        /// <summary>
        /// Subclasses reload their language-dependent data here. It is attached to the third pass
        /// of the language change.
        /// </summary>
        protected abstract void PopupDisplayLanguageChanged(object sender, ILanguageChangedArgs args);

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // remove our language changed handler
                MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass3 -= PopupDisplayLanguageChanged;
            }

            // This runs outside the disposing check, so the captured bitmap is released on the
            // finalizer path as well. The setter disposes it.
            Background = null;

            base.Dispose( disposing );
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel = new System.Windows.Forms.Panel();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel.Location = new System.Drawing.Point(51, 50);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(435, 200);
            // 
            // VGAControlPopupPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel);
			this.Name = "VGAControlPopupPanel";
			this.Size = new System.Drawing.Size(543, 300);
            this.panel.ResumeLayout(false);
			this.ResumeLayout(false);
        }
		#endregion


        #region Constructor

        /// <summary>
        /// Constructor to initialize the control.
        /// </summary>
        public VGAControlPopupPanel()
        {
            InitializeComponent();

            // Default the two bool values
            NeedManualReset = false;
            IsShowingPopup = false;

            // Clear any reference to the dialog parent
            m_parentDialog = null;

            // The panel subscribes to the shared language controller. Only Dispose(true)
            // unsubscribes it again.
            MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass3 += PopupDisplayLanguageChanged;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Assigning a new value disposes the previous bitmap. A bitmap handed in belongs to the
        /// panel from then on.
        /// </summary>
        public NLSmartBitmap Background
        {
            get
            {
                return m_Background;
            }
            set
            {
                if (m_Background != null)
                {
                    m_Background.Dispose();
                    m_Background = null;
                }

                m_Background = value;
            }
        }

        /// <summary>
        /// Identifier to control whether the user must click the panel
        /// to reset the popup.
        /// </summary>
        public bool NeedManualReset
        {
            get
            {
                return m_bNeedManualReset;
            }
            set
            {
                m_bNeedManualReset = value;
            }
        }

        /// <summary>
        /// Identifier to know when a dialog has intercepted the PopupPanel.
        /// </summary>
        public bool IsShowingPopup
        {
            get
            {
                return m_bIsShowingPopup;
            }
            set
            {
                m_bIsShowingPopup = value;
            }
        }

        #endregion

        #region Events

        internal event EventHandler PopupClosed
        {
           // Synchronized locks on the instance, so concurrent add and remove calls cannot lose a
           // handler.
           [System.Runtime.CompilerServices.MethodImpl(
               System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_dialogClosedHandler += value; }

           [System.Runtime.CompilerServices.MethodImpl(
               System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_dialogClosedHandler -= value; }
        }

        #endregion

        #region Showing and Hiding the Popup Panel

        /// <summary>
        /// This method draws the popup in the parent and saves the background in a bitmap.
        /// </summary>
        /// <param name="parent">The control to show the popup on</param>
        /// <param name="eventText">The event which triggered the popup to be displayed</param>
        public virtual void ShowPopup(Control parent, NLSmartString eventText)
        {
            // Erase any existing background image - shouldn't ever happen
            if (Background != null)
            {
                // dispose and clear the old one
                Background.Dispose();
                Background = null;
            }

            // Backing up logic
            Background = VGAOpaqueDialogHelper.ControlAsBackgroundBitmap(parent, false);

            // Preserve our display size and location, if we don't do this we may be dealing with a popup that's gone to 50,50
            Size = new Size(BaseUIControlFactory.ScreenWidth, BaseUIControlFactory.ScreenHeight);
            // Covering the whole screen from the origin lets the background captured from the
            // parent, drawn at 0,0, line up with what lies beneath. The size is set before
            // RefreshDisplay so the layout uses it.
            Location = new Point(0, 0);

            RefreshDisplay();

            // Only assign the panel to the parent if it hasn't already been done.
            if (!IsShowingPopup)
            {
                // A repeated ShowPopup only re-captures the background and refreshes.
                // m_parentDialog keeps the first parent, and the panel is not added a second time.
                IsShowingPopup = true;

                m_parentDialog = parent;

                AssignPopupToParent();
            }

            this.BringToFront();

            // Take the focus so that the status bar does not regain it.
            this.Focus();

            // No test notification is sent when there is no event text.
            if (eventText != null)
            {
                // The US English text keeps the test notification the same in every display
                // language.
                MainUIClass.theTestManager.SendEventPopupDisplayed(eventText.ToUSEnglish());
            }
        }

        /// <summary>
        /// Place the popoup panel on top of the workflow's message pane
        /// </summary>
        protected void AssignPopupToParent()
        {
            //There can be a problem on smaller screens where the keypad will overlay
            //the message pane and allow the dialog to be displayed under the keypad.
            //The SetControlPopup method will force the correct layout
            if (m_parentDialog is VGABaseForm)
                ((VGABaseForm)m_parentDialog).SetControlPopup(this);
            else
            m_parentDialog.Controls.Add(this);

            // Make sure it's on top
            BringToFront();
        }

        /// <summary>
        /// Remove the popup from the parent control
        /// </summary>
        protected void RemovePopupFromParent()
        {
            //When we allowed our container to manage our control popup
            //we need to inform it when we have removed our popup
            if (m_parentDialog is VGAWorkflowDialog)
                    ((VGAWorkflowDialog)m_parentDialog).ResetControlPopup(this);
            else
            m_parentDialog.Controls.Remove(this);
        }

        /// <summary>
        /// This method restores the parent control back to normal.
        /// </summary>
        /// <param name="fromMouseDown">Indicates whether we're hiding it from a mouse down (true) or
        /// imediately (false).</param>
        public virtual void HidePopup(bool fromMouseDown)
        {
            // PopupClosed subscribers run before the panel is detached from its parent, with the
            // panel as sender and null arguments. They run on every call, even when the panel is
            // already hidden.
            this.SendToBack();

            // send a notification that we're dismissed
            if (m_dialogClosedHandler != null)
                m_dialogClosedHandler(this, null);

            // The null check lets HidePopup be called again without removing the panel from its
            // parent twice.
            if (m_parentDialog != null)
            {
                RemovePopupFromParent();

                // Clear the parent field so we know if we get called again we don't remove more than once
                m_parentDialog = null;
            }

            if (Background != null)
            {
                // The setter disposes the captured bitmap, so no parent image is held while the
                // panel is hidden.
                Background = null;
            }

            IsShowingPopup = false;
        }

        #endregion

        #region Events
        /// <summary>
        /// Show the background bitmap
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (m_Background != null)
            {
                // The base method is not called, so the captured parent image stands in for a
                // cleared background. With no bitmap, nothing is painted behind the panel.
                m_Background.Draw(e.Graphics, 0, 0);
            }
        }

        /// <summary>
        /// If the control can be reset via mouse down we need to restore the parent
        /// back to normal
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // only respond to this event if the message panel is being shown
            if (!IsShowingPopup)
                return;

            // Hide ourselves after a mouse down
            if (NeedManualReset == false)
            {
                // Without a manual reset, any mouse down on the panel while it is showing closes
                // it.
                HidePopup(true/* from mouse down event*/);
            }
        }

        /// <summary>
        /// Key handling
        /// </summary>
        /// <param name="e"></param>
        public virtual void HandleKeyDown(KeyEventArgs e)
        {
            // Only key combinations with Ctrl are passed to the parent, and only when the parent
            // is a VGABaseForm. The parent form handles them before this control's own KeyDown is
            // raised.
            if (e.Control == true)
            {
                VGABaseForm form = m_parentDialog as VGABaseForm;
                if (form != null) 
                    form.HandleKeyDown(e);
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Key handling
        /// </summary>
        /// <param name="e"></param>
        public virtual void HandleKeyUp(KeyEventArgs e)
        {
            // As with key down, only Ctrl combinations reach a VGABaseForm parent, before this
            // control's own KeyUp.
            if (e.Control == true)
            {
                VGABaseForm form = m_parentDialog as VGABaseForm;
                if (form != null)
                    form.HandleKeyUp(e);
            }

            base.OnKeyUp(e);
        }

        #endregion
    }

    #endregion
}
