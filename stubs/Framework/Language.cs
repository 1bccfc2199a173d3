// Stands in for the host's language controller (the display languages and the switch between them).
// Does the real work: LanguageController holds the display languages, switches the active one (also
// the thread's UI culture) and raises the three change passes in order, as the host does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Brimeto.SCS900.Testing.API;

namespace Brimeto.SCS900
{
    /// <summary>A language the application can display.</summary>
    public interface IApplicationLanguage : ITestLanguage
    {
        string DisplayName { get; }
        string EnglishName { get; }
    }

    /// <summary>What a language change handler is told.</summary>
    public interface ILanguageChangedArgs
    {
        IApplicationLanguage OldLanguage { get; }
        IApplicationLanguage NewLanguage { get; }
    }

    public delegate void LanguageChangedHandler(object sender, ILanguageChangedArgs args);

    /// <summary>The display languages and the active one.</summary>
    public interface ILanguageController
    {
        /// <summary>First pass: fonts and strings are reloaded.</summary>
        event LanguageChangedHandler ActiveDisplayLanguageChangedPass1;
        /// <summary>Second pass: controls lay themselves out again.</summary>
        event LanguageChangedHandler ActiveDisplayLanguageChangedPass2;
        /// <summary>Third pass: forms and dialogs restore their state.</summary>
        event LanguageChangedHandler ActiveDisplayLanguageChangedPass3;

        IApplicationLanguage ActiveDisplayLanguage { get; }
        List<IApplicationLanguage> DisplayLanguages { get; }
        void SwitchLanguage(IApplicationLanguage language, bool raiseEvents);
    }

    /// <summary>A display language, named by its culture.</summary>
    public class ApplicationLanguage : IApplicationLanguage
    {
        public ApplicationLanguage(string cultureName)
        {
            CultureName = cultureName;
            ResourceManagerCulture = CultureInfo.GetCultureInfo(cultureName);
            DisplayName = ResourceManagerCulture.NativeName;
            EnglishName = ResourceManagerCulture.EnglishName;
        }

        public string CultureName { get; private set; }
        public CultureInfo ResourceManagerCulture { get; private set; }
        public string DisplayName { get; private set; }
        public string EnglishName { get; private set; }

        public override string ToString()
        {
            return EnglishName;
        }
    }

    public class LanguageChangedArgs : EventArgs, ILanguageChangedArgs
    {
        public LanguageChangedArgs(IApplicationLanguage oldLanguage, IApplicationLanguage newLanguage)
        {
            OldLanguage = oldLanguage;
            NewLanguage = newLanguage;
        }

        public IApplicationLanguage OldLanguage { get; private set; }
        public IApplicationLanguage NewLanguage { get; private set; }
    }

    /// <summary>Holds the display languages and switches between them for real.</summary>
    public class LanguageController : ILanguageController
    {
        private readonly List<IApplicationLanguage> m_languages = new List<IApplicationLanguage>();
        private IApplicationLanguage m_active;

        public event LanguageChangedHandler ActiveDisplayLanguageChangedPass1;
        public event LanguageChangedHandler ActiveDisplayLanguageChangedPass2;
        public event LanguageChangedHandler ActiveDisplayLanguageChangedPass3;

        /// <summary>A controller with the given cultures (the first is active); en-us when none.</summary>
        public LanguageController(params string[] cultureNames)
        {
            if (cultureNames == null || cultureNames.Length == 0)
                cultureNames = new string[] { "en-us" };
            foreach (string name in cultureNames)
                m_languages.Add(new ApplicationLanguage(name));
            m_active = m_languages[0];
        }

        public IApplicationLanguage ActiveDisplayLanguage
        {
            get { return m_active; }
        }

        public List<IApplicationLanguage> DisplayLanguages
        {
            get { return m_languages; }
        }

        public void SwitchLanguage(IApplicationLanguage language, bool raiseEvents)
        {
            if (language == null)
                throw new ArgumentNullException("language");
            IApplicationLanguage old = m_active;
            m_active = language;
            if (language.ResourceManagerCulture != null)
                Thread.CurrentThread.CurrentUICulture = language.ResourceManagerCulture;
            if (!raiseEvents)
                return;
            LanguageChangedArgs args = new LanguageChangedArgs(old, language);
            if (ActiveDisplayLanguageChangedPass1 != null)
                ActiveDisplayLanguageChangedPass1(this, args);
            if (ActiveDisplayLanguageChangedPass2 != null)
                ActiveDisplayLanguageChangedPass2(this, args);
            if (ActiveDisplayLanguageChangedPass3 != null)
                ActiveDisplayLanguageChangedPass3(this, args);
        }
    }
}
