// Stand-in for the Microsoft.Practices.CompositeUI application block that hosts modules: the work
// item, the dependency attribute, module information, the module loader's interface (the host's
// service) and the enumerator that reads a module catalog file.
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Practices.CompositeUI.Configuration;

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// A unit of work that modules are loaded into.
    /// </summary>
    public class WorkItem
    {
    }

    /// <summary>
    /// Marks a property that the host fills with one of its services.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class ServiceDependencyAttribute : Attribute
    {
    }
}

namespace Microsoft.Practices.CompositeUI.Configuration
{
    /// <summary>
    /// What the loader needs to know of a module.
    /// </summary>
    public interface IModuleInfo
    {
        string AssemblyFile { get; }
    }

    /// <summary>
    /// A module named by the file of its assembly.
    /// </summary>
    public class ModuleInfo : IModuleInfo
    {
        private string assemblyFile;

        public ModuleInfo(string assemblyFile)
        {
            this.assemblyFile = assemblyFile;
        }

        public string AssemblyFile
        {
            get { return assemblyFile; }
        }

        public void SetAssemblyFile(string assemblyFile)
        {
            this.assemblyFile = assemblyFile;
        }
    }
}

namespace Microsoft.Practices.CompositeUI.Services
{
    /// <summary>
    /// Loads modules into a work item; the host provides it.
    /// </summary>
    public interface IModuleLoaderService
    {
        void Load(WorkItem workItem, params IModuleInfo[] modules);
    }

    /// <summary>
    /// Lists the modules of a catalog file: one for each element that has an AssemblyFile
    /// attribute, in file order.
    /// </summary>
    public class FileCatalogModuleEnumerator
    {
        private readonly string catalogFilePath;

        public FileCatalogModuleEnumerator(string catalogFilePath)
        {
            this.catalogFilePath = catalogFilePath;
        }

        public IModuleInfo[] EnumerateModules()
        {
            XmlDocument catalog = new XmlDocument();
            catalog.Load(catalogFilePath);

            List<IModuleInfo> modules = new List<IModuleInfo>();
            foreach (XmlElement module in catalog.SelectNodes("//*[@AssemblyFile]"))
            {
                modules.Add(new ModuleInfo(module.GetAttribute("AssemblyFile")));
            }

            return modules.ToArray();
        }
    }
}
