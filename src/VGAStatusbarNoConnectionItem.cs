/*
 * Makes a no-connection picture on the status bar blink. A timer created in the constructor ticks
 * once a second, and each tick flips m_bShowPicture. UpdatePicture then either sets the
 * NoConnection bitmap or clears the picture, and Invalidate queues a repaint. Dispose turns the
 * timer off before the base control is disposed.
 */
using System;
using System.Windows.Forms;
using Brimeto.SCS900.Resources;
using Brimeto.SCS900.Framework.Utilities;
using Brimeto.SCS900.Resources.Strings;
using Brimeto.Notelib;
using Brimeto.SCS900.Map;
using Brimeto.SCS900.TestHarness;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    #region Class Description

    // Purpose: Represents the no connection item drawn in status bar.

    #endregion

    public class VGAStatusbarNoConnectionItem : VGAStatusbarItem
    {
        #region Constructors / Initialization

        /// <summary>
        /// Sets both TimerType.OneSecondInterval and an explicit Interval of 1000 ms before
        /// enabling the timer. The picture is therefore shown for one second and hidden for one
        /// second, a two-second cycle.
        /// </summary>
        public VGAStatusbarNoConnectionItem()
            : base(StatusBarNoConnectionBitmapTypes.NoConnection)
        {
            m_SwitchTimer = TimerManager.CreateTimer(TimerType.OneSecondInterval);
            m_SwitchTimer.Tick += new EventHandler(SwitchTimer_Tick);
            m_SwitchTimer.Interval = 1000;
            m_SwitchTimer.Enabled = true;
        }
        #endregion

        public override StatusItemType GetItemType()
        {
            return StatusItemType.NoConnectionItem;
        }

        /// <summary>
        /// m_bShowPicture starts false, so the first tick turns the picture on. Invalidate after
        /// UpdatePicture makes the new state appear on the next paint.
        /// </summary>
        protected void SwitchTimer_Tick(object sender, EventArgs e)
        {
            m_bShowPicture = !m_bShowPicture;
            UpdatePicture();
            Invalidate();
        }

        /// <summary>
        /// The null check lets Dispose run more than once; only the first call disables the timer
        /// and drops the reference.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_SwitchTimer != null)
            {
                m_SwitchTimer.Enabled = false;
                m_SwitchTimer = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Called on every timer tick; the shown state depends only on m_bShowPicture.
        /// </summary>
        public override void UpdatePicture()
        {
            if (m_bShowPicture)
                SetPicture(GetStatusBarBitmap(StatusBarNoConnectionBitmapTypes.NoConnection), false);
            else
                ClearPicture();
        }

        #region Parameters & Class Data Members

        protected Timer m_SwitchTimer;
        protected bool m_bShowPicture;

        #endregion

        internal override string AutomationLabel
        {
            get { return "VGAStatusbarNoConnectionItem"; }
        }

        #region Class Constant/Attribute/Data Member Declarations

        #endregion

        #region Nested type: StatusBarNoConnectionBitmapTypes

        public class StatusBarNoConnectionBitmapTypes : StatusBarBitmapType
        {
            #region Class Constant/Attribute/Data member declarations

            public static readonly StatusBarNoConnectionBitmapTypes NoConnection =
                new StatusBarNoConnectionBitmapTypes();

            #endregion

            #region Construction/Initialization

            /// <summary>
            /// Only the NoConnection key yields a bitmap; any other key returns null without
            /// scaling.
            /// </summary>
            protected internal override NLSmartBitmap CreateStatusBarBitmap(StatusBarBitmapType bitmapType)
            {
                if (bitmapType == NoConnection)
                {
                    return GUISettings.ScaleStatusBarItemBitmap(SCS900Bitmaps.NoConnection, false);
                }
                return null;
            }

            #endregion
        }

        #endregion
    }
}
