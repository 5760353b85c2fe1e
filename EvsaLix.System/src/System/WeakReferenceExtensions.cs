namespace System
{
    using System.Collections.Generic;

    /// <summary>
    /// Helpers that act on a weak reference's target only while it is still reachable.
    /// </summary>
    public static class WeakReferenceExtensions
    {
        /// <summary>
        /// Does the provided work against the specified reference.
        /// </summary>
        /// <typeparam name="T">The type of the target to reference</typeparam>
        /// <param name="reference">The reference to the target.</param>
        /// <param name="action">The action to do regarding the target.</param>
        public static bool TryWithTarget<T>(this WeakReference<T> reference, Action<T> action) where T : class
        {
            if (reference == null)
                throw new ArgumentNullException(nameof(reference));

            if (action == null)
                throw new ArgumentNullException(nameof(action));

            // The out variable holds a strong reference, so the target cannot be collected while
            // the action runs.
            if (reference.TryGetTarget(out var value) == false)
                return false;

            action(value);
            return true;
        }

        /// <summary>
        /// Determines whether the specified reference is alive.
        /// </summary>
        /// <typeparam name="T">The type of the target to reference</typeparam>
        /// <param name="reference">The reference to the target.</param>
        public static bool IsAlive<T>(this WeakReference<T> reference) where T : class
        {
            if (reference == null)
                throw new ArgumentNullException(nameof(reference));

            // The result is a snapshot. The target may be collected right after true is returned.
            return reference.TryGetTarget(out _);
        }

        /// <summary>
        /// Tries to obtain a reference weak reference by matching a target within a list.
        /// </summary>
        /// <typeparam name="T">The type of the target.</typeparam>
        /// <param name="referenceList">The list to search.</param>
        /// <param name="targetMatch">The target to search for.</param>
        /// <param name="reference">The reference to the target, or null if the reference is not found.</param>
        public static bool TryGetReference<T>(this IList<WeakReference<T>> referenceList, T targetMatch, out WeakReference<T> reference) where T : class
        {
            if (referenceList == null)
            {
                throw new ArgumentNullException(nameof(referenceList));
            }

            if (targetMatch == null)
            {
                throw new ArgumentNullException(nameof(targetMatch));
            }

            // Dead references are skipped, not removed, and the list is left unchanged.
            foreach (var weakReference in referenceList)
            {
                if (weakReference.TryGetTarget(out var target))
                {
                    // For a class-constrained T, == compares references, so an equal but distinct
                    // instance does not match. With duplicates the first live match wins.
                    if (target == targetMatch)
                    {
                        reference = weakReference;
                        return true;
                    }
                }
            }

            reference = null;
            return false;
        }
    }
}
