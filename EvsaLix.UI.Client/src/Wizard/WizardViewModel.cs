/*
 * Runs a multi-page wizard in which linked sequencers decide the page order and each sequencer's
 * page view model is built once and cached. Executing LoadCommand attaches a navigator and builds
 * the derived state (current page, navigating flag, back/next/finish availability) from the
 * navigator's events and from subjects that carry the current page's readiness. SetSequence and
 * LoadCommand can run in either order; whichever runs second starts the sequence on the first
 * page. The navigation commands work on background tasks and move the current sequencer before
 * telling the navigator. Finishing calls Finish on every cached page and then completes Finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

using EvsaLix.Extensions;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.Views;

using DevExpress.Mvvm;

using ReactiveUI;
using System.Windows.Input;
using EvsaLix.UI.Templating;

namespace EvsaLix.UI.Wizard
{
    public class WizardViewModel : ViewModelBase, IWizardSequenceStarter, IWizardViewModel, IScopeTemplated
    {
        /// <summary>
        /// Never given a value; it only completes, so subscribers to Finished see just the
        /// completion.
        /// </summary>
        private readonly Subject<Unit> _finishedObservable;
        /// <summary>
        /// True while the current sequencer has no next sequencer for the shown page; drives
        /// whether CanGoNext or CanFinish can be true.
        /// </summary>
        private readonly Subject<bool> _lastItemInWizard;
        /// <summary>
        /// Lets GoNextAsync and Finish raise IsNavigating before the navigator itself reports
        /// navigation.
        /// </summary>
        private readonly Subject<bool> _navigatingSubject;
        private readonly Subject<bool> _pageIsReady;
        private readonly Subject<bool> _pageIsWorking;
        private readonly IViewModelFactory _viewModelFactory;


        /// <summary>
        /// One page instance per sequencer, so returning to a step shows the same object and its
        /// undo state; entries are only added and are disposed with the wizard.
        /// </summary>
        private readonly Dictionary<IWizardSequencer, WizardPageViewModel> _viewModelInstances;
        /// <summary>
        /// Per-page subscriptions that track the last-page flag, disposed when the wizard moves off
        /// that page.
        /// </summary>
        private readonly KeyedCompositeDisposable<WizardPageViewModel> _vmDisposables;
        private ObservableAsPropertyHelper<bool> _canFinish;
        private ObservableAsPropertyHelper<bool> _canGoback;
        private ObservableAsPropertyHelper<bool> _canGoNext;
        private ObservableAsPropertyHelper<WizardPageViewModel> _currentPage;

        /// <summary>
        /// Current position in the sequence; null until the first page is picked.
        /// </summary>
        private IWizardSequencer _currentSequencer;
        private ReactiveCommand<Unit, Unit> _finishCommand;
        private ReactiveCommand<Unit, Unit> _goBackCommand;
        private ReactiveCommand<Unit, Unit> _goNextCommand;
        private ObservableAsPropertyHelper<bool> _isNavigating;
        /// <summary>
        /// The readiness subscriptions of the shown page, swapped on each navigation so an old page
        /// stops feeding the subjects.
        /// </summary>
        private IDisposable _pageSubscription;
        private IDataTemplateProvider _pageUITemplate;
        private IDataTemplateProvider _uiTemplate;


        public WizardViewModel(IViewModelFactory viewModelFactory)
        {
            _viewModelFactory = viewModelFactory ?? throw new ArgumentNullException(nameof(viewModelFactory));

            //Initlaiser
            var loadCommand = ReactiveCommand.Create<object>(navigation =>
            {
                //Navigation Service or Navigator custom implementation
                if (navigation is INavigationService dxNav)
                    Navigator = new WizardNavigator(dxNav, UserInterfaceTask);
                else if (navigation is IWizardNavigator iNav)
                    Navigator = iNav;

                // On every navigation, recomputes the last-page flag whenever the page changes,
                // because the next sequencer may depend on the page's values; StartWith publishes
                // the flag at once on arrival.
                _currentPage = Navigator.Navigated
                                        .Do(vm =>
                                        {
                                            var disposableLastPage = vm.Changed
                                                                       .Select(_ =>
                                                                       {
                                                                           return _currentSequencer?.GetNextSequencer(vm) == null;
                                                                       })
                                                                       .StartWith( _currentSequencer?.GetNextSequencer(vm) == null)
                                                                       .Subscribe(l => _lastItemInWizard.OnNext(l));
                                            // Keyed by the page so GoToNextSequence and
                                            // GoToPreviousSequence can drop this tracking when
                                            // leaving it.
                                            _vmDisposables.AddDisposable(vm, disposableLastPage);
                                        })
                                        .ToProperty(this, x => x.CurrentPage)
                                        .DisposeWith(this);


                Navigator.Navigated.Subscribe(p =>
                {
                    _pageSubscription?.Dispose();
                    _pageSubscription = null;

                    // With no page, the subjects keep their last values.
                    if (p == null)
                        return;

                    var pageDisposables = new CompositeDisposable();

                    // StartWith supplies the current error state so CombineLatest can emit as soon
                    // as IsWorking reports its value.
                    var pageErrorObservable = Observable.FromEventPattern<DataErrorsChangedEventArgs>(
                                                    h => p.ErrorsChanged += h,
                                                    h => p.ErrorsChanged -= h)
                                                .Select(_ => p.HasErrors)
                                                .StartWith(p.HasErrors);

                    var pageWorkingObservable = p.WhenAnyValue(x => x.IsWorking);

                    pageWorkingObservable.Subscribe(isWorking => _pageIsWorking.OnNext(isWorking))
                                 .DisposeWith(pageDisposables);

                    // Ready means no errors and not working, e.g. HasErrors false and IsWorking
                    // true gives false until the work ends.
                    pageErrorObservable.CombineLatest(pageWorkingObservable, (pageHasErrors, pageIsWorking) => !pageHasErrors && !pageIsWorking)
                                       .Subscribe(pageIsReady => _pageIsReady.OnNext(pageIsReady))
                                       .DisposeWith(pageDisposables);

                    _pageSubscription = pageDisposables;
                }).DisposeWith(this);

                // True from Navigating or a manual push, false again when Navigated fires.
                _isNavigating = Observable.Merge(Navigator.Navigating.Select(_ => true),
                                                 Navigator.Navigated.Select(_ => false),
                                                 _navigatingSubject)
                                          .ToProperty(this, x => x.IsNavigating)
                                          .DisposeWith(this);




                // CombineLatest emits only after _pageIsWorking has a value, so CanGoBack stays
                // false until a page has been wired up.
                _canGoback = Navigator.Navigated
                                      .Select(_ => Navigator.CanGoBack)
                                      .StartWith(Navigator.CanGoBack)
                                      .CombineLatest(_pageIsWorking, (canGoBack, pageisWorking) => canGoBack && !pageisWorking)
                                      .ToProperty(this, x => x.CanGoBack)
                                      .DisposeWith(this);

                // CanFinish and CanGoNext share inputs but test onLast in opposite ways, so at
                // most one is true at a time.
                _canFinish = _pageIsReady.CombineLatest(_lastItemInWizard, (pageIsReady, onLast) => onLast && pageIsReady)
                                         .ToProperty(this, x => x.CanFinish)
                                        .DisposeWith(this);


                _canGoNext = _pageIsReady.CombineLatest(_lastItemInWizard, (pageIsReady, onLast) => !onLast && pageIsReady)
                                         .ToProperty(this, x => x.CanGoNext)
                                         .DisposeWith(this);

                // Starts at once if SetSequence already ran; otherwise SetSequence starts the
                // wizard later.
                StartWizardSequence();
            }).DisposeWith(this);


            // The load lambda uses these subjects only when it executes, which is after the
            // constructor has created them.
            _pageIsReady = new Subject<bool>().DisposeWith(this);
            _pageIsWorking = new Subject<bool>().DisposeWith(this);
            _finishedObservable = new Subject<Unit>().DisposeWith(this);
            _navigatingSubject = new Subject<bool>().DisposeWith(this);
            _viewModelInstances = new Dictionary<IWizardSequencer, WizardPageViewModel>();
            _vmDisposables = new KeyedCompositeDisposable<WizardPageViewModel>().DisposeWith(this);
            _lastItemInWizard = new Subject<bool>().DisposeWith(this);

            // On disposal, disposes the navigator and every cached page if they are disposable.
            Disposable.Create(this, p =>
            {
                if (p.Navigator != null)
                    DisposableExtensions.TryDispose(p.Navigator);

                foreach (var n in p._viewModelInstances)
                    DisposableExtensions.TryDispose(n.Value);
            })
                       .DisposeWith(this);

            // The commands have no can-execute observable; GoBackAsync, Finish and GoNextAsync
            // check CanGoBack, CanFinish and CanGoNext themselves and return early.
            GoBackCommand = ReactiveCommand.CreateFromTask(async (token) => await Task.Run(GoBackAsync, token).ConfigureAwait(false))
                                            .DisposeWith(this);

            FinishCommand = ReactiveCommand.CreateFromTask(async (token) => await Task.Run(Finish, token).ConfigureAwait(false))
                                            .DisposeWith(this);


            GoNextCommand = ReactiveCommand.CreateFromTask(async (token) => await Task.Run(GoNextAsync, token).ConfigureAwait(false))
                                           .DisposeWith(this);

            LoadCommand = loadCommand;
        }

        /// <summary>
        /// The builder created here, with no predecessor, becomes StartSequence, the first
        /// sequencer of the chain.
        /// </summary>
        IWizardSequenceBuilder<TSequence> IWizardSequenceStarter.StartWith<TSequence>()
        {
            var sequenceBuilder = new WizardSequenceBulder<TSequence>(null);
            StartSequence = sequenceBuilder;

            return sequenceBuilder;
        }

        ICommand IWizardViewModel.LoadCommand => LoadCommand;


        public IWizardSequencer StartSequence { get; private set; }

        public bool CanGoBack => _canGoback?.Value ?? false;
        public bool CanGoNext => _canGoNext?.Value ?? false;
        public bool CanFinish => _canFinish?.Value ?? false;

        public ReactiveCommand<Unit, Unit> GoBackCommand
        {
            get => _goBackCommand;
            private set => UpdateProperty(ref _goBackCommand, value, nameof(GoBackCommand));
        }

        public ReactiveCommand<Unit, Unit> GoNextCommand
        {
            get => _goNextCommand;
            private set => UpdateProperty(ref _goNextCommand, value, nameof(GoNextCommand));
        }

        public ReactiveCommand<Unit, Unit> FinishCommand
        {
            get => _finishCommand;
            private set => UpdateProperty(ref _finishCommand, value, nameof(FinishCommand));
        }

        public IObservable<Unit> Finished => _finishedObservable;

        public IWizardNavigator Navigator { get; private set; }
        public WizardPageViewModel CurrentPage => _currentPage?.Value;

        public bool IsNavigating => _isNavigating?.Value ?? false;
        public ReactiveCommand<object, Unit> LoadCommand { get; }


        public IDataTemplateProvider PageUITemplate
        {
            get => _pageUITemplate;
            set => UpdateProperty(ref _pageUITemplate, value, nameof(PageUITemplate));
        }
        public IDataTemplateProvider UITemplate
        {
            get => _uiTemplate;
            set => UpdateProperty(ref _uiTemplate, value, nameof(UITemplate));
        }

        /// <summary>
        /// The sequence can be set only once; the wizard starts now only if LoadCommand has already
        /// supplied a navigator.
        /// </summary>
        public void SetSequence(Action<IWizardSequenceStarter> sequenceBuilder)
        {
            if (sequenceBuilder == null)
                throw new ArgumentNullException(nameof(sequenceBuilder));

            if (StartSequence != null)
                throw new InvalidOperationException("The wizard page sequence has already been set.");

            sequenceBuilder(this);

            if (Navigator != null)
                StartWizardSequence();
        }

        /// <summary>
        /// Cancels the shown page's work, then calls Undo on every page visited so far.
        /// </summary>
        public void Cancel()
        {
            if (IsDisposed)
                return;

            CurrentPage?.CancelWork();

            foreach (var owner in _viewModelInstances.Values)
                owner.Undo();
        }

        /// <summary>
        /// Returns unless the last page is ready; the pages' Finish runs on a background task, and
        /// an ObjectDisposedException from completing the subject is swallowed.
        /// </summary>
        private async Task Finish()
        {
            if (!CanFinish || IsDisposed)
                return;

            _navigatingSubject.OnNext(true);

            //We are finished, Apply changes on WizardViewModels.
            await Task.Run(() =>
               {
                   if (IsDisposed)
                       return; 

                   foreach (var vm in _viewModelInstances.Values)
                       vm.Finish();

                   try
                   {
                       _finishedObservable.OnCompleted();
                   }
                   catch (ObjectDisposedException)
                   {
                       //Ignore exception
                   }

               }).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns the cached page or builds it through the factory; a result that is not a
        /// WizardPageViewModel gives null and is not cached, so the factory is asked again next
        /// time.
        /// </summary>
        private WizardPageViewModel GetViewModel(IWizardSequencer sequencer)
        {
            if (sequencer == null)
                return null;


            if (_viewModelInstances.ContainsKey(sequencer))
                return _viewModelInstances[sequencer];

            //Create the viewmodel and storge it for later inch naviagtion checks.
            //Need to store and reuse instances bacause of undo/ redo functions on
            //wizard pages
            var vm = _viewModelFactory.BuildViewModel(sequencer.SequenceType) as WizardPageViewModel;
            if (vm != null)
            {
                // The page is given the wizard's page template and a back-reference before it is
                // cached.
                vm.UITemplate = PageUITemplate;
                vm.Wizard = this;
                _viewModelInstances.Add(sequencer, vm);
            }
            return vm;
        }

        internal async Task GoNextAsync()
        {
            if (!CanGoNext || IsDisposed)
                return;

            // Choosing the next sequencer can call into page code, so it runs off the UI thread
            // before the navigator is told.
            var vm = await Task.Run(() =>
           {
               //Method needs to be run in a background thread to prevent UI
               //hang.
               _navigatingSubject.OnNext(true);
               return GoToNextSequence();
           }).ConfigureAwait(false);

            await Navigator.NavigateTo(vm).ConfigureAwait(false);
        }

        internal async Task GoBackAsync()
        {
            if (!CanGoBack || IsDisposed)
                return;

            // The sequencer moves back before the navigator pops its page, so the later Navigated
            // event sees the updated position when it recomputes the last-page flag.
            await Task.Run(GoToPreviousSequence).ConfigureAwait(false);
            await Navigator.GoBack().ConfigureAwait(false);
        }

        /// <summary>
        /// The first call takes StartSequence; later calls ask the current sequencer for its
        /// successor, passing the page so the choice can depend on what was entered.
        /// </summary>
        private WizardPageViewModel GoToNextSequence()
        {
            if (_currentSequencer == null)
                _currentSequencer = StartSequence;
            else
            {
                //Dispose and remove encase we come back to the viewmodel so we get a fresh instance
                var vm = GetViewModel(_currentSequencer);
                // Only the page's last-page subscription is disposed here; the view model stays in
                // the cache.
                _vmDisposables.Dispose(vm);

                _currentSequencer = _currentSequencer.GetNextSequencer(vm);
            }

            return GetViewModel(_currentSequencer);
        }

        private void GoToPreviousSequence()
        {
            if (_currentSequencer != null)
            {
                //Dispose and remove encase we come back to the viewmodel so we get a fresh instance
                var vm = GetViewModel(_currentSequencer);
                _vmDisposables.Dispose(vm);
            }

            // Steps back and keeps stepping past pages with SaveInHistory false: back from C over
            // B (false) lands on A; before the start the sequencer and page are null, the check
            // sees null instead of false, and the recursion stops.
            _currentSequencer = _currentSequencer?.PreviousSequencer;
            var prevVM = GetViewModel(_currentSequencer);

            if (prevVM?.SaveInHistory == false)
                GoToPreviousSequence();
        }

        private void StartWizardSequence()
        {
            if (StartSequence == null)
                return;

            // Runs on the task pool scheduler; the navigator's history is reset so the first page
            // is the root of the back stack.
            Rx.Schedulers.Task.Schedule(() =>
            {
                //Start sequence go to first page.
                var vm = GoToNextSequence();
                if (vm == null)
                    return;

                Navigator.Reset();
                Navigator.NavigateTo(vm);
            });
        }

    }
}
