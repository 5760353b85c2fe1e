using System;
using System.Collections.Generic;
using System.Resources;

namespace EvsaLix.UI
{
    /// <summary>
    /// Holds named resource sets, keyed by reference name, for expanding resource strings.
    /// </summary>
    public class ResourceStringExpander
    {
        public ResourceStringExpander()
        {
            _refKeys = [];
        }

        public static ResourceStringExpander Default => DefaultExpander.Value;

        public void AddRef(string key, ResourceManager resourceManager)
        {
            // A name that is already registered keeps its first resource set; duplicates are
            // ignored without error.
            if (!_refKeys.ContainsKey(key))
            {
                _refKeys.Add(key, resourceManager);
            }
        }

        private readonly Dictionary<string, ResourceManager> _refKeys;

        /// <summary>
        /// Thread-safe lazy creation builds the shared registry once, with "SP" registered before
        /// any caller sees it.
        /// </summary>
        private static readonly Lazy<ResourceStringExpander> DefaultExpander = new(() =>
        {
            var expander = new ResourceStringExpander();
            expander.AddRef("SP", SPResource.ResourceManager);
            return expander;
        }, true);
    }
}
