using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    /// <summary>
    /// Utility class for loading resources from .Net assemblies.
    /// </summary>
    public static class ResourceLoader
    {
        /// <summary>
        /// Cache of local DrawingImages of buttons.
        /// key: xamlPathRelativeToDll.resourceKey
        /// </summary>
        private static Dictionary<string, DrawingImage> drawingImageCache =
            new Dictionary<string, DrawingImage>();

        /// <summary>
        /// Get a DrawingImage by its resource key from a xaml resource dictionary embedded in an assembly.
        /// </summary>
        /// <param name="sourceAssembly">Assembly that contains the xaml file as a manifest resource.</param>
        /// <param name="xamlFileName">Manifest resource name of the xaml file</param>
        /// <param name="resourceKey">Resource key of the DrawingImage</param>
        /// <returns>The DrawingImage, or null if it is not found</returns>
        public static DrawingImage LoadDrawingImage(Assembly sourceAssembly, string xamlFileName, string resourceKey)
        {
            // Any null or empty argument skips the cache entirely and returns null.
            DrawingImage ret = null;

            if (null != sourceAssembly
                && !String.IsNullOrEmpty(xamlFileName)
                && !String.IsNullOrEmpty(resourceKey))
            {
                // The key joins the manifest name and the resource key, so the same resource key
                // in two files is cached separately.
                string drawingKey = xamlFileName + "." + resourceKey;
                // The dictionary has no locking, so this cache assumes calls from one thread,
                // normally the UI thread.
                if (!drawingImageCache.TryGetValue(drawingKey, out ret))
                {
                    // If the resource is missing, GetManifestResourceStream returns null and
                    // XmlReader.Create throws; the null check below cannot catch that case.
                    // CloseInput makes disposing the reader close the resource stream as well.
                    using (XmlReader xmlReader = XmlReader.Create(sourceAssembly.GetManifestResourceStream(xamlFileName), new XmlReaderSettings { CloseInput = true }))
                    if (null != xmlReader)
                    {
                        ResourceDictionary resDict = XamlReader.Load(xmlReader) as ResourceDictionary;

                        if (null != resDict)
                        {
                            ret = resDict[resourceKey] as DrawingImage;

                            if (null != ret
                                && ret.CanFreeze)
                            {
                                // A frozen image can be shared across every element that uses the
                                // cached instance, and frozen objects can be used from other
                                // threads.
                                ret.Freeze(); // Cheap performance gain (about 7% faster rendering)
                            }
                        }
                    }

                    // A null result is cached too, so a key that cannot be resolved is not parsed
                    // again on each call.
                    drawingImageCache.Add(drawingKey, ret);
                }
            }

            return ret;
        }
    }
}
