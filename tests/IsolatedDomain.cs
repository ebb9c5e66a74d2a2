using System;
using System.IO;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Tests
{
    /// <summary>
    /// A temporary folder holding copies of the built files and the test's own config files; each
    /// Run starts a new AppDomain there, so configuration read once per process is read again.
    /// </summary>
    internal sealed class IsolatedDomain : IDisposable
    {
        internal const string LibraryConfig = "Welbetor.IA.iPCS.Platform.View.Graphic.Common.dll.config";
        private const string HostConfig = "host.config";

        internal readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        internal IsolatedDomain(params string[] hostSettings)
        {
            Directory.CreateDirectory(Folder);
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
            }
            HostSettings(hostSettings);
        }

        /// <summary>
        /// Writes the host's config with appSettings from "key=value" pairs.
        /// </summary>
        internal void HostSettings(params string[] keyValues)
        {
            string settings = "";
            foreach (string keyValue in keyValues)
            {
                string[] pair = keyValue.Split(new[] { '=' }, 2);
                settings += "<add key=\"" + pair[0] + "\" value=\"" + pair[1] + "\" />";
            }
            Write(HostConfig, "<configuration><appSettings>" + settings + "</appSettings></configuration>");
        }

        internal void Write(string fileName, string text)
        {
            File.WriteAllText(Path.Combine(Folder, fileName), text);
        }

        /// <summary>
        /// Runs job in a new AppDomain; job must capture nothing, and its result must be serializable.
        /// </summary>
        internal object Run(Func<object> job)
        {
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = Folder;
            setup.ConfigurationFile = Path.Combine(Folder, HostConfig);
            AppDomain domain = AppDomain.CreateDomain("test", null, setup);
            try
            {
                Runner runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
                return runner.Run(job);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }

        private sealed class Runner : MarshalByRefObject
        {
            public object Run(Func<object> job)
            {
                return job();
            }
        }
    }
}
