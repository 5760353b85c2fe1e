/*
 * A suspendable view that reports loading progress as a current value and as an observable of
 * changes.
 */
using System;

namespace EvsaLix.UI.Views
{
    public interface IOnDemandUIBuilder : ISuspendableView
    {
        IObservable<Progress> LoadingProgressChange { get; }
        Progress LoadingProgress { get; }
    }
}
