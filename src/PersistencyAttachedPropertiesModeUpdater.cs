/*
 * A scoped switch: construction sets SaveInBuilder and Dispose sets Default, whatever the mode was
 * before, so nested scopes all end at the first Dispose.
 */
using System;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
    internal class PersistencyAttachedPropertiesModeUpdater : IDisposable
    {
        internal PersistencyAttachedPropertiesModeUpdater()
        {
            PersistencyAttachedPropertiesModeHolder.Mode = PersistencyAttachedPropertiesMode.SaveInBuilder;
        }

        void IDisposable.Dispose()
        {
            PersistencyAttachedPropertiesModeHolder.Mode = PersistencyAttachedPropertiesMode.Default;
        }
    }
}
