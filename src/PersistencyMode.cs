namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    /// <summary>
    /// Persistency mode of the graphic components
    /// </summary>
    public enum PersistencyMode
    {
        /// <summary>
        /// Default is zero, so an uninitialised value means the default persistency.
        /// </summary>
        Default,
        /// <summary>
        /// Selects custom binary persistence of components.
        /// </summary>
        CustomBinary
    }
}
