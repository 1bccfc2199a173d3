/*
 * Collects menu items and shows them as a modal dialog whose choices are laid out by a helper
 * object, then reports which item was picked. Callers add items with AddChoice and may set a title
 * with SetTitle and toggle ShowCloseButton, then call ShowDialog(Form) and read ChoiceIndex
 * afterwards. ChoiceIndex is only updated when the dialog closes with OK, so otherwise it keeps -1
 * or the value from an earlier showing. While shown, the dialog is pushed onto the factory's
 * active-form stack and popped once it closes. The remaining members forward the IGCDialog and
 * IGCUIControl interface members to the Form's own properties and events.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Brimeto.Notelib;
using Microsoft.WindowsCE.Forms;

namespace Brimeto.SCS900.UI.VGA
{
	/// <summary>
	/// Summary description for VGASimpleMenuDialog.
	/// </summary>
	public class VGASimpleMenuDialog : VGABaseDialog, IGCSimpleMenuDialog
	{
		private System.ComponentModel.IContainer components;

		// A list of buttons.
		List<IGCMenuItem> m_MenuItems = new List<IGCMenuItem>(20);
			
		// The index of the selected button. 
		// Negative number means that none of the buttons was selected.
		int m_ButtonIndex = -1;

		bool m_ShowCloseButton = false;

		NLSmartString m_DlgBoxText = NLSmartString.Empty;

		public VGASimpleMenuDialog()
		{
			// The close button is on by default; this value is handed to the helper when
			// ShowDialog runs.
			ShowCloseButton = true;
			InitializeComponents();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponents()
		{
			this.SuspendLayout();
			// With Dpi scaling, the layout is scaled by the device DPI divided by this 192 DPI
			// design base.
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			// This full-screen size is only a starting value; ShowDialog resizes the dialog to the
			// parent's client size.
			this.ClientSize = new System.Drawing.Size(BaseUIControlFactory.ScreenWidth, BaseUIControlFactory.ScreenHeight);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = StringLookup.Decrypt("", 61154);
			this.WindowState = System.Windows.Forms.FormWindowState.Normal;
			this.AutoScroll = false;
			this.BackColor = System.Drawing.Color.White;
			this.ControlBox = false;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The title is used as the dialog name and, when it is not empty, is also given to the
		/// helper as its text.
		/// </summary>
		public void SetTitle(NLSmartString strTitle)
		{
			m_DlgBoxText = strTitle;
		}

		protected override string GetDialogID()
		{
			return "VGASimpleMenuDialog";
		}

		protected override NLSmartString GetDialogName()
		{
			return m_DlgBoxText;
		}

		public bool ShowCloseButton
		{
			get { return m_ShowCloseButton; }
			set { m_ShowCloseButton = value; }
		}


		/// <summary>
		// Sets up a button and adds it to the list.
		///</summary>
		public int AddChoice(IGCMenuItem choice)
		{
			// Returns the item's zero-based position in the list, so items added in order get 0,
			// 1, 2 and so on.
			m_MenuItems.Add(choice);
			return (m_MenuItems.Count - 1);
		}

		/// <summary>
		/// Get the index of the button presed.
		/// </summary>
		public int ChoiceIndex{ get { return m_ButtonIndex; }}

		public override DialogResult ShowDialog(Form parentForm)
		{
			// Keep a refernce to the form
			BaseUIControlFactory.Instance.PushActiveForm(this);

			// Size the dialog box like the parent form and align it with its upper left corner
			this.ClientSize = parentForm.ClientSize;
			this.Location = new Point(0,0);
			// The helper gets an array copy of the current items, and MainMenuItemsPerRow chooses
			// the row width from the item count, so items added after this point are not shown.
			DialogResult result;

			using  (VGAOpaqueSimpleMenuDialogHelper mbh = new VGAOpaqueSimpleMenuDialogHelper(this, m_MenuItems.ToArray(), parentForm, ShowCloseButton, 
				m_DlgBoxText, BaseUIControlFactory.MainMenuItemsPerRow(m_MenuItems.ToArray().Length))) 
			{
				// Both branches show the dialog the same way; a non-empty title only adds the step
				// of setting the helper's text first.
				if (!m_DlgBoxText.IsEmpty())
				{
					mbh.Text = m_DlgBoxText;
					result = base.ShowDialog();
				}
				else
				{
					result = base.ShowDialog();				
				}

				if (result == DialogResult.OK)
				{
					// The selection is read while the helper is still alive inside the using
					// block.
					m_ButtonIndex = mbh.m_SelectedIndex;
				}		
			}

			// This matches the push at the start of the method, so the stack is back to its
			// earlier state after the dialog closes.
			BaseUIControlFactory.Instance.PopActiveForm();
			return result;
		}

		protected override bool ShouldSendDialogDisplayedEvent
		{
			get { return false; }
		}

		/// <summary>
		/// This and the explicit interface members below forward to the Form members of the same
		/// name, so code using the interfaces sees the same state.
		/// </summary>
		System.Windows.Forms.DialogResult IGCDialog.DialogResult
		{
			get
			{
				return this.DialogResult;
			}
			set
			{
				this.DialogResult = value;
			}

		}


		Point IGCUIControl.Location
		{
			get
			{
				return this.Location;
			}
			set
			{
				this.Location = value;
			}
		}

		/// <summary>
		/// Handlers are attached straight to the base Control events, so interface and direct
		/// subscribers share one invocation list.
		/// </summary>
		event PaintEventHandler IGCUIControl.Paint
		{
			add{ base.Paint += value; }
			remove{ base.Paint	-= value;}
		}

		event MouseEventHandler IGCUIControl.MouseMove
		{
			add{ base.MouseMove += value; }
			remove{ base.MouseMove	-= value;}
		}

		event MouseEventHandler IGCUIControl.MouseDown
		{
			add{ base.MouseDown += value; }
			remove{ base.MouseDown	-= value;}
		}

		event MouseEventHandler IGCUIControl.MouseUp
		{
			add{ base.MouseUp += value; }
			remove{ base.MouseUp	-= value;}
		}

		event KeyEventHandler IGCUIControl.KeyDown
		{
			add{ base.KeyDown += value; }
			remove{ base.KeyDown	-= value;}
		}

		event KeyEventHandler IGCUIControl.KeyUp
		{
			add{ base.KeyUp += value; }
			remove{ base.KeyUp	-= value;}
		}

		Size IGCUIControl.Size
		{
			get
			{
				return this.Size;
			}
			set
			{
				this.Size = value;
			}
		}

		Rectangle IGCUIControl.Bounds
		{
			get
			{
				return this.Bounds;
			}
			set
			{
				this.Bounds = value;
			}
		}

		int IGCUIControl.Width
		{
			get
			{
				return this.Width;
			}
			set
			{
				this.Width = value;
			}
		}

		int IGCUIControl.Height
		{
			get
			{
				return this.Height;
			}
			set
			{
				this.Height = value;
			}
		}

		bool IGCUIControl.Visible
		{
			get
			{
				return this.Visible;
			}
			set
			{
				this.Visible = value;
			}
		}

		bool IGCUIControl.Enabled
		{
			get
			{
				return this.Enabled;
			}
			set
			{
				this.Enabled = value;
			}
		}

		bool IGCUIControl.Capture
		{
			get
			{
				return this.Capture;
			}
			set
			{
				this.Capture = value;
			}
		}

		bool IGCUIControl.TabStop
		{
			get
			{
				return this.TabStop;
			}
			set
			{
				this.TabStop = value;
			}
		}

		int IGCUIControl.TabIndex
		{
			get
			{
				return this.TabIndex;
			}
			set
			{
				this.TabIndex = value;
			}
		}

		Rectangle IGCUIControl.ClientRectangle
		{
			get
			{
				return this.ClientRectangle;
			}
		}
	}
}
