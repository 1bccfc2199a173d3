/*
 * Draws an optional background bitmap and then its Image with a transparent key color, and tints
 * the control gold while the mouse is held down. The control's width can be split into
 * m_iItemCount equal items: a press maps its X position to one item through GetItemNo, and OnPaint
 * then gilds only that item's slice. Press and release toggle m_bInvertColor and invalidate the
 * control, so painting follows the mouse state. SimulateClick replays a press, a release and a
 * Click with pauses in between, posting the last two through BeginInvoke. Ownership of the
 * background bitmap is tracked, so SetBackgroundImage and Dispose release it only when the caller
 * handed it over.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
    public class PictureControl : SmartPictureBox
    {
        #region Members

        protected NLSmartBitmap m_BackgroundImage = null;
        /// <summary>
        /// True when this control owns m_BackgroundImage and must dispose it when it is replaced or
        /// when the control is disposed.
        /// </summary>
        protected bool m_DisposeOfBackgroundImage = false;

        /// <summary>
        /// Number of equal-width items laid side by side across the control; 1 makes the whole
        /// surface act as a single item.
        /// </summary>
        public int m_iItemCount = 1;
        protected bool m_bInvertColor = false;
        protected bool m_bDisposed = false;
        /// <summary>
        /// Index of the item last pressed, set by OnMouseDown and used by OnPaint to place the
        /// highlight.
        /// </summary>
        protected int m_iClickedPosition = 0;

        private IContainer components = null;

        #endregion

        #region Properties

        public NLSmartBitmap BackgroundImage
        {
            get
            {
                return m_BackgroundImage;
            }
        }

        /// <summary>
        /// The old owned image is kept alive if the same instance is passed again, so the control
        /// never ends up holding a disposed bitmap. A null image is never treated as owned.
        /// </summary>
        public void SetBackgroundImage( NLSmartBitmap backgroundImage, bool disposeOfImage )
        {
            if (backgroundImage == null)
                disposeOfImage = false;

            if (m_BackgroundImage != null)
            {
                if (m_DisposeOfBackgroundImage == true && backgroundImage != m_BackgroundImage)
                    m_BackgroundImage.Dispose();
            }

            m_BackgroundImage = backgroundImage;

            m_DisposeOfBackgroundImage = disposeOfImage;
        }

        public Color TransparentColor { get; set; }

        #endregion

        #region Initialization

        public PictureControl()
        {
            InitializeComponent();

            this.TransparentColor = Color.SlateGray;
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion

        #region Visual Updates

        /// <summary>
        /// Scales x by the fraction of Width and clamps the result to 0..m_iItemCount-1. For
        /// example, with Width 120, 3 items and x 90, 90/120*3 = 2.25 gives item 2; with x 130
        /// during a captured drag, 3.25 clamps to 2.
        /// </summary>
        protected int GetItemNo(int x)
        {
            if (m_iItemCount == 1)
                return 0;

            int iValue = (int)(((double)x / (double)this.Width) * m_iItemCount);

            if (iValue < 0)
                return 0;
            else if (iValue >= m_iItemCount)
                return m_iItemCount - 1;

            return iValue;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_bInvertColor = true;
            m_iClickedPosition = GetItemNo(e.X);

            Invalidate();
            // Capturing the mouse makes the release arrive here even if the pointer has left the
            // control, so the highlight is always cleared.
            this.Capture = true;

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            m_bInvertColor = false;
            this.Capture = false;

            this.Invalidate();

            base.OnMouseUp(e);
        }

        #endregion

        #region Draw

        /// <summary>
        /// The base is never called, so without a background bitmap nothing is painted behind the
        /// Image.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (m_BackgroundImage == null)
                return;

            NLGraphics.DrawImage(e.Graphics, m_BackgroundImage, 0, 0);
        }

        // Note: This is not always up to date when called from a thread and when the parent form thread is busy.  
        //       There will be a time difference between when the image changes and when the control is updated
        //       for this reason.
        public void SimulateClick()
        {
            if (!Enabled)
                    return;

            // Uses the centre point, so with several items the middle one lights up; with 3 items
            // that is index 1.
            MouseEventArgs mouseEventArgs = new MouseEventArgs(MouseButtons.Left, 1, this.Width / 2, this.Height / 2, 0);

            OnMouseDown(mouseEventArgs);
            // Refresh paints synchronously, so the pressed state is visible before the calling
            // thread sleeps.
            this.Refresh();
            Thread.Sleep(60);
            // The release is posted to the control's UI thread instead of being run on the calling
            // thread.
            BeginInvoke(new Action<int,int>(SimulatedClickMouseUp), mouseEventArgs.X, mouseEventArgs.Y);
            Thread.Sleep(80);
            this.Refresh();
            Thread.Sleep(80);
            BeginInvoke(new EventHandler(this.SimulatedClickHandler), this, new EventArgs()); //Ideally OnUp implementation should have done this. But now it does not. 
        }

        protected void SimulatedClickMouseUp(int x, int y)
        {
            MouseEventArgs mouseEventArgs = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            OnMouseUp(mouseEventArgs);
        }

        private void SimulatedClickHandler(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            if (Image == null)
                return;

            if (m_iItemCount == 1)
            {
                // With a single item, the whole surface is cleared to gold behind the transparent
                // image.
                if (m_bInvertColor)
                    pe.Graphics.Clear(Color.Gold);

                NLGraphics.DrawTransparentImage(pe.Graphics, Image, 0, 0, Image.Width, Image.Height, TransparentColor, false);
            }
            else
            {
                NLGraphics.DrawTransparentImage(pe.Graphics, Image, 0, 0, Image.Width, Image.Height, TransparentColor, false);

                if (m_bInvertColor)
                {
                    // Slice width in image pixels; it is used both for the gold fill and as the
                    // source region cut from the image.
                    int iXOffset = Image.Width / m_iItemCount;

                    Rectangle region = new Rectangle(iXOffset * m_iClickedPosition, 0, iXOffset, this.Height);
                    Brush brush = new SolidBrush(Color.Gold);
                    pe.Graphics.FillRectangle(brush, region);
                    brush.Dispose();

                    // The destination offset is based on control pixels, so the cut slice lines up
                    // with the gold fill only when the image and the control have the same width.
                    int iXNewOffset = this.Width / m_iItemCount;

                    Image imgRegion = NLGraphics.GetRegion(Image, region);
                    NLGraphics.DrawTransparentImage(pe.Graphics, imgRegion, iXNewOffset * m_iClickedPosition, 0, imgRegion.Width, imgRegion.Height, TransparentColor, false);

                    imgRegion.Dispose();
                }
            }
        }

        /// <summary>
        /// The owned background bitmap is released and nulled only on an explicit dispose, not from
        /// the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                if (components != null)
                    components.Dispose();

                if (m_DisposeOfBackgroundImage == true && m_BackgroundImage != null)
                {
                    m_BackgroundImage.Dispose();
                    m_BackgroundImage = null;
                }
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
