/*
 * Loads the shell user interface at startup in phases, each reporting into its own slice of the
 * host start progress. First it resolves components from the composition graph on the thread pool.
 * Next it preloads UI loaders while on-demand builders stay suspended, and waits for the shell to
 * signal readiness. Then loading, builder resumption and content options run in parallel with
 * window options. UpdateContent runs after these, and the shell resumes layout. Subclasses extend
 * the virtual hooks and must call base.
 */
using EvsaLix.Composition;
using EvsaLix.Extensions;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.Views;
using ReactiveUI;
using static EvsaLix.UI.Rx;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

#nullable enable

namespace EvsaLix.UI.Shell.Composition
{
    public class UILoadingBackgroundRunner : IBackgroundRunner
    {
        private readonly CompositionGraph _compositionGraph;

        /// <summary>
        /// These fields stay null until GetComponentsFromCompositionGraph runs, and every later
        /// phase reads them.
        /// </summary>
        private IReadOnlyList<IOnDemandUIBuilder>? _onDemandBuilders;
        private ShutdownOptions _shutdownOptions;
        private IUIBuilderVisitor? _uiBuilderVisitor;
        private IReadOnlyList<IUILoaderElement>? _uiLoaders;
        private WindowOptions _windowOptions;

        public Sequence Sequence { get; } = BackgroundRunnerSequences.Shell;

        public UILoadingBackgroundRunner(CompositionGraph compositionGraph)
        {
            _compositionGraph = compositionGraph ?? throw new ArgumentNullException(nameof(compositionGraph));
        }

        protected WindowViewModel WindowViewModel { get; private set; }
        protected IShell Shell { get; private set; }
        protected IUIBuilder Builder { get; private set; }

        public async Task StartAsync(IProgressChangeHandler progressChangeHandler, CancellationToken cancellationToken)
        {
            // Holds the on-demand progress subscriptions so they end when StartAsync returns.
            using var garbage = new CompositeDisposable();
            using var progressContext = _compositionGraph.GetInstance<IHostStartProgress>().GetProgressContext();
            // Splits the progress into five channels, one for each phase, in the order they are
            // declared.
            using var progressSplitter = new ProgressSplitter(progressContext);
            var preloadProgress = progressSplitter.Split();
            var loadProgress = progressSplitter.Split();
            var windowOptionsProgress = progressSplitter.Split();
            var windowContentOptionsProgress = progressSplitter.Split();
            var onDemandProgress = progressSplitter.Split();

            // Must finish before any other step because every later step reads the fields it sets.
            await Task.Run(() => GetComponentsFromCompositionGraph(_compositionGraph), cancellationToken).ConfigureAwait(false);

            RxApp.MainThreadScheduler = Schedulers.UI;
            RxApp.TaskpoolScheduler = Schedulers.Task;

            // Averages the on-demand builders' progress, with empty progress counted as 0; for
            // example, builders at 1.0, 0.5 and empty give 0.5. It runs only from the builders'
            // own subscriptions, so an empty list never reaches the division.
            Action<Progress> updateOnDemandProgress = _ => onDemandProgress.HandleProgressChange(Progress.FromNormalizedPercentage(_onDemandBuilders!.Aggregate(0.0, (count, loader) => count + (loader.LoadingProgress.IsEmpty() ? 0 : loader.LoadingProgress.NormalizedPercentage)) / _onDemandBuilders.Count));

            var preloadTask = Task.Run(async () =>
            {
                _onDemandBuilders!.ForEach(l =>
                {
                    l.SuspendLayout();
                    // StartWith reports each builder's current progress at once instead of waiting
                    // for its first change.
                    l.LoadingProgressChange.StartWith(l.LoadingProgress).Subscribe(updateOnDemandProgress).DisposeWith(garbage);
                });

                await PreloadUserInterface(progress => preloadProgress.HandleProgressChange(Progress.FromNormalizedPercentage(progress))).ConfigureAwait(false);
            }, cancellationToken);

            // Content loading needs both the finished preload and the first readiness signal from
            // the shell.
            await Task.WhenAll(preloadTask, Shell.ObserveReadyForLoad().FirstAsync().ToTask(cancellationToken)).ConfigureAwait(false);

            var contentTask = Task.Run(async () =>
            {
                var loadTask = Task.Run(() => LoadUserInterface(progress => loadProgress.HandleProgressChange(Progress.FromNormalizedPercentage(progress))), cancellationToken);
                var resumeTask = Task.Run(() => _onDemandBuilders!.ForEach(l => l.ResumeLayout()), cancellationToken);
                var windowContentOptionsTask = Task.Run(() => LoadWindowContentOptions(progress => windowContentOptionsProgress.HandleProgressChange(Progress.FromNormalizedPercentage(progress))), cancellationToken);

                await Task.WhenAll(loadTask, resumeTask, windowContentOptionsTask).ConfigureAwait(false);

                UpdateContent();

                (Shell as ISuspendableView)?.ResumeLayout();

                // This empty action at ApplicationIdle priority completes only after the
                // dispatcher has worked through higher-priority UI work.
                await UserInterfaceTask.OnMain.InvokeAsync(() => { }, DispatcherPriority.ApplicationIdle, cancellationToken).ConfigureAwait(false);
            }, cancellationToken);

            // Window options do not depend on content, so they run alongside the content task.
            var windowOptionsTask = Task.Run(() => LoadWindowOptions(progress => windowOptionsProgress.HandleProgressChange(Progress.FromNormalizedPercentage(progress))), cancellationToken);

            await Task.WhenAll(windowOptionsTask, contentTask).ConfigureAwait(false);
        }

        public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;

        protected virtual void UpdateContent()
        {
        }

        /// <summary>
        /// Reads from the field rather than the parameter; StartAsync passes that same graph.
        /// </summary>
        protected virtual void GetComponentsFromCompositionGraph(CompositionGraph compositionGraph)
        {
            Shell = _compositionGraph.GetInstance<IShell>();
            _uiBuilderVisitor = _compositionGraph.GetInstance<IUIBuilderVisitor>();
            Builder = _compositionGraph.GetInstance<IUIBuilder>();
            WindowViewModel = _compositionGraph.GetInstance<WindowViewModel>();
            _onDemandBuilders = _compositionGraph.GetAllInstances<IOnDemandUIBuilder>().ToList();
            _uiLoaders = _compositionGraph.GetAllInstances<IUILoaderElement>().ToList();
            _shutdownOptions = _compositionGraph.GetInstance<ShutdownOptions>();
            _windowOptions = _compositionGraph.GetInstance<WindowOptions>();
        }

        /// <summary>
        /// Runs every loader concurrently and reports the completed fraction; for example, with 4
        /// loaders, the third to finish reports 0.75. Interlocked keeps the count correct across
        /// concurrent completions, and an empty list completes without reporting.
        /// </summary>
        private async Task LoadUserInterface(Action<double> updateProgress)
        {
            var total = _uiLoaders!.Count;
            var progress = 0;
            await Task.WhenAll(_uiLoaders.Select(async l =>
            {
                await l.Load(_uiBuilderVisitor).ConfigureAwait(false);
                updateProgress(Interlocked.Increment(ref progress) / (double)total);
            })).ConfigureAwait(false);
        }

        private void LoadWindowContentOptions(Action<double> updateProgress)
        {
            LoadWindowContentOptions();

            updateProgress(1);
        }

        /// <summary>
        /// When the shell closes, the base hook clears its data context and disposes the window
        /// view model.
        /// </summary>
        protected virtual void LoadWindowContentOptions()
        {
            Shell.Closed += (sender, args) =>
            {
                ((IDataContextHost)Shell).DataContext = null;
                WindowViewModel.TryDispose();
            };
        }

        /// <summary>
        /// Reports fixed steps of 0.3, 0.6, 0.9 and 1 after each group of types is registered,
        /// whatever the group sizes.
        /// </summary>
        private void LoadWindowOptions(Action<double> updateProgress)
        {
            _windowOptions.AttachmentTypes.ForEach(t => Builder.AddAttachment(t));
            updateProgress(0.3);
            _windowOptions.DropHandlerTypes.ForEach(t => Builder.AddDropHandler(t));
            updateProgress(0.6);
            _windowOptions.ToolTipBuilders.ForEach(t => Builder.AddToolTipBuilder(t));
            updateProgress(0.9);
            _shutdownOptions.HandlerTypes.ForEach(t => Builder.AddShutdownHandler(t));
            updateProgress(1);
        }

        /// <summary>
        /// Follows the same concurrent counting pattern as LoadUserInterface, but calls PreLoad on
        /// each loader.
        /// </summary>
        private async Task PreloadUserInterface(Action<double> updateProgress)
        {
            var total = _uiLoaders!.Count;
            var progress = 0;
            await Task.WhenAll(_uiLoaders.Select(async l =>
            {
                await l.PreLoad(_uiBuilderVisitor).ConfigureAwait(false);
                updateProgress(Interlocked.Increment(ref progress) / (double)total);
            })).ConfigureAwait(false);
        }
    }
}
