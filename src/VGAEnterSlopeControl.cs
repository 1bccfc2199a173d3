/*
 * Provides a WinForms control where a slope is entered as a percentage, a rise:run or run:rise
 * pair, or an angle, or where a vertical distance, elevation, reference surface or 2D option is
 * chosen instead, picked from a drop-down. The control keeps one numeric slope, rise divided by
 * run, in Slope. ParseSlope reads the visible fields into it, and the Slope setter writes it back
 * in the current method's format, so a method switch first parses with the old method and then
 * reformats with the new one. The chosen method is read from DisplaySlopeValueSettingsArgs at
 * construction, saved there when the user picks one, and passed on to linked controls.
 * RefreshDisplay sizes and places the fields beside an optional caption, and the text boxes' focus
 * and verification events are forwarded to the control's own events.
 */
namespace Brimeto.SCS900.UI.VGA
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using Brimeto.Notelib;
	using Brimeto.SCS900.Framework;
	using Brimeto.SCS900.Framework.Converter;
	using Brimeto.SCS900.Framework.Workflow;
	using Brimeto.SCS900.Framework.WorkflowArgs;
	using Brimeto.SCS900.Resources;
	using Brimeto.SCS900.Testing.API;

	public class VGAEnterSlopeControl : VGAUIBaseControl, IGCUIControl, ITestableElement, IDataVerificationInitiator, IGCEnterSlopeControl
	{
		/// <summary>
		/// Private backing events; the public event accessors below only add and remove handlers
		/// here, and each raise site checks for null before invoking.
		/// </summary>
		private event EventHandler valueEditing;
		private event EventHandler valueEdited;
		private event OnSlopeMethodChangeHandler slopeMethodChanged;
		private event DataVerificationEventHandler verifyData;
		private event CancelVerificationEventHandler cancelVerification;
		private event NextControlEventHandler goToNextControl;
		private event EventHandler verifyDataNeeded;
		private event UserInputProcessEventHandler userInputProcess;

		/// <summary>
		/// Stays null until LinkSlopeMethod is first called, so every use checks for null.
		/// </summary>
		private List<IGCEnterSlopeControl> linkedControls;
		/// <summary>
		/// Current entry method; it decides which fields are shown, how Slope is formatted and
		/// parsed, and which of VDist, Elevation or SurfaceElevation returns a real value.
		/// </summary>
		private SlopeMethod slopeMethod;
		/// <summary>
		/// Kept parallel to the drop-down's items: AddSlopeMethod appends to both, so a drop-down
		/// index is also an index into this list.
		/// </summary>
		private List<SlopeMethod> slopeMethods;
		/// <summary>
		/// When false, ParseSlope rejects any parsed slope below zero and leaves Slope unchanged.
		/// </summary>
		private bool allowNegativeSlopes;

		private System.ComponentModel.IContainer components;
		private SmartTextBox valueTextBox;
		private VGADropDownMenuControl methodDropDown;
		private SmartTextBox runTextBox;
		private SmartTextBox riseTextBox;
		private SmartTextBox distanceTextBox;
		private SmartLabel separatorLabel;
		private SmartLabel captionLabel;
		private SmartLabel infoLabel;

		public event EventHandler ValueEditing 
		{ 
			add
			{
				this.valueEditing += value;
			}

			remove 
			{
				this.valueEditing -= value;
			}
		}

		public event EventHandler ValueEdited
		{
			add 
			{
				this.valueEdited += value;
			}

			remove 
			{
				this.valueEdited -= value;
			}
		}

		public event OnSlopeMethodChangeHandler OnSlopeMethodChanged
		{
			add 
			{
				this.slopeMethodChanged += value;
			}

			remove 
			{
				this.slopeMethodChanged -= value;
			}
		}

		
		public event DataVerificationEventHandler OnVerifyData
		{
			add 
			{
				this.verifyData += value;
			}

			remove 
			{
				this.verifyData -= value;
			}
		}

		public event CancelVerificationEventHandler OnCancelVerification
		{
			add 
			{
				this.cancelVerification += value;
			}

			remove 
			{
				this.cancelVerification -= value;
			}
		}

		public event NextControlEventHandler OnGoToNextControl
		{
			add 
			{
				this.goToNextControl += value;
			}

			remove 
			{
				this.goToNextControl -= value;
			}
		}

		public event EventHandler OnVerifyDataNeeded
		{
			add 
			{
				this.verifyDataNeeded += value;
			}

			remove 
			{
				this.verifyDataNeeded -= value;
			}
		}

		public event UserInputProcessEventHandler UserInputProcessHandler
		{
			add 
			{
				this.userInputProcess += value;
			}

			remove 
			{
				this.userInputProcess -= value;
			}
		}

		/// <summary>
		/// Holds the caption text as given, before SCS900Strings.ValueLabelFormat is applied for
		/// display.
		/// </summary>
		public NLSmartString LabelSmartText
		{
			get
			{
				return this.labelSmartText;
			}

			private set
			{
				this.labelSmartText = value;
			}
		}

		public NLSmartString LabelText
		{
			get
			{
				return this.LabelSmartText;
			}

			// Stores the raw text and shows the formatted form in captionLabel; RefreshDisplay
			// later measures the caption only when this text is non-empty.
			set
			{
				this.LabelSmartText = value;
				this.captionLabel.SmartText = SCS900Strings.ValueLabelFormat(value);
			}
		}

		/// <summary>
		/// Uses the caption text in US English as the automation name, so the name follows
		/// LabelText.
		/// </summary>
		protected override string GetDefaultAutomationName()
		{
			return this.LabelText.ToUSEnglish();
		}

		private NLSmartString labelSmartText;
		private bool isInEditingMode;
		
		public bool IsInEditingMode
		{
			get
			{
				return this.isInEditingMode;
			}

			private set
			{
				this.isInEditingMode = value;
			}
		}

		/// <summary>
		/// True only while a field has focus (set in OnFieldGotFocus, cleared in OnFieldLostFocus)
		/// and a handler is attached to OnVerifyDataNeeded.
		/// </summary>
		internal override bool IsLayoutDeferred
		{
			get
			{
				return (this.IsInEditingMode &&
					null != this.verifyDataNeeded);
			}
		}

		#region ITestableElement
		/// <summary>
		/// Gives the method drop-down the first chance to handle the toggle request and falls back
		/// to the base behaviour only if it declines.
		/// </summary>
		public override bool AutomationToggleDropDown(TestElementReference reference)
		{
			if(this.methodDropDown.AutomationToggleDropDown(reference))
			{
				return true;
			}
			
			return base.AutomationToggleDropDown(reference);
		}
		#endregion

		/// <summary>
		/// Appends the label and the method in the same order, which keeps slopeMethods and the
		/// drop-down items aligned by index.
		/// </summary>
		private void AddSlopeMethod(SlopeMethod method, NLSmartString text)
		{
			this.methodDropDown.AddItem(text);
			this.slopeMethods.Add(method);
		}

		/// <summary>
		/// Linear search; returns -1 when the method was not offered by the constructor's flags.
		/// </summary>
		private int IndexOfSlopeMethod(SlopeMethod method)
		{
			for (int slopeMethodIdx = 0; slopeMethodIdx < this.slopeMethods.Count; slopeMethodIdx++)
			{
				if (this.slopeMethods[slopeMethodIdx] == method)
				{
					return slopeMethodIdx;
				}
			}

			return -1;
		}

		/// <summary>
		/// An out-of-range index, including -1 when nothing is selected, maps to the first offered
		/// method. This assumes at least one method was added.
		/// </summary>
		private SlopeMethod SlopeMethodAt(int index)
		{
			if (index < 0 || index >= this.slopeMethods.Count)
			{
				return this.slopeMethods[0];
			}

			return this.slopeMethods[index];
		}

		/// <summary>
		/// These three start at -9.99e27, the value this code uses for an empty or unset entry; the
		/// constructor then sets each to 0 through its setter, which also fills the display field.
		/// </summary>
		private double vDist = -9.99e27;
		private double elevation = -9.99e27;
		private double surfaceElevation = -9.99e27;
		/// <summary>
		/// The flags decide which methods are added, and their order sets the drop-down order. With
		/// bHideAllDesignOptions true, Percent, the ratios, Degree, VDistance and RefSurface are
		/// left out, and only Elevation and TwoD can still be added through their own flags.
		/// </summary>
		public VGAEnterSlopeControl(bool allowNegativeSlopes, bool includeVDistField, bool includeElevationField, bool inclueSurface, bool allow2D, bool bHideAllDesignOptions)
		{
			this.linkedControls = null;
			this.allowNegativeSlopes = allowNegativeSlopes;
			this.slopeMethods = new List<SlopeMethod>();
			this.InitializeComponent();

			if (!bHideAllDesignOptions)
			{
				this.AddSlopeMethod(SlopeMethod.Percent, SCS900Strings.Lbl_SlopePercentage);
				this.AddSlopeMethod(SlopeMethod.RiseToRun, SCS900Strings.Lbl_SlopeRiseToRun);
				this.AddSlopeMethod(SlopeMethod.RunToRise, SCS900Strings.Lbl_SlopeRunToRise);

				// The same Degree method is labelled as degrees or gons depending on the
				// formatter's default angle unit; the parsing and formatting code below is the
				// same for both.
				if (Formatters.FormatX.DefaultAngleDisplayUnit == Brimeto.Notelib.Units.AngleUnits.Degrees)
				{
					this.AddSlopeMethod(SlopeMethod.Degree, SCS900Strings.Unit_Degrees);
				}
				else
				{
					this.AddSlopeMethod(SlopeMethod.Degree, SCS900Strings.Unit_Gons);
				}

				if (includeVDistField)
				{
					this.AddSlopeMethod(SlopeMethod.VDistance, SCS900Strings.Lbl_VerticalOffset);
				}

				if (inclueSurface)
				{
					this.AddSlopeMethod(SlopeMethod.RefSurface, SCS900Strings.Item_Surface);
				}
			}

			if (includeElevationField)
			{
				this.AddSlopeMethod(SlopeMethod.Elevation, SCS900Strings.Lbl_Elevation);
			}

			if (allow2D)
			{
				this.AddSlopeMethod(SlopeMethod.TwoD, SCS900Strings.Lbl_2D);
			}

			// All four text boxes forward verification, cancel and next-control requests to this
			// control's public events through the shared handlers near the end.
			this.riseTextBox.OnVerifyData += new DataVerificationEventHandler(this.OnFieldVerifyData);
			this.riseTextBox.OnCancelVerification += new CancelVerificationEventHandler(this.OnFieldCancelVerification);
			this.riseTextBox.OnGoToNextControl += new NextControlEventHandler(this.OnFieldGoToNextControl);
			this.runTextBox.OnVerifyData += new DataVerificationEventHandler(this.OnFieldVerifyData);
			this.runTextBox.OnCancelVerification += new CancelVerificationEventHandler(this.OnFieldCancelVerification);
			this.runTextBox.OnGoToNextControl += new NextControlEventHandler(this.OnFieldGoToNextControl);
			this.valueTextBox.OnVerifyData += new DataVerificationEventHandler(this.OnFieldVerifyData);
			this.valueTextBox.OnCancelVerification += new CancelVerificationEventHandler(this.OnFieldCancelVerification);
			this.valueTextBox.OnGoToNextControl += new NextControlEventHandler(this.OnFieldGoToNextControl);
			this.distanceTextBox.OnVerifyData += new DataVerificationEventHandler(this.OnFieldVerifyData);
			this.distanceTextBox.OnCancelVerification += new CancelVerificationEventHandler(this.OnFieldCancelVerification);
			this.distanceTextBox.OnGoToNextControl += new NextControlEventHandler(this.OnFieldGoToNextControl);
			this.LabelText = NLSmartString.Empty;
			this.IsInEditingMode = false;
			this.Slope = 1d;
			this.VDist = 0d;
			this.Elevation = 0d;
			this.SurfaceElevation = 0d;

			// Rebuilds the last saved method from the settings that SaveSlopeMethod writes. For
			// example, Ratio with RiseToRun gives SlopeMethod.RiseToRun, and VDistance with
			// Elevation gives Elevation only if the elevation field was included, otherwise
			// Percent.
			SlopeDisplayMethodType displayMethod = (SlopeDisplayMethodType)DisplaySlopeValueSettingsArgs.DisplaySlopeFormatType.IntValue;
			VDistanceMethodType vdist = (VDistanceMethodType)DisplaySlopeValueSettingsArgs.DisplayVDistanceMethodType.IntValue;

			switch (displayMethod)
			{
				case SlopeDisplayMethodType.Percentage:
					this.slopeMethod = SlopeMethod.Percent;
					break;

				case SlopeDisplayMethodType.Ratio:
					DisplayRatioType slopeSlopeType = (DisplayRatioType)DisplaySlopeValueSettingsArgs.DisplaySlopeRatioType.IntValue;
					this.slopeMethod = (slopeSlopeType == DisplayRatioType.RiseToRun) ? SlopeMethod.RiseToRun : SlopeMethod.RunToRise;
					break;

				case SlopeDisplayMethodType.Angle:
					this.slopeMethod = SlopeMethod.Degree;
					break;

				case SlopeDisplayMethodType.VDistance:
					if (vdist == VDistanceMethodType.VDistance)
					{
						this.slopeMethod = includeVDistField ? SlopeMethod.VDistance : SlopeMethod.Percent;
					}
					else if (vdist == VDistanceMethodType.Elevation)
					{
						this.slopeMethod = includeElevationField ? SlopeMethod.Elevation : SlopeMethod.Percent;
					}
					else if (vdist == VDistanceMethodType.RefSurface)
					{
						this.slopeMethod = inclueSurface ? SlopeMethod.RefSurface : SlopeMethod.Percent;
					}
					else
					{
						this.slopeMethod = allow2D ? SlopeMethod.TwoD : SlopeMethod.Percent;
					}
					break;

				default:
					this.slopeMethod = SlopeMethod.Percent;
					break;
			}

			// The method chosen from settings may still be missing from the list, for example
			// Percent when design options are hidden. In that case the first offered method is
			// used instead.
			int methodIndex = this.IndexOfSlopeMethod(this.slopeMethod);
			if (methodIndex != -1)
			{
				this.methodDropDown.SelectedIndex = methodIndex;
			}
			else
			{
				this.slopeMethod = this.SlopeMethodAt(0);
				this.methodDropDown.SelectedIndex = 0;
			}

			// Shows only the chosen method's fields before the drop-down is sized to the text box
			// height.
			this.ShowFields(this.slopeMethod);
			this.methodDropDown.LabeledBy = this;
			this.methodDropDown.TextBoxHeight = this.valueTextBox.Height;
		}

		/// <summary>
		/// Adds the other control only once, so repeated calls do not send the same change twice.
		/// Links are one-way: the other control is not linked back here.
		/// </summary>
		public void LinkSlopeMethod(IGCEnterSlopeControl anotherSlopeMethod)
		{
			if (this.linkedControls == null)
			{
				this.linkedControls = new List<IGCEnterSlopeControl>();
			}

			if (this.linkedControls.Contains(anotherSlopeMethod))
			{
				return;
			}

			this.linkedControls.Add(anotherSlopeMethod);
		}

		/// <summary>
		/// Each method shows one set of inputs and turns off TabStop on the hidden ones, so tabbing
		/// skips them. The infoLabel is used for RefSurface and TwoD, and only TwoD replaces its
		/// text here.
		/// </summary>
		private void ShowFields(SlopeMethod method)
		{
			switch (method)
			{
				case SlopeMethod.Percent:
				case SlopeMethod.Degree:
				default:
					this.valueTextBox.Visible = true;
					this.distanceTextBox.Visible = false;
					this.riseTextBox.Visible = false;
					this.runTextBox.Visible = false;
					this.separatorLabel.Visible = false;
					this.infoLabel.Visible = false;
					this.valueTextBox.TabStop = true;
					this.distanceTextBox.TabStop = false;
					this.runTextBox.TabStop = false;
					this.riseTextBox.TabStop = false;
					break;

				case SlopeMethod.RiseToRun:
				case SlopeMethod.RunToRise:
					this.valueTextBox.Visible = false;
					this.valueTextBox.TabStop = false;
					this.runTextBox.Visible = true;
					this.runTextBox.TabStop = true;
					// Tab order follows the on-screen order set in PlaceFields: rise then run for
					// RiseToRun, run then rise for RunToRise.
					this.riseTextBox.TabIndex = (method != SlopeMethod.RunToRise) ? 1 : 2;
					this.riseTextBox.Visible = true;
					this.riseTextBox.TabStop = true;
					this.runTextBox.TabIndex = (method != SlopeMethod.RunToRise) ? 2 : 1;
					this.separatorLabel.Visible = true;
					this.distanceTextBox.Visible = false;
					this.infoLabel.Visible = false;
					this.distanceTextBox.TabStop = false;
					break;

				case SlopeMethod.VDistance:
				case SlopeMethod.Elevation:
					this.valueTextBox.Visible = false;
					this.runTextBox.Visible = false;
					this.riseTextBox.Visible = false;
					this.separatorLabel.Visible = false;
					this.distanceTextBox.Visible = true;
					this.infoLabel.Visible = false;
					this.valueTextBox.TabStop = false;
					this.runTextBox.TabStop = false;
					this.riseTextBox.TabStop = false;
					this.distanceTextBox.TabStop = true;
					break;

				case SlopeMethod.RefSurface:
				case SlopeMethod.TwoD:
					this.valueTextBox.Visible = false;
					this.runTextBox.Visible = false;
					this.riseTextBox.Visible = false;
					this.separatorLabel.Visible = false;
					this.distanceTextBox.Visible = false;
					this.infoLabel.Visible = true;
					this.valueTextBox.TabStop = false;
					this.runTextBox.TabStop = false;
					this.riseTextBox.TabStop = false;
					this.distanceTextBox.TabStop = false;
					break;
			}
			switch (method)
			{
				case SlopeMethod.TwoD:
					this.infoLabel.SmartText = SCS900Strings.Lbl_2D;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Runs when the user picks from the drop-down. The order matters. RecalculateSlope must
		/// parse the fields while slopeMethod is still the old method, and Slope = Slope then
		/// reformats that value for the new method. Reversing the steps would parse the old text as
		/// if it were in the new format.
		/// </summary>
		private void OnMethodSelected(object sender, EventArgs e)
		{
			this.RecalculateSlope();
			this.slopeMethod = this.SlopeMethodAt(this.methodDropDown.SelectedIndex);
			this.ShowFields(this.slopeMethod);
			// Only a user's choice is saved to the settings; the SlopeMethodValue setter and
			// OnSlopeMethodChange do not call this.
			this.SaveSlopeMethod(this.slopeMethod);
			this.Slope = this.Slope;
			switch (this.slopeMethod)
			{
				case SlopeMethod.RiseToRun:
					this.riseTextBox.Focus();
					break;

				case SlopeMethod.RunToRise:
					this.runTextBox.Focus();
					break;

				case SlopeMethod.VDistance:
				case SlopeMethod.Elevation:
					this.distanceTextBox.Focus();
					break;

				case SlopeMethod.RefSurface:
				case SlopeMethod.TwoD:
					break;

				case SlopeMethod.Percent:
				case SlopeMethod.Degree:
				default:
					this.valueTextBox.Focus();
					break;
			}
			this.RefreshDisplay();

			// The handler receives the method itself, not the sender or event args.
			if (this.slopeMethodChanged != null)
			{
				this.slopeMethodChanged(this.slopeMethod);
			}

			// OnSlopeMethodChange in this class neither raises OnSlopeMethodChanged nor notifies
			// its own linked controls, so the change does not bounce back between two linked
			// instances of this control.
			if (this.linkedControls != null)
			{
				foreach (IGCEnterSlopeControl linkedControl in this.linkedControls)
				{
					linkedControl.OnSlopeMethodChange(this.slopeMethod);
				}
			}
		}

		public SlopeMethod SlopeMethodValue
		{
			get
			{
				return this.slopeMethod;
			}

			// Ignores methods the constructor did not offer. For slope-based targets, the current
			// fields are parsed with the old method before switching. The target methods that
			// carry no slope skip that parse, and the reformat is skipped only when the target is
			// VDistance.
			set
			{
				int methodIndex = this.IndexOfSlopeMethod(value);
				if (methodIndex == -1)
				{
					return;
				}

				switch (value)
				{
					case SlopeMethod.VDistance:
					case SlopeMethod.Elevation:
					case SlopeMethod.RefSurface:
					case SlopeMethod.TwoD:
						break;

					default:
						this.RecalculateSlope();
						break;
				}
				this.slopeMethod = value;
				this.methodDropDown.SelectedIndex = this.IndexOfSlopeMethod(this.slopeMethod);
				this.ShowFields(this.slopeMethod);
				if (this.slopeMethod != SlopeMethod.VDistance)
				{
					this.Slope = this.Slope;
				}
				this.RefreshDisplay();
			}
		}

		/// <summary>
		/// Applied when a linked control's method changes. For the four slope formats the current
		/// fields are parsed and reformatted like a user switch. Other methods only switch the
		/// visible fields. The new method is not looked up in slopeMethods first, unlike the
		/// SlopeMethodValue setter.
		/// </summary>
		public void OnSlopeMethodChange(SlopeMethod eSlopeMethod)
		{
			switch (eSlopeMethod)
			{
				case SlopeMethod.Percent:
				case SlopeMethod.RiseToRun:
				case SlopeMethod.RunToRise:
				case SlopeMethod.Degree:
					this.RecalculateSlope();
					this.slopeMethod = eSlopeMethod;
					this.methodDropDown.SelectedIndex = this.IndexOfSlopeMethod(this.slopeMethod);
					this.ShowFields(this.slopeMethod);
					this.Slope = this.Slope;
					break;

				default:
					this.slopeMethod = eSlopeMethod;
					this.methodDropDown.SelectedIndex = this.IndexOfSlopeMethod(this.slopeMethod);
					this.ShowFields(this.slopeMethod);
					break;
			}
			this.RefreshDisplay();
		}

		/// <summary>
		/// Writes the inverse of the constructor's settings lookup. Ratio methods also store the
		/// ratio type, and the four non-slope methods share the VDistance display type, with the
		/// sub-type stored separately.
		/// </summary>
		private void SaveSlopeMethod(SlopeMethod method)
		{
			WorkflowArgsQuickModifier wAQM = WorkflowManager.Instance.CreateWorkflowArgsQuickModifier(typeof(DisplaySlopeValueSettingsArgs));
			switch (method)
			{
				case SlopeMethod.Percent:
					wAQM.SetIntValue(DisplaySlopeValueSettingsArgs.DisplaySlopeFormatType, (int)SlopeDisplayMethodType.Percentage);
					return;

				case SlopeMethod.RiseToRun:
					wAQM.SetIntValue(DisplaySlopeValueSettingsArgs.DisplaySlopeFormatType, (int)SlopeDisplayMethodType.Ratio);
					wAQM.SetIntValue(DisplaySlopeValueSettingsArgs.DisplaySlopeRatioType, (int)DisplayRatioType.RiseToRun);
					break;

				case SlopeMethod.RunToRise:
					wAQM.SetIntValue(DisplaySlopeValueSettingsArgs.DisplaySlopeFormatType, (int)SlopeDisplayMethodType.Ratio);
					wAQM.SetIntValue(DisplaySlopeValueSettingsArgs.DisplaySlopeRatioType, (int)DisplayRatioType.RunToRise);
					break;

				case SlopeMethod.Degree:
					wAQM.SetIntValue(DisplaySlopeValueSettingsArgs.DisplaySlopeFormatType, (int)SlopeDisplayMethodType.Angle);
					return;

				case SlopeMethod.VDistance:
					wAQM.SetIntValue(DisplaySlopeValueSettingsArgs.DisplaySlopeFormatType, (int)SlopeDisplayMethodType.VDistance);
					wAQM.SetIntValue(DisplaySlopeValueSettingsArgs.DisplayVDistanceMethodType, (int)VDistanceMethodType.VDistance);
					return;

				case SlopeMethod.Elevation:
					wAQM.SetIntValue(DisplaySlopeValueSettingsArgs.DisplaySlopeFormatType, (int)SlopeDisplayMethodType.VDistance);
					wAQM.SetIntValue(DisplaySlopeValueSettingsArgs.DisplayVDistanceMethodType, (int)VDistanceMethodType.Elevation);
					return;

				case SlopeMethod.RefSurface:
					wAQM.SetIntValue(DisplaySlopeValueSettingsArgs.DisplaySlopeFormatType, (int)SlopeDisplayMethodType.VDistance);
					wAQM.SetIntValue(DisplaySlopeValueSettingsArgs.DisplayVDistanceMethodType, (int)VDistanceMethodType.RefSurface);
					return;

				case SlopeMethod.TwoD:
					wAQM.SetIntValue(DisplaySlopeValueSettingsArgs.DisplaySlopeFormatType, (int)SlopeDisplayMethodType.VDistance);
					wAQM.SetIntValue(DisplaySlopeValueSettingsArgs.DisplayVDistanceMethodType, (int)VDistanceMethodType.TwoD);
					return;

				default:
					break;
			}
		}

		/// <summary>
		/// Returns -9.99e27 when either operand is that marker or the divisor is zero, so an empty
		/// or zero run never divides. For example, rise 1 and run 2 give 0.5, while rise 1 and run
		/// 0 give the marker.
		/// </summary>
		private void Divide(double dividend, double divisor, out double quotient)
		{
			if (divisor == -9.99e27)
			{
				quotient = -9.99e27;
			}
			else if (divisor == 0d)
			{
				quotient = -9.99e27;
			}
			else if (dividend == -9.99e27)
			{
				quotient = -9.99e27;
			}
			else
			{
				quotient = dividend / divisor;
			}
		}

		/// <summary>
		/// Always uses a rise of 1 except for a flat slope. For example, 0.5 gives 1:2, -0.25 gives
		/// 1:-4, and 0 gives 0:1 to avoid 1/0. The marker gives 1 with a marker run, which is
		/// formatted as is.
		/// </summary>
		private void SlopeToRatio(double slopeValue, out double rise, out double run)
		{
			if (slopeValue == 0d)
			{
				run = 1d;
				rise = 0d;
			}
			else if (slopeValue == -9.99e27)
			{
				rise = 1d;
				run = -9.99e27;
			}
			else
			{
				rise = 1d;
				run = 1d / slopeValue;
			}
		}

		/// <summary>
		/// The getter returns -9.99e27 unless VDistance is the current method, so callers get a
		/// value only for the active method. The setter always stores and redisplays, and shares
		/// distanceTextBox with Elevation, so whichever was set last is shown there.
		/// </summary>
		public double VDist
		{
			get 
			{
				if (this.slopeMethod != SlopeMethod.VDistance)
				{
					return -9.99e27;
				}
				return this.vDist;
			}

			set
			{
				this.vDist = value;
				this.distanceTextBox.SmartText = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.Distance).ToString(this.vDist, true);
			}
		}

		/// <summary>
		/// Same pattern as VDist but active only for Elevation; it writes the same distanceTextBox.
		/// </summary>
		public double Elevation
		{
			get 
			{
				if (this.slopeMethod != SlopeMethod.Elevation)
				{
					return -9.99e27;
				}
				return this.elevation;
			}

			set
			{
				this.elevation = value;
				this.distanceTextBox.SmartText = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.Distance).ToString(this.elevation, true);
			}
		}

		/// <summary>
		/// Active only for RefSurface. Its value is shown in infoLabel, not a text box, so the user
		/// cannot edit it here.
		/// </summary>
		public double SurfaceElevation 
		{
			get 
			{
				if (this.slopeMethod != SlopeMethod.RefSurface)
				{
					return -9.99e27;
				}
				return this.surfaceElevation;
			}

			set
			{
				this.surfaceElevation = value;
				this.infoLabel.SmartText = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.Distance).ToString(this.surfaceElevation, false);
			}
		}

		private double slope;

		/// <summary>
		/// Stored as rise divided by run. NaN is ignored and leaves the old value and text in
		/// place. Setting the property to its own value is how the rest of the class reformats the
		/// fields after a method change.
		/// </summary>
		public double Slope
		{
			get 
			{
				return this.slope;
			}

			set
			{
				if(double.IsNaN(value))
					return;

				this.slope = value;

				switch (this.slopeMethod)
				{
					case SlopeMethod.Percent:
						if (this.slope == -9.99e27)
						{
							this.valueTextBox.SmartText = NLConstants.NL_MISSING_SMARTSTRING;
						}
						else
						{
							this.valueTextBox.SmartText = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.Percentage).ToString(this.slope);
						}
						break;

					// SlopeToRatio handles the marker itself, so the ratio cases have no separate
					// missing-value branch.
					case SlopeMethod.RiseToRun:
						{
							double rise;
							double run;
							this.SlopeToRatio(this.slope, out rise, out run);
							this.riseTextBox.SmartText = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.RatioValueAngleType).ToString(rise, true, false);
							this.runTextBox.SmartText = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.RatioValueAngleType).ToString(run, true, false);
							return;
						}

					case SlopeMethod.RunToRise:
						{
							double rise;
							double run;
							this.SlopeToRatio(this.slope, out rise, out run);
							this.runTextBox.SmartText = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.RatioValueAngleType).ToString(run, true, false);
							this.riseTextBox.SmartText = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.RatioValueAngleType).ToString(rise, true, false);
							return;
						}

					// Covers Degree and the non-slope methods. The angle is atan(slope), so a
					// slope of 1 shows as the angle of 45 degrees. It is written to valueTextBox
					// even when that box is hidden.
					default:
						if (this.slope == -9.99e27)
						{
							this.valueTextBox.SmartText = NLConstants.NL_MISSING_SMARTSTRING;
						}
						else
						{
							double angle = Math.Atan(this.slope);
							this.valueTextBox.SmartText = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.Degree).ToString(angle, true);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Parses like RecalculateSlope but additionally rejects angles above 89.9 degrees in
		/// magnitude and zero angles in Degree mode.
		/// </summary>
		public bool RecalculateSlopeForTies()
		{
			return this.ParseSlope(true);
		}

		public bool RecalculateSlope()
		{
			return this.ParseSlope(false);
		}

		/// <summary>
		/// Returns false, leaving Slope unchanged, when a formatter throws while parsing. For
		/// Degree, the parsed angle is treated as radians, as the DEG2RAD comparisons show.
		/// Vertical angles of 90 or 270 degrees after normalising give the marker instead of an
		/// infinite tangent.
		/// </summary>
		private bool ParseSlope(bool forTies)
		{
			bool isValid = true;
			double newSlope;
			bool result;
			try
			{
				switch (this.slopeMethod)
				{
					case SlopeMethod.Percent:
					default:
						if (this.valueTextBox.Text.Length <= 0 || this.valueTextBox.Text.Equals(""))
						{
							newSlope = -9.99e27;
						}
						else
						{
							newSlope = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.Percentage).FromString(this.valueTextBox.Text);
						}
						break;

					case SlopeMethod.RiseToRun:
					case SlopeMethod.RunToRise:
						if (this.riseTextBox.Text.Length <= 0 || this.riseTextBox.Text.Equals("") || this.runTextBox.Text.Length <= 0 || this.runTextBox.Text.Equals(""))
						{
							newSlope = -9.99e27;
						}
						else
						{
							double rise = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.RatioValueAngleType).FromString(this.riseTextBox.Text);
							double run = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.RatioValueAngleType).FromString(this.runTextBox.Text);
							this.Divide(rise, run, out newSlope);
						}
						break;

					case SlopeMethod.Degree:
						if (this.valueTextBox.Text.Length <= 0 || this.valueTextBox.Text.Equals(""))
						{
							newSlope = -9.99e27;
						}
						else
						{
							double angle = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.Degree).FromString(this.valueTextBox.Text);
							double normalizedAngle = NLMath.Mod2PI(angle);
							if (NLMath.IsZeroAngle(normalizedAngle - NLMath.DEG2RAD(90d)) || NLMath.IsZeroAngle(normalizedAngle - NLMath.DEG2RAD(270d)))
							{
								isValid = false;
							}
							if (forTies)
							{
								double absAngle = Math.Abs(angle);
								if (absAngle > NLMath.DEG2RAD(89.9) || NLMath.IsZeroAngle(angle))
								{
									isValid = false;
								}
							}
							// isValid only picks the marker as the new slope. It does not make
							// this method return false by itself.
							if (isValid)
							{
								newSlope = Math.Tan(angle);
							}
							else
							{
								newSlope = -9.99e27;
							}
						}
						break;

					// The distance-based methods store their value through VDist or Elevation,
					// which also redisplays it. They return true without touching Slope or
					// applying the negative-slope check.
					case SlopeMethod.VDistance:
						if (this.distanceTextBox.Text.Length <= 0 || this.distanceTextBox.Text.Equals(-9.99e27))
						{
							this.VDist = -9.99e27;
						}
						else
						{
							this.VDist = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.Distance).FromString(this.distanceTextBox.Text);
						}
						result = true;
						return result;

					case SlopeMethod.Elevation:
						if (this.distanceTextBox.Text.Length <= 0 || this.distanceTextBox.Text.Equals(-9.99e27))
						{
							this.Elevation = -9.99e27;
						}
						else
						{
							this.Elevation = Formatters.Instance.GetDoubleFormatter(DoubleFormatTypes.Distance).FromString(this.distanceTextBox.Text);
						}
						result = true;
						return result;

					// RefSurface and TwoD have no input to parse, so they always succeed.
					case SlopeMethod.RefSurface:
						result = true;
						return result;

					case SlopeMethod.TwoD:
						result = true;
						return result;
				}
			}
			catch
			{
				result = false;
				return result;
			}
			// The marker -9.99e27 is itself negative. So when negative slopes are not allowed, an
			// empty field or rejected angle returns false here, and Slope keeps its previous
			// value.
			if (!this.allowNegativeSlopes && newSlope < 0.0)
			{
				return false;
			}
			this.Slope = newSlope;
			return true;
		}

		/// <summary>
		/// Width of the visible fields plus the 2-pixel gap and the drop-down. This matches
		/// PlaceFields, which puts the drop-down 2 pixels right of the last field.
		/// </summary>
		private int GetFieldsWidth()
		{
			int width = 0;
			switch (this.slopeMethod)
			{
				case SlopeMethod.RiseToRun:
				case SlopeMethod.RunToRise:
					width += this.runTextBox.Width + this.XInterval;
					width += this.riseTextBox.Width + this.XInterval;
					width += this.separatorLabel.Width;
					break;

				case SlopeMethod.RefSurface:
				case SlopeMethod.TwoD:
					width += this.infoLabel.Width;
					break;

				case SlopeMethod.Percent:
				case SlopeMethod.Degree:
				case SlopeMethod.VDistance:
				case SlopeMethod.Elevation:
				default:
					width += this.valueTextBox.Width;
					break;
			}
			width += 2 + this.methodDropDown.Width;
			return width;
		}
		
		/// <summary>
		/// Lays the current method's fields out left to right from (x, y). The drop-down is placed
		/// after them, and the last field placed is remembered so the drop-down goes to its right.
		/// </summary>
		private void PlaceFields(int x, int y)
		{
			Control control = null;
			switch (this.slopeMethod)
			{
				case SlopeMethod.RiseToRun:
					this.riseTextBox.Location = new Point(x, y);
					this.separatorLabel.Location = new Point(this.riseTextBox.Right + this.XInterval, y);
					this.runTextBox.Location = new Point(this.separatorLabel.Right + this.XInterval, y);
					control = this.runTextBox;
					break;

				case SlopeMethod.RunToRise:
					this.runTextBox.Location = new Point(x, y);
					this.separatorLabel.Location = new Point(this.runTextBox.Right + this.XInterval, y);
					this.riseTextBox.Location = new Point(this.separatorLabel.Right + this.XInterval, y);
					control = this.riseTextBox;
					break;

				case SlopeMethod.VDistance:
				case SlopeMethod.Elevation:
					this.distanceTextBox.Location = new Point(x, y);
					control = this.distanceTextBox;
					break;

				case SlopeMethod.RefSurface:
				case SlopeMethod.TwoD:
					this.infoLabel.Location = new Point(x, y);
					control = this.infoLabel;
					break;

				case SlopeMethod.Percent:
				default:
					this.valueTextBox.Location = new Point(x, y);
					control = this.valueTextBox;
					break;
			}
			this.methodDropDown.Location = new Point(control.Right + 2, y);
		}

		/// <summary>
		/// Sizes fields from MaximumSize. For example, with a width of 200, a drop-down of 39 and
		/// an XInterval of 4, each ratio box is (200-2-39-20-8)/2 = 65, and the single box is
		/// 65+65+20+8 = 158. The fields then total 199, with integer division leaving the spare
		/// pixel.
		/// </summary>
		public override void RefreshDisplay()
		{
			this.SuspendLayout();
			Rectangle textFitRect = default(Rectangle);
			Size sizeLS = default(Size);
			int x;
			int y;

			this.RemoveTextFitReports();
			this.Width = this.MaximumSize.Width;
			this.separatorLabel.Width = 20;
			this.methodDropDown.RefreshDisplay();
			this.runTextBox.Width = (this.MaximumSize.Width - 2 - this.methodDropDown.Width - this.separatorLabel.Width - 2 * this.XInterval) / 2;
			this.riseTextBox.Width = this.runTextBox.Width;
			this.valueTextBox.Width = this.runTextBox.Width + this.riseTextBox.Width + this.separatorLabel.Width + 2 * this.XInterval;
			this.distanceTextBox.Width = this.valueTextBox.Width;
			this.infoLabel.Width = this.valueTextBox.Width;
			this.captionLabel.Width = 0;

			// The caption is first widened to int.MaxValue so its text is measured on one line,
			// then shrunk to the measured size. Its fit is reported against MaximumSize.
			if (!NLSmartString.IsNullOrEmpty(this.LabelText))
			{
				this.captionLabel.Width = int.MaxValue;
				textFitRect = new Rectangle(this.captionLabel.Left, this.captionLabel.Top, this.captionLabel.Width, this.captionLabel.Height);
				sizeLS = CFString.MeasureString(this.captionLabel, this.captionLabel.Text, textFitRect, false);
				this.captionLabel.Size = new Size(sizeLS.Width, sizeLS.Height);
				this.ReportTextFitAgainstSize(this.LabelText, this.captionLabel.ClientRectangle, this.MaximumSize);
			}

			int fieldsWidth = this.GetFieldsWidth();
			// Without a caption, the fields start at the caption's x and the control shrinks to
			// the fields' width. With a caption, the fields are right-aligned, and they drop below
			// the caption when caption, gap and fields together exceed the width.
			if (this.captionLabel.Width == 0)
			{
				x = this.captionLabel.Location.X;
				y = 0;
			}
			else
			{
				x = this.Width - fieldsWidth;
				if (this.captionLabel.Location.X + this.captionLabel.Width + this.XInterval + fieldsWidth > this.Width)
				{
					y = this.captionLabel.Location.Y + this.captionLabel.Height + this.YInterval + 1;
				}
				else
				{
					y = 0;
				}
			}
			this.PlaceFields(x, y);

			if (this.captionLabel.Width == 0)
			{
				this.Width = fieldsWidth;
			}

			this.separatorLabel.Height = this.valueTextBox.Height;
			this.infoLabel.Height = this.valueTextBox.Height;
			Point point = this.methodDropDown.Location;
			// The height covers the row holding the drop-down plus YMargin, so fields moved below
			// the caption make the control taller.
			this.Height = point.Y + Math.Max(this.valueTextBox.Height, this.methodDropDown.Height) + this.YMargin;
			this.ResumeLayout();
		}

		/// <summary>
		/// Leaves editing mode and raises ValueEdited. It does not parse the text; callers use
		/// RecalculateSlope for that.
		/// </summary>
		private void OnFieldLostFocus(object sender, EventArgs e)
		{
			bool flag = false;
			this.IsInEditingMode = flag;

			if (this.valueEdited != null)
			{
				this.valueEdited(sender, e);
			}
		}

		/// <summary>
		/// Moving the caret to the start and scrolling to it before SelectAll brings the beginning
		/// of the text into view, then selects it so typing replaces it.
		/// </summary>
		private void SelectFieldText(object sender, EventArgs e)
		{
			((SmartTextBox)sender).SelectionStart = 0;
			((SmartTextBox)sender).SelectionLength = 0;
			((SmartTextBox)sender).ScrollToCaret();
			((SmartTextBox)sender).SelectAll();
		}

		/// <summary>
		/// A UserInputProcess handler can veto entry. If it reports processing as required but not
		/// successful, the field is not put into editing mode and no editing events are raised.
		/// Otherwise the numeric keyboard is shown.
		/// </summary>
		private void OnFieldGotFocus(object sender, EventArgs e)
		{
			var userInputProcessHandler = this.userInputProcess;

			if (userInputProcessHandler != null)
			{
				UserInputProcessEventArgs userInputProcessEventArgs = new UserInputProcessEventArgs();
				userInputProcessHandler((SmartTextBox)sender, userInputProcessEventArgs);
				if (userInputProcessEventArgs.ProcessRequired &&
					!userInputProcessEventArgs.ProcessSucceeded)
				{
					return;
				}
			}

			this.IsInEditingMode = true;

			if (this.valueEditing != null)
			{
				this.valueEditing(sender, e);
			}

			if (this.verifyDataNeeded != null)
			{
				this.verifyDataNeeded(sender, null);
			}
			BaseUIControlFactory.TempShowKeyboard(this.FindForm(), KeyboardType.Numeric);
			// BeginInvoke queues the selection to run after the current focus handling ends, so it
			// is not undone by focus processing still in progress.
			this.BeginInvoke(new EventHandler(this.SelectFieldText), new object[]
			{
				sender,
				new EventArgs()
			});
		}

		private void OnFieldVerifyData(object sender, DataVerificationEventArgs e)
		{
			if (this.verifyData != null)
			{
				this.verifyData(sender, e);
			}
		}

		private void OnFieldCancelVerification(object sender, KeyEventArgs e)
		{
			if (this.cancelVerification != null)
			{
				this.cancelVerification(sender, e);
			}
		}

		private void OnFieldGoToNextControl(object sender, NextControlEventArgs e)
		{
			if (this.goToNextControl != null)
			{
				this.goToNextControl(sender, e);
			}
		}

		#region IDataVerificationInitiator

		public void StartListeningDataVerification()
		{
		}

		public void EndListeningDataVerification()
		{
		}

		#endregion
	
		#region ITestableElement

		/// <summary>
		/// Sets field text only; Slope changes on a later RecalculateSlope. Ratio input is always
		/// "rise:run" whatever the method's display order, for example "1:2" puts 1 in rise and 2
		/// in run. Any count of parts other than two throws ArgumentException.
		/// </summary>
		public override bool AutomationSetItemValue(TestElementReference reference, string value)
		{
			switch (this.slopeMethod)
			{
				case SlopeMethod.RiseToRun:
				case SlopeMethod.RunToRise:
					String[] slope = value.Split(':');
					if(slope.Length != 2)
					{
						throw new ArgumentException("Slope format is value1:value2.");
					}
					this.runTextBox.SmartText = NLSmartString.FromFixedText(slope[1]);
					this.riseTextBox.SmartText = NLSmartString.FromFixedText(slope[0]);
					break;

				case SlopeMethod.VDistance:
				case SlopeMethod.Elevation:
					this.distanceTextBox.SmartText = NLSmartString.FromFixedText(value);
					break;

				case SlopeMethod.Percent:
				case SlopeMethod.Degree:
				case SlopeMethod.RefSurface:
				case SlopeMethod.TwoD:
					this.valueTextBox.SmartText = NLSmartString.FromFixedText(value);
					break;

				default:
					throw new ArgumentException("An invalid slope method is set.");
			}

			return true;
		}

		/// <summary>
		/// Returns the same formats the setter accepts: "rise:run" for the ratio methods, and
		/// valueTextBox text for Percent, Degree and the remaining methods.
		/// </summary>
		public override string AutomationGetItemValue(TestElementReference reference)
		{
			switch (this.slopeMethod)
			{
				case SlopeMethod.RiseToRun:
				case SlopeMethod.RunToRise:
					return this.riseTextBox.SmartText.ToUSEnglish() + ":" + this.runTextBox.SmartText.ToUSEnglish();

				case SlopeMethod.VDistance:
				case SlopeMethod.Elevation:
					return this.distanceTextBox.SmartText.ToUSEnglish();
			}

			return this.valueTextBox.SmartText.ToUSEnglish();
		}

		/// <summary>
		/// Visits only visible children that are VGAUIBaseControl instances, stopping at the first
		/// one the action returns true for, before giving the base class its turn.
		/// </summary>
		public override bool ForEachChildControl(Func<VGAUIBaseControl, bool> action)
		{
			foreach (Control control in this.Controls)
			{
				VGAUIBaseControl c = control as VGAUIBaseControl;
				if (c != null && c.Visible && action(c))
				{
					return true;
				}
			}

			return base.ForEachChildControl(action);
		}

		#endregion

		/// <summary>
		/// Disposes the components container when present; child controls added to Controls are
		/// left to the base Dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and wires the child controls. The positions and sizes set here are replaced by
		/// RefreshDisplay. The text boxes take the drop-down's height, and focus events on all four
		/// boxes go to OnFieldGotFocus and OnFieldLostFocus. A drop-down selection goes to
		/// OnMethodSelected.
		/// </summary>
		private void InitializeComponent()
		{
			this.valueTextBox = new SmartTextBox();
			this.distanceTextBox = new SmartTextBox();
			this.methodDropDown = new VGADropDownMenuControl();
			this.runTextBox = new SmartTextBox();
			this.riseTextBox = new SmartTextBox();
			this.separatorLabel = new SmartLabel();
			this.captionLabel = new SmartLabel();
			this.infoLabel = new SmartLabel();
			this.SuspendLayout();
			this.valueTextBox.Location = new Point(66, 0);
			this.valueTextBox.FontSetting = GUISettings.FontRole.NormalFont;
			this.valueTextBox.Name = "textBox_slope";
			this.valueTextBox.Size = new Size(89, 21);
			this.valueTextBox.TabIndex = 0;
			this.valueTextBox.GotFocus += new EventHandler(this.OnFieldGotFocus);
			this.valueTextBox.LostFocus += new EventHandler(this.OnFieldLostFocus);
			this.methodDropDown.Location = new Point(161, 0);
			this.methodDropDown.Name = "dropdown_slopeMethod";
			this.methodDropDown.Size = new Size(39, 21);
			this.methodDropDown.TabIndex = 3;
			this.methodDropDown.TextDisplayPositionType = TextDisplayPositionType.Right;
			this.methodDropDown.OnSelectedItemChanged += new EventHandler(this.OnMethodSelected);
			this.runTextBox.Size = new Size(36, 21);
			this.runTextBox.Location = new Point(66, 0);
			this.runTextBox.FontSetting = GUISettings.FontRole.NormalFont;
			this.runTextBox.Name = "textBoxSlopeOf_Rise";
			this.runTextBox.TabIndex = 1;
			this.runTextBox.GotFocus += new EventHandler(this.OnFieldGotFocus);
			this.runTextBox.LostFocus += new EventHandler(this.OnFieldLostFocus);
			this.riseTextBox.Size = new Size(36, 21);
			this.riseTextBox.Location = new Point(119, 0);
			this.riseTextBox.FontSetting = GUISettings.FontRole.NormalFont;
			this.riseTextBox.Name = "textBoxSlopeOf_Run";
			this.riseTextBox.TabIndex = 2;
			this.riseTextBox.GotFocus += new EventHandler(this.OnFieldGotFocus);
			this.riseTextBox.LostFocus += new EventHandler(this.OnFieldLostFocus);
			this.distanceTextBox.Location = new Point(66, 0);
			this.distanceTextBox.FontSetting = GUISettings.FontRole.NormalFont;
			this.distanceTextBox.Name = "textBox_slope";
			this.distanceTextBox.Size = new Size(89, 21);
			this.distanceTextBox.TabIndex = 4;
			this.distanceTextBox.GotFocus += new EventHandler(this.OnFieldGotFocus);
			this.distanceTextBox.LostFocus += new EventHandler(this.OnFieldLostFocus);
			this.separatorLabel.BackColor = GUISettings.ControlBackgroundColor;
			this.separatorLabel.FontCategory = GUISettings.FontRole.NormalFont;
			this.separatorLabel.Name = "labelSlope_Slash";
			this.separatorLabel.Size = new Size(12, 20);
			this.separatorLabel.Location = new Point(105, 1);
			this.separatorLabel.ForeColor = Color.Black;
			this.separatorLabel.SmartText = NLSmartString.FromFixedText(":");
			this.captionLabel.BackColor = GUISettings.ControlBackgroundColor;
			this.captionLabel.FontCategory = GUISettings.FontRole.NormalFont;
			this.captionLabel.Name = "label_ReferenceSurface";
			this.captionLabel.Size = new Size(61, 20);
			this.captionLabel.Location = new Point(0, 0);
			this.captionLabel.TextAlign = ContentAlignment.TopCenter;
			this.infoLabel.Location = new Point(66, 0);
			this.infoLabel.ForeColor = Color.Black;
			this.infoLabel.BackColor = GUISettings.ControlBackgroundColor;
			this.infoLabel.FontCategory = GUISettings.FontRole.NormalFont;
			this.infoLabel.Name = "label_ReferenceSurface";
			this.infoLabel.TextAlign = ContentAlignment.TopRight;
			this.infoLabel.Size = new Size(89, 21);
			this.infoLabel.SmartText = SCS900Strings.Lbl_2D;
			base.AutoScaleDimensions = new SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.Controls.Add(this.captionLabel);
			base.Controls.Add(this.separatorLabel);
			base.Controls.Add(this.riseTextBox);
			base.Controls.Add(this.runTextBox);
			base.Controls.Add(this.methodDropDown);
			base.Controls.Add(this.valueTextBox);
			base.Controls.Add(this.distanceTextBox);
			this.runTextBox.Height = this.methodDropDown.Height;
			this.riseTextBox.Height = this.methodDropDown.Height;
			this.valueTextBox.Height = this.methodDropDown.Height;
			this.BackColor = GUISettings.ControlBackgroundColor;
			this.Name = "MUVGASlopeCtrl";
			base.Controls.Add(this.infoLabel);
			this.Size = new Size(201, 21);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The IGCUIControl members below pass straight through to the control's own Control
		/// properties and events, without adding behaviour.
		/// </summary>
		Point IGCUIControl.Location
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

		Size IGCUIControl.Size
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

		Rectangle IGCUIControl.Bounds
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

		Rectangle IGCUIControl.ClientRectangle 
		{ 
			get 
			{
				return this.ClientRectangle;
			} 
		}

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
	}
}
