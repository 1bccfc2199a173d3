// Stand-in for Brimeto.CSharp.Common's RC (resource constants: the text kept under a numeric id).
// Plain stand-in: the table is not here, so the id itself is the text (the library uses it as a bitmap id).
namespace Brimeto.CSharp.Common
{
    public static class RC
    {
        /// <summary>The text kept under that id (here: the id).</summary>
        public static string W(string id)
        {
            return id ?? string.Empty;
        }
    }
}
