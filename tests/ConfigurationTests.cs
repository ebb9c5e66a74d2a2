/*
 * Checks the library's configuration: its .dll.config sections and appSettings merged with the
 * host's, the component and favorite color sections, typed settings from value, file and registry
 * providers, key ownership between providers, and the product, .NET component and ActiveX folders.
 * The library reads its configuration once per process, so most tests write files into an
 * IsolatedDomain and read them in a fresh AppDomain. Some tests write to HKLM,
 * CommonApplicationData or Program Files and remove what they made in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Welbetor.IA.iPCS.Platform.View.Graphic.Common.Configuration;
using Xunit;
using LibraryConfiguration = Welbetor.IA.iPCS.Platform.View.Graphic.Common.Configuration.ConfigurationManager;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Tests
{
    /// <summary>
    /// Jobs 1 to 7: configuration read once per process, each run in a new AppDomain.
    /// </summary>
    public class ConfigurationTests
    {
        /// <summary>
        /// Handlers are named by assembly-qualified type so the config system can create them in
        /// the child domain, and FavoriteColorSection must be nested inside
        /// GraphicBuilderSettingGroup.
        /// </summary>
        private const string Sections =
            "<configSections>" +
            "<section name=\"SelectedComponentsUpdateProperty\" type=\"Welbetor.IA.iPCS.Platform.View.Graphic.Common.SelectedComponentsUpdateProperty, Welbetor.IA.iPCS.Platform.View.Graphic.Common\" />" +
            "<sectionGroup name=\"GraphicBuilderSettingGroup\"><section name=\"FavoriteColorSection\" type=\"Welbetor.IA.iPCS.Platform.View.Graphic.Common.FavoriteColorManagerFactory, Welbetor.IA.iPCS.Platform.View.Graphic.Common\" /></sectionGroup>" +
            "</configSections>";

        /// <summary>
        /// Rect names both properties, while Line's fill name is only two spaces.
        /// </summary>
        private const string Components =
            "<SelectedComponentsUpdateProperty>" +
            "<Component ComponentType=\"Shapes.Rect\" FillColorPropertyName=\"Fill\" StrokeColorPropertyName=\"Stroke\" />" +
            "<Component ComponentType=\"Shapes.Line\" FillColorPropertyName=\"  \" StrokeColorPropertyName=\"LineStroke\" />" +
            "</SelectedComponentsUpdateProperty>";

        [Fact]
        public void LibraryConfigGivesSectionsAndHostAppSettingsWin()
        {
            // The host's appSettings hold Shared=host, which the library config below also defines
            // with another value.
            using (IsolatedDomain domain = new IsolatedDomain("Shared=host"))
            {
                domain.Write(IsolatedDomain.LibraryConfig, "<configuration>" + Sections + Components +
                    "<appSettings><add key=\"Shared\" value=\"library\" /><add key=\"LibraryOnly\" value=\"library\" /></appSettings></configuration>");

                // The lambda captures no locals, as Run requires, and its string array serializes
                // back across the domain boundary.
                string[] result = (string[])domain.Run(() =>
                {
                    SelectedComponentsUpdateProperty section = (SelectedComponentsUpdateProperty)LibraryConfiguration.GetSection("SelectedComponentsUpdateProperty");
                    return new[]
                    {
                        section.ComponentCollectionSet.Count.ToString(),
                        LibraryConfiguration.AppSettings["Shared"],
                        LibraryConfiguration.AppSettings["LibraryOnly"],
                        (LibraryConfiguration.GetSection("") == null).ToString()
                    };
                });

                // Expected results: two components; Shared takes the host's value, so host
                // appSettings win; LibraryOnly, which the host lacks, falls back to the library;
                // an empty section name gives null.
                Assert.Equal(new[] { "2", "host", "library", "True" }, result);
            }
        }

        [Fact]
        public void SelectedComponentNamesLeaveBlankOnesOut()
        {
            using (IsolatedDomain domain = new IsolatedDomain())
            {
                domain.Write(IsolatedDomain.LibraryConfig, "<configuration>" + Sections + Components + "</configuration>");

                string[] result = (string[])domain.Run(() =>
                {
                    SelectedComponentsConfigHelper helper = SelectedComponentsConfigHelper.Instance;
                    return new[]
                    {
                        string.Join(",", helper.GetAllFillColorPropertyNames().Select(p => p.Key + "=" + p.Value)),
                        string.Join(",", helper.GetAllStrokeColorPropertyNames().Select(p => p.Key + "=" + p.Value))
                    };
                });

                // Line is missing from the fill names because its fill name is whitespace only;
                // each pair prints as ComponentType=PropertyName.
                Assert.Equal("Shapes.Rect=Fill", result[0]);
                Assert.Equal("Shapes.Rect=Stroke,Shapes.Line=LineStroke", result[1]);
            }
        }

        [Fact]
        public void FavoriteColorFactoryReadsItsSection()
        {
            using (IsolatedDomain domain = new IsolatedDomain())
            {
                // One capture-free job serves all three runs, and each new domain rereads the file
                // as it stands at that moment.
                Func<object> read = () => FavoriteColorManagerFactory.MaxFavoriteColorCount + " " +
                    (FavoriteColorManagerFactory.GetConfigurationManager() == null);

                domain.Write(IsolatedDomain.LibraryConfig, "<configuration>" + Sections +
                    "<GraphicBuilderSettingGroup><FavoriteColorSection favoriteColorManagerAssemblyName=\"System.Object\" maxColorCount=\"20\" /></GraphicBuilderSettingGroup></configuration>");
                // With maxColorCount=20 the count is 20, and with System.Object as the manager
                // assembly GetConfigurationManager returns null.
                Assert.Equal("20 True", domain.Run(read));

                domain.Write(IsolatedDomain.LibraryConfig, "<configuration>" + Sections +
                    "<GraphicBuilderSettingGroup><FavoriteColorSection favoriteColorManagerAssemblyName=\"System.Object\" /></GraphicBuilderSettingGroup></configuration>");
                // Leaving out maxColorCount gives 500, and removing the section entirely below
                // gives 0.
                Assert.Equal("500 True", domain.Run(read));

                domain.Write(IsolatedDomain.LibraryConfig, "<configuration />");
                Assert.Equal("0 True", domain.Run(read));
            }
        }

        [Fact]
        public void EngineeringOptionsComeBackTyped()
        {
            // The key path is scope Products plus the first name of each registry setting below;
            // creating keys under HKLM needs write rights to that hive.
            const string keyPath = @"SOFTWARE\WELBETOR\IA\iPCS\Products\GraphicCommonTest";
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyPath + @"\Net"))
            {
                key.SetValue("Port", 8080, RegistryValueKind.DWord);
                key.SetValue("Host", "plant", RegistryValueKind.String);
            }

            try
            {
                using (IsolatedDomain domain = new IsolatedDomain())
                {
                    // A REGISTRY value splits on ';' into four key names and a value name, with
                    // empty names skipped. For example, GraphicCommonTest;Net;;;Port reads Port
                    // under Products\GraphicCommonTest\Net, which is the key made above.
                    domain.Write("Welbetor.IA.iPCS.Platform.View.Graphic.Common.Configurations.config",
                        "<configuration><configSections><section name=\"sectionConfigs\" type=\"Welbetor.IA.iPCS.Platform.View.Graphic.Common.Configuration.SectionConfigs, Welbetor.IA.iPCS.Platform.View.Graphic.Common\" /></configSections>" +
                        "<sectionConfigs>" +
                        "<typeConfig type=\"VALUE\"><setting key=\"Count\" value=\"12\" dataType=\"INTEGER\" /><setting key=\"Title\" value=\"Plant\" dataType=\"STRING\" /><setting key=\"Broken\" value=\"12a\" dataType=\"INTEGER\" /></typeConfig>" +
                        "<typeConfig type=\"file\"><setting key=\"Layout\" value=\"layout.xml\" /></typeConfig>" +
                        "<typeConfig type=\"REGISTRY\"><setting key=\"Port\" value=\"GraphicCommonTest;Net;;;Port\" dataType=\"INTEGER\" /><setting key=\"Host\" value=\"GraphicCommonTest;Net;;;Host\" dataType=\"STRING\" /><setting key=\"Absent\" value=\"GraphicCommonTest;Net;;;Absent\" dataType=\"INTEGER\" /></typeConfig>" +
                        "<typeConfig type=\"OTHER\"><setting key=\"Unknown\" value=\"x\" dataType=\"STRING\" /></typeConfig>" +
                        "</sectionConfigs></configuration>");

                    object[] result = (object[])domain.Run(() =>
                    {
                        LibraryConfiguration.Read(new RegistryAndConfigFileProvider());
                        return new[] { "Count", "Title", "Broken", "Layout", "Port", "Host", "Absent", "Unknown" }
                            .Select(name => LibraryConfiguration.GetvalueByKey(name, "none")).ToArray();
                    });

                    // Expected results: Count parses to 12. Broken (12a is not an integer) and
                    // Unknown (type OTHER) give the fallback none. A lower-case file type without
                    // dataType works. Port and Host come from the registry as int and string.
                    // Absent is stored as int.MinValue instead of giving the fallback.
                    Assert.Equal(new object[] { 12, "Plant", "none", "layout.xml", 8080, "plant", int.MinValue, "none" }, result);
                }
            }
            finally
            {
                // Runs even when an assertion fails and removes the whole test product key
                // together with its Net subkey.
                Registry.LocalMachine.DeleteSubKeyTree(keyPath);
            }
        }

        [Fact]
        public void ProvidersOwnTheirKeys()
        {
            // Runs in the test's own domain, so the key carries the test name to keep it apart
            // from other keys read in this process.
            DictionaryProvider first = new DictionaryProvider { { "ProvidersOwnTheirKeys.A", 1 } };
            LibraryConfiguration.Read(first);
            first["ProvidersOwnTheirKeys.A"] = 2;
            // Reading again through the same provider replaces the value that provider stored
            // earlier.
            LibraryConfiguration.Read(first);
            Assert.Equal(2, LibraryConfiguration.GetvalueByKey("ProvidersOwnTheirKeys.A", null));

            // A provider of another type claiming the same key makes Read throw, and the message
            // names the key.
            ConfigurationErrorsException error = Assert.Throws<ConfigurationErrorsException>(
                () => LibraryConfiguration.Read(new OtherDictionaryProvider { { "ProvidersOwnTheirKeys.A", 3 } }));
            Assert.Contains("ProvidersOwnTheirKeys.A", error.Message);
            // The failed read leaves the first provider's value in place.
            Assert.Equal(2, LibraryConfiguration.GetvalueByKey("ProvidersOwnTheirKeys.A", null));
        }

        [Fact]
        public void ProductEnvironmentFindsPackageFolder()
        {
            // This is the path SystemPath.GetPackageSettingFolder builds for scope Products,
            // product GraphicCommonTest and package Pkg.
            string packageFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "WELBETOR", "IA", "iPCS", "Products", "GraphicCommonTest", "Pkg");
            Func<object> read = () => new[] { ProductEnvironment.Product, ProductEnvironment.Package, ProductEnvironment.GetGraphicPackageDataPath() };

            using (IsolatedDomain domain = new IsolatedDomain("CurrentProduct=GraphicCommonTest", "GraphicPackage=Pkg"))
            {
                Directory.CreateDirectory(packageFolder);
                try
                {
                    Assert.Equal(new[] { "GraphicCommonTest", "Pkg", packageFolder }, domain.Run(read));
                }
                finally
                {
                    Directory.Delete(Path.GetDirectoryName(packageFolder), true);
                }

                // With the folder gone, the data path falls back to the application base, which is
                // domain.Folder for the child domain.
                Assert.Equal(new[] { "GraphicCommonTest", "Pkg", domain.Folder }, domain.Run(read));

                domain.HostSettings("CurrentProduct=GraphicCommonTest");
                // With CurrentProduct set but no GraphicPackage, product and package come back as
                // Platform and Graphic.
                Assert.Equal(new[] { "Platform", "Graphic", domain.Folder }, domain.Run(read));
            }
        }

        [Fact]
        public void DotNetComponentFolders()
        {
            string rooted = Path.Combine(Path.GetTempPath(), "DotNetComp");
            Func<object> read = () => DotNetCompUtil.IsDestinationDefined
                ? (object)DotNetCompUtil.DestinationFolders.ToArray() : null;

            // The two folders are joined by Path.PathSeparator: an absolute one, kept as given,
            // and the relative Comp.
            using (IsolatedDomain domain = new IsolatedDomain("CurrentProduct=Prod", "UseDotNetComp=True",
                "DotNetCompFolder=" + rooted + Path.PathSeparator + "Comp"))
            {
                string[] folders = (string[])domain.Run(read);
                Assert.Equal(rooted, folders[0]);
                Assert.True(Path.IsPathRooted(folders[1]));
                // The relative folder resolves to an absolute path ending in
                // Products\Prod\Program\Comp; slashes are normalized before comparing.
                Assert.EndsWith(@"Products\Prod\Program\Comp", folders[1].Replace('/', '\\'));
                Assert.Equal(2, folders.Length);

                // UseDotNetComp=yes does not enable the folders, and true without a
                // DotNetCompFolder leaves them undefined too.
                domain.HostSettings("CurrentProduct=Prod", "UseDotNetComp=yes", "DotNetCompFolder=Comp");
                Assert.Null(domain.Run(read));

                domain.HostSettings("CurrentProduct=Prod", "UseDotNetComp=true");
                Assert.Null(domain.Run(read));
            }
        }

        [Fact]
        public void ActiveXImportFolderAndMissingFile()
        {
            using (IsolatedDomain domain = new IsolatedDomain("CurrentProduct=GraphicCommonTest"))
            {
                // The child domain's base folder is domain.Folder, so this matches the path the
                // job builds from its own BaseDirectory.
                string missing = Path.Combine(domain.Folder, "missing.ocx");
                object[] result = (object[])domain.Run(() =>
                {
                    try
                    {
                        AxImportUtil.Import(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "missing.ocx"));
                        return new object[] { AxImportUtil.DestinationFolder, null };
                    }
                    catch (FileNotFoundException ex)
                    {
                        return new object[] { AxImportUtil.DestinationFolder, ex.Message };
                    }
                });

                // With no AxFolder setting, the destination is the base folder plus \AxHost.
                Assert.Equal(domain.Folder + "\\AxHost", result[0]);
                Assert.Contains(missing, (string)result[1]);

                string product = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\WELBETOR\IA\iPCS\Products\GraphicCommonTest";
                // A relative AxFolder resolves under the product's Program folder in Program
                // Files, and the finally below removes that product tree.
                domain.HostSettings("CurrentProduct=GraphicCommonTest", "AxFolder=Ax");
                try
                {
                    Assert.Equal(product + @"\Program\Ax", domain.Run(() => AxImportUtil.DestinationFolder));
                }
                finally
                {
                    Directory.Delete(product, true);
                }
            }
        }

        /// <summary>
        /// ReadConfiguration returns a sorted copy of the entries, so an edit such as first[...] =
        /// 2 appears only on the next read.
        /// </summary>
        private class DictionaryProvider : Dictionary<string, object>, IConfigProvider
        {
            public SortedDictionary<string, object> ReadConfiguration()
            {
                return new SortedDictionary<string, object>(this);
            }
        }

        /// <summary>
        /// Adds nothing; its distinct type makes it a second provider for the same key.
        /// </summary>
        private class OtherDictionaryProvider : DictionaryProvider
        {
        }
    }
}
