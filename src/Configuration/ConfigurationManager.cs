/*
 * Serves two kinds of configuration. AppSettings and GetSection lazily open this assembly's own
 * config file once and merge its appSettings under the host's; later calls reuse the result or
 * rethrow a stored load error. Read and GetvalueByKey share a sorted key-value cache filled by
 * IConfigProvider instances, with each entry tagged by its provider's type name and every access
 * made under a lock on the cache. A provider may read again to replace its own keys, but a key
 * already held by another provider rejects the whole batch.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Reflection;
using System.Text;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Configuration
{
    public static class ConfigurationManager
    {
        private const string Extension = ".dll";

        private const string AppSettingsSection = "appSettings";

        static ConfigurationManager() {}

        /// <summary>
        /// A null or empty name returns null without loading; otherwise the config is prepared
        /// first, so a stored load error is thrown here.
        /// </summary>
        public static object GetSection(string sectionName)
        {
            if (string.IsNullOrEmpty(sectionName))
            {
                return null;
            }

            PrepareConfigSystem();
            return s_internalConfig.GetSection(sectionName);
        }

        public static void Read(IConfigProvider provider)
        {
            if (provider == null)
            {
                return;
            }

            // The provider's ReadConfiguration runs while the cache lock is held, so reads from
            // other threads wait until it finishes.
            lock (ConfigurationsCache)
            {
                SortedDictionary<string, object> configItems;
                try
                {
                    configItems = provider.ReadConfiguration();
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                // The provider is identified by its runtime type name, so two instances of one
                // provider class count as the same owner.
                string providerName = provider.GetType().ToString();
                string conflictedKeysExceptionMessage;
                bool pass = true;
                // Null or empty results leave the cache untouched, including any keys this
                // provider added earlier.
                if (configItems != null && configItems.Count > 0)
                {
                    // On success this has already removed the provider's earlier entries for these
                    // keys, so the adds below do not collide with them; keys it supplied before
                    // but omits now stay in the cache.
                    pass = ResolveConflictKey(providerName, configItems.Keys, out conflictedKeysExceptionMessage);
                    if (pass)
                    {
                        foreach (var item in configItems)
                        {
                            try
                            {
                                ConfigurationsCache.Add(item.Key, new ConfigurationItem(providerName, item.Value));
                            }
                            catch (Exception e)
                            {
                                throw e;
                            }
                        }
                    }
                    else
                    {
                        // Nothing has been removed or added in this case, so the cache keeps its
                        // previous state.
                        throw new ConfigurationErrorsException(conflictedKeysExceptionMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Returns defaultValue for an empty or unknown key. The read takes the cache lock, as Read
        /// changes the cache under it.
        /// </summary>
        public static object GetvalueByKey(string key, object defaultValue)
        {
            lock (ConfigurationsCache)
            {
                if (string.IsNullOrEmpty(key) || !ConfigurationsCache.ContainsKey(key))
                {
                    return defaultValue;
                }

                ConfigurationItem configurationItem;
                bool pass = ConfigurationsCache.TryGetValue(key, out configurationItem);
                if (!pass)
                {
                    return defaultValue;
                }

                return configurationItem.Value;
            }
        }

        /// <summary>
        /// The first access triggers loading; after a failed load, every access throws the stored
        /// error.
        /// </summary>
        public static NameValueCollection AppSettings
        {
            get
            {
                PrepareConfigSystem();
                return s_appSettings;
            }
        }

        /// <summary>
        /// This is the fast path without the lock; EnsureConfigurationSystem checks the state again
        /// under s_initLock, so only one thread loads.
        /// </summary>
        private static void PrepareConfigSystem()
        {
            if (s_initState < InitState.Usable)
            {
                EnsureConfigurationSystem();
            }

            if (s_initError != null)
            {
                throw s_initError;
            }
        }

        private static void EnsureConfigurationSystem()
        {
            lock (s_initLock)
            {
                // Checked again under the lock, because another thread may have finished loading
                // while this one waited.
                if (s_initState < InitState.Usable)
                {
                    s_initState = InitState.Started;

                    try
                    {
                        string configPath = GetExePath();

                        // Given the assembly path, this opens the config file named after it with
                        // .config appended; for example, Foo.dll opens Foo.dll.config.
                        s_internalConfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(configPath);

                        InjectAppSettings();

                        s_initState = InitState.Usable;
                    }
                    catch (ConfigurationErrorsException ex)
                    {
                        // Completed ranks above Usable, so later calls skip loading and
                        // PrepareConfigSystem rethrows this stored error. Exceptions of other
                        // types leave the state at Started, and the next call tries again.
                        s_initError = ex;
                        s_initState = InitState.Completed;

                        throw s_initError;
                    }
                }
            }
        }
       
        /// <summary>
        /// Copies the host's settings, which are read-only, then adds values only for keys missing
        /// or empty there, so the host configuration wins.
        /// </summary>
        private static void InjectAppSettings()
        {
            s_appSettings = new NameValueCollection(System.Configuration.ConfigurationManager.AppSettings);
            foreach (string key in s_internalConfig.AppSettings.Settings.AllKeys)
            {
                if (string.IsNullOrEmpty(s_appSettings[key]))
                {
                    s_appSettings[key] = s_internalConfig.AppSettings.Settings[key].Value;
                }
            }
        }

        private static string GetExePath()
        {
            return Assembly.GetExecutingAssembly().Location;
        }

        /// <summary>
        /// Removes keys previously added by the same provider, so the provider can reload, unless
        /// keys owned by other providers are found; collects those. Example: on conflict with "A"
        /// and "B", the message is "Conflicted Key(s) found: A,B,".
        /// </summary>
        static bool ResolveConflictKey(string providerName, SortedDictionary<string, object>.KeyCollection keys, out string conflictedKeysExceptionMessage)
        {
            StringBuilder conflictedKeys = new StringBuilder();
            List<string> ownKeys = new List<string>();
            bool noConflict = true;
            conflictedKeysExceptionMessage = "";
            foreach (var key in keys)
            {
                // Empty keys are skipped and never count as conflicts.
                if (!string.IsNullOrEmpty(key) && ConfigurationsCache.ContainsKey(key))
                {
                    ConfigurationItem registeredConfigurationItem;
                    bool pass = ConfigurationsCache.TryGetValue(key, out registeredConfigurationItem);
                    if (pass)
                    {
                        // Provider names compare without regard to case; a null entry counts as
                        // owned, so it gets replaced.
                        if (registeredConfigurationItem == null || (string.Compare(registeredConfigurationItem.ProviderName, providerName, true) == 0))
                        {
                            ownKeys.Add(key);
                        }
                        else
                        {
                            noConflict = false;
                            conflictedKeys.Append(key).Append(",");
                        }
                    }
                }
            }

            // Removal happens only when no key conflicts, so a rejected batch leaves the cache
            // intact. Example: with A owned by P and B by Q, P reading A and C removes A and
            // returns true, while P reading B returns false and changes nothing.
            if (!noConflict)
            {
                conflictedKeysExceptionMessage = conflictedKeys.Insert(0, "Conflicted Key(s) found: ").ToString();
            }
            else
            {
                ownKeys.ForEach(key => ConfigurationsCache.Remove(key));
            }
            return noConflict;
        }

        #region Fields

        private static Exception s_initError;
        private static object s_initLock = new object();
        private static InitState s_initState = InitState.NotStarted;
        private static System.Configuration.Configuration s_internalConfig;
        private static NameValueCollection s_appSettings;
        /// <summary>
        /// Maps each key to its value and owner; it is also the lock object for Read and
        /// GetvalueByKey.
        /// </summary>
        private static SortedDictionary<string, ConfigurationItem> ConfigurationsCache = new SortedDictionary<string, ConfigurationItem>();

        /// <summary>
        /// Ordered so comparisons work: below Usable means not yet loaded, and Completed means
        /// loading failed with a stored configuration error.
        /// </summary>
        private enum InitState
        {
            NotStarted = 0,
            Started = 1,
            Usable = 2,
            Completed = 3,
        };

        #endregion
    }
}
