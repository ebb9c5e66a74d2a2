/*
 * Describes a configuration section as a two-level map. The section's default collection holds
 * typeConfig elements directly under it, each keyed by its type attribute. Each typeConfig is
 * itself a collection of setting elements keyed by key, each carrying a string value and a
 * dataType name. All the collections use BasicMap, so elements appear without add, remove or clear
 * wrappers.
 */
using System.Configuration;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Configuration
{
    public class SectionConfigs : ConfigurationSection
    {
        public SectionConfigs()
        {
        }

        /// <summary>
        /// An empty property name combined with IsDefaultCollection puts the typeConfig elements
        /// directly inside the section element, not under a named child.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public TypeConfigSet ConfigItemsSet
        {
            get
            {
                return (TypeConfigSet)base[""];
            }
            set
            {
                base[""] = value;
            }
        }
    }

    public class TypeConfig : ConfigurationElementCollection
    {
        public TypeConfig()
        {
        }

        /// <summary>
        /// This collection also carries its own type attribute, which TypeConfigSet uses as its
        /// key.
        /// </summary>
        [ConfigurationProperty("type", IsKey = true)]
        public string Type
        {
            get { return (string)base["type"]; }
            set { base["type"] = value; }
        }

        protected override string ElementName
        {
            get
            {
                return "setting";
            }
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        /// <summary>
        /// Builds the setting children, which GetElementKey below then indexes by their key
        /// attribute.
        /// </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            return new Setting();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((Setting)element).Key;
        }

        /// <summary>
        /// Null items are ignored; any other item is added under its Key through BaseAdd.
        /// </summary>
        public void Add(Setting item)
        {
            if (item != null)
            {
                this.BaseAdd(item);
            }
        }
    }

    /// <summary>
    /// One &lt;setting&gt; element: its key, its value and the data type of the value.
    /// </summary>
    public class Setting : ConfigurationElement
    {
        public Setting()
        {
        }

        [ConfigurationProperty("key", IsKey = true)]
        public string Key
        {
            get { return (string)base["key"]; }
            set { base["key"] = value; }
        }

        [ConfigurationProperty("value")]
        public string Value
        {
            get { return (string)base["value"]; }
            set { base["value"] = value; }
        }

        [ConfigurationProperty("dataType")]
        public string DataType
        {
            get { return (string)base["dataType"]; }
            set { base["dataType"] = value; }
        }
    }

    public class TypeConfigSet : ConfigurationElementCollection
    {
        public TypeConfigSet()
        {
        }

        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override string ElementName
        {
            get
            {
                return "typeConfig";
            }
        }

        /// <summary>
        /// Indexes typeConfig elements by their type attribute; the cast holds because
        /// CreateNewElement builds only TypeConfig.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((TypeConfig)element).Type;
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new TypeConfig();
        }
    }
}
