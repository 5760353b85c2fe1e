using System;

namespace Fenreria.TreePattern.Interfaces
{
    public static class TreePatternExtensions
    {
        /// <summary>
        /// Typed lookup: null when the name is unknown or the service is not a T.
        /// </summary>
        public static T GetInterface<T>(this ISupportGetInterfaceX trunk, string interfaceX) where T : class
            => trunk.GetInterfaceX(interfaceX) as T;

        /// <summary>
        /// Runs the action only when the listener implements T.
        /// </summary>
        public static void TryAs<T>(this IServerChange callback, Action<T> action) where T : class
        {
            if (callback is T t)
                action(t);
        }
    }
}
