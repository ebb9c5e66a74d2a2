/*
 * Loads into a work item only the catalog modules tagged with a given id. CompositeUI service
 * injection supplies the module catalog and loader. Each module's AssemblyFile is expected to hold
 * an id and an assembly separated by one comma.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Configuration;
using Microsoft.Practices.CompositeUI.Services;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.CustomLoader
{
	public class CustomWorkItemLoader : ICustomWorkItemLoader
	{
		private FileCatalogModuleEnumerator moduleEnumerator;
		private IModuleLoaderService moduleLoader;

		[ServiceDependency]
		public FileCatalogModuleEnumerator ModuleEnumerator
		{
			set { moduleEnumerator = value; }
		}

		[ServiceDependency]
		public IModuleLoaderService ModuleLoader
		{
			set { moduleLoader = value; }
		}

		#region ICustomWorkItemLoader Members

		/// <summary>
		/// Does nothing until the enumerator is injected. Example: AssemblyFile "Editor,
		/// Editor.Module.dll" with id "Editor" is rewritten to "Editor.Module.dll" and loaded into
		/// item. Entries without exactly one comma, or whose id differs even by case, are skipped.
		/// </summary>
		public void LoadChildWorkItem(string id, WorkItem item)
		{
			if (moduleEnumerator == null)
				return;

			foreach (IModuleInfo info in moduleEnumerator.EnumerateModules())
			{
				ModuleInfo moduleInfo = (ModuleInfo) info;
				string [] assemblyFileInfo = moduleInfo.AssemblyFile.Split(',');
				if (assemblyFileInfo.Length == 2 && assemblyFileInfo[0].Trim().Equals(id))
				{
					moduleInfo.SetAssemblyFile(assemblyFileInfo[1].Trim());
					moduleLoader.Load(item, moduleInfo);
				}
			}
		}
		#endregion
	}
}
