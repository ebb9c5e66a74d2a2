namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Debug
{
    /// <summary>
    /// Event topic names and property keys shared by the debug process and its host; both sides
    /// must use the same strings, because any change in case or separators breaks the match. The
    /// doubled slashes are part of each name.
    /// </summary>
    public static class DebugTimeConstants
    {
        /// <summary>
        /// Event: Debug process start
        /// </summary>
        public const string EventDebugStarted = "Event://iPCS//Graphic//Debug//DebugStarted";

        /// <summary>
        /// Event: Debug process disposed
        /// </summary>
        public const string EventDebugDisposed = "Event://iPCS//Graphic//Debug//DebugDisposed";

        /// <summary>
        /// Event: Load Container Window
        /// </summary>
        public const string EventLoadContainerWindow = "Event://iPCS//Graphic//Debug//LoadContainerWindow";

        /// <summary>
        /// Event: ReRead Graphics file
        /// </summary>
        public const string EventReReadFile = "Event://iPCS//Graphic//Debug//ReReadFile";

        /// <summary>
        /// Event: Close Debug Window
        /// </summary>
        public const string EventCloseDebugWindow = "Event://iPCS//Graphic//Debug//CloseDebugWindow";

        /// <summary>
        /// Property: indicate the debug state
        /// </summary>
        public const string IsDebuggingState = "IsDebuggingState";

        /// <summary>
        /// Property: command line arguments
        /// </summary>
        public const string CommandLineArguments = "CommandLineArguments";

        /// <summary>
        /// Property: whether it is debug process
        /// </summary>
        public const string IsDebugMode = "IsDebugMode";

        /// <summary>
        /// Property: Debug window's fixed size.
        /// </summary>
        public const string DebugWindowSize = "DebugWindowSize";

        /// <summary>
        /// Property: Debug window's param.
        /// </summary>
        public const string DebugWindowParam = "DebugWindowParam";
    }
}
