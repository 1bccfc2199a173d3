// Stand-in for the host's IGCUIControl contract (Brimeto.SCS900.UI, outside this repository):
// the interface every control, form and dialog of the UI layer offers to the host.
// Plain contract: the members are those the library implements explicitly or calls through it.
using System;
using System.Drawing;
using System.Windows.Forms;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.UI
{
    /// <summary>A control, form or dialog as the host sees it.</summary>
    public interface IGCUIControl : IDisposable
    {
        Point Location { get; set; }
        Size Size { get; set; }
        Rectangle Bounds { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        bool Visible { get; set; }
        bool Enabled { get; set; }
        bool Capture { get; set; }
        bool TabStop { get; set; }
        int TabIndex { get; set; }
        Rectangle ClientRectangle { get; }

        event PaintEventHandler Paint;
        event MouseEventHandler MouseMove;
        event MouseEventHandler MouseDown;
        event MouseEventHandler MouseUp;
        event KeyEventHandler KeyDown;
        event KeyEventHandler KeyUp;

        IAsyncResult BeginInvoke(Delegate method);
        IAsyncResult BeginInvoke(Delegate method, object[] args);
        object Invoke(Delegate method);
        object Invoke(Delegate method, object[] args);
        Point PointToClient(Point p);
        Point PointToScreen(Point p);
        bool Focus();
        void BringToFront();
        void SendToBack();
        void Invalidate(Rectangle rc);
        void Update();

        bool VisibleInLayout { get; set; }
        bool VisibleInLayoutButHide { get; set; }
        int AutoWidth { get; set; }
        Size MaximumSize { get; set; }
        void AddToParentControl(IGCUIControl parentControl, Control.ControlCollection controls);
        void AddToParentControlBefore(IGCUIControl parentControl, Control.ControlCollection controls, IGCUIControl existingControl);
        void AddToParentControlAfter(IGCUIControl parentControl, Control.ControlCollection controls, IGCUIControl existingControl);
        void RemoveFromParentControl(IGCUIControl parentControl, Control.ControlCollection controls);
        void RefreshDisplay();
    }

    /// <summary>A control that lives on a form of the UI layer.</summary>
    public interface IGCUIFormControl : IGCUIControl, ITestableControl, ITestableElement
    {
    }

    /// <summary>The main (container) control kind of the UI layer.</summary>
    public interface IGCMainControl : IGCUIControl
    {
        int MarginRow { get; set; }
        bool ShouldGetFocusAfterValidatingData { get; }
        bool ShouldHaveFocusWhenCancelling { get; }
        bool ShouldShowKeyboardWhenInFocus { get; }
        event UserInputProcessEventHandler UserInputProcessHandler;
        void HandleKeyDown(KeyEventArgs e);
        void HandleKeyUp(KeyEventArgs e);
        void SetCustomHeight(int iHeight);
        void ResetCustomHeight();
    }
}
