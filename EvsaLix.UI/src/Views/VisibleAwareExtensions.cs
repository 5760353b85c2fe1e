using EvsaLix.Extensions;
using System;
using System.Reactive.Disposables;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Extension methods for <see cref="IVisibleAware"/> type.
    /// </summary>
    public static class VisibleAwareExtensions
    {
        /// <summary>
        /// An extension method used to add a trigger for setting the <see cref="IVisibleAware.IsVisible"/> property.
        /// </summary>
        /// <param name="visibleAware">The visible aware.</param>
        /// <param name="visibilityTrigger">
        /// The observable of <see cref="bool" /> that will determine if the item should set the IsVisible and
        /// or IsHidden property states..<newpara />
        /// If <c>true</c>, the <see cref="IVisibleAware.IsVisible" /> property will be set to <c>true</c>;
        /// otherwise it will be set to <c>false</c>.</param>
        /// <returns>The disposable subscription required to terminate the subscription to the supplied <paramref name="visibilityTrigger"/>.</returns>
        public static IDisposable AddVisibilityTrigger(this IVisibleAware visibleAware, IObservable<bool> visibilityTrigger)
        {
            // visibleAware itself is not checked; a null target only fails when the first value
            // arrives.
            if (visibilityTrigger == null)
                throw new ArgumentNullException(nameof(visibilityTrigger));

            // The single subscription is held in a composite so disposing the returned object ends
            // it.
            var bindings = new System.Reactive.Disposables.CompositeDisposable();

            // subscribe for changes the IsVisible property...
            bindings.Add(visibilityTrigger.Subscribe(v => visibleAware.IsVisible = v));
            return bindings;
        }
    }
}
