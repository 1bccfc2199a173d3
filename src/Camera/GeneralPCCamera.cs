/*
 * A tablet camera that accepts any product ID and, once the base default configuration succeeds,
 * sets camera control setting 6 to the default value the device reports.
 */
namespace Brimeto.SCS900.UI.VGA.Camera
{
    public class GeneralPCCamera : TabletCamera
    {
        #region Overrides
        protected override bool IsCorrectCameraPID(int pid)
        {
            return true;

        }
        #endregion

        protected override bool InitDefaultConfiguration()
        {
        if (!base.InitDefaultConfiguration())
                return false;
            // Any error here is swallowed, so a device without this control still counts as
            // configured.
            try
            {

                int minFocus, maxFocus, stepFocus, defValFocus, flagsFocus;
                m_pCameraControl.GetRange(6, out minFocus, out maxFocus, out stepFocus, out defValFocus, out flagsFocus);
                m_pCameraControl.Set(6, defValFocus, 1);
            }
            catch { }

            return true;
        }
    }
}
