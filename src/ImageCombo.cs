/*
 * A ComboBox that carries its own ImageList, and a drive picker built on it that fills itself with
 * four fixed path entries and selects the first. Selection is read and written as a path string
 * through each item's ItemValue. The constructor sets the drop-down-list style before it builds
 * the list, so a drive is already selected when the control is first handed out.
 */
using System.Windows.Forms;
using System.Collections;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// Combo box that holds an ImageList
	/// </summary>
	public class ImageCombo : System.Windows.Forms.ComboBox
	{
		private ImageList m_imageList = new ImageList();

		/// <summary>
		/// Default ctor
		/// </summary>
		public ImageCombo()
			: base()
		{
		}

		/// <summary>
		/// Exposes the ImageList member
		/// </summary>
		public ImageList ImageList
		{
			get
			{
				return m_imageList;
			}
			set
			{
				m_imageList = value;
			}
		}
	}

	/// <summary>
	/// DriveComboBox, a specialized ImageCombo that builds a 
	/// list of drives available on the device.
	/// </summary>
	public class DriveComboBox : ImageCombo
	{
		public DriveComboBox() : base()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			BuildDriveList();
		}

		public string SelectedDrive
		{
			get
			{
				// An index of -1 means nothing is selected, and the getter then returns an empty
				// string.
				if( SelectedIndex != -1 )
				{
					ImageComboItem selItem = SelectedItem as ImageComboItem;
					return selItem.ItemValue;
				}
				else
					return "";
			}

			set
			{
				// Scans the items in order and selects the first one whose ItemValue matches the
				// given path exactly, with case-sensitive string equality. If nothing matches, the
				// current selection stays as it is.
				IEnumerator myEnumerator = Items.GetEnumerator();

				while ( myEnumerator.MoveNext() )
				{
					ImageComboItem imageComboItem = myEnumerator.Current as ImageComboItem;
					if ( imageComboItem.ItemValue == value )
					{
						SelectedItem = imageComboItem;
						return;
					}
				}
			}
		}

		public void BuildDriveList()
		{
			ImageComboItem newImageComboItem;

			Items.Clear();

			newImageComboItem = new ImageComboItem( @"\", 0, false );
			// On Windows the directory separator is a backslash, so the root's value matches its
			// displayed text.
			newImageComboItem.ItemValue = System.IO.Path.DirectorySeparatorChar.ToString(); // the root
			Items.Add ( newImageComboItem );

			newImageComboItem = new ImageComboItem( @"\SmartDrive", 0, false );
			newImageComboItem.ItemValue = @"\SmartDrive";
			Items.Add ( newImageComboItem );

			newImageComboItem = new ImageComboItem( @"\Compact Flash", 0, false );
			newImageComboItem.ItemValue = @"\Compact Flash";
			Items.Add ( newImageComboItem );

			newImageComboItem = new ImageComboItem( @"\My Documents", 0, false );
			newImageComboItem.ItemValue = @"\My Documents";
			Items.Add ( newImageComboItem );

			// The four entries were just added, so this selects the root entry.
			if ( Items.Count != 0 )
				SelectedIndex = 0;

		}

		/// <summary>
		/// Hides the base Items with `new` but returns the same underlying collection.
		/// </summary>
		public new ComboBox.ObjectCollection Items
		{
			get
			{
				return base.Items;
			}
		}
	}
}
