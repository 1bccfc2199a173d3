/*
 * Shows one VGAScrollingTopbarItem as a control, reading text, size, back colour, image and
 * clickability live from that item rather than keeping copies. Language changes and font changes
 * both clear the item's cached text size so the next TextSize read measures again; both
 * subscriptions are taken in the constructor and dropped in Dispose. Background flashing is timed
 * by two static fields shared by every instance. The testing members let automation find the
 * control by the item's button event id or by a text prefix, read the text after that prefix,
 * trigger the item's click, and query Enabled or Visible.
 */
using System;
using System.Collections.Generic;
using Brimeto.SCS900.Testing.API;
using Brimeto.Notelib;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace Brimeto.SCS900.UI.VGA
{
    public class VGAScrollingTopbarItemControl : VGAUIBaseControl, IGCUIControl, ITestableElement, IScrollingTopbarItemControl
    {
        /// <summary>
        /// Static, so all flashing items toggle together on one shared half-second clock.
        /// </summary>
        public static int TimeOfLastTopbarFlashChange = 0;
        public static bool ShowBackgroundFlashed = false;

        private VGAScrollingTopbarItem _item;

        public VGAScrollingTopbarItem DataItem
        {
            get { return _item; }
            private set { _item = value; }
        }

        #region IScrollingTopbarItemControl Members

        IScrollingTopbarItem IScrollingTopbarItemControl.DataItem
        {
            get { return this.DataItem; }
        }

        #endregion

        public NLSmartBitmap Image
        {
            get { return this.DataItem.Image; }
        }

		protected override string GetDefaultAutomationName()
		{
			return null;
		}


		public VGAScrollingTopbarItemControl( VGAScrollingTopbarItem dataItem )
        {
            DataItem = dataItem;
            MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 += this.handleActiveLanguageChangedPass1;

            this.IsFlashed = false;
            BaseUIControlFactory.Instance.UISettings.FontsChanged += handleActiveLanguageChangedPass1;

            // Seeds the base control's text and colour once; later reads go through the overrides
            // below, which ask the item directly.
            base.Text = DataItem.Text;
            base.BackColor = DataItem.BackColor;

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                BaseUIControlFactory.Instance.UISettings.FontsChanged -= handleActiveLanguageChangedPass1;
                MainUIClass.theLanguageController.ActiveDisplayLanguageChangedPass1 -= this.handleActiveLanguageChangedPass1;

            }

            base.Dispose(disposing);
        }

        private void handleActiveLanguageChangedPass1(object sender, ILanguageChangedArgs e)
        {
            // Only invalidates the cached size; the item measures again with the current font on
            // the next TextSize read.
            DataItem.ResetTextSize();

        }

        public override NLSmartString Text
        {
            get
            {
                return this.DataItem.Text;
            }
        }

        public new Size TextSize
        {
            get { return this.DataItem.TextSize; }
        }

        public override Color BackColor
        {
            get
            {
                // Mono reads BackColor while the base constructor creates the handle (before DataItem is set).
                return DataItem != null ? DataItem.BackColor : base.BackColor;
            }
        }

        public bool IsClickable
        {
            get
            {
                return this.DataItem.IsClickable;
            }
        }

        public bool ShowBackgroundAsFlashed
        {
            get
            {
				// Items without FlashBg never flash and leave the shared clock untouched.
				if ( !DataItem.FlashBg )
				{
					return false;
				}


                // The state only toggles when this getter is read, so the blink rate depends on
                // how often it is read; from last 1000 and now 1600 the gap of 600 exceeds 500, so
                // the flag flips and last becomes 1600.
                int now = Environment.TickCount;

				// TickCount wraps to negative after about 24.9 days; the greater-than test resets
				// the clock in that case instead of waiting for the gap to turn positive.
				if ( TimeOfLastTopbarFlashChange > now || now - TimeOfLastTopbarFlashChange > 500 )
				{
					TimeOfLastTopbarFlashChange = now;
					ShowBackgroundFlashed = !ShowBackgroundFlashed;
				}

                return VGAScrollingTopbarItemControl.ShowBackgroundFlashed;
            }
        }

        internal void InvokeDataItemClick(IGCUIControl eventInvokerControl)
        {
			// Handlers are queued through the control passed in, not through this one.
			DataItem.BeginInvokeClick( eventInvokerControl );
        }

        #region Testing Support

        private bool isFlashed = false;
        internal bool IsFlashed
        {
            get
            {
                return isFlashed;
            }
            set
            {
                isFlashed = value;
            }
        }

        public override string AutomationGetItemValue(TestElementReference reference)
        {
            // References that carry item data come from the button-id match in
            // FindMatchingControls and have no text value.
            if (reference.ReferenceData != null)
            {
                return null;
            }

            // Skips the id and the one character after it, then trims leading whitespace: for a
            // 4-character id, reading starts at index 5. Text shorter than the id plus one makes
            // Substring throw.
            return Text.ToUSEnglish().Substring(reference.Id.Length + 1).TrimStart(new char[] { });
        }

        public override bool AutomationClickButton(TestElementReference reference, int itemNo)
        {
            // The item number is ignored, and true is returned even when the item has no click
            // handlers, in which case nothing runs.
            InvokeDataItemClick(BaseUIControlFactory.Instance.GetMainForm());
            return true;
        }

        public override IEnumerable<ITestElementReference> FindMatchingControls(string id)
        {
            // Can yield two references for the same id: one carrying the item when the button id
            // matches, and one without data when the English text starts with the id plus a fixed
            // suffix, compared ignoring case.
            if (TestElementReference.IsMatch(id, new string[] { DataItem.ButtonEventId }))
            {
                yield return TestElementReference.Create(this, id, DataItem);
            }

            if (Text.ToUSEnglish().StartsWith(id + StringLookup.Decrypt("", 59494), StringComparison.InvariantCultureIgnoreCase))
            {
                yield return TestElementReference.Create(this, id);
            }
        }

        public override bool AutomationGetControlProperty(TestElementReference reference, UIControlProperty property,
            int itemNo, out object value)
        {
            // only testing a reference to myself
            object theItem = reference.ReferenceData;
            // Only references created with this control's own item are answered; any other
            // reference yields false with a null value.
            if (theItem != (object)DataItem)
            {
                value = null;
                return false;
            }

            switch (property)
            {
                case UIControlProperty.Enabled:
                    value = base.Enabled;
                    return true;
                case UIControlProperty.Visible:
                    value = base.Visible;
                    return true;
                // Only Enabled and Visible are supported; any other property throws.
                default:
                    throw new ArgumentOutOfRangeException("property");
            }
        }

        public override void GetDisplayedButtonIds(List<string> buttonIds)
        {
            // The item's id is listed first and only when non-empty, then the base class appends
            // its ids.
            if (!string.IsNullOrEmpty(DataItem.ButtonEventId))
            {
                buttonIds.Add(DataItem.ButtonEventId);
            }
            base.GetDisplayedButtonIds(buttonIds);
        }

        #endregion

        #region IGCUIControl Implementation (to avoid ambiguous names)

        /// <summary>
        /// Each member forwards to the inherited control member of the same name, so callers
        /// through the interface read and change the real control state.
        /// </summary>
        Point IGCUIControl.Location { get { return this.Location; } set { this.Location = value; } }
        Size IGCUIControl.Size { get { return this.Size; } set { this.Size = value; } }
        Rectangle IGCUIControl.Bounds { get { return this.Bounds; } set { this.Bounds = value; } }
        int IGCUIControl.Width { get { return Width; } set { Width = value; } }
        int IGCUIControl.Height { get { return Height; } set { Height = value; } }
        bool IGCUIControl.Visible { get { return Visible; } set { Visible = value; } }
        bool IGCUIControl.Enabled { get { return Enabled; } set { Enabled = value; } }
        bool IGCUIControl.Capture { get { return Capture; } set { Capture = value; } }
        bool IGCUIControl.TabStop { get { return TabStop; } set { TabStop = value; } }
        int IGCUIControl.TabIndex { get { return TabIndex; } set { TabIndex = value; } }
        Rectangle IGCUIControl.ClientRectangle { get { return this.ClientRectangle; } }
        event PaintEventHandler IGCUIControl.Paint { add { Paint += value; } remove { Paint -= value; } }
        event MouseEventHandler IGCUIControl.MouseMove { add { MouseMove += value; } remove { MouseMove -= value; } }
        event MouseEventHandler IGCUIControl.MouseDown { add { MouseDown += value; } remove { MouseDown -= value; } }
        event MouseEventHandler IGCUIControl.MouseUp { add { MouseUp += value; } remove { MouseUp -= value; } }
        event KeyEventHandler IGCUIControl.KeyDown { add { KeyDown += value; } remove { KeyDown -= value; } }
        event KeyEventHandler IGCUIControl.KeyUp { add { KeyUp += value; } remove { KeyUp -= value; } }
        #endregion
    }
}
