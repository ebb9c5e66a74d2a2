/*
 * Maps one Component configuration element to four string attributes, read and written through the
 * base ConfigurationElement indexer. ComponentType is the key attribute that the Components
 * collection uses to index elements; the other three hold property names as plain strings.
 */
using System.Configuration;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    public class Component : ConfigurationElement
    {
        private const string COMPONENTTYPE = "ComponentType";

        /// <summary>
        /// IsKey makes this attribute the element's identity, and Components.GetElementKey returns
        /// it, so two elements with the same type share one key.
        /// </summary>
        [ConfigurationProperty(COMPONENTTYPE, IsKey = true)]
        public string ComponentType
        {
            get { return ((string) (base[COMPONENTTYPE])); }
            set { base[COMPONENTTYPE] = value; }
        }

        private const string DISPLAYTABFILLPROPERTYNAME = "DisplayTabFillPropertyName";

        [ConfigurationProperty(DISPLAYTABFILLPROPERTYNAME)]
        public string DisplayTabFillPropertyName
        {
            get { return ((string) (base[DISPLAYTABFILLPROPERTYNAME])); }
            set { base[DISPLAYTABFILLPROPERTYNAME] = value; }
        }

        private const string FILLCOLORPROPERTYNAME = "FillColorPropertyName";

        [ConfigurationProperty(FILLCOLORPROPERTYNAME)]
        public string FillColorPropertyName
        {
            get { return ((string) (base[FILLCOLORPROPERTYNAME])); }
            set { base[FILLCOLORPROPERTYNAME] = value; }
        }

        private const string STROKECOLORPROPERTYNAME = "StrokeColorPropertyName";

        [ConfigurationProperty(STROKECOLORPROPERTYNAME)]
        public string StrokeColorPropertyName
        {
            get { return ((string) (base[STROKECOLORPROPERTYNAME])); }
            set { base[STROKECOLORPROPERTYNAME] = value; }
        }

        /// <summary>
        /// The configuration system creates elements through CreateNewElement with this constructor
        /// before it fills in their attributes.
        /// </summary>
        public Component()
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor, then sets each attribute through its property,
        /// so every value lands in the base indexer.
        /// </summary>
        public Component(string componentType, string displayTabFillPropertyName, string fillColorPropertyName, string strokeColorPropertyName)
            : this()
        {
            ComponentType = componentType;
            DisplayTabFillPropertyName = displayTabFillPropertyName;
            FillColorPropertyName = fillColorPropertyName;
            StrokeColorPropertyName = strokeColorPropertyName;
        }
    }
}
