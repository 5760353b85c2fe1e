using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace System.Windows
{
    /// <summary>
    /// Provides extension methods for the <see cref="DependencyObject" />.
    /// </summary>
    public static class DependencyObjectExtensions
    {
        /// <summary>
        /// Gets the logical or visual parent of this object.
        /// </summary>
        /// <param name="child">The child object for which we need its parent.</param>
        /// <returns>
        /// The <see cref="DependencyObject" /> that is the parent of the current object.
        /// </returns>
        public static DependencyObject GetParentObject(this DependencyObject child)
        {
            //Return if the child is null
            if (child == null)
            {
                return null;
            }

            //Handle the element being a content element
            if (child is ContentElement contentElement)
            {
                // A content element's content host wins over its logical parent; only when there
                // is none does the logical parent apply, and a ContentElement never falls through
                // to the visual tree.
                var contentElementParent = ContentOperations.GetParent(contentElement);
                if (contentElementParent != null)
                {
                    return contentElementParent;
                }

                var fce = contentElement as FrameworkContentElement;
                return fce?.Parent;
            }

            //Handle the element being a framework element
            if (child is FrameworkElement frameworkElement)
            {
                // A FrameworkElement with no logical parent, such as a template part, falls back
                // to its visual parent below.
                var parent = frameworkElement.Parent;
                if (parent != null) return parent;
            }

            //Handle all other elements
            return VisualTreeHelper.GetParent(child);
        }

        /// <summary>
        /// Attempts to locate a parent of the desired type.
        /// </summary>
        /// <typeparam name="T">The desired parent reference type.</typeparam>
        /// <param name="child">The child object from which to crawl.</param>
        /// <returns>An instance of <typeparamref name="T"/>; otherwise <see langword="null"/> if
        /// it cannot be found.</returns>
        public static T TryFindParent<T>(this DependencyObject child) where T : class
        {
            // Recursion climbs one level per call, so depth equals the distance to the match or to
            // the root.
            var parent = child.GetParentObject();

            if (parent == null) return default;

            //Check if the parent matches the type we're looking for
            if (parent is T p)
            {
                return p;
            }

            // Returns null once the root is passed without a match; the starting object itself is
            // never tested.
            return parent.TryFindParent<T>();
        }

        /// <summary>
        /// Returns all child objects of the desired type.
        /// </summary>
        /// <typeparam name="T">The desired return type.</typeparam>
        /// <param name="source">The source object from which to crawl.</param>
        /// <returns>An <see cref="IEnumerable{T}"/>.</returns>
        public static IEnumerable<T> FindChildren<T>(this DependencyObject source) where T : class
        {
            if (source != null)
            {
                // Children are walked depth first in the order GetChildObjects yields them.
                var childs = GetChildObjects(source);
                foreach (DependencyObject child in childs)
                {
                    //Analyze if the current child is of the desired type
                    if (child is T t)
                    {
                        //Return the child as we have found a matching child.
                        yield return t;
                    }
                    else
                    {
                        //Recursively drill down the tree
                        foreach (T match in FindChildren<T>(child))
                        {
                            // A matching child's own subtree is not searched, so nested matches
                            // under a match are never returned.
                            yield return match;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns all child objects.
        /// </summary>
        /// <param name="parent">The parent from which to crawl.</param>
        public static IEnumerable<DependencyObject> GetChildObjects(this DependencyObject parent)
        {
            //Ensure we have a parent
            if (parent == null)
            {
                yield break;
            }

#pragma warning disable CA1307

            // Logical children come first so an object in both trees keeps its logical position in
            // the result.
            var logicalChildren = new List<DependencyObject>();
            if (parent is ContentElement || parent is FrameworkElement)
            {
                // OfType drops logical children that are plain data such as strings, which are not
                // DependencyObjects.
                logicalChildren = LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>().ToList();
            }

            var visualChildren = new List<DependencyObject>();
            // Non-Visual objects such as content elements have no visual children and yield only
            // logical ones.
            if (parent is Visual)
            {
                int count = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < count; i++)
                {
                    visualChildren.Add(VisualTreeHelper.GetChild(parent, i));
                }
            }

            //Combine logical and Visual children
            foreach (DependencyObject child in logicalChildren.Union(visualChildren))
            {
                yield return child;
            }

#pragma warning restore CA1307
        }
    }
}
