// Stands in for the host application's services (Brimeto.SCS900.Framework.Application): the
// IApplication the library is handed in MainUIClass.Initialize / BaseUIControlFactory.Init, and its
// message window.
// StandInApplication is a plain stand-in for the host program: it holds the values a host would
// give (paths, version, installed options, main form) and a message window that is a real hidden
// WinForms control routing its messages to the handler it is given.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Brimeto.Notelib;
using Brimeto.SCS900.Framework.Sounds;
using Brimeto.SCS900.UI;

namespace Brimeto.SCS900.Framework.Application
{
    /// <summary>The host application as the UI layer sees it.</summary>
    public interface IApplication
    {
        bool IsOptionInstalled(string optionKey);
        string PlatformInternalName { get; }
        bool Emulated { get; }
        bool IsWVGAUIMode { get; }
        ISoundManager SoundManager { get; }
        ILanguageController LanguageController { get; }
        Version ProgramVersion { get; }
        /// <summary>The program's folder, ending in a path separator.</summary>
        string ProgramPath { get; }
        NLSmartString SplashScreenCopyrightNotice { get; }
        object MainForm { get; }
        IGCUIFactory UIFactory { get; }
        IMessageWindow CreateMessageWindow(Func<MessageWindowMessage, bool> handler);
    }

    /// <summary>A window message handed to a message window's handler.</summary>
    public class MessageWindowMessage
    {
        public MessageWindowMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            HWnd = hWnd;
            Msg = msg;
            WParam = wParam;
            LParam = lParam;
        }

        public IntPtr HWnd { get; private set; }
        public int Msg { get; private set; }
        public IntPtr WParam { get; private set; }
        public IntPtr LParam { get; private set; }
    }

    /// <summary>A hidden window whose messages go to a handler.</summary>
    public interface IMessageWindow : IDisposable
    {
        IntPtr Handle { get; }
    }

    /// <summary>A real hidden window (a control that is never shown) that hands each message to a
    /// handler first. A Control rather than a bare NativeWindow: Mono cannot destroy the latter.</summary>
    public class MessageWindow : Control, IMessageWindow
    {
        private readonly Func<MessageWindowMessage, bool> m_handler;

        public MessageWindow(Func<MessageWindowMessage, bool> handler)
        {
            m_handler = handler;
            Visible = false;
            CreateHandle();
        }

        protected override void WndProc(ref Message m)
        {
            if (m_handler != null && m_handler(new MessageWindowMessage(m.HWnd, m.Msg, m.WParam, m.LParam)))
                return;
            base.WndProc(ref m);
        }
    }

    /// <summary>Plain stand-in for the host program: holds what a host would hand the UI layer.</summary>
    public class StandInApplication : IApplication
    {
        private readonly HashSet<string> m_installedOptions = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public StandInApplication(ILanguageController languageController)
        {
            LanguageController = languageController;
            SoundManager = new StandInSoundManager();
            PlatformInternalName = "Desktop";
            Emulated = true;
            ProgramVersion = new Version(3, 72, 18100, 77);
            string path = AppDomain.CurrentDomain.BaseDirectory;
            if (!path.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                path += System.IO.Path.DirectorySeparatorChar;
            ProgramPath = path;
            SplashScreenCopyrightNotice = NLSmartString.FromFixedText("Copyright (c) Brimeto");
        }

        /// <summary>The options (license keys) the host reports as installed.</summary>
        public ICollection<string> InstalledOptions
        {
            get { return m_installedOptions; }
        }

        public bool IsOptionInstalled(string optionKey)
        {
            return optionKey != null && m_installedOptions.Contains(optionKey);
        }

        public string PlatformInternalName { get; set; }
        public bool Emulated { get; set; }
        public bool IsWVGAUIMode { get; set; }
        public ISoundManager SoundManager { get; set; }
        public ILanguageController LanguageController { get; set; }
        public Version ProgramVersion { get; set; }
        public string ProgramPath { get; set; }
        public NLSmartString SplashScreenCopyrightNotice { get; set; }
        public object MainForm { get; set; }
        public IGCUIFactory UIFactory { get; set; }

        public IMessageWindow CreateMessageWindow(Func<MessageWindowMessage, bool> handler)
        {
            return new MessageWindow(handler);
        }
    }
}
