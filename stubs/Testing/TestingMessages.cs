// Stand-in for the message resources of Brimeto.SCS900.Testing.API (not in the repo): the texts a
// control throws when the harness drives it wrongly. Does the real lookup over a fixed table of
// English texts (falling back to the key).
using System;
using System.Collections.Generic;

namespace Brimeto.SCS900.Testing.API
{
    /// <summary>The test API's message strings, by key.</summary>
    public static class Strings
    {
        private static readonly Dictionary<string, string> s_texts = new Dictionary<string, string>
        {
            { "UITestingMsg1", "The test element reference does not refer to a button." },
            { "UITestingMsg2", "The button referred to is disabled." },
            { "UITestMsg", "The control does not support this automation property." }
        };

        /// <summary>The text of the key, or the key itself when there is none.</summary>
        public static string GetString(string key)
        {
            string text;
            if (key != null && s_texts.TryGetValue(key, out text))
            {
                return text;
            }
            return key;
        }
    }

    /// <summary>The test API's fixed labels.</summary>
    public static class Labels
    {
        public const string BadTestElementReference = "The test element reference is not valid for this control.";
        public const string OutsideReference = "The test element reference is outside the control.";
    }
}
