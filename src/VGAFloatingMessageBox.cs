/*
 * Shows an info box with a title label and a multi-line status label holding the caller's text.
 * The box is four fifths of the screen wide, its height follows the wrapped text, and it is
 * centred on the screen. The constructor only stores the text and wires the click handler; layout
 * happens in RefreshDisplay. RefreshDisplay runs again on a language change and from UpdateText
 * when the text differs. When the box is clickable, a mouse-up on the box or on its label goes
 * through EndAndDispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Brimeto.SCS900.Resources;
using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
	public partial class VGAFloatingMessageBox : VGAUIBaseControl, IFloatingMessageBox
	{
		#region Constants
		/// <summary>
		/// For example, a 640-pixel screen gives 640 * 4 / 5 = 512.
		/// </summary>
		private int MaxWidth => BaseUIControlFactory.ScreenWidth * 4 / 5;
		private int BorderWidth => 10;
		#endregion

		#region Data

		private NLSmartString m_text;
		private bool m_isClickable;

		#endregion

		#region Events

		public event Action messageBoxClickedAction;

		#endregion

		#region Base Overrides

		protected override string GetDefaultAutomationName()
		{
			return null;
		}

		#endregion Base Overrides

		#region Constructors
		public VGAFloatingMessageBox( NLSmartString text, bool bClickable )
		{
			//
			// Required for Windows Forms Designer support
			//
			InitializeComponent();
			m_isClickable = bClickable;
			m_text = text;
			if ( m_isClickable )
				statusLabel.MouseUp += statusLabel_MouseUp;

		}

		protected void PopupDisplayLanguageChanged( object sender, ILanguageChangedArgs args )
		{
			this.RefreshDisplay();
			Refresh();
		}


		#endregion

		#region Methods
		public override void RefreshDisplay()
		{
			this.SuspendLayout();

			titleLabel.SmartText = SCS900Strings.Title_Info;

			statusLabel.Width = MaxWidth;
			statusLabel.StaticText = m_text;
			// Caps the label at 512 - 2 * 10 = 492 pixels wide with no height cap, so long text
			// wraps and the label grows downward.
			statusLabel.MaximumSize = new Size( MaxWidth - ( 2 * BorderWidth ), int.MaxValue );
			statusLabel.RefreshDisplay();

			titleLabel.Size = new Size( MaxWidth, 30 );
			statusLabel.Location = new Point( 0, titleLabel.Height + BorderWidth );

			// For example, a 30-pixel title plus the 10-pixel gap plus a 100-pixel label gives a
			// height of 140.
			this.Height = titleLabel.Height + BorderWidth + statusLabel.Height;
			this.Width = MaxWidth;

			// Centres the box. On a 640 x 480 screen, a 512 x 140 box lands at (64, 170).
			this.Location = new Point( ( BaseUIControlFactory.ScreenWidth - this.Width ) / 2, ( BaseUIControlFactory.ScreenHeight - this.Height ) / 2 );

			this.ResumeLayout();
		}

		public Point MessageBoxLocation()
		{
			return this.Location;
		}

		public void GetBoxSize( out double dWidth, out double dHeight )
		{
			dWidth = this.Width;
			dHeight = this.Height;
		}

		public void UpdateText( NLSmartString text )
		{
			// Equal text skips the relayout and repaint.
			if ( !m_text.Equals( text ) )
			{
				m_text = text;
				RefreshDisplay();
				this.Refresh();
			}

		}

		public void EndAndDispose()
		{
			// A click on the label can reach this both from the label handler and from the box's
			// OnMouseUp, so a second call on an already disposed box returns here and does
			// nothing.
			if ( IsDisposed )
				return;

			if ( m_isClickable )
				statusLabel.MouseUp -= statusLabel_MouseUp;

			SendToBack();
			Dispose();
		}

		protected override void OnMouseUp( MouseEventArgs e )
		{
			base.OnMouseUp( e );

			if ( m_isClickable )
				EndAndDispose();
		}

		protected void statusLabel_MouseUp( object sender, MouseEventArgs e )
		{
			//Dismiss control
			EndAndDispose();

			// The callback runs after the box has already been disposed.
			if ( messageBoxClickedAction != null )
			{
				messageBoxClickedAction();
			}
		}
		public bool IsMessageBoxRemoved()
		{
			return this.IsDisposed;
		}
		#endregion
	}
}
