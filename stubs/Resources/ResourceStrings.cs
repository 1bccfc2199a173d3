// Stand-ins for small parts of the host's Brimeto.SCS900.Resources assembly (not in the repo):
// ResourceStrings (fixed control names and parameter names), Localization.NLR (looks a string id up in
// the registered string resources, falling back to the default text given), Resource.GetString (the
// same lookup, falling back to its own few texts, then to the key) and the string ids of
// Brimeto.SCS900.Resources.Strings.CFStringIDs. They do the real lookup; the texts are stand-ins.
using System;
using System.Collections.Generic;
using Brimeto.Notelib;

namespace Brimeto.SCS900.Resources
{
    /// <summary>Fixed, untranslated names: control names and the names of parameters in messages.</summary>
    public static class ResourceStrings
    {
        public const string strVGAListBoxLabel = "listBoxLabel";
        public const string strVGAListView = "listView";
        public const string strReference = "reference";
    }

    /// <summary>Looks localized strings up by id.</summary>
    public static class Localization
    {
        /// <summary>
        /// The text of the string id in the display language, or the default text when the resources
        /// have none.
        /// </summary>
        public static string NLR(string stringId, string defaultText)
        {
            string text = string.IsNullOrEmpty(stringId)
                ? null
                : NLResourceSmartString.GetString(stringId, NLResourceSmartString.ResourceCulture);
            return text ?? defaultText;
        }
    }

    /// <summary>The host's other resource strings, by key.</summary>
    public static class Resource
    {
        private static readonly Dictionary<string, string> s_texts = new Dictionary<string, string>
        {
            { "StrWOTemporatilySuspended", "Work order temporarily suspended" }
        };

        /// <summary>
        /// The text of the key in the display language (registered string resources first, then this
        /// class' own texts), or the key itself when there is none.
        /// </summary>
        public static string GetString(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }
            string text = NLResourceSmartString.GetString(key, NLResourceSmartString.ResourceCulture);
            if (text == null && !s_texts.TryGetValue(key, out text))
            {
                text = key;
            }
            return text;
        }
    }
}

namespace Brimeto.SCS900.Resources.Strings
{
    /// <summary>Ids of the common (CF) message strings.</summary>
    public static class CFStringIDs
    {
        public const string strParamIsNull = "strParamIsNull";
    }
}
