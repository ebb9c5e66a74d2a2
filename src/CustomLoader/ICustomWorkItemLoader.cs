using Microsoft.Practices.CompositeUI;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.CustomLoader
{
	/// <summary>
	/// Loads child work items chosen by an id string.
	/// </summary>
	public interface ICustomWorkItemLoader
	{
		void LoadChildWorkItem(string id, WorkItem item);
	}
}
