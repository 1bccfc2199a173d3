using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Workflow;
using Brimeto.SCS900.Resources;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// An interactive panel that is part of a VGAWorkflowDialog.  VGAExpandablePanels show or hide their 
	/// controls depending on the state of the VGAWorkflowDialog (active, open, or closed).
	/// </summary>
	public class VGAExpandablePanel : VGAMainControl, IGCUIControl, IGCExpandablePanel
	{
		/************************************************************************/
		/*                      TYPE PARAMETERS                                 */
		/************************************************************************/

		/// <summary>
		/// notify observers that the right function key has been pressed.
		/// </summary>
		public event EventHandler RightFunctionKeyPressed;

		/// <summary>
		/// The default automation name for this control. 
		/// </summary>
		protected override string GetDefaultAutomationName() { return null; }
		
		/************************************************************************/
		/*                      INSTANCE VARIABLES                              */
		/************************************************************************/
		
		/// <summary>
		/// The list of objects in this panel.
		/// </summary>
		private List<IGCUIControl> m_listControls;
		
		/// <summary>
		/// The label used when the panel is closed.
		/// </summary>
		private VGAWorkflowButton m_ctrlCloseButtonLabel;
		
		/// <summary>
		/// The control that has the focus after we open focus.
		/// </summary>
		private Control m_ctrlLastFocus;
		
		/// <summary>
		/// set to true once the focus has been restored after opening this panel.
		/// </summary>
		private bool m_bFocusInitialized;
		
		/// <summary>
		/// DialogPanel tno which this panel belongs to.
		/// </summary>
		private readonly VGAWorkflowDialog m_dialog;
		
		/// <summary>
		/// Task corresponding to this VGAExpandablePanel.
		/// </summary>
		private readonly WorkflowPanelTask m_task;
		
		/// <summary>
		///  flag indicating that the panel should be displayed as tall
		/// </summary>
		private bool m_bIsTallPanel;

		/// <summary>
		/// notify listeners that the "change" button has been clicked on a closed panel.
		/// </summary>
		private EventHandler m_evtButtonChangeClick;
		
		/// <summary>
		/// flag preventing data verification from being re-entered.
		/// </summary>
		private bool m_bEventVerifyDataReentering;

		/// <summary>
		/// notify interested listeners that the UI should be started editing.
		/// </summary>
		private TaskEventHandler m_evtStartEditingRequired;
		
		/// <summary>
		/// notify interested listeners that the UI should be finished editing.
		/// </summary>
		private EventHandler m_evtFinishEditingRequired;
		
		/// <summary>
		/// notify interested listeners that the UI should be cancelled after editing.
		/// </summary>
		private EventHandler m_evtCancelEditingRequired;
		
		/// <summary>
		/// notify interested listeners that this panel has been activated.
		/// </summary>
		private EventHandler m_evtActivated;

		/// <summary>
		/// notify listeners that data verification is required.
		/// </summary>
		private DataVerificationEventHandler m_evtVerifyDataRequired;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// The panel which holds the controls and is moved by the scroll bar.
		/// </summary>
		private Panel m_ctrlScrollPanel;

		/// <summary>
		/// The scroll bar which scrolls down the vertical size of the panel.
		/// </summary>
		private SmartVScrollBar m_ctrlVScrollBar;

		/// <summary>
		/// Tells whether the panel title should be hidden when the panel is closed.
		/// </summary>
		private bool m_bShouldHideTitle;
		
		/// <summary>
		/// true if this panel is active.
		/// </summary>
		private bool m_bIsActive;
		
		/// <summary>
		/// true if this panel is open.
		/// </summary>
		private bool m_bIsOpen;
		
		/// <summary>
		/// flag indicating that the panel should always be opened.
		/// </summary>
		private bool m_bShouldAlwaysOpen;
		
		/// <summary>
		/// flag indicating that this panel should be refreshed when a dynamic control
		///  in this panel raised the refresh event
		/// </summary>
		private bool m_bRefreshEnabled;
		
		/// <summary>
		/// flag indicating whether the data has been validated or not.
		/// </summary>
		private bool m_bIsDataValidated;
		
		/// <summary>
		/// data verification initiator that requested data verification.
		/// </summary>
		private object m_objLastVerificationInitiator;

		/// <summary>
		/// specifies how to do default action when starting this panel.
		/// </summary>
		private NextPanelActionType m_ActionType;

		/// <summary>
		/// main control of this panel.
		/// </summary>
		private IGCMainControl m_MainControl;
		
		/// <summary>
		/// flag indicating whether initial focus should be on main control.
		/// </summary>
		private bool m_bFocusInitialOnMainControl;
		
		/// <summary>
		/// flag indicating that the edit button has been clicked.
		/// </summary>
		private bool m_bIsEditButtonClickRequest;

		/************************************************************************/
		/*                      PROPERTIES                                      */
		/************************************************************************/

		/// <summary>
		/// the task corresponding to this expandable panel.
		/// </summary>
		public WorkflowPanelTask Task
		{
			get { return m_task; }
		}
		
		/// <summary>
		/// gets or sets the flag indicating whether the title should be hidden or not.
		/// </summary>
		public bool ShouldHideTitle
		{
			get
			{
				return m_bShouldHideTitle;
			}
			set
			{
				m_bShouldHideTitle = value;
			}
		}

		/// <summary>
		/// gets or sets the flag indicating that the panel should be displayed as tall.
		/// </summary>
		public bool IsTallPanel
		{
			get
			{
				return m_bIsTallPanel;
			}
			set
			{
				m_bIsTallPanel = value;
			}
		}

		/// <summary>
		/// flag indicating whether this panel is activated.
		/// </summary>
		public bool IsActive
		{
			get
			{
				return m_bIsActive;
			}
			private set
			{
				m_bIsActive = value;
			}
		}

		/// <summary>
		/// flag indicating whether this panel is open.
		/// </summary>
		public bool IsOpened
		{
			get
			{
				return m_bIsOpen;
			}
			private set
			{
				m_bIsOpen = value;
			}
		}

		/// <summary>
		/// gets or sets the flag indicating whether each panel is always opened.
		/// </summary>
		public bool ShouldAlwaysOpen
		{
			get
			{
				return m_bShouldAlwaysOpen;
			}
			set
			{
				m_bShouldAlwaysOpen = value;
			}
		}

		/// <summary>
		/// gets or sets the flag indicating whether this panel should be refreshed when a dynamic control
		/// in this panel raised the refresh event
		/// </summary>
		public bool IsRefreshEnabled
		{
			get
			{
				return m_bRefreshEnabled;
			}
			set
			{
				m_bRefreshEnabled = value;
			}
		}

		/// <summary>
		/// gets a flag indicating whether this panel should be hiden or not.
		/// </summary>
		public bool IsHidden
		{
			get
			{
				return Task.PostCommandOnly || Task.IsTaskHidden;
			}
		}

		/// <summary>
		/// gets or sets the flag indicating whether the data has been validated or not.
		/// </summary>
		public bool IsDataValidated
		{
			get
			{
				return m_bIsDataValidated;
			}
			set
			{
				m_bIsDataValidated = value;
			}
		}

		/// <summary>
		/// gets or sets data verification initiator.
		/// </summary>
		private object VerificationInitiator
		{
			get
			{
				return m_objLastVerificationInitiator;
			}
			set
			{
				m_objLastVerificationInitiator = value;
			}
		}

		/// <summary>
		/// gets or sets the type of action specifying how to do default action when starting this panel.
		/// </summary>
		public NextPanelActionType InitActionType
		{
			get
			{
				return m_ActionType;
			}
			set
			{
				m_ActionType = value;
			}
		}

		/// <summary>
		/// gets the main control of this panel.
		/// </summary>
		public IGCMainControl MainControl
		{
			get
			{
				return m_MainControl;
			}
			private set
			{
				m_MainControl = value;
			}
		}

		/// <summary>
		/// gets or sets the flag indicating whether initial focus should be on main control.
		/// </summary>
		private bool FocusInitialOnMainControl
		{
			get
			{
				return m_bFocusInitialOnMainControl;
			}
			set
			{
				m_bFocusInitialOnMainControl = value;
			}
		}

		/// <summary>
		/// gets or sets the flag indicating that the edit button has been clicked.
		/// </summary>
		private bool IsEditButtonClickRequest
		{
			get
			{
				return m_bIsEditButtonClickRequest;
			}
			set
			{
				m_bIsEditButtonClickRequest = value;
			}
		}

		/// <summary>
		/// gets a flag indicating whether any control in this panel is in editing mode or not.
		/// </summary>
		public bool IsControlInEditingMode
		{
			get
			{
				bool bResult = false;
				for (int i = 0; i < m_listControls.Count; i++)
				{
					IDataVerificationInitiator verifier = m_listControls[i] as IDataVerificationInitiator;
					if (verifier == null)
						continue;
					
					if (bResult == false && verifier.IsInEditingMode == true)
						bResult = true;
				}

				return bResult;
			}
		}

		/// <summary>
		/// the width of the vertical scroll bar.
		/// </summary>
		private int ScrollWidth
		{
			get { return 30; }
		}

		/// <summary>
		/// gets a flag indicating whether this panel can be opened or not.
		/// </summary>
		public bool IsOpenable
		{
			get
			{
				if (ShouldAlwaysOpen)
					return true;
				switch (m_listControls.Count)
				{
					case 1:
						return IsOpenableControl(m_listControls[0]);
					case 0:
						return false;
					default:
						return true;
				}
			}
		}

		/// <summary>
		/// the colors to initialize back color.
		/// </summary>
		public new System.Drawing.Color BackColor
		{
			get
			{
				return base.BackColor;
			}

			set
			{
				base.BackColor = value;
			}
		}

		/************************************************************************/
		/*                      EVENTS                                          */
		/************************************************************************/

		/// <summary>
		/// notify listeners that the panel requests to start editing.
		/// </summary>
		internal event TaskEventHandler TaskRequested
		{
			add { m_evtStartEditingRequired += value; }
			remove { m_evtStartEditingRequired -= value; }
		}

		/// <summary>
		/// notify listeners that editing has been cancelled.
		/// </summary>
		internal event EventHandler EditingCancelled
		{
			add { m_evtCancelEditingRequired += value; }
			remove { m_evtCancelEditingRequired -= value; }
		}

		/// <summary>
		/// notify listeners that editing has been finished.
		/// </summary>
		internal event EventHandler EditingFinished
		{
			add { m_evtFinishEditingRequired += value; }
			remove { m_evtFinishEditingRequired -= value; }
		}

		/// <summary>
		/// notify listeners that the "change" button has been clicked.
		/// </summary>
		internal event EventHandler ButtonClicked
		{
			add { m_evtButtonChangeClick += value; }
			remove { m_evtButtonChangeClick -= value; }
		}

		/// <summary>
		/// notify listeners that this panel has been activated.
		/// </summary>
		internal event EventHandler Activated
		{
			add { m_evtActivated += value; }
			remove { m_evtActivated -= value; }
		}

		/// <summary>
		/// notify listeners that data has to be verified.
		/// </summary>
		internal event DataVerificationEventHandler DataVerifying
		{
			add { m_evtVerifyDataRequired += value; }
			remove { m_evtVerifyDataRequired -= value; }
		}

		/************************************************************************/
		/*                      CONSTRUCTOR                                     */
		/************************************************************************/

		/// <summary>
		/// Construct a new VGAExpandablePanel.
		/// </summary>
		/// 
		/// <param name="dialog">the task's parent dialog.  If dialog == null, then this control is an independent control.</param>
		/// <param name="task">the task that manages this panel.</param>
		public VGAExpandablePanel(VGAWorkflowDialog dialog, WorkflowPanelTask task)
		{
			m_dialog = dialog;
			m_ctrlCloseButtonLabel = null;
			m_ctrlLastFocus = null;
			m_bIsActive = false;
			m_bIsOpen = false;
			ShouldAlwaysOpen = false;
			ShouldHideTitle = false;
			m_bFocusInitialized = false;
			m_listControls = new List<IGCUIControl>();
			m_task = task;
			m_ActionType = NextPanelActionType.NONE;
			m_MainControl = null;
			m_bFocusInitialOnMainControl = false;
			ShouldAlwaysOpen = false;
			IsRefreshEnabled = false;
			VerificationInitiator = null;
			IsEditButtonClickRequest = false;
			IsDataValidated = false;

			InitializeComponent();

			m_ctrlScrollPanel.Height = 0;
			this.Height = 0;
			VGAUIBaseControl.ApplyDefaultControlProperty(this);
		}
		

		/************************************************************************/
		/*                      PUBLIC FUNCTIONS                                */
		/************************************************************************/

		/// <summary>
		/// Set the color of a control.
		/// </summary>
		/// <param name="ctrlControl">the control on which we will change the color.</param>
		/// <param name="ucColor">the new color.</param>
		private void SetColor(Control ctrlControl, Color ucColor)
		{
		}

		/// <summary>
		/// Add a new control before existing control.
		/// </summary>
		/// 
		/// <param name="controlToInsert">control to add.</param>
		/// <param name="existingControl">existing control before which control will be added.</param>
		public void AddControlBefore(IGCUIControl controlToInsert, IGCUIControl existingControl)
		{
			if (existingControl == null)
			{
				// This will add control at the end of the list.
				(m_listControls as List<IGCUIControl>).Add(controlToInsert);
			}
			else
			{
				// Find the index of the existing control and insert new control before it.
				int iPos = (m_listControls as List<IGCUIControl>).IndexOf(existingControl);
				if (iPos < 0)
					throw new ArgumentException(SCS900Strings.BeforeControlNotFound);
				(m_listControls as List<IGCUIControl>).Insert(iPos, controlToInsert);
			}

			controlToInsert.AddToParentControlBefore(this, m_ctrlScrollPanel.Controls, existingControl);

			IGCComboBoxControl comboBox = controlToInsert as IGCComboBoxControl;
			if (comboBox != null)
			{
            	if (comboBox.AutoPopupInTask)
                	InitActionType = NextPanelActionType.POP_UP_COMBOBOX_DROPDOWN;
			}

			IDynamicControl pControlToInsertAsDynamic = controlToInsert as IDynamicControl;
			if (pControlToInsertAsDynamic != null)
			{
				pControlToInsertAsDynamic.OnRefreshPanelDisplay += new EventHandler(eventHandler_RefreshDisplay);
			}
			
			if ((controlToInsert as IGCMainControl) != null)
				SetMainControl(controlToInsert, false);
		}

		/// <summary>
		/// Add a new control after existing control.
		/// </summary>
		/// 
		/// <param name="controlToInsert">control to add.</param>
		/// <param name="existingControl">existing control after which control will be added.</param>
		public void AddControlAfter(IGCUIControl controlToInsert, IGCUIControl existingControl)
		{
			if (existingControl == null)
			{
				// This will add control at the end of the list.
				(m_listControls as List<IGCUIControl>).Add(controlToInsert);
			}
			else
			{
				// Find the index of the existing control and insert new control after it.
				int iPos = (m_listControls as List<IGCUIControl>).IndexOf(existingControl);
				if (iPos < 0)
					throw new ArgumentException(SCS900Strings.AfterControlNotFound);
				(m_listControls as List<IGCUIControl>).Insert((iPos + 1), controlToInsert);
			}

			controlToInsert.AddToParentControlAfter(this, m_ctrlScrollPanel.Controls, existingControl);
			
			IGCComboBoxControl comboBox = controlToInsert as IGCComboBoxControl;
			if (comboBox != null)
			{
            	if (comboBox.AutoPopupInTask)
                	InitActionType = NextPanelActionType.POP_UP_COMBOBOX_DROPDOWN;
			}
			
			IDynamicControl pControlToInsertAsDynamic = controlToInsert as IDynamicControl;
			if (pControlToInsertAsDynamic != null)
			{
				pControlToInsertAsDynamic.OnRefreshPanelDisplay += new EventHandler(eventHandler_RefreshDisplay);
			}

			if ((controlToInsert as IGCMainControl) != null)
				SetMainControl(controlToInsert, false);
		}

		/// <summary>
		/// Add a new control.
		/// </summary>
		/// 
		/// <param name="control">control to add.</param>
		public void AddControl(IGCUIControl control)
		{
			AddControlBefore(control, null);
		}

		/// <summary>
		/// Iterates through all controls contained in this panel until the specified action
		/// returns true for one of them.
		/// </summary>
		/// <param name="action"> executing the specified action on each control</param>
		/// <returns>true if the specified action returned true for any control, otherwise the result of the base class</returns>
		public override bool ForEachChildControl(Func<VGAUIBaseControl, bool> action )
		{
			foreach (VGAUIBaseControl control in m_listControls)
			{
				if (action(control))
					return true;
			}

			if (m_ctrlCloseButtonLabel != null)
			{
				if (action(m_ctrlCloseButtonLabel))
					return true;
			}
			return base.ForEachChildControl(action);
		}

		/// <summary>
		/// Add MAP_UI_Table to this panel.
		/// </summary>
		/// 
		/// <param name="table">table to be added.</param>
		/// <param name="guiFactory">GUI control factory.</param>
		public void AddTable(GCGUIControlTable table, IGCUIFactory guiFactory)
		{
			IGCUIControl ctrlControl;
			IGCStaticNewLineControl lineControl;
			for (int iRow = 0; iRow < table.GetRowCount(); iRow++)
			{
				// insert a new line
				lineControl = guiFactory.CreateStaticNewLineControl();
 				lineControl.BackSteps = -table.StartColumnStep;
				this.AddControl(lineControl);

				for (int iColumn = 0; iColumn < table.GetColumnCount(); iColumn++)
				{
					ctrlControl = (IGCUIControl)table.GetCell(iColumn, iRow);
					if (ctrlControl == null)
						ctrlControl = guiFactory.CreateStaticSpacerControl();
 					ctrlControl.AutoWidth = table.GetColumnWidth(iColumn);
					this.AddControl(ctrlControl);
				}
			}

			// insert a new line
			lineControl = guiFactory.CreateStaticNewLineControl();
 			lineControl.BackSteps = -table.StartColumnStep;
			this.AddControl(lineControl);
		}

		/// <summary>
		/// Remove a control from this panel.
		/// </summary>
		/// 
		/// <param name="control">control to remove.</param>
		public void RemoveControl(IGCUIControl control)
		{
			DeactivateStartEditingEvent(control);
			DeactivateVerifyDataEvent(control);

			// unsubscribe for refreash the panel.
			IDynamicControl pControlAsDynamic = control as IDynamicControl;
			if (pControlAsDynamic != null)
			{
				pControlAsDynamic.OnRefreshPanelDisplay -= new EventHandler(eventHandler_RefreshDisplay);
			}

			m_listControls.Remove(control);
			control.RemoveFromParentControl(this, m_ctrlScrollPanel.Controls);

			// If this happens to be main control, we need to remove subscription for keyboard notification.
			if (control == MainControl)
				MainControl.UserInputProcessHandler -= new UserInputProcessEventHandler(processUserInput);
		}

		/// <summary>
		/// Remove the specified controls from this panel.
		/// </summary>
		/// <param name="controls">controls to remove.</param>
		public void RemoveControls(IEnumerable<IGCUIControl> controls)
		{
			m_ctrlScrollPanel.SuspendLayout();
			foreach (IGCUIControl ctrlControl in controls)
			{
				RemoveControl(ctrlControl);
			}
			m_ctrlScrollPanel.ResumeLayout(false);
		}

		/// <summary>
		/// activate start editing event handler.
		/// </summary>
		/// <param name="control"></param>
		private void ActivateStartEditingEvent(IGCUIControl control)
		{
			VGAUIBaseControl controlBase = control as VGAUIBaseControl;

			if (controlBase == null)
				return;

			controlBase.OnStartEditing += new VGAUIBaseControl.StartEditingEventHandler(eventHandler_StartEditing);
			controlBase.OnFinishEditing += new EventHandler(eventHandler_FinishEditing);
			controlBase.OnCancelEditing += new EventHandler(eventHandler_CancelEditing);
		}

		/// <summary>
		/// deactivate start editing event handler.
		/// </summary>
		/// <param name="control"></param>
		private void DeactivateStartEditingEvent(IGCUIControl control)
		{
			VGAUIBaseControl controlBase = control as VGAUIBaseControl;

			if (controlBase == null)
				return;

			controlBase.OnStartEditing -= new VGAUIBaseControl.StartEditingEventHandler(eventHandler_StartEditing);
			controlBase.OnFinishEditing -= new EventHandler(eventHandler_FinishEditing);
			controlBase.OnCancelEditing -= new EventHandler(eventHandler_CancelEditing);
		}

		/// <summary>
		/// activate verify data handler.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="controlPanelMap"></param>
		private void ActivateVerifyDataEvent(IGCUIControl control, IGCMainControl controlPanelMap)
		{
			IDataVerificationInitiator controlBase = control as IDataVerificationInitiator;

			if (controlBase == null)
				return;

			if (controlPanelMap != null)
			{
				controlBase.OnVerifyData += new DataVerificationEventHandler(eventHandler_VerifyData);
				controlBase.OnCancelVerification += new CancelVerificationEventHandler(eventHandler_CancelVerification);
				controlBase.OnVerifyDataNeeded += new EventHandler(eventHandler_VerifyDataNeeded);
				controlBase.UserInputProcessHandler += new UserInputProcessEventHandler(processUserInput);
				controlBase.StartListeningDataVerification();
			}

			controlBase.OnGoToNextControl += new NextControlEventHandler(eventHandler_GoToNextControl);
		}

		/// <summary>
		/// deactivate verify data handler.
		/// </summary>
		/// <param name="control"></param>
		private void DeactivateVerifyDataEvent(IGCUIControl control)
		{
			IDataVerificationInitiator controlBase = control as IDataVerificationInitiator;

			if (controlBase == null)
				return;

			controlBase.EndListeningDataVerification();
			controlBase.OnVerifyData -= new DataVerificationEventHandler(eventHandler_VerifyData);
			controlBase.UserInputProcessHandler -= new UserInputProcessEventHandler(processUserInput);
			controlBase.OnCancelVerification -= new CancelVerificationEventHandler(eventHandler_CancelVerification);
			controlBase.OnGoToNextControl -= new NextControlEventHandler(eventHandler_GoToNextControl);
			controlBase.OnVerifyDataNeeded -= new EventHandler(eventHandler_VerifyDataNeeded);
		}

		/// <summary>
		/// empty the control list of this panel.
		/// </summary>
		public void RemoveAllControls()
		{
			for (int i = m_listControls.Count - 1; i >= 0; i--)
			{
				IGCUIControl ctrlControl = m_listControls[i];

				RemoveControl(ctrlControl);
				ctrlControl.Dispose();
			}
			
			m_listControls.Clear();

			InitActionType = NextPanelActionType.NONE;
		}

		/// <summary>
		/// Get all controls contained in this panel.
		/// </summary>
		/// 
		/// <returns>Enumerator for all children controls.</returns>
		public IEnumerable<IGCUIControl> GetControls()
		{
			foreach (IGCUIControl ctrlControl in m_listControls)
				yield return ctrlControl;
		}

		/// <summary>
		/// check whether this control can be opened if there are a few controls.
		/// </summary>
		/// <param name="control"></param>
		/// <returns>true: this control can be opened, false:this control can't be opened.</returns>
		private bool IsOpenableControl(IGCUIControl control)
		{
			// state for checking a button group can be opened.
			if (control as IGCButtonGroupControl != null)
				return true;

			// state for checking a checkbox group can be opened.
			if (control as IGCCheckBoxGroupControl != null)
				return true;
			
			// state for checking a radio button group can be opened.
			if (control as IGCRadioButtonGroupControl != null)
				return true;

			// state for checking a datagrid can be opened.
			if (control as IGCDataGrid != null)
				return true;

			// state for checking a map control can be opened.
			if (control as IGCPanelMapControl != null)
				return true;

			return false;
		}


		/// <summary>
		/// set the initial focus in this panel.
		/// </summary>
		public void SetInitialFocus()
		{
			bool bShowKeyboard = false;
			SetInitialFocus(out bShowKeyboard);
		}

		/// <summary>
		/// Sets the initial focus in this control.
		/// </summary>
		/// <param name="bShowKeyboard">gets a value indicating whether keyboard should be displayed or not.</param>
		private void SetInitialFocus(out bool bShowKeyboard)
		{
			Control ctrlControlForFocus = null; 
			
			bShowKeyboard = false;

			// Subscribe the controls to their events.
			InitTab();

			if (m_listControls.Count <= 0)
			{
				m_ctrlLastFocus = this;
				return;
			}

			if (FocusInitialOnMainControl && MainControl != null)
			{
				bShowKeyboard = MainControl.ShouldShowKeyboardWhenInFocus;
				ctrlControlForFocus = MainControl as Control;
			}
			else
			{
				for (int i=0; i<m_listControls.Count; i++)
				{
					if (m_listControls[i].TabStop == false)
						continue;
		
					if (m_listControls[i].Enabled == false)
						continue;

					ctrlControlForFocus = m_listControls[i] as Control;
					break;
				}
			}

			if (ctrlControlForFocus == null)
				ctrlControlForFocus = m_listControls[0] as Control;
			m_ctrlLastFocus = ctrlControlForFocus;
		}

		/// <summary>
		/// the panel map control in the task.
		/// </summary>
		private IGCMainControl SelectedControlPanelMap
		{
			get {return null;}
		}

		/// <summary>
		/// gets a flag specifying whether control with focus has Ceibo keyboard or not.
		/// </summary>
		public bool FocusedControlHasKeyboard
		{
			get
			{
				IGCMainControl controlWithKeyboard = SelectedControlPanelMap;
				return controlWithKeyboard != null && controlWithKeyboard.ShouldShowKeyboardWhenInFocus;
			}
		}

		/// <summary>
		/// Activate this panel.
		/// </summary>
		public void Activate()
		{
			IsActive = true;

			if (m_evtActivated != null)
				m_evtActivated(Task, null);

			bool bShowKeyboard = false;

			// Set the initial focus unless the edit button has been clicked.
			if (IsEditButtonClickRequest == false)
				SetInitialFocus(out bShowKeyboard);
		}

		/// <summary>
		/// re-enable this panel.
		/// </summary>
		public void Reenable()
		{
		}

		/// <summary>
		/// Deactivate this panel.
		/// </summary>
		public void Deactivate()
		{
			IsActive = false;
		}

		/// <summary>
		/// Open this panel.
		/// </summary>
		public void Open()
		{
			if (IsOpenable)
			{
				bool bShowKeyboard = false;

				SetInitialFocus(out bShowKeyboard);
			}
			
			IsOpened = true;
		}

		/// <summary>
		/// Close this panel.
		/// </summary>
		public void Close()
		{
			IsOpened = false;
			m_bFocusInitialized = false;
		}

		/// <summary>
		/// Helper function: find out if there is a control that has the focus inside this control or its children.
		/// </summary>
		/// 
		/// <param name="ctrlControl">the control to test for focus.</param>
		/// 
		/// <returns>true if this control or any of its children has focus, false otherwise.</returns>
		private bool FocusInAnyChild(Control ctrlControl)
		{
			// Easy test, the control is focused.
			if ((bool)ctrlControl.Focused == true)
				return true;

			// Now search all the children.
			for (int i = 0; (i < (ctrlControl.Controls).Count); i++)
			{
				if ((bool)(FocusInAnyChild(ctrlControl.Controls[i])) == true)
					return true;
			}

			// Not found.
			return false;
		}

		/// <summary>
		/// Focus on the last focus control once after opening, in case neither it nor one of
		/// its children has the focus.
		/// </summary>
		internal void RestoreFocus()
		{
			if (m_bFocusInitialized)
				return;
			
			try
			{
				if (m_ctrlLastFocus != null)
				{
					// If no focus yet, focus in here.
					if (FocusInAnyChild(m_ctrlLastFocus) == false)
						m_ctrlLastFocus.Focus();
				}
			}
			catch (OutOfMemoryException e)
			{
				throw e;
			}
			catch
			{
			}

			m_bFocusInitialized = true;
		}

		/// <summary> 
		/// Get the control that would receive the focus inside the specified control.
		/// Descend through the enabled and visible tab stops with the lowest tab index until
		/// a control without children is reached.
		/// </summary>
		/// 
		/// <returns>the control that gets the focus, or null if there is none.</returns>
		private Control GetFocusControl(Control control)
		{
			if (control == null)
				return null;
			
			Control ctrlChild = null;
			
			// Find the control with the lowest tab value.
			int iTabStop = int.MaxValue;
			
			foreach (object childControl in control.Controls)
			{
				Control ctrlTargetFocus = (Control)childControl;
				
				if (ctrlTargetFocus.TabStop == false)
					continue;
				if (ctrlTargetFocus.Enabled == false)
					continue;
				if (ctrlTargetFocus.Visible == false)
					continue;
					
				if (iTabStop == int.MaxValue || ctrlTargetFocus.TabIndex < iTabStop)
				{ 
					iTabStop = ctrlTargetFocus.TabIndex;
					ctrlChild = ctrlTargetFocus;
				}
			}
			
			if (ctrlChild == null)
				return null;

			if (ctrlChild.Controls.Count == 0)
				return ctrlChild;

			return GetFocusControl(ctrlChild);
		}

		/// <summary>
		/// Returns true if the focused control is an editable text box.
		/// </summary>
		/// <returns></returns>
		internal bool IsFocusedTextEditable()
		{
			if (m_ctrlLastFocus == null)
				return false;
			
			SmartTextBox ctrlTextBox = GetFocusControl(m_ctrlLastFocus) as SmartTextBox;
			if (ctrlTextBox == null)
				return false;
			
			if (ctrlTextBox.ReadOnly == false && ctrlTextBox.Enabled == true)
				return ctrlTextBox.Visible;
			else
				return false;
		}

		/// <summary>
		/// Loop through the control list, and renew their event subscriptions.
		/// </summary>
		private void InitTab()
		{
			for (int i = 0; i < m_listControls.Count; i++)
			{
				DeactivateStartEditingEvent(m_listControls[i]);
				DeactivateVerifyDataEvent(m_listControls[i]);
			}

			// a single control that can't be opened starts editing by itself.
			if (IsOpenable == false && m_listControls.Count == 1)
				ActivateStartEditingEvent(m_listControls[0]);

			for (int i = 0; i < m_listControls.Count; i++)
			{
				ActivateVerifyDataEvent(m_listControls[i], MainControl);
			}
		}
		
		/// <summary>
		/// Refresh the display of this panel.
		/// </summary>
		public override void RefreshDisplay()
		{
			if (m_ctrlCloseButtonLabel != null)
				m_ctrlCloseButtonLabel.TabStop = false;

			// Nothing is shown if the panel is empty or hidden, or has no valid size.
			bool bHidePanel = false;
			if (m_listControls.Count == 0 || IsHidden)
				bHidePanel = true;
			if (MaximumSize.Width <= 0 || MaximumSize.Width >= int.MaxValue)
				bHidePanel = true;
			if (IsCustomHeight && CustomHeight == 0)
			{
				Height = 0;
				bHidePanel = true;
			}

			TabStop = !bHidePanel;
			if (bHidePanel)
				return;

			// Initialize the event subscriptions.
			InitTab();

			m_ctrlScrollPanel.SuspendLayout();
			SuspendLayout();

			Width = MaximumSize.Width;

			int iHeight = IsTallPanel ? -1 : CalculateDisplayHeight(Width);

			// The height was not fixed.
			if (IsCustomHeight == false)
				Height = iHeight;
			else
			{
				Height = CustomHeight;
				m_ctrlVScrollBar.Width = ScrollWidth;

				// The content is probably too big now, scroll bar is needed.
				if (iHeight > Height || IsTallPanel)
				{
					m_ctrlVScrollBar.Visible = true;
					m_ctrlVScrollBar.Height = Height;

					iHeight = CalculateDisplayHeight(Width - m_ctrlVScrollBar.Width);

					// Set the range.
					m_ctrlVScrollBar.Minimum = 0;
					m_ctrlVScrollBar.Maximum = iHeight;
					m_ctrlVScrollBar.SmallChange = 20;

					// Set the large change which is the height of the panel in terms
					// of the scroll bar.
					m_ctrlVScrollBar.LargeChange = (m_ctrlVScrollBar.Maximum - m_ctrlVScrollBar.Minimum) * Height / iHeight;

					if (m_ctrlVScrollBar.Value > 0)
						m_ctrlScrollPanel.Top = -m_ctrlVScrollBar.Value;
				}
				else
					m_ctrlVScrollBar.Visible = false;
			}

			m_ctrlScrollPanel.ResumeLayout();
			ResumeLayout();
		}

		/// <summary>
		/// Calculate the height of the content of the panel.
		/// </summary>
		/// <param name="iMaxWidth"></param>
		/// <returns>the bottom position of the content.</returns>
		public int CalculateDisplayHeight(int iMaxWidth)
		{
			int iHeight = 0;
			int iWidth = iMaxWidth;

			if (m_ctrlCloseButtonLabel != null)
				m_ctrlCloseButtonLabel.Height = 0;

			// The panel can't be opened, so only its single control is shown.
			if (IsOpenable == false)
			{
				m_ctrlScrollPanel.Location = new Point(0, 3);

				IGCUIControl ctrlControl = m_listControls[0];
				((Control)ctrlControl).SuspendLayout();
				ctrlControl.Location = new Point(this.XMargin, iHeight);

				// NOTE: this sets the parameter in the object and the propagates the change
				//       up to the real UI control.  Watch out!
				ctrlControl.MaximumSize = new Size(iWidth - 2 * XMargin, MaximumSize.Height);
				ctrlControl.RefreshDisplay();

				if (ctrlControl.Height != 0 && ctrlControl.Width != 0)
					iHeight += ctrlControl.Height;

				// Set the height and width here.
				m_ctrlScrollPanel.Height = iHeight;
				m_ctrlScrollPanel.Width = iWidth;
				
				int controlBottomPosition = m_ctrlScrollPanel.Bottom; // no scroll.

				if (m_listControls[0].TabStop)
					m_listControls[0].TabIndex = 0;
		
				// Restart the layout logic.
				((Control)ctrlControl).ResumeLayout(false);

				return controlBottomPosition;
			}

			// If the panel is closed, only the close button is shown.
			if (IsOpened == false)
			{
				// Create close button.
				if (m_ctrlCloseButtonLabel == null)
				{
					m_ctrlCloseButtonLabel = new VGAWorkflowButton();
					m_ctrlCloseButtonLabel.TabStop = false;
					m_ctrlCloseButtonLabel.ButtonClicked += new EventHandler(eventHandler_CloseButtonClick);
					Controls.Add(m_ctrlCloseButtonLabel);
					m_ctrlCloseButtonLabel.Height = 0;
				}

				// Now true.
				m_ctrlCloseButtonLabel.TabStop = true;

				m_ctrlCloseButtonLabel.MaximumSize = new Size(iMaxWidth - (2 * XMargin), int.MaxValue);

				m_ctrlCloseButtonLabel.LabelText = NLSmartString.FromFixedText(Task.TaskName.ToString().Split(new char[] { ':', '：' })[0]); // '：' is a full-width colon symbol.
				m_ctrlCloseButtonLabel.Location = new Point(XMargin, 3);
				string[] strTaskName = Task.TaskName.ToString().Split(new char[] { ':', '：' });
				m_ctrlCloseButtonLabel.ValueText = strTaskName.Length != 1 ? NLSmartString.FromFixedText(strTaskName[1].TrimStart(' ')) : SCS900Strings.Btn_Change;

				m_ctrlScrollPanel.Visible = false;
				m_ctrlCloseButtonLabel.RefreshDisplay();

				return m_ctrlCloseButtonLabel.Bottom;
			}
			else
			{
				// Make the scroll panel visible.
				m_ctrlScrollPanel.Visible = true;
				m_ctrlScrollPanel.Location = new Point(0, 0);

				// Lay out the controls one after another.
				ControlFlowLayout layout = new ControlFlowLayout();
				layout.OriginX = 0;
				layout.OriginY = 0;
				layout.RightMargin = XInterval;
				layout.LineSpacing = 0;
				layout.AvailableWidth = iWidth;
				layout.LeftMargin = XMargin;
				layout.BottomMargin = YMargin;

				for (int c = 0; c < m_listControls.Count; c++)
				{
					m_listControls[c].MaximumSize = new Size(iMaxWidth - (2 * this.XMargin), MaximumSize.Height);
					layout.LayoutControl(m_listControls[c]);
				}

				iHeight = layout.ContentHeight;

				m_ctrlScrollPanel.Height = iHeight;
				m_ctrlScrollPanel.Width = iWidth;

				int bottom = m_ctrlScrollPanel.Bottom;

				// Set the tab values for each control that is a tab stop.
				int iTabIndex = 0;
				for (int i = 0; i < m_listControls.Count; i++)
				{
					if (m_listControls[i].TabStop)
						m_listControls[i].TabIndex = iTabIndex++;
				}

				return bottom;
			}
		}

		/// <summary>
		/// handler for close button clicking.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void eventHandler_CloseButtonClick(Object sender, EventArgs e)
		{
			// Notify the observers of the change in State for this command.
			if (m_evtButtonChangeClick != null)
				m_evtButtonChangeClick(this, null);
		}

		/// <summary>
		/// handler for starting editing.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="c"></param>
		private void eventHandler_StartEditing(Object sender, VGAUIBaseControl.StartEditingEventArgs c)
		{
			if (IsOpenable)
				return;

			IsEditButtonClickRequest = true;
			if (m_evtStartEditingRequired != null)
				// let taskbody handle this event
				m_evtStartEditingRequired(this, new TaskEventArgs(Task, c.ActionType));
			IsEditButtonClickRequest = false;
		}

		/// <summary>
		/// handler for finishing editing.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="c"></param>
		private void eventHandler_FinishEditing(Object sender, EventArgs c)
		{
			if (IsOpenable)
				return;

			// let taskbody handle this event
			if (m_evtFinishEditingRequired != null)
				m_evtFinishEditingRequired(this, null);
		}

		/// <summary>
		/// handler for canceling editing.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="c"></param>
		private void eventHandler_CancelEditing(Object sender, EventArgs c)
		{
			if (IsOpenable)
				return;
			
			// let taskbody handle this event
			if (m_evtCancelEditingRequired != null)
				m_evtCancelEditingRequired(this, null);
		}
		
		/// <summary>
		/// Call the specified handler on the thread owning this panel.
		/// </summary>
		/// 
		/// <param name="handler">handler to be called.</param>
		public void Invoke(EventHandler handler)
		{
			if (this.InvokeRequired == true)
				base.Invoke(handler); // invoke through .Net framework to ensure synchronization.
			else
				handler(this, null);
		}

		/// <summary>
		/// handler for key down event.
		/// </summary>
		/// <param name="e"></param>
		public override void HandleKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (e.Handled)
				return;

			// for the right function key.
			if (e.KeyCode == Keys.F3 || e.KeyValue == 196)
			{
				if (RightFunctionKeyPressed != null)
				{
					e.Handled = true;
					RightFunctionKeyPressed(this, new EventArgs());
					return;
				}
			}

			// for scroll bar.
			if (m_ctrlVScrollBar.Visible)
			{
				if (e.KeyCode == Keys.Up)
				{
					if (m_ctrlVScrollBar.Value > 0)
					{
						m_ctrlVScrollBar.Value -= System.Math.Min(m_ctrlVScrollBar.Value, m_ctrlVScrollBar.SmallChange);
					}

					e.Handled = true;
				}
				else if (e.KeyCode == Keys.Down)
				{
					// If value is less than maximum then add.
					if (m_ctrlVScrollBar.Value < m_ctrlVScrollBar.Maximum)
					{
						m_ctrlVScrollBar.Value += System.Math.Min(m_ctrlVScrollBar.Maximum - m_ctrlVScrollBar.Value, m_ctrlVScrollBar.SmallChange);
					}

					e.Handled = true;
				}
				return;
			}

			if (MainControl != null)
				MainControl.HandleKeyDown(e);
		}

		/// <summary>
		/// handler for key up event.
		/// </summary>
		/// <param name="e"></param>
		public override void HandleKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);

			if (e.Handled)
				return;

			// the scroll bar consumes the up and down keys.
			if (m_ctrlVScrollBar.Visible)
			{
				if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
					e.Handled = true;
				return;
			}

			if (MainControl != null)
				MainControl.HandleKeyUp(e);
		}

		/// <summary>
		/// open the combobox list, if available.
		/// </summary>
		/// <param name="comboBox"></param>
		/// <param name="bIsByKey"></param>
		void TryOpenComboBoxListForm(VGAWorkflowComboBoxControl comboBox, bool bIsByKey)
		{
			comboBox.ShowDropdown(bIsByKey, true);
		}

		/// <summary>
		/// start action type specific to this panel.
		/// </summary>
		/// <param name="eActionType">action type.</param>
		public void StartAction(NextPanelActionType eActionType)
		{
			switch (eActionType)
			{
				case NextPanelActionType.POP_UP_COMBOBOX_DROPDOWN:
				case NextPanelActionType.POP_UP_COMBOBOX_DROPDOWN_KEY:
					if (m_listControls.Count == 1)
					{
						VGAWorkflowComboBoxControl comboBox = m_listControls[0] as VGAWorkflowComboBoxControl;

						if (comboBox != null)
						{
							bool byKey = eActionType == NextPanelActionType.POP_UP_COMBOBOX_DROPDOWN_KEY;
							BeginInvoke(new ShowComboDropdownDelegate(TryOpenComboBoxListForm), new Object[] { comboBox, byKey } );	
						}
					}
					break;
			}
		}

		/// <summary>
		/// specifies a control to be the main control.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="bInitialFocusOnMainControl"></param>
		public void SetMainControl(IGCUIControl control, bool bInitialFocusOnMainControl)
		{
			SetMainControl(control, bInitialFocusOnMainControl, 0);
		}

		/// <summary>
		/// specifies a control to be the main control.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="bInitialFocusOnMainControl"></param>
		/// <param name="iMarginRow"></param>
		public void SetMainControl(IGCUIControl control, bool bInitialFocusOnMainControl, int iMarginRow)
		{
			IGCMainControl mainControl = control as IGCMainControl;

			if (mainControl == null)
				return;

			if (MainControl != null)
				MainControl.UserInputProcessHandler -= new UserInputProcessEventHandler(processUserInput);

			MainControl = mainControl;

			FocusInitialOnMainControl = bInitialFocusOnMainControl;

			MainControl.MarginRow = iMarginRow;

			MainControl.UserInputProcessHandler += new UserInputProcessEventHandler(processUserInput);
		}

		/// <summary>
		/// process user input.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void processUserInput(object sender, UserInputProcessEventArgs e)
		{
			if (IsDataValidated)
				return;

			if (VerificationInitiator == null || VerificationInitiator == sender)
				return;

			e.ProcessRequired = true;

			DataVerificationEventArgs dataVerificationArgs = new DataVerificationEventArgs((KeyEventArgs)null);
			invokeVerifyData(VerificationInitiator, dataVerificationArgs, false);
			e.ProcessSucceeded = dataVerificationArgs.IsSucceeded;
		}

		private void eventHandler_VerifyData(object sender, DataVerificationEventArgs e)
		{
			invokeVerifyData(sender, e, true);
		}

		/// <summary>
		/// generarl event handler for data verification.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="eventVerifyData"></param>
		/// <param name="bBeginInvoke"></param>
		private void invokeVerifyData(object sender, DataVerificationEventArgs eventVerifyData, bool bBeginInvoke)
		{
			if (m_bEventVerifyDataReentering == true)
				return;

			if (MainControl == null || IsOpened == false)
				return;

			m_bEventVerifyDataReentering = true;

			bool bSuccess = true;
			if (m_evtVerifyDataRequired != null)
			{
				m_evtVerifyDataRequired(this, eventVerifyData);
				bSuccess = eventVerifyData.IsSucceeded;
			}

			if (eventVerifyData.KeyEvent != null)
			{
				if (eventVerifyData.KeyEvent.KeyCode == Keys.Tab)
				{
					m_bEventVerifyDataReentering = false;
					return;
				}
			}

			if (bBeginInvoke == false && bSuccess == true)
			{
				m_bEventVerifyDataReentering = false;
				return;
			}

			if (MainControl != null)
				BeginInvoke(new EventHandler(eventHandler_SetFocus), (bSuccess == true ? (object)MainControl : sender), new EventArgs());
		}

		/// <summary>
		/// handler for setting focus on the specified control.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="c"></param>
		private void eventHandler_SetFocus(object sender, EventArgs c)
		{
			Control ctrlControl = sender as Control;

			if (ctrlControl != null)
			{
				if (ctrlControl.Focused == false)
				{
					ctrlControl.Focus();
				}
			}
			
			m_bEventVerifyDataReentering = false;
		}

		/// <summary>
		/// handler cancel verification event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="c"></param>
		private void eventHandler_CancelVerification(object sender, KeyEventArgs c)
		{
			if (MainControl != null && MainControl.ShouldHaveFocusWhenCancelling)
			{
				BeginInvoke(new EventHandler(eventHandler_SetFocus), MainControl, new EventArgs());
				return;
			}

			FindForm().InvokeKeyDownActions(c);
		}

		/// <summary>
		/// handler go to next control event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="c"></param>
		private void eventHandler_GoToNextControl(object sender, NextControlEventArgs c)
		{
			Control ctrlControl = sender as Control;

			if (ctrlControl == null)
				return;

			VGABaseForm pfrm = FindForm();

			if (pfrm == null)
				return;

			if (pfrm.SelectNextControl(ctrlControl, c.IsForward, true, true, true) == false && MainControl != null)
				BeginInvoke(new EventHandler(eventHandler_SetFocus), MainControl, new EventArgs());
		}

		/// <summary>
		/// handler verifying data needed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="c"></param>
		private void eventHandler_VerifyDataNeeded(object sender, EventArgs c)
		{
			IsDataValidated = false;
			VerificationInitiator = sender;
		}
		
		/// <summary>
		/// handler for refreshing the display.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="c"></param>
		private void eventHandler_RefreshDisplay(object sender, EventArgs c)
		{
			m_dialog?.RefreshDisplay();
		}

		/// <summary>
		/// handler for changing value.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void eventHandler_ValueChanged(object sender, EventArgs e)
		{
			// Scroll the content of the panel.
			m_ctrlScrollPanel.Top = -m_ctrlVScrollBar.Value;
		}

		/// <summary>
		/// set focus to main contorl inside of this panel.
		/// </summary>
		public void SetFocusToMainControl()
		{
			if (MainControl != null && MainControl.ShouldGetFocusAfterValidatingData == true)
				eventHandler_SetFocus(MainControl, new EventArgs());
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_ctrlVScrollBar = new SmartVScrollBar();
			this.m_ctrlScrollPanel = new Panel();
			this.m_ctrlScrollPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_ctrlVScrollBar
			// 
			this.m_ctrlVScrollBar.Dock = DockStyle.Right;
			this.m_ctrlVScrollBar.Location = new Point(375, 0);
			this.m_ctrlVScrollBar.Name = "m_ctrlVScrollBar";
			this.m_ctrlVScrollBar.TabStop = false;
			this.m_ctrlVScrollBar.Visible = false;
			this.m_ctrlVScrollBar.ValueChanged += new EventHandler(this.eventHandler_ValueChanged);
			// 
			// m_ctrlScrollPanel
			// 
			this.m_ctrlScrollPanel.BackColor = GUISettings.ControlBackgroundColor;
			this.m_ctrlScrollPanel.Location = new Point(0, 23);
			this.m_ctrlScrollPanel.Name = "m_ctrlScrollPanel";
			this.m_ctrlScrollPanel.Size = new Size(375, 177);
			this.m_ctrlScrollPanel.TabStop = true;
			this.m_ctrlScrollPanel.TabIndex = 0;
			// 
			// VGAExpandablePanel
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = GUISettings.ControlBackgroundColor;
			this.Controls.Add(this.m_ctrlVScrollBar);
			this.Controls.Add(this.m_ctrlScrollPanel);
			this.Name = "VGAExpandablePanel";
			this.Size = new Size(399, 209);
			this.m_ctrlScrollPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/************************************************************************/
		/*                      IGCUIControl                                    */
		/************************************************************************/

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

		Rectangle IGCUIControl.ClientRectangle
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

		/// <summary>
		/// delegate for opening the dropdown of a combobox.
		/// </summary>
		private delegate void ShowComboDropdownDelegate(VGAWorkflowComboBoxControl comboBox, bool bIsByKey);
	}
}
