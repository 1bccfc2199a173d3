/*
 * Keeps a DataGrid's font in step with the shared UI settings. The font role chosen through Preset
 * becomes a cached font, which is applied to the grid and its table styles. While fonts are
 * changing, the grid uses a fixed 9-point font, then returns to the role's cached font once the
 * change is done.
 */
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Data grid whose font follows the application's font settings.
    /// </summary>
    public class SmartDataGrid : DataGrid
    {
        /// <summary>
        /// Hides the base Font with a read-only lookup, so reading it returns the cached font for
        /// the current role rather than base.Font.
        /// </summary>
        public new Font Font
        {
            get { return BaseUIControlFactory.Instance.UISettings.GetCachedFont(Preset); } 
        }

        internal virtual GUISettings.FontRole Preset
        {
            get { return m_fonts; }
            set
            {
                m_fonts = value;
                // Setting the role applies the new font at once. The role starts as Small.
                SetFont(BaseUIControlFactory.Instance.UISettings.GetCachedFont(Preset));
            }
        }

        private void SetFont(Font font)
        {
            base.Font = font;
            foreach (DataGridTableStyle dgTable in base.TableStyles)
            {
                NLHelpers.SetObjectProperty(dgTable, "", font);
            }
        }


        /// <summary>Initializes a new instance of the <see cref="SmartDataGrid"/> class.</summary>
        public SmartDataGrid()
            : base()
        {
            CaptionVisible = false; // CE's DataGrid has no caption bar; Mono's shows one by default
            BaseUIControlFactory.Instance.UISettings.FontsChanging += OnFontsChanging;
            BaseUIControlFactory.Instance.UISettings.FontsChanged += OnFontsChanged;
        }

        private void OnFontsChanging(object sender, ILanguageChangedArgs e)
        {
            SetFont(new Font("Tahoma; Arial", 9, FontStyle.Regular));
        }

        private void OnFontsChanged(object sender, ILanguageChangedArgs e)
        {
            SetFont(BaseUIControlFactory.Instance.UISettings.GetCachedFont(Preset));
        }

        GUISettings.FontRole m_fonts = GUISettings.FontRole.Small;

        /// <summary>The dispose.
        /// </summary>
        /// <param name="disposing">The disposing.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing both handlers stops the shared settings object from calling into, and
                // holding on to, a disposed grid.
                BaseUIControlFactory.Instance.UISettings.FontsChanged -= OnFontsChanged;
                BaseUIControlFactory.Instance.UISettings.FontsChanging -= OnFontsChanging;
            }
            base.Dispose(disposing);
        }
    }

}
