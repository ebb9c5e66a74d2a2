using Microsoft.Practices.CompositeUI;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.CustomLoader
{
	/// <summary>
	/// Loads child work items chosen by an id string.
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
