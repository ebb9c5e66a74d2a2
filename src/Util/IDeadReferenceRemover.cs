using System.Collections;


namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Util
{
    /// <summary>
    /// Interface that removes entries having dead weak references.
    /// </summary>
    public interface IDeadReferenceRemover
    {
        /// <summary>
        /// Method used for remover entries having dead weak references.
        /// </summary>
        /// <param name="container">Container to remove the entries from</param>
        void Remove(Hashtable container);
    }
}
