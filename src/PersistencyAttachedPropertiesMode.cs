namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    /// <summary>
    /// This enum provides enumerated values for all the binary serializing capabilities to be used in Extended AttachedProperties classes
    /// </summary>
    public enum PersistencyAttachedPropertiesMode
    {
        /// <summary>
        /// Default is zero, so an unset value does not save in the builder.
        /// </summary>
        Default,
        /// <summary>
        /// Marks attached properties that are saved when the builder serialises.
        /// </summary>
        SaveInBuilder
    }
}
