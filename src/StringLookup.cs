using System.Globalization;

namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// The obfuscator's string table: each call site asks for its string by a number (and a
    /// one-character salt). The table itself was not kept, so each number gives a stable text of
    /// its own: equal numbers give equal strings and different numbers different ones, which is
    /// what the callers rely on (control names, event ids, option names). Where the text is shown or
    /// names a property, it is the text its caller needs.
    /// </summary>
    internal static class StringLookup
    {
        /// <summary>Returns the string stored under <paramref name="id"/>.</summary>
        /// <param name="salt">The call site's salt character (or "").</param>
        /// <param name="id">The number of the string.</param>
        public static string Decrypt(string salt, int id)
        {
            // Three numbers have fixed texts that their callers show or use as a property name;
            // the salt never affects the result.
            switch (id)
            {
                case 62284: return "SizeMode"; // the camera preview's property
                case 59494: return ":"; // after a topbar tab's label
                case 61943: return " "; // between a report item's "Name:" and its value
            }
            // Any other number gives "S" plus its digits, so equal numbers give equal strings and
            // different numbers give different strings.
            return "S" + id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
