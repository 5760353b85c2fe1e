namespace EvsaLix.Profiling
{
    using System;
    using System.Reactive.Linq;

    /// <summary>
    /// Provides an observable stream of <see cref="Rate"/> values from an object implementing
    /// <see cref="IProcessingRate"/>.
    /// </summary>
    public static class ProcessingRateObservableExtensions
    {
        /// <summary>
        /// Creates an <see cref="IObservable{T}"/> that publishes the current <see cref="Rate"/> whenever
        /// the <see cref="IProcessingRate.ProcessingRateChanged"/> event is raised.
        /// </summary>
        /// <param name="processingRate">The encapsulated processing rate source.</param>
        /// <returns>
        /// An observable sequence that produces a <see cref="Rate"/> on each processing rate change.
        /// </returns>
        public static IObservable<Rate> ObserveProcessingRateChanged(this IProcessingRate processingRate)
            => Observable.FromEventPattern<RateChangeEventArgs>(
                h => processingRate.ProcessingRateChanged += h,
                h => processingRate.ProcessingRateChanged -= h)
            .Select(pattern => pattern.EventArgs.Rate);
    }
}
