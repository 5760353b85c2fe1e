namespace EvsaLix.Profiling;

/// <summary>
/// Exposes control capabilities for the Data Flow
/// </summary>
public interface IDataFlowControl
{
    /// <summary>
    /// Gets the flow status.
    /// </summary>
    /// <returns></returns>
    Task<DataFlowStatus> GetFlowStatus();

    /// <summary>
    /// Starts this instance.
    /// </summary>
    Task Start();

    /// <summary>
    /// Stops this instance.
    /// </summary>
    Task Stop();

    /// <summary>
    /// Captures one or more frames when dataflow is stopped.
    /// </summary>
    Task CaptureFrames(FrameCount frameCount);

    /// <summary>
    /// Occurs when [flow status changed].
    /// </summary>
    event AsyncEventHandler<DataFlowStatusEventArgs> FlowStatusChanged;
}
