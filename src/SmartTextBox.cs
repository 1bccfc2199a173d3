/*
 * Extends TextBox to keep an NLSmartString copy of its text, send Tab and Enter through
 * verification and navigation events, and optionally show a focus colour. Window-message hooks set
 * up in the constructor turn Tab into direct OnKeyDown and OnKeyUp calls, and insert newlines for
 * Enter in multiline boxes. OnKeyDown then raises OnVerifyData, OnCancelVerification and
 * OnGoToNextControl. The suppressKeyPress flag is shared between OnKeyDown and OnKeyPress, so the
 * character that follows a handled key is swallowed. Reading Text or SmartText registers the box
 * with the active VGABaseForm, and the language-change subscription made in the constructor is
 * removed in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data.Common;
using System.Windows.Forms;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
	public class SmartTextBox : TextBox
	{

		private System.ComponentModel.IContainer components;

		private Brimeto.Notelib.NLSmartString savedSmartText;
		private bool shouldTrimEnd = true;
		private System.Drawing.Color focusColor = System.Drawing.Color.Gold;
		private GUISettings.FontRole fontSetting = GUISettings.FontRole.Normal;
		private bool tabKeyPending;
		private bool suppressKeyPress;
		private bool showTextBoxAsLabel;
		private bool treatEnterKeyAsTab;
		/// <summary>
		/// Disposes the component container only when disposing, then unsubscribes from the
		/// language controller so the controller no longer holds a delegate to this box.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			bool flag = disposing;
			while (true)
			{
				if (!flag)
				{
					break;
				}
				if (this.components != null)
				{
					((IDisposable)this.components).Dispose();
				}
				break;
			}
			if (disposing)
			{
				MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 -= new LanguageChangedHandler(this.OnDisplayLanguageChanged);
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		public event DataVerificationEventHandler OnVerifyData;

		public event CancelVerificationEventHandler OnCancelVerification;

		public event NextControlEventHandler OnGoToNextControl;

		public bool ShouldShowTextBoxAsLabel
		{
			get
			{
				return showTextBoxAsLabel;
			}
			set
			{
				showTextBoxAsLabel = value;
			}
		}

		public bool ShouldTreatEnterKeyAsTab
		{
			get
			{
				return treatEnterKeyAsTab;
			}
			set
			{
				treatEnterKeyAsTab = value;
			}
		}
		public void SetTrimEndFlag(bool bTrimEnd)
		{
			shouldTrimEnd = bTrimEnd;
		}
		/// <summary>
		/// Reading Text, like reading SmartText, records this box with the active form when that
		/// form is a VGABaseForm; the setter only passes through, and OnTextChanged rebuilds
		/// smartText.
		/// </summary>
		public override string Text
		{
			get
			{
				VGABaseForm activeForm = BaseUIControlFactory.Instance.GetActiveForm() as VGABaseForm;
				if (activeForm != null)
				{
					activeForm.RecordValidationControl(this);
				}
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}
		public Brimeto.Notelib.NLSmartString SmartText
		{
			get
			{
				VGABaseForm activeForm = BaseUIControlFactory.Instance.GetActiveForm() as VGABaseForm;
				if (activeForm != null)
				{
					activeForm.RecordValidationControl(this);
				}
				return this.smartText;
			}
			// Assigning Text first fires OnTextChanged; smartText and savedSmartText are then
			// overwritten with the given value, which becomes the value Escape restores.
			set
			{
				this.Text = value.ToString();
				this.smartText = value;
				this.savedSmartText = value;
			}
		}
		public System.Drawing.Color FocusColor
		{
			get
			{
				return focusColor;
			}
			set
			{
				focusColor = value;
			}
		}
		/// <summary>
		/// Starts as NLSmartString.Empty so OnTextChanged can compare against its string before any
		/// SmartText is set.
		/// </summary>
		private Brimeto.Notelib.NLSmartString smartText = Brimeto.Notelib.NLSmartString.Empty;
		public System.Drawing.Font Font
		{
			// Looks up the cached font for the current FontSetting rather than reading base.Font,
			// so reads follow role changes.
			get
			{
				return BaseUIControlFactory.Instance.UISettings.GetCachedFont(FontSetting);
			}
			private set
			{
				base.Font = value;
			}
		}
		internal virtual GUISettings.FontRole FontSetting
		{
			get
			{
				return fontSetting;
			}
			// Stores the role and at once applies the matching cached font to the base control.
			set
			{
				fontSetting = value;
				base.Font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(value);
			}
		}
		/// <summary>
		/// Each subscription made here is paired with Dispose; each of the three hook calls
		/// registers a callback for a separate message number.
		/// </summary>
		public SmartTextBox()
		{
			this.InitializeComponent();
			this.ShouldShowTextBoxAsLabel = false;
			this.ShouldTreatEnterKeyAsTab = false;
			base.GotFocus += new EventHandler(this.HandleGotFocus);
			base.LostFocus += new EventHandler(this.HandleLostFocus);
			NLWndProcHooker.HookWndProc(this, new NLWndProcHooker.WndProcCallback(this.OnKeyDownMessage), 256u);
			NLWndProcHooker.HookWndProc(this, new NLWndProcHooker.WndProcCallback(this.OnKeyUpMessage), 257u);
			NLWndProcHooker.HookWndProc(this, new NLWndProcHooker.WndProcCallback(this.OnCharMessage), 258u);
			MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 += new LanguageChangedHandler(this.OnDisplayLanguageChanged);
		}
		/// <summary>
		/// Builds smartText from base.Text, not from the text argument; with trimEnd only trailing
		/// spaces are removed, so "abc  " becomes "abc".
		/// </summary>
		private void UpdateSmartText(string text, bool trimEnd)
		{
			if (trimEnd)
			{
				this.smartText = Brimeto.Notelib.NLSmartString.FromFixedText(base.Text.TrimEnd(' '));
				return;
			}
			smartText = Brimeto.Notelib.NLSmartString.FromFixedText(base.Text);
		}
		/// <summary>
		/// Reapplies the font for the new language and writes SmartText back into Text, which
		/// raises OnTextChanged.
		/// </summary>
		private void OnDisplayLanguageChanged(object sender, ILanguageChangedArgs args)
		{
			base.Font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(FontSetting);
			this.Text = SmartText.ToString();
		}
		protected override void OnTextChanged(EventArgs e)
		{
			// Skips the rebuild when the text already matches smartText, for example when
			// OnDisplayLanguageChanged writes back the same string, so the existing smart string
			// is kept.
			if (base.Text != this.smartText.ToString())
			{
				this.UpdateSmartText(base.Text, shouldTrimEnd);
			}
			base.OnTextChanged(e);
		}
		/// <summary>
		/// Subclasses can override these to bypass key handling: ShouldHandleKeyPress gates the
		/// three message hooks and OnKeyPress, and ShouldHandleKeyDown gates OnKeyDown.
		/// </summary>
		protected virtual bool ShouldHandleKeyPress()
		{
			return true;
		}
		protected virtual bool ShouldHandleKeyDown(KeyEventArgs e)
		{
			return true;
		}
		/// <summary>
		/// Marks Return characters as handled so they go no further; each hook returns 0 when
		/// handled and -1 otherwise.
		/// </summary>
		private int OnCharMessage(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled)
		{
			if (this.ShouldHandleKeyPress())
			{
				if (wParam == (uint)Keys.Return)
				{
					handled = true;
				}
			}
			return (handled ? 0 : -1);
		}

		private int OnKeyDownMessage(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled)
		{
			if (this.ShouldHandleKeyPress())
			{
				// A non-negative key state is taken as Shift not held; tabKeyPending lets the
				// matching key-up also be turned into OnKeyUp.
				if (wParam == (uint)Keys.Tab)
				{
					KeyEventArgs tabArgs;
					if (NLWinAPI.GetKeyState((uint)Keys.ShiftKey) >= 0)
					{
						tabArgs = new KeyEventArgs(Keys.Tab);
					}
					else
					{
						tabArgs = new KeyEventArgs(Keys.Tab | Keys.Shift);
					}
					this.OnKeyDown(tabArgs);
					handled = true;
					tabKeyPending = true;
				}
				// Replaces the selection with a newline and puts the caret after it. For example,
				// caret 3 with selection length 2 removes two characters at index 3, inserts the
				// newline there, and moves the caret to 3 plus the newline length.
				if (wParam == (uint)Keys.Return && Multiline && AcceptsReturn)
				{
					int caret = base.SelectionStart;
					Text = Text.Remove(caret, base.SelectionLength).Insert(caret, Environment.NewLine);
					base.SelectionStart = caret + Environment.NewLine.Length;
					ScrollToCaret();
					handled = true;
				}
			}
			return (handled ? 0 : -1);
		}
		private int OnKeyUpMessage(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled)
		{
			if (this.ShouldHandleKeyPress())
			{
				// Only takes a Tab key-up whose key-down was handled here; clearing the flag
				// leaves later unmatched Tab key-ups alone.
				if (this.tabKeyPending && wParam == (uint)Keys.Tab)
				{
					KeyEventArgs keyEventArgs;
					if (NLWinAPI.GetKeyState((uint)Keys.ShiftKey) >= 0)
					{
						keyEventArgs = new KeyEventArgs(Keys.Tab);
					}
					else
					{
						keyEventArgs = new KeyEventArgs(Keys.Tab | Keys.Shift);
					}
					this.OnKeyUp(keyEventArgs);
					handled = true;
					this.tabKeyPending = false;
				}
			}
			return (handled ? 0 : -1);
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (!this.ShouldHandleKeyDown(e))
			{
				return;
			}
			// Reset on every key, so only this keystroke decides whether OnKeyPress swallows the
			// next character.
			this.suppressKeyPress = false;
			DataVerificationEventArgs verifyArgs = null;
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
			{
				// Runs only when a handler is attached; the key is then handled and its character
				// suppressed even if verification fails.
				if (this.OnVerifyData != null)
				{
					verifyArgs = new DataVerificationEventArgs(e);
					this.OnVerifyData(this, verifyArgs);
					this.suppressKeyPress = true;
					e.Handled = true;
				}
			}
			else if (e.KeyCode == Keys.Escape)
			{
				// Restores the text saved by the last SmartText assignment before listeners see
				// the cancel.
				this.SmartText = this.savedSmartText;
				if (this.OnCancelVerification != null)
				{
					this.OnCancelVerification(this, e);
					if (e.Handled)
					{
						this.suppressKeyPress = true;
					}
				}
			}
			// Navigation runs when no verification ran or it succeeded; Shift sends false, meaning
			// backward. Tab is marked handled even with no navigation listener.
			if (verifyArgs == null || verifyArgs.IsSucceeded)
			{
				if (e.KeyCode == Keys.Tab || (e.KeyCode == Keys.Enter && this.ShouldTreatEnterKeyAsTab))
				{
					if (this.OnGoToNextControl != null)
					{
						this.OnGoToNextControl(this, new NextControlEventArgs(e.Shift == false));
					}
					e.Handled = true;
				}
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (!this.ShouldHandleKeyPress())
			{
				base.OnKeyPress(e);
				return;
			}
			// Swallows one character right after OnKeyDown set the flag, then clears the flag.
			if (this.suppressKeyPress)
			{
				this.suppressKeyPress = false;
				e.Handled = true;
			}
			base.OnKeyPress(e);
		}

		private void HandleLostFocus(object sender, EventArgs args)
		{
			// Only in label mode, restores a white background on losing focus; HandleGotFocus
			// applies FocusColor in the same mode.
			bool flag = this.ShouldShowTextBoxAsLabel;
			while (true)
			{
				if (flag)
				{
					while (true)
					{
						this.BackColor = Color.White;
						base.Invalidate();
						break;
					}
				}
				break;
			}
		}

		private void HandleGotFocus(object sender, EventArgs args)
		{
			bool flag = this.ShouldShowTextBoxAsLabel;
			while (true)
			{
				if (flag)
				{
					while (true)
					{
						this.BackColor = FocusColor;
						base.Invalidate();
						break;
					}
				}
				break;
			}
		}
		/// <summary>
		/// Walks up the parents and returns the first VGABaseForm, or null when no ancestor is one.
		/// </summary>
		public Control FindForm()
		{
			Control parent;
			for (parent = base.Parent; parent != null; parent = parent.Parent)
			{
				if (parent is VGABaseForm)
				{
					break;
				}
			}
			return parent;
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
		}
	} // end SmartTextBox
} // end namespace Brimeto.SCS900.UI.VGA
