#region Using directives

using Microsoft.Practices.CompositeUI;

#endregion

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.CustomLoader
{
    /// <summary>
    /// used to add customer specific logic into the normal load process 
    /// of a module.
    /// </summary>
    public interface ICustomWorkItemLoader
    {
        /// <summary>
        /// Called when childWorkItem is being loaded in the loadChildWorkItems
        /// </summary>
        void LoadChildWorkItem(string id, WorkItem item);
    }
}
