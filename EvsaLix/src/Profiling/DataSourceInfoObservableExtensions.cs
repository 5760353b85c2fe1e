/*
 * Turns the DataSourceInfoChanged async event of an IDataSourceInfo into an observable of
 * DataSourceInfo values. It hands AsyncEventHandlerObservable.Create delegates that attach and
 * detach a handler, plus a projection that takes each args' DataSourceInfo.
 */
using System;

namespace EvsaLix.Profiling
{
    public static class DataSourceInfoObservableExtensions
    {
        public static IObservable<DataSourceInfo> ObserveDataSourceInfoChanged(this IDataSourceInfo dataSourceInfo)
        {
            return AsyncEventHandlerObservable.Create<DataSourceInfoChangedEventArgs, DataSourceInfo>(h => dataSourceInfo.DataSourceInfoChanged += h,
                                                                                                      h => dataSourceInfo.DataSourceInfoChanged -= h,
                                                                                                      args => args.DataSourceInfo);
        }
    }
}
