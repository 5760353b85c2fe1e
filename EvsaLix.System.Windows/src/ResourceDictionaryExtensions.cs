using System.Windows.Controls;

namespace System.Windows
{
    /// <summary>
    /// Provides extension methods for <see cref="ResourceDictionary"/>.
    /// </summary>
    public static class ResourceDictionaryExtensions
    {
        /// <summary>
        /// Gets the <see cref="ControlTemplate"/> associated with the <paramref name="key"/>.
        /// </summary>
        /// <param name="dictionary">The resource dictionary from which to retrieve the template.</param>
        /// <param name="key">The key associated with the template.</param>
        public static ControlTemplate GetControlTemplate(this ResourceDictionary dictionary, object key) =>
            dictionary.GetResource<ControlTemplate>(key);

        /// <summary>
        /// Gets the <see cref="DataTemplate"/> associated with the <paramref name="key"/>.
        /// </summary>
        /// <param name="dictionary">The resource dictionary from which to retrieve the template.</param>
        /// <param name="key">The key associated with the template.</param>
        public static DataTemplate GetDataTemplate(this ResourceDictionary dictionary, object key) =>
            dictionary.GetResource<DataTemplate>(key);

        /// <summary>
        /// Gets the <see cref="Style"/> associated with the <paramref name="key"/>.
        /// </summary>
        /// <param name="dictionary">The resource dictionary from which to retrieve the template.</param>
        /// <param name="key">The key associated with the template.</param>
        public static Style GetStyle(this ResourceDictionary dictionary, object key) =>
            dictionary.GetResource<Style>(key);

        /// <summary>
        /// Merges a <see cref="ResourceDictionary"/> into another.
        /// </summary>
        /// <param name="targetDictionary">The <see cref="ResourceDictionary"/> to receive the resources.</param>
        /// <param name="mergingDictionary">The <see cref="ResourceDictionary"/> to retrieve the resources from.</param>
        public static void MergeResources(this ResourceDictionary targetDictionary, ResourceDictionary mergingDictionary)
        {
            if (targetDictionary == null)
            {
                throw new ArgumentNullException(nameof(targetDictionary));
            }
            if (mergingDictionary == null)
            {
                throw new ArgumentNullException(nameof(mergingDictionary));
            }

            // The merging dictionary is added by reference, so later changes to it show through
            // the target.
            targetDictionary.MergedDictionaries.Add(mergingDictionary);
        }


        #region Helpers

        private static object GetResource(this ResourceDictionary dictionary, object key)
        {
            // Only the local keys are checked here; a hit stops the search before any merged
            // dictionary.
            if (dictionary.Contains(key))
            {
                return dictionary[key];
            }
            else
            {
                object resource = null;
                // Merged dictionaries are searched in list order and recursively; the first
                // non-null hit wins, so earlier entries shadow later ones.
                foreach (ResourceDictionary mergedDictionary in dictionary.MergedDictionaries)
                {
                    resource = mergedDictionary.GetResource(key);
                    if (resource != null)
                        break;
                }
                // Null when no dictionary in the whole tree has the key.
                return resource;
            }
        }

        private static T GetResource<T>(this ResourceDictionary dictionary, object key)
        {
            var resource = dictionary.GetResource(key);
            // The cast throws InvalidCastException when a resource exists under the key but is of
            // another type.
            return resource == null ? default : (T)resource;
        }

        #endregion
    }
}
