/*
 * Resource dictionary that shares loaded dictionaries between instances through a static map from
 * source URI to a weak reference, so a later instance with the same Source merges the earlier
 * dictionary instead of loading again; DisableCache forces a plain load that leaves the map
 * untouched.
 */
using System;
using System.Collections.Concurrent;
using System.Windows;

namespace EvsaLix.UI.Views
{
	public class SharedResourceDictionary : ResourceDictionary
	{
		public bool DisableCache
		{
			get;
			set;
		}

		public new Uri Source
		{
			get { return _sourceCore; }
			set
			{
				_sourceCore = value;
				var newValue = DisableCache || !SharedCache.ContainsKey(_sourceCore);
				if (newValue)
				{
					base.Source = _sourceCore;
					if (!DisableCache)
						CacheSource();
				}
				else
				{
					// A live cached instance is merged, while one already collected falls through
					// to a fresh load that replaces the stale entry.
					var resourceDictionary = (ResourceDictionary)SharedCache[_sourceCore].Target;

					//we should check for null here just to be safe
					if (resourceDictionary != null)
					{
						base.MergedDictionaries.Add(resourceDictionary);
						_sourceCore = resourceDictionary.Source;
					}
					else
					{
						base.Source = _sourceCore;
						CacheSource();
					}
				}
			}
		}

		private void CacheSource()
		{
			if (SharedCache.ContainsKey(_sourceCore))
			{
				SharedCache.TryRemove(_sourceCore, out _);
			}

			SharedCache.TryAdd(_sourceCore, new WeakReference(this));
		}

		private Uri _sourceCore;
		private static readonly ConcurrentDictionary<Uri, WeakReference> SharedCache = new ConcurrentDictionary<Uri, WeakReference>();
	}
}
