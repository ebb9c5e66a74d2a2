// Stand-in for the Welbetor.IA.iPCS.Platform.Infra.Common assembly, the platform's access to its
// settings: values under SOFTWARE\WELBETOR\IA\iPCS in the registry, and the package setting folder.
using System;
using System.IO;
using Microsoft.Win32;

namespace Welbetor.IA.iPCS.Platform.Infra.Common
{
    /// <summary>
    /// Registry root of a setting.
    /// </summary>
    public enum RegistryKey
    {
        HKLM
    }

    /// <summary>
    /// Where a setting's value came from.
    /// </summary>
    public enum ConfigSource
    {
        File,
        Registry
    }

    /// <summary>
    /// Reads the value named by name5 in the key SOFTWARE\WELBETOR\IA\iPCS\scope\name1\...\name4,
    /// empty names skipped. A value that is found sets source to Registry; otherwise the default
    /// comes back and source is left alone.
    /// </summary>
    public static class ConfigAccess
    {
        public static int GetConfigAsInteger(RegistryKey root, string scope, string name1, string name2, string name3, string name4, string name5, int defaultValue, ref ConfigSource source)
        {
            return Read(root, scope, new[] { name1, name2, name3, name4 }, name5, defaultValue, ref source);
        }

        public static string GetConfigAsString(RegistryKey root, string scope, string name1, string name2, string name3, string name4, string name5, string defaultValue, ref ConfigSource source)
        {
            return Read(root, scope, new[] { name1, name2, name3, name4 }, name5, defaultValue, ref source);
        }

        public static byte[] GetConfigAsByteArray(RegistryKey root, string scope, string name1, string name2, string name3, string name4, string name5, byte[] defaultValue, ref ConfigSource source)
        {
            return Read(root, scope, new[] { name1, name2, name3, name4 }, name5, defaultValue, ref source);
        }

        private static T Read<T>(RegistryKey root, string scope, string[] keyNames, string valueName, T defaultValue, ref ConfigSource source)
        {
            string keyPath = @"SOFTWARE\WELBETOR\IA\iPCS\" + scope;
            foreach (string name in keyNames)
            {
                if (!string.IsNullOrEmpty(name))
                {
                    keyPath += @"\" + name;
                }
            }

            using (Microsoft.Win32.RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
            {
                object value = key == null ? null : key.GetValue(valueName);
                if (!(value is T))
                {
                    return defaultValue;
                }

                source = ConfigSource.Registry;
                return (T)value;
            }
        }
    }

    /// <summary>
    /// Folders of the platform.
    /// </summary>
    public static class SystemPath
    {
        /// <summary>
        /// Sets folder to CommonApplicationData\WELBETOR\IA\iPCS\scope\product\package.
        /// </summary>
        public static void GetPackageSettingFolder(string scope, string product, string package, ref string folder)
        {
            folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "WELBETOR", "IA", "iPCS", scope, product, package);
        }
    }
}
