using System;
using System.Windows.Forms;
#if USE_MICROSOFT_PPC_SDK
using Microsoft.WindowsCE.Forms;
#endif

namespace Brimeto.SCS900.UI.VGA
{
  #region - SmartVScrollBar -

  public class SmartVScrollBar : VScrollBar
  {
    #region - (internal) Constructor & Destructor -

    public SmartVScrollBar()
    {
      MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 += SaveScrollPosition;
      MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass3 += RestoreScrollPosition;
    }

    ~SmartVScrollBar()
    {
    }

    #endregion

    #region - (public) Methods -

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        disposed = true;
        MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass3 -= RestoreScrollPosition;
        MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 -= SaveScrollPosition;
      }

      base.Dispose(disposing);
    }

    #endregion

    #region - (private) Methods -

    private void SaveScrollPosition(object sender, ILanguageChangedArgs e)
    {
      scrollRatio = (double)(Value - Minimum) / (double)(Maximum - Minimum);
    }

    private void RestoreScrollPosition(object sender, ILanguageChangedArgs e)
    {
      if (!Visible)
      {
        return;
      }
      int num = (int)Math.Round(scrollRatio * (double)(Maximum - Minimum)) + Minimum;
      num = Math.Max(Minimum, num);
      num = Math.Min(Maximum, num);

      Value = num;
      OnValueChanged(new EventArgs());
      Parent.Update();
    }

    #endregion

    #region - (private) Variables -

    private bool disposed;
    private double scrollRatio;

    #endregion
  }

  #endregion
}
