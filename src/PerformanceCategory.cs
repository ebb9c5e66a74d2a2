namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    /// <summary>
    /// Performance Category
    /// </summary>
    public enum PerformanceCategory
    {
        // Performance sampling has to start from General, PERSISTENCE STARTING POINT
        General,
        /// <summary>
        /// The order matters: sampling starts from General, so new values should be added after it
        /// rather than inserted before it.
        /// </summary>
        Persistency,
        PersistencyExtension,
        //Common project
        CustomBinary,
        //WD unique
        DlcRuntime,
        /// <summary>
        /// These values are used only in the viewer runtime.
        /// </summary>
        GnRuntime,
        FlcRuntime,
        Engine,
        //Builder unique
        Builder,
    }
}
