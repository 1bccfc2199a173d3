using System.Drawing;
using System.Windows.Forms;
using Brimeto.SCS900.UI;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// The base class for visual control needed in MainWidgetDisplay and child classes (should hold actual field controls).
    /// </summary>
    public abstract class VGAMainControl : VGAUIBaseControl, IGCMainControl
    {
        #region Members

        private UserInputProcessEventHandler m_UserInputProcessHandler;

        private bool m_isCustomHeight;                 //helper variable to check for custom height
        private int m_iCustomHeight;                   //custom height that the field has requested
        private int m_iMarginRow;

        /// <summary>
        /// True if custom height is used
        /// </summary>
        protected bool IsCustomHeight
        {
            get
            {
                return m_isCustomHeight;
            }
            set
            {
                m_isCustomHeight = value;
            }
        }

        /// <summary>
        /// Custom height for the control
        /// </summary>
        protected int CustomHeight
        {
            get
            {
                return m_iCustomHeight;
            }
            set
            {
                m_iCustomHeight = value;
            }
        }

        /// <summary>
        /// Number of Row used to define some margin from the top
        /// </summary>
        public int MarginRow
        {
            get
            {
                return m_iMarginRow;
            }
            set
            {
                m_iMarginRow = value;
            }
        }

        /// <summary>
        /// Determines whether the onscreen keyboard should be shown based on whether this control has the focus
        /// </summary>
        public virtual bool ShouldShowKeyboardWhenInFocus
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Determines whether this control should have the focus when cancelling
        /// </summary>
        public virtual bool ShouldHaveFocusWhenCancelling
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Determines if the control should get the focus if data is invalid.
        /// </summary>
        public virtual bool ShouldGetFocusAfterValidatingData
        {
            get
            {
                return false;
            }
        }

        #endregion Properties

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public VGAMainControl()
        {
            m_isCustomHeight = false;
            m_iMarginRow = 0;
            m_iCustomHeight = 0;
        }

        /// <summary>
        /// reset the height to use the default one
        /// </summary>
        public virtual void ResetCustomHeight()
        {
            m_isCustomHeight = true;
            m_iCustomHeight = 0;
        }

        /// <summary>
        /// set the custom height to use. if MarginRow is not 0 then height for one row is minused to remove top margin
        /// </summary>
        public virtual void SetCustomHeight(int iHeight)
        {
            m_iCustomHeight = iHeight;
            if (m_iMarginRow > 0)
            {
                Rectangle rectMeasureRect = new Rectangle( 0, 0, 0, 0);
                Size sz = CFString.MeasureString( this, "Help", rectMeasureRect, false );
                m_iCustomHeight -= m_iMarginRow * sz.Height;
            }
        }

        public virtual void HandleKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        public virtual void HandleKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        #region Forwarding events

        /// <summary>
        /// Sends a key input event to all subscribers
        /// </summary>
        /// <param name="sender">Identifies that this is a real user input</param>
        /// <param name="e">Input event info</param>
        protected void SendUserInputProcessHandlerEvent(object sender, UserInputProcessEventArgs e)
        {
            if(m_UserInputProcessHandler != null)
            {
                m_UserInputProcessHandler(sender, e);
            }
        }

        /// <summary>
        /// An event to forward user inputs
        /// </summary>
        public event UserInputProcessEventHandler UserInputProcessHandler
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_UserInputProcessHandler += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove{ m_UserInputProcessHandler -= value; }
        }

        /// <summary>
        /// Handle OnUserInputProcessEvent respond
        /// </summary>
        /// <param name="sender">owner of event</param>
        /// <param name="e">Arguments</param>
        protected void OnUserInputProcess(object sender, UserInputProcessEventArgs e)
        {
            if(HasUserInputProcessListeners)
            {
                m_UserInputProcessHandler(sender, e);
            }
        }

        /// <summary>
        /// HasUserInputProcessListeners
        /// </summary>
        protected bool HasUserInputProcessListeners
        {
            get
            {
                return m_UserInputProcessHandler != null;
            }
        }
        #endregion // Forwarding events
    }
}
