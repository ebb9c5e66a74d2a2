/*
 * Acts both as the configuration section type and as a static factory. The static constructor
 * reads the GraphicBuilderSettingGroup/FavoriteColorSection section through this library's own
 * ConfigurationManager, so it comes from this assembly's config file. On failure it logs and
 * leaves the section null; MaxFavoriteColorCount then reports 0 and GetConfigurationManager
 * returns null. Otherwise the section's configured type name is used to create the color manager.
 */
using System;
using System.Configuration;
using Welbetor.IA.iPCS.Platform.View.Graphic.Common.Configuration;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
	public class FavoriteColorManagerFactory : ConfigurationSection
	{
		
        #region Constructors
        public FavoriteColorManagerFactory()
        {
        }

        static FavoriteColorManagerFactory()
        {
            try
            {
                // The as cast yields null when the section is absent or declared with another
                // type, which leads to the same fallback as an error.
                configSection = Configuration.ConfigurationManager.GetSection(configPath) as FavoriteColorManagerFactory;
            }
            catch (Exception ex)
            {
                CommonLoger.Instance.Warn(ex.Message, ex);
            }
        }

        public FavoriteColorManagerFactory(
            string configAssemblyName,
			int maxColorCount)
        {
            this.ConfigAssemblyName = configAssemblyName;
            this.MaxColorCount = maxColorCount;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The value is passed to Type.GetType as a type name, so it must be assembly-qualified
        /// unless the type lives in this assembly or mscorlib.
        /// </summary>
        [ConfigurationProperty(assemblyNamePropertyName, IsRequired = true)]
        public string ConfigAssemblyName
        {
            get
            {
                return (string)base[assemblyNamePropertyName];
            }
            set
            {
                base[assemblyNamePropertyName] = value;
            }
        }

        /// <summary>
        /// Defaults to 500 when the attribute is absent; the validator rejects negative values when
        /// the section is read.
        /// </summary>
        [ConfigurationProperty(maxColorCountPropertyName, DefaultValue = defaultMaxColorCount)]
        [IntegerValidator(MinValue = 0)]
        public int MaxColorCount
        {
            get
            {
                return (int)base[maxColorCountPropertyName];
            }
            set
            {
                base[maxColorCountPropertyName] = value;
            }
        }

        public static int MaxFavoriteColorCount
        {
            get
            {
                if (configSection == null)
                {
                    return 0;
                }

                return configSection.MaxColorCount;
            }
        }
        #endregion

        #region Static method
        public static IFavoriteColorConfigManager GetConfigurationManager()
        {
            IFavoriteColorConfigManager result = null;
            if (configSection == null)
            {
                return result;
            }
            try
            {
                // An unknown name makes Type.GetType return null, and the as cast gives null for a
                // type that does not implement IFavoriteColorConfigManager; both leave result
                // null. Creation needs a public parameterless constructor, and errors during it
                // are logged.
                Type newType = Type.GetType(configSection.ConfigAssemblyName);
                if (newType != null)
                {
                    result = Activator.CreateInstance(newType) as IFavoriteColorConfigManager;
                }
            }
            catch (Exception ex)
            {
                CommonLoger.Instance.Warn(ex.Message, ex);
            }
            return result;
        }
        #endregion

        #region Private Fields
        private const string configPath = "GraphicBuilderSettingGroup/FavoriteColorSection";
        private const int defaultMaxColorCount = 500;
		private const string maxColorCountPropertyName = "maxColorCount";
        private const string assemblyNamePropertyName = "favoriteColorManagerAssemblyName";
        private static FavoriteColorManagerFactory configSection;
        #endregion
    }
}
