/*
 * Lays out a grid of menu buttons in a frame centred on the main form, and sends keypad, click and
 * test-harness presses to the chosen item's handler. The constructor places items row by row, adds
 * its key handler to the main form's KeyDownActions chain and raises the form's menu-level
 * counter. MenuItem_Click and Dispose lower that counter again, and at zero the stored background
 * image is released and suspended sounds resume. Test interfaces expose the shown captions, a
 * snapshot report, the item list and press-by-ID. An on-screen keyboard showing when the menu
 * opens is sent to the background and brought forward again on Dispose.
 */
using Microsoft.WindowsCE.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework;
using Brimeto.SCS900.Framework.Sounds;
using Brimeto.SCS900.Map;
using Brimeto.SCS900.Resources.Strings;
using Brimeto.SCS900.Testing.API;
using Brimeto.SCS900.TestHarness;
using Brimeto.SCS900.UI.VGA;

namespace Brimeto.SCS900.UI.VGA
{
	public class VGAOpaqueMainDialogHelper : VGAOpaqueDialogHelper, ITestableElement, ITestTranslatableForm, ITestMenu
	{
		private const int PAD_WIDTH = 8;
		private VGAUIMenu[] m_menuItems;
		private VGAMainForm theMainForm;
		protected int m_menuItemsInARow;
		/// <summary>
		/// -1 means no item has keyboard focus yet, so the first navigation key only focuses item
		/// 0.
		/// </summary>
		protected int m_menuFocusedIndex = -1;
		/// <summary>
		/// Set only when this instance sent the keyboard to the background, so Dispose brings it
		/// forward only in that case.
		/// </summary>
		private bool TouchStripperKeyboardShown = false;

		public bool HasMenus
		{
			get
			{
				return this.m_menuItems != null && m_menuItems.Length > 0;
			}
		}

		/// <summary>
		/// items must be non-empty and each must be a VGAUIMenu, and every item is sized from
		/// items[0]'s image. Example: 48×48 images, itemsPerRow 3, 5 items: columnWidth and
		/// rowHeight are 56, lefts are 8, 64, 120 and then 8, 64, frameWidth is 176 and frameHeight
		/// is title + 120.
		/// </summary>
		public VGAOpaqueMainDialogHelper(VGAMainForm form, IGCMenuItem[] items, NLSmartBitmap backImage, INLFormattableSmartString title, int itemsPerRow)
		:base(form, form, null, backImage, title, true, true)
		{
			theMainForm = form;
			// Matched by the decrement in Dispose.
			theMainForm.m_iMenuLevel++;
			int left = PAD_WIDTH;
			this.m_menuItemsInARow = itemsPerRow;
			int rowHeight = items[0].ImageHeight + PAD_WIDTH;
			int columnWidth = items[0].ImageWidth + PAD_WIDTH;
			int frameWidth = PAD_WIDTH;
			int frameHeight = this.GetTitleHeight() + rowHeight + PAD_WIDTH;
			int top = this.GetTitleHeight() + PAD_WIDTH;
			this.m_menuItems = new VGAUIMenu[items.Length];
			int column = 0;
			for (int i = 0; i < items.Length; i++)
			{
				// Row full: start the next row at the left pad and grow the frame by one row.
				if (column >= this.m_menuItemsInARow)
				{
					column = 0;
					frameHeight += rowHeight;
					left = PAD_WIDTH;
					top += rowHeight;
				}
				frameWidth = Math.Max(frameWidth, left + columnWidth);
				this.m_menuItems[i] = items[i] as VGAUIMenu;
				this.m_menuItems[i].Location = new Point(left, top);
				this.m_menuItems[i].Click += this.MenuItem_Click;
				this.m_menuItems[i].Size = new Size(items[0].ImageWidth, items[0].ImageHeight);
				column++;
				left += columnWidth;
			}
			theMainForm.KeyDownActions = (KeyEventHandler)Delegate.Combine(theMainForm.KeyDownActions, new KeyEventHandler(this.OnKeyDown));
			// Centres the frame in the background's client area.
			this.m_FrameBox.Location = new Point((this.m_StaticBackground.ClientRectangle.Width - frameWidth) / 2, (this.m_StaticBackground.ClientRectangle.Height - frameHeight) / 2);
			this.m_FrameBox.Size = new Size(frameWidth, frameHeight);
			// Adding in reverse with BringToFront leaves item 0 frontmost.
			for (int k = this.m_menuItems.Length - 1; k >= 0; k--)
			{
				this.m_FrameBox.Controls.Add(this.m_menuItems[k]);
				this.m_menuItems[k].BringToFront();
			}

			// keyboard needs to be closed if open
			if (theMainForm.m_iMenuLevel > 0)
			{
				// The flag records that this dialog moved the keyboard, so Dispose can restore it.
				if (!TouchStripperKeyboardShown && BaseUIControlFactory.ShowingKeyboard)
				{
					BaseUIControlFactory.SetKeyboardToBackground();
					TouchStripperKeyboardShown = true;
				}
			}
		}

		public override void GetDisplayedText(List<ITestDisplayedStringItem> textErrors)
		{
			if (this.m_menuItems != null)
			{
				foreach (VGAUIMenu vGAUIMenu in this.m_menuItems)
				{
					// Each caption goes in with its bounds, font and size, so the harness can
					// check that the text fits. The base class then adds its own text.
					textErrors.Add(FittedTextItem.CreateFittingSize(vGAUIMenu.Caption, vGAUIMenu.TextBounds, vGAUIMenu.TextFont, vGAUIMenu.TextSize));
				}
			}
			base.GetDisplayedText(textErrors);
		}

		public bool DoesTextExist(string textInEnglish, bool caseSensitive, bool useRegExp)
		{
			List<ITestDisplayedStringItem> list = new List<ITestDisplayedStringItem>();
			this.GetDisplayedText(list);
			foreach (ITestDisplayedStringItem current in list)
			{
				// Compares the US-English translation of each shown string, so the check works in
				// any display language.
				if (VGAUIBaseControl.IsSameText(current.DisplayedText.TranslateToUSEnglish(), textInEnglish, caseSensitive, useRegExp))
				{
					return true;
				}
			}
			return false;
		}

		public ITestDisplayedStringsReport GenerateDisplayStringsReport(string reportId)
		{
			NLSmartBitmap bitmap = null;
			// If the snapshot fails, the report is still built, with a null bitmap.
			if (!BaseUIControlFactory.Instance.TakeSnapshot(ref bitmap))
			{
				bitmap = null;
			}
			List<ITestDisplayedStringItem> list = new List<ITestDisplayedStringItem>();
			this.GetDisplayedText(list);
			return new DisplayedStringsReport(reportId, bitmap, System.DateTime.Now, MainUIClass.theLanguageController.ActiveDisplayLanguage, list.ToArray(), new string[0]);
		}

		protected void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Handled)
			{
				return;
			}
			if (e.KeyCode == Keys.Escape)
			{
				this.Close();
				e.Handled = true;
				return;
			}
			if (e.KeyCode >= Keys.D1 && e.KeyCode <= Keys.D9)
			{
				// D1 maps to 0 and D9 to 8, so only the first nine items can be picked by digit. A
				// digit beyond the item count falls through to the focus logic below.
				int num = e.KeyCode - Keys.D1;
				if (num < this.m_menuItems.Length)
				{
					this.m_menuFocusedIndex = num;
					this.m_menuItems[this.m_menuFocusedIndex].PerformButtonClick();
					e.Handled = true;
					return;
				}
			}
			// The first non-digit, non-Escape key only focuses item 0 and is consumed.
			if (this.m_menuFocusedIndex < 0)
			{
				this.m_menuFocusedIndex = 0;
				this.m_menuItems[this.m_menuFocusedIndex].Focus();
				this.m_menuItems[this.m_menuFocusedIndex].Invalidate();
				e.Handled = true;
				return;
			}
			switch (e.KeyCode)
			{
			// Right wraps from the last item to the first and Left wraps the other way. The old
			// and new items are both invalidated to redraw the focus.
			case Keys.Right:
			{
				int _menuFocusedIndex = this.m_menuFocusedIndex;
				this.m_menuFocusedIndex++;
				if (this.m_menuFocusedIndex >= this.m_menuItems.Length)
				{
					this.m_menuFocusedIndex = 0;
				}
				this.m_menuItems[this.m_menuFocusedIndex].Focus();
				this.m_menuItems[_menuFocusedIndex].Invalidate();
				this.m_menuItems[this.m_menuFocusedIndex].Invalidate();
				e.Handled = true;
				break;
			}

			case Keys.Left:
			{
				int _menuFocusedIndex = this.m_menuFocusedIndex;
				this.m_menuFocusedIndex--;
				if (this.m_menuFocusedIndex < 0)
				{
					this.m_menuFocusedIndex = this.m_menuItems.Length - 1;
				}
				this.m_menuItems[this.m_menuFocusedIndex].Focus();
				this.m_menuItems[_menuFocusedIndex].Invalidate();
				this.m_menuItems[this.m_menuFocusedIndex].Invalidate();
				e.Handled = true;
				break;
			}

			case Keys.Up:
			{
				int _menuFocusedIndex = this.m_menuFocusedIndex;
				// Up and Down move one row with no wrap; at an edge the key is consumed with no
				// change. Example: with 3 per row and 5 items, Down from 1 goes to 4, but Down
				// from 2 would reach 5 and stays put.
				if (this.m_menuFocusedIndex - this.m_menuItemsInARow < 0)
				{
					e.Handled = true;
					return;
				}
				this.m_menuFocusedIndex -= this.m_menuItemsInARow;
				this.m_menuItems[this.m_menuFocusedIndex].Focus();
				this.m_menuItems[_menuFocusedIndex].Invalidate();
				this.m_menuItems[this.m_menuFocusedIndex].Invalidate();
				e.Handled = true;
				break;
			}

			case Keys.Down:
			{
				int _menuFocusedIndex = this.m_menuFocusedIndex;
				if (this.m_menuFocusedIndex + this.m_menuItemsInARow >= this.m_menuItems.Length)
				{
					e.Handled = true;
					return;
				}
				this.m_menuFocusedIndex += this.m_menuItemsInARow;
				this.m_menuItems[this.m_menuFocusedIndex].Focus();
				this.m_menuItems[_menuFocusedIndex].Invalidate();
				this.m_menuItems[this.m_menuFocusedIndex].Invalidate();
				e.Handled = true;
				break;
			}

			case Keys.Return:
				// Return acts like clicking the focused item.
				this.MenuItem_Click(this.m_menuItems[this.m_menuFocusedIndex], new EventArgs());
				e.Handled = true;
				break;
			}
		}

		/// <summary>
		/// The level is raised before Dispose so Dispose's decrement can't reach zero and show the
		/// desktop while the item's handler runs. The handler runs after this dialog is gone, and
		/// the level is lowered afterwards.
		/// </summary>
		protected void MenuItem_Click(object sender, EventArgs e)
		{
			theMainForm.m_iMenuLevel++;
			this.Dispose();
			VGAUIMenu vGAUIMenu = sender as VGAUIMenu;
			if (vGAUIMenu.ClickMethod != null)
			{
				vGAUIMenu.ClickMethod(sender, e);
			}
			theMainForm.m_iMenuLevel--;
			if (theMainForm.m_iMenuLevel == 0)
			{
				ShowDesktopIfFinished();
			}
		}

		private void ShowDesktopIfFinished()
		{
			if (theMainForm.m_iMenuLevel == 0)
			{
				NLSmartBitmap backgroundImage = theMainForm.m_BackgroundImage;
				if (backgroundImage != null)
				{
					theMainForm.m_BackgroundImage.Dispose();
					theMainForm.m_BackgroundImage = null;
				}
				BaseUIControlFactory.Instance.Application.SoundManager.ResumeAll();
			}
			MainUIClass.theTestManager.SendEventMainFormActivated(theMainForm);
		}

		ITestMenuItem[] ITestMenu.MenuItems
		{
			get
			{
				if (this.m_menuItems == null)
				{
					return null;
				}
				ITestMenuItem[] array = new ITestMenuItem[this.m_menuItems.Length];
				this.m_menuItems.CopyTo(array, 0);
				return array;
			}
		}

		bool ITestMenu.Press(string id)
		{
			// Only the first item with a matching ID is pressed. The click is posted with
			// BeginInvoke, so it runs on the form's UI thread after this returns true.
			VGAUIMenu[] menuItems = this.m_menuItems;
			for (int i = 0; i < menuItems.Length; i++)
			{
				VGAUIMenu vGAUIMenu = menuItems[i];
				if (!(vGAUIMenu.ID != id))
				{
					this.m_Form.BeginInvoke(new EventHandler(this.MenuItem_Click), new object[]
					{
						vGAUIMenu,
						new EventArgs()
					});
					return true;
				}
			}
			return false;
		}

		protected override void OnInitialized()
		{
			base.OnInitialized();
			// Button sounds stay off while the menu is up; ResumeAll in ShowDesktopIfFinished
			// turns them back on when the level drops to zero.
			BaseUIControlFactory.Instance.Application.SoundManager.SuspendSound(new SoundType[]
			{
				SoundType.LeftButtonSound,
				SoundType.EnterButtonSound,
				SoundType.RightButtonSound
			});
			// Posted so the menu-displayed event is sent after initialization finishes, from the
			// message loop.
			this.m_Form.BeginInvoke(new VGAOpaqueMainDialogHelper.OnInvokeDelegate(this.OnMenuLoad));
		}

		protected void OnMenuLoad()
		{
			MainUIClass.theTestManager.SendEventMenuDisplayed(this);
		}

		public override void Dispose()
		{
			// The guard stops a second Dispose from lowering the menu level twice.
			if (this.m_isDisposed)
			{
				return;
			}
			VGAMainForm vGAMainForm = this.theMainForm;
			// A new delegate for the same method and target is equal to the one added in the
			// constructor, so this removes it from the chain.
			vGAMainForm.KeyDownActions = (KeyEventHandler)Delegate.Remove(vGAMainForm.KeyDownActions, new KeyEventHandler(this.OnKeyDown));
			if (this.m_menuItems != null)
			{
				for (int i = this.m_menuItems.Length - 1; i >= 0; i--)
				{
					this.m_FrameBox.Controls.Remove(this.m_menuItems[i]);
					this.m_menuItems[i].Dispose();
					this.m_menuItems[i] = null;
				}
				this.m_menuItems = null;
			}
			base.Dispose();
			// Lowered after base disposal; when nested dialogs have all closed, the desktop is
			// restored.
			theMainForm.m_iMenuLevel--;
			if (theMainForm.m_iMenuLevel == 0)
			{
				ShowDesktopIfFinished();
			}
			if (TouchStripperKeyboardShown)
			{
				BaseUIControlFactory.SetKeyboardToForeground();
				TouchStripperKeyboardShown = false;
			}
		}

		protected delegate void OnInvokeDelegate();
	}
}
