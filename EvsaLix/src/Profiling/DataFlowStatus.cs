namespace EvsaLix.Profiling;

/// <summary>
/// The status of a running or stopped dataflow
/// </summary>
public enum DataFlowStatus
{
    /// <summary>
    /// These values follow declaration order. Reordering the members changes their numeric values.
    /// </summary>
    NotFlowing,
    PreparingToFlow,
    Flowing,
}
