using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    /// <summary>
    /// Class containing runtime components config helper methods to access the lists
    /// of allowed components.
    /// This class is a singleton class as required by Engineering
    /// </summary>
    public sealed class SelectedComponentsConfigHelper
    {
        /// <summary>
        /// Defines the section name used in the Config file
        /// </summary>
        private const string SELECTEDCOMPONENTSUPDATEPROPERTY = "SelectedComponentsUpdateProperty";

        /// <summary>
        /// Singleton class instance
        /// </summary>
        private static SelectedComponentsConfigHelper singletonInstance;

        /// <summary>
        /// Cache for componentconfigtable
        /// </summary>
        private static Dictionary<string, Component> _componentConfigTable = new Dictionary<string, Component>();

        /// <summary>
        /// Cache for fillcolorpropertynames
        /// </summary>
        private static Dictionary<string, string> _fillColorPropertyNames = new Dictionary<string, string>();

        /// <summary>
        /// Cache for strokecolorpropertynames
        /// </summary>
        private static Dictionary<string, string> _strokeColorPropertyNames = new Dictionary<string, string>();

        #region Constructor
        /// <summary>
        /// A private constructor for singleton
        /// </summary>
        private SelectedComponentsConfigHelper()
        {
            // The component table must be filled first, because the colour dictionaries are built
            // from its values.
            BuildComponentTableFromConfig();
            BuildFillAndStrokeColorDictionary();
        }
        #endregion

        #region private Methods

        /// <summary>
        /// This method builds up the FillColor and StrokeColor Dictionaries from the Component ConfigTable
        /// </summary>
        private void BuildFillAndStrokeColorDictionary()
        {
            // Only non-blank names are added; a name made only of spaces counts as not configured.
            foreach (Component componentConfig in _componentConfigTable.Values)
            {
                if (componentConfig.FillColorPropertyName != null && componentConfig.FillColorPropertyName.Trim().Length != 0)
                {
                    // These colour dictionaries use Add, so when the helper is built a second time
                    // in the same process the static tables already hold the keys and Add throws.
                    _fillColorPropertyNames.Add(componentConfig.ComponentType, componentConfig.FillColorPropertyName);
                }
                if (componentConfig.StrokeColorPropertyName != null && componentConfig.StrokeColorPropertyName.Trim().Length != 0)
                {
                    _strokeColorPropertyNames.Add(componentConfig.ComponentType, componentConfig.StrokeColorPropertyName);
                }
            }
        }

        /// <summary>
        /// This methods deserializes the component objects from the config
        /// </summary>
        private void BuildComponentTableFromConfig()
        {
            // The section is read from the application's default config file; if it is absent, all
            // tables stay empty and lookups return null.
            SelectedComponentsUpdateProperty componentCollection = 
                Configuration.ConfigurationManager.GetSection(SELECTEDCOMPONENTSUPDATEPROPERTY) as SelectedComponentsUpdateProperty;

            if (null == componentCollection) return;
                
            foreach (Component componentConfig in componentCollection.ComponentCollectionSet)
            {
                // A duplicate ComponentType in config makes Add throw from the constructor, so
                // Instance fails.
                _componentConfigTable.Add(componentConfig.ComponentType, componentConfig);
            }

        }
        #endregion

        #region public properties and methods
        /// <summary>
        /// A static read-only property to access the Singleton class instance
        /// </summary>
        public static SelectedComponentsConfigHelper Instance
        {
            get
            {
                // Creation is not locked, so two threads calling at the same time can each build
                // an instance.
                if (null == singletonInstance)
                {
                    singletonInstance = new SelectedComponentsConfigHelper();
                }
                return singletonInstance;
            }
        }

        /// <summary>
        /// This method returns the DisplayTab Fill color property name for the selected component
        /// </summary>
        /// <param name="graphicsComponent">selected component</param>
        /// <returns>propety name</returns>
        public string GetComponentDisplayFillPropertyName(UIElement graphicsComponent)
        {
            Component component;
            // Lookup is by exact runtime type full name, so a subclass does not inherit its base
            // type's entry.
            string key = graphicsComponent.GetType().FullName;
            if (_componentConfigTable.TryGetValue(key, out component))
            {
                return component.DisplayTabFillPropertyName;
            }
            return null;
        }

        /// <summary>
        /// This methods returns the Ribbon stroke property name for the selected component
        /// </summary>
        /// <param name="graphicComponent">selected component</param>
        /// <returns>property name</returns>
        public string GetComponentRibbonStrokePropertyName(UIElement graphicComponent)
        {
            string strKey = graphicComponent.GetType().FullName;
            string value;
            if (_strokeColorPropertyNames.TryGetValue(strKey, out value))
                return value;

            return null;
        }

        /// <summary>
        /// This methods returns the Ribbon Fill property name for the selected component
        /// </summary>
        /// <param name="graphicComponent">selected component</param>
        /// <returns>property name</returns>
        public string GetComponentRibbonFillPropertyName(UIElement graphicComponent)
        {
            string strKey = graphicComponent.GetType().FullName;
            string value;
            if (_fillColorPropertyNames.TryGetValue(strKey, out value))
                return value;

            return null;
        }

        /// <summary>
        /// returns all the fill color property names
        /// </summary>
        /// <returns>Fill color property names by component type</returns>
        public Dictionary<string, string> GetAllFillColorPropertyNames()
        {
            // The live static dictionary is returned, not a copy; changes made by the caller
            // affect every later lookup.
            return _fillColorPropertyNames;
        }

        /// <summary>
        /// returns all the stroke color property names
        /// </summary>
        /// <returns>Stroke color property names by component type</returns>
        public Dictionary<string, string> GetAllStrokeColorPropertyNames()
        {
            return _strokeColorPropertyNames;
        }
        #endregion
    }
}
