namespace Brimeto.SCS900.UI.VGA
{
    using System;
    using System.Windows.Forms;
    using Brimeto.SCS900.Testing.API;
    using System.Linq;

    /// <summary>
    /// A container control for all the controls on the panel except for the button bar
    /// </summary>
    public class VGAContainerControl : VGAUIBaseControl, IDataVerificationInitiator, IDynamicControl
    {
        /// <summary>
        /// Event for OnVerifyData event
        /// </summary>
        private DataVerificationEventHandler onVerifyDataHandler;

        /// <summary>
        /// Event for OnCancelVerification event
        /// </summary>
        private CancelVerificationEventHandler onCancelVerificationHandler;

        /// <summary>
        /// Event for OnGoToNextControl event
        /// </summary>
        private NextControlEventHandler onGoToNextControlHandler;

        /// <summary>
        /// Event for OnVerifyDataNeeded event
        /// </summary>
        private EventHandler onVerifyDataNeededHandler;

        /// <summary>
        /// Event for UserInputProcessHandler event
        /// </summary>
        private UserInputProcessEventHandler userInputProcessHandler;

        /// <summary>
        /// RefreshPanelDisplay event handler
        /// </summary>
        private EventHandler onRefreshPanelDisplay;

        /// <summary>
        /// Gets the default automation name of this control.
        /// </summary>
        /// <returns>
        /// The default automation name of this control.
        /// </returns>
        protected override String GetDefaultAutomationName()
        {
            return null;
        }

        /// <summary>
        /// Gets a value indicating whether this control is in editing mode.
        /// </summary>
        /// <value><c>true</c> if this control is in editing mode; otherwise, <c>false</c>.</value>
        public bool IsInEditingMode
        {
            get
            {
                bool result = false;
                // Only direct children are asked. A nested container answers for its own children,
                // because it is an IDataVerificationInitiator too.
                foreach (Control control in Controls)
                {
                    // Check if it is dataverificationinitator and it check for editingmode
                    IDataVerificationInitiator dataVerificationInitiator = control as IDataVerificationInitiator;
                    if (dataVerificationInitiator != null && dataVerificationInitiator.IsInEditingMode)
                    {
                        result = true;
                        break;
                    }
                }

                return result;
            }
        }

        #region IDataVerificationInitiator Members

        /// <summary>
        /// OnVerifyData event definition
        /// </summary>
        public event DataVerificationEventHandler OnVerifyData
        {
            add => onVerifyDataHandler += value;

            remove => onVerifyDataHandler -= value;
        }

        /// <summary>
        /// OnCancelVerification event definition
        /// </summary>
        public event CancelVerificationEventHandler OnCancelVerification
        {
            add => onCancelVerificationHandler += value;

            remove => onCancelVerificationHandler -= value;
        }

        /// <summary>
        /// OnGoToNextControl event definition
        /// </summary>
        public event NextControlEventHandler OnGoToNextControl
        {
            add => onGoToNextControlHandler += value;

            remove => onGoToNextControlHandler -= value;
        }

        /// <summary>
        /// OnVerifyDataNeeded event definition
        /// </summary>
        public event EventHandler OnVerifyDataNeeded
        {
            add => onVerifyDataNeededHandler += value;

            remove => onVerifyDataNeededHandler -= value;
        }

        /// <summary>
        /// Implement UserInputProcessHandler interface, which is to provide a event when the user finishes the input on the control.
        /// </summary>
        public event UserInputProcessEventHandler UserInputProcessHandler
        {
            add => userInputProcessHandler += value;

            remove => userInputProcessHandler -= value;
        }
        #endregion IDataVerificationInitiator Members

        #region IDynamicControl

        /// <summary>
        /// Implement IDynamicControl interface. Control containers can add an event handler to this event to map it to one of its own events so that panels can be notified of the notification.
        /// </summary>
        public event EventHandler OnRefreshPanelDisplay
        {
            add => onRefreshPanelDisplay += value;

            remove => onRefreshPanelDisplay -= value;
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="VGAContainerControl"/> class.
        /// </summary>
        public VGAContainerControl()
        {
            // TabStop starts false. AddControl turns it on as soon as a child with a tab stop is
            // added.
            TabStop = false;
        }
        /// <summary>
        /// Perform the provided action for each child control (recursively if needed).
        /// </summary>
        /// <param name="action">The action to perform.</param>
        /// <returns>
        /// True, if a child control returned true; otherwise the result of the base implementation.
        /// </returns>
        public override bool ForEachChildControl(Func<VGAUIBaseControl, bool> action)
        {
            // Children are searched depth first, and the search stops at the first one whose
            // action returns true. The base implementation runs only when no child returned true.
            foreach (var child in Controls.OfType<VGAUIBaseControl>())
            {
                if (child.ForEachChildControl(action))
                    return true;
            }
            return base.ForEachChildControl(action);
        }

        #region NotLeave Data verification events

        /// <summary>
        /// Starts the listening data verification.
        /// All child contorls's verification events are subscribed by container which will trigger the parent container's corresponding event to propogate samll event to big event
        /// </summary>
        public void StartListeningDataVerification()
        {
            // Only the children present at this moment are subscribed, and each nested container
            // is told to start in turn. Calling this twice without an end in between subscribes
            // twice, so every event is forwarded twice. OnGoToNextControl is not wired here,
            // because AddControl wires it.
            foreach (Control control in Controls)
            {
                IDataVerificationInitiator control_dataVerificationInitiator = control as IDataVerificationInitiator;

                if (control_dataVerificationInitiator != null)
                {
                    control_dataVerificationInitiator.OnVerifyData += control_dataVerificationInitiator_OnVerifyData;
                    control_dataVerificationInitiator.OnCancelVerification += control_dataVerificationInitiator_OnCancelVerification;
                    control_dataVerificationInitiator.OnVerifyDataNeeded += control_dataVerificationInitiator_OnVerifyDataNeeded;
                    control_dataVerificationInitiator.UserInputProcessHandler += control_dataVerificationInitiator_UserInputProcessHandler;
                    control_dataVerificationInitiator.StartListeningDataVerification();
                }
            }
        }

        /// <summary>
        /// Ends the listening data verification.
        /// All child contorls's verification events are removed
        /// </summary>
        public void EndListeningDataVerification()
        {
            // Removing a handler that was never added does nothing, so this may run even when
            // listening was never started.
            foreach (Control control in Controls)
            {
                IDataVerificationInitiator control_dataVerificationInitiator = control as IDataVerificationInitiator;

                if (control_dataVerificationInitiator != null)
                {
                    EndListeningDataVerification(control_dataVerificationInitiator);
                }
            }
        }

        /// <summary>
        /// Removes one child's verification events from the container and ends its own listening.
        /// </summary>
        private void EndListeningDataVerification(IDataVerificationInitiator child)
        {
            // This is shared by EndListeningDataVerification and RemoveControl. Each child's own
            // listening ends after the container's handlers are removed.
            child.OnVerifyData -= control_dataVerificationInitiator_OnVerifyData;
            child.OnCancelVerification -= control_dataVerificationInitiator_OnCancelVerification;
            child.OnVerifyDataNeeded -= control_dataVerificationInitiator_OnVerifyDataNeeded;
            child.UserInputProcessHandler -= control_dataVerificationInitiator_UserInputProcessHandler;
            child.EndListeningDataVerification();
        }

        #endregion

        /// <summary>
        /// This handler map the child's data verification event to the parent data verification event.
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">The arguments of data verification</param>
        private void control_dataVerificationInitiator_OnVerifyData(object sender, DataVerificationEventArgs e)
        {
            // The original sender is passed on unchanged, so the host sees the child control, not
            // this container. With no subscriber the event is dropped.
            if (onVerifyDataHandler != null)
            {
                onVerifyDataHandler(sender, e);
            }
        }

        /// <summary>
        /// This handler map the child's cancel verification event to the parent cancel verification event.
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">The arguments of cancel the verification</param>
        private void control_dataVerificationInitiator_OnCancelVerification(object sender, KeyEventArgs e)
        {
            // Same forwarding as OnVerifyData. The key arguments reach the host unchanged.
            if (onCancelVerificationHandler != null)
            {
                onCancelVerificationHandler(sender, e);
            }
        }


        /// <summary>
        /// This handler map the child's go to next control event to the parent go to next control event.
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">The arguments of go to next control</param>
        private void control_dataVerificationInitiator_OnGoToNextControl(object sender, NextControlEventArgs e)
        {
            // OnGoToNextControl is forwarded from the moment a control is added, whether or not
            // data verification listening has started.
            if (onGoToNextControlHandler != null)
            {
                onGoToNextControlHandler(sender, e);
            }
        }

        /// <summary>
        /// This handler map the child's verify data needed event to the parent verify data needed event.
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">The arguments of verify data needed notification</param>
        private void control_dataVerificationInitiator_OnVerifyDataNeeded(object sender, EventArgs e)
        {
            if (onVerifyDataNeededHandler != null)
            {
                onVerifyDataNeededHandler(sender, e);
            }
        }

        /// <summary>
        /// This handler map the child's UserInputProcessed event to the parent UserInputProcessed event.
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">The arguments of verify data needed notification</param>
        private void control_dataVerificationInitiator_UserInputProcessHandler(object sender, UserInputProcessEventArgs e)
        {
            // Same forwarding as the other verification events, with the child as sender.
            if (userInputProcessHandler != null)
            {
                userInputProcessHandler(sender, e);
            }
        }

        /// <summary>
        /// Add contorl to the container
        /// </summary>
        /// <param name="control">The control to be added</param>
        public virtual void AddControl(IGCUIControl control)
        {
            IDataVerificationInitiator dataVerificationInitiator = control as IDataVerificationInitiator;
            if (dataVerificationInitiator != null)
            {
                // This is subscribed here, not in StartListeningDataVerification, so it lasts
                // until RemoveControl.
                dataVerificationInitiator.OnGoToNextControl += control_dataVerificationInitiator_OnGoToNextControl;
            }

            control.AddToParentControl(this, Controls);

            if (control.TabStop && !TabStop)
            {
                // Set the tab stop to be true if its chlid contorl has tab stop true,
                // otherwise the tab key focus event cannot work, because the tab handler use
                // set this property to determine whether focus the container by tab key or not.
                TabStop = true;
            }

            IDynamicControl dynamicControl = control as IDynamicControl;

            if (dynamicControl != null)
            {
                // A child's refresh request bubbles up through this container's
                // OnRefreshPanelDisplay.
                dynamicControl.OnRefreshPanelDisplay += dynamicControl_OnRefreshPanelDisplay;
            }
        }

        /// <summary>
        /// Remove control from the container
        /// </summary>
        /// <param name="control">The control to be removed</param>
        public virtual void RemoveControl(IGCUIControl control)
        {
            IDataVerificationInitiator dataVerificationInitiator = control as IDataVerificationInitiator;
            if (dataVerificationInitiator != null)
            {
                dataVerificationInitiator.OnGoToNextControl -= control_dataVerificationInitiator_OnGoToNextControl;
                // Listening for the removed control ends here, so a removed control no longer
                // reaches the host, and neither do its own children.
                EndListeningDataVerification(dataVerificationInitiator);
            }

            control.RemoveFromParentControl(this, Controls);

            IDynamicControl dynamicControl = control as IDynamicControl;

            if (dynamicControl != null)
            {
                dynamicControl.OnRefreshPanelDisplay -= dynamicControl_OnRefreshPanelDisplay;
            }
        }

        /// <summary>
        /// Refreshes the panel display.
        /// </summary>
        protected void RefreshPanelDisplay()
        {
            // Check if panel needs be redrawed, if needed then call parent panel to redraw
            if (onRefreshPanelDisplay != null)
            {
                // Here the sender is this container, not the child that asked, and the event
                // arguments are null.
                onRefreshPanelDisplay(this, null);
            }
        }

        /// <summary>
        /// Event handler for child control's refresh display notification
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">The event parameters</param>
        private void dynamicControl_OnRefreshPanelDisplay(object sender, EventArgs e)
        {
            RefreshPanelDisplay();
        }

    }
}
