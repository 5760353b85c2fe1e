namespace EvsaLix.Profiling
{
    using System;

    /// <summary>
    /// Extension methods for <see cref="IFrameBuffer"/> to provide observable event streams.
    /// </summary>
    public static class FrameBufferExtensions
    {
        /// <summary>
        /// Creates an observable sequence from the <see cref="IFrameBuffer.CurrentFrameChanged"/> event,
        /// which notifies when the current frame number changes.
        /// </summary>
        /// <param name="frameBuffer">The frame buffer instance to observe.</param>
        /// <returns>An observable sequence emitting the current frame number on each change.</returns>
        public static IObservable<FrameNumber> ObserveCurrentFrameChanged(this IFrameBuffer frameBuffer)
            => AsyncEventHandlerObservable.Create<FrameChangedEventArgs, FrameNumber>(
                handler => frameBuffer.CurrentFrameChanged += handler,
                handler => frameBuffer.CurrentFrameChanged -= handler,
                args => args.FrameNumber);

        /// <summary>
        /// Creates an observable sequence from the <see cref="IFrameBuffer.BufferCountChanged"/> event,
        /// which notifies when the number of buffered frames changes.
        /// </summary>
        /// <param name="frameBuffer">The frame buffer instance to observe.</param>
        /// <returns>An observable sequence emitting the current buffer frame count on each change.</returns>
        public static IObservable<FrameCount> ObserveBufferCountChanged(this IFrameBuffer frameBuffer)
            => AsyncEventHandlerObservable.Create<BufferCountChangedEventArgs, FrameCount>(
                handler => frameBuffer.BufferCountChanged += handler,
                handler => frameBuffer.BufferCountChanged -= handler,
                args => args.BufferCount);

        /// <summary>
        /// Creates an observable sequence from the <see cref="IFrameBuffer.BufferCapacityChanged"/> event,
        /// which notifies when the buffer capacity changes.
        /// </summary>
        /// <param name="frameBuffer">The frame buffer instance to observe.</param>
        /// <returns>An observable sequence emitting the current buffer capacity on each change.</returns>
        public static IObservable<FrameCount> ObserveBufferCapacityChanged(this IFrameBuffer frameBuffer)
            => AsyncEventHandlerObservable.Create<BufferCountChangedEventArgs, FrameCount>(
                handler => frameBuffer.BufferCapacityChanged += handler,
                handler => frameBuffer.BufferCapacityChanged -= handler,
                args => args.BufferCount);
    }
}
