namespace EvsaLix.DataSource
{
    using System;
    using System.Reactive.Linq;
    using EvsaLix.Profiling;

    /// <summary>
    /// Extension helpers for observing <see cref="ICaptureRate"/> events as Rx observables.
    /// </summary>
    public static class CaptureRateObservableExtensions
    {
        /// <summary>
        /// Exposes <see cref="ICaptureRate.CaptureRateChanged"/> as an <see cref="IObservable{T}"/> stream of <see cref="Rate"/> values.
        /// </summary>
        /// <param name="captureRate">The capture rate source.</param>
        /// <returns>An observable sequence that produces a <see cref="Rate"/> whenever the capture rate changes.</returns>
        public static IObservable<Rate> ObserveCaptureRateChanged(this ICaptureRate captureRate)
            => Observable.FromEventPattern<RateChangeEventArgs>(
                h => captureRate.CaptureRateChanged += h,
                h => captureRate.CaptureRateChanged -= h)
            .Select(pattern => pattern.EventArgs.Rate);
    }
}
