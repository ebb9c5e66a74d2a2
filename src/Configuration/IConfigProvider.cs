using System.Collections.Generic;
using System.Linq;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Configuration
{
    /// <summary>
    /// Configuration Provider Interface
    /// </summary>
    public interface IConfigProvider
    {
        /// <summary>
        /// Read the engineering job options from the configuration.
        /// </summary>
        SortedDictionary<string, object> ReadConfiguration();
    }
}
