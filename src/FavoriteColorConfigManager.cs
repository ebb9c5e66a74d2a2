/*
 * Reads favorite colors from ETC\GraphicColorConfig.xml under a project folder that subclasses
 * resolve, and hands them out one at a time. Initialize must run first: it resets the cursor and
 * caches the FavoriteColorInfo nodes. GetNextFavoriteColor then advances that cursor, skipping
 * unusable entries, until it fills in a color or the list ends. The cursor and node list belong to
 * each instance, and the sequence restarts only when Initialize is called again.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Media;
using System.Xml;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
	public abstract class FavoriteColorConfigManager : IFavoriteColorConfigManager
	{
		#region constants
        private const string ConstConfigFilename = @"ETC\GraphicColorConfig.xml";
		private const string ConstConfigColorXPath = @"/FavoriteColorInfos/FavoriteColorInfo";
		#endregion

		#region Fields
        /// <summary>
        /// A type converter for the WPF Color, shared by all instances; it accepts named colors and
        /// hex strings such as #FF0000.
        /// </summary>
        private static TypeConverter converter = TypeDescriptor.GetConverter(typeof(Color));

        private XmlNodeList colorInfosXml;
        /// <summary>
        /// Index of the last node examined; -1 means before the first.
        /// </summary>
        private int position = -1;
        #endregion

        #region Constructors
        public FavoriteColorConfigManager()
        {
        }
        #endregion

        #region Protected abstract method
		protected abstract string GetCurrentProjectName();
		#endregion

		#region Protected abstract method
		protected abstract string GetCurrentProjectPath(string projectName);
        #endregion

        #region Interface Methods
        public void Initialize()
        {
            this.position = -1;

            //  Get project path
            string productPath = GetCurrentProjectPath(GetCurrentProjectName());
            // Returns early with the cursor reset; any node list from an earlier Initialize is
            // kept.
            if (string.IsNullOrEmpty(productPath))
            {
                return;
            }

            //  Get configuration file
            productPath = Path.Combine(productPath, ConstConfigFilename);

            //  Load file
            XmlDocument xmlDoc = new XmlDocument();
            // Stops the document from resolving external resources it references.
            xmlDoc.XmlResolver = null;
            try
            {
                // ReadWrite sharing lets the file be read while another process has it open for
                // writing.
                using (Stream configStream = new FileStream(productPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    xmlDoc.Load(configStream);
                    //  Get all FavoriteColorInfo node
                    this.colorInfosXml = xmlDoc.SelectNodes(ConstConfigColorXPath);
                }
            }
            catch (Exception ex)
            {
                // Load failures are logged, not thrown; GetNextFavoriteColor then returns false
                // unless an earlier call cached a list.
                CommonLoger.Instance.Warn(ex.Message, ex);
            }
        }

		public bool GetNextFavoriteColor(FavoriteColorConfigData data)
        {
			bool exist = false;
            if (this.colorInfosXml == null || data == null)
            {
                return exist;
            }

            // Each FavoriteColorInfo item
            while (!exist)
            {
                // Advanced before indexing, so the first read is at index 0; past the end the
                // node-list indexer returns null and the loop stops with false.
                this.position++;
                XmlElement colorInfo = this.colorInfosXml[this.position] as XmlElement;
                if (colorInfo == null)
                {
                    break;
                }

                try
                {
                    //  Get color
                    string colorStr = colorInfo.SelectSingleNode("@Color").Value;
                    // A missing Color attribute throws at .Value above, the catch logs it and the
                    // loop moves on; an empty one is skipped here.
                    if (string.IsNullOrEmpty(colorStr))
                    {
                        continue;
                    }

                    //  Get name based on current language
                    string xmlAttributeXPath = "@Name." + Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;
                    // Example: under culture de-DE this looks up Name.de, then falls back to the
                    // plain Name attribute.
                    XmlAttribute nameAttribute = colorInfo.SelectSingleNode(xmlAttributeXPath) as XmlAttribute;
                    if (nameAttribute == null)
                    {
                        nameAttribute = colorInfo.SelectSingleNode("@Name") as XmlAttribute;
                    }

                    //  Check color
                    data.Color = (Color) converter.ConvertFromString(colorStr);
                    // Transparent entries are skipped, but data.Color has already been overwritten
                    // with them.
                    if (data.Color == Colors.Transparent)
                    {
                        continue;
                    }

                    //  Get name
                    data.Name = colorStr;

                    //  Use with name in Name.xx if it is avaiable, default is Color value
                    data.CustomName = (nameAttribute == null) ? data.Name : nameAttribute.Value;
                    // Example: Color #FF0000 with Name.en Red under en-US gives Name #FF0000 and
                    // CustomName Red.
                    exist = true;
                }
                catch (Exception ex)
                {
                    CommonLoger.Instance.Warn(ex.Message, ex);
                }
            }

            return exist;
        }
		#endregion
	}
}
