/*
 * Turns the FlowStatusChanged async event of an IDataFlowControl into an observable of
 * DataFlowStatus values. It hands AsyncEventHandlerObservable.Create delegates that add and remove
 * a handler, plus a projection that takes each args' Status.
 */
using System;

namespace EvsaLix.Profiling
{
    public static class DataFlowControlExtensions
    {
        public static IObservable<DataFlowStatus> ObserveFlowStatusChanged(this IDataFlowControl dataFlowControl)
        {
            return AsyncEventHandlerObservable.Create<DataFlowStatusEventArgs, DataFlowStatus>(h => dataFlowControl.FlowStatusChanged += h,
                                                                                               h => dataFlowControl.FlowStatusChanged -= h,
                                                                                               args => args.Status);
        }
    }
}
