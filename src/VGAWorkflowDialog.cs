/*
 * Hosts a dialog built from expandable panels, one per workflow task, and re-raises their events
 * as the dialog's own task events. AddExpandablePanel creates each panel, wires its events and
 * records it in panelList, and RemoveExpandablePanel undoes that wiring. Dispose and ResetState
 * both empty the list. Key handling, layout, focus, title hiding and the main control lookup all
 * scan that same list for the active panel. Key presses go to the dialog's shortcuts first and
 * reach the active panel only when no shortcut handled them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.SCS900.Framework.Workflow;
using Brimeto.SCS900.Testing.API;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
	public class VGAWorkflowDialog : VGAFlowLayoutDialog, IGCUIControl, IDisposable, ITestableElement, IGCForm, ITestDialog, ITestTranslatableForm, IGCDialog, IGCFlowLayoutDialog, IGCWorkflowDialog
	{
		private PanelBasedWorkflow workflow;
		/// <summary>
		/// Panels in the order they were added. That order sets tab order in the stacked layout,
		/// and the active-panel lookups stop at the first match in it.
		/// </summary>
		private List<VGAExpandablePanel> panelList;

		#region Public events from IGCWorkflowDialog

		public event TaskEventHandler OnActivateTask;
		public event TaskEventHandler OnDeactivateTask;
		public event TaskEventHandler OnOpenTask;
		public event AcceptTaskEventHandler OnAcceptTask;
		public event DataVerificationEventHandler OnVerifyData;

		#endregion

		#region Constructors

		public VGAWorkflowDialog( PanelBasedWorkflow workflow, bool bCreatedForPool )
		{
			this.workflow = workflow;			
			this.panelList = new List<VGAExpandablePanel>();

			// Key-down goes through the base class's KeyDownActions hook, while key-up uses the
			// control's ordinary KeyUp event.
			this.KeyDownActions += new KeyEventHandler( this.OnWorkflowKeyDown );
			this.KeyUp += new KeyEventHandler( this.OnWorkflowKeyUp );
		}

		#endregion

		internal override void ResetState()
		{
			base.ResetState();
			// Only the list is reset: the panels are neither disposed nor unsubscribed here,
			// unlike in Dispose.
			panelList.Clear();
		}


		#region Disposable

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Panels are disposed before the list is cleared, because after the clear nothing
				// here still refers to them.
				foreach( VGAExpandablePanel panel in panelList )
				{
					panel.Dispose();
				}
				panelList.Clear();
			}

			base.Dispose( disposing );
		}

		#endregion


		#region Methods from IGCWorkflowDialog

		public IGCExpandablePanel AddExpandablePanel( WorkflowPanelTask task )
		{	
			VGAExpandablePanel expandablePanel = new VGAExpandablePanel( this, task );
			expandablePanel.TaskRequested += new TaskEventHandler( OnPanelActivate );
			expandablePanel.EditingCancelled += new EventHandler( OnPanelDeactivate );
			expandablePanel.ButtonClicked += new EventHandler( OnPanelOpen );
			expandablePanel.EditingFinished += new EventHandler( OnPanelAccept );
			expandablePanel.Activated += new EventHandler( OnTabselectedTaskChanged );
			expandablePanel.DataVerifying += new DataVerificationEventHandler( OnPanelVerifyData );
			// The panel starts at zero size; RefreshControlsDisplay gives it its real size during
			// layout.
			expandablePanel.Size = new Size( 0, 0 );
			
			TurnOnDoubleBuffering( expandablePanel );

			AddControl( expandablePanel );
			panelList.Add( expandablePanel );

			return expandablePanel;
		}

		public void RemoveExpandablePanel( IGCExpandablePanel panelToRemove )
		{
			// Matching is by reference, so a panel that is not in the list is silently ignored.
			for( int i = 0; i < panelList.Count; i++ )
			{
				if( panelToRemove == panelList[i] )
				{
					VGAExpandablePanel panel = panelToRemove as VGAExpandablePanel;
					if( panel != null )
					{
						// Unsubscribing with new delegate instances works because delegate
						// equality compares target and method, so these lines remove the handlers
						// added in AddExpandablePanel.
						panel.EditingFinished -= new EventHandler( OnPanelAccept );
						panel.TaskRequested -= new TaskEventHandler( OnPanelActivate );
						panel.EditingCancelled -= new EventHandler( OnPanelDeactivate );
						panel.ButtonClicked -= new EventHandler( OnPanelOpen );
						panel.Activated -= new EventHandler( OnTabselectedTaskChanged );
						panel.DataVerifying -= new DataVerificationEventHandler( OnPanelVerifyData );
						RemoveControl( panel );
						panelList.Remove( panel );
					}

					return;
				}
			}
		}

		public void AddTab( WorkflowPanelTask task )
		{
			this.tabControl.AddTab( task.TaskName, task );
		}
		public void RemoveAllTabs()
		{
			this.tabControl.RemoveAllTabs();
		}

		private void SetActiveTab( WorkflowPanelTask task )
		{
			this.tabControl.SetActiveTab( task );
		}

		#endregion

		/// <summary>
		/// Each forwarder below reacts only when the sender is a panel. Activate and verify pass
		/// the panel's event args straight through, while the others build new args from
		/// panel.Task.
		/// </summary>
		private void OnPanelActivate( object sender, TaskEventArgs e )
		{
			VGAExpandablePanel panel = sender as VGAExpandablePanel;
			if( panel != null )
			{
				if( OnActivateTask != null )
				{
					OnActivateTask( this, e );
				}
			}
		}

		private void OnPanelDeactivate( object sender, System.EventArgs e )
		{
			VGAExpandablePanel panel = sender as VGAExpandablePanel;
			if( panel != null )
			{
				if( OnDeactivateTask != null )
				{
					OnDeactivateTask( this, new TaskEventArgs( panel.Task ) );
				}
			}
		}

		private void OnPanelOpen( object sender, System.EventArgs e )
		{
			VGAExpandablePanel panel = sender as VGAExpandablePanel;
			if( panel != null )
			{
				panel.Focus();
				if( OnOpenTask != null )
				{
					OnOpenTask( this, new TaskEventArgs( panel.Task ) );
				}
			}
		}
		
		private void OnPanelAccept( object sender, System.EventArgs e )
		{
			VGAExpandablePanel panel = sender as VGAExpandablePanel;
			if( panel != null )
			{
				if( OnAcceptTask != null )
				{
					// Finishing an edit passes null as the second task. The tab-opened path in
					// OnTabControlOpenPanel passes the selected task there instead.
					OnAcceptTask( this, new AcceptTaskEventArgs( panel.Task, null ) );
				}
			}
		}

		private void OnTabselectedTaskChanged( object sender, System.EventArgs e )
		{
			WorkflowPanelTask selectedTask = sender as WorkflowPanelTask;
			if( selectedTask != null )
			{
				this.SetActiveTab( selectedTask );
			}
		}

		private void OnPanelVerifyData( object sender, DataVerificationEventArgs e )
		{
			VGAExpandablePanel panel = sender as VGAExpandablePanel;
			if( panel != null )
			{
				if (OnVerifyData != null)
				{
					this.OnVerifyData(this, e);
				}
			}
		}

		/// <summary>
		/// Returns the first panel in list order whose IsActive is true, or null when none is
		/// active.
		/// </summary>
		protected override VGAExpandablePanel GetActivePanel()
		{
			for (int i = 0; i < this.panelList.Count; i++)
			{
				if (this.panelList[i].IsActive == true)
				{
					return this.panelList[i];
				}
			}
			return null;
		}

		private void OnWorkflowKeyDown( object sender, KeyEventArgs e )
		{
			// While a control popup is showing, neither the shortcuts nor forwarding to the panel
			// happen.
			if ( HasControlPopup )
			{
				return;
			}

			VGAExpandablePanel activePanel = this.GetActivePanel();
			switch (e.KeyCode)
			{
				case Keys.Enter:
					this.okButton.PerformButtonClick();
					e.Handled = true;
					break;

				// Escape and F1 both act as Cancel.
				case Keys.Escape:
				case Keys.F1:
					this.cancelButton.PerformButtonClick();
					e.Handled = true;
					break;

				case Keys.Back:
				case Keys.F2:
					// Back and F2 trigger the back button only when an active panel exists and is
					// not in editing mode. Otherwise the key stays unhandled and reaches the
					// active panel's HandleKeyDown, so an editor still receives Backspace.
					if (activePanel != null && activePanel.IsControlInEditingMode == false)
					{
						this.backButton.PerformButtonClick();
						e.Handled = true;
					}
					break;
			}

			if ( e.Handled )
			{
				return;
			}

			if ( activePanel != null )
			{
				activePanel.HandleKeyDown( e );
			}
		}

		private void OnWorkflowKeyUp( object sender, KeyEventArgs e )
		{
			VGAExpandablePanel activePanel = this.GetActivePanel();
			if (activePanel != null)
			{
				activePanel.HandleKeyUp(e);
			}
		}

		/// <summary>
		/// Has two layout modes. If some panel is active, openable and opened, only the first such
		/// panel is laid out within maxWidth × maxHeight. It gets TabIndex 0, every other panel is
		/// shrunk to zero size, and its height alone is returned. Otherwise all panels are stacked
		/// with unbounded height and given tab indices in list order, and their heights are summed.
		/// For example, three unopened panels of heights 40, 60 and 30 return 130.
		/// </summary>
		protected override int RefreshControlsDisplay( int maxWidth, int maxHeight, ref bool suppressSecondRefresh )
		{
			int totalHeight = 0;
			
			NLTimeIt timeit1 = NLTimeIt.Create(StringLookup.Decrypt("", 62695));

			for ( int i = 0; i < this.panelList.Count; i++ )
			{
				VGAExpandablePanel panel = this.panelList[i];
				// Hidden panels lose TabStop, so the stacked layout below skips them when
				// numbering tab indices. Nothing here sets TabStop back to true.
				if ( panel.IsHidden )
				{
					panel.TabStop = false;
				}
			}

			for (int i = 0; i < this.panelList.Count; i++)
			{
				VGAExpandablePanel panel = this.panelList[i];
				NLTimeIt timeit2 = NLTimeIt.Create(StringLookup.Decrypt("", 61897));
				// Panels that do not qualify for the single-panel mode are skipped. The timing
				// scope is disposed before continuing.
				if ((panel.IsActive == false) || (panel.IsOpenable == false) || (panel.IsOpened == false))
				{
					timeit2.Dispose();
					continue;
				}

				if ( !panel.IsTallPanel )
				{
					// The flag is cleared only for a non-tall opened panel; in every other case it
					// keeps the value the caller passed in.
					suppressSecondRefresh = false;
				}

				panel.MaximumSize = new Size(maxWidth, maxHeight);
				panel.RefreshDisplay();

				if ( panel.TabStop )
				{
					panel.TabIndex = 0;
				}

				totalHeight += ( panel as Control ).Height;

				// Collapsing the other panels leaves the opened panel as the only visible one.
				for ( int j = 0; j < this.panelList.Count; j++ )
				{
					if ( j != i )
					{
						this.panelList[j].Size = new Size( 0, 0 );
					}
				}

				timeit1.Dispose();
				return totalHeight;
			}

			int tabIndex = 0;
			for ( int i = 0; i < this.panelList.Count; i++ )
			{
				VGAExpandablePanel panel = this.panelList[i];
				// Height is unbounded here, so each panel takes its natural height and the caller
				// receives the full stacked total.
				panel.MaximumSize = new Size( maxWidth, int.MaxValue );
				panel.RefreshDisplay();

				if ( panel.TabStop )
				{
					// Tab indices are numbered from 0 in list order and are given only to panels
					// that have TabStop.
					panel.TabIndex = tabIndex++;
				}

				totalHeight += ( panel as Control ).Height;
			}
			
			timeit1.Dispose();

			return totalHeight;
		}

		/// <summary>
		/// Every active panel is focused in turn, so if several are active the last one in the list
		/// keeps focus.
		/// </summary>
		protected override void SetFocusToActiveControl()
		{
			for ( int i = 0; i < this.panelList.Count; i++ )
			{
				VGAExpandablePanel panel = this.panelList[i];
				if (panel.IsActive == true)
				{
					panel.Focus();
				}
			}
		}

		protected override void OnTabControlOpenPanel(object sender, System.EventArgs e)
		{
			WorkflowPanelTask selectedTask = sender as WorkflowPanelTask;
			if ( selectedTask == null )
			{
				return;
			}

			// activePanel may be null, in which case the accept event carries a null current task
			// alongside the selected one.
			VGAExpandablePanel activePanel = this.GetActivePanel();

			if ( this.OnAcceptTask != null )
			{
				NLTimeIt timeitR = NLTimeIt.Create(StringLookup.Decrypt("", 60457));
				// Selecting a tab is reported as accepting the current task, with the selected
				// task given as the second argument.
				this.OnAcceptTask( this, new AcceptTaskEventArgs( activePanel == null ? null : activePanel.Task, selectedTask ) );
				timeitR.Dispose();
			}
		}

		#region IGCDialog Members

		/// <summary>
		/// Call this before validation and EndDataValidation afterwards. Together they return
		/// whichever control was recorded in LastAccessedDataValidationControl between the two
		/// calls, or null if none was.
		/// </summary>
		public void StartDataValidation()
		{
			this.IsProcessingDataValidation = true;
			this.LastAccessedDataValidationControl = null;
		}

		public System.Windows.Forms.Control EndDataValidation()
		{
			this.IsProcessingDataValidation = false;
			return this.LastAccessedDataValidationControl;
		}

		protected override bool ShouldHideTitleControl
		{
			get
			{
				// The first active, openable and opened panel decides; with no such panel the
				// title stays visible.
				for ( int i = 0; i < this.panelList.Count; i++ )
				{
					VGAExpandablePanel panel = this.panelList[i];
					if (panel.IsActive == true && panel.IsOpenable && panel.IsOpened )
					{
						return panel.ShouldHideTitle;
					}
				}

				return false;
			}
		}


		protected override IGCMainControl MainControl
		{
			get
			{
				// The getter prefers the main control of the first active, openable and opened
				// panel. If that panel has none, or no panel is opened, it falls back to the main
				// control of the first active panel that has one. For example, if panel 0 is
				// active with a main control and panel 1 is active and opened but has none, panel
				// 0's control is returned.
				IGCMainControl mainControl = null;
				IGCMainControl fallbackControl = null;
				for ( int i = 0; i < this.panelList.Count; i++ )
				{
					VGAExpandablePanel panel = this.panelList[i];
					if (panel.IsActive == true && panel.MainControl != null)
					{
						if ( fallbackControl == null )
						{
							fallbackControl = panel.MainControl;
						}
					}

					if (panel.IsActive == true && panel.IsOpenable && panel.IsOpened  )
					{
						mainControl = panel.MainControl;
						break;
					}
				}

				if (mainControl == null)
				{
					mainControl = fallbackControl;
				}

				return mainControl;
			}
		}

	
		#region IGCUIControl Members

		/// <summary>
		/// These explicit interface members forward directly to the control's own properties of the
		/// same name, so both views always share one value.
		/// </summary>
		System.Drawing.Point IGCUIControl.Location
		{
			get
			{
				return this.Location;
			}
			set
			{
				this.Location = value;
			}
		}

		System.Drawing.Size IGCUIControl.Size
		{
			get
			{
				return this.Size;
			}
			set
			{
				this.Size = value;
			}
		}

		System.Drawing.Rectangle IGCUIControl.Bounds
		{
			get
			{
				return this.Bounds;
			}
			set
			{
				this.Bounds = value;
			}
		}

		int IGCUIControl.Width
		{
			get
			{
				return this.Width;
			}
			set
			{
				this.Width = value;
			}
		}

		int IGCUIControl.Height
		{
			get
			{
				return this.Height;
			}
			set
			{
				this.Height = value;
			}
		}

		bool IGCUIControl.Visible
		{
			get
			{
				return this.Visible;
			}
			set
			{
				this.Visible = value;
			}
		}

		bool IGCUIControl.Enabled
		{
			get
			{
				return this.Enabled;
			}
			set
			{
				this.Enabled = value;
			}
		}

		bool IGCUIControl.Capture
		{
			get
			{
				return this.Capture;
			}
			set
			{
				this.Capture = value;
			}
		}

		bool IGCUIControl.TabStop
		{
			get
			{
				return this.TabStop;
			}
			set
			{
				this.TabStop = value;
			}
		}

		int IGCUIControl.TabIndex
		{
			get
			{
				return this.TabIndex;
			}
			set
			{
				this.TabIndex = value;
			}
		}

		System.Drawing.Rectangle IGCUIControl.ClientRectangle
		{
			get
			{
				return this.ClientRectangle;
			}
		}

		DialogResult IGCDialog.DialogResult
		{
			get
			{
				return this.DialogResult;
			}
			set
			{
				this.DialogResult = value;
			}
		}

		/// <summary>
		/// Interface events subscribe to and unsubscribe from the control's own events, so handlers
		/// added through IGCUIControl fire just like directly attached ones.
		/// </summary>
		event PaintEventHandler IGCUIControl.Paint
		{
			add
			{
				this.Paint += value;
			}
			remove
			{
				this.Paint -= value;
			}
		}

		event MouseEventHandler IGCUIControl.MouseMove
		{
			add
			{
				this.MouseMove += value;
			}
			remove
			{
				this.MouseMove -= value;
			}
		}

		event MouseEventHandler IGCUIControl.MouseDown
		{
			add
			{
				this.MouseDown += value;
			}
			remove
			{
				this.MouseDown -= value;
			}
		}

		event MouseEventHandler IGCUIControl.MouseUp
		{
			add
			{
				this.MouseUp += value;
			}
			remove
			{
				this.MouseUp -= value;
			}
		}

		event KeyEventHandler IGCUIControl.KeyDown
		{
			add
			{
				this.KeyDown += value;
			}
			remove
			{
				this.KeyDown -= value;
			}
		}

		event KeyEventHandler IGCUIControl.KeyUp
		{
			add
			{
				this.KeyUp += value;
			}
			remove
			{
				this.KeyUp -= value;
			}
		}

		#endregion
		#endregion
	}
}
