namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// An item of an <see cref="ImageCombo"/>: the text shown, the index of its image in the
	/// combo's ImageList, whether it is marked, and the value it stands for.
	/// </summary>
	public class ImageComboItem
	{
		private string m_text;
		private int m_imageIndex;
		private bool m_mark;
		private string m_itemValue;

		/// <summary>
		/// Creates an item.
		/// </summary>
		/// <param name="text">text shown in the list</param>
		/// <param name="imageIndex">index of the item's image in the ImageList (-1: none)</param>
		/// <param name="mark">true to show the item marked (highlighted)</param>
		public ImageComboItem(string text, int imageIndex, bool mark)
		{
			// The image index -1 means no image.
			m_text = text;
			m_imageIndex = imageIndex;
			m_mark = mark;
			// ItemValue equals the shown text until it is set.
			m_itemValue = text;
		}

		/// <summary>
		/// Text shown in the list.
		/// </summary>
		public string Text
		{
			get { return m_text; }
			set { m_text = value; }
		}

		/// <summary>
		/// Index of the item's image in the ImageList.
		/// </summary>
		public int ImageIndex
		{
			get { return m_imageIndex; }
			set { m_imageIndex = value; }
		}

		/// <summary>
		/// True when the item is shown marked.
		/// </summary>
		public bool Mark
		{
			get { return m_mark; }
			set { m_mark = value; }
		}

		/// <summary>
		/// The value the item stands for (the text unless set).
		/// </summary>
		public string ItemValue
		{
			get { return m_itemValue; }
			set { m_itemValue = value; }
		}

		/// <summary>
		/// The text shown, which the combo box displays.
		/// </summary>
		public override string ToString()
		{
			// ComboBox displays each item through ToString, so this is the listed text.
			return m_text;
		}
	}
}
