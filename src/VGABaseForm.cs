/*
 * Serves as the abstract base for full-screen forms. On load it sizes the window to the factory
 * screen size and hooks a shared refresh timer and the language controller, and it unhooks them
 * again while closing. Key events pass through OnKeyDown and OnKeyUp, which map keys to hardware
 * keys, run the KeyDownActions handlers in reverse order and, for Ctrl key combinations, drive the
 * language-cycling, string-report and snapshot helpers. Message boxes and the progress dialog are
 * created on first use, reused, marshalled to the UI thread when needed and disposed with the
 * form. Per-control work goes through ForEachControl, which returns false here, so the text
 * reports, automation lookups and timer ticks only reach controls in a subclass that overrides it.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.Resources;
using System.Linq;
using Brimeto.Notelib;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Resources.Strings;
using Brimeto.SCS900.Framework;
using Brimeto.SCS900.Framework.Settings;
using Brimeto.SCS900.Framework.Sounds;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    public abstract class VGABaseForm : Form, IGCUIControl, ITestableElement, IGCForm, ITestDialog, ITestTranslatableForm
	{
        #region Private Members

		/// <summary>
		/// Win32 index passed to GetWindowLong and SetWindowLong to select the extended window
		/// style, which the two composite-drawing methods read, change and write back.
		/// </summary>
		private const int GWL_EXSTYLE = -20;
		/// <summary>
		/// Extended style bit that makes Windows paint the window and all its descendants bottom to
		/// top with double buffering.
		/// </summary>
		private const int WS_EX_COMPOSITED = 0x02000000;
		/// <summary>
		/// Gap in pixels between the form's bottom edge and the text box that ShowPopupText draws.
		/// </summary>
		private const int MARGIN_SIZE = 16;

	    // Popup panel information.
		private VGAControlPopupPanel				m_theControlPopupPanel = null;
		/// <summary>
		/// Created by the first ShowMessageBox call and reused by every later one; its handlers are
		/// unhooked and it is disposed in Dispose.
		/// </summary>
		private	VGAMessageBox						m_theMessageBox = null;
		/// <summary>
		/// Created by the first CreateWaitMessageBox call, or again after it was disposed, and
		/// released in Dispose like the message box.
		/// </summary>
		private VGAProgressDialog					m_theProgressDialog = null;
		/// <summary>
		/// Backing store for the OnCancelPopup event; OnCancelPopupMessageBox raises it for the
		/// popup types it does not hide itself.
		/// </summary>
		private EventHandler						m_theOnCancelPopup = null;
		/// <summary>
		/// Number of InvokeRefresh calls whose queued callback has not run yet; InvokeRefreshHookup
		/// repaints only when the count falls to zero.
		/// </summary>
		private int									m_nInvokeRefreshCount = 0;
		/// <summary>
		/// True only while InvokeRefreshHookup is running RefreshDisplay, so an override can tell a
		/// queued refresh from a direct call.
		/// </summary>
		protected bool 	                            m_bFromInvokeRefresh = false;
		/// <summary>
		/// Set by the first Closing event so that the popup keyboard is killed only once, even if
		/// Closing is raised again after a cancelled close.
		/// </summary>
		private bool								m_bIsClosing = false;
		
		/// <summary>
		/// Static, so it is shared by all forms: OnKeyDown records the key and OnKeyUp clears it. A
		/// key up that finds None had no key down recorded since the last key up anywhere.
		/// </summary>
		private static Keys                         m_LastKeyDownValue = Keys.None;
		/// <summary>
		/// Static flag toggled by Ctrl+P, so it applies to every form at once.
		/// </summary>
		internal static bool                        ShowStringIds = false;
		/// <summary>
		/// True until the first CycleAllLanguages call, which alone runs the string consistency
		/// check.
		/// </summary>
		private bool								m_bTurnOnLanguages = true;

        /// <summary>
        /// Filled through ref by TakeSnapshot in TakeAndStoreSnapshot and
        /// GenerateDisplayStringsReport; set to null when a capture fails.
        /// </summary>
        private NLSmartBitmap						m_theSnapshot = null;
        private bool								m_bIsProcessingDataValidation = false;
        /// <summary>
        /// RecordValidationControl writes this only while IsProcessingDataValidation is true.
        /// </summary>
        private System.Windows.Forms.Control        m_theLastAccessedDataValidationControl = null;

        private bool m_bIsRefreshingDisplay;
        private object m_theApplicationData;

        /// <summary>
        /// Set by every ForceKeyboardDisplay assignment and cleared only after a queued refresh has
        /// run in InvokeRefreshHookup.
        /// </summary>
        private bool m_bInvokeRefreshNeededForForceKeyboardDisplay;
		private bool m_bForceKeyboardDisplay;
		/// <summary>
		/// Multicast handler list that InvokeKeyDownActions calls from the last added handler back
		/// to the first.
		/// </summary>
		private KeyEventHandler						m_theKeyDownActions;

        /// <summary>
        /// AutomationName uses the US English form of this name, and AutomationID falls back to it.
        /// </summary>
        protected abstract NLSmartString GetDialogName();

        protected bool IsProcessingDataValidation
        {
            get { return m_bIsProcessingDataValidation; }
            set { m_bIsProcessingDataValidation = value; }
        }

        protected System.Windows.Forms.Control LastAccessedDataValidationControl
        {
            get { return m_theLastAccessedDataValidationControl; }
            set { m_theLastAccessedDataValidationControl = value; }
        }

        /// <summary>
        /// A null or empty result makes AutomationID fall back to AutomationName.
        /// </summary>
        protected virtual string GetDialogID()
        {
            return null;
        }

        protected internal bool IsRefreshingDisplay
        {
            get { return m_bIsRefreshingDisplay; }
            set { m_bIsRefreshingDisplay = value; }
        }

        public object ApplicationData
        {
            get { return m_theApplicationData; }
            set { m_theApplicationData = value; }
        }

        public bool InvokeRefreshNeededForForceKeyboardDisplay
        {
            get { return m_bInvokeRefreshNeededForForceKeyboardDisplay; }
            set { m_bInvokeRefreshNeededForForceKeyboardDisplay = value; }
        }

		public bool ForceKeyboardDisplay
		{ 
			get { return m_bForceKeyboardDisplay;  }
			set 
			{ 
				m_bForceKeyboardDisplay = value; 
				// Any assignment, even of the value already held, marks that a queued refresh is
				// needed.
				InvokeRefreshNeededForForceKeyboardDisplay = true;
			}
		}

		public KeyEventHandler KeyDownActions
		{ 
			get { return m_theKeyDownActions; }
			set { m_theKeyDownActions = value; }
		}

        #endregion
	
		#region Constructors
        public VGABaseForm() : base()
		{
            AutoWidth = -1;
            // The base qualifier is needed because the private Closing method below hides the
            // inherited event of the same name.
            base.Closing += new System.ComponentModel.CancelEventHandler(Closing);  
            IsRefreshingDisplay = false;
            m_bFromInvokeRefresh = false;
            m_bInvokeRefreshNeededForForceKeyboardDisplay = false;
            m_bForceKeyboardDisplay = false;
            m_bIsClosing = false;
            // With KeyPreview the form gets key events before the focused control, so OnKeyDown
            // and OnKeyUp see every key.
            this.KeyPreview = true;
            LastAccessedDataValidationControl = null;
            m_theProgressDialog = null;
            m_theMessageBox = null;
            m_theSnapshot = null;
            IsProcessingDataValidation = false;
            m_bVisibleInLayout = true;
            m_bVisibleInLayoutButHide = false;
            this.TurnOnDoubleBuffering(this);
            // Reading Handle creates the window handle here in the constructor, if it does not
            // exist yet, so the gesture setup has a window to act on.
            NLGestures.ConfigureGestures(this.Handle);

        }

		/// <summary>
		/// Runs on every Closing event, including ones that another handler may cancel; the
		/// keyboard kill is guarded by m_bIsClosing, but the timer is unhooked each time.
		/// </summary>
		void Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!m_bIsClosing)
			{
				BaseUIControlFactory.KillPopUpKeyboard();
				m_bIsClosing = true;
			}

			// A new delegate instance still removes the one added in OnLoad, because delegate
			// removal matches on target and method.
			BaseUIControlFactory.Instance.refreshTimer.Tick -= new EventHandler(OnTimerUpdate);
		}

		/// <summary>
		/// Outside data validation the control is ignored, so LastAccessedDataValidationControl
		/// keeps whatever was recorded during the last validation.
		/// </summary>
		internal void RecordValidationControl(System.Windows.Forms.Control critControlToKeepForLater)
		{ 
			if (!IsProcessingDataValidation)
				return;
			LastAccessedDataValidationControl = critControlToKeepForLater;
		}

		protected void TurnOnCompositeDrawingForTopLevelForm()
		{
			// Read-modify-write keeps every other extended style bit and adds only the composited
			// bit.
			int exStyle = NLWinAPI.GetWindowLong(this.Handle,GWL_EXSTYLE);
			exStyle |= WS_EX_COMPOSITED;
			NLWinAPI.SetWindowLong(this.Handle,GWL_EXSTYLE,new IntPtr(exStyle));
		}

		internal void TurnOffCompositeDrawingForTopLevelForm()
		{
			int exStyle = NLWinAPI.GetWindowLong(this.Handle,GWL_EXSTYLE);
			// Clears only the composited bit and leaves the rest of the extended style unchanged.
			exStyle &= ~WS_EX_COMPOSITED;
			NLWinAPI.SetWindowLong(this.Handle,GWL_EXSTYLE,new IntPtr(exStyle));
		}

		internal void SetDoubleBufferedProperty(Control control, bool newStatus)
		{
			// DoubleBuffered is protected on Control, so it is reached through reflection as a
			// non-public instance property, which works on any control, not only this form.
			PropertyInfo pi = typeof(Control).GetProperty("DoubleBuffered",
				BindingFlags.NonPublic | BindingFlags.Instance);

			pi.SetValue(control,newStatus, null);    
		}

		protected void TurnOnDoubleBuffering(Control control)
		{
			SetDoubleBufferedProperty(control,true);
		}

        public System.Windows.Forms.Form WinForm
        {
            get { return this; }
        }

        #region IGCUIControl properties
        private bool m_bVisibleInLayout;

		public bool VisibleInLayout 
		{ 
			get { return m_bVisibleInLayout; }
			set { m_bVisibleInLayout = value; }
		}

        private bool m_bVisibleInLayoutButHide;

        public bool VisibleInLayoutButHide
        {
            get { return m_bVisibleInLayoutButHide;  }
            set { m_bVisibleInLayoutButHide = value; }
        }

        public bool IsCompactView { set { m_bIsCompactView = value;  } get { return m_bIsCompactView;  }}

        private bool m_bIsCompactView;

        public System.Drawing.Size MaximumSize
        {
            set { m_theMaximumSize = value;  }
            get { return m_theMaximumSize;  }
        }

        private System.Drawing.Size m_theMaximumSize;

        public int AutoWidth
        {
            get { return m_nAutoWidth;  }
            set { m_nAutoWidth = value;  }
        }

        private int m_nAutoWidth;

        public int CompoundZeroWidth
        {
            get { return m_nCompoundZeroWidth;  }
            set { m_nCompoundZeroWidth = value; }
        }

        private int m_nCompoundZeroWidth;

        /// <summary>
        /// Returns null because a form is the top of the IGCUIControl tree and has no parent
        /// control.
        /// </summary>
        public IGCUIControl ParentControl
        {
            get { return null; }
        }

        #endregion

        protected VGAControlPopupPanel ControlPopupPanel
		{
			get { return m_theControlPopupPanel; }
		}
	
		protected VGAMessageBox MessagePopupPanel
		{
			get { return m_theMessageBox; }
		}
	
		public event EventHandler OnCancelPopup
		{
			add { m_theOnCancelPopup += value; }
			remove { m_theOnCancelPopup -= value; }
		}

		/// <summary>
		/// BeginInvoke queues the callback on the UI thread and returns at once. The count goes up
		/// here and down in each callback, so three quick calls queue three callbacks, and only the
		/// third one, which brings the count back to 0, repaints.
		/// </summary>
		public void InvokeRefresh()
		{
			m_nInvokeRefreshCount++;
			BeginInvoke(new Action(InvokeRefreshHookup));
		}

		/// <summary>
		/// Invalidate without arguments marks each direct child for repainting but not its own
		/// children; the paint itself happens later, from the message loop.
		/// </summary>
		public virtual void RefreshDisplay()
		{
			foreach(System.Windows.Forms.Control control in this.Controls)
			{
				control.Invalidate();
			}
		}

		/// <summary>
		/// A form is top level, so the four IGCUIControl parent-collection members do nothing.
		/// </summary>
		public void AddToParentControl(IGCUIControl parentControl, System.Windows.Forms.Control.ControlCollection controls)
		{
		}
		
		public void AddToParentControlBefore(IGCUIControl parentControl, System.Windows.Forms.Control.ControlCollection controls, IGCUIControl existingControl)
		{
		}

		public void AddToParentControlAfter(IGCUIControl parentControl, System.Windows.Forms.Control.ControlCollection controls, IGCUIControl existingControl)
		{
		}

		public void RemoveFromParentControl(IGCUIControl parentControl, System.Windows.Forms.Control.ControlCollection controls)
		{
		}

		/// <summary>
		/// In the emulator the form takes its owner's location and gets a fixed dialog border with
		/// only a close box. Otherwise it moves to the screen origin. In both cases the client area
		/// becomes the factory screen size.
		/// </summary>
		protected virtual void EnsureVGAResolution()
		{
			if (BaseUIControlFactory.IsEmulatorUI)
			{
				if (Owner != null)
				{
					Location = ((System.Windows.Forms.Control)Owner).Location;
				}

				FormBorderStyle = FormBorderStyle.FixedDialog;
				if (!ControlBox)
				{
					ControlBox = true;
				}
				if (MaximizeBox)
				{
					MaximizeBox = false;
				}
				if (MinimizeBox)
				{
					MinimizeBox = false;
				}
			}
			else
			{
				Location = new Point(0,0);
			}

			ClientSize = new Size(BaseUIControlFactory.ScreenWidth,
				BaseUIControlFactory.ScreenHeight);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// VGABaseForm
			// 
			this.Name = "VGABaseForm";
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.TopMost = true;
			this.Location = new System.Drawing.Point(0, 52);
			this.ClientSize = new System.Drawing.Size(BaseUIControlFactory.ScreenWidth,
				BaseUIControlFactory.ScreenHeight);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Only when disposing managed state: each popup is unhooked from both handlers, detached
		/// from its owner, disposed and dropped, so later calls create new ones.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if ((m_theMessageBox != null) && !m_theMessageBox.IsDisposed)
				{
					m_theMessageBox.OnCancelPopup -= new EventHandler(OnCancelPopupMessageBox);
					m_theMessageBox.Dismissed -= new EventHandler(OnTimerFinished);
					m_theMessageBox.Owner = null;
					m_theMessageBox.Dispose();
					m_theMessageBox = null;
				}

				if ((m_theProgressDialog != null) && !m_theProgressDialog.IsDisposed)
				{
					m_theProgressDialog.OnCancelPopup -= new EventHandler(OnCancelPopupMessageBox);
					m_theProgressDialog.Dismissed -= new EventHandler(OnTimerFinished);
					m_theProgressDialog.Owner = null;
					m_theProgressDialog.Dispose();
					m_theProgressDialog = null;
				}
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Handlers run newest first, all with the same KeyEventArgs. With A added and then B, B
		/// runs before A, and A sees any Handled value that B set.
		/// </summary>
		internal void InvokeKeyDownActions(KeyEventArgs e)
		{ 
			if (KeyDownActions == null)
				return;
			Delegate[] delegateListObj = default(Delegate[]);
			int invocationCounter = default(int);
			delegateListObj = KeyDownActions.GetInvocationList();
			for (invocationCounter = delegateListObj.Length - 1; invocationCounter >= 0; invocationCounter -= 1)
			{
				((KeyEventHandler)(delegateListObj[invocationCounter]))(this, e);
			}
		}

		internal void SyncCapsLockState()
		{
			// The low bit of GetKeyState is the toggle state, so the on-screen keyboard's caps key
			// is toggled only when it disagrees with the real Caps Lock.
			bool realCapsKeyOn = (NLWinAPI.GetKeyState((uint)Keys.CapsLock) & 0x1) == 1;
			if (BaseUIControlFactory.IsKeyboardCapsKeyOn() != realCapsKeyOn)
				BaseUIControlFactory.ToggleKeyboardCapsKey();
		}

		protected bool PerformPreKeyDownProcessing(KeyEventArgs e)
		{ 
			// Returns false, so OnKeyDown always goes on past its pre-processing step.
			return false;
		}

		protected bool PerformPreKeyUpProcessing(KeyEventArgs e)
		{ 
			return false;
		}

		/// <summary>Windows CE hands the arrow keys to KeyDown (KeyPreview); the desktop frameworks take them
		/// first to move the focus. Leave them to KeyDown, as on the device.</summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			Keys keyCode = keyData & Keys.KeyCode;
			if (keyCode == Keys.Up || keyCode == Keys.Down || keyCode == Keys.Left || keyCode == Keys.Right)
				return false;
			return base.ProcessDialogKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			Keys keyData = e.KeyCode;			
			// Recorded before anything else, including when the key is later dropped, so OnKeyUp
			// can tell that a key down was seen.
			m_LastKeyDownValue = keyData;

			if (PerformPreKeyDownProcessing(e))
				return;

			if (m_LastKeyDownValue == Keys.CapsLock)
			{
				SyncCapsLockState();
			}

			// When ForEachControl reports true, which the lambda ties to IsLayoutDeferred on a
			// control or its children, the key is dropped: no hardware mapping, no KeyDownActions
			// and no KeyDown event.
			bool bHandled = ForEachControl(t => t.ForItselfAndEachChildControl(c => c.IsLayoutDeferred));
            
			if (bHandled)
			{
				return;
			}

			if (e.Handled == false)
			{
				NLPlatform.HardwareKeys hardwareKey;
				// Only keys that the platform maps to a hardware key reach OnHardwareKeyDown, and
				// its result becomes e.Handled.
				if (NLPlatform.Current.WindowsKeyToHardwareKey(e.KeyCode, out hardwareKey))
				{
					e.Handled = OnHardwareKeyDown(hardwareKey, e);
				}
            }
            
			// KeyDownActions run even when the key was handled above, and base.OnKeyDown then
			// raises the KeyDown event.
			InvokeKeyDownActions(e);
			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// With no key down recorded, Escape, the arrows, F1 and F2 still reach KeyDownActions,
			// which receive the key-up arguments.
			if (m_LastKeyDownValue == Keys.None)
			{
				if (e.KeyCode == Keys.Escape ||
					e.KeyCode == Keys.Up ||
					e.KeyCode == Keys.Down ||
					e.KeyCode == Keys.Right ||
					e.KeyCode == Keys.Left ||
					e.KeyCode == Keys.F1 ||
					e.KeyCode == Keys.F2)
				{
					InvokeKeyDownActions(e);
				}
			}

			// Cleared before the pre-processing return so that the next key up starts from no
			// recorded key.
			m_LastKeyDownValue = Keys.None;

			if (PerformPreKeyUpProcessing(e))
				return;

			if (e.Handled == false)
			{
				NLPlatform.HardwareKeys hardwareKey;
				if (NLPlatform.Current.WindowsKeyToHardwareKey(e.KeyCode, out hardwareKey))
				{
					e.Handled = OnHardwareKeyUp(hardwareKey, e);
				}
				else if (e.Control)
				{
					// Ctrl + L and Ctrl + O are passed on to the key down actions
					if ((e.KeyCode == Keys.L) || (e.KeyCode == Keys.O))
					{
						InvokeKeyDownActions(e);
					}
					else
					{
						e.Handled = HandleSpecialControlKey(e.KeyCode);
					}
				}
			}

			base.OnKeyUp(e);
		}

		/// <summary>
		/// Ctrl+A cycles through all languages with reports, Ctrl+N moves to the next language
		/// without a report, Ctrl+R saves the English and current-language reports, Ctrl+P toggles
		/// string IDs and Ctrl+S stores a snapshot. Only these five return true and mark the key
		/// handled.
		/// </summary>
		protected virtual bool HandleSpecialControlKey(Keys key)
		{
			switch (key)
			{
				case Keys.A:
					CycleAllLanguages();
					return true;
				case Keys.N:
					CycleSingleLanguage(false);
					return true;
				case Keys.R:
					SaveEnglishAndCurrentLanguageReport();
					return true;
				case Keys.P:
					ToggleLanguages();
					return true;
				case Keys.S:
					TakeAndStoreSnapshot();
					return true;
			}
			return false;
		}

		/// <summary>
		/// ENTER re-enters OnKeyDown as Enter and ESC as NumPad2, which also overwrites the
		/// recorded last key. Every other hardware key goes to OnHardwareKeyUp, so an override of
		/// that method covers both directions.
		/// </summary>
		protected virtual bool OnHardwareKeyDown(NLPlatform.HardwareKeys hardwareKey, KeyEventArgs e)
		{
			switch (hardwareKey)
			{
				case NLPlatform.HardwareKeys.ENTER:
					this.OnKeyDown(new KeyEventArgs(Keys.Enter));
					return true;
				case NLPlatform.HardwareKeys.ESC:
					this.OnKeyDown(new KeyEventArgs(Keys.NumPad2));
					return true;
			}
			return OnHardwareKeyUp(hardwareKey, e);
		}

		protected virtual bool OnHardwareKeyUp(NLPlatform.HardwareKeys hardwareKey, KeyEventArgs e)
		{
			return false;
		}
		
		/// <summary>
		/// Lets outside code feed a key through the same path as a real key press.
		/// </summary>
		public void HandleKeyDown(KeyEventArgs e)
		{
			OnKeyDown(e);
		}
	
		public void HandleKeyUp(KeyEventArgs e)
		{
			OnKeyUp(e);
		}


		/// <summary>
		/// The popup text is drawn straight onto the screen. Invalidate without arguments repaints
		/// this form's own surface but does not invalidate its child controls.
		/// </summary>
		private void ToggleLanguages()
		{
			ShowStringIds = !ShowStringIds;
			if (ShowStringIds)
			{
				ShowPopupText("Showing Language IDs ON");
			}
			else
			{
				ShowPopupText("Showing Language IDs OFF");
			}
			Invalidate();
		}
		
		protected void SaveEnglishAndCurrentLanguageReport()
		{
			// One report ID covers every report saved by this call, and the current-language
			// report is always written.
			string strReportId = DisplayedStringsReport.BuildSnapshotName();
			SaveNonFittingDisplayedTextReport(strReportId,true);

			IApplicationLanguage pOldLanguage = MainUIClass.theLanguageController.ActiveDisplayLanguage;
			if (MainUIClass.theLanguageController.DisplayLanguages.Count == 1)
				return;

			// Stops after the first report when English is active; the match is on the exact
			// lowercase string "en-us".
			if (pOldLanguage.CultureName == "en-us")
				return;

			IApplicationLanguage pEnglish = MainUIClass.theLanguageController.DisplayLanguages.Find(
				delegate(IApplicationLanguage pLang)
					{
						return pLang.CultureName == "en-us";
					});

			// Switches to English, shows its name and always saves a report there, then switches
			// back to the old language without saving a report.
			SwitchLanguageAndSaveReport(pEnglish, true, strReportId, pEnglish.DisplayName, true);

			SwitchLanguageAndSaveReport(pOldLanguage, false, strReportId, pOldLanguage.DisplayName, false);
		}

		/// <summary>
		/// Checks for consistency between the different languages, by checking the keys and line numbers and the
		/// "x of x" matches.
		/// </summary>
		protected void CheckStringConsistencyOnAllLanguages()
		{
			CultureInfo enCulture = CultureInfo.GetCultureInfo("en-us");
			if (enCulture == null)
				return;
			// The arguments mean: do not create a resource set that is not already there, but try
			// parent cultures; the null check covers the case where none is returned.
			ResourceSet pEnResources = SCS900Strings.ResourceManager.GetResourceSet(enCulture, false, true);
			if (pEnResources == null)
				return;

			List<string> messages = new List<string>();

			foreach (DictionaryEntry entry in pEnResources)
			{
				// Only string-valued resources are checked; images and other values are skipped.
				if (entry.Value.GetType() != typeof(String))
					continue;
				string key = (string)entry.Key;
				string enValue = (string)entry.Value;

				CheckString(key, enValue, messages);

			}

			// The results file is overwritten on each run and written as UTF-8; each message is
			// followed by a blank line, and "Nothing found." is written when there are no
			// messages.
			string resultsPath = Path.Combine(DisplayedStringsReport.GetReportFolder(),
				"TextConsistencyCheck.txt");

			using (StreamWriter sw = new StreamWriter(resultsPath, false, System.Text.Encoding.UTF8))
			{

				if (messages.Count == 0)
					messages.Add("Nothing found.");

				foreach (string msg in messages)
				{
					sw.WriteLine(msg);
					sw.WriteLine();
				}

				sw.Flush();
				sw.Close();
			}
		}

		/// <summary>
		/// Splits on '{' and parses the text before the first '}' in each piece, keeping each
		/// number once. "Point {0} of {1}" splits into "Point ", "0} of " and "1}", giving [0, 1].
		/// A piece that does not parse ends the scan: "{x} {2}" gives [].
		/// </summary>
		private List<int> GetStringNumbersFromDescriptionEntry(string txt)
		{
			List<int> retval = new List<int>();
			string[] indicies = txt.Split('{');
			foreach (string indexString in indicies)
			{
				int righBrace = indexString.IndexOf('}');
				if (righBrace >= 0)
				{
					string subIndexString = indexString.Substring(0, righBrace);
					try
					{
						int index = int.Parse(subIndexString);
						if (retval.IndexOf(index) < 0)
							retval.Add(index);
					}
					catch
					{
						return retval;
					}
				}
			}
			return retval;
		}

		private int CountValidChars(string text)
		{
			if (String.IsNullOrEmpty(text))
				return 0;

			// Counts each ':' and each character with code 0xFF1A; empty or null text counts 0,
			// and "Name: x" counts 1.
			return text.ToCharArray().Count(b => (b == ':' || b == (char)0xFF1A));
		}

		/// <summary>
		/// Each non-English translation that differs from English is checked three ways: every
		/// English {n} must appear, the highest number must not exceed the English highest, and the
		/// colon counts must match. Taking English "Step {0} of {1}" and translation "Step {0} of
		/// {2}", both the missing-number and the cut-off messages are added.
		/// </summary>
		private void CheckString(string key, string enCS900String, List<string> messages)
		{
			List<int> eParams = GetStringNumbersFromDescriptionEntry(enCS900String); // contains numbers in {x}, like {1}
			int eCount = CountValidChars(enCS900String); // num of chars we want to ensure equals other languages else warning.

			foreach (IApplicationLanguage pLang in MainUIClass.theLanguageController.DisplayLanguages)
			{
				if (pLang.CultureName == "en-us")
					continue;

				string lValue = SCS900Strings.ResourceManager.GetString(key, pLang.ResourceManagerCulture);
				if (lValue != null)
				{
					if (enCS900String != lValue)
					{
						// Keys found in the culture's list from DisplayedString.GetCultureStrings
						// are skipped; BinarySearch needs that list to be sorted.
						if (DisplayedString.GetCultureStrings(pLang.ResourceManagerCulture).BinarySearch(key) < 0)
						{
							List<int> lParams = GetStringNumbersFromDescriptionEntry(lValue);
							if (eParams.Count > 0)
							{
								// Check to see if we have the same params.
								foreach (int param in eParams)
								{
									if (lParams.IndexOf(param) < 0)
									{
										string errorMessage = String.Format(
											"ERROR: Missing param {0} in key {1} for language: {2}  en=[{3}]  {2}=[{4}]",
											key, param, pLang.EnglishName, lValue, enCS900String);
										messages.Add(errorMessage);
									}
								}
							}

							// Check for cut off characters. Especially the "x of z"
							if (eParams.Count > 0 && lParams.Count > 0)
							{
								int eMaxParam = eParams.Max();
								int lMaxParam = lParams.Max();
								if (lMaxParam > eMaxParam)
								{
									string errorMessage = String.Format(
										"ERROR: ** cut off in key {0} for language: {1}  en=[{2}]  {1}=[{3}]",
										key, pLang.EnglishName, lValue, enCS900String);
									messages.Add(errorMessage);
								}
							}

							// Check for missing :
							if (CountValidChars(lValue) != eCount)
							{
								string errorMessage = String.Format(
									"ERROR: Not matching char measure in key {0} for language: {1}  en=[{2}]  {1}=[{3}]",
									key, pLang.EnglishName, lValue, enCS900String);
								messages.Add(errorMessage);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Saves a report of the displayed text and, if there is text that
		/// doesn't fit, a problem report.
		/// </summary>
		/// <param name="reportId">
		/// the name of the report to store.
		/// </param>
		/// <param name="alwaysSaveReport">
		/// If true, a textual report will always be generated.
		/// </param>
		/// <returns>
		/// false if the textual report could not be saved, otherwise true.
		/// </returns>
        protected bool SaveNonFittingDisplayedTextReport(string reportId, bool alwaysSaveReport)
		{
			string path = DisplayedStringsReport.GetReportFolder();

			// Each kind of output is enabled by its own installed option, and alwaysSaveReport
			// forces the textual report on.
			bool isReportSave = MainUIClass.Application.IsOptionInstalled(DriverOptionKeys.FeatureManagerReportSave);
			bool isSnapshotSave = MainUIClass.Application.IsOptionInstalled(DriverOptionKeys.FeatureManagerSnapshotSave);

			if (alwaysSaveReport)
			{
				isReportSave = true;
			}

			if (!isReportSave && !isSnapshotSave)
			{
				// With neither output enabled, the method returns true without taking a snapshot
				// or building a report.
				return true;
			}
			var report = GenerateDisplayStringsReport(reportId);
			try
			{
                if (isReportSave)
                {
                    //save report
                    string pReportFile = Path.Combine(path, "ReportOf_" + MainUIClass.theLanguageController.ActiveDisplayLanguage.CultureName + ".xml");
                    // A failed save returns false; the finally block still disposes the report.
                    if (!MainUIClass.theTestManager.SaveReport(pReportFile, report))
                        return false;
                }

                if (isSnapshotSave)
                {
                    // The problem file is written only when at least one displayed item does not
                    // fit, and its save result is ignored.
                    if (report.Items.Count(a => a.DoesTextFit == false) > 0)
                    {
                        string pImageFile = Path.Combine(path, "Problem_" + MainUIClass.theLanguageController.ActiveDisplayLanguage.CultureName + ".xml");
                        MainUIClass.theTestManager.SaveReport(pImageFile, report);
                    }
                }
			}
			finally
			{
				// The report is disposed here in every case, so it is not used after this method.
				if (report != null)
					report.Dispose();
			}
			return true;
		}

		protected void CycleAllLanguages()
		{
			// Only the first call runs the consistency check, under a wait cursor, and warns when
			// the report option is not installed.
			if (m_bTurnOnLanguages)
			{
				m_bTurnOnLanguages = false;
				Cursor.Current = Cursors.WaitCursor;
				CheckStringConsistencyOnAllLanguages();
				Cursor.Current = Cursors.Default;
				if (!MainUIClass.Application.IsOptionInstalled(DriverOptionKeys.FeatureManagerReportSave))
				{
					System.Windows.Forms.MessageBox.Show("The report option is not installed.");
				}
			}

			IApplicationLanguage pActiveLanguage = MainUIClass.theLanguageController.ActiveDisplayLanguage;
			string strReportId = DisplayedStringsReport.BuildSnapshotName();

			foreach (IApplicationLanguage pLanguage in MainUIClass.theLanguageController.DisplayLanguages)
			{
				if (pLanguage == pActiveLanguage)
					continue;

				// Reports are saved only where the installed options ask for them. The loop stops
				// at the first failed save, and all reports share one report ID.
				if (!SwitchLanguageAndSaveReport(pLanguage, true, strReportId, null, false))
					break;
			}

			// Always returns to the language that was active at the start and saves its report
			// there too.
			SwitchLanguageAndSaveReport(pActiveLanguage, true, strReportId, null, false);
		}

		/// <summary>
		/// Moves to the next language and wraps from the last to the first: with three languages
		/// and index 2 active it goes to index 0. An active language missing from the list gives
		/// IndexOf -1, which also leads to index 0.
		/// </summary>
		protected void CycleSingleLanguage(bool saveReport)
		{
			var langs = MainUIClass.theLanguageController.DisplayLanguages;
			if (langs.Count < 2)
				return;

			var ndx = langs.IndexOf(MainUIClass.theLanguageController.ActiveDisplayLanguage);

			if (ndx == langs.Count - 1)
				ndx = 0;
			else
				ndx++;

			SwitchLanguageAndSaveReport(langs[ndx], saveReport, DisplayedStringsReport.BuildSnapshotName(), langs[ndx].EnglishName, false);
		}

		/// <summary>
		/// Performs a language switch and saves a report.
		/// </summary>
		private bool SwitchLanguageAndSaveReport(IApplicationLanguage language, bool bSaveReport, string strReportId, string strPopupText, bool bAlways)
		{
			// The popup text, when there is any, is shown before the switch, while the old
			// language is still displayed.
			if (!string.IsNullOrEmpty(strPopupText))
				ShowPopupText(strPopupText);

			MainUIClass.theLanguageController.SwitchLanguage(language, true);

			// Without a report request the switch alone counts as success.
			if (!bSaveReport)
				return true;

			return SaveNonFittingDisplayedTextReport(strReportId, bAlways);
		}
		
		private void ShowPopupText(string stringToDraw)
		{
			// The box is 30% of the form width, centred, 32 pixels tall and ending MARGIN_SIZE
			// pixels above the form's bottom. A form 640 wide gives a box 192 wide starting 224
			// pixels right of Left, with its top 48 pixels above Bottom.
			int nMaxStringWidth = (int)(this.Width * 0.3);
			Font font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.Button);

			// GetDC with a zero handle returns the device context of the whole screen, so the box
			// is drawn over everything in screen coordinates, and the next repaint of whatever is
			// underneath erases it.
			IntPtr hDC = NLWinAPI.GetDC(IntPtr.Zero);
			
			int nTopMargin = 32;
			Rectangle r = new Rectangle((Left) + ((Width - nMaxStringWidth) / 2), Bottom - nTopMargin - MARGIN_SIZE, 
												nMaxStringWidth, nTopMargin);

			Graphics dc = Graphics.FromHdc(hDC);
			try
			{
				StringFormat fmt = new StringFormat(StringFormatFlags.NoWrap);
				try
				{
					// Center justify the text
					fmt.Alignment = StringAlignment.Center;
					fmt.LineAlignment = StringAlignment.Center;
					// Clear the previous text.
					dc.FillRectangle(BaseUIControlFactory.Instance.UISettings.WhiteBrush, r);
					// Draw an empty rectangle around the formated text.
					dc.DrawRectangle(BaseUIControlFactory.Instance.UISettings.BlackPen, r);
					// Paint the text
					dc.DrawString(stringToDraw, font, BaseUIControlFactory.Instance.UISettings.BlackBrush,
						r, fmt);
				}
				finally
				{
					if(fmt!=null) fmt.Dispose();
				}
			}
			finally
			{
				if(dc != null) dc.Dispose();
				// The screen device context must be released after the Graphics built on it is
				// disposed; both happen even if drawing throws.
				NLWinAPI.ReleaseDC(IntPtr.Zero, hDC);
			}

			// Blocks the UI thread for 250 ms so that the text can be seen before the next step
			// repaints.
			System.Threading.Thread.Sleep(250);
		}

		public virtual void GetDisplayedText(List<ITestDisplayedStringItem> textErrors)
		{
			// The lambda returns false, so no control asks the walk to stop.
			ForEachControl(pControl =>
				{
					pControl.GetDisplayedText(textErrors);
					return false;
				});
		}

		public bool DoesTextExist(string textInEnglish, bool caseSensitive, bool useRegExp)
		{
			var displayedText = new List<ITestDisplayedStringItem>();
			GetDisplayedText(displayedText);
			foreach (ITestDisplayedStringItem item in displayedText)
			{
				// First compares every displayed string, translated to US English, against the
				// requested text.
				if (VGAUIBaseControl.IsSameText(item.DisplayedText.TranslateToUSEnglish(), textInEnglish, caseSensitive, useRegExp))
					return true;
			}

			var theResult = false;
			ForEachControl(pControl =>
			{
				// The lambda both records and returns each control's answer, so theResult holds
				// the value from the last control that was visited.
				return theResult = 
                    pControl.ForItselfAndEachChildControl(vgaControl => vgaControl.DoesTextExist(textInEnglish, caseSensitive));
            });
			return theResult;
		}

		public virtual void GetDisplayedButtonIds(List<String> buttonIds)
		{
			ForEachControl(pControl =>
				{
					pControl.GetDisplayedButtonIds(buttonIds);
					return false;
				});
		}


        /// <summary>
        /// TakeAndStoreSnapshot
        ///   Takes a image of the current screen and stores it for later retrieval
        /// </summary>
        public void TakeAndStoreSnapshot()
		{
			// On failure the stored snapshot is cleared, the Info sound is played and nothing is
			// written.
			bool operationSucceeded = BaseUIControlFactory.Instance.TakeSnapshot(ref m_theSnapshot);
			
			if (operationSucceeded == false)
			{
				m_theSnapshot = null;

				// Play sound to indicate operation failed
				MainUIClass.Application.SoundManager.PlayAsyncSound(SoundType.Info);
				return;
			}

			if (!Directory.Exists(AllSiteSettings.SnapshotsPath))
			{
				Directory.CreateDirectory(AllSiteSettings.SnapshotsPath);
			}

            String tms = AllSiteSettings.SnapshotsPath;
			// The file name is the capture time, then the active culture name, with no separator
			// between them.
			string strSnapFile = Path.Combine(tms, "Snapshot_" +  DateTime.Now.ToString("yyyy.MM.dd_HH.mm.ss") +
				MainUIClass.Application.LanguageController.ActiveDisplayLanguage.CultureName + ".png");
			
			m_theSnapshot.InternalImage.Save(strSnapFile, ImageFormat.Png);

			//Inform user
			MainUIClass.Application.SoundManager.PlayAsyncSound(SoundType.FeatureManagerSnapshotSuccess);
		}

		/// <summary>
		/// The base form visits no controls and returns false; subclasses override this to pass
		/// their controls to the callback.
		/// </summary>
		public virtual bool ForEachControl(Func<VGAUIBaseControl, bool> action)
		{
			return false;
		}
		
		public virtual ITestMenuItem[] MenuItems 
		{
			get { return null; }
		}
		
		/// <summary>
		/// The snapshot is taken again on each call and is null in the report if capture failed.
		/// The caller owns the returned report and must dispose it, as
		/// SaveNonFittingDisplayedTextReport does.
		/// </summary>
		public virtual ITestDisplayedStringsReport GenerateDisplayStringsReport(string reportId)
		{
			var  result = BaseUIControlFactory.Instance.TakeSnapshot(ref m_theSnapshot);
			if (!result) 
				m_theSnapshot = null;

			var entries = new List<ITestDisplayedStringItem>();
			List<string> buttonIds = new List<string>();

			GetDisplayedText(entries);
			GetDisplayedButtonIds(buttonIds);

			var  report = new DisplayedStringsReport(reportId, 
				m_theSnapshot, DateTime.Now,
				MainUIClass.theLanguageController.ActiveDisplayLanguage, entries.ToArray(), buttonIds.ToArray());	
			return report;
		}

		/// <summary>
		/// Collects the visible controls that match the given id.
		/// </summary>
		public IEnumerable<ITestElementReference> FindMatchingControls(string id)
		{
			var theResults= new List<ITestElementReference>();

			ForEachControl(pControl =>
				{
					return pControl.ForItselfAndEachChildControl(theControl =>
						{
							if (theControl.Visible)
								theResults.AddRange(theControl.FindMatchingControls(id));

							return false;
						});
				});

			return theResults;
		}

		/// <summary>
		/// The form is sized after base.OnLoad, and the timer and language hooks added here are
		/// removed by Closing and OnClosed.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			EnsureVGAResolution();
			BaseUIControlFactory.Instance.refreshTimer.Tick += new EventHandler(OnTimerUpdate);

			MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass2 += ActiveDisplayLanguageChanged2;

			// The shared UI settings are measured once, by the first form that loads, because
			// isInitialized stays true afterwards.
			if (!BaseUIControlFactory.Instance.UISettings.isInitialized)
			{
				using (var g = CreateGraphics())
				{
					// Divides the screen DPI by 72 points per inch; at 96 DPI the raw scalar is 96
					// / 72 = 1.333 before AdjustDpiScaler.
					float newScalarX = BaseUIControlFactory.AdjustDpiScaler(g.DpiX /*Is Screen Resolution in DPI*/ / 72.0f);

					BaseUIControlFactory.Instance.UISettings.FontPointToHeightScalarX = newScalarX;
					BaseUIControlFactory.Instance.UISettings.DpiX = g.DpiX;

					float newScalarY = BaseUIControlFactory.AdjustDpiScaler(g.DpiY /*Is Screen Resolution in DPI*/ / 72.0f);

					BaseUIControlFactory.Instance.UISettings.FontPointToHeightScalarY = newScalarY;
					BaseUIControlFactory.Instance.UISettings.DpiY = g.DpiY;
				}

				BaseUIControlFactory.Instance.UISettings.isInitialized = true;
				BaseUIControlFactory.Instance.UISettings.ApplyLanguageSettings();
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			// Removes the language handler added in OnLoad so a closed form gets no more language
			// events.
			MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass2 -= ActiveDisplayLanguageChanged2;
			base.OnClosed(e);
		}

		/// <summary>
		/// Stuff this form needs to do when the active language changes.
		/// </summary>
		/// <param name="sender">Object originating the event. Normally the 'Language Controller'</param>
		/// <param name="args">Argument specifying the previously active culture and the event is normally broadcasted on.</param> 
		protected virtual void ActiveDisplayLanguageChanged2(Object sender, ILanguageChangedArgs args)
		{
			// RefreshDisplay invalidates the children, and Refresh then repaints the form and its
			// children at once.
			RefreshDisplay();
			Refresh();
		}

		private void RefreshAllBitmaps()
		{
			ForEachControl(theControl => theControl.ForItselfAndEachChildControl(vgaControl =>
			                                                                     	{
			                                                                     		vgaControl.Refresh();
			                                                                     		return false;
			                                                                     	}));
		}

        /// <summary>
        /// For MB_OK_CANCEL the Cancel caption is passed as the cancel text; for every other type
        /// the OK caption is.
        /// </summary>
        public MessageBoxResultType ShowMessageBox(NLSmartString titleText, NLSmartString statusText, MessageBoxType eType)
		{
			NLSmartString textOne = SCS900Strings.Btn_OK;
			if (eType == MessageBoxType.MB_OK_CANCEL)
			{
				NLSmartString textTwo = SCS900Strings.Btn_Cancel;
				return ShowMessageBox(titleText, statusText, eType, textTwo);
			}
			else
			{
				return ShowMessageBox(titleText, statusText, eType, textOne);
			}
		}

        public MessageBoxResultType ShowMessageBox(NLSmartString statusText, MessageBoxType eType)
		{
			NLSmartString textOne = SCS900Strings.Btn_OK;
			if (eType == MessageBoxType.MB_OK_CANCEL)
			{
				NLSmartString textTwo = SCS900Strings.Btn_Cancel;
				return ShowMessageBox(statusText, eType, textTwo);
			}
			else
			{
				return ShowMessageBox(statusText, eType, textOne);
			}
		}

        public MessageBoxResultType ShowMessageBox(NLSmartString statusText, MessageBoxType eType, NLSmartString cancelText)
		{
			// MB_OK_ONLY gets OK and Cancel as its yes and no captions, and every other type gets
			// Yes and No.
			if (eType == MessageBoxType.MB_OK_ONLY)
			{
				return ShowMessageBox(statusText, eType, cancelText,
					SCS900Strings.Btn_OK, SCS900Strings.Btn_Cancel);
			}
			else
			{
				return ShowMessageBox(statusText, eType, cancelText,
					SCS900Strings.Btn_Yes, SCS900Strings.Btn_No);
			}
		}

        public MessageBoxResultType ShowMessageBox(NLSmartString titleText, NLSmartString statusText, MessageBoxType eType, NLSmartString cancelText)
		{
			if (eType == MessageBoxType.MB_OK_ONLY)
			{
				return ShowMessageBox(titleText, statusText, eType, cancelText,
					SCS900Strings.Btn_OK, SCS900Strings.Btn_Cancel);
			}
			else
			{
				return ShowMessageBox(titleText, statusText, eType, cancelText,
					SCS900Strings.Btn_Yes, SCS900Strings.Btn_No);
			}
		}

        public MessageBoxResultType ShowMessageBox(NLSmartString titleText, NLSmartString text, MessageBoxType eType, NLSmartString cancelText, NLSmartString yesText, NLSmartString noText)
		{
			// Calls from another thread are run on the UI thread through Invoke, which waits for
			// the result.
			if (this.InvokeRequired)
			{
				return (MessageBoxResultType)Invoke(new ShowMessageBoxHandler(ShowMessageBox), new object[] { titleText, text, eType, cancelText, yesText, noText });
			}

			// While a message box is already visible, a second request is answered with MBR_CANCEL
			// and nothing is shown.
			if ((m_theMessageBox != null) && m_theMessageBox.Visible)
			{
				return MessageBoxResultType.MBR_CANCEL;
			}

            if (eType == MessageBoxType.MB_INFORMATION)
            {
                MainUIClass.Application.SoundManager.PlayAsyncSound(SoundType.Info);
            }

            // The box and its two handlers are set up once; later calls only change its texts and
            // type.
            if (this.m_theMessageBox == null)
			{
				this.m_theMessageBox = new VGAMessageBox(this);
				this.m_theMessageBox.OnCancelPopup += new EventHandler(OnCancelPopupMessageBox);
				this.m_theMessageBox.Dismissed += new EventHandler(OnTimerFinished);
			}

			// Present the message box.
			m_theMessageBox.TitleText = titleText;
			// Set message box type
			m_theMessageBox.MessageBoxType = eType;
			m_theMessageBox.StatusText = text;
			m_theMessageBox.CancelText = cancelText;
			m_theMessageBox.YesText = yesText;
			m_theMessageBox.NoText = noText;
			// The result is preset to cancel, so a box closed without a choice reports MBR_CANCEL
			// when its Result is read after ShowPopup.
			m_theMessageBox.Result = MessageBoxResultType.MBR_CANCEL;
     
			m_theMessageBox.ShowPopup();

			return m_theMessageBox.Result;
		}

        public MessageBoxResultType ShowMessageBox(NLSmartString text, MessageBoxType eType, NLSmartString cancelText, NLSmartString yesText, NLSmartString noText)
		{
			return ShowMessageBox(NLSmartString.Empty, text, eType, cancelText, yesText, noText);
		}

		public void HideMessageBox()
		{
			if (this.InvokeRequired)
			{
				Invoke(new HideMessageBoxHandler(HideMessageBox));
				return;
			}

			// Does nothing when no message box was ever created.
			if (m_theMessageBox == null)
				return;

			// Hide window
			m_theMessageBox.HidePopup();
		}

        public IProgressDialog CreateWaitMessageBox(NLSmartString waitingInfoText, NLSmartString cancelText, CancelCallback cancelCallback)
		{
			// A disposed dialog is dropped so that a new one can be built below.
			if ((m_theProgressDialog != null) && m_theProgressDialog.IsDisposed)
				m_theProgressDialog = null;

			// Returns null while the dialog is already visible, so callers must handle a null
			// result.
			if ((m_theProgressDialog != null) && m_theProgressDialog.Visible)
				return null;

			if (this.m_theProgressDialog == null)
			{
				this.m_theProgressDialog = new VGAProgressDialog(this);
				this.m_theProgressDialog.OnCancelPopup += new EventHandler(OnCancelPopupMessageBox);
				this.m_theProgressDialog.Dismissed += new EventHandler(OnTimerFinished);
			}

			// Only prepares the dialog; it is not shown here, and the caller decides when through
			// the returned interface.
			m_theProgressDialog.Init();

			// Present the message box.
			m_theProgressDialog.StatusText = waitingInfoText;
			m_theProgressDialog.TitleText = SCS900Strings.Title_Info;
			m_theProgressDialog.CancelCallback = cancelCallback;
			m_theProgressDialog.Result = MessageBoxResultType.MBR_CANCEL;

			m_theProgressDialog.CancelText = cancelText;
			m_theProgressDialog.MessageBoxType = MessageBoxType.MB_BUSY;

			return m_theProgressDialog;
		}

		public bool IsShowingWaitMessageBox()
		{
			if ((m_theProgressDialog == null) || m_theProgressDialog.IsDisposed)
				return false;

			return m_theProgressDialog.Visible;
		}

		public bool IsShowingMessageBox()
		{
			if ((m_theMessageBox == null) || m_theMessageBox.IsDisposed)
				return false;

			return m_theMessageBox.Visible;
		}

		public IFloatingMessageBox ShowFloatingMessageBox(NLSmartString text)
		{
			return ShowFloatingMessageBox(text, false);
		}

        public IFloatingMessageBox ShowFloatingMessageBox(NLSmartString text, bool bClickable)
		{
			if (this.InvokeRequired)
			{
				return (IFloatingMessageBox)Invoke(new ShowFloatingMessageBoxHandler(ShowFloatingMessageBox), new object[] { text, bClickable });
			}

			// A new floating box is built on each call and added to this form's controls.
			var pMessageBox = new VGAFloatingMessageBox(text, bClickable);

			// Add the floating message box to the form collection
			this.Controls.Add(pMessageBox);

			// Hide the floating message box
			pMessageBox.Size = new Size(0,0);

			pMessageBox.RefreshDisplay();

			// Always draw on top of the other controls (once sized: Mono does not restack a zero-size, unmapped window).
			pMessageBox.BringToFront();

			return pMessageBox;
		}
		#endregion


		protected virtual void SetFocusToActiveControl()
		{
		}

		private void OnBaseFormActivated(Object pSender, EventArgs e)
		{
			SetFocusToActiveControl();
		}

		public MessageBoxType GetCurrentMessageBoxType()
		{
			// Returns the type of the last box shown, even after it has been hidden, and
			// MB_UNDEFINED only if none was ever created.
			if (m_theMessageBox != null)
				return m_theMessageBox.MessageBoxType;
			else
				return MessageBoxType.MB_UNDEFINED;
		}

		/// <summary>
		/// Adds the panel to Controls and remembers it; ResetControlPopup removes it only when
		/// given this same instance.
		/// </summary>
		public void SetControlPopup(VGAControlPopupPanel controlPopupPanel)
		{
			m_theControlPopupPanel = controlPopupPanel;
			this.Controls.Add(m_theControlPopupPanel);
		}

		public bool HasControlPopup
		{
			get { return (m_theControlPopupPanel != null); }
		}
	
		public void ResetControlPopup(VGAControlPopupPanel controlPopupPanel)
		{
			// A call with another panel, or with none set, leaves everything as it is.
			if ((m_theControlPopupPanel == null) || (m_theControlPopupPanel != controlPopupPanel))
				return;

			// Remove popup panel from screen
			this.Controls.Remove(m_theControlPopupPanel);
			m_theControlPopupPanel = null;
		}

		/// <summary>
		/// The message box and the progress dialog both use this handler. For the four listed
		/// message box types it hides the box; otherwise it raises OnCancelPopup with this form as
		/// sender and null arguments. The test looks at the message box type, not at the sender.
		/// </summary>
		private void OnCancelPopupMessageBox(Object pSender, EventArgs e)
		{
			if (m_theMessageBox != null &&
				(m_theMessageBox.MessageBoxType == MessageBoxType.MB_OK_CANCEL ||
				m_theMessageBox.MessageBoxType == MessageBoxType.MB_ERROR_AND_RESTART ||
				m_theMessageBox.MessageBoxType == MessageBoxType.MB_INFORMATION ||
				m_theMessageBox.MessageBoxType == MessageBoxType.MB_ERROR))
			{
				HideMessageBox();
				return;
			}

			// Pass on event
			if (m_theOnCancelPopup != null)
				m_theOnCancelPopup(this, null);
		}

		private void OnTimerFinished(Object pSender, EventArgs e)
		{
			// Raised when either popup is dismissed; it hides the message box.
			HideMessageBox();
		}

		protected override void OnActivated(EventArgs e)
		{
			// Caps Lock may have changed while another window was active, so the on-screen
			// keyboard is synced on each activation.
			SyncCapsLockState();
			base.OnActivated(e);
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
		}

		public NLSmartBitmap GetAsBackground()
		{
			return VGAOpaqueDialogHelper.ControlAsBackgroundBitmap(this, false);
        }

        public void BringToForeground()
        {
            NLWinAPI.SetForegroundWindow(this.Handle); 
        }
        
		#region ITestable Implementation

		public virtual ITestMap[] Maps 
		{ 
			// A new empty array on each read; subclasses with maps override this.
			get { return new ITestMap[0]; }
		}

		public virtual ITestMap ActiveMap 
		{
			get { return null; }
		}


		public virtual bool MoveScrollBar(int iValue)
		{
			return false;
		}

		public virtual bool PageUpScrollBar()
		{
			return false;
		}

		public virtual bool PageDownScrollBar()
		{
			return false;
		}
		#endregion

		#region ITestableElement Members

		public IGCUIControl LabeledBy
		{
			get { return null; }
			// Setting LabeledBy always throws, because a form has no label.
			set { throw new InvalidOperationException("Form can't be labeled by a control."); }
		}

		public string AutomationID
		{
			get
			{
				string dialogId = GetDialogID();
				// Prefers the dialog ID, then the US English dialog name, then the empty string.
				return (!String.IsNullOrEmpty(dialogId)) ? dialogId : AutomationName;
			}
			set { throw new InvalidOperationException("AutomationID is read only. Override the GetDialogID method."); }
		}

		public string AutomationName
		{
			get
			{
				NLSmartString dialogName = GetDialogName();
				return (!NLSmartString.IsNullOrEmpty(dialogName)) ? dialogName.ToUSEnglish() : String.Empty;
			}
			set { throw new InvalidOperationException("AutomationName is read only. Override the GetDialogName method."); }
		}

		public bool FindMatchingReference(TestElementReference reference)
		{
			// A reference matches this form only by its AutomationID.
			return reference.IsMatch(AutomationID);
		}

		public virtual void GetSupportedAutomationProperties(List<TestAutomationProperties> properties)
		{
			ForEachControl(pControl =>
			{
				pControl.GetSupportedAutomationProperties(properties);
				return false;
			});
			return;
		}
		#endregion

		#region IGCForm Implementation

		/// <summary>
		/// The explicit interface members below forward straight to the inherited Form and Control
		/// members.
		/// </summary>
		void IGCForm.Show()
		{
			Show();
		}
		#endregion

		#region IGCUIControl Implementation
		Point IGCUIControl.PointToClient(Point p)
		{ 
			return base.PointToClient(p);
		}
	    
		Point IGCUIControl.PointToScreen(Point p)
		{ 
			return base.PointToScreen(p);
		}
	    
		void IGCUIControl.Invalidate(Rectangle rc)
		{ 
			base.Invalidate(rc);
		}
	    
		void IGCUIControl.Update()
		{ 
			base.Update();
		}
	    
		object IGCUIControl.Invoke(Delegate method)
		{ 
			return base.Invoke(method);
		}
	    
		object IGCUIControl.Invoke(Delegate method, object[] args)
		{ 
			return base.Invoke(method, args);
		}
	    
		IAsyncResult IGCUIControl.BeginInvoke(Delegate method)
		{ 
			return base.BeginInvoke(method);
		}
	    
		IAsyncResult IGCUIControl.BeginInvoke(Delegate method, object[] args)
		{ 
			return base.BeginInvoke(method, args);
		}

		void IGCUIControl.BringToFront()
		{ 
			base.BringToFront();
		}
	    
		void IGCUIControl.SendToBack()
		{ 
			base.SendToBack();
		}
	    
		bool IGCUIControl.Focus()
		{ 
			return base.Focus();
		}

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
		#endregion

		#region (protected) InvokeRefreshHookup

		/// <summary>
		/// These delegate types let Invoke run the matching methods on the UI thread when they are
		/// called from another thread.
		/// </summary>
		private delegate MessageBoxResultType ShowMessageBoxHandler(NLSmartString titleText, NLSmartString text, MessageBoxType eType, NLSmartString cancelText, NLSmartString yesText , NLSmartString noText );
		private delegate void HideMessageBoxHandler();
		private delegate IFloatingMessageBox ShowFloatingMessageBoxHandler(NLSmartString text, bool bClickable);
		/// <summary>
		/// Only the callback that brings the count to zero repaints, and a count below zero is
		/// reset to 0. A form already disposed when the callback runs is not repainted.
		/// </summary>
		private void InvokeRefreshHookup()
		{
			--m_nInvokeRefreshCount;
			if (m_nInvokeRefreshCount <= 0)
			{
				m_nInvokeRefreshCount = 0;
				if (!IsDisposed)
				{
					m_bFromInvokeRefresh = true;

					RefreshDisplay();
					m_bFromInvokeRefresh = false;
					InvokeRefreshNeededForForceKeyboardDisplay = false;
				}
			}
		}

		#endregion

		/// <summary>
		/// Runs on each tick of the shared refresh timer and passes one tick count to every
		/// control, so all of them see the same time.
		/// </summary>
		private void OnTimerUpdate(Object pSender, EventArgs e)
		{
			var ticks = NLHelpers.SafeGetTickCount();

			ForEachControl(
				delegate(VGAUIBaseControl pControl)
					{
						pControl.Process500msUITimer(ticks);
						return false;
					});
		}
	}
}
