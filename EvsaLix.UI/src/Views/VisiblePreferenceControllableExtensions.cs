using EvsaLix.Extensions;
using System;
using System.Reactive.Disposables;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Extension methods for <see cref="IVisiblePreferenceControllable"/> type.
    /// </summary>
    public static class VisiblePreferenceControllableExtensions
    {
        /// <summary>
        /// An extension method used to add a trigger for setting the <see cref="IVisiblePreferenceControllable.AllowPreferredVisibility"/> property.
        /// </summary>
        /// <param name="visibleControllable">The visible preference controllable.</param>
        /// <param name="allowVisibilityPreferenceTrigger">
        /// The observable of <see cref="bool" /> that will determine 
        /// if the item should allow the preferred visibility settings to take effect for this UI element.
        /// </param>
        /// <remarks>
        /// Used in situations where the preferred visibility setting should be applied during normal
        /// runtime conditions but should be ignored during an expanded mode when the content
        /// needs to be shown for development purposes.
        /// </remarks>
        /// <returns>The disposable subscription required to terminate the subscription to the supplied <paramref name="allowVisibilityPreferenceTrigger"/>.</returns>
        public static IDisposable AddAllowVisibilityPreferenceChangeTrigger(this IVisiblePreferenceControllable visibleControllable, IObservable<bool> allowVisibilityPreferenceTrigger)
        {
            // Only the trigger is validated; a null target fails on the first published value.
            if (allowVisibilityPreferenceTrigger == null)
                throw new ArgumentNullException(nameof(allowVisibilityPreferenceTrigger));

            // Disposing the returned composite stops further updates; the last value set stays in
            // place.
            var bindings = new CompositeDisposable();

            // subscribe for changes the AllowPreferredVisibility property...
            bindings.Add(allowVisibilityPreferenceTrigger.Subscribe(v => visibleControllable.AllowPreferredVisibility = v));
            return bindings;
        }
    }
}
