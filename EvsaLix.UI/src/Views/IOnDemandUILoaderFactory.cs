/*
 * Returns loader elements for an attribute type derived from OnDemandUILoaderAttribute. It takes
 * an optional attribute filter and an optional function that maps an attribute and an element to
 * an element. Both are null by default.
 */
using System;
using System.Collections.Generic;

namespace EvsaLix.UI.Views
{
    public interface IOnDemandUILoaderFactory
    {
        IReadOnlyList<IOnDemandUILoaderElement> GetLoaders<TAttribute>(
            Func<TAttribute, bool> filter = null,
            Func<TAttribute,
            IOnDemandUILoaderElement,
            IOnDemandUILoaderElement> createLoader = null
        ) where TAttribute : OnDemandUILoaderAttribute;
    }
}
