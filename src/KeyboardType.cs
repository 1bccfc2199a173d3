namespace Brimeto.SCS900.UI.VGA
{
    /// <summary>
    /// The key set the on-screen keyboard shows; the value is handed to the native keyboard as an int.
    /// </summary>
    public enum KeyboardType
    {
        /// <summary>No keyboard.</summary>
        None = 0,

        /// <summary>The normal (alphanumeric) keys.</summary>
        NOR = 1,

        /// <summary>The numeric keys.</summary>
        Numeric = 2,

        /// <summary>The numeric keys (other spelling).</summary>
        Num = Numeric
    }
}
