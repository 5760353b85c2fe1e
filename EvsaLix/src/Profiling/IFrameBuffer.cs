using EvsaLix.DataSource;

namespace EvsaLix.Profiling;

/// <summary>
/// Defines a buffer for storing frames of IProcessedData.
/// </summary>
public interface IFrameBuffer
{
    /// <summary>
    /// Sets the capacity of the buffer.
    /// </summary>
    /// <param name="frameCount">The frame capacity.</param>
    Task SetCapacity(FrameCount frameCount);

    /// <summary>
    /// Gets the capacity.
    /// </summary>
    /// <returns></returns>
    Task<FrameCount> GetCapacity();

    /// <summary>
    /// Clears the buffer.
    /// </summary>
    Task Clear();

    /// <summary>
    /// Gets the current frame number.
    /// </summary>
    /// <returns></returns>
    Task<FrameNumber> GetCurrentFrameNumber();

    /// <summary>
    /// Gets direct "read-only" access to a given frame number without modifying the buffer's internal state
    /// </summary>
    /// <param name="frameNumber"></param>
    /// <param name="handler"></param>
    Task AccessFrame(FrameNumber frameNumber, ProcessedDataHandlerDelegate handler);

    /// <summary>
    /// Gets the current frame.
    /// </summary>
    /// <returns></returns>
    IProcessedData GetCurrentFrame();

    /// <summary>
    /// Adds the frame.
    /// </summary>
    /// <param name="frame">The frame.</param>
    Task AddFrame(IProcessedData frame);

    /// <summary>
    /// Goes to frame.
    /// </summary>
    /// <param name="frameNumber">The frame number.</param>
    Task GoToFrame(FrameNumber frameNumber);

    /// <summary>
    /// Gets the buffer count.
    /// </summary>
    /// <returns></returns>
    Task<FrameCount> GetBufferCount();

    /// <summary>
    /// Occurs when [current frame changed].
    /// </summary>
    event AsyncEventHandler<FrameChangedEventArgs> CurrentFrameChanged;

    /// <summary>
    /// Occurs when [buffer count changed].
    /// </summary>
    event AsyncEventHandler<BufferCountChangedEventArgs> BufferCountChanged;

    /// <summary>
    /// Occurs when [buffer capacity changed].
    /// </summary>
    event AsyncEventHandler<BufferCountChangedEventArgs> BufferCapacityChanged;

    /// <summary>
    /// Occurs when [buffer clear changed].
    /// </summary>
    event AsyncEventHandler<BufferClearedEventArgs> BufferClearChanged;
}
