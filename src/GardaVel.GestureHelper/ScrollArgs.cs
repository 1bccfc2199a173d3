using System;
using System.Windows.Forms;

namespace GardaVel.GestureHelper
{
	/// <summary> 
	/// Contains information about an scroll event.
	/// </summary> 
	public class ScrollArgs :EventArgs
	{
		private bool _vertical;
		private Win32.ScrollDirection _scrollCode;
		/// <summary>
		/// Stored as a 16-bit signed value, so only positions from -32768 to 32767 fit.
		/// </summary>
		private short _position;

		public bool Vertical
		{
			get { return _vertical; }
			set { _vertical = value; }
		}
				
		public Win32.ScrollDirection ScrollCode
		{
			get { return _scrollCode; }
			set { _scrollCode = value; }
		}
		
		public short Position
		{
			get { return _position; }
			set { _position = value; }
		}

		/// <summary> 
		/// Creates a new ScrollArgs object.
		/// </summary> 
		/// <param name="verticalDirection"> 
		/// True if the scroll is vertical.
		/// </param> 
		/// <param name="sd"> 
		/// The kind of scroll step.
		/// </param> 
		/// <param name="position"> 
		/// The scroll position.
		/// </param> 
		public ScrollArgs(bool verticalDirection, Win32.ScrollDirection sd, short position)
		{
			_vertical = verticalDirection;
			_scrollCode = sd;
			_position = position;
		}
	}
}
