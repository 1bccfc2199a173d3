/*
 * Shows a signed cut/fill value as a coloured, labelled top-bar item and tells listeners when the
 * value changes. Callers set the value through CutFillValue or CutFillValueWithParam. Once text
 * exists, both skip values that have not changed; otherwise they store the value, rebuild Text and
 * BackColor through UpdateText, then raise cutFillChanged with the new value. UpdateText chooses a
 * cut, fill or generic label from the sign. NearTolerance compares the magnitude with the
 * measurement tolerance settings to decide whether the highlight is green.
 */
using System;
using System.Drawing;
using Brimeto.SCS900.Framework.WorkflowArgs;

using Brimeto.SCS900.Framework.Converter;
using Brimeto.Notelib;
using Brimeto.SCS900.Resources;

namespace Brimeto.SCS900.UI.VGA
{
  public class VGACutFillScrollingTopBarItem : VGAScrollingTopbarItem, ICutFillScrollingTopbarItem
  {
    #region Constructor
    public VGACutFillScrollingTopBarItem() : base()
    {
    }
    #endregion

    /// <summary>
    /// Last value shown; every setter writes it before UpdateText and NearTolerance read it.
    /// </summary>
    private double currentCutFill = -9.99e+27;
    private CutFillChangeDelegate cutFillChanged;

    /// <summary>
    /// Wraps the private delegate so code in this assembly can subscribe alongside the listener
    /// methods below.
    /// </summary>
    internal event CutFillChangeDelegate CutFillChanged
    {
      add
      {
        cutFillChanged += value;
      }
      remove
      {
        cutFillChanged -= value;
      }
    }

    #region ICutFillScrollingTopbarItem 成员
    public double CutFillValue
    {
      set
      {
        // While Text is still empty the change check is skipped, so the first assignment always
        // renders, even if it equals the stored value.
        if (!String.IsNullOrEmpty(Text))
        {
          if (NLMath.IsZeroDistance(value - currentCutFill))
          {
            return;
          }
        }
        currentCutFill = value;
        // -1 selects the plain label with no marker.
        UpdateText(-1);
        if (cutFillChanged != null)
        { cutFillChanged(this, new CutFillChangeEventArgs(currentCutFill)); }
      }
    }
    #endregion


    /// <summary>
    /// Works like the CutFillValue setter but passes nParam on, so UpdateText can add a marker to
    /// the label.
    /// </summary>
    public void CutFillValueWithParam(double dCutFill, int nParam)
    {
      if (!String.IsNullOrEmpty(Text))
      {
        if (NLMath.IsZeroDistance(dCutFill - currentCutFill))
        {
          return;
        }
      }
      currentCutFill = dCutFill;
      UpdateText(nParam);
      if (cutFillChanged != null)
      { cutFillChanged(this, new CutFillChangeEventArgs(currentCutFill)); }
    }

    public void AddDataItemCutFillChangeListener(IDataItemCutFillChangeListner listener)
    {
      // Removing first keeps a listener from being registered twice when it is added repeatedly;
      // removing a handler that is absent changes nothing.
      cutFillChanged -= listener.OnDataItemCutFillChanged;
      cutFillChanged += listener.OnDataItemCutFillChanged;
    }

    public void RemoveDataItemCutFillChangeListener(IDataItemCutFillChangeListner listener)
    {
      cutFillChanged -= listener.OnDataItemCutFillChanged;
    }

    private void UpdateText(int nParam)
    {
      NLSmartString sCutFill;
      // A missing value gets a transparent background and the generic cut/fill label. Negative
      // values are fill (blue); zero and positive values are cut (red); either turns green when
      // NearTolerance holds. An nParam below 0 gives the plain label, 1 adds "(", 2 adds "<", and
      // any other value, including 0, adds "]".
      if (NLConstants.IsMissingValue(currentCutFill))
      {
        BackColor = Color.Transparent;
        if (nParam < 0)
        {
          sCutFill = SCS900Strings.Lbl_CutFill;
        }
        else if (nParam == 1)
        {
          sCutFill = SCS900Strings.Lbl_CutFill_ParamFormat(NLSmartString.FromFixedText("("));
        }
        else if (nParam == 2)
        {
          sCutFill = SCS900Strings.Lbl_CutFill_ParamFormat(NLSmartString.FromFixedText("<"));
        }
        else
        {
          sCutFill = SCS900Strings.Lbl_CutFill_ParamFormat(NLSmartString.FromFixedText("]"));
        }
      }
      else if (currentCutFill < 0.0)
      {
        BackColor = (NearTolerance() == true) ? NLConstants.NL_GREENCOLOR : Color.Blue;
        if (nParam < 0)
        {
          sCutFill = SCS900Strings.Lbl_Fill;
        }
        else if (nParam == 1)
        {
          sCutFill = SCS900Strings.Lbl_Fill_ParamFormat(NLSmartString.FromFixedText("("));
        }
        else if (nParam == 2)
        {
          sCutFill = SCS900Strings.Lbl_Fill_ParamFormat(NLSmartString.FromFixedText("<"));
        }
        else
        {
          sCutFill = SCS900Strings.Lbl_Fill_ParamFormat(NLSmartString.FromFixedText("]"));
        }
      }
      else
      {
        BackColor = (NearTolerance() == true) ? NLConstants.NL_GREENCOLOR : Color.Red;
        if (nParam < 0)
        {
          sCutFill = SCS900Strings.Lbl_Cut;
        }
        else if (nParam == 1)
        {
          sCutFill = SCS900Strings.Lbl_Cut_ParamFormat(NLSmartString.FromFixedText("("));
        }
        else if (nParam == 2)
        {
          sCutFill = SCS900Strings.Lbl_Cut_ParamFormat(NLSmartString.FromFixedText("<"));
        }
        else
        {
          sCutFill = SCS900Strings.Lbl_Cut_ParamFormat(NLSmartString.FromFixedText("]"));
        }
      }

      // The label carries the sign, so only the absolute value is formatted, with the precision
      // argument set one above CutFillPrecision; a setting of 2, for example, passes 3.
      Text = SCS900Strings.ValueLabelWithValueFormat(
        sCutFill,
        Formatters.Instance.GetDoubleFormatter
        (
        (DoubleFormatTypes.LockcodeDoubleFormat | DoubleFormatTypes.CutFillFormat)).ToString(
          NLMath.Abs(currentCutFill),
          false,
          false,
          MapOptionArgs.CutFillPrecision.IntValue + 1));
    }

    /// <summary>
    /// True when the magnitude is below the matching tolerance (LowTolerance for fill,
    /// HighTolerance for cut), or equals it once rounded to three decimals.
    /// </summary>
    private bool NearTolerance()
    {
      if (NLConstants.IsMissingValue(currentCutFill))
        return false;

      double LT = MeasurementSettingWorkflowArgs.LowTolerance.DoubleValue;
      double HT = MeasurementSettingWorkflowArgs.HighTolerance.DoubleValue;

      if (currentCutFill < 0)//fill
      {
        double fill = Math.Abs(currentCutFill);
        if (fill < LT)
        {
          return true;
        }
        {
          int precision = 3;
          double num = Math.Pow(10, precision);
          // Example: with fill 0.0504 and LT 0.05, the first check fails, then floor(0.4 +
          // 0.5)/1000 = 0, which is below 0.001, so it counts as within tolerance. Fill 0.0506
          // gives floor(0.6 + 0.5)/1000 = 0.001, which is not below 0.001.
          double diff = Math.Floor(Math.Abs(fill - LT) * num + 0.5) / num;
          if (diff < Math.Pow(10, -precision))
          {
            return true;
          }
        }
      }
      else
      {
        if (currentCutFill < HT)
        {
          return true;
        }
        {
          int precision = 3;
          double num = Math.Pow(10, precision);
          // Applies the same rounding as the fill branch, with the cut value compared against HT.
          double diff = Math.Floor(Math.Abs(currentCutFill - HT) * num + 0.5) / num;
          if (diff < Math.Pow(10, -precision))
          {
            return true;
          }
        }
      }
      return false;
    }
  }
}
