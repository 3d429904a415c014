namespace A
{
    /// <summary>
    /// Stand-in for the assembly's string pool: returns an opaque token made from the id,
    /// distinct per id. It holds no table of the original strings.
    /// </summary>
    internal static class c26528ab1ca895cbf5e02babd2b8bf332
    {
        internal static string c24ef4a43c6e7f37114dfd966273bd49c(int id)
        {
            return "s" + id;
        }
    }
}
