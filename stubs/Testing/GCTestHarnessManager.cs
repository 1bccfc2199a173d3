// Stand-in for Brimeto.SCS900.TestHarness.GCTestHarnessManager, the host's test harness (not in the
// repo). Does the real work of what the UI sends it: every event is recorded (kind, element, automation
// id, time) and raised through EventReceived, and SaveReport really writes the report as XML to the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900.TestHarness
{
    /// <summary>The kinds of event the UI sends to the harness.</summary>
    public enum TestHarnessEventType
    {
        MainFormActivated,
        MenuDisplayed,
        DialogDisplayed,
        DialogClosed,
        PopupDisplayed
    }

    /// <summary>One event the UI sent to the harness.</summary>
    public class TestHarnessEvent : EventArgs
    {
        public TestHarnessEvent(TestHarnessEventType type, object element, string name)
        {
            Type = type;
            Element = element;
            Name = name ?? string.Empty;
            Time = DateTime.Now;
        }

        public TestHarnessEventType Type { get; private set; }

        /// <summary>The form, dialog or menu the event is about (null for a popup).</summary>
        public object Element { get; private set; }

        /// <summary>The element's automation id, or the popup's text.</summary>
        public string Name { get; private set; }

        public DateTime Time { get; private set; }

        public override string ToString()
        {
            return Type + ": " + Name;
        }
    }

    /// <summary>Receives the UI's events and reports.</summary>
    public class GCTestHarnessManager
    {
        private readonly List<TestHarnessEvent> m_events = new List<TestHarnessEvent>();
        private readonly List<string> m_savedReports = new List<string>();
        private readonly object m_lock = new object();

        /// <summary>Raised for each event the UI sends (on the sender's thread).</summary>
        public event EventHandler<TestHarnessEvent> EventReceived;

        /// <summary>The events received so far, oldest first.</summary>
        public IList<TestHarnessEvent> Events
        {
            get
            {
                lock (m_lock)
                {
                    return m_events.ToArray();
                }
            }
        }

        /// <summary>The last event received, or null.</summary>
        public TestHarnessEvent LastEvent
        {
            get
            {
                lock (m_lock)
                {
                    return m_events.Count == 0 ? null : m_events[m_events.Count - 1];
                }
            }
        }

        /// <summary>The files SaveReport wrote, in order.</summary>
        public IList<string> SavedReports
        {
            get
            {
                lock (m_lock)
                {
                    return m_savedReports.ToArray();
                }
            }
        }

        public void ClearEvents()
        {
            lock (m_lock)
            {
                m_events.Clear();
            }
        }

        public void SendEventMainFormActivated(ITestDialog mainForm)
        {
            Record(TestHarnessEventType.MainFormActivated, mainForm);
        }

        public void SendEventMenuDisplayed(ITestMenu menu)
        {
            Record(TestHarnessEventType.MenuDisplayed, menu);
        }

        public void SendEventDialogDisplayed(ITestDialog dialog)
        {
            Record(TestHarnessEventType.DialogDisplayed, dialog);
        }

        public void SendEventDialogClosed(ITestDialog dialog)
        {
            Record(TestHarnessEventType.DialogClosed, dialog);
        }

        public void SendEventPopupDisplayed(string popupText)
        {
            Add(new TestHarnessEvent(TestHarnessEventType.PopupDisplayed, null, popupText));
        }

        /// <summary>
        /// Writes the report as an XML document to the file (its folder is created when missing).
        /// Returns false when it could not be written.
        /// </summary>
        public bool SaveReport(string fileName, ITestDisplayedStringsReport report)
        {
            if (string.IsNullOrEmpty(fileName) || report == null)
            {
                return false;
            }
            try
            {
                string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
                if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.Encoding = new UTF8Encoding(false);
                using (XmlWriter writer = XmlWriter.Create(fileName, settings))
                {
                    writer.WriteStartDocument();
                    report.ToXmlElement(writer, Brimeto.SCS900.TestHarness.Reporting.Global.REPORT);
                    writer.WriteEndDocument();
                }
                lock (m_lock)
                {
                    m_savedReports.Add(fileName);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void Record(TestHarnessEventType type, object element)
        {
            string name = string.Empty;
            ITestableElement testable = element as ITestableElement;
            if (testable != null)
            {
                try
                {
                    name = testable.AutomationID;
                }
                catch (Exception)
                {
                    name = string.Empty;
                }
            }
            else if (element != null)
            {
                name = element.GetType().Name;
            }
            Add(new TestHarnessEvent(type, element, name));
        }

        private void Add(TestHarnessEvent e)
        {
            lock (m_lock)
            {
                m_events.Add(e);
            }
            EventHandler<TestHarnessEvent> handler = EventReceived;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}

namespace Brimeto.SCS900.TestHarness.Reporting
{
    /// <summary>The element and attribute names of the harness' XML reports.</summary>
    public static class Global
    {
        public const string REPORT = "DisplayedStringsReport";
        public const string FILENAME_SCREENSHOT = "ScreenName";
        public const string FILENAME_LOCALISED_TIME = "Time";
        public const string FILENAME_CULTURE_NAME = "Culture";
        public const string FILENAME = "ItemValues";
        public const string STRING = "String";
        public const string SNAPSHOT = "Snapshot";
        public const string STRING_ITEM = "StringItem";
    }
}
