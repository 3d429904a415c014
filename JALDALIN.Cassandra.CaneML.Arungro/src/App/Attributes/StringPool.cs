namespace App.Attributes
{
    /// <summary>
    /// Stand-in for the assembly's string pool: returns an opaque token made from the id,
    /// distinct per id. It holds no table of the original strings.
    /// </summary>
    internal static class StringPool
    {
        internal static string GetString(int id)
        {
            return "s" + id;
        }
    }
}
