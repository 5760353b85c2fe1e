/*
 * Builds ribbon and backstage UI for on-demand context loaders so that the items they create
 * follow the loader's enabled and visible state. The public visitor accepts only loader elements.
 * For an OnDemandContextLoader it wraps the real IRibbonUIBuilder in a context builder and hands a
 * nested visitor to the loader's Loader, which passes that builder on for either loader kind. The
 * context builder and its page, category and grouped-tab wrappers forward most calls unchanged.
 * Each item-producing Build call registers the loader's EnabledChange and VisibleChange as the
 * item's triggers, runs the caller's action, and then passes the resulting disposable to
 * TryDisposeAsyncWith with the loader; container builders are wrapped instead, so the same
 * treatment reaches the groups built inside them.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using System.Windows.Media;

using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;

using EvsaLix.UI.Configuration;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.UserInput;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Entry visitor that holds only the shared builder, so one instance can load any number of
    /// context loaders; each Load call creates its own wrapper pair bound to that loader.
    /// </summary>
    public sealed class OnDemandRibbonUIBuilderVisitor : IOnDemandUIBuilderVisitor
    {
        /// <summary>
        /// The unwrapped builder; every context wrapper created in Load forwards to it.
        /// </summary>
        private readonly IRibbonUIBuilder _builder;

        public OnDemandRibbonUIBuilderVisitor(IRibbonUIBuilder builder)
        {
            // Null is rejected here, so a missing builder fails at construction rather than inside
            // a later asynchronous load.
            _builder = builder ?? throw new ArgumentNullException(nameof(builder));
        }

        /// <summary>
        /// Dispatches on the runtime type of the element. Only OnDemandContextLoader builds
        /// anything; any other element, and also null (the type pattern does not match null), gets
        /// an already completed task and nothing is built.
        /// </summary>
        public Task Load(IOnDemandUILoaderElement loaderElement)
        {
            if (loaderElement is OnDemandContextLoader contextLoader)
            {
                // A new context builder and visitor are made per call so they bind to this loader
                // alone. The task returned is the loader's own, so a fault raised while building
                // reaches the caller of Load.
                return contextLoader.Loader.Load(new OnDemandContextRibbonUIBuilderVisitor(
                    new OnDemandContextRibbonUIBuilder(_builder, contextLoader)));
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Loaders are not accepted here directly; they are reached only through an
        /// OnDemandContextLoader element, which supplies the context that their items are bound to.
        /// </summary>
        public Task Load(IOnDemandUILoader uiLoader)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Rejected for the same reason as the plain loader overload above.
        /// </summary>
        public Task Load(IOnDemandRibbonUILoader ribbonUiLoader)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Second-stage visitor handed to a context loader's Loader. It mirrors the outer visitor:
        /// it accepts both loader kinds and rejects elements, so an element cannot be loaded
        /// through it.
        /// </summary>
        private sealed class OnDemandContextRibbonUIBuilderVisitor : IOnDemandUIBuilderVisitor
        {
            private readonly OnDemandContextRibbonUIBuilder _builder;

            public OnDemandContextRibbonUIBuilderVisitor(OnDemandContextRibbonUIBuilder builder)
            {
                // Not null-checked; the only construction in this class passes a freshly created
                // builder.
                _builder = builder;
            }

            /// <summary>
            /// Nested elements are refused at this stage and surface as NotSupportedException from
            /// the returned call.
            /// </summary>
            public Task Load(IOnDemandUILoaderElement loaderElement)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Both loader kinds receive the same context builder, so whichever kind the Loader is,
            /// its items are tied to the same context loader.
            /// </summary>
            public Task Load(IOnDemandUILoader uiLoader)
            {
                return uiLoader.Load(_builder);
            }

            public Task Load(IOnDemandRibbonUILoader ribbonUiLoader)
            {
                return ribbonUiLoader.Load(_builder);
            }
        }

        /// <summary>
        /// Decorator over IRibbonUIBuilder for one context loader. Registration members (persister
        /// selector, input providers, accelerators, attachments, drop and shutdown handlers, header
        /// items, resources, tooltips, view models, backstage visibility) forward unchanged and are
        /// not tied to the loader; only the Build members add context behaviour.
        /// </summary>
        private sealed class OnDemandContextRibbonUIBuilder : IRibbonUIBuilder
        {
            /// <summary>
            /// The outer visitor's builder; every call that is not context-specific goes straight
            /// to it.
            /// </summary>
            private readonly IRibbonUIBuilder _builder;
            /// <summary>
            /// Source of EnabledChange, VisibleChange and IsDisposed, and the argument given to
            /// TryDisposeAsyncWith for each built item.
            /// </summary>
            private readonly OnDemandContextLoader _contextLoader;

            public OnDemandContextRibbonUIBuilder(IRibbonUIBuilder builder, OnDemandContextLoader contextLoader)
            {
                _builder = builder ?? throw new ArgumentNullException(nameof(builder));
                _contextLoader = contextLoader ?? throw new ArgumentNullException(nameof(contextLoader));
            }

            public IPersisterSelector PersisterSelector => _builder.PersisterSelector;

            public IUserInputProvider CreateInputProvider(string context = null)
            {
                return _builder.CreateInputProvider(context);
            }

            public void AddAccelerator(Accelerator accelerator)
            {
                _builder.AddAccelerator(accelerator);
            }

            public IWindowAttachment AddAttachment(Type type)
            {
                return _builder.AddAttachment(type);
            }

            public IDropHandler AddDropHandler(Type type)
            {
                return _builder.AddDropHandler(type);
            }

            public void AddHeaderItem(IWindowHeaderItem headerItem)
            {
                _builder.AddHeaderItem(headerItem);
            }

            public void AddResourceDictionary(Uri resourceUri)
            {
                _builder.AddResourceDictionary(resourceUri);
            }

            public IShutdownHandler AddShutdownHandler(Type type)
            {
                return _builder.AddShutdownHandler(type);
            }

            public void AddToolTipBuilder(IToolTipBuilder toolTipBuilder)
            {
                _builder.AddToolTipBuilder(toolTipBuilder);
            }

            public TViewModel BuildViewModel<TViewModel>() where TViewModel : class, IViewModel
            {
                return _builder.BuildViewModel<TViewModel>();
            }

            public Task<IAsyncDisposable> BuildWorkspace<TViewModel>(string name, TViewModel viewModel,
                Func<IWorkspaceBuilder<TViewModel>, Task> buildAction) where TViewModel : class, IViewModel
            {
                // The wrapping lambda registers the loader's triggers before invoking buildAction,
                // so the caller's action starts on a builder that is already bound; any triggers
                // the action adds are registered after these. Every wrapped Build member below
                // follows this same order.
                return AttachToUnload(_builder.BuildWorkspace(name, viewModel, b =>
                {
                    // EnabledChange and VisibleChange are read when the lambda runs, not when this
                    // wrapper was constructed.
                    b.TriggerEnabled(_contextLoader.EnabledChange);
                    b.TriggerVisibility(_contextLoader.VisibleChange);
                    return buildAction.Invoke(b);
                }));
            }

            /// <summary>
            /// Overload without a view model instance; the explicit type argument is needed because
            /// TViewModel cannot be inferred from an untyped lambda parameter.
            /// </summary>
            public Task<IAsyncDisposable> BuildWorkspace<TViewModel>(string name, Func<IWorkspaceBuilder<TViewModel>, Task> buildAction) where TViewModel : class, IViewModel
            {
                return AttachToUnload(_builder.BuildWorkspace<TViewModel>(name, b =>
                {
                    b.TriggerEnabled(_contextLoader.EnabledChange);
                    b.TriggerVisibility(_contextLoader.VisibleChange);
                    return buildAction.Invoke(b);
                }));
            }

            /// <summary>
            /// Backstage buttons get the same treatment as workspaces: loader triggers, then the
            /// caller's action, then AttachToUnload.
            /// </summary>
            public Task<IAsyncDisposable> BuildBackstageButtonItem(string name, Func<IBackstageButtonBuilder, Task> buildAction)
            {
                return AttachToUnload(_builder.BuildBackstageButtonItem(name, b =>
                {
                    b.TriggerEnabled(_contextLoader.EnabledChange);
                    b.TriggerVisibility(_contextLoader.VisibleChange);
                    return buildAction.Invoke(b);
                }));
            }

            /// <summary>
            /// Type argument given explicitly for the same inference reason as the workspace
            /// overload without a view model.
            /// </summary>
            public Task<IAsyncDisposable> BuildBackstageTabItem<TViewModel>(string name,
                Func<IBackstageTabItemBuilder<TViewModel>, Task> buildAction) where TViewModel : class, IViewModel
            {
                return AttachToUnload(_builder.BuildBackstageTabItem<TViewModel>(name, b =>
                {
                    b.TriggerEnabled(_contextLoader.EnabledChange);
                    b.TriggerVisibility(_contextLoader.VisibleChange);
                    return buildAction.Invoke(b);
                }));
            }

            /// <summary>
            /// Here TViewModel is inferred from the viewModel argument, so no explicit type
            /// argument is needed.
            /// </summary>
            public Task<IAsyncDisposable> BuildBackstageTabItem<TViewModel>(string name, TViewModel viewModel,
                Func<IBackstageTabItemBuilder<TViewModel>, Task> buildAction) where TViewModel : class, IViewModel
            {
                return AttachToUnload(_builder.BuildBackstageTabItem(name, viewModel, b =>
                {
                    b.TriggerEnabled(_contextLoader.EnabledChange);
                    b.TriggerVisibility(_contextLoader.VisibleChange);
                    return buildAction.Invoke(b);
                }));
            }

            public Task<IAsyncDisposable> BuildBackstageGroupedTabItem(string name,
                Func<IBackstageGroupedTabItemBuilder, Task> buildAction)
            {
                // The grouped tab item itself gets no loader triggers and its disposable is
                // returned without AttachToUnload; instead the builder handed to buildAction is
                // wrapped, so each group built inside it is bound and attached.
                return _builder.BuildBackstageGroupedTabItem(name, b =>
                    buildAction.Invoke(new OnDemandContextBackstageGroupedTabItemBuilder(b, _contextLoader)));
            }

            public Task<IAsyncDisposable> BuildCustomCategory(string name, Func<IRibbonCategoryBuilder, Task> buildAction)
            {
                // If the loader is already disposed, nothing is built and buildAction is never
                // invoked; the caller still receives a disposable, AsyncDisposable.Empty. No other
                // member in this file checks IsDisposed.
                if (_contextLoader.IsDisposed) return Task.FromResult<IAsyncDisposable>(AsyncDisposable.Empty);
                // Like pages, the category itself is not bound; its pages are reached through
                // OnDemandContextRibbonCategoryBuilder, which wraps each page builder in turn.
                return _builder.BuildCustomCategory(name, cb =>
                    buildAction.Invoke(new OnDemandContextRibbonCategoryBuilder(cb, _contextLoader)));
            }

            public Task<IAsyncDisposable> BuildPage(string name, Func<IRibbonPageBuilder, Task> buildAction)
            {
                // The page itself is neither bound nor attached; groups built on it are, through
                // OnDemandContextRibbonPageBuilder. Unlike BuildCustomCategory, there is no
                // IsDisposed check here.
                return _builder.BuildPage(name, pb =>
                    buildAction.Invoke(new OnDemandContextRibbonPageBuilder(pb, _contextLoader)));
            }

            /// <summary>
            /// Page header items, quick access items and status items all follow the workspace
            /// pattern: bind to the loader, run the caller's action, attach.
            /// </summary>
            public Task<IAsyncDisposable> BuildPageHeaderItem<TViewModel>(string name, TViewModel viewModel,
                Func<IRibbonItemBuilder<TViewModel>, Task> buildAction) where TViewModel : class, IViewModel
            {
                return AttachToUnload(_builder.BuildPageHeaderItem(name, viewModel, b =>
                {
                    b.TriggerEnabled(_contextLoader.EnabledChange);
                    b.TriggerVisibility(_contextLoader.VisibleChange);
                    return buildAction.Invoke(b);
                }));
            }

            public Task<IAsyncDisposable> BuildQuickAccessItem<TViewModel>(string name, TViewModel viewModel,
                Func<IRibbonItemBuilder<TViewModel>, Task> buildAction) where TViewModel : class, IViewModel
            {
                return AttachToUnload(_builder.BuildQuickAccessItem(name, viewModel, b =>
                {
                    b.TriggerEnabled(_contextLoader.EnabledChange);
                    b.TriggerVisibility(_contextLoader.VisibleChange);
                    return buildAction.Invoke(b);
                }));
            }

            public Task<IAsyncDisposable> BuildStatusItem<TViewModel>(string name, RibbonStatusSide statusSide,
                TViewModel viewModel, Func<IRibbonItemBuilder<TViewModel>, Task> buildAction)
                where TViewModel : class, IViewModel
            {
                return AttachToUnload(_builder.BuildStatusItem(name, statusSide, viewModel, b =>
                {
                    b.TriggerEnabled(_contextLoader.EnabledChange);
                    b.TriggerVisibility(_contextLoader.VisibleChange);
                    return buildAction.Invoke(b);
                }));
            }

            /// <summary>
            /// Forwarded as given; this backstage trigger is not combined with the loader's
            /// VisibleChange.
            /// </summary>
            public void TriggerBackstageVisibility(IObservable<bool> visibilityObservable)
            {
                _builder.TriggerBackstageVisibility(visibilityObservable);
            }

            /// <summary>
            /// Awaits the build, then awaits TryDisposeAsyncWith with _contextLoader on its result,
            /// and only after that returns the same disposable. If the build faults, the exception
            /// propagates and the attach step is skipped. ConfigureAwait(false) lets the remaining
            /// steps continue off the caller's synchronization context. The page and grouped-tab
            /// wrappers keep identical copies, each using its own _contextLoader.
            /// </summary>
            private async Task<IAsyncDisposable> AttachToUnload(Task<IAsyncDisposable> disposableTask)
            {
                var disposable = await disposableTask.ConfigureAwait(false);
                await disposable.TryDisposeAsyncWith(_contextLoader).ConfigureAwait(false);
                return disposable;
            }
        }

        /// <summary>
        /// Page builder decorator used for pages built directly and for pages inside custom
        /// categories. Only the two BuildGroup overloads add loader behaviour; every fluent
        /// configuration member returns the inner builder's result.
        /// </summary>
        private sealed class OnDemandContextRibbonPageBuilder : IRibbonPageBuilder
        {
            /// <summary>
            /// The same loader the enclosing context builder was given; it is passed down
            /// unchanged.
            /// </summary>
            private readonly OnDemandContextLoader _contextLoader;
            private readonly IRibbonPageBuilder _ribbonPageBuilder;

            public OnDemandContextRibbonPageBuilder(IRibbonPageBuilder ribbonPageBuilder, OnDemandContextLoader contextLoader)
            {
                _ribbonPageBuilder = ribbonPageBuilder ?? throw new ArgumentNullException(nameof(ribbonPageBuilder));
                _contextLoader = contextLoader ?? throw new ArgumentNullException(nameof(contextLoader));
            }

            public Task<IAsyncDisposable> BuildGroup<TViewModel>(string name, TViewModel viewModel,
                Func<IRibbonGroupBuilder<TViewModel>, Task> groupBuilder) where TViewModel : class, IViewModel
            {
                // Each group gets the loader's triggers before the caller's groupBuilder runs, and
                // its disposable is attached through AttachToUnload.
                return AttachToUnload(_ribbonPageBuilder.BuildGroup(name, viewModel, b =>
                {
                    b.TriggerEnabled(_contextLoader.EnabledChange);
                    b.TriggerVisibility(_contextLoader.VisibleChange);
                    return groupBuilder.Invoke(b);
                }));
            }

            public Task<IAsyncDisposable> BuildGroup<TViewModel>(string name,
                Func<IRibbonGroupBuilder<TViewModel>, Task> groupBuilder) where TViewModel : class, IViewModel
            {
                // Explicit type argument, since there is no view model from which to infer
                // TViewModel.
                return AttachToUnload(_ribbonPageBuilder.BuildGroup<TViewModel>(name, b =>
                {
                    b.TriggerEnabled(_contextLoader.EnabledChange);
                    b.TriggerVisibility(_contextLoader.VisibleChange);
                    return groupBuilder.Invoke(b);
                }));
            }

            public Task<IRibbonPageBuilder> IfCreated(Func<IRibbonPageBuilder, Task> createdAction)
            {
                // createdAction is passed through without wrapping.
                return _ribbonPageBuilder.IfCreated(createdAction);
            }

            public IRibbonPageBuilder Configure(Action<IRibbonPage> pageAction)
            {
                return _ribbonPageBuilder.Configure(pageAction);
            }

            public IRibbonPageBuilder TriggerEnabled(IObservable<bool> enabledObservable)
            {
                // Page-level triggers come only from the caller; the loader's streams are applied
                // to groups, not to the page.
                return _ribbonPageBuilder.TriggerEnabled(enabledObservable);
            }

            public IRibbonPageBuilder TriggerVisibility(IObservable<bool> visibilityObservable)
            {
                return _ribbonPageBuilder.TriggerVisibility(visibilityObservable);
            }

            public IRibbonPageBuilder WhenDisabled(Action disabledAction)
            {
                return _ribbonPageBuilder.WhenDisabled(disabledAction);
            }

            public IRibbonPageBuilder WhenEnabled(Action enabledAction)
            {
                return _ribbonPageBuilder.WhenEnabled(enabledAction);
            }

            public IRibbonPageBuilder WhenHidden(Action hiddenAction)
            {
                return _ribbonPageBuilder.WhenHidden(hiddenAction);
            }

            public IRibbonPageBuilder WhenShown(Action shownAction)
            {
                return _ribbonPageBuilder.WhenShown(shownAction);
            }

            public IRibbonPageBuilder WithCaption(string caption)
            {
                return _ribbonPageBuilder.WithCaption(caption);
            }

            public IRibbonPageBuilder WithSortOrder(int sortOrder)
            {
                return _ribbonPageBuilder.WithSortOrder(sortOrder);
            }

            public IRibbonPageBuilder WithKeyTip(string keyTip)
            {
                return _ribbonPageBuilder.WithKeyTip(keyTip);
            }

            public IRibbonPageBuilder WithSortOrder(SortOrder sortOrder)
            {
                return _ribbonPageBuilder.WithSortOrder(sortOrder);
            }

            /// <summary>
            /// Same steps as the context builder's AttachToUnload, using this wrapper's
            /// _contextLoader.
            /// </summary>
            private async Task<IAsyncDisposable> AttachToUnload(Task<IAsyncDisposable> disposableTask)
            {
                var disposable = await disposableTask.ConfigureAwait(false);
                await disposable.TryDisposeAsyncWith(_contextLoader).ConfigureAwait(false);
                return disposable;
            }
        }

        /// <summary>
        /// Category builder decorator; only BuildPage is wrapped, so category appearance and state
        /// (caption, colours, sort order, triggers) are unaffected by the loader.
        /// </summary>
        private sealed class OnDemandContextRibbonCategoryBuilder : IRibbonCategoryBuilder
        {
            private readonly OnDemandContextLoader _contextLoader;
            private readonly IRibbonCategoryBuilder _ribbonCategoryBuilder;

            public OnDemandContextRibbonCategoryBuilder(IRibbonCategoryBuilder ribbonCategoryBuilder,
                OnDemandContextLoader contextLoader)
            {
                // Both arguments are required; a null from either fails here rather than when a
                // page is built.
                _ribbonCategoryBuilder = ribbonCategoryBuilder ??
                                         throw new ArgumentNullException(nameof(ribbonCategoryBuilder));
                _contextLoader = contextLoader ?? throw new ArgumentNullException(nameof(contextLoader));
            }

            public Task<IAsyncDisposable> BuildPage(string name, Func<IRibbonPageBuilder, Task> pageBuilder)
            {
                // Each page built in the category gets an OnDemandContextRibbonPageBuilder, so its
                // groups are bound and attached just like groups on pages built directly through
                // BuildPage.
                return _ribbonCategoryBuilder.BuildPage(name, pb =>
                    pageBuilder.Invoke(new OnDemandContextRibbonPageBuilder(pb, _contextLoader)));
            }

            public Task<IRibbonCategoryBuilder> IfCreated(Func<IRibbonCategoryBuilder, Task> categoryBuilderAction)
            {
                // categoryBuilderAction is passed through without wrapping.
                return _ribbonCategoryBuilder.IfCreated(categoryBuilderAction);
            }

            public IRibbonCategoryBuilder ConfigureCategory(Action<IRibbonCategory> categoryAction)
            {
                return _ribbonCategoryBuilder.ConfigureCategory(categoryAction);
            }

            public IRibbonCategoryBuilder TriggerEnabled(IObservable<bool> enabledObservable)
            {
                return _ribbonCategoryBuilder.TriggerEnabled(enabledObservable);
            }

            public IRibbonCategoryBuilder TriggerVisibility(IObservable<bool> visibilityObservable)
            {
                return _ribbonCategoryBuilder.TriggerVisibility(visibilityObservable);
            }

            public IRibbonCategoryBuilder WhenDisabled(Action disabledAction)
            {
                return _ribbonCategoryBuilder.WhenDisabled(disabledAction);
            }

            public IRibbonCategoryBuilder WhenEnabled(Action enabledAction)
            {
                return _ribbonCategoryBuilder.WhenEnabled(enabledAction);
            }

            public IRibbonCategoryBuilder WhenHidden(Action hiddenAction)
            {
                return _ribbonCategoryBuilder.WhenHidden(hiddenAction);
            }

            public IRibbonCategoryBuilder WhenShown(Action shownAction)
            {
                return _ribbonCategoryBuilder.WhenShown(shownAction);
            }

            public IRibbonCategoryBuilder WithCaption(string caption)
            {
                return _ribbonCategoryBuilder.WithCaption(caption);
            }

            public IRibbonCategoryBuilder WithColor(string color)
            {
                // The string and Color overloads of the colour members are all forwarded
                // unchanged.
                return _ribbonCategoryBuilder.WithColor(color);
            }

            public IRibbonCategoryBuilder WithForeground(string color)
            {
                return _ribbonCategoryBuilder.WithForeground(color);
            }

            public IRibbonCategoryBuilder WithSortOrder(int sortOrder)
            {
                return _ribbonCategoryBuilder.WithSortOrder(sortOrder);
            }

            public IRibbonCategoryBuilder WithColor(Color color)
            {
                return _ribbonCategoryBuilder.WithColor(color);
            }

            public IRibbonCategoryBuilder WithForeground(Color color)
            {
                return _ribbonCategoryBuilder.WithForeground(color);
            }

            public IRibbonCategoryBuilder WithSortOrder(SortOrder sortOrder)
            {
                return _ribbonCategoryBuilder.WithSortOrder(sortOrder);
            }
        }

        /// <summary>
        /// Grouped backstage tab decorator. Besides IBackstageGroupedTabItemBuilder, it implements
        /// members of IGroupedTabItemBuilder and IGroupedViewBuilder explicitly, because they share
        /// names with different return types. Each of these returns the inner builder's result;
        /// only the four BuildGroup overloads bind and attach.
        /// </summary>
        private sealed class OnDemandContextBackstageGroupedTabItemBuilder : IBackstageGroupedTabItemBuilder
        {
            /// <summary>
            /// The loader whose triggers and disposal are applied to every group built through this
            /// wrapper.
            /// </summary>
            private readonly OnDemandContextLoader _contextLoader;
            private readonly IBackstageGroupedTabItemBuilder _groupedTabItemBuilder;

            public OnDemandContextBackstageGroupedTabItemBuilder(IBackstageGroupedTabItemBuilder groupedTabItemBuilder, OnDemandContextLoader contextLoader)
            {
                _groupedTabItemBuilder = groupedTabItemBuilder ??
                                         throw new ArgumentNullException(nameof(groupedTabItemBuilder));
                _contextLoader = contextLoader ?? throw new ArgumentNullException(nameof(contextLoader));
            }

            public Task<IAsyncDisposable> BuildGroup<TViewModel>(string name, TViewModel viewModel,
                Func<IViewGroupBuilder<TViewModel>, Task> groupBuilder) where TViewModel : class, IViewModel
            {
                // Typing the lambda parameter as IBackstageViewGroupBuilder<TViewModel> selects
                // the inner builder's backstage BuildGroup overload. Because this compiles, that
                // builder converts to the IViewGroupBuilder<TViewModel> the caller's groupBuilder
                // expects.
                return AttachToUnload(_groupedTabItemBuilder.BuildGroup<TViewModel>(name, viewModel, (IBackstageViewGroupBuilder<TViewModel> b) =>
                {
                    b.TriggerEnabled(_contextLoader.EnabledChange);
                    b.TriggerVisibility(_contextLoader.VisibleChange);
                    return groupBuilder.Invoke(b);
                }));
            }

            /// <summary>
            /// Same as the overload above but without a view model instance, so TViewModel is
            /// supplied explicitly.
            /// </summary>
            public Task<IAsyncDisposable> BuildGroup<TViewModel>(string name, Func<IViewGroupBuilder<TViewModel>, Task> groupBuilder) where TViewModel : class, IViewModel
            {
                return AttachToUnload(_groupedTabItemBuilder.BuildGroup<TViewModel>(name, (IBackstageViewGroupBuilder<TViewModel> b) =>
                {
                    b.TriggerEnabled(_contextLoader.EnabledChange);
                    b.TriggerVisibility(_contextLoader.VisibleChange);
                    return groupBuilder.Invoke(b);
                }));
            }

            Task<IGroupedViewBuilder> IGroupedViewBuilder.IfCreated(Func<IGroupedViewBuilder, Task> createdAction)
            {
                // The cast selects the IGroupedViewBuilder version of IfCreated on the inner
                // builder, since IfCreated is declared on several interfaces with different
                // delegate types.
                return ((IGroupedViewBuilder)_groupedTabItemBuilder).IfCreated(createdAction);
            }

            IGroupedViewBuilder IGroupedViewBuilder.ConfigureTab(Action<IGroupedView> tabAction)
            {
                // Goes through this class's public ConfigureTab rather than straight to the inner
                // builder; the Action<IGroupedView> is accepted there because Action is
                // contravariant in its parameter. The public member only forwards, so the result
                // is the same.
                return ConfigureTab(tabAction);
            }

            Task<IGroupedTabItemBuilder> IGroupedTabItemBuilder.IfCreated(Func<IGroupedTabItemBuilder, Task> createdAction)
            {
                // The cast picks the IGroupedTabItemBuilder version of IfCreated for the same
                // reason as the IGroupedViewBuilder one.
                return ((IGroupedTabItemBuilder)_groupedTabItemBuilder).IfCreated(createdAction);
            }

            IGroupedTabItemBuilder IGroupedTabItemBuilder.ConfigureTab(Action<IGroupedTabItem> tabAction)
            {
                // The Action<IGroupedTabItem> goes straight to the inner builder's ConfigureTab.
                return _groupedTabItemBuilder.ConfigureTab(tabAction);
            }

            public IBackstageGroupedTabItemBuilder DisposeWith(CompositeDisposable compositeDisposable)
            {
                // DisposeWith overloads forward their owners as given; the loader-based attach in
                // AttachToUnload applies only to groups built here.
                return _groupedTabItemBuilder.DisposeWith(compositeDisposable);
            }

            public IBackstageGroupedTabItemBuilder DisposeWith(DisposableBase disposableBase)
            {
                return _groupedTabItemBuilder.DisposeWith(disposableBase);
            }

            public IBackstageGroupedTabItemBuilder DisposeWith(IViewModel viewModel)
            {
                return _groupedTabItemBuilder.DisposeWith(viewModel);
            }

            public IBackstageGroupedTabItemBuilder TriggerEnabled(IObservable<bool> enabledObservable)
            {
                // Tab-level triggers come only from the caller; the loader's streams are applied
                // to the groups, not to the tab.
                return _groupedTabItemBuilder.TriggerEnabled(enabledObservable);
            }

            public IBackstageGroupedTabItemBuilder TriggerVisibility(IObservable<bool> visibilityObservable)
            {
                return _groupedTabItemBuilder.TriggerVisibility(visibilityObservable);
            }

            public IBackstageGroupedTabItemBuilder WhenDisabled(Action disabledAction)
            {
                return _groupedTabItemBuilder.WhenDisabled(disabledAction);
            }

            public IBackstageGroupedTabItemBuilder WhenEnabled(Action enabledAction)
            {
                return _groupedTabItemBuilder.WhenEnabled(enabledAction);
            }

            public IBackstageGroupedTabItemBuilder WithCaption(string caption)
            {
                return _groupedTabItemBuilder.WithCaption(caption);
            }

            public IBackstageGroupedTabItemBuilder WithSortOrder(int sortOrder)
            {
                return _groupedTabItemBuilder.WithSortOrder(sortOrder);
            }

            public IBackstageGroupedTabItemBuilder WithKeyTip(string keyTip)
            {
                return _groupedTabItemBuilder.WithKeyTip(keyTip);
            }

            public IBackstageGroupedTabItemBuilder TriggerHideBackstage(IObservable<Unit> triggerObservable)
            {
                // Backstage hide and show triggers are forwarded without involving the loader.
                return _groupedTabItemBuilder.TriggerHideBackstage(triggerObservable);
            }

            public IBackstageGroupedTabItemBuilder TriggerShowBackstage(IObservable<Unit> triggerObservable)
            {
                return _groupedTabItemBuilder.TriggerShowBackstage(triggerObservable);
            }

            /// <summary>
            /// Backstage-typed overload whose TViewModel is inferred from viewModel; it binds and
            /// attaches exactly like the IViewGroupBuilder overloads.
            /// </summary>
            public Task<IAsyncDisposable> BuildGroup<TViewModel>(string name, TViewModel viewModel, Func<IBackstageViewGroupBuilder<TViewModel>, Task> groupBuilder) where TViewModel : class, IViewModel
            {
                return AttachToUnload(_groupedTabItemBuilder.BuildGroup(name, viewModel, b =>
                {
                    b.TriggerEnabled(_contextLoader.EnabledChange);
                    b.TriggerVisibility(_contextLoader.VisibleChange);
                    return groupBuilder.Invoke(b);
                }));
            }

            public Task<IAsyncDisposable> BuildGroup<TViewModel>(string name, Func<IBackstageViewGroupBuilder<TViewModel>, Task> groupBuilder) where TViewModel : class, IViewModel
            {
                // Without a view model the type argument and the typed lambda parameter both have
                // to be given explicitly.
                return AttachToUnload(_groupedTabItemBuilder.BuildGroup<TViewModel>(name, (IBackstageViewGroupBuilder<TViewModel> b) =>
                {
                    b.TriggerEnabled(_contextLoader.EnabledChange);
                    b.TriggerVisibility(_contextLoader.VisibleChange);
                    return groupBuilder.Invoke(b);
                }));
            }

            public Task<IBackstageGroupedTabItemBuilder> IfCreated(
                Func<IBackstageGroupedTabItemBuilder, Task> createdAction)
            {
                // createdAction is passed through without wrapping.
                return _groupedTabItemBuilder.IfCreated(createdAction);
            }

            public IBackstageGroupedTabItemBuilder AppendSeparator()
            {
                return _groupedTabItemBuilder.AppendSeparator();
            }

            public IBackstageGroupedTabItemBuilder ConfigureTab(Action<IBackstageGroupedTabItem> tabAction)
            {
                // The only ConfigureTab that reaches the inner builder with the backstage item
                // type; the IGroupedViewBuilder version routes through here.
                return _groupedTabItemBuilder.ConfigureTab(tabAction);
            }

            IGroupedTabItemBuilder IGroupedTabItemBuilder.DisposeWith(CompositeDisposable compositeDisposable)
            {
                // Explicit interface forwarders: the inner builder's result is returned as the
                // interface's own builder type.
                return _groupedTabItemBuilder.DisposeWith(compositeDisposable);
            }

            IGroupedTabItemBuilder IGroupedTabItemBuilder.DisposeWith(DisposableBase disposableBase)
            {
                return _groupedTabItemBuilder.DisposeWith(disposableBase);
            }

            IGroupedTabItemBuilder IGroupedTabItemBuilder.DisposeWith(IViewModel viewModel)
            {
                return _groupedTabItemBuilder.DisposeWith(viewModel);
            }

            IGroupedTabItemBuilder IGroupedTabItemBuilder.TriggerEnabled(IObservable<bool> enabledObservable)
            {
                return _groupedTabItemBuilder.TriggerEnabled(enabledObservable);
            }

            IGroupedTabItemBuilder IGroupedTabItemBuilder.TriggerVisibility(IObservable<bool> visibilityObservable)
            {
                return _groupedTabItemBuilder.TriggerVisibility(visibilityObservable);
            }

            IGroupedTabItemBuilder IGroupedTabItemBuilder.WhenDisabled(Action disabledAction)
            {
                return _groupedTabItemBuilder.WhenDisabled(disabledAction);
            }

            IGroupedTabItemBuilder IGroupedTabItemBuilder.WhenEnabled(Action enabledAction)
            {
                return _groupedTabItemBuilder.WhenEnabled(enabledAction);
            }

            IGroupedTabItemBuilder IGroupedTabItemBuilder.WithCaption(string caption)
            {
                return _groupedTabItemBuilder.WithCaption(caption);
            }

            IGroupedTabItemBuilder IGroupedTabItemBuilder.WithSortOrder(int sortOrder)
            {
                return _groupedTabItemBuilder.WithSortOrder(sortOrder);
            }

            public IBackstageGroupedTabItemBuilder WithSortOrder(SortOrder sortOrder)
            {
                // SortOrder is accepted by both the public member and the explicit
                // IGroupedTabItemBuilder member, each forwarding to the same inner call.
                return _groupedTabItemBuilder.WithSortOrder(sortOrder);
            }

            IGroupedTabItemBuilder IGroupedTabItemBuilder.WithSortOrder(SortOrder sortOrder)
            {
                return _groupedTabItemBuilder.WithSortOrder(sortOrder);
            }

            IGroupedViewBuilder IGroupedViewBuilder.DisposeWith(CompositeDisposable compositeDisposable)
            {
                // The IGroupedViewBuilder forwarders mirror the IGroupedTabItemBuilder ones above,
                // returning the inner builder's result under this interface's type.
                return _groupedTabItemBuilder.DisposeWith(compositeDisposable);
            }

            IGroupedViewBuilder IGroupedViewBuilder.DisposeWith(DisposableBase disposableBase)
            {
                return _groupedTabItemBuilder.DisposeWith(disposableBase);
            }

            IGroupedViewBuilder IGroupedViewBuilder.DisposeWith(IViewModel viewModel)
            {
                return _groupedTabItemBuilder.DisposeWith(viewModel);
            }

            IGroupedViewBuilder IGroupedViewBuilder.TriggerEnabled(IObservable<bool> enabledObservable)
            {
                return _groupedTabItemBuilder.TriggerEnabled(enabledObservable);
            }

            IGroupedViewBuilder IGroupedViewBuilder.TriggerVisibility(IObservable<bool> visibilityObservable)
            {
                return _groupedTabItemBuilder.TriggerVisibility(visibilityObservable);
            }

            IGroupedViewBuilder IGroupedViewBuilder.WhenDisabled(Action disabledAction)
            {
                return _groupedTabItemBuilder.WhenDisabled(disabledAction);
            }

            IGroupedViewBuilder IGroupedViewBuilder.WhenEnabled(Action enabledAction)
            {
                return _groupedTabItemBuilder.WhenEnabled(enabledAction);
            }

            /// <summary>
            /// Same steps as the context builder's AttachToUnload, using this wrapper's
            /// _contextLoader.
            /// </summary>
            private async Task<IAsyncDisposable> AttachToUnload(Task<IAsyncDisposable> disposableTask)
            {
                var disposable = await disposableTask.ConfigureAwait(false);
                await disposable.TryDisposeAsyncWith(_contextLoader).ConfigureAwait(false);
                return disposable;
            }
        }
    }
}
