namespace JALDALIN.Cassandra.CaneML.Arungro
{
    /// <summary>
    /// Domain names the strategies report.
    /// </summary>
    public static class CasConstants
    {
        public const string STRDOMAIN_LAI = "Leaf Area Index";
    }
}
