using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brimeto.Notelib;

namespace Brimeto.SCS900.UI.VGA
{
	public class SmartLabel : System.Windows.Forms.Label
	{
		#region Class Variables
		/// <summary>
		///		Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion
		#region IDisposable Support
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if( components != null)
				{
					components.Dispose();
				}
				MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 -= new LanguageChangedHandler( LanguageChanged );
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Component Designer generated code
		/// <summary>
		///     Required method for Designer support - do not modify
		///     the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		#region Properties
		NLSmartString m_strText = NLSmartString.Empty;
		public NLSmartString SmartText
		{
			get
			{
				return m_strText;
			}
			set
			{
				m_strText = value;
				this.Text = value.ToString();
			}
		}

		public new string Text
		{
			get
			{
				return m_strText.ToString();
			}
			private set
			{
				base.Text = value.Replace("\r\n", " ");
			}
		}

		public new Font Font
		{
			get
			{
				return BaseUIControlFactory.Instance.UISettings.GetCachedFont( FontCategory );
			}
			private set
			{
				base.Font = value;
			}
		}

		GUISettings.FontRole m_UIFont = GUISettings.FontRole.AppFont;
		internal virtual GUISettings.FontRole FontCategory
		{
			get
			{
				return m_UIFont; 
			}
			set
			{
				m_UIFont = value;
				base.Font = BaseUIControlFactory.Instance.UISettings.GetCachedFont( value );
			}
		}
		#endregion // Properties

		#region Constructor
		public SmartLabel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// a line taller than the height left is drawn clipped, as on the device (Mono's label format drops it)
			((StringFormat)typeof( Label ).GetField( "string_format", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic ).GetValue( this )).FormatFlags &= ~StringFormatFlags.LineLimit;
			MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 += new LanguageChangedHandler( LanguageChanged );
		}
		#endregion // Constructor

		/// <summary>A label sized "as large as it may be" (int.MaxValue) stops at X's largest size: Mono's paint of an
		/// edge past int.MaxValue overflows, draws nothing and leaves the label's back buffer black.</summary>
		protected override void SetBoundsCore( int x, int y, int width, int height, BoundsSpecified specified )
		{
			base.SetBoundsCore( x, y, Math.Min( width, short.MaxValue ), Math.Min( height, short.MaxValue ), specified );
		}

		private void LanguageChanged( object sender, ILanguageChangedArgs e )
		{
			Font fontChanged = BaseUIControlFactory.Instance.UISettings.GetCachedFont( this.FontCategory );
			this.Font = fontChanged;
			if( m_strText == null )
				return;
			Text = m_strText.ToString();
		}
	}
}
