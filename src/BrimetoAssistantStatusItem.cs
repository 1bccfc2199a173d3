using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Brimeto.SCS900.Framework;
using Brimeto.SCS900.Framework.Utilities;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.UI;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// Implements the remote assistant status bar item.
	/// </summary>
	internal class BrimetoAssistantStatusItem : VGAStatusbarItem, IGCUIControl, IGCStatusBarItem, IGCStatusBarRemoteAssistanceItem
	{
        internal override string AutomationLabel
        {
            get { return "VGAStatusbarItem_BrimetoAssistance"; }
        }
		public override Brimeto.SCS900.UI.StatusItemType GetItemType()
		{
			return StatusItemType.StatusItem6;
		}

		/// <summary>
        /// Change status of status bar depending on if Brimeto Assistant is running or not.
        /// </summary>
        /// <param name="isRunning">True if Brimeto Assistant is running, otherwise false.</param>
		public void SetIsBrimetoAssistantRunning(bool isRunning)
		{
			// Repaint only when the running state actually changes, so repeated notifications with
			// the same value cost nothing.
			if (IsActive == isRunning)
				return;
			IsActive = isRunning;
			InvalidatePicture();
		}


		public BrimetoAssistantStatusItem(StatusItemEventHandler click) : base(null)
		{
			if (null != click)
			{
				ItemClick += click;
			}

			SetPicture(SCS900Bitmaps.RemoteAssistant, true);

			// The event is static, so it would keep this item reachable and keep calling it after
			// disposal; Dispose removes the handler again.
			BrimetoAssistant.BrimetoAssistantRunningChanged += OnBrimetoAssistantRunningChanged;

			IsActive = false;//Default
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// Unsubscribed only on the disposing path, which pairs with the subscription made
				// in the constructor.
				BrimetoAssistant.BrimetoAssistantRunningChanged -= OnBrimetoAssistantRunningChanged;
			}
			base.Dispose(disposing);
		}

		private void OnBrimetoAssistantRunningChanged()
		{
			this.SetIsBrimetoAssistantRunning(BrimetoAssistant.IsRunning);
		}
	}
}
