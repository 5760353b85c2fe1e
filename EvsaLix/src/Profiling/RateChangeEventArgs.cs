namespace EvsaLix.Profiling
{
    using System;

    /// <summary>
    /// Provides the <see cref="Rate"/> value for <see cref="IProcessingRate.ProcessingRateChanged"/>
    /// events.
    /// </summary>
    public class RateChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RateChangeEventArgs"/> class.
        /// </summary>
        /// <param name="rate">The <see cref="Rate"/> snapshot being published.</param>
        public RateChangeEventArgs(Rate rate)
        {
            // Not null-checked, so handlers may receive a null Rate. A Rate is immutable, so one
            // instance can be shared by all subscribers.
            this.Rate = rate;
        }

        /// <summary>
        /// Gets the rate snapshot associated with the event.
        /// </summary>
        public Rate Rate { get; }
    }
}
