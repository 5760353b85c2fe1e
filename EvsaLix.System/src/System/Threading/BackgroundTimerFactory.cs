namespace System.Threading
{
    /// <summary>
    /// A factory which creates <see cref="BackgroundTimer"/> instances.
    /// </summary>
    public class BackgroundTimerFactory : ITimerFactory
    {
        /// <inheritdoc/>
        public ITimer CreateTimer(object state = null) => new BackgroundTimer(state);
    }
}
