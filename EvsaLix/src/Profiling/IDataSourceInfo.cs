namespace EvsaLix.Profiling;

/// <summary>
/// Interface that allows the GetInfo class live in the mainline for reading info.
/// </summary>
/// <remarks>Done to allow the symbolic version to differ from the AppMetadata version</remarks>
public interface IDataSourceInfo
{
    /// <summary>
    /// Called when [data source information changed].
    /// </summary>
    event AsyncEventHandler<DataSourceInfoChangedEventArgs> DataSourceInfoChanged;

    /// <summary>
    /// Gets the data source information.
    /// </summary>
    /// <returns>
    /// The data source information.
    /// </returns>
    Task<DataSourceInfo> GetDataSourceInfo();
}
