using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    /// <summary>
    /// This class provide the utility methods to get the destination folder(s) for the dot net component to download.
    /// </summary>
    public static class DotNetCompUtil
    {
        /// <summary>
        /// Default path for the dotnet comp
        /// </summary>
        private static readonly string DefaultDestnPath;

        /// <summary>
        /// Static constructor to initialize the configurations (current product's name, 
        /// whether to use dotnet comp, and the download destination folder).
        /// </summary>
        static DotNetCompUtil()
        {
            // Set before any branch that can return early, so GetDefaultPath always sees a value.
            DefaultDestnPath = "DotNetComp";
            string productName, strDestnConfig;

            try
            {
                // The out parameter writes the static field directly; only
                // ConfigurationErrorsException is caught here, so any other exception escapes and
                // makes the type unusable.
                LoadConfigurations(out productName, out strDestnConfig, out _isDestnDefined);
            }
            catch (ConfigurationErrorsException ex)
            {
                CommonLoger.Instance.Warn(ex.ToString());
                // On failure, an empty list rather than null is kept, so DestinationFolders is
                // never null when configuration fails.
                _destnFolders = new List<string>();
                _isDestnDefined = false;
                return;
            }

            // When no destination is defined, _destnFolders is left null, so DestinationFolders
            // returns null; callers should check IsDestinationDefined first.
            if (_isDestnDefined)
            {
                try
                {
                    _destnFolders = InitDestinationFolders(productName, strDestnConfig);
                }
                catch (Exception ex)
                {
                    CommonLoger.Instance.Warn(ex.ToString());
                    _destnFolders = new List<string>();
                    _isDestnDefined = false;
                }
            }
        }

        /// <summary>
        /// The collection of folders the dot net component will be downloaded to.
        /// </summary>
        public static IList<string> DestinationFolders
        {
            get
            {
                return _destnFolders;
            }
        }

        /// <summary>
        /// Indicate whether has DN component destination folders configured.
        /// </summary>
        public static bool IsDestinationDefined
        {
            get
            {
                return _isDestnDefined;
            }
        }

        /// <summary>
        /// Get the destination folders configuration from the product config file.
        /// </summary>
        /// <param name="productName">Current product name</param>
        /// <param name="strDestnConfig">Configured destination folders</param>
        /// <param name="isDestnDefined">Whether destination folders are used</param>
        private static void LoadConfigurations(out string productName, out string strDestnConfig, out bool isDestnDefined)
        {
            System.Collections.Specialized.NameValueCollection settings = ConfigurationManager.AppSettings;
            string strUseDotNetComp = settings["UseDotNetComp"];
            productName = settings["CurrentProduct"];
            strDestnConfig = settings["DotNetCompFolder"];

            // Both CurrentProduct and DotNetCompFolder are required; a missing value turns the
            // feature off instead of using defaults.
            if (string.IsNullOrEmpty(productName) || string.IsNullOrEmpty(strDestnConfig))
            {
                CommonLoger.Instance.Warn("DotNet component loading folders not found in configuration file");
                isDestnDefined = false;
                return;
            }

            if (string.IsNullOrEmpty(strUseDotNetComp))
            {
                isDestnDefined = false;
                return;
            }

            try
            {
                // Boolean.Parse accepts only "true" or "false", ignoring case and surrounding
                // white space; "1" or "yes" throws FormatException.
                isDestnDefined = Boolean.Parse(strUseDotNetComp);
            }
            catch (FormatException)
            {
                // value of UseDotNetComp must be a string representing a bool value.
                // try-catch to avoid error message pop-up.
                isDestnDefined = false;
            }
        }

        /// <summary>
        /// Initialize the collection of destination folder for downloading the dot net component
        /// according to the passed-in config value
        /// </summary>
        /// <param name="productName">Current product name</param>
        /// <param name="strDestnConfig">Configured destination folders</param>
        /// <returns>Destination folders</returns>
        private static List<string> InitDestinationFolders(string productName, string strDestnConfig)
        {
            // Entries are separated by ';', the Windows path separator, and empty entries are
            // dropped, so "a;;b" gives two folders.
            string[] destnRelativePaths =
                strDestnConfig.Split(new char[] { Path.PathSeparator }, StringSplitOptions.RemoveEmptyEntries);

            // Relative folders resolve under Program Files, then the product's Program folder.
            string destnBasePath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)
                + @"\WELBETOR\IA\iPCS\Products\" + productName + @"\Program\";

            return GetDestinationFolders(destnRelativePaths, destnBasePath);
        }

        /// <summary>
        /// For the path(s) defined in the Destination folder, resolve absolute paths
        /// against the base path and get the destination paths.
        /// </summary>
        /// <param name="folders">Configured folders</param>
        /// <param name="destnBasePath">Base path for relative folders</param>
        /// <returns>Destination folders, or the default path if none is valid</returns>
        private static List<string> GetDestinationFolders(string[] folders, string destnBasePath)
        {
            List<string> destinations = new List<string>();
            if (folders == null || folders.Length == 0)
            {
                // If no folders are configured, the fallback is the DotNetComp folder next to this
                // assembly.
                return GetDefaultPath();
            }
            destinations.Capacity = folders.Length;

            // The result is discarded, and no check against probing paths is made here.
            GetProbingPaths();

            foreach (string folder in folders)
            {
                try
                {
                    // A rooted entry is used as written; a relative one is combined with the base
                    // path.
                    string fullPath = Path.IsPathRooted(folder) ? folder : Path.Combine(destnBasePath, folder);
                    // DirectoryInfo normalises the path, so for example "..\x" becomes an absolute
                    // path; a path it rejects is logged and skipped.
                    destinations.Add(new DirectoryInfo(fullPath).FullName);
                }
                catch (Exception ex)
                {
                    CommonLoger.Instance.Warn("Error getting default DotNetComp folder: " +
                        "Path '" + folder + "' is not a valid path.", ex);
                }
            }

            // If every entry was invalid, the default folder is used so the list is never empty.
            if (destinations.Count == 0)
            {
                return GetDefaultPath();
            }

            return destinations;
        }

        /// <summary>
        /// Get the names of WD/Builder AppDomain's BinPath
        /// </summary>
        /// <returns>Probing path directories</returns>
        private static List<DirectoryInfo> GetProbingPaths()
        {
            List<DirectoryInfo> probingPaths = new List<DirectoryInfo>();

            // if config file doen't have binPath element (BinPath is empty),return
            if (string.IsNullOrEmpty(AppDomain.CurrentDomain.SetupInformation.PrivateBinPath))
            {
                return probingPaths;
            }

            string[] relativePaths = AppDomain.CurrentDomain.RelativeSearchPath.Split(
                new char[] { Path.PathSeparator }, StringSplitOptions.RemoveEmptyEntries);
            string baseDir = Path.GetDirectoryName(Path.GetFullPath(Assembly.GetExecutingAssembly().Location));

            foreach (string searchPath in relativePaths)
            {
                if (string.IsNullOrEmpty(searchPath)) continue;

                try
                {
                    string probingFolder = searchPath;
                    if (!Path.IsPathRooted(searchPath))
                    {
                        // A relative entry resolves against this assembly's folder.
                        probingFolder = Path.Combine(baseDir, searchPath);
                    }

                    DirectoryInfo probingPath = new DirectoryInfo(probingFolder);
                    probingPaths.Add(probingPath);
                }
                catch (Exception ex)
                {
                    CommonLoger.Instance.Warn("Probing path '" + searchPath + "' is not a valid path.", ex);
                }
            }

            return probingPaths;
        }

        /// <summary>
        /// Check if the destinatin folder is included AppDomain's probing path.
        /// </summary>
        /// <param name="destnDir">Destination folder</param>
        /// <param name="probingPaths">Probing paths</param>
        /// <returns>True if the destination folder is a probing path</returns>
        private static bool IsDestnIncludedInProbing(DirectoryInfo destnDir, List<DirectoryInfo> probingPaths)
        {
            foreach (DirectoryInfo probingPath in probingPaths)
            {
                // The comparison is ordinal and case-sensitive, so paths that differ only in case
                // do not match.
                if (destnDir.FullName == probingPath.FullName) return true;
            }
            return false;
        }

        /// <summary>
        /// Get the default destination path, when the Destination Path is Null
        /// </summary>
        /// <returns>List holding the default destination path</returns>
        private static List<string> GetDefaultPath()
        {
            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            FileInfo assemblyFileInfo = new FileInfo(thisAssembly.Location);
            List<string> defaultPaths = new List<string>();
            defaultPaths.Add(Path.Combine(assemblyFileInfo.DirectoryName, DefaultDestnPath));
            return defaultPaths; 
        }

        #region Private Data Members

        /// <summary>
        /// Backing store of the destiniation folder(s).
        /// </summary>
        private static List<string> _destnFolders;

        /// <summary>
        /// Backing store of indicates if there's any destination folder being configured.
        /// </summary>
        private static bool _isDestnDefined;

        #endregion
    }
}
