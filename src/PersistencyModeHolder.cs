/*
 * Holds the process-wide persistence mode that CommonProperties.ShouldSerializeComponentID reads;
 * only this assembly sets it, through PersistencyModeUpdater.
 */
namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    public static class PersistencyModeHolder
    {
        private static PersistencyMode mode;

        public static PersistencyMode Mode
        {
            get
            {
                return mode;
            }
            internal set
            {
                mode = value;
            }
        }
    }
}
