/*
 * Holds one shared logger, fetched once under a fixed name, that the performance-logging helper
 * writes through.
 */
using Dotnet.Commons.Logging;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    internal class ActualLogger
    {
        private static ILog logger = LogFactory.GetLogger("##PerfLog##");

        public static ILog Instance
        {
            get { return logger; }
        }
    }
}
