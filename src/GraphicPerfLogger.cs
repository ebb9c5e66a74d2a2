/*
 * Writes performance messages as "category; message" lines to the performance logger. Because of
 * Conditional, calls are compiled away unless the calling code defines GRAPHIC_PERF.
 */
using System.Diagnostics;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    public static class GraphicPerfLogger
    {
        [Conditional("GRAPHIC_PERF")]
        public static void Write(PerformanceCategory category, string msg)
        {
            ActualLogger.Instance.Info(string.Format("{0}; {1}", category, msg));
        }

        [Conditional("GRAPHIC_PERF")]
        public static void Write(PerformanceCategory category, string msg, params object[] args)
        {
            // Example: msg "{0} ms" with 12 becomes "12 ms", logged as "Render; 12 ms" for a
            // category that prints as Render.
            string formattedMsg = string.Format(msg, args);
            ActualLogger.Instance.Info(string.Format("{0}; {1}", category, formattedMsg));
        }
    }
}
