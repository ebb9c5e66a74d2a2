/*
 * Defines the ComponentID attached property for WPF objects, stored as a uint. It tells
 * serializers to persist the value only while PersistencyModeUpdater has switched the global mode
 * to CustomBinary.
 */
using System.Windows;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    public class CommonProperties
    {
        /// <summary>
        /// Metadata default is 0, a value of the property's type uint.
        /// </summary>
        public static DependencyProperty ComponentIDProperty =
            DependencyProperty.RegisterAttached("ComponentID", typeof(uint), typeof(CommonProperties), new PropertyMetadata((uint)0));

        public static uint GetComponentID(DependencyObject obj)
        {
            return (uint)obj.GetValue(ComponentIDProperty);
        }

        public static void SetComponentID(DependencyObject obj, uint value)
        {
            obj.SetValue(ComponentIDProperty, value);
        }

        /// <summary>
        /// Follows the ShouldSerialize naming pattern; it returns false in every other mode, so the
        /// value is left out of normal output.
        /// </summary>
        public static bool ShouldSerializeComponentID(DependencyObject obj)
        {
            return PersistencyModeHolder.Mode == PersistencyMode.CustomBinary;
        }
    }
}
