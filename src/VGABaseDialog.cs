/*
 * Base for modal dialogs: ShowDialog sets the owner, registers the dialog with the factory's
 * active-form stack and a static list of open dialogs, blocks until it closes, then undoes both.
 * While the dialog is active, the platform's up and down hardware keys are bound to it, and they
 * are released on deactivation. After loading, it runs AfterLoadActions, then queues
 * OnPostFormLoad so the test manager hears that the dialog is displayed; closing reports it as
 * closed. Explicit interface members forward IGCDialog and IGCUIControl calls to the form's own
 * properties and events.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using NoteLib = Brimeto.Notelib;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    public abstract class VGABaseDialog : VGABaseForm, IGCUIControl, IDisposable, ITestableElement, IGCForm, ITestDialog, ITestTranslatableForm, IGCDialog
    {
        /// <summary>
        /// Signature matching OnPostFormLoad, so it can be passed to BeginInvoke in OnLoad.
        /// </summary>
        protected delegate void OnInvokeDelegate();

        public VGABaseDialog()
            : base()
        {
            // Subscribed once here for the dialog's lifetime, so key binding follows every
            // activation change.
            this.Activated += this.OnActivated;
            this.Deactivate += this.OnDeactivate;
        }

        public virtual DialogResult ShowDialog(Form form)
        {
            return this.ShowDialog(form, false);
        }

        /// <summary>
        /// Holds every dialog currently inside ShowDialog, in the order opened, so nested dialogs
        /// appear outermost first.
        /// </summary>
        protected static List<VGABaseDialog> s_ListOfDialogs = new List<VGABaseDialog>();

        /// <summary>
        /// Calls RefreshDisplay on each dialog in the open list, in the order the dialogs were
        /// opened.
        /// </summary>
        internal static void RefreshAllDialogs()
        {
            foreach (VGABaseDialog dialog in VGABaseDialog.s_ListOfDialogs)
            {
                dialog.RefreshDisplay();
            }
        }

        public virtual DialogResult ShowDialog(Form form, bool bShowParent)
        {
            DialogResult result;
            // Owner is set before the blocking call, because base.ShowDialog is called without a
            // parent argument.
            this.Owner = form;

            // The push and list insertion come before the modal loop starts, so the dialog is
            // registered while it is shown.
            BaseUIControlFactory.Instance.PushActiveForm(this);
            s_ListOfDialogs.Add(this);
            // Blocks until the dialog closes; the list removal and the pop below only run after
            // that.
            result = base.ShowDialog();
            s_ListOfDialogs.Remove(this);

            // Message boxes keep their Owner after closing; any other dialog clears it so it no
            // longer refers to the form that opened it.
            VGAMessageBox vgaMessageBox = this as VGAMessageBox;

            if (vgaMessageBox == null)
            {
                this.Owner = null;
            }
            GC.Collect();
            // Matches the push in ShowDialog and runs after the dialog has closed, which restores
            // the previously active form.
            BaseUIControlFactory.Instance.PopActiveForm();

            return result;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(BaseUIControlFactory.ScreenWidth, BaseUIControlFactory.ScreenHeight);
            //Default VGA Menu Starting Y-Coordinate = 52
            this.Location = new System.Drawing.Point(0, 52);
            this.Name = "";
            this.ResumeLayout(false);
        }

        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);

            // AfterLoadActions runs synchronously within OnLoad, after base loading and before the
            // post-load call is queued.
            if (this.AfterLoadActions != null)
            {
                this.AfterLoadActions();
            }

            // BeginInvoke posts OnPostFormLoad to the message queue, so it runs after OnLoad has
            // returned instead of during loading.
            this.BeginInvoke(new VGABaseDialog.OnInvokeDelegate(this.OnPostFormLoad));
        }

        protected override void OnClosed(EventArgs e)
        {
            MainUIClass.theTestManager.SendEventDialogClosed(this);
            base.OnClosed(e);
        }

        /// <summary>
        /// Subclasses override this to return false, which suppresses the displayed event sent to
        /// the test manager.
        /// </summary>
        protected virtual bool ShouldSendDialogDisplayedEvent
        {
            get { return true; }
        }

        protected virtual void OnPostFormLoad()
        {
            if (this.ShouldSendDialogDisplayedEvent)
            {
                MainUIClass.theTestManager.SendEventDialogDisplayed(this);
            }
        }

        private void OnDeactivate(Object obj, EventArgs EventSender)
        {
            // Passing null releases both arrow keys when another form takes activation.
            NoteLib.NLPlatform.Current.AssociateHardwareKeyToForm(Brimeto.Notelib.NLPlatform.HardwareKeys.DownArrow, null);
            NoteLib.NLPlatform.Current.AssociateHardwareKeyToForm(Brimeto.Notelib.NLPlatform.HardwareKeys.UpArrow, null);
        }

        private void OnActivated(Object obj, EventArgs EventSender)
        {
            NoteLib.NLPlatform.Current.AssociateHardwareKeyToForm(Brimeto.Notelib.NLPlatform.HardwareKeys.DownArrow, this);
            NoteLib.NLPlatform.Current.AssociateHardwareKeyToForm(Brimeto.Notelib.NLPlatform.HardwareKeys.UpArrow, this);
        }

        public event Action AfterLoadActions;

        #region IGCDialog implementation

        void IGCDialog.Close()
        {
            this.Close();
        }

        DialogResult IGCDialog.DialogResult
        {
            get { return this.DialogResult; }
            set { this.DialogResult = value; }
        }

        #endregion

        #region IGCUIControl implementation

        /// <summary>
        /// Each IGCUIControl member reads or writes the form's property of the same name.
        /// </summary>
        Point IGCUIControl.Location
        {
            get { return this.Location; }
            set { this.Location = value; }
        }

        Size IGCUIControl.Size
        {
            get { return this.Size; }
            set { this.Size = value; }
        }

        Rectangle IGCUIControl.Bounds
        {
            get { return this.Bounds; }
            set { this.Bounds = value; }
        }

        int IGCUIControl.Width
        {
            get { return this.Width; }
            set { this.Width = value; }
        }

        int IGCUIControl.Height
        {
            get { return this.Height; }
            set { this.Height = value; }
        }

        bool IGCUIControl.Visible
        {
            get { return this.Visible; }
            set { this.Visible = value; }
        }

        bool IGCUIControl.Enabled
        {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }

        bool IGCUIControl.Capture
        {
            get { return this.Capture; }
            set { this.Capture = value; }
        }

        bool IGCUIControl.TabStop
        {
            get { return this.TabStop; }
            set { this.TabStop = value; }
        }

        int IGCUIControl.TabIndex
        {
            get { return this.TabIndex; }
            set { this.TabIndex = value; }
        }

        Rectangle IGCUIControl.ClientRectangle
        {
            get { return this.ClientRectangle; }
        }

        /// <summary>
        /// Subscriptions made through the interface are attached to the form's own events, so those
        /// handlers receive the form's real paint, mouse and key events.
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
