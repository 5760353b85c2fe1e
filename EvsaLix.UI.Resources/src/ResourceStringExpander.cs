using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Text.RegularExpressions;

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

        /// <summary>
        /// Replaces each ${Ref:Key} token with the string Key of the resource set registered as Ref;
        /// tokens naming no known set or key stay as written, and null stays null. Example:
        /// "Open ${SP:Data}" becomes "Open " followed by the SP string "Data".
        /// </summary>
        public string ExpandResourceString(string resourceString)
        {
            return resourceString == null
                ? null
                : Regex.Replace(resourceString, @"\$\{(\w+):(\w+)\}", m =>
                    _refKeys.TryGetValue(m.Groups[1].Value, out var manager)
                        ? manager.GetString(m.Groups[2].Value, CultureInfo.CurrentCulture) ?? m.Value
                        : m.Value);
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
