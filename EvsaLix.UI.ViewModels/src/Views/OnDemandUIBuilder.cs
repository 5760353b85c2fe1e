/*
 * Coordinates on-demand UI loaders chosen by attribute and reports progress per loader. Load first
 * unloads and disposes the previous loaders. It then asks the factory for loaders whose TAttribute
 * passes IncludeLoader, wraps each in an OnDemandContextLoader and, unless layout is suspended,
 * runs them one after another through the visitor. SuspendLayout and ResumeLayout let a caller
 * batch changes: a Load made while suspended only records the new loaders, and ResumeLayout runs
 * that deferred load. A semaphore serializes Load and Unload, and progress is published through
 * LoadingProgress and LoadingProgressChange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using EvsaLix.Extensions;

namespace EvsaLix.UI.Views;

/// <summary>
/// Extends <see cref="IOnDemandUILoader"/> with this builder instance.
/// Including the reporting of progress (progress gets calculated per loader)
/// </summary>
public abstract class OnDemandUIBuilder<TAttribute> : AsyncDisposableBase, IOnDemandUIBuilder where TAttribute : OnDemandUILoaderAttribute
{
    private readonly IOnDemandUILoaderFactory _loaderFactory;
    /// <summary>
    /// Single-slot semaphore around the swap of _currentLoaders in Load and Unload; it is not
    /// reentrant, so neither method may call the other while holding it.
    /// </summary>
    private readonly SemaphoreSlim _loaderLock = new (1, 1);
    private readonly Subject<Progress> _loadingProgressChange;
    private readonly IShell _shell;
    private readonly IOnDemandUIBuilderVisitor _uiBuilder;
    /// <summary>
    /// Loaders from the latest Load; null before the first Load and after Unload, which
    /// WithAllLoaders treats as nothing to do.
    /// </summary>
    private IReadOnlyList<OnDemandContextLoader> _currentLoaders;
    /// <summary>
    /// Set when Load ran while SkipUILoading was true, so ResumeLayout knows a LoadCurrent is still
    /// owed.
    /// </summary>
    private bool _loadDeferred;

    /// <summary>
    /// Initializes an instance of the <see cref="OnDemandUIBuilder{TAttribute}"/> class.
    /// </summary>
    protected OnDemandUIBuilder(IOnDemandUIBuilderVisitor builder, IOnDemandUILoaderFactory loaderFactory, IShell shell)
    {
        _uiBuilder = builder ?? throw new ArgumentNullException(nameof(builder));
        _loaderFactory = loaderFactory;
        _shell = shell;
        _loadingProgressChange = new Subject<Progress>().DisposeWith(this);
        _loaderLock.DisposeWith(this);
    }

    private bool SkipUILoading { get; set; }

    /// <inheritdoc />
    public IObservable<Progress> LoadingProgressChange => _loadingProgressChange;

    /// <inheritdoc />
    public Progress LoadingProgress { get; private set; }

    /// <inheritdoc />
    public void SuspendLayout() => SkipUILoading = true;

    /// <inheritdoc />
    public void ResumeLayout()
    {
        // Only a suspended builder has anything to resume; a deferred load runs once, and
        // AsyncHelper.RunSync blocks the caller until every loader has finished.
        if (SkipUILoading)
        {
            SkipUILoading = false;

            if (_loadDeferred)
            {
                _loadDeferred = false;
                AsyncHelper.RunSync(LoadCurrent);
            }
        }
    }

    /// <summary>
    /// To be overwritten by derived classes.
    /// Gets called after all <see cref="OnDemandUILoader"/> instances have been loaded.
    /// </summary>
    protected virtual void AfterLoad()
    { }

    /// <summary>
    /// To be overwritten by derived classes.
    /// Gets called before the <see cref="OnDemandUIBuilder{TAttribute}"/> starts the loading process.
    /// </summary>
    protected virtual void BeforeLoad()
    { }

    /// <inheritdoc />
    protected override async ValueTask DisposeAsync(bool disposing)
    {
        // Disposes all current loaders concurrently and swallows each failure, so one loader
        // cannot stop the others or the base disposal; unlike Unload, loaders are not unloaded
        // first.
        await WithAllLoaders(loaders => Task.WhenAll(loaders.Select(async l =>
        {
            try
            {
                await l.TryDisposeAsync()
                       .ConfigureAwait(false);
            }
            catch
            { }
        }))).ConfigureAwait(false);

        await base.DisposeAsync(disposing).ConfigureAwait(false);
    }

    /// <summary>
    /// Gets called to ensure the <see cref="OnDemandUILoader"/>s are called.
    /// Will be called every time the <see cref="SuspendUILoadingContext"/> children are being reordered.
    /// </summary>
    protected async Task Load()
    {
        // Unload takes and releases the lock itself, so it must finish before the wait below;
        // waiting first would deadlock on the single-slot semaphore.
        await Unload().ConfigureAwait(false);

        using var _ = await _loaderLock.WaitAsyncAsDisposable()
                                       .ConfigureAwait(false);

        // Loaders are wrapped in OnDemandContextLoader because OnDemandUIBuilderVisitor builds UI
        // only for that wrapper and throws for bare loaders.
        _currentLoaders = _loaderFactory.GetLoaders<TAttribute>(IncludeLoader)
                                        .Select(l => new OnDemandContextLoader(l))
                                        .ToList();

        // While suspended, the loaders are stored but not run; the flag makes ResumeLayout run
        // them later.
        _loadDeferred = SkipUILoading;
        if (!SkipUILoading)
            await LoadCurrent().ConfigureAwait(false);
    }

    /// <summary>
    /// Unloads and disposes all current <see cref="OnDemandUILoader"/>s.
    /// </summary>
    protected async Task Unload()
    {
        using var _ = await _loaderLock.WaitAsyncAsDisposable()
                                       .ConfigureAwait(false);

        // Every loader is unloaded before any is disposed; an exception from Unload propagates
        // from here, which skips disposal and leaves _currentLoaders set.
        await WithAllLoaders(loaders => Task.WhenAll(loaders.Select(l => l.Unload())))
            .ConfigureAwait(false);

        await WithAllLoaders(loaders => Task.WhenAll(loaders.Select(async l =>
        {
            try
            {
                await l.TryDisposeAsync()
                       .ConfigureAwait(false);
            }
            catch
            { }
        }))).ConfigureAwait(false);

        _currentLoaders = null;
    }

    /// <summary>
    /// Runs an action against each loader.
    /// </summary>
    protected Task WithEachLoader(Func<IOnDemandUILoaderElement, Task> action) =>
        WithAllLoaders(loaders => Task.WhenAll(loaders.Select(action)));

    private void ClearProgress()
    {
        LoadingProgress = null;
        // A null value tells subscribers that no load is in progress.
        _loadingProgressChange.OnNext(null);
    }

    private async Task LoadCurrent() => await WithAllLoaders(async loaders =>
                                     {
                                         // The shell's layout is suspended for the whole run if it
                                         // is an ISuspendableView, and the finally block schedules
                                         // its resume even when a loader throws.
                                         try
                                         {
                                             (_shell as ISuspendableView)
                                                   ?.SuspendLayout();

                                             var complete = 0.0;
                                             // complete is a double, so complete / total does not
                                             // truncate: with 4 loaders the reports are 0, 0.25,
                                             // 0.5, 0.75 and 1. With zero loaders the loop never
                                             // divides.
                                             var total = loaders.Count;
                                             SetProgress(Progress.Zero);

                                             BeforeLoad();

                                             // Loaders run one at a time in list order, each
                                             // awaited before the next, so progress only rises; a
                                             // throwing loader stops the loop and skips AfterLoad
                                             // and ClearProgress, leaving the last progress
                                             // published.
                                             foreach (var loader in loaders)
                                             {
                                                 await loader.Load(_uiBuilder).ConfigureAwait(false);
                                                 complete++;
                                                 SetProgress(Progress.FromNormalizedPercentage(complete / total));
                                             }
                                             AfterLoad();
                                             ClearProgress();
                                         }
                                         finally
                                         {
                                             // The resume is posted through
                                             // UserInterfaceTask.OnMain at
                                             // DispatcherPriority.Loaded and not awaited, so
                                             // LoadCurrent can return before the shell resumes.
                                             UserInterfaceTask.OnMain.InvokeAsync(() => (_shell as ISuspendableView)
                                                                                                ?.ResumeLayout(), DispatcherPriority.Loaded)
                                                              .Forget();
                                         }
                                     });

    private void SetProgress(Progress progress)
    {
        LoadingProgress = progress;
        _loadingProgressChange.OnNext(LoadingProgress);
    }

    private async Task WithAllLoaders(Func<IReadOnlyList<OnDemandContextLoader>, Task> action)
    {
        if (_currentLoaders == null)
            return;

        await action(_currentLoaders).ConfigureAwait(false);
    }

    /// <summary>
    /// Filter that decides from each loader's attribute whether this builder loads it.
    /// </summary>
    protected abstract bool IncludeLoader(TAttribute attribute);
}
