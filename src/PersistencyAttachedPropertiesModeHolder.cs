/*
 * Holds the process-wide attached-properties persistence mode, starting at the enum's zero value;
 * only this assembly can change it, through PersistencyAttachedPropertiesModeUpdater.
 */
namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    public static class PersistencyAttachedPropertiesModeHolder
    {
        private static PersistencyAttachedPropertiesMode mode;

        public static PersistencyAttachedPropertiesMode Mode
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
