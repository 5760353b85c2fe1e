/*
 * Async event payload that holds one DataSourceInfo, stored unchecked, so it may be null.
 */
namespace EvsaLix.Profiling
{
    public class DataSourceInfoChangedEventArgs : AsyncEventArgs
    {
        public DataSourceInfoChangedEventArgs(DataSourceInfo dataSourceInfo)
        {
            DataSourceInfo = dataSourceInfo;   
        }

        public DataSourceInfo DataSourceInfo { get; }
    }
}
