namespace EvsaLix.UI.Views
{
    using System;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;

    /// <summary>
    /// Defines the IEnablable extensions.
    /// </summary>
    public static class EnablableExtensions
    {
        /// <summary>
        /// Adds a trigger that enables or disables the element as the observable produces values.
        /// </summary>
        /// <param name="enablable">The enablable element to add to.</param>
        /// <param name="enabledTrigger">The enabled trigger.</param>
        /// <returns>IDisposable.</returns>
        public static IDisposable AddEnabledTrigger(this IEnablable enablable, IObservable<bool> enabledTrigger)
        {
            if (enabledTrigger is null)
            {
                throw new ArgumentNullException(nameof(enabledTrigger));
            }

            var disposables = new CompositeDisposable();
            // Two filtered subscriptions share one source, so a cold observable is subscribed
            // twice.
            disposables.Add(enabledTrigger.Where(v => v).Subscribe(_ => enablable.IsEnabled = true));
            disposables.Add(enabledTrigger.Where(v => !v).Subscribe(_ => enablable.IsEnabled = false));

            // Disposing the result stops both subscriptions, and the last value seen stays
            // applied.
            return disposables;
        }
    }
}
