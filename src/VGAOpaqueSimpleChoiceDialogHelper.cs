/*
 * Shows a choice dialog's list control inside the opaque VGA frame, under a title bar that reads
 * the localized select label. The constructor takes the list from the dialog form and sizes the
 * frame to wrap it. It then centers the frame over the static background and adds the list to it,
 * so the base helper supplies the backdrop and the list supplies the choices.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Data.DataManagement;
using Brimeto.SCS900.Map;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// Opaque dialog for VGA
    /// </summary>
    public class VGAOpaqueSimpleChoiceDialogHelper : VGAOpaqueDialogHelper
    {
        private VGASimpleChoiceDialog theDlg;

        public VGAOpaqueSimpleChoiceDialogHelper(VGASimpleChoiceDialog form, System.Windows.Forms.Form parentForm,
            bool bShowCloseButton)
            : base(form, parentForm, null, null, null,
                true, bShowCloseButton)
        {
            theDlg = form;

            int Width;
            int Height;

            m_bShowTitleBar = true;
            m_text = Resources.SCS900Strings.Lbl_Select;

            // Example: a 300x200 list with a 30-pixel title gives a 300x230 frame, which on a
            // 640x480 background lands at (170, 125).
            Width = theDlg.m_list.Width;
            Height = theDlg.m_list.Height + GetTitleHeight();

            m_FrameBox.Location =
                new System.Drawing.Point((this.m_StaticBackground.ClientRectangle.Width - Width) / 2,
                (this.m_StaticBackground.ClientRectangle.Height - Height) / 2);
            m_FrameBox.Size = new Size(Width, Height);
            // Offsetting the list by the title height keeps it clear of the title bar drawn at the
            // top of the frame.
            theDlg.m_list.Location = new Point(0, GetTitleHeight());
            m_FrameBox.Controls.Add(theDlg.m_list);
            theDlg.m_list.BringToFront();
        }
        // Implement IDisposable.
        public override void Dispose()
        {
            // The flag check means a second call returns at once, so base.Dispose runs only while
            // m_isDisposed is false.
            if (m_isDisposed)
                return;

            base.Dispose();
        }

        public override void GetDisplayedText(List<ITestDisplayedStringItem> textErrors)
        {
        }

        public bool DoesTextExist(string textInEnglish, bool caseSensitive, bool useRegExp)
        {
            List<ITestDisplayedStringItem> items = new List<ITestDisplayedStringItem>();

            foreach (ITestDisplayedStringItem item in items)
            {
                if (VGAUIBaseControl.IsSameText(item.DisplayedText.TranslateToUSEnglish(), textInEnglish, caseSensitive, useRegExp))
                    return true;
            }

            return false;
        }
    }
}
