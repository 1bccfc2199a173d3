/*
 * Provides the shared base for the VGA UI controls: smart-string text, font roles, width presets,
 * insertion into a parent's control collection, editing notifications, and hooks for test
 * automation. Width presets are fractions of the locally stored MaximumSize, and the font is
 * looked up from the factory's cached fonts by the current FontSizeSetting. Editing notifications
 * go through a static re-entrancy flag shared by every instance, so a notification raised while
 * any control is already dispatching one is swallowed. Test automation walks the control tree
 * through ForEachChildControl and ForItselfAndEachChildControl, collecting displayed strings and
 * fit reports that derived controls record while measuring text. The explicit ITestableControl and
 * IGCUIControl members forward to the public virtuals or to the underlying WinForms members.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using Brimeto.SCS900.Testing.API;
using Brimeto.Notelib;
using System.Text.RegularExpressions;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>This is the abstract base for all VGA UIT GC UI controls.</summary>
	public abstract class VGAUIBaseControl : UserControl, IGCUIFormControl
	{
		/// <summary>
		/// Multipliers applied to MaximumSize.Width by GetWidthFromWidthType; each width preset
		/// maps to one of these fractions.
		/// </summary>
		private const double mc_dDefaultControlWidthMultiplier = 1.0;
		private const double mc_dHalfControlWidthMultiplier = 0.5;
		private const double mc_dTwoThirdsControlWidthMultiplier = 0.6666666666666666;
		private const double mc_dGCAHelpButtonWidthMultiplier = 0.52;
		private const double mc_dToolbarButtonWidthMultiplier = 0.3625;
		private const double mc_dThirdControlWidthMultiplier = 0.25;

		#region private members

		private IGCUIControl m_ParentControl;

		private string mAutomationID = String.Empty;
		private string mAutomationName = String.Empty;

		#endregion

		public VGAUIBaseControl()
		{
			// Goes through the Text setter below, so SmartText and the WinForms base text are both
			// set.
			Text = NLSmartString.Empty;
			m_ParentControl = null;
			VisibleInLayout = true;
			VisibleInLayoutButHide = false;
			IsCompactView = false;

			// EnableGesture is virtual and is read here, during base construction. Reading Handle
			// creates the window handle at this point.
			if (EnableGesture)
				NLGestures.ConfigureGestures(Handle);
			else
				NLGestures.DisableGestures(Handle);

			// Turns on double buffering for this control through reflection; see
			// SetNonPublicControlProperty.
			ApplyDefaultControlProperty(this);
		}

		/// <summary>
		/// Supplies the last-resort AutomationName when no explicit name is set and no LabeledBy
		/// control exists.
		/// </summary>
		protected abstract String GetDefaultAutomationName();
		

		#region smart text

		/// <summary>Returns the text that was set to this UI Control (or is maintained by this UI control).
		/// This property overrides the inherited property, typically of type string, as it uses a type that
		/// has the capability to get and maintain language variants of the same text and all other related
		/// data for it.</summary>
		public NLSmartString SmartText
		{
			get
			{
				return m_SmartText;
			}
			private set
			{
				m_SmartText = value;
			}
		}

		/// <summary>
		/// Backing store for SmartText; null until the constructor assigns NLSmartString.Empty
		/// through Text.
		/// </summary>
		private NLSmartString m_SmartText = null;

		/// <summary>Corresponds to SmartText.</summary>
		public virtual NLSmartString Text
		{
			get
			{
				return SmartText;
			}
			set
			{
				SmartText = value;
				// Mirrors the smart string into the inherited string Text so WinForms painting and
				// accessibility see it. A null value throws here, after SmartText has already been
				// set.
				base.Text = value.ToString();
			}
		}
		#endregion
		#region layout positioning

		/// <summary>All controls of this framework have the same logical coordinates. This value is deemed a "constant".</summary>
		protected int XInterval
		{
			get
			{
				return 5;
			}
		}

		/// <summary>See the description for XInterval.</summary>
		protected int YInterval
		{
			get
			{
				return 3;
			}
		}

		/// <summary>See the description for XInterval.</summary>
		protected virtual int XMargin
		{
			get
			{
				return 2;
			}
		}

		/// <summary>See the description for XInterval.</summary>
		protected int YMargin
		{
			get
			{
				return 2;
			}
		}

		/// <summary>This is value in pixels corresponding to 5 in XUIT. The XUIT value may be used
		/// for controls that follow a text label.</summary>
		protected int XIndent
		{
			get
			{
				return 30;
			}
		}

		/// <summary>
		/// Base controls never defer layout; derived controls may override this.
		/// </summary>
		internal virtual bool IsLayoutDeferred
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Base default is false, so the constructor disables gestures unless a derived class
		/// overrides this.
		/// </summary>
		protected virtual bool EnableGesture
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// -1 is the initial value; nothing in this class reads it, so its meaning is left to
		/// callers.
		/// </summary>
		int m_iAutoWidth = -1;

		/// <summary>The control width can be manipulated using a callback from other controls in the form.
		/// E.g., the form may have an option that there should be two columns of list items on each screen/page.
		/// As such, the popup list which is a control would have its width set to be half the form width.</summary>
		public int AutoWidth
		{
			get
			{
				return m_iAutoWidth;
			}
			set
			{
				m_iAutoWidth = value;
			}
		}

		/// <summary>
		/// Starts at -1 and is only stored here, for use by compound controls that compute custom
		/// widths.
		/// </summary>
		int m_iCompoundZeroWidth = -1;

		/// <summary>Such information is needed by custom widths, in the context of compound controls.</summary>
		public int CompoundZeroWidth
		{
			get
			{
				return m_iCompoundZeroWidth;
			}
			set
			{
				m_iCompoundZeroWidth = value;
			}
		}

		/// <summary>
		/// Font role; the getter of Font resolves the actual Font object from this role on every
		/// read.
		/// </summary>
		GUISettings.FontRole m_eGUIFontSize = GUISettings.FontRole.Normal;

		/// <summary>Provides the hiding of the basic inherited Font property, in favor of an enumerated font size type.</summary>
		public new Font Font
		{
			get
			{
				// Returns the cached font for the current role rather than base.Font, so callers
				// always get the shared cached instance.
				return BaseUIControlFactory.Instance.UISettings.GetCachedFont(FontSizeSetting);
			}
			private set
			{
				base.Font = value;
			}
		}


		internal virtual GUISettings.FontRole FontSizeSetting
		{
			get
			{
				return m_eGUIFontSize;
			}
			// The first assignment always applies, even when it equals the Normal default, so
			// base.Font is set at least once. Later assignments return early when the role is
			// unchanged.
			set
			{
				// we need externally imposed initial value, even when first (re)set is to 0
				if (false == m_bFontSizeIsInitialized)
				{
					m_bFontSizeIsInitialized = true;
				}
				else
				{
					if (m_eGUIFontSize == value)
					{
						return;
					}
				}

				m_eGUIFontSize = value;

				// Pushes the resolved font into base.Font through the private setter so WinForms
				// renders with it.
				Font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(value);
			}
		}

		#endregion layout positioning
		#region events

		/// <summary>
		/// Handlers receive a StartEditingEventArgs that says which panel action started the edit.
		/// </summary>
		public delegate void StartEditingEventHandler(object sender, StartEditingEventArgs e);

		/// <summary>This event handler type is parametrized by the enum indicating which direction a panel will progress.</summary>
		public event StartEditingEventHandler OnStartEditing;
		public event EventHandler OnFinishEditing;
		public event EventHandler OnCancelEditing;

		/// <summary>
		/// Carries the NextPanelActionType; it is fixed by the constructor and read-only
		/// afterwards.
		/// </summary>
		public class StartEditingEventArgs : EventArgs
		{
			public NextPanelActionType ActionType
			{
				get;
				private set;
			}

			public StartEditingEventArgs(NextPanelActionType eType)
			{
				ActionType = eType;
			}
		}

		#endregion events

		/// <summary>
		/// Empty hook; derived controls override it to redraw their content.
		/// </summary>
		public virtual void RefreshDisplay()
		{
		}



		#region controls-layout
		
		/// <summary>
		/// Converts a width preset into pixels as MaximumSize.Width times the preset's multiplier.
		/// If MaximumSize was never set its width is 0, so every preset yields 0.
		/// </summary>
		protected int GetWidthFromWidthType(UIControlWidthType eWidthType)
		{
			double dControlWidth;

			// Example with MaximumSize.Width 640: HalfWidth 320, ThirdWidth 160,
			// ToolbarButtonWidth 232, GCAHelpButtonWidth 332.8 truncated to 332, TwoThirdsWidth
			// 426.67 truncated to 426.
			switch (eWidthType)
			{
				case UIControlWidthType.DefaultWidth:
					dControlWidth = MaximumSize.Width // form width
						* mc_dDefaultControlWidthMultiplier;
					break;
				case UIControlWidthType.HalfWidth:
					dControlWidth = MaximumSize.Width * // form width
						mc_dHalfControlWidthMultiplier;
					break;
				case UIControlWidthType.ThirdWidth:
					dControlWidth = MaximumSize.Width * // form width
						mc_dThirdControlWidthMultiplier;
					break;
				case UIControlWidthType.ToolbarButtonWidth:
					dControlWidth = MaximumSize.Width // form width
						* mc_dToolbarButtonWidthMultiplier;
					break;
				case UIControlWidthType.TwoThirdsWidth:
					dControlWidth = MaximumSize.Width *
						mc_dTwoThirdsControlWidthMultiplier;
					break;
				case UIControlWidthType.GCAHelpButtonWidth:
					dControlWidth = MaximumSize.Width // form width
						* mc_dGCAHelpButtonWidthMultiplier;
					break;
				// Any preset not listed falls back to the same 0.25 multiplier as ThirdWidth.
				default:
					dControlWidth = MaximumSize.Width
						* mc_dThirdControlWidthMultiplier;
					break;

			}

			// The cast truncates toward zero rather than rounding.
			return (int)dControlWidth;
		}
		#endregion controls-layout

		#region adding/removing from SCS900 form

		/// <summary>Adds this control to parent control(s).</summary>
		public virtual void AddToParentControl(IGCUIControl parentControl, Control.ControlCollection controls)
		{
			// A null existingControl makes the positional overload append at the end of the
			// collection.
			AddToParentControlPositionally(parentControl, controls, null, false);
		}

		public void AddToParentControlBefore(IGCUIControl parentControl, Control.ControlCollection controls, IGCUIControl existingControl)
		{
			AddToParentControlPositionally(parentControl, controls, existingControl, false);
		}

		public void AddToParentControlAfter(IGCUIControl parentControl, Control.ControlCollection controls, IGCUIControl existingControl)
		{
			AddToParentControlPositionally(parentControl, controls, existingControl, true);
		}
		
		/// <summary>
		/// Adds this control to a collection, optionally placed just before or after
		/// existingControl, then records parentControl as ParentControl.
		/// </summary>
		public virtual void AddToParentControlPositionally(
			IGCUIControl parentControl,
			Control.ControlCollection controls,
			IGCUIControl existingControl,
			bool insertAfter)
		{
			Control exControl = null;
			int iIndex = -1;

			// When the parent is a Form, the target collection is chosen here: the form's
			// "m_pnlControls" panel if it has one, otherwise the given collection, otherwise the
			// form's own Controls.
			Form f = parentControl as Form;
			if (f != null)
			{
				// Setting Parent attaches the control to the form first; the Add below can then
				// move it into the panel's collection.
				this.Parent = f;

				Panel contPanel = f.Controls["m_pnlControls"] as Panel;

				if(contPanel != null)
					controls = contPanel.Controls;
				else
				controls = controls ?? f.Controls; // the flow-layout dialog hands its inner panel's collection
			}

			// Without a reference control, Add places this control last in the collection.
			if(null == existingControl)
				controls.Add(this);
			else
			{
				exControl = existingControl as Control;
				
				// The reference control must already be in the chosen collection; otherwise an
				// ArgumentException is thrown before anything is added.
				iIndex = controls.IndexOf(exControl);

				if(iIndex < 0)
					throw new ArgumentException("Sould not specify a parent control that does not contain the existing control!");

				// Add appends at the end, and SetChildIndex then moves the control to the target
				// slot. Example: with existingControl at index 2, "after" puts this at 3, while
				// "before" puts it at 2 and pushes existingControl to 3.
				controls.Add(this);
				controls.SetChildIndex(this, insertAfter ? iIndex+1 : iIndex);
			}

			// Only set after a successful add, so a thrown ArgumentException leaves the previous
			// ParentControl unchanged.
			m_ParentControl = parentControl;
		}
		
		/// <summary>
		/// Removes from the collection passed in, which must be the one the control was actually
		/// added to, such as the form's inner panel.
		/// </summary>
		public virtual void RemoveFromParentControl(IGCUIControl parentControl, Control.ControlCollection controls)
		{
			controls.Remove(this);
			m_ParentControl = null;
		}

		public IGCUIControl ParentControl
		{
			get
			{
				return m_ParentControl;
			}
		}
		#endregion

		#region UI panels delegation

		/// <summary>
		/// Static, so the flag is shared by every VGAUIBaseControl instance.
		/// </summary>
		private static bool m_bIsHandlingEditingEvent = false;

		protected bool IsHandlingEditingEvent { get { return m_bIsHandlingEditingEvent; } }

		/// <summary>
		/// Returns false only when nobody subscribes to OnStartEditing. Otherwise it returns true,
		/// including when the call is skipped because some control is already dispatching an
		/// editing event.
		/// </summary>
		protected bool NotifyStartEditingEventHandlers(object sender, StartEditingEventArgs e)
		{
			if(null != OnStartEditing)
			{
				if(IsHandlingEditingEvent)
					// don't block _UserInteractions_
					return true;

				// Set before the handlers run so a nested editing notification from any control
				// becomes a no-op. The finally block clears it even if a handler throws.
				m_bIsHandlingEditingEvent = true;
				try { OnStartEditing(sender, e); }
				finally { m_bIsHandlingEditingEvent = false; }
				return true;
			}

			return false;
		}

		/// <summary>
		/// Uses the same subscriber check, shared re-entrancy guard and return values as
		/// NotifyStartEditingEventHandlers, for OnFinishEditing.
		/// </summary>
		protected bool NotifyFinishEditingEventHandlers(object sender, EventArgs e)
		{
			if(null != OnFinishEditing)
			{
				if(IsHandlingEditingEvent)
					// don't block _UserInteractions_
					return true;

				m_bIsHandlingEditingEvent = true;
				try { OnFinishEditing(sender, e); }
				finally { m_bIsHandlingEditingEvent = false; }
				return true;
			}

			return false;
		}

		/// <summary>
		/// Uses the same guard pattern as the other two notifiers, for OnCancelEditing.
		/// </summary>
		protected bool NotifyCancelEditingEventHandlers(object sender, EventArgs e)
		{
			if(null != OnCancelEditing)
			{
				if(IsHandlingEditingEvent)
					// don't block _UserInteractions_
					return true;

				m_bIsHandlingEditingEvent = true;
				try { OnCancelEditing(sender, e); }
				finally { m_bIsHandlingEditingEvent = false; }
				return true;
			}

			return false;
		}


		#endregion

		#region form. text manipulation

		/// <summary>
		/// Walks up the Parent chain and returns the first VGABaseForm, or null when the chain ends
		/// without one. It hides Control.FindForm, so the result is typed as VGABaseForm.
		/// </summary>
		public VGABaseForm FindForm()
		{
			Control parentControl = this.Parent;
			while (parentControl != null && parentControl is VGABaseForm == false)
			{
				parentControl = parentControl.Parent;
			}

			return parentControl as VGABaseForm;
		}

		#endregion form. text manipulation
		/// <summary>Changes usual behavior - the whole radiobutton area is clickable and selectable, and no need of separate text
		/// label. This should be called after the text of the radiobutton is set.</summary>
		public static void MakeRadioButtonMultiline(RadioButton b)
		{
			// Reading Handle forces creation of the native button window, which the style change
			// needs.
			IntPtr hwnd = b.Handle;
			int lngStyle = GetWindowLong(hwnd, GWL_STYLE);
			// Reads the current window style and ORs in the multiline flag, keeping all other
			// style bits.
			SetWindowLong(hwnd, GWL_STYLE, lngStyle | BS_MULTILINE);
		}

		public const string Kernel32 = "user32.dll";
		private const int BS_MULTILINE = 0x2000;
		private const int GWL_STYLE = -16;
		/// <summary>
		/// P/Invoke declarations used by MakeRadioButtonMultiline to read and write the window
		/// style.
		/// </summary>
		[DllImport(Kernel32, EntryPoint="GetWindowLong")]
		static extern int GetWindowLong(IntPtr hwnd, int nIndex);
		[DllImport(Kernel32, EntryPoint="SetWindowLong")]
		static extern void SetWindowLong(IntPtr hwnd, int nIndex, int dwNewLong);


		#region measure text sizes
		/// <summary>
		/// Created lazily by AddTextFitReport; null means no reports have been recorded yet.
		/// </summary>
		private List<FittedTextItem> m_listTextFitReports = null;

		/// <summary>
		/// Discards all recorded reports; the next AddTextFitReport starts a new list.
		/// </summary>
		protected void RemoveTextFitReports()
		{
			m_listTextFitReports = null;
		}

		/// <summary>Reports true text fitting if all the lines of the text fit horizontally and vertically inside the rectangle given as parameter.</summary>
		internal void ReportTextFitMeasured(NLSmartString text, Rectangle textRect, SizeF textSize)
		{
			// Floating sizes are truncated to int before comparing. Example: a width of 100.9
			// against a 100-pixel rectangle counts as fitting.
			bool bMultilineFits = (int)textSize.Width <= textRect.Width;

			// test text only if multi-line would fit, otherwise don't bother
			bool bWillFit = bMultilineFits
				? (int)textSize.Height <=  textRect.Height
					: false;

			// Records the result against the control's current Font.
			ReportTextFitFlagged(text, textRect, bWillFit);
		}

		/// <summary>
		/// Same as ReportTextFitAgainstFont, using the control's current cached Font.
		/// </summary>
		internal void ReportTextFitAgainstSize(NLSmartString text, Rectangle textRect, Size textSizeInPixels)
		{
			ReportTextFitAgainstFont(text, Font, textRect, textSizeInPixels);
		}

		internal void ReportTextFitAgainstFont(NLSmartString text, Font intendedFont, Rectangle textRect, Size textSizeInPixels)
		{
			// Height is checked only when the width fits; text that is too wide is reported as not
			// fitting whatever its height.
			bool bMultilineFits = textSizeInPixels.Width <= textRect.Width;

			// test text only if multi-line would fit, otherwise don't bother
			bool bWillFit = bMultilineFits
													? textSizeInPixels.Height <= textRect.Height
													: false;

			AddTextFitReport(text, intendedFont, textRect, bWillFit);
		}

		internal void ReportTextFitFlagged(NLSmartString text, Rectangle textRect, bool bTextFits)
		{
			AddTextFitReport(text, Font, textRect, bTextFits);
		}

		/// <summary>
		/// Every call appends a new report, so measuring the same text twice produces duplicate
		/// entries until RemoveTextFitReports is called.
		/// </summary>
		internal void AddTextFitReport(NLSmartString text, Font intendedFont, Rectangle textRect, bool bTextFits)
		{
			if (null == m_listTextFitReports)
				m_listTextFitReports = new List<FittedTextItem>();

			m_listTextFitReports.Add(FittedTextItem.Create(text, textRect, intendedFont, bTextFits));
		}
		#endregion measure text sizes

		/// <summary>
		/// Empty hook called with a tick count; derived controls override it for periodic updates.
		/// </summary>
		public virtual void Process500msUITimer(UInt32 tickCount)
		{
		}

		#region API's IDisplayInfoExtractable
		/// <summary>Lists strings displayed in the control and its child controls, together with the text fit reports.</summary>
		public virtual void GetDisplayedText(List<ITestDisplayedStringItem> textErrors)
		{
			// Hidden controls contribute nothing, neither their children nor their own fit
			// reports.
			if (false == base.Visible)
				return;

			// Children add their entries first; the lambda returns false so the walk is not
			// treated as finished.
			ForEachChildControl( (b) => { b.GetDisplayedText(textErrors); return false; } );

			if (null == m_listTextFitReports)
				return;
			// Appends this control's own fit reports after the children's entries.
			foreach (FittedTextItem tfr in m_listTextFitReports)
				textErrors.Add(tfr);
		}

		public virtual bool DoesTextExist(string textInEnglish, Boolean caseSensitive)
		{
			return false;
		}

		/// <summary>
		/// Collects button ids only from visible controls, recursing the same way as
		/// GetDisplayedText.
		/// </summary>
		public virtual void GetDisplayedButtonIds(List<String> buttonIds)
		{
			if (false == Visible)
				return;

			ForEachChildControl( (b) => { b.GetDisplayedButtonIds(buttonIds); return false; } );
		}

		/// <summary>
		/// Base controls have no children, so the action is never called and the result is false.
		/// Composite controls override this to run the action on each child.
		/// </summary>
		public virtual bool ForEachChildControl(Func<VGAUIBaseControl, bool> action)
		{
			return false;
		}

		/// <summary>Applies the action on this control first, then on each child control and its children.</summary>
		public bool ForItselfAndEachChildControl(Func<VGAUIBaseControl, bool> action)
		{
			// Pre-order walk: this control is tested first, and true from the action stops the
			// search immediately.
			if (true == action(this))
				return true;

			// Each child runs the same walk over itself and its descendants. The overall result is
			// whatever this control's ForEachChildControl returns for those nested results.
			return ForEachChildControl((b) => { return b.ForItselfAndEachChildControl(action); });
		}

		/// <summary>
		/// Returns an empty array when the control is hidden.
		/// </summary>
		public ITestDisplayedStringItem[] GetDisplayedStringReports()
		{
			List<ITestDisplayedStringItem> listStr = new List<ITestDisplayedStringItem>();
			GetDisplayedText(listStr);
			return listStr.ToArray();
		}
		#endregion API's IDisplayInfoExtractable
		#region API's IInputSimulatable

		/// <summary>
		/// These explicit interface members convert the reference with "as", so a reference of any
		/// other type arrives as null in the public virtual methods below.
		/// </summary>
		bool ITestableControl.AutomationSelectListItem(ITestElementReference reference, string valueInEnglish) { return AutomationSelectListItem(reference as TestElementReference, valueInEnglish); }
		int? ITestableControl.AutomationListCount(ITestElementReference reference) { return AutomationListCount(reference as TestElementReference); }
		int? ITestableControl.AutomationMenuCount(ITestElementReference reference) { return AutomationMenuCount(reference as TestElementReference); }
		bool ITestableControl.AutomationOptionNotInList(ITestElementReference reference, string valueInEnglish) { return AutomationOptionNotInList(reference as TestElementReference, valueInEnglish); }
		bool ITestableControl.AutomationToggleDropDown(ITestElementReference reference) { return AutomationToggleDropDown(reference as TestElementReference); }
		bool ITestableControl.AutomationSetItemValue(ITestElementReference reference, string value) { return AutomationSetItemValue(reference as TestElementReference, value); }
		String ITestableControl.AutomationGetItemValue(ITestElementReference reference) { return AutomationGetItemValue(reference as TestElementReference); }
		bool ITestableControl.AutomationClickButton(ITestElementReference reference, int itemNo) { return AutomationClickButton(reference as TestElementReference, itemNo); }
		bool ITestableControl.AutomationGetControlProperty(ITestElementReference reference, UIControlProperty property, int itemNo, out object value) { return AutomationGetControlProperty(reference as TestElementReference, property, itemNo, out value); }
		bool ITestableControl.AutomationChangeTab(ITestElementReference reference) { return AutomationChangeTab(reference as TestElementReference); }
		bool ITestableControl.AutomationSetCheckbox(ITestElementReference reference, int value) { return AutomationSetCheckbox(reference as TestElementReference, value); }
		int? ITestableControl.AutomationGetCheckbox(ITestElementReference reference) { return AutomationGetCheckbox(reference as TestElementReference); }
		bool ITestableControl.AutomationSelectRadialOption(ITestElementReference reference) { return AutomationSelectRadialOption(reference as TestElementReference); }
		bool? ITestableControl.AutomationIsRadialSelected(ITestElementReference reference) { return AutomationIsRadialSelected(reference as TestElementReference); }
		bool ITestableControl.AutomationSetFocus(ITestElementReference reference) { return AutomationSetFocus(reference as TestElementReference); }
		bool ITestableControl.AutomationDoesTextExist(ITestElementReference reference, string valueInEnglish) { return AutomationDoesTextExist(reference as TestElementReference, valueInEnglish); }

		/// <summary>
		/// Yields a single reference to this control when id matches its AutomationID or its
		/// label's ID or name, and nothing otherwise. Because this is an iterator, the body runs
		/// only when the result is enumerated.
		/// </summary>
		public virtual IEnumerable<ITestElementReference> FindMatchingControls(String id)
		{
			String labeledByAutomationID = null;
			String labeledByAutomationName = null;

			// LabeledBy must also implement ITestableElement; the explicit casts throw otherwise.
			if (LabeledBy != null)
			{
				labeledByAutomationID = ((ITestableElement)LabeledBy).AutomationID;
				labeledByAutomationName = ((ITestableElement)LabeledBy).AutomationName;
			}

			if (TestElementReference.IsMatch(id, new String[] { AutomationID, labeledByAutomationID, labeledByAutomationName }) == false)
				yield break;

			yield return TestElementReference.Create(this, id);
		}

		public virtual void GetSupportedAutomationProperties(List<TestAutomationProperties> properties)
		{
		}

		/// <summary>
		/// Base defaults report that the automation action is unsupported: false, null, or no
		/// value. Derived controls override the ones they support.
		/// </summary>
		public virtual bool AutomationSelectListItem(TestElementReference reference, string itemInEnglish) { return false; }
		public virtual int? AutomationListCount(TestElementReference reference) { return null; }
		public virtual int? AutomationMenuCount(TestElementReference reference) { return null; }
		/// <summary>
		/// With no list to search, the base control reports every option as absent.
		/// </summary>
		public virtual bool AutomationOptionNotInList(TestElementReference reference, string itemInEnglish) { return true; }
		public virtual bool AutomationToggleDropDown(TestElementReference reference) { return false; }
		public virtual bool AutomationSetItemValue(TestElementReference reference, string value) { return false; }
		public virtual bool AutomationClickButton(TestElementReference reference, int itemNo) { return false; }
		public virtual bool AutomationGetControlProperty(TestElementReference reference, UIControlProperty property, int itemNo, out object value) { value = null; return false; }
		public virtual bool AutomationChangeTab(TestElementReference reference) { return false; }
		public virtual String AutomationGetItemValue(TestElementReference reference) { return null; }
		public virtual bool AutomationSetCheckbox(TestElementReference reference, int value) { return false; }
		public virtual int? AutomationGetCheckbox(TestElementReference reference){return null;}
		public virtual bool AutomationSelectRadialOption(TestElementReference reference) { return false; }
		public virtual bool AutomationSetFocus(TestElementReference reference) { return false; }
		public virtual bool? AutomationIsRadialSelected(TestElementReference reference) { return null; }
		public virtual bool AutomationDoesTextExist(TestElementReference reference, string valueInEnglish) { return false; }

		/// <summary>
		/// Signature of a window-message handler. It marks the message as handled and asks for
		/// arrow keys to be delivered to this control instead of being used for dialog navigation.
		/// </summary>
		protected int WM_GetDlgCode_Handler(IntPtr hwnd, UInt32 msg, UInt32 wParam, int lPAram, ref bool handled)
		{
			// this is handler of an event, it has to supply value, but not needed in this context
			handled = true;
			return (int)(NLExtendedMessageBoxDefines.WM_GETDLGCODE_Result.DLGC_WANTARROWS);
		}

		/// <summary>
		/// Thin wrappers that forward to NLHelpers to set a property or field by name.
		/// </summary>
		protected void SetObjectProperty(Object obj, string propertyName, Object value)
		{
			NLHelpers.SetObjectProperty(obj, propertyName, value);
		}

		protected void SetObjectField(Object obj, string fieldName, Object value)
		{
			NLHelpers.SetObjectField(obj, fieldName, value);
		}


		/// <summary>
		/// Without regex, compares the whole string ordinally, optionally ignoring case. With
		/// regex, the pattern may match anywhere in text. Example: text "abc" with pattern "b"
		/// matches.
		/// </summary>
		public static bool IsSameText(String text, String pattern, bool caseSensitive, bool useRegExp)
		{
			if (useRegExp == false)
				return String.Compare(text, pattern, (caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase)) == 0;

			// Each distinct pattern is compiled to IL by the regex engine.
			RegexOptions options = RegexOptions.Compiled;
			if (caseSensitive == false)
				options |= RegexOptions.IgnoreCase;

			Match match = Regex.Match(text, pattern, options);
			return match != null && match.Success;
		}

		/// <summary>
		/// Falls back to AutomationName when no explicit id was set, so an empty id is never
		/// returned while a name can be found.
		/// </summary>
		public string AutomationID
		{
			set
			{
				mAutomationID = value;
			}
			get
			{
				return String.IsNullOrEmpty(mAutomationID) ? AutomationName : mAutomationID;
			}
		}

		public string AutomationName
		{
			get
			{
				// Resolution order: the explicit name, then the label control's AutomationName,
				// then GetDefaultAutomationName.
				return  String.IsNullOrEmpty(mAutomationName) ? ((LabeledBy != null) ? ((ITestableElement)LabeledBy).AutomationName : GetDefaultAutomationName()) : mAutomationName;
			}
			set
			{
				mAutomationName = value;
			}
		}

		/// <summary>
		/// Label control whose automation id and name are also accepted by FindMatchingControls and
		/// used as the fallback for AutomationName.
		/// </summary>
		public IGCUIControl LabeledBy
		{
			get;
			set;
		}
		/// <summary>
		/// Free slot for callers to attach their own data; this class never reads it.
		/// </summary>
		public object ApplicationData
		{
			get;
			set;
		}

		/// <summary>
		/// These setters assign only when the value differs, so an unchanged size or location does
		/// not run the setter again.
		/// </summary>
		protected void SetControlWidth(Control control, int width)
		{
			if (control.Width == width)
				return;

			control.Width = width;
		}

		protected void SetControlWidth(IGCUIControl control, int width)
		{
			if (control.Width == width)
				return;

			control.Width = width;
		}

		protected void SetControlHeight(Control control, int height)
		{
			if (control.Height == height)
				return;

			control.Height = height;
		}

		protected void SetControlHeight(IGCUIControl control, int height)
		{
			if (control.Height == height)
				return;

			control.Height = height;
		}

		protected void SetControlLocation(Control control, Point loc)
		{
			if (control.Location == loc)
				return;

			control.Location = loc;
		}

		protected void SetControlLocation(IGCUIControl control, Point loc)
		{
			if (control.Location == loc)
				return;

			control.Location = loc;
		}



		#endregion API's IInputSimulatable
		#region IGCUIControl

		/// <summary>
		/// Explicit IGCUIControl members forward straight to the WinForms base members, bypassing
		/// anything this class hides.
		/// </summary>
		Point IGCUIControl.PointToClient(Point p) { return base.PointToClient(p); }
		Point IGCUIControl.PointToScreen(Point p) { return base.PointToScreen(p); }

		void IGCUIControl.Invalidate(Rectangle rect) { base.Invalidate(rect); }
		void IGCUIControl.Update() { base.Update(); }

		Object IGCUIControl.Invoke(Delegate method) { return base.Invoke(method); }
		Object IGCUIControl.Invoke(Delegate method, Object[] args) { return base.Invoke(method, args); }
		IAsyncResult IGCUIControl.BeginInvoke(Delegate method) { return base.BeginInvoke(method); }
		IAsyncResult IGCUIControl.BeginInvoke(Delegate method, Object[] args) { return base.BeginInvoke(method, args); }

		void IGCUIControl.BringToFront() { base.BringToFront(); }
		void IGCUIControl.SendToBack() { base.SendToBack(); }

		Point IGCUIControl.Location { get { return base.Location; } set { base.Location = value; } }
		Size IGCUIControl.Size { get { return base.Size; } set { base.Size = value; } }
		Rectangle IGCUIControl.Bounds { get { return base.Bounds; } set { base.Bounds = value; } }

		int IGCUIControl.Width { get { return base.Width; } set { base.Width = value; } }
		int IGCUIControl.Height { get { return base.Height; } set { base.Height = value; } }

		bool IGCUIControl.Visible { get { return base.Visible; } set { base.Visible = value; } }
		bool IGCUIControl.Enabled { get { return base.Enabled; } set { base.Enabled = value; } }

		bool IGCUIControl.Capture { get { return base.Capture; } set { base.Capture = value; } }

		bool IGCUIControl.Focus() { return base.Focus(); }
		bool IGCUIControl.TabStop { get { return base.TabStop; } set { base.TabStop = value; } }
		int IGCUIControl.TabIndex { get { return base.TabIndex; } set { base.TabIndex = value; } }

		Rectangle IGCUIControl.ClientRectangle { get { return base.ClientRectangle; } }

		event PaintEventHandler IGCUIControl.Paint { add { base.Paint += value; } remove { base.Paint -= value; } }
		event MouseEventHandler IGCUIControl.MouseMove { add { base.MouseMove += value; } remove { base.MouseMove -= value; } }
		event MouseEventHandler IGCUIControl.MouseDown { add { base.MouseDown += value; } remove { base.MouseDown -= value; } }
		event MouseEventHandler IGCUIControl.MouseUp { add { base.MouseUp += value; } remove { base.MouseUp -= value; } }

		event KeyEventHandler IGCUIControl.KeyDown { add { base.KeyDown += value; } remove { base.KeyDown -= value; } }
		event KeyEventHandler IGCUIControl.KeyUp { add { base.KeyUp += value; } remove { base.KeyUp -= value; } }

		#endregion IGCUIControl






		/// <summary>
		/// Hides Control.MaximumSize with a plain field, so setting it does not constrain WinForms
		/// layout. Its width only feeds GetWidthFromWidthType.
		/// </summary>
		Size m_MaximumSize;

		public Size MaximumSize
		{
			get
			{
				return m_MaximumSize;
			}
			set
			{
				m_MaximumSize = value;
			}
		}

		/// <summary>
		/// Layout flags stored for the layout code; the constructor sets VisibleInLayout true, and
		/// the other two false.
		/// </summary>
		bool m_bVisibleInLayout;
		public bool VisibleInLayout
		{
			get
			{
				return m_bVisibleInLayout;
			}
			set
			{
				m_bVisibleInLayout = value;
			}
		}

		bool m_bVisibleInLayoutButHide;
		public bool VisibleInLayoutButHide
		{
			get
			{
				return m_bVisibleInLayoutButHide;
			}
			set
			{
				m_bVisibleInLayoutButHide = value;
			}
		}

		bool m_bIsCompacted;
		public bool IsCompactView
		{
			get
			{
				return m_bIsCompacted;
			}
			set
			{
				m_bIsCompacted = value;
			}
		}

		/// <summary>
		/// Tracks whether FontSizeSetting has been assigned once, so the first assignment is never
		/// skipped.
		/// </summary>
		bool m_bFontSizeIsInitialized = false;

		/// <summary>
		/// Turns double buffering on for any Control; the constructor applies it to every
		/// VGAUIBaseControl.
		/// </summary>
		internal static void ApplyDefaultControlProperty(Control b) { SetNonPublicControlProperty(b, true); }

		internal static void SetNonPublicControlProperty(Control b, bool value)
		{
			// DoubleBuffered is a non-public instance property of Control, so it is reached
			// through reflection and set on the given instance.
			PropertyInfo p = typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
			p.SetValue(b, value, null);
		}
	}
}
