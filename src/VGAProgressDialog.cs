using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;

using Brimeto.SCS900.Framework.Utilities;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// Provides the functionality that displays a progress dialog while waiting for a task that takes a
	/// significant amount of time.  This dialog can also display status information for the task being performed,
	/// and can be stopped by the user prematurely.
	/// </summary>
	public class VGAProgressDialog : VGAMessageBox, IProgressDialog
	{
		#region Delegates
		private delegate void StartHandler( );
		private delegate void UpdateHandler(NLSmartString StatusText, NLSmartString CancelText, int progress);
		private delegate void CloseHandler( );
		private delegate void TitleHandler(NLSmartString TitleText);
		private delegate void ShowProgressHandler(bool bShow, bool bShouldResetWaitCursor);
		#endregion

		#region Constants
		private const int PROGRESS_BAR_WIDTH = 30;
		#endregion

		ProgressBar m_ProgressBar;
		System.Windows.Forms.Timer m_Timer;

		/// <summary>
		/// The callback to call to notify that the user has pressed Cancel.
		/// </summary>
		public CancelCallback CancelCallback
		{
			get { return m_CancelCallback; }
			set { m_CancelCallback = value; }
		}
		CancelCallback m_CancelCallback;

		private ManualResetEvent m_GoEvent = new ManualResetEvent(false);
        private ManualResetEvent m_CancelEvent = new ManualResetEvent(false);

		/// <summary>
		/// The following variable is used to ensure that if the event is to be 
		/// shown, that the event will stay shown until it is actually displayed.
		/// </summary>
		bool m_ShouldBeShown = true;
		/// <summary>
		/// Indicates that the dialog is open and has not been closed yet.
		/// </summary>
		bool m_IsOpen;
		/// <summary>
		/// Indicates that the dialog was closed by EndAndDispose, so that
		/// closing it is not treated as a cancel by the user.
		/// </summary>
		bool m_HasBeenClosed;

		int m_ProgressPercentage;
		int CurrentProgressPercentage
		{
			get { return m_ProgressPercentage; }
			set { m_ProgressPercentage = value; }
		}
		
		/// <summary>
		/// The constructor.
		/// </summary>
		public VGAProgressDialog( VGABaseForm form )
			: base( form )
		{
			m_ProgressBar = BaseUIControlFactory.CreateProgressBar();
			m_ProgressBar.Height = PROGRESS_BAR_WIDTH;

			{
				PropertyInfo property = m_ProgressBar.GetType().GetProperty( "ForeColor", BindingFlags.Instance | BindingFlags.Public );
				property.SetValue( m_ProgressBar, Color.Gold, null );
			}

            m_Timer = Brimeto.SCS900.Framework.Utilities.TimerManager.CreateTimer(TimerType.GeneralUse);
            m_Timer.Interval = 25;
            m_Timer.Enabled = false;
			
			AddChildControl( m_ProgressBar );

            m_Timer.Tick += new EventHandler(OnProgressBarTimerTick);

			Init();
		}

		public void Init()
		{
			m_ShouldBeShown = true;
			m_GoEvent.Reset();
			m_CancelEvent.Reset();
			m_IsOpen = true;
			m_HasBeenClosed = false;
		}

		private void OnProgressBarTimerTick(object sender, EventArgs e)
		{
			int maximum = m_ProgressBar.Maximum;
			
			if (maximum == 1)
			{
				m_ProgressBar.Maximum = 100;
			}

			if (m_ProgressBar.Value > 0)
			{
				m_ProgressBar.Value -= 1;
				m_ProgressBar.Value += 1;
			}

			if (m_ProgressBar.Value != 100)
			{
				m_ProgressBar.Value += 1;
			}
			else
			{
				m_ProgressBar.Value = 1;
				m_ProgressBar.Maximum = 1;

				// This is needed because WinCE does not always do a complete refresh with just this value set.
				m_ProgressBar.Update();
			}
		}

		/// <summary>
		/// Sets the title of the dialog. This value will be displayed in the Windows CE title bar.
		/// </summary>
		public NLSmartString Title
		{
			set
			{
				Invoke
					(
					new TitleHandler( InternalSetDialogTitle ),
					new object[] { value }
					);
			}
		}

		/// <summary>
		/// Starts the Progress Dialog Window.
		/// </summary>
		public void Start( )
		{
			// Ensure that the window has been created (OnLoad called).
			m_GoEvent.WaitOne();

			Invoke
				(
				new StartHandler( InternalStart )
				);
		}

		private void InternalStart( )
		{
			// Enable the Cancel button.
			cancelButton.Enabled = true;

			RefreshProgressBar();

			// Reset the progress.
			m_ProgressBar.Value = 0;
			
			// Begin Progress Bar Animation
            m_Timer.Enabled = true;
		}

		/// <summary>
		/// Sets the progress percentage in the progress bar on the popup.
		/// </summary>
		public void Update( int iProgressPercentage )
		{
			Update( StatusText, CancelText, iProgressPercentage );
		}

		/// <summary>
		/// Sets the wait string.
		/// </summary>
		public void Update( NLSmartString waitingInfoText )
		{
			Update( waitingInfoText, CancelText, CurrentProgressPercentage );
		}

		/// <summary>
		/// Sets the wait string and progress.
		/// </summary>
		public void Update( NLSmartString waitingInfoText, int iProgressPercentage )
		{
			Update( waitingInfoText, CancelText, iProgressPercentage );
		}

		/// <summary>
		/// Updates the fields.
		/// </summary>
		public void Update( NLSmartString waitingInfoText, NLSmartString cancelText, int iProgressPercentage )
		{
			BeginInvoke
				(
				new UpdateHandler( InternalUpdate ),
				new object[] { waitingInfoText, cancelText, iProgressPercentage }
				);
		}

		private void InternalUpdate( NLSmartString StatusText, NLSmartString CancelText, int progress )
		{
			if (StatusText != null )
			{
			    this.StatusText = StatusText;
			    this.CancelText = CancelText;
			    CurrentProgressPercentage = progress;
			    RefreshDisplay();
			}
			
			if ( m_ProgressBar.Value + 15 > m_ProgressBar.Maximum )
			{
				m_ProgressBar.Value = m_ProgressBar.Maximum;
			}
			else
			{
				m_ProgressBar.Value += 15;
			}
			
			this.RefreshProgressBar();

			if ( m_IsOpen && VGABaseForm.ShowStringIds )
			{
				this.CycleAllLanguages();
			}
		}

		private void RefreshProgressBar()
		{
			Refresh();

			IGCUIControl formUnderActiveForm = BaseUIControlFactory.Instance.GetFormUnderActiveForm();
			formUnderActiveForm.Update();
		}

		/// <summary>
		/// Sets whether the progress bar should be shown.
		/// </summary>
		/// <param name="bShow"></param>
		public void ShowProgressBar( bool bShow )
		{
			ShowProgressBar( bShow, false );
		}

		/// <summary>
		/// Sets whether the progress bar should be shown.
		/// </summary>
		public void ShowProgressBar( bool bShow, bool bShouldResetWaitCursor )
		{
			// Marshal the call onto the dialog's thread when required.
			if( this.InvokeRequired == false )
			{
				InternalShowProgressBar(bShow, bShouldResetWaitCursor);
				return;
			}
			
			BeginInvoke( new ShowProgressHandler( InternalShowProgressBar ), new object[] { bShow, bShouldResetWaitCursor } );
		}
		
		/// <summary>
		/// Actually show the progress bar, this should be called in the form's thread.
		/// </summary>
		/// <param name="bShouldResetWaitCursor"></param>
		public void InternalShowProgressBar( bool bShow, bool bShouldResetWaitCursor )
		{
			// Save the progress bar status.
			m_ShouldBeShown = bShow;

			// Check whether the dialog has been created already.
			m_GoEvent.WaitOne( 0 , false );
		}

		private void InternalSetDialogTitle( NLSmartString TitleText )
		{
			if ( TitleText != null )
			{
                this.TitleText = TitleText;
				RefreshDisplay();
			}
		}
		
		/// <summary>
		/// Indicates whether the user has cancelled the task.
		/// </summary>
		public bool IsCancelled
		{
			get { return m_CancelEvent.WaitOne( 0, false ); }
		}

		/// <summary>
		/// Hides the cancel button from view.
		/// </summary>
		public void HideCancelButton()
		{
			ShowCancelButton = false;
		}

		/// <summary>
		/// Closes the dialog if it is still open.
		/// </summary>
		public void EndAndDispose( )
		{
			if ( m_IsOpen )
			{
				// Close the dialog on the same thread where it was opened.
				Invoke( new CloseHandler( InternalEndAndDispose ) );
			}
		}

		private void InternalEndAndDispose( )
		{
			// Set this flag so that closing the dialog is not treated as a cancel.
			m_HasBeenClosed = true;

			// Close the dialog.
			Close();

			// Forcing our windows on screen to redraw prevents the background flicker of the progress dialog window
			BaseUIControlFactory.Instance.GetFormUnderActiveForm().WinForm.Refresh();
		}

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Signal that the dialog has been created.
            m_GoEvent.Set();

            ShowProgressBar(m_ShouldBeShown);
        }

		/// <summary>
		/// Required to consistently respond to the "system close" event from the Title bar "X" button.
		/// This is where the user indicates that he wants to cancel action now.
		/// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
			m_IsOpen = false;

			HandleCancelProcessing();

			ShowProgressBar( false );

			m_Timer.Enabled = false;

            base.OnClosing(e);
		}

		private void HandleCancelProcessing()
		{
			if ( m_HasBeenClosed == false )
			{
				// Send cancel event.
				m_CancelEvent.Set();

				if ( null != m_CancelCallback )
				{
					Invoke( m_CancelCallback );
				}
			}

			m_CancelCallback = null;
		}

		public void ShowDialog()
		{
			ShowPopup();
		}
	}
}
