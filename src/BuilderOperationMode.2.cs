namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    /// <summary>
    /// Builder view operation mode value.
    /// </summary>
    public enum BuilderOperationMode
    {
        /// <summary>
        /// Default is zero, so an unset mode is not Engineering.
        /// </summary>
        Default,
        /// <summary>
        /// Engineering view operation mode.
        /// </summary>
        Engineering
    }
}
