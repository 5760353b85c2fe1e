/*
 * Fluent builder for a view made of groups. BuildGroup asynchronously builds a named, typed group
 * through a callback and returns an IAsyncDisposable. The other methods return the builder so
 * calls chain.
 */
using System;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using EvsaLix.Extensions;

namespace EvsaLix.UI.Views
{
    public interface IGroupedViewBuilder
    {
        /// <summary>
        /// Takes an existing view model; the overload below takes none. T must be a class
        /// implementing IViewModel.
        /// </summary>
        Task<IAsyncDisposable> BuildGroup<T>(string name, T viewModel, Func<IViewGroupBuilder<T>, Task> groupBuilder) where T : class, IViewModel;

        Task<IAsyncDisposable> BuildGroup<T>(string name, Func<IViewGroupBuilder<T>, Task> groupBuilder) where T : class, IViewModel;

        /// <summary>
        /// Awaiting is needed to get the builder back.
        /// </summary>
        Task<IGroupedViewBuilder> IfCreated(Func<IGroupedViewBuilder, Task> createdAction);

        IGroupedViewBuilder ConfigureTab(Action<IGroupedView> tabAction);

        /// <summary>
        /// DisposeWith accepts a CompositeDisposable, a DisposableBase or an IViewModel.
        /// </summary>
        IGroupedViewBuilder DisposeWith(CompositeDisposable compositeDisposable);

        IGroupedViewBuilder DisposeWith(DisposableBase disposableBase);

        IGroupedViewBuilder DisposeWith(IViewModel viewModel);

        /// <summary>
        /// Enabled state and visibility follow IObservable&lt;bool&gt; inputs, while WhenEnabled
        /// and WhenDisabled take plain callbacks.
        /// </summary>
        IGroupedViewBuilder TriggerEnabled(IObservable<bool> enabledObservable);

        IGroupedViewBuilder TriggerVisibility(IObservable<bool> visiblityObservable);

        IGroupedViewBuilder WhenDisabled(Action disabledAction);

        IGroupedViewBuilder WhenEnabled(Action enabledAction);
    }
}
