namespace EvsaLix.Profiling
{
    /// <summary>
    /// Represents an aggregated (moving) frame rate expressed in frames per second over rolling windows.
    /// All instances are immutable.
    /// </summary>
    public sealed class Rate
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Rate"/> class.
        /// </summary>
        /// <param name="oneSecondRate">Average frames/second over the last 1 second.</param>
        /// <param name="threeSecondRate">Average frames/second over the last 3 seconds.</param>
        /// <param name="fiveSecondRate">Average frames/second over the last 5 seconds.</param>
        public Rate(double oneSecondRate, double threeSecondRate, double fiveSecondRate)
        {
            this.OneSecondRate = oneSecondRate;
            this.ThreeSecondRate = threeSecondRate;
            this.FiveSecondRate = fiveSecondRate;
            // A positive 1 s rate wins. Otherwise the 3 s rate is used if positive, else the 5 s
            // rate as it stands, even when it is zero. Example: (0, 2.5, 4) gives 2.5, (0, 0, 4)
            // gives 4, and (0, 0, 0) gives 0.
            if (oneSecondRate > 0)
            {
                this.CurrentRate = oneSecondRate;
                return;
            }

            this.CurrentRate = threeSecondRate > 0 ? threeSecondRate : fiveSecondRate;
        }

        /// <summary>
        /// Gets the average frames/second over the last 1 second.
        /// </summary>
        public double OneSecondRate { get; }

        /// <summary>
        /// Gets the average frames/second over the last 3 seconds.
        /// </summary>
        public double ThreeSecondRate { get; }

        /// <summary>
        /// Gets the average frames/second over the last 5 seconds.
        /// </summary>
        public double FiveSecondRate { get; }

        /// <summary>
        /// Gets the currently recommended display value for a single-valued stream.
        /// Behaviour: returns <see cref="OneSecondRate"/> when greater than 0; otherwise the
        /// first non-zero value among the ordered buckets (3 s then 5 s). Callers wanting a
        /// specific perspective can use the individual properties directly.
        /// </summary>
        public double CurrentRate { get; }
    }
}
