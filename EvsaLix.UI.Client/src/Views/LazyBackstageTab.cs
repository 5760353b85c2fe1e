/*
 * Defers building a backstage tab until Load is called, queueing contributions that arrive before
 * then. Load shows a wait cursor and an indeterminate progress message while BuildTab creates the
 * tab, runs PrepareTab, replays the queued builders against the item builder and marks the tab
 * loaded. A semaphore guards the queue and the loaded flag, so a contribution is either queued for
 * the build or run directly against the stored item builder.
 */
namespace EvsaLix.UI.Views;

using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Humanizer;
using EvsaLix.Extensions;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.UserInput;
using EvsaLix.UI.ViewModels;

public class LazyBackstageTab
{
    private readonly IRibbonUIBuilder _builder;
    private readonly List<Func<IBackstageGroupedTabItemBuilder, Task>> _builders = [];
    private readonly SemaphoreSlim _buildersLock = new(1, 1);

    private readonly string _tabName;

    private IBackstageGroupedTabItemBuilder _tabItemBuilder;
    private bool _loaded;

    public LazyBackstageTab(IRibbonUIBuilder builder, string tabName)
    {
        _builder = builder;
        _tabName = tabName;
    }

    protected async Task Load(IRibbonUIBuilder builder)
    {
        try
        {
            await UserInterfaceTask.OnMain
                .InvokeAsync(() => Mouse.OverrideCursor = Cursors.Wait)
                .ConfigureAwait(false);

            var provider = builder.CreateInputProvider();
            using var progressNotifier = provider.MainDialogHost.NewProgressUpdater();
            progressNotifier.ProgressMessage = SPResource.LoadingInterface;
            progressNotifier.Indeterminate = true;
            progressNotifier.Show();
            await BuildTab(builder).ConfigureAwait(false);
        }
        finally
        {
            // Restores the cursor even when building throws.
            await UserInterfaceTask.OnMain.InvokeAsync(() => Mouse.OverrideCursor = null).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Before loading, the returned handle removes the queued builder so it never runs. Once
    /// loaded, the builder runs at once outside the lock and the handle does nothing.
    /// </summary>
    public async Task<IAsyncDisposable> BuildWith(Func<IBackstageGroupedTabItemBuilder, Task> tabBuilder)
    {
        var loadNow = false;
        using (await _buildersLock.WaitAsyncAsDisposable().ConfigureAwait(false))
        {
            if (_loaded)
                loadNow = true;
            else
                _builders.Add(tabBuilder);
        }

        if (loadNow)
        {
            await tabBuilder(_tabItemBuilder).ConfigureAwait(false);
            return AsyncDisposable.Empty;
        }

        return AsyncDisposable.Create(async () =>
        {
            using var _ = await _buildersLock.WaitAsyncAsDisposable().ConfigureAwait(false);
            if (_builders.Contains(tabBuilder)) _builders.Remove(tabBuilder);
        });
    }

    protected async Task BuildTab(IRibbonUIBuilder uiBuilder)
    {
        // The lock is held for the whole build. A BuildWith call arriving meanwhile waits, then
        // finds _loaded set instead of adding to a list about to be cleared.
        using (await _buildersLock.WaitAsyncAsDisposable().ConfigureAwait(false))
        {
            await _builder.BuildBackstageGroupedTabItem(_tabName, async cb =>
            {
                _tabItemBuilder = cb;
                await cb.IfCreated(cbt => PrepareTab(uiBuilder, cbt)).ConfigureAwait(false);
                foreach (var d in _builders) await d(cb).ConfigureAwait(false);
                _loaded = true;
            }).ConfigureAwait(false);

            // The queued builders have already run inside the callback.
            _builders.Clear();
        }
    }

    protected virtual Task PrepareTab(IRibbonUIBuilder uiBuilder, IBackstageGroupedTabItemBuilder createdItemBuilder) =>
        Task.CompletedTask;
}
