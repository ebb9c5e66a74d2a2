/*
 * Exposes the single logger, named Graphic.Common, through which the classes here log warnings.
 */
using Dotnet.Commons.Logging;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    public class CommonLoger
    {
        private static ILog _logger = LogFactory.GetLogger("Graphic.Common");

        public static ILog Instance
        {
            get { return _logger; }
        }		
    }
}
