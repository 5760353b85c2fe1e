/*
 * Lazily walks the visual tree below an element depth-first and yields every descendant of type T,
 * with each parent before its own descendants.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace EvsaLix.UI.Shell
{
    public static class VisualTreeFinder
    {
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj == null)
            {
                // A null root yields an empty sequence.
                yield break;
            }

            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); ++i)
            {
                DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                if (child is T t)
                {
                    yield return t;
                }

                // The search continues inside matches, so nested matches are all returned; for
                // Grid > Button > Button, both buttons are yielded, outer first.
                foreach (T childOfChild in FindVisualChildren<T>(child))
                {
                    yield return childOfChild;
                }
            }
        }
    }
}
