/*
 * Wraps one ribbon page, either newly added or already registered, and exposes a fluent API that
 * writes caption, sort order, template, key tip and triggers straight onto it. Group building runs
 * in a fixed order: make a group around a view model, await the caller's callback on a group
 * builder, then hand ConfigureGroup the step that links the group to the view model and adds it to
 * the page. The created flag controls two things. IfCreated runs its callback only for the
 * creator, and DisposeAsync only disposes the page for the creator, so a page reached through a
 * second builder is left alone.
 */
using System;
using System.Linq.Expressions;
using System.Reactive.Linq;
using System.Threading.Tasks;

using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.ViewModels.Ribbon;

using ReactiveUI;

namespace EvsaLix.UI.Views;

internal sealed class RibbonPageBuilder : IRibbonPageBuilder, IAsyncDisposable
{
    private readonly IRibbonPage _page;
    private readonly IUIBuilder _uiBuilder;

    /// <summary>
    /// The created flag is stored as given; nothing here checks it against the page's actual state.
    /// </summary>
    public RibbonPageBuilder(IUIBuilder uiBuilder, IRibbonPage page, bool created)
    {
        _uiBuilder = uiBuilder ?? throw new ArgumentNullException(nameof(uiBuilder));
        _page = page ?? throw new ArgumentNullException(nameof(page));

        this.IsCreator = created;
    }

    public bool IsCreator { get; }

    /// <summary>
    /// Disposes the shared page only when this builder created it, so other users keep it.
    /// </summary>
    public ValueTask DisposeAsync()
    {
        if (!IsCreator)
        {
            return default(ValueTask);
        }

        // Non-creators return an already-completed ValueTask above; only the creator hands back
        // the page's own asynchronous disposal.
        return _page?.TryDisposeAsync() ?? default(ValueTask);
    }

    public async Task<IAsyncDisposable> BuildGroup<T>(string name, T viewModel, Func<IRibbonGroupBuilder<T>, Task> groupBuilder) where T : class, IViewModel
    {
        if (groupBuilder is null)
        {
            throw new ArgumentNullException(nameof(groupBuilder));
        }

        // Validation of the view model and name happens here, before the caller's callback can run
        // on a half-made group.
        var builder = GetGroupBuilder(name, viewModel);

        await groupBuilder.Invoke(builder).ConfigureAwait(false);

        // The view model joins the group to its disposables only when it derives from
        // ViewModelBase; other IViewModel types skip that link but the group is still added to the
        // page.
        builder.ConfigureGroup(g =>
        {
            (viewModel as ViewModelBase)?.AddDisposable(g);
            _page.AddGroup(g);
        });

        // The builder is returned as IAsyncDisposable so the caller can later tear the group down.
        return builder;
    }

    public Task<IAsyncDisposable> BuildGroup<T>(string name, Func<IRibbonGroupBuilder<T>, Task> groupBuilder) where T : class, IViewModel
    {
        // Asks the wrapped UI builder for a fresh T and then follows the same path as the overload
        // above.
        return BuildGroup(name, _uiBuilder.BuildViewModel<T>(), groupBuilder);
    }

    public IRibbonPageBuilder Configure(Action<IRibbonPage> pageAction)
    {
        if (pageAction is null)
        {
            throw new ArgumentNullException(nameof(pageAction));
        }

        pageAction.Invoke(_page);

        return this;
    }

    public IRibbonPageBuilder TriggerVisibility(IObservable<bool> visibilityObservable)
    {
        if (visibilityObservable is null)
        {
            throw new ArgumentNullException(nameof(visibilityObservable));
        }

        _page.AddVisibilityTrigger(visibilityObservable);

        return this;
    }

    public IRibbonPageBuilder TriggerEnabled(IObservable<bool> enabledObservable)
    {
        if (enabledObservable is null)
        {
            throw new ArgumentNullException(nameof(enabledObservable));
        }

        _page.AddEnabledTrigger(enabledObservable);

        return this;
    }

    public IRibbonPageBuilder WhenEnabled(Action enabledAction)
    {
        if (enabledAction is null)
        {
            throw new ArgumentNullException(nameof(enabledAction));
        }

        // ReactiveUI's WhenAnyValue emits the current value on subscribe, so the action fires at
        // once if the page is already enabled and again on each later change to true. The
        // subscription goes to TryDisposeWith with the page cast to IViewModel.
        _page.WhenAnyValue(x => x.IsEnabled).Where(v => v == true)
            .Subscribe(_ => enabledAction.Invoke())
            .TryDisposeWith(_page as IViewModel);

        return this;
    }

    public IRibbonPageBuilder WhenDisabled(Action disabledAction)
    {
        if (disabledAction is null)
        {
            throw new ArgumentNullException(nameof(disabledAction));
        }

        // Same pattern as WhenEnabled, filtered to false, so a page that starts disabled triggers
        // the action immediately.
        _page.WhenAnyValue(x => x.IsEnabled).Where(v => v == false)
            .Subscribe(_ => disabledAction.Invoke())
            .TryDisposeWith(_page as IViewModel);

        return this;
    }

    public IRibbonPageBuilder WhenHidden(Action hiddenAction)
    {
        if (hiddenAction is null)
        {
            throw new ArgumentNullException(nameof(hiddenAction));
        }

        // Watches IsVisible instead of IsEnabled; runs on the initial false value and on each
        // later change to false.
        _page.WhenAnyValue(x => x.IsVisible).Where(v => v == false)
            .Subscribe(_ => hiddenAction.Invoke())
            .TryDisposeWith(_page as IViewModel);

        return this;
    }

    public IRibbonPageBuilder WhenShown(Action shownAction)
    {
        if (shownAction is null)
        {
            throw new ArgumentNullException(nameof(shownAction));
        }

        _page.WhenAnyValue(x => x.IsVisible).Where(v => v == true)
            .Subscribe(_ => shownAction.Invoke())
            .TryDisposeWith(_page as IViewModel);

        return this;
    }

    public IRibbonPageBuilder WithCaption(string caption)
    {
        _page.Caption = caption;

        return this;
    }

    public IRibbonPageBuilder WithSortOrder(int sortOrder)
    {
        // The int is cast without a range check, so 7 becomes (SortOrder)7 even if SortOrder names
        // no such member.
        _page.SortOrder = (SortOrder)sortOrder;

        return this;
    }

    public IRibbonPageBuilder WithSortOrder(SortOrder sortOrder)
    {
        _page.SortOrder = sortOrder;

        return this;
    }

    public IRibbonPageBuilder WithTemplate(Templating.IDataTemplateProvider uiTemplate)
    {
        // Unlike caption and key tip, which accept null, a null template throws before the page is
        // touched.
        _page.UITemplate = uiTemplate ?? throw new ArgumentNullException(nameof(uiTemplate));

        return this;
    }

    public IRibbonPageBuilder WithKeyTip(string keyTip)
    {
        _page.KeyTip = keyTip;

        return this;
    }

    public async Task<IRibbonPageBuilder> IfCreated(Func<IRibbonPageBuilder, Task> createdAction)
    {
        // Returns this unchanged for non-creators, so setup placed in the callback runs once per
        // page, however many builders reach it.
        if (IsCreator)
        {
            await createdAction.Invoke(this).ConfigureAwait(false);
        }

        return this;
    }

    private static RibbonGroupBuilder<T> GetGroupBuilder<T>(string name, T viewModel) where T : class, IViewModel
    {
        if (viewModel is null)
        {
            throw new ArgumentNullException(nameof(viewModel));
        }

        // Whitespace-only names such as "  " also throw, reported as ArgumentNullException.
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }

        var group = new RibbonPageGroupViewModel<T>(viewModel, name);

        return new RibbonGroupBuilder<T>(group);
    }
}
