/*
 * Places a native on-screen keyboard over a stack of WinForms forms, and the form on top owns the
 * keyboard. Attach creates the keyboard for a first form and positions it. PushForm and PopForm
 * add and drop forms and hand ownership to whichever form is then on top, and a form that closes
 * removes itself through its Closing handler. Subclasses change only the panel size and its
 * position, and ApplyScreenMetrics runs inside Attach before the bounds are sent. A suspended flag
 * set by SetToBackground blocks Show until SetToForeground clears it and shows the last keyboard
 * type again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Brimeto.Notelib;
using Brimeto.SCS900.UI.VGA;

class KeyboardFormHost : SettingsGroupBase, IKeyboardHost {
protected int leftPosition;
protected int topPosition;



    /// <summary>
    /// Stack of forms using the keyboard; the last entry is the current owner.
    /// </summary>
    private List<Form> forms = new List<Form>(10);
    private bool visible = false;
    /// <summary>
    /// Last type shown, which SetToForeground uses again when it resumes.
    /// </summary>
    private KeyboardType keyboardType;
    private bool suspended = false;
    private static int bottomOffset = 102;
    private static int leftOffset = 10;
    protected virtual int PanelWidth
    {
        get
        {
            return 459;
        }
    }

    protected virtual int PanelHeight
    {
        get
        {
            return 192;
        }
    }

    public virtual int ReservedWidth
    {
        get
        {
            return 0;
        }
    }

    public virtual int ContentHeight
    {
        get
        {
            return PanelHeight;
        }
    }

    public virtual int VisibleWidth
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// A bottom-docked panel reports its height only while shown, so layout can reclaim the space
    /// when it is hidden; ReservedWidth and VisibleWidth stay 0 here.
    /// </summary>
    public virtual int VisibleHeight
    {
        get
        {
            return visible ? PanelHeight : 0;
        }
    }

    public int KeyboardTop
    {
        get
        {
            return topPosition;
        }
    }

    public bool IsVisible
    {
        get
        {
            return visible;
        }
    }

    public bool IsEnabled
    {
        get
        {
            return true;
        }
    }

    public virtual void ApplyScreenMetrics(BitmapCache metrics)
    {
    }

    /// <summary>
    /// The default top sits PanelHeight plus 102 above the form's bottom edge, so a bottom of 600
    /// with the base 192 panel gives 306. ApplyScreenMetrics runs next, so a subclass can replace
    /// this position before SetBounds uses it.
    /// </summary>
    public virtual void Attach(KeyboardType type, BitmapCache metrics, Form form)
    {
        form.Closing += new CancelEventHandler(OnFormClosing);
            forms.Add(form);
            KeyboardNative.Create((int)type, form.Handle, BaseUIControlFactory.WidthScalar, BaseUIControlFactory.HeightScalar, BaseUIControlFactory.Portrait);

            Brimeto.Notelib.NLWinAPI.RECT rect = new NLWinAPI.RECT();

            NLWinAPI.GetWindowRect(form.Handle, ref rect);
            leftPosition = leftOffset;
            topPosition = rect.bottom - (PanelHeight + bottomOffset);
            ApplyScreenMetrics(metrics);

            visible = true;
            KeyboardNative.SetBounds(leftPosition, topPosition, PanelWidth, PanelHeight);
            KeyboardNative.Show((int)type);
            keyboardType = type;
    }

    private void OnFormClosing(object sender, CancelEventArgs args)
    {
        Form form = (Form)sender;
        RemoveForm(form);
    }

    public void Hide()
    {
        visible = false;
        KeyboardNative.Hide();
    }

    /// <summary>
    /// While suspended this returns without touching visibility or the native keyboard, so
    /// SetToForeground must show it again later.
    /// </summary>
    public void Show(KeyboardType type)
    {
        if (suspended)
        {
            return;
        }
        else
        {
            visible = true;
        }

            KeyboardNative.Show((int)type);
            keyboardType = type;
    }

    public virtual void PushForm(KeyboardType type, Form form)
    {
        // The form is still pushed while suspended, even though the Show call at the end then does
        // nothing.
        forms.Add(form);
        form.Closing += new CancelEventHandler(OnFormClosing);
        KeyboardNative.SetOwner(form.Handle);
        Show(type);
    }

    /// <summary>
    /// While suspended this only hides the keyboard and leaves the stack intact, which
    /// SetToBackground relies on.
    /// </summary>
    public void PopForm()
    {
        if (suspended)
        {
            Hide();
            return;
        }

        if (forms.Count == 0)
        {
            return;
        }

        Hide();
        RemoveForm(forms[forms.Count - 1]);
    }

    private void RemoveForm(Form form)
    {
        // Checked before Remove, because afterwards the list can no longer tell whether this form
        // owned the keyboard.
        bool isTopForm = forms.Count > 0 && forms[forms.Count - 1] == form;
        forms.Remove(form);
        // A new delegate over the same method and target compares equal, so this detaches the
        // handler added in Attach or PushForm.
        form.Closing -= new CancelEventHandler(OnFormClosing);

        // Closing a form lower in the stack leaves the current owner unchanged.
        if (!isTopForm)
        {
            return;
        }

        if (forms.Count == 0)
        {
            visible = false;
            KeyboardNative.SetOwner(IntPtr.Zero);
            return;
        }
        KeyboardNative.SetOwner(forms[forms.Count - 1].Handle);
    }

    /// <summary>
    /// Does nothing when the stack is empty; unlike Show, it ignores the suspended flag.
    /// </summary>
    public virtual void Open(KeyboardType type)
    {
        if (forms.Count == 0)
        {
            return;
        }

        visible = true;
        KeyboardNative.Show((int)type);
        keyboardType = type;
    }

    public bool IsCapsKeyOn()
    {
        return KeyboardNative.IsCapsOn();
    }

    public virtual void ToggleCapsKey()
    {
            KeyboardNative.ToggleCaps();
    }

    /// <summary>
    /// Hides the keyboard but keeps every form, so SetToForeground can restore the same owner.
    /// </summary>
    public void SetToBackground()
    {
        suspended = true;
        PopForm();
    }

    public void SetToForeground()
    {
        suspended = false;
        Show(keyboardType);
    }
}
