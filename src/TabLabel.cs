using System;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// One tab of the <see cref="VGAWorkflowTabControl"/>: a static text whose background shows whether
    /// it is the active tab (the tab strip gives the active tab its own background colour and the others
    /// dark grey). A tap raises <see cref="Clicked"/> with the tab.
    /// </summary>
    public class TabLabel : VGAUIStaticTextControl
    {
        private bool m_bActive;

        /// <summary>
        /// Raised when the tab is tapped.
        /// </summary>
        public event Action<TabLabel> Clicked;

        public TabLabel()
        {
            TextAlign = ContentAlignment.TopCenter;
            // Routes the control's own Click to Clicked, which carries the tab itself rather than
            // a sender.
            Click += new EventHandler(TabLabel_Click);
        }

        /// <summary>
        /// Gets whether this tab is the active one.
        /// </summary>
        public bool Active
        {
            get { return m_bActive; }
        }

        /// <summary>
        /// Makes the tab active or inactive and paints it with the given background colour.
        /// </summary>
        /// <param name="active">true for the active tab</param>
        /// <param name="backColor">background colour of the tab</param>
        public void SetActive(bool active, Color backColor)
        {
            m_bActive = active;
            BackColor = backColor;
            // Repaints at once so the new background shows without waiting for another paint.
            Invalidate();
        }

        /// <summary>
        /// The tab strip widens the tabs after their layout: the text stays centred in the whole tab.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Keeps label as wide as the tab so its centred text stays centred across the full
            // width. Nothing is resized while label is null.
            if (label != null)
                label.Width = Width;
        }

        private void TabLabel_Click(object sender, EventArgs e)
        {
            // With no subscriber a tap does nothing.
            if (Clicked != null)
                Clicked(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Click -= new EventHandler(TabLabel_Click);
            base.Dispose(disposing);
        }
    }
}
