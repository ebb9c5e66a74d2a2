namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    /// <summary>
    /// Builder mode; the process-wide default is Engineering.
    /// Builder view operation mode value.
    /// </summary>
    public enum BuilderOperationMode
    {
        CustomBuilder = 0,
        /// <summary>
        /// Default is zero, so an unset mode is not Engineering.
        /// </summary>
        Default = 0,
        /// <summary>
        /// Engineering view operation mode.
        /// </summary>
        Engineering = 1
    }

	/// <summary>
	/// Holds the current builder mode in a static field, so one value applies to the whole process.
	/// </summary>
	public sealed class BuilderOperation
	{
		private static BuilderOperationMode currentMode = BuilderOperationMode.Engineering;

        public static BuilderOperationMode Mode
		{
			get{ return currentMode;}
			set{ currentMode = value;}
		}
	}
}
