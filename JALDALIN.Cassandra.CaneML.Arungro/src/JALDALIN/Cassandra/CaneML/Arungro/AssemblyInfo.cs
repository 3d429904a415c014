using System.Reflection;

namespace JALDALIN.Cassandra.CaneML.Arungro
{
    /// <summary>
    /// The version and copyright that the about form shows, read from this assembly's own
    /// attributes (src/AssemblyInfo.cs).
    /// </summary>
    internal class AssemblyInfo
    {
        private readonly Assembly assembly = typeof(AssemblyInfo).Assembly;

        public string Version
        {
            get { return ((AssemblyInformationalVersionAttribute)assembly.GetCustomAttribute(typeof(AssemblyInformationalVersionAttribute))).InformationalVersion; }
        }

        public string Copyright
        {
            get { return ((AssemblyCopyrightAttribute)assembly.GetCustomAttribute(typeof(AssemblyCopyrightAttribute))).Copyright; }
        }
    }
}
