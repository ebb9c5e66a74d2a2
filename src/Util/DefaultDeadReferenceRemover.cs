using System.Collections;
using System.Collections.Generic;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Util
{
    /// <summary>
    /// Dead reference remover that removes dead weak references from a hash table.
    /// </summary>
    public class DefaultDeadReferenceRemover : IDeadReferenceRemover
    {
        /// <summary>
        /// Number of entries added from last cleanup.
        /// </summary>
        private const int ContainerSizeInterval = 512;

        /// <summary>
        /// Size per entry (140Bytes by .NET 2.0 SP1).
        /// </summary>
        private const int SizePerEntry = 256;

        /// <summary>
        /// The minimum memory size from last cleanup the entry. 
        /// </summary>
        private const long MemorySizeInterval = ContainerSizeInterval * SizePerEntry;

        /// <summary>
        /// Container size at last cleanup.
        /// </summary>
        private int lastContainerSize;

        /// <summary>
        /// Memory size at last cleanup.
        /// "LastMemorySize" is initialized by "Remove(Hashtable container)".
        /// </summary>
        private long lastMemorySize;

        /// <summary>
        /// Construction function
        /// </summary>
        public DefaultDeadReferenceRemover()
        {
        }

        /// <summary>
        /// Removes dead weak references from the container.
        /// </summary>
        /// <param name="container">Container that contains items to be removed.
        /// The hash table has weak reference keys that contain dead references.</param>
        public void Remove(Hashtable container)
        {
            // The first call only records a memory baseline and removes nothing. Because zero
            // means "not yet set", a baseline of zero would repeat this step.
            if (0 == lastMemorySize)
            {
                lastMemorySize = System.GC.GetTotalMemory(false);
                return;
            }

            // Cleanup if the container has at least ContainerSizeInterval new entires.
            if (container.Count - lastContainerSize < ContainerSizeInterval)
            {
                return;
            }

            long curMemSize = System.GC.GetTotalMemory(false);
            // Cleanup if the gap of memory size is greater than MemorySizeInterval.
            if (System.Math.Abs(lastMemorySize - curMemSize) < MemorySizeInterval)
            {
                return;
            }


            Cleanup(container);
            // The new count is taken after removal, so growth is measured from the size after
            // cleanup.
            lastContainerSize = container.Count;
            lastMemorySize = curMemSize;
        }

        /// <summary>
        /// Removes the entries whose weak reference keys are dead
        /// </summary>
        /// <param name="container">Container to clean up</param>
        private void Cleanup(Hashtable container)
        {
            List<object> list = new List<object>();
            foreach (System.WeakReference reference in container.Keys)
            {
                // Check the entry by Target property instead of IsAlive property
                // in order that the removable entries must be consistent in successive two calls.
                if (!reference.IsAlive && (null == reference.Target))
                {
                    // Do not remove entries in this loop.
                    // The weak reference may be cleaned up while the enumeration.
                    list.Add(reference);
                }
            }

            // Removal happens after enumeration, because changing a Hashtable while enumerating
            // its keys throws.
            foreach (System.WeakReference reference in list)
            {
                // Remove locates the entry by the reference's stored hash and by Equals(this),
                // which still holds once the target is dead, so dead keys are removable.
                container.Remove(reference);
            }
        }// End of private void Cleanup(Hashtable container)

    }
}
