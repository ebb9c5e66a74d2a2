using System.Configuration;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    /// <summary>
    /// This class contains the components collection which are selected
    /// in order to update the property on the form
    /// </summary>
    public class SelectedComponentsUpdateProperty : ConfigurationSection
    {
        /// <summary>
        /// Collection property to store the components configurations
        /// </summary>
        [ConfigurationProperty(EMPTY, IsDefaultCollection = true)]
        public Components ComponentCollectionSet
        {
            get
            {
                // The empty property name together with IsDefaultCollection lets component
                // elements sit directly under the section element with no wrapper element.
                return (Components)this[EMPTY];
            }
            set
            {
                this[EMPTY] = value;
            }
        }

        /// <summary>
        /// Defines the Empty string
        /// </summary>
        private const string EMPTY = "";
    }
}
