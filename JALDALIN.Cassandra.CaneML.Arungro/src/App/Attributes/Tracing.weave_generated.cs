using System.Diagnostics;
using System.Reflection;

namespace App.Attributes
{
    /// <summary>
    /// A static class that provides common support for tracing
    /// </summary>
    internal static class TraceLog
    {
        /// <summary>
        /// Named after the assembly, so configuration enables this source by that name.
        /// </summary>
        private static TraceSource TraceSource = new TraceSource(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);

        /// <summary>
        /// A method to trace to the strategy library trace source. It's only included when TRACE is defined
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="id"></param>
        /// <param name="message"></param>
        [Conditional("TRACE")]
        public static void WriteEvent(TraceEventType eventType, int id, string message)
        {
            // Flushing after every event keeps output from being lost if the process ends
            // abruptly.
            TraceSource.TraceEvent(eventType, id, message);
            TraceSource.Flush();
        }
    }
}
