/*
 * Works out once, in the static constructor, the current product and graphic package names and the
 * folder that holds their data. The static members only return those stored values.
 */
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Welbetor.IA.iPCS.Platform.Infra.Common;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    public class ProductEnvironment
    {
        private static string _dataTopFolder;
        private static string _productName;
		private static string _packageName;

		/// <summary>
		/// Missing CurrentProduct or GraphicPackage, or a config file that cannot be read, falls
		/// back to Platform/Graphic with this assembly's folder. Other exceptions are not caught.
		/// </summary>
		static ProductEnvironment()
        {
			string product;
			string package;
			string productPackageFolder = null;
			try
			{
				NameValueCollection appSettings = ConfigurationManager.AppSettings;
				product = appSettings["CurrentProduct"];
				package = appSettings["GraphicPackage"];
				if (string.IsNullOrEmpty(product) || string.IsNullOrEmpty(package))
				{
					// Thrown on purpose, so missing settings take the same fallback as the catch
					// below.
					throw new ConfigurationErrorsException("Product or Package value not found in configuration");
				}
				
				_productName = product;
				_packageName = package;

				// Fills productPackageFolder through the ref parameter; if the call leaves it
				// null, Directory.Exists(null) is false and the default path is used.
				SystemPath.GetPackageSettingFolder("Products", product, package, ref productPackageFolder);
				
				if (Directory.Exists(productPackageFolder))
				{
					_dataTopFolder = productPackageFolder;
				}
				else
				{
					// A missing folder falls back to this assembly's folder, but unlike the catch
					// below, the configured product and package names are kept.
					_dataTopFolder = GetDefaultPath();
				}
			}
			catch (ConfigurationErrorsException cex)
			{
				Trace.Write(cex);
				_dataTopFolder = GetDefaultPath();
				_productName = "Platform";
				_packageName = "Graphic";
			}
            
        }


		/// <summary>
		/// Returns the directory alone, without the AxHost subfolder that the ActiveX import
		/// default adds.
		/// </summary>
		private static string GetDefaultPath()
        {
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			FileInfo f = new FileInfo(myAssembly.Location);
			return f.DirectoryName;
		}

		public static string GetGraphicPackageDataPath()
        {
			return _dataTopFolder;
        }

		public static string Product
		{
			get
			{
				return _productName;
			}
		}

		public static string Package
		{
			get
			{
				return _packageName;
			}
		}
    }
}
