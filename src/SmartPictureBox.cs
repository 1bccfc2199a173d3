using System.Windows.Forms;
using System.Drawing;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// This is a picturebox control that can be used with NLSmartBitmaps.
	/// </summary>
	public class SmartPictureBox : PictureBox
	{
        private bool m_disposeOfBitmap = false;
		private NLSmartBitmap m_smartBitmap = null;

		///<summary>
		///Gets a reference to the underling NLSmartBitmap object.
		///</summary>
		public NLSmartBitmap SmartBitmap
		{
			get {return m_smartBitmap;}
		}

        ///<summary>
        ///Sets the underlying NLSmartBitmap object.
        ///</summary>
        public void SetBitmap(NLSmartBitmap bitmap, bool disposeOfBitmap)
        {
            if (bitmap == null)
                disposeOfBitmap = false;

            if (m_disposeOfBitmap)
            {
                if (m_smartBitmap != null && m_smartBitmap != bitmap)
                {
                    TryDisposeSmartBitmap();
                }
            }

            m_disposeOfBitmap = disposeOfBitmap;
            m_smartBitmap = bitmap;

            if (bitmap == null)
                base.Image = (Image)null;
            else
            {
                base.Image = bitmap.InternalImage;
            }
        }
        
        /// <summary>
        /// Clear the current attached bitmap object.
        /// </summary>
        public void ClearBitmap()
        {
            SetBitmap(null, false);
        }

		/// <summary>
		/// Dispose of the SmartBitmap if it was set to model the dispose bitmap.
		/// </summary>
		private void TryDisposeSmartBitmap()
		{
			// If the bitmap needs to be disposed of then do it.
			if( m_disposeOfBitmap )
			{
				m_disposeOfBitmap = false;
				if( m_smartBitmap != null )
				{
					base.Image = (Image)null;
					m_smartBitmap.Dispose();
				}
			}

			base.Image = (Image)null;
			m_smartBitmap = null;
		}

        /// <summary>
        /// Return the image associated with the composite bitmap.
        /// </summary>
        new public Image Image
        {
            get
            {
                if (SmartBitmap == null)
                    return null;
                else return SmartBitmap.InternalImage;
            }
        }

        /// <summary>
        /// Dispose of this smart picturebox
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                TryDisposeSmartBitmap();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// This cause a control related tap to be simulated at the given point of the control.
        /// </summary>
        public void PerformButtonClick()
        {
            NLWinAPI.SendMouseTap(this.PointToScreen(new Point(this.Width*2/3, this.Height/2)), 50);
        }
	}
}
