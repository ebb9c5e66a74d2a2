/*
 * Wraps the Windows Forms AxImporter to generate interop wrapper assemblies for an ActiveX file
 * into one output folder. The static constructor fixes that folder once and creates it if missing.
 * It comes from the CurrentProduct and AxFolder app settings, or else is an AxHost folder beside
 * this assembly. If that setup throws an I/O, argument, access or not-supported error, a warning
 * is logged and the folder becomes an empty string. Each public entry point checks that the input
 * file exists, builds importer options aimed at that folder, runs generation and reports the
 * produced assembly paths where it returns them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms.Design;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
	public class AxImportUtil
	{
		private static readonly string DefaultDestnPath = "AxHost";
		/// <summary>
		/// Set once in the static constructor; all three generating methods write into this folder.
		/// </summary>
		private static string _destnDir = null;

        static AxImportUtil()
		{
			// Only the four exception types caught below fall back to an empty folder; any other
			// escapes the static constructor, so the first use of the class fails with
			// TypeInitializationException.
			try
			{
                _destnDir = GetDestinationFolder();
				if (!Directory.Exists(_destnDir))
				{
					Directory.CreateDirectory(_destnDir);
				}
			}
			catch (IOException iex)
			{
				WarnNoDirectory(iex);
			}
			catch (ArgumentException aex)
			{
				WarnNoDirectory(aex);
			}
			catch (UnauthorizedAccessException ua)
			{
				WarnNoDirectory(ua);
			}
			catch (NotSupportedException ns)
			{
				WarnNoDirectory(ns);
			}
		}

		private static void WarnNoDirectory(Exception ex)
		{
			// The folder is blanked after logging, so imports that follow pass an empty string as
			// the output directory.
			CommonLoger.Instance.Warn("Error getting ActiveX import folder" + _destnDir, ex);
			_destnDir = string.Empty;
		}

        public static string DestinationFolder
        {
            get { return _destnDir; }
        }		

        /// <summary>
        /// Regenerates and overwrites existing wrappers, discarding the list of produced
        /// assemblies; a missing file throws FileNotFoundException before the importer is created.
        /// </summary>
        public static void Import(string axFile)
		{
			FileInfo fileInfo = GetFileInfo(axFile);

			AxImporter.Options options = new AxImporter.Options();
			options.outputDirectory = _destnDir;
			options.silentMode = true;
			options.overwriteRCW = true;

			AxImporter axImporter = new AxImporter(options);
			axImporter.GenerateFromFile(fileInfo);
		}

		/// <summary>
		/// Unlike the options built in Import(string) and GenerateWrappers, these keep existing
		/// wrappers (overwriteRCW is false); only the out-parameter Import uses them.
		/// </summary>
		private static AxImporter.Options PrepareOptions()
		{
			AxImporter.Options options = new AxImporter.Options();
			options.outputDirectory = _destnDir;
			options.silentMode = true;
			options.overwriteRCW = false;
			return options;
		}

		/// <summary>
		/// Rebuilds the result from the importer after a failed run. Each listed assembly is kept,
		/// and a sibling with the same name plus an Ax prefix is added when it exists on disk and
		/// is not yet listed. Example: C:\d\Foo.dll also adds C:\d\AxFoo.dll if that file exists.
		/// </summary>
		private static List<string> GetGeneratedFiles(AxImporter importer)
		{
			List<string> fileNames = new List<string>();
			foreach (string file in importer.GeneratedAssemblies)
			{
				fileNames.Add(file);

				string activeXAssemblyPath = Path.GetDirectoryName(file);
				string activeXAssemblyFileName = "Ax" + Path.GetFileName(file);
				string activeXAssemblyFilePath = Path.Combine(activeXAssemblyPath, activeXAssemblyFileName);
				if (File.Exists(activeXAssemblyFilePath) && !fileNames.Contains(activeXAssemblyFilePath))
				{
				    fileNames.Add(activeXAssemblyFilePath);
				}
			}
			
			return fileNames;
		}

		/// <summary>
		/// Any exception thrown inside the try is swallowed; the result then comes from
		/// GetGeneratedFiles instead of the importer's own list.
		/// </summary>
		public static void Import(string axFile, out string[] generatedAssemblies)
		{
			List<string> generatedAssemblyPath = null;
			FileInfo fileInfo = GetFileInfo(axFile);

			AxImporter.Options	options = PrepareOptions();
			AxImporter axImporter = null;
			bool generatedExistingModel = false;
			try
			{
				axImporter = new AxImporter(options);
				axImporter.GenerateFromFile(fileInfo);
			}
			catch (Exception)
			{
				generatedExistingModel = true;
			}
			
			if (generatedExistingModel)
			{
				generatedAssemblyPath = GetGeneratedFiles(axImporter);
				generatedAssemblies = generatedAssemblyPath.ToArray();

				return;
			}

			generatedAssemblies = axImporter.GeneratedAssemblies;
		}

		/// <summary>
		/// Generates like the one-argument Import, overwriting existing wrappers, but returns the
		/// importer's list of generated assembly paths.
		/// </summary>
		public static string[] GenerateWrappers(string axFile)
		{
			FileInfo fileInfo = GetFileInfo(axFile);

			AxImporter.Options options = new AxImporter.Options();
			options.outputDirectory = _destnDir;
			options.silentMode = true;
			options.overwriteRCW = true;

			AxImporter axImporter = new AxImporter(options);
			axImporter.GenerateFromFile(fileInfo);

			return axImporter.GeneratedAssemblies;
		}

		private static FileInfo GetFileInfo(string axFile)
		{
			FileInfo fileInfo = new FileInfo(axFile);
			// Checked up front, so a missing input throws FileNotFoundException before any
			// importer work starts.
			if (!fileInfo.Exists)
			{
				throw new FileNotFoundException(string.Format(Resource.FileNotFound, axFile));
			}

			return fileInfo;
		}

		/// <summary>
		/// Builds Program
		/// Files\WELBETOR\IA\iPCS\Products\&lt;CurrentProduct&gt;\Program\&lt;AxFolder&gt;; either
		/// setting missing or a configuration error falls back to the default path.
		/// </summary>
		private static string GetDestinationFolder()
		{
			string destinationFolder;
			try
			{
				NameValueCollection appSettings = ConfigurationManager.AppSettings;
				string product = appSettings["CurrentProduct"];
				string axFolder = appSettings["AxFolder"];
				if (string.IsNullOrEmpty(product) || string.IsNullOrEmpty(axFolder))
				{
					CommonLoger.Instance.Warn("ActiveX Import destination folder not found in configuration file");
					destinationFolder = GetDefaultPath();
				}
				else
				{
					// The path is joined by plain concatenation under Program Files; for example,
					// product P and folder X end in ...\Products\P\Program\X.
					string programFiles = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
					destinationFolder = string.Concat(
								 programFiles, @"\WELBETOR\IA\iPCS\Products\",
								 product, @"\Program\", axFolder);
				}
			}
			catch (ConfigurationErrorsException cex)
			{
				CommonLoger.Instance.Warn(cex.ToString());
				destinationFolder = GetDefaultPath();
			}
			return destinationFolder;
		}

		/// <summary>
		/// Example: with this assembly in C:\App, returns C:\App\AxHost; the static constructor
		/// creates the folder if it is missing.
		/// </summary>
		private static string GetDefaultPath()
		{
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			FileInfo f = new FileInfo(myAssembly.Location);
			return f.DirectoryName + "\\" + DefaultDestnPath;
		}
	}
}
