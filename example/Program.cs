/*
 * Prints the product, package and package data folder the library resolves, the .NET component
 * folders when any are defined, and the ActiveX import folder. It then loads the child work items
 * of the id Trend. The loader lists modules from ProfileCatalog.xml and passes the ones it picks
 * to PrintingModuleLoader, which only writes each module's assembly file, so no assembly is
 * actually loaded.
 */
using System;
using System.IO;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Configuration;
using Microsoft.Practices.CompositeUI.Services;
using Welbetor.IA.iPCS.Platform.View.Graphic.Common;
using Welbetor.IA.iPCS.Platform.View.Graphic.Common.CustomLoader;

namespace Example
{
    /// <summary>
    /// Does the host's part: its App.config holds the settings, and it loads the child work items
    /// of one id from ProfileCatalog.xml.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            Console.WriteLine("Product: " + ProductEnvironment.Product);
            Console.WriteLine("Package: " + ProductEnvironment.Package);
            Console.WriteLine("Package data folder: " + ProductEnvironment.GetGraphicPackageDataPath());
            Console.WriteLine(".NET component folders defined: " + DotNetCompUtil.IsDestinationDefined);
            // DestinationFolders is read only when IsDestinationDefined is true.
            if (DotNetCompUtil.IsDestinationDefined)
            {
                Console.WriteLine(".NET component folders: " + string.Join(", ", DotNetCompUtil.DestinationFolders));
            }
            Console.WriteLine("ActiveX import folder: " + AxImportUtil.DestinationFolder);

            CustomWorkItemLoader loader = new CustomWorkItemLoader();
            // The catalog path is built from the application base folder rather than the current
            // directory, so the file is found however the program is started.
            loader.ModuleEnumerator = new FileCatalogModuleEnumerator(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProfileCatalog.xml"));
            loader.ModuleLoader = new PrintingModuleLoader();
            Console.WriteLine("Child work items of Trend:");
            // A new, empty WorkItem serves as the parent the modules are loaded into.
            loader.LoadChildWorkItem("Trend", new WorkItem());
        }

        /// <summary>
        /// The host's module loader: prints each module file it is asked to load.
        /// </summary>
        private sealed class PrintingModuleLoader : IModuleLoaderService
        {
            public void Load(WorkItem workItem, params IModuleInfo[] modules)
            {
                foreach (IModuleInfo module in modules)
                {
                    Console.WriteLine("  load " + module.AssemblyFile);
                }
            }
        }
    }
}
