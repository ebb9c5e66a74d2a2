using System.Collections;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Util
{
    /// <summary>
    /// Hash table that uses weak references for the keys.
    /// </summary>
    public class WeakHashTable : Hashtable
    {
        /// <summary>
        /// Remover of entries having dead weak references.
        /// </summary>
        private IDeadReferenceRemover remover;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="remover">Remover of entries having dead weak references.</param>
        public WeakHashTable(IDeadReferenceRemover remover)
        {
            // The remover is not null-checked, and Add calls it on every insert.
            this.remover = remover;
        }

        /// <summary>
        /// Constructor using the default dead reference remover
        /// </summary>
        public WeakHashTable() : this(new DefaultDeadReferenceRemover())
        {
        }

        /// <summary>
        /// Add a key and value pair.
        /// </summary>
        /// <param name="key">the key to be added</param>
        /// <param name="value">the value to be added</param>
        public override void Add(object key, object value)
        {
            // The remover runs before the insert, so its size check sees the count without the new
            // entry.
            remover.Remove(this);

            // key is wrapped by: EqualityWeakReference : WeakReference
            base.Add(new EqualityWeakReference(key), value);
        }


        /// <summary>
        /// Get or set the value for specified key.
        /// </summary>
        public override object this[object key]
        {
            // Reads pass the raw key and rely on EqualityWeakReference matching it.
            get { return base[key]; }
            set
            {
                // A new key must go through Add so that it gets wrapped; assigning through base
                // would store a strong reference to the raw key.
                if (this.ContainsKey(key))
                {
                    base[key] = value;
                }
                else
                {
                    this.Add(key, value);
                }
            }
        }
    }
}
