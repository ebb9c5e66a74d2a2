/*
 * A collection of Component elements written directly as Component children (BasicMap, so there
 * are no add or remove wrappers), each keyed by its ComponentType.
 */
using System.Configuration;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    public class Components : ConfigurationElementCollection
    {
        private const string COMPONENT = "Component";

        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override string ElementName
        {
            get { return COMPONENT; }
        }

        /// <summary>
        /// The cast holds because CreateNewElement builds only Component instances.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((Component)element).ComponentType;
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new Component();
        }
    }
}
