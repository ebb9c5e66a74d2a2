using System;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common.Util
{
    /// <summary>
    /// Weak reference with Equals method comparing the target object reference.
    /// </summary>
    internal sealed class EqualityWeakReference : WeakReference
    {
        /// <summary>
        /// Initialize by the object.
        /// </summary>
        /// <param name="o">Referenced object.</param>
        public EqualityWeakReference(object o) : base(o)
        {
            // The hash is captured once while the target is alive, so the key can still be found
            // and removed after the target has been collected. A null argument throws here.
            this.hashCode = o.GetHashCode();
        }

        /// <summary>
        /// Determines whether the object equals this instance or its live target.
        /// A null reference is never equal.
        /// </summary>
        /// <param name="o">An Object to compare to this instance, 
        /// or a null reference.
        /// </param>
        /// <returns>True if the parameter o is this instance or the live referenced object,
        /// otherwise false.
        /// </returns>
        public override bool Equals(object o)
        {
            if (null == o)
            {
                return false;
            }

            // The hash check is a fast reject before the reference comparison; equal hashes alone
            // are not enough to match.
            if (o.GetHashCode() != this.hashCode)
            {
                return false;
            }

            // Return true if the local object is reproduced and it equals the passed-in parameter
            // or this object equals to the passed-in parameter
            if (o == this || (this.IsAlive && object.ReferenceEquals(o, this.Target)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the hash code for this object.
        /// </summary>
        /// <returns>The hash code of the reference object.</returns>
        public override int GetHashCode()
        {
            // Stays fixed for the life of the key, as Hashtable requires for keys.
            return this.hashCode;
        }

        /// <summary>
        /// Hash code of the target object.
        /// </summary>
        private int hashCode;
    }
}
