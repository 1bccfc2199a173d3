/*
 * Pairs a menu button with the click handler it is built with, and exposes it to the test API
 * under its US English caption, or under its menu id when the caption is empty; also defines event
 * data that carries a forward or backward direction.
 */
using System;
using Brimeto.SCS900.Testing.API;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
  public class VGAUIMenu : VGAMenuButton, ITestMenuItem, IGCMenuItem
  {
    private EventHandler m_clickMethod;

    public EventHandler ClickMethod
    {
      get { return m_clickMethod; }
    }

    //interface ITestMenuItem Members

    string ITestMenuItem.ID
    {
      get { return ( NLSmartString.IsNullOrEmpty( Caption ) ? this.ID : Caption.ToUSEnglish() ); }
    }

    bool ITestMenuItem.Enabled 
    { 
      get {  return this.Enabled;  }
    }

    public VGAUIMenu(NLSmartBitmap item, string menuId, EventHandler onClick) : base(item, menuId)
    {
      this.m_clickMethod = onClick;
    }
  }

  public class NextControlEventArgs : EventArgs
  {
    private readonly bool m_isForward;
    public bool IsForward
    {
      get { return m_isForward; }
    }

    public NextControlEventArgs(bool bForward)
    {
      this.m_isForward = bForward;
    }
  }
}
