using System;
using BrimetoDsTypeLib;
using System.Runtime.InteropServices;
using Brimeto.Notelib;
using System.Windows.Forms;
using PixelFormat = System.Drawing.Imaging.PixelFormat;

namespace Brimeto.SCS900.UI.VGA.Camera
{
    public class SampleGrabberCB : ISampleGrabberCB
    {
        public SampleGrabberCB()
        {
            m_pRenderWnd = null;
            m_LastVideoFrame.pBuffer = null;
            m_LastVideoFrame.lBufferSize = 0;
            m_LastVideoFrame.lFrameWidth = 0;
            m_LastVideoFrame.lFrameHeight = 0;
            m_LastVideoFrame.lBitCount = 0;
            m_bGrabShot = false;
        }

        public void StartGrabbingShot()
        {
            m_bGrabShot = true;
        }

        /// <summary>
        /// Set by StartGrabbingShot and cleared in BufferCB, which can run on the graph's streaming
        /// thread.
        /// </summary>
        public volatile bool m_bGrabShot;           // whether grabbing a shot...
        public int m_lWidth;                        // stored from MediaType in ChangeFormat
        public int m_lHeight;

        public UserControl m_pRenderWnd;
        public VIDEOFRAME m_LastVideoFrame;

        void ISampleGrabberCB.BufferCB(double SampleTime, IntPtr pBuffer, int BufferLen)
        {
            if (!m_bGrabShot)
                return;

            // adjust buffer if needed
            // allocate the memory block only if it is not that big yet...

            if (BufferLen > m_LastVideoFrame.lBufferSize)
            {
                // A larger sample drops the buffer so it is reallocated below; smaller samples
                // reuse it, so lBufferSize can exceed the bytes copied.
                m_LastVideoFrame.pBuffer = null;
                m_LastVideoFrame.lBufferSize = 0;
                m_LastVideoFrame.lFrameHeight = 0;
                m_LastVideoFrame.lFrameWidth = 0;
                m_LastVideoFrame.lBitCount = 0;
            }

            if (m_LastVideoFrame.pBuffer == null)
            {
                m_LastVideoFrame.pBuffer = new byte[BufferLen];
                m_LastVideoFrame.lBufferSize = BufferLen;
            }

            if (m_LastVideoFrame.pBuffer == null)
            {
                m_LastVideoFrame.lBufferSize = 0;

                // error allocating buffer, reset everything and return and error
                throw new OutOfMemoryException();
            }

            // dump the sample date bits into our internal buffer

            Marshal.Copy(pBuffer, m_LastVideoFrame.pBuffer, 0, BufferLen);

            // fill the information about the frame
            m_LastVideoFrame.lFrameWidth = m_lWidth;
            m_LastVideoFrame.lFrameHeight = m_lHeight;
            m_LastVideoFrame.lBitCount = 24;

            // Clearing the flag limits each StartGrabbingShot call to one captured frame.
            m_bGrabShot = false;
        }

        void ISampleGrabberCB.SampleCB(double SampleTime, IMediaSample pSample)
        {
        }
    }
}
