using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Configuration;
using Welbetor.IA.iPCS.Platform.Infra.Common;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Configuration
{
    /// <summary>
    /// How to read engineering job option data
    /// </summary>
    public class RegistryAndConfigFileProvider : IConfigProvider
    {
        /// <summary>
        /// Separator of the registry names in a registry setting value
        /// </summary>
        private static char[] _RegKeyPathSeparator = { ';' };

        /// <summary>
        /// Number of registry names in a registry setting value
        /// </summary>
        private const int NUMBEROFREGISTRYNAMES = 5;

        /// <summary>
        /// Three ways a setting's value is resolved; the type of a setting group, matched
        /// case-insensitively to REGISTRY, VALUE or FILE, selects one of them.
        /// </summary>
        private enum ConfigTypes
        {
            Registry,
            Value,
            File
        }

        /// <summary>
        /// Config FileName
        /// </summary>
        private const string ConfigFileName = "Welbetor.IA.iPCS.Platform.View.Graphic.Common.Configurations.config";

        /// <summary>
        /// Configuration section name
        /// </summary>
        private const string SectionName = "sectionConfigs";

        /// <summary>
        /// Integer data type name
        /// </summary>
        private const string INTEGERDATATYPE = "INTEGER";

        /// <summary>
        /// String data type name
        /// </summary>
        private const string STRINGDATATYPE = "STRING";

        /// <summary>
        /// Byte array data type name
        /// </summary>
        private const string BYTEARRAYDATATYPE = "BYTEARRAY";

        /// <summary>
        /// Registry type section name
        /// </summary>
        private const string REGISTRYSECTIONNAME = "REGISTRY";

        /// <summary>
        /// VALUE type section name
        /// </summary>
        private const string VALUESECTIONNAME = "VALUE";

        /// <summary>
        /// File type section name
        /// </summary>
        private const string FILESECTIONNAME = "FILE";

        /// <summary>
        /// Default registry value for Integer type if not found
        /// </summary>
        private const int DEFAULTREGKEYVALUE_INTEGER = int.MinValue;

        /// <summary>
        /// Default registry value for String type if not found
        /// </summary>
        private const string DEFAULTREGKEYVALUE_STRING = "";

        /// <summary>
        /// Default registry value for Byte type if not found
        /// </summary>
        private static readonly byte[] DEFAULTREGKEYVALUE_BYTEARRAY = null;

        /// <summary>
        /// Configration list
        /// </summary>
        private SortedDictionary<string, object> configList = new SortedDictionary<string, object>();

        /// <summary>
        /// Reading Configuration
        /// </summary>
        /// <returns>Key,Value pair</returns>
        public SortedDictionary<string, object> ReadConfiguration()
        {
            // The config file is looked up beside the application base directory, not the working
            // directory, so it is found whichever folder the process starts in.
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigFileName);

            try
            {
                System.Configuration.Configuration configuration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);

                // If the section is absent, GetSection returns null and reading ConfigItemsSet
                // throws, so a missing section fails the whole read instead of giving an empty
                // list.
                SectionConfigs section = (SectionConfigs)configuration.GetSection(SectionName);

                TypeConfigSet typeConfigSet = section.ConfigItemsSet;

                // Groups are read in file order, and within ReadConfigType the first setting with
                // a given key wins, so an earlier group overrides a later one.
                foreach (TypeConfig configType in typeConfigSet)
                {
                    ReadConfigType(configType);
                }

            }
            catch (Exception ex)
            {
                // Rethrowing this way resets the stack trace to this method.
                throw ex;
            }

            // The same dictionary is returned on every call and is never cleared, so a second call
            // only adds keys that were not there before.
            return configList;
        }

        /// <summary>
        /// Read setting from configration
        /// </summary>
        /// <param name="configType">Get the config type</param>
        private void ReadConfigType(TypeConfig configType)
        {
            if (configType == null)
            {
                return;
            }

            foreach (Setting setting in configType)
            {
                // A key that is already present is skipped, not overwritten, so duplicate keys
                // never make Add throw.
                if (setting != null && !string.IsNullOrEmpty(setting.Key)
                    && !configList.ContainsKey(setting.Key))
                {
                    object value = GetConfigTypeValue(setting, configType.Type);
                    // A null result means the setting could not be resolved or converted; it is
                    // left out so that callers can treat a missing key as "not configured".
                    if (value != null)
                    {
                        configList.Add(setting.Key, value);
                    }
                }
            }
        }

        /// <summary>
        /// Get for configr type value
        /// </summary>
        /// <param name="setting">Config setting </param>
        /// <param name="configTypeName">Config type name</param>
        /// <returns>Returns the three types of configuration values, if the type is not correct return empty value</returns>
        private object GetConfigTypeValue(Setting setting, string configTypeName)
        {
            if (string.IsNullOrEmpty(configTypeName))
            {
                return null;
            }

            object value = null;
            // An unknown group type leaves value null, and every setting in that group is dropped.
            switch (configTypeName.ToUpperInvariant())
            {
                case REGISTRYSECTIONNAME:
                    try
                    {
                        // Any failure in the registry lookup, such as a null data type, drops only
                        // this setting and does not abort the read.
                        value = FetchValueFromRegistry(setting.DataType, setting.Value);
                    }
                    catch
                    {
                        return null;
                    }

                    break;
                case VALUESECTIONNAME:
                    value = FetchValueFromValue(setting);
                    break;
                case FILESECTIONNAME:
                    // FILE settings keep the raw string, presumably a path, without checking that
                    // it exists.
                    value = setting.Value;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Format value from the type value
        /// If it cannot be converted to the final type, null is returned
        /// </summary>
        /// <param name="setting">Config object</param>
        /// <returns>Formated value</returns>
        private static object FetchValueFromValue(Setting setting)
        {
            object value = null;
            // A null DataType throws here, and nothing in this call path catches it, so it ends
            // the whole ReadConfiguration call.
            switch (setting.DataType.ToUpperInvariant())
            {
                case INTEGERDATATYPE:
                    int intValue;
                    // Text that does not parse as an int, such as "12a" or one beyond Int32 range,
                    // gives null, so the setting is dropped.
                    if (int.TryParse(setting.Value, out intValue))
                    {
                        value = intValue;
                    }

                    break;
                // Cannot convert to byte[] type
                case STRINGDATATYPE:
                    value = setting.Value;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Get value from the registration type configuration item
        /// </summary>
        /// <param name="dataType">Data type</param>
        /// <param name="registryPath">Registry section value</param>
        /// <returns>Objects that have been processed, the failure returns null</returns>
        private object FetchValueFromRegistry(string dataType, string registryPath)
        {

            /*
            Passing of values from the Registry section in the form: 
               REGISTRY value such as: Registry value = [HKEY_LOCAL_MACHINE\SOFTWARE\WELBETOR\IAPRODUCTS\iPCS_MONITORING;Path;;;Install]
                                        the five names separated by ';' are passed in order to the configuration access.
             */
            if (string.IsNullOrEmpty(registryPath))
            {
                return null;
            }

            // Empty parts are kept, so "a;Path;;;Install" yields five names, two of them empty,
            // which passes the count check below.
            string[] regKeyNames = registryPath.Split(_RegKeyPathSeparator);

            ConfigSource configSource = ConfigSource.File;

            // Exactly five names are required; four or six parts give null instead of throwing.
            if (regKeyNames.Length != NUMBEROFREGISTRYNAMES)
            {
                return null;
            }

            switch (dataType.ToUpperInvariant())
            {
                case INTEGERDATATYPE:
                    try
                    {
                        // The five names go to ConfigAccess in the order written, under the HKLM
                        // root and the fixed "Products" scope. When the value is not found the
                        // default int.MinValue comes back as a real value, so a caller sees it
                        // rather than a missing key.
                        return ConfigAccess.GetConfigAsInteger(
                            RegistryKey.HKLM,
                            "Products",
                            regKeyNames[0],
                            regKeyNames[1],
                            regKeyNames[2],
                            regKeyNames[3],
                            regKeyNames[4],
                            DEFAULTREGKEYVALUE_INTEGER,
                            ref configSource);
                    }
                    catch
                    {
                        return null;
                    }

                case STRINGDATATYPE:
                    try
                    { 
                        // A string that is not found comes back as "" and is stored, not dropped.
                        return ConfigAccess.GetConfigAsString(
                            RegistryKey.HKLM,
                            "Products",
                            regKeyNames[0],
                            regKeyNames[1],
                            regKeyNames[2],
                            regKeyNames[3],
                            regKeyNames[4],
                            DEFAULTREGKEYVALUE_STRING,
                            ref configSource);
                    }
                    catch
                    {
                        return null;
                    }

                case BYTEARRAYDATATYPE:
                    try
                    {
                        // The byte array default is null, so a value that is not found is dropped
                        // by the null check in ReadConfigType.
                        return ConfigAccess.GetConfigAsByteArray(
                            RegistryKey.HKLM,
                            "Products",
                            regKeyNames[0],
                            regKeyNames[1],
                            regKeyNames[2],
                            regKeyNames[3],
                            regKeyNames[4],
                            DEFAULTREGKEYVALUE_BYTEARRAY,
                            ref configSource);
                    }
                    catch
                    {
                        return null;
                    }
            }

            // A data type other than INTEGER, STRING or BYTEARRAY gives null.
            return null;
        }
    }
}
