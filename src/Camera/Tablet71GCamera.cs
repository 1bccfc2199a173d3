/*
 * A tablet camera that accepts every product ID, trims the base class's resolution list, and
 * resets camera control setting 6 to its reported default after base configuration. Any error from
 * that reset is ignored.
 */
#region Using Directives

using System.Collections.Generic;

#endregion

namespace Brimeto.SCS900.UI.VGA.Camera
{
	public class Tablet71GCamera : TabletCamera
	{
		#region Overrides
		protected override bool IsCorrectCameraPID(int pid)
		{
            return true;

		}
		#endregion

		#region Public Members
		public override bool GetAvailableResolutions(out List<CameraResolution> resolutions, out CameraResolution defaultResolution)
		{
			if (!base.GetAvailableResolutions(out resolutions, out defaultResolution))
				return false;

			// Widths up to 352 are always dropped, and on the "Tablet 7" platform widths above
			// 2048 go too. For example, base widths 320, 640 and 2592 leave 640 there, and 640 and
			// 2592 elsewhere.
			resolutions.RemoveAll((CameraResolution arg) => { return arg.Width <= 352; });

			if (Brimeto.SCS900.UI.VGA.MainUIClass.Application.PlatformInternalName == "Tablet 7")
				resolutions.RemoveAll((CameraResolution arg) => { return arg.Width > 2048; });

			return true;
		}
		#endregion

        #region Overrides
        protected override bool InitDefaultConfiguration()
        {
            if (!base.InitDefaultConfiguration())
                return false;
            try
            {

                int minFocus, maxFocus, stepFocus, defValFocus, flagsFocus;
                m_pCameraControl.GetRange(6, out minFocus, out maxFocus, out stepFocus, out defValFocus, out flagsFocus);
                m_pCameraControl.Set(6, defValFocus, 1);
            }
            catch { }
            return true;
        }
        #endregion
    }
}
