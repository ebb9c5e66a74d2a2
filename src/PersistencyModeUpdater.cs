/*
 * Switches the mode to CustomBinary for the life of a using block, then on Dispose to Default
 * rather than to the earlier value.
 */
using System;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    internal class PersistencyModeUpdater : IDisposable
    {
        internal PersistencyModeUpdater()
        {
            PersistencyModeHolder.Mode = PersistencyMode.CustomBinary;
        }

        void IDisposable.Dispose()
        {
            PersistencyModeHolder.Mode = PersistencyMode.Default;
        }
    }
}
