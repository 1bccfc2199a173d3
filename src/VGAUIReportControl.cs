namespace Brimeto.SCS900.UI.VGA
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using Notelib;

	using Brimeto.SCS900.Framework;
	using Brimeto.SCS900.Framework.Data;
	using Brimeto.SCS900.Resources;
	using Brimeto.SCS900.Testing.API;

	public class VGAUIReportControl : VGAUIBaseControl, IGCReportControl
	{
		#region implementation of IGCUIControl

		Point IGCUIControl.Location
		{
			get { return base.Location; }
			set { base.Location = value; }
		}
		Size IGCUIControl.Size
		{
			get { return base.Size; }
			set { base.Size = value; }
		}
		Rectangle IGCUIControl.Bounds
		{
			get { return base.Bounds; }
			set { base.Bounds = value; }
		}
		int IGCUIControl.Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}
		int IGCUIControl.Height
		{
			get { return base.Height; }
			set { base.Height = value; }
		}
		bool IGCUIControl.Visible
		{
			get { return base.Visible; }
			set { base.Visible = value; }
		}
		bool IGCUIControl.Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}
		bool IGCUIControl.Capture
		{
			get { return base.Capture; }
			set { base.Capture = value; }
		}
		bool IGCUIControl.TabStop
		{
			get { return base.TabStop; }
			set { base.TabStop = value; }
		}
		int IGCUIControl.TabIndex
		{
			get { return base.TabIndex; }
			set { base.TabIndex = value; }
		}

		Rectangle IGCUIControl.ClientRectangle { get { return ClientRectangle; } }

		event PaintEventHandler IGCUIControl.Paint
		{
			add { Paint += value; }
			remove { Paint -= value; }
		}
		event MouseEventHandler IGCUIControl.MouseMove
		{
			add { MouseMove += value; }
			remove { MouseMove -= value; }
		}
		event MouseEventHandler IGCUIControl.MouseDown
		{
			add { MouseDown += value; }
			remove { MouseDown -= value; }
		}
		event MouseEventHandler IGCUIControl.MouseUp
		{
			add { MouseUp += value; }
			remove { MouseUp -= value; }
		}
		event KeyEventHandler IGCUIControl.KeyDown
		{
			add { base.KeyDown += value; }
			remove { base.KeyDown -= value; }
		}
		event KeyEventHandler IGCUIControl.KeyUp
		{
			add { base.KeyUp += value; }
			remove { base.KeyUp -= value; }
		}

		#endregion

		private readonly List<ReportGroupItem> reportItems;

		private int ReportItemTopSpacing { get { return 0; } }
		private int ReportItemIndent { get { return 30; } }
		private int ListItemIndent { get { return 30; } }
		private int ListItemSize { get { return 150; } }
		private int ListItemSpacing { get { return 8; } }

		private Size desiredSize = Size.Empty;

		protected override string GetDefaultAutomationName()
		{
			return null;
		}

		public VGAUIReportControl()
		{
			InitializeComponent();

			this.reportItems = new List<ReportGroupItem>();
		}

		/// <summary>
		/// Add a report item
		/// </summary>
		/// <param name="reportItem">the report item to add</param>
		public void AddReportItem(ReportGroupItem reportItem)
		{
			this.reportItems.Add(reportItem);
		}

		/// <summary>
		/// Add a collection of report items
		/// </summary>
		/// <param name="reportItems">an IEnumerable of the report items to add</param>
		public void AddReportItems(IEnumerable<ReportGroupItem> reportItems)
		{
			this.reportItems.AddRange(reportItems);
		}

		/// <summary>
		/// Remove all the report items
		/// </summary>
		public void RemoveAllItems()
		{
			this.reportItems.Clear();
			while (this.Controls.Count > 0)
				this.Controls[0].Dispose(); // the link buttons of the items
		}

		public override void RefreshDisplay()
		{
			// clear out the total display data first so that we don't processes any fit-reports that are not in this list
			RemoveTextFitReports();

			// set this control to the desired size
			Width = MaximumSize.Width;
			this.desiredSize.Width = Width;

			// caculate the total number of pixels necessary to display report
			this.desiredSize.Height = CalcAllItemDisplayHeights(this.desiredSize.Width);
			Height = this.desiredSize.Height;
		}

		/// <summary>
		/// Calculate all items display heights
		/// </summary>
		/// <param name="maxWidth">the max width to display the items in</param>
		/// <returns>the total height of all items</returns>
		private int CalcAllItemDisplayHeights(int maxWidth)
		{
			// determine the largest size of the items
			int totalHeight = 0;
			for (int curItem = 0; curItem < this.reportItems.Count; ++curItem)
			{
				// caculate the display data for this item
				totalHeight = totalHeight + CalcItemDisplayData(this.reportItems[curItem], maxWidth, 0, totalHeight);

				// add a bit of extraspace if the display data occupied at least one row
				if (totalHeight > 0)
					totalHeight += ListItemSpacing;

				// if this is not the last element, add some extra space for separation from the one below it
				if (curItem != this.reportItems.Count)
					totalHeight += ReportItemTopSpacing;
			}

			// set the minimum of total height, 1 pixel
			totalHeight = Math.Max(1, totalHeight);

			return totalHeight;
		}

		/// <summary>
		/// Caculate the display data for the given Report Elemenet
		/// </summary>
		private int CalcItemDisplayData(ReportGroupItem item, int maxWidth, int indent, int top)
		{
			// determine the size of the name/value pair
			int bottom = CalcSingleRowItemSize(item, maxWidth, indent, true, top);

			// loop through all the report items in this one and caculate the size of this row
			foreach (ReportItem dataItem in item.GetReportItems())
			{
				ReportGroupItem groupItem = dataItem as ReportGroupItem;

				// if this is a group item
				if (groupItem != null)
				{
					// caculate the display data for this item
					bottom = bottom + ReportItemTopSpacing + CalcItemDisplayData(groupItem, maxWidth - ReportItemIndent, indent + 1, top + bottom);
				}
				else
				{
					bottom = bottom + ReportItemTopSpacing + CalcSingleRowItemSize(dataItem, maxWidth - ReportItemIndent, indent + 1, false, top + bottom);
				}
			}

			item.DisplayData = new ReportItemDisplayData(top, bottom);

			return bottom;
		}

		private int CalcSingleRowItemSize(ReportItem singleRowItem, int maxWidth, int indent, bool isGroupHeader, int top)
		{
			string itemLabel = string.Empty;

			if (singleRowItem.Name != null)
			{
				if (isGroupHeader && singleRowItem.Value == null)
				{
					itemLabel += singleRowItem.Name.ToString();
				}
				else
				{
					itemLabel += SCS900Strings.ValueLabelFormat(singleRowItem.Name).ToString();
				}
			}

			if (singleRowItem.Value != null)
			{
				if (itemLabel.Length > 0)
					itemLabel += StringLookup.Decrypt("", 61943);

				itemLabel += singleRowItem.Value.ToString();
			}

			Rectangle labelRect = new Rectangle(0, 0, maxWidth, 0);
			Size labelSize = Size.Empty;
			Font font = indent == 0 ? BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.ReportGroupHeader)
									: Font;

			labelSize = CFString.MeasureString(this, font, itemLabel, labelRect, true);

			if (top != -1)
				singleRowItem.DisplayData = new ReportItemDisplayData(top, labelSize.Height);

			return labelSize.Height;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			using (Brush backgroudBrush = new SolidBrush(BackColor))
				e.Graphics.FillRectangle(backgroudBrush, e.ClipRectangle);

			if (this.desiredSize.Height > 0) // Mono may paint while RefreshDisplay sizes the control, before the rows are measured
				DrawAllItems(e.Graphics, e.ClipRectangle.Top, e.ClipRectangle.Bottom);
			base.OnPaint(e);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			using (Brush backgroudBrush = new SolidBrush(BackColor))
				e.Graphics.FillRectangle(backgroudBrush, e.ClipRectangle);
		}

		#region text search

		/// <summary>
		/// Determines whether a particular item exists
		/// </summary>
		/// <param name="textInEnglish">the text in English that we are looking for</param>
		/// <param name="caseSensitive">search for the text ignoring case or not?</param>
		/// <returns>does the text exist or not?</returns>
		public override bool DoesTextExist(string textInEnglish, bool caseSensitive)
		{
			// are these actual items there
			for (int curItem = 0; curItem < this.reportItems.Count; ++curItem)
				if (ReportItemMatchesText(this.reportItems[curItem], textInEnglish, caseSensitive))
					return true;

			// check the base implementation
			return base.DoesTextExist(textInEnglish, caseSensitive);
		}

		/// <summary>
		/// Determines whether a report item and its sub items match a given string
		/// </summary>
		/// <param name="item">the item to check</param>
		/// <param name="text">the text that we are looking for</param>
		/// <param name="caseSensitive">does the search need to be case-sensitive?</param>
		/// <returns>does the report item match?</returns>
		private bool ReportItemMatchesText(ReportGroupItem item, string text, bool caseSensitive)
		{
			// if the name matches
			if (item.Name != null && String.Compare(item.Name.ToUSEnglish(), text, caseSensitive ? StringComparison.InvariantCulture : StringComparison.InvariantCultureIgnoreCase) == 0)
				return true;

			// if the value matches
			if (item.Value != null && String.Compare(item.Value.ToUSEnglish(), text, caseSensitive ? StringComparison.InvariantCulture : StringComparison.InvariantCultureIgnoreCase) == 0)
				return true;

			// check all the report items
			foreach (ReportItem reportItem in item.GetReportItems())
			{
				ReportGroupItem childGroup = reportItem as ReportGroupItem;

				// recurse through all the report items to see if you match
				if (childGroup != null)
				{
					if (ReportItemMatchesText(childGroup, text, caseSensitive))
						return true;

					continue;
				}

				// if the name of the npm field matches
				if (reportItem.Name != null && String.Compare(reportItem.Name.ToUSEnglish(), text, caseSensitive ? StringComparison.InvariantCulture : StringComparison.InvariantCultureIgnoreCase) == 0)
					return true;

				// if the value of the npm field matches
				if (reportItem.Value != null && String.Compare(reportItem.Value.ToUSEnglish(), text, caseSensitive ? StringComparison.InvariantCulture : StringComparison.InvariantCultureIgnoreCase) == 0)
					return true;
			}

			// no report item or sub item matched the text, return false.
			return false;
		}

		#endregion

		/// <summary>
		/// Draw all the items
		/// </summary>
		/// <param name="g">the graphics context to draw to</param>
		/// <param name="top">the top of the region to draw</param>
		/// <param name="bottom">the bottom of the region to draw</param>
		private void DrawAllItems(Graphics g, int top, int bottom)
		{
			int indent = 0;
			int curTop = 0;
			for (int curItem = 0; curItem < this.reportItems.Count; ++curItem)
			{
				// if we have gone past the bottom of the passed in rect, then we are done drawing
				if (curTop > bottom)
					return;

				int previousTop = curTop;

				// draw the item
				DrawItem(g, indent, ref curTop, this.reportItems[curItem], this.desiredSize.Width, 0, top, bottom);

				// add a bit of extraspace if the item occupied at least one row
				if (previousTop != curTop)
					curTop += ListItemSpacing;

				// if this is not the last element, add some extra space for separation from the one below it
				if (curItem != this.reportItems.Count)
					curTop += ReportItemTopSpacing;
			}
		}

		/// <summary>
		/// Helper function to measure a SmartButton
		/// Will return the height required to display the button
		/// </summary>
		/// <param name="button">the button to measure</param>
		/// <param name="text">the text to measure</param>
		/// <param name="graphics">graphics context</param>
		private int MeasureSmartButton(SmartButton button, string text, Graphics graphics)
		{
			int left = 0;
			int top =0;
			int width = Int32.MaxValue;
			int height = 0;
			Rectangle textBounds = new Rectangle(left, top, width, height);

			Size proposedSize = CFString.MeasureString(graphics, false, false, button.Font, text, textBounds, true);

			return proposedSize.Height + 2; // add a tad bit of margin
		}

		/// <summary>
		/// Draw the given item at the given location, recursing into its child items.
		/// </summary>
		/// <param name="graphics">the graphics context to draw to</param>
		/// <param name="indent">the value of the indent.</param>
		/// <param name="curY">the current Y coordinate, moved below what was drawn</param>
		/// <param name="item">the item to draw.</param>
		/// <param name="maxWidth">the maximum width (size) of the item.</param>
		/// <param name="depth">the current depth</param>
		/// <param name="toDrawFrom">the top of the region to draw from</param>
		/// <param name="toDrawTo">the bottom of the region to draw to.</param>
		private void DrawItem(Graphics graphics, int indent, ref int curY, ReportGroupItem item, int maxWidth, int depth, int toDrawFrom, int toDrawTo)
		{
			int startY = curY;

			// caculate the indent and the actual item
			DrawSingleRow(graphics, indent, ref curY, item, maxWidth, depth, true, toDrawFrom);

			// add the spacing on the child items, if they are forced to indent or this item drew a row
			if (item.ForceSubItemsIndent || startY != curY)
				indent = indent + ReportItemIndent;

			// keep track of how we need to move down the screen.
			foreach (ReportItem childItem in item.GetReportItems())
			{
				// or stop drawing if we are past the rect to draw to
				if (curY > toDrawTo)
					break;

				curY = curY + ReportItemTopSpacing;

				// if we have a child item
				ReportGroupItem childGroupItem = childItem as ReportGroupItem;
				ReportLinkItem childSmartButtonItem = childItem as ReportLinkItem;

				// if this is a group, then recursively call into this method
				if (childSmartButtonItem == null)
				{
					if (childGroupItem != null)
						DrawItem(graphics, indent, ref curY, childGroupItem, maxWidth, depth + 1, toDrawFrom, toDrawTo);
					else
						DrawSingleRow(graphics, indent, ref curY, childItem, maxWidth, depth + 1, false, toDrawFrom);
				}
				else
				{
					int actualY = curY;
					int left = DrawSingleRow(graphics, indent, ref curY, childItem, maxWidth, depth + 1, false, toDrawFrom);
					bool shown = false; foreach (Control c in Controls) shown |= c.Tag == childSmartButtonItem; if (shown) continue; // one button per link, not one more per paint

					// now add the smart button
					SmartButton smartButton = new SmartButton();
					smartButton.Left = left;
					smartButton.Top = actualY;
					smartButton.SmartText = childSmartButtonItem.Link;
					smartButton.Width = maxWidth - left;
					smartButton.Height = MeasureSmartButton(smartButton, childSmartButtonItem.Link.ToString(), graphics);
					smartButton.Click += childSmartButtonItem.Handler;
					smartButton.Tag = childSmartButtonItem;
					this.Controls.Add(smartButton);

					// disable to the button if the text is null or empty
					if (smartButton.Text == null || smartButton.Text.ToString().Length <= 0)
						smartButton.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Draws a report item
		/// </summary>
		/// <param name="graphics">the graphics context to draw to</param>
		/// <param name="indent">the size of the indent</param>
		/// <param name="curY">current draw point (top), moved below the row</param>
		/// <param name="reportItem">the report item to draw</param>
		/// <param name="maxWidth">the maximum width to draw the item from top left corner</param>
		/// <param name="depth">the depth of drawing, 0 to indent left, 1 to indent more</param>
		/// <param name="hadName">did this row have a name?</param>
		/// <param name="top">the top boundary to draw in.</param>
		/// <returns>the left hand side of drawing the next indent row</returns>
		private int DrawSingleRow(Graphics graphics, int indent, ref int curY, ReportItem reportItem, int maxWidth, int depth, bool hadName, int top)
		{
			ReportItemDisplayData data = (ReportItemDisplayData)reportItem.DisplayData;

			// perform an early abort if this item lies above the current draw point
			if ((data.Top + data.Height) < curY)
			{
				curY = curY + data.Height;
				return 0;
			}

			Font font = depth == 0 ? BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.ReportGroupHeader) : Font;
			NLSmartString nameLabelStr;

			if (reportItem.Name == null)
				nameLabelStr = null;
			else if (hadName && reportItem.Value == null)
				nameLabelStr = reportItem.Name;
			else if (!reportItem.ShowColon)
				nameLabelStr = reportItem.Name;
			else
				nameLabelStr = SCS900Strings.ValueLabelFormat(reportItem.Name);

			string nameLabel = nameLabelStr == null ? null : nameLabelStr.ToString();
			string valueLabel = reportItem.Value == null ? null : reportItem.Value.ToString();

			Size nameLabelSize = Size.Empty;
			if (nameLabelStr != null)
			{
				Rectangle nameLabelRect = new Rectangle(0, 0, maxWidth - indent, 0);
				nameLabelSize = CFString.MeasureString(graphics, false, false, font, nameLabel, nameLabelRect, true);
			}

			Size fieldValueSize = Size.Empty;
			if (reportItem.Value != null)
			{
				Rectangle fieldRect = new Rectangle(0, 0, maxWidth - indent, 0);
				fieldValueSize = CFString.MeasureString(graphics, false, false, font, valueLabel, fieldRect, true);
			}

			Brush blackBrush = BaseUIControlFactory.Instance.UISettings.BlackBrush;

			if (nameLabelStr != null)
			{
				RectangleF leftRectF = new RectangleF(indent, curY, maxWidth, nameLabelSize.Height);
				Rectangle leftRect = new Rectangle((int)leftRectF.X, (int)leftRectF.Y, (int)leftRectF.Width, (int)leftRectF.Height);

				// draw the string
				graphics.DrawString(nameLabel, font, blackBrush, leftRect);

				// report whether the text fits
				ReportTextFitAgainstFont(nameLabelStr, font, leftRect, nameLabelSize);
			}

			int rowHeight = CalcSingleRowItemSize(reportItem, maxWidth - indent, depth, hadName, -1);

			// determine where the field value goes, below the name if the row does not fit on one line
			int fieldValueTop = curY;
			if (nameLabelSize.Height < rowHeight)
			{
				fieldValueTop += nameLabelSize.Height + ReportItemTopSpacing;
			}
			// since the text is the same font, we can use the height for each of the elements
			// in the list, Font.Size doesn't work for diffrent point sizes unfortunatly.
			else if (nameLabelSize.Height != 0 && fieldValueSize.Height != 0)
			{
				// we are goin to draw the descender issues next to the field value
				if (nameLabelSize.Height > fieldValueSize.Height)
					fieldValueTop += fieldValueSize.Height;
			}

			// draw the field value if we have one.
			int fieldValueLeft = 0;
			if (reportItem.Value != null)
			{
				RectangleF fieldValueRF = new RectangleF(maxWidth-fieldValueSize.Width+1, fieldValueTop, fieldValueSize.Width+1,
					fieldValueSize.Height);
				Rectangle fieldValueRect = new Rectangle((int)fieldValueRF.X, (int)fieldValueRF.Y, (int)fieldValueRF.Width, (int)fieldValueRF.Height);

				if (reportItem.Highlight)
				graphics.DrawString(valueLabel, Font,
					BaseUIControlFactory.Instance.UISettings.RedBrush, fieldValueRect);
				else
				graphics.DrawString(valueLabel, Font,
					blackBrush, fieldValueRect);

				// report whether the text fits
				ReportTextFitAgainstFont(reportItem.Value, font, fieldValueRect, fieldValueSize);

				fieldValueLeft = fieldValueRect.Left;
			}

			curY = curY + rowHeight;

			// return the next indent left.
			return fieldValueLeft;
		}

		/// <summary>
		/// Overridden to include recursion into the report items.
		/// </summary>
		/// <param name="id">the id to look for</param>
		/// <returns>the matching report item references</returns>
		public override IEnumerable<ITestElementReference> FindMatchingControls(string id)
		{
			foreach (ReportGroupItem groupItem in this.reportItems)
			{
				foreach (ITestElementReference control in FindMatchingReportItems(groupItem, string.Empty, id))
					yield return control;
			}
		}

		private IEnumerable<ITestElementReference> FindMatchingReportItems(ReportItem item, string namePrefix, string id)
		{
			ReportGroupItem groupItem = item as ReportGroupItem;
			string fullItemName = item.Name == null ? namePrefix : namePrefix + item.Name.ToUSEnglish();

			if (groupItem != null)
			{
				foreach (ReportItem childItem in groupItem.GetReportItems())
				{
					string childNamePrefix = item.Name == null ? fullItemName : fullItemName + ".";
					foreach (ITestElementReference control in FindMatchingReportItems(childItem, childNamePrefix, id))
						yield return control;
				}
			}
			else if (String.Compare(id, fullItemName, true) == 0 && item.Value != null)
			{
				yield return TestElementReference.Create(this, id, item.Value.ToUSEnglish());
			}
		}

		public override string AutomationGetItemValue(TestElementReference reference)
		{
			return (string)reference.ReferenceData;
		}

		/// <summary>
		/// Handles the Disposed event of the VGAUIReportControl control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnVGAUIReportControlDisposed(object sender, EventArgs e)
		{
			// do nothing.
		}

		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing">Whether this processing was requested a by user or by the system</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}

		private IContainer components;

		/// <summary>
		/// Required method for designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// VGAUIReportControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = GUISettings.ControlBackgroundColor;
			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ForeColor = System.Drawing.SystemColors.ActiveBorder;
			this.FontSizeSetting = GUISettings.FontRole.Report;
			this.Name = "VGAUIReportControl";
			this.Size = new System.Drawing.Size(253, 266);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// A display data instance
		/// </summary>
		public class ReportItemDisplayData
		{
			/// <summary>
			/// Where the item was drawn
			/// </summary>
			public readonly int Top;

			/// <summary>
			/// How high the item was drawn
			/// </summary>
			public readonly int Height;

			/// <summary>
			/// Create an instance of this class
			/// </summary>
			public ReportItemDisplayData(int top, int height)
			{
				Top = top;
				Height = height;
			}
		}
	}
}
