/*
 * Holds the data behind one scrolling top-bar entry: smart text, background colour, an image
 * paired with a button event id, a flash flag and click handlers. The Text, BackColor and SetImage
 * setters raise OnTextChange, BackColorChanged and ImageChange so an owning control can react.
 * TextSize is measured lazily and cached until ResetTextSize clears it, which the Text setter does
 * on every real change. Click handlers sit in a private delegate so IsClickable can test for
 * subscribers and BeginInvokeClick can queue them on a control.
 */
using System;
using Brimeto.Notelib;
using System.Drawing;

namespace Brimeto.SCS900.UI.VGA
{
    public class VGAScrollingTopbarItem : IScrollingTopbarItem
    {
        #region Properties

        private NLSmartString _text = NLSmartString.Empty;

        public NLSmartString Text
        {
            get
            {
                return _text;
            }
            set
            {
                // Equal text returns early, so the cached size stays valid and no OnTextChange is
                // raised.
                if (value.Equals(_text))
                {
                    return;
                }

                NLSmartString oldValue = _text;

                _text = value;
                ResetTextSize();

                if (OnTextChange != null)
                {
                    OnTextChange.Invoke(this, new TextChangeEventAgrs(oldValue, value));
                }
            }
        }

        private Size _TextSize = Size.Empty;
        public Size TextSize
        {
            get
            {
                // Size.Empty means not yet measured, so a text that measures to zero by zero is
                // measured again on each read.
                if (_TextSize != Size.Empty)
                {
                    return _TextSize;
                }

                Font font = BaseUIControlFactory.Instance.UISettings.GetCachedFont(GUISettings.FontRole.Body);
                SizeF theSizeF = BaseUIControlFactory.Instance.ControlGraphics.MeasureString(Text.ToString(), font);
                // Width is rounded up and height truncated: a measured 37.2 by 14.6 becomes 38 by
                // 14.
                _TextSize = new Size((int)Math.Ceiling(theSizeF.Width), (int)theSizeF.Height);
                return _TextSize;
            }
        }

        internal void ResetTextSize()
        {
            _TextSize = Size.Empty;
        }

        private Color backColor = Color.Transparent;
        public Color BackColor
        {
            get
            {
                return backColor;
            }
            set
            {
                // An unchanged colour raises no BackColorChanged.
                if (backColor == value)
                {
                    return;
                }

                backColor = value;

                if (BackColorChanged != null)
                {
                    BackColorChanged(this, new EventArgs());
                }
            }
        }

        private EventHandler ClickEvent;
        public bool IsClickable
        {
            get
            {
                return ClickEvent != null;

            }
        }

        public string ButtonEventId;
        #endregion Properties
        #region Events
        public event EventHandler Click
        {
            add
            {
                ClickEvent += value;
            }
            remove
            {
                ClickEvent -= value;
            }
        }

        #endregion Events

        internal event TextChangedDelegate OnTextChange;

        internal event EventHandler BackColorChanged;

        internal event EventHandler ImageChange;

        public void SetImage(NLSmartBitmap image, string buttonEventId)
        {
            // Both the image and the id are set before ImageChange fires, so listeners see them
            // together.
            Image = image;
            ButtonEventId = buttonEventId;
            if (ImageChange != null)
            {
                ImageChange(this, EventArgs.Empty);
            }
        }


        private NLSmartBitmap _image;

        public NLSmartBitmap Image
        {
            get
            {
                return _image;
            }
            private set
            {
                _image = value;
            }
        }

        private bool _flashBg = false;

        public bool FlashBg
        {
            get { return _flashBg; }
            set { _flashBg = value; }
        }


        internal void BeginInvokeClick(IGCUIControl control)
        {
            // With no subscribers nothing is queued; otherwise the combined delegate is handed to
            // the given control's BeginInvoke.
            if (ClickEvent != null)
            {
                control.BeginInvoke(ClickEvent);
            }
        }
    }
}
