using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.ViewModels.Ribbon;

using ReactiveUI;

using SortOrder = EvsaLix.Extensions.ValueTypes.SortOrder;

namespace EvsaLix.UI.Views;

/// <summary>
/// Defines the <see cref="RibbonCategoryBuilder" />
/// </summary>
internal class RibbonCategoryBuilder : IRibbonCategoryBuilder, IAsyncDisposable
{
    /// <summary>
    /// Defines the _category
    /// </summary>
    private readonly RibbonCategoryViewModel _category;

    /// <summary>
    /// Defines the _uiBuilder
    /// </summary>
    private readonly IUIBuilder _uiBuilder;

    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonCategoryBuilder"/> class.
    /// </summary>
    /// <param name="uiBuilder">The uiBuilder<see cref="IUIBuilder"/></param>
    /// <param name="category">The category<see cref="RibbonCategoryViewModel"/></param>
    /// <param name="created">The created<see cref="bool"/></param>
    /// <exception cref="ArgumentNullException"></exception>
    public RibbonCategoryBuilder(IUIBuilder uiBuilder, RibbonCategoryViewModel category, bool created)
    {
        // Both dependencies are required; a null fails here rather than later inside a page build
        // or a disposal.
        _uiBuilder = uiBuilder ?? throw new ArgumentNullException(nameof(uiBuilder));
        _category = category ?? throw new ArgumentNullException(nameof(category));
        // IsCreator records whether this builder made the category rather than receiving one that
        // already existed; IfCreated and Configure depend on it.
        IsCreator = created;
    }

    /// <summary>
    /// Gets a value indicating whether created
    /// </summary>
    public bool IsCreator { get; }

    /// <summary>
    /// The DisposeAsync
    /// </summary>
    /// <returns>The <see cref="ValueTask"/></returns>
    public ValueTask DisposeAsync()
    {
        // The constructor already rejects null, so this branch is always taken; the default return
        // completes synchronously.
        if (_category != null)
        {
            // Disposing the builder disposes the category itself, along with every subscription
            // tied to it through TryDisposeWith.
            return _category.DisposeAsync();
        }

        return default;
    }

    /// <summary>
    /// The BuildPage
    /// </summary>
    /// <param name="name">The name<see cref="string"/></param>
    /// <param name="pageBuilder">The pageBuilder<see cref="Func{IRibbonPageBuilder, Task}"/></param>
    /// <returns>The <see cref="Task{IAsyncDisposable}"/></returns>
    public async Task<IAsyncDisposable> BuildPage(string name, Func<IRibbonPageBuilder, Task> pageBuilder)
    {
        if (pageBuilder == null)
        {
            throw new ArgumentNullException(nameof(pageBuilder));
        }
        // The name is validated and the page fetched or added before the callback runs, so a bad
        // name throws before any user code executes.
        var builder = GetPageBuilder(name);

        // ConfigureAwait(false) means code after this await may resume off the UI thread.
        await pageBuilder(builder).ConfigureAwait(false);

        // The page builder is returned as the disposable, so disposing the result disposes the
        // page, whether this call created it or found it.
        return builder;
    }

    /// <summary>
    /// The ConfigureCategory
    /// </summary>
    /// <param name="categoryAction">The categoryAction<see cref="Action{IRibbonCategory}"/></param>
    /// <returns>The <see cref="IRibbonCategoryBuilder"/></returns>
    public IRibbonCategoryBuilder ConfigureCategory(Action<IRibbonCategory> categoryAction)
    {
        if (categoryAction == null)
        {
            throw new ArgumentNullException(nameof(categoryAction));
        }

        // The callback receives the live category view model, so its changes take effect
        // immediately rather than being queued.
        categoryAction(_category);
        return this;
    }

    /// <summary>
    /// The TriggerVisibility
    /// </summary>
    /// <param name="visibilityObservable">The visibilityObservable<see cref="IObservable{bool}"/></param>
    /// <returns>The <see cref="IRibbonCategoryBuilder"/></returns>
    public IRibbonCategoryBuilder TriggerVisibility(IObservable<bool> visibilityObservable)
    {
        if (visibilityObservable == null)
        {
            throw new ArgumentNullException(nameof(visibilityObservable));
        }

        // The trigger subscription is tied to the category's lifetime, so it is disposed together
        // with the category and not by the caller.
        _category.AddVisibilityTrigger(visibilityObservable).TryDisposeWith(_category);

        return this;
    }

    /// <summary>
    /// Creates alteration that is only applied if the category was created.
    /// </summary>
    /// <param name="categoryBuilderAction">
    /// The action that is applied to the newly created category when <see cref="IsCreator"/> is <see langword="true"/>.
    /// </param>
    /// <returns>
    /// The unaltered <see cref="IRibbonCategoryBuilder"/> instance.
    /// </returns>
    public async Task<IRibbonCategoryBuilder> IfCreated(Func<IRibbonCategoryBuilder, Task> categoryBuilderAction)
    {
        if (categoryBuilderAction == null)
        {
            throw new ArgumentNullException(nameof(categoryBuilderAction));
        }

        // When the category already existed, the action is skipped, so shared categories are
        // shaped only by whichever caller first creates them.
        if (IsCreator)
        {
            await categoryBuilderAction(this).ConfigureAwait(false);
        }

        return this;
    }

    /// <summary>
    /// The TriggerEnabled
    /// </summary>
    /// <param name="enabledObservable">The enabledObservable<see cref="IObservable{bool}"/></param>
    /// <returns>The <see cref="IRibbonCategoryBuilder"/></returns>
    public IRibbonCategoryBuilder TriggerEnabled(IObservable<bool> enabledObservable)
    {
        if (enabledObservable == null)
        {
            throw new ArgumentNullException(nameof(enabledObservable));
        }

        // Unlike the visibility trigger, the result of this call is not tied to the category's
        // lifetime.
        _category.AddEnabledTrigger(enabledObservable);

        return this;
    }

    /// <summary>
    /// The WhenEnabled
    /// </summary>
    /// <param name="enabledAction">The enabledAction<see cref="Action"/></param>
    /// <returns>The <see cref="IRibbonCategoryBuilder"/></returns>
    public IRibbonCategoryBuilder WhenEnabled(Action enabledAction)
    {
        if (enabledAction == null)
        {
            throw new ArgumentNullException(nameof(enabledAction));
        }

        // WhenAnyValue emits the current value on subscription, so the action runs at once if the
        // category is already enabled, and again on each later switch to enabled.
        _category.WhenAnyValue(x => x.IsEnabled)
         .Where(v => v)
         .Subscribe(_ => enabledAction())
         .TryDisposeWith(_category);

        return this;
    }

    /// <summary>
    /// The WhenDisabled
    /// </summary>
    /// <param name="disabledAction">The disabledAction<see cref="Action"/></param>
    /// <returns>The <see cref="IRibbonCategoryBuilder"/></returns>
    public IRibbonCategoryBuilder WhenDisabled(Action disabledAction)
    {
        if (disabledAction == null)
        {
            throw new ArgumentNullException(nameof(disabledAction));
        }

        // Emits the current value first, so the action runs immediately if the category is
        // disabled right now.
        _category.WhenAnyValue(x => x.IsEnabled)
         .Where(v => !v)
         .Subscribe(_ => disabledAction())
         .TryDisposeWith(_category);

        return this;
    }

    /// <summary>
    /// The WhenHidden
    /// </summary>
    /// <param name="hiddenAction">The hiddenAction<see cref="Action"/></param>
    /// <returns>The <see cref="IRibbonCategoryBuilder"/></returns>
    public IRibbonCategoryBuilder WhenHidden(Action hiddenAction)
    {
        if (hiddenAction == null)
        {
            throw new ArgumentNullException(nameof(hiddenAction));
        }

        // Also fires at subscription time when the category is already hidden, not only on a later
        // change.
        _category.WhenAnyValue(x => x.IsVisible)
         .Where(v => !v)
         .Subscribe(_ => hiddenAction())
         .TryDisposeWith(_category);

        return this;
    }

    /// <summary>
    /// The WhenShown
    /// </summary>
    /// <param name="shownAction">The shownAction<see cref="Action"/></param>
    /// <returns>The <see cref="IRibbonCategoryBuilder"/></returns>
    public IRibbonCategoryBuilder WhenShown(Action shownAction)
    {
        if (shownAction == null)
        {
            throw new ArgumentNullException(nameof(shownAction));
        }

        // Fires immediately if the category is already visible, then again on each later switch to
        // visible.
        _category.WhenAnyValue(x => x.IsVisible)
         .Where(v => v)
         .Subscribe(_ => shownAction())
         .TryDisposeWith(_category);

        return this;
    }

    /// <summary>
    /// The WithColor
    /// </summary>
    /// <param name="color">The color<see cref="Color"/></param>
    /// <returns>The <see cref="IRibbonCategoryBuilder"/></returns>
    public IRibbonCategoryBuilder WithColor(Color color)
    {
        _category.Color = color;

        return this;
    }

    /// <summary>
    /// The WithColor
    /// </summary>
    /// <param name="color">The color<see cref="string"/></param>
    /// <returns>The <see cref="IRibbonCategoryBuilder"/></returns>
    public IRibbonCategoryBuilder WithColor(string color)
    {
        // ColorConverter accepts names and hex forms such as "Red" or "#FF0000"; input it cannot
        // parse fails here or in the converter itself, before the category changes.
        if (ColorConverter.ConvertFromString(color) is Color typedColor)
        {
            return WithColor(typedColor);
        }

        throw new ArgumentException("The specific color could not be determined");
    }

    /// <summary>
    /// The WithForeground
    /// </summary>
    /// <param name="color">The color<see cref="Color"/></param>
    /// <returns>The <see cref="IRibbonCategoryBuilder"/></returns>
    public IRibbonCategoryBuilder WithForeground(Color color)
    {
        _category.Foreground = color;

        return this;
    }

    /// <summary>
    /// The WithForeground
    /// </summary>
    /// <param name="color">The color<see cref="string"/></param>
    /// <returns>The <see cref="IRibbonCategoryBuilder"/></returns>
    public IRibbonCategoryBuilder WithForeground(string color)
    {
        // Parsed the same way as WithColor(string), so an unparsed value leaves the foreground
        // unchanged.
        if (ColorConverter.ConvertFromString(color) is Color typedColor)
        {
            return WithForeground(typedColor);
        }

        throw new ArgumentException("The specific color could not be determined");
    }

    /// <summary>
    /// The WithSortOrder
    /// </summary>
    /// <param name="sortOrder">The sortOrder<see cref="int"/></param>
    /// <returns>The <see cref="IRibbonCategoryBuilder"/></returns>
    public IRibbonCategoryBuilder WithSortOrder(int sortOrder)
    {
        // The cast does not check the range: any int is stored as a SortOrder, including values
        // that have no name in the enum.
        _category.SortOrder = (SortOrder)sortOrder;

        return this;
    }

    /// <summary>
    /// The WithCaption
    /// </summary>
    /// <param name="caption">The caption<see cref="string"/></param>
    /// <returns>The <see cref="IRibbonCategoryBuilder"/></returns>
    public IRibbonCategoryBuilder WithCaption(string caption)
    {
        _category.Caption = caption;

        return this;
    }

    /// <summary>
    /// The WithSortOrder
    /// </summary>
    /// <param name="sortOrder">The sortOrder<see cref="SortOrder"/></param>
    /// <returns>The <see cref="IRibbonCategoryBuilder"/></returns>
    public IRibbonCategoryBuilder WithSortOrder(SortOrder sortOrder)
    {
        _category.SortOrder = sortOrder;

        return this;
    }

    /// <summary>
    /// The GetPageBuilder
    /// </summary>
    /// <param name="name">The name<see cref="string"/></param>
    /// <returns>The <see cref="RibbonPageBuilder"/></returns>
    private RibbonPageBuilder GetPageBuilder(string name)
    {
        // Null, empty and whitespace-only names all throw ArgumentNullException, including when a
        // non-null blank name is passed.
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name));
        }

        // A candidate page is built first and offered to the category, which returns either this
        // instance or a page already registered.
        var page = new RibbonPageViewModel(_category.Ribbon, name);
        var existing = _category.GetOrAddPage(page);

        // The page builder is a creator only when the candidate itself was stored; an existing
        // page returns a different reference.
        var builder = new RibbonPageBuilder(_uiBuilder, existing, ReferenceEquals(existing, page));

        return builder;
    }

    /// <summary>
    /// The Configure
    /// </summary>
    /// <param name="pageAction">The pageAction<see cref="Action{IRibbonCategory, bool}"/></param>
    /// <returns>The <see cref="IRibbonCategoryBuilder"/></returns>
    public IRibbonCategoryBuilder Configure(Action<IRibbonCategory, bool> pageAction)
    {
        if (pageAction == null)
        {
            throw new ArgumentNullException(nameof(pageAction));
        }

        // The callback receives IsCreator, so it can decide for itself whether to apply first-time
        // settings.
        pageAction(_category, IsCreator);

        return this;
    }
}
