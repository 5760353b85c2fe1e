/*
 * Ribbon category for advanced features that loads at most once, the first time the advanced
 * switch and the factory-enabled flag are both true. After that, its visibility follows the
 * advanced switch alone.
 */
namespace EvsaLix.UI.Views;

using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using EvsaLix.Extensions;
using EvsaLix.UI.Themes;
using EvsaLix.UI.ViewModels;

public class LazyAdvancedCategory : LazyRibbonCategory
{
    private const string ADVANCED_CATEGORY_COLOR = "#64DD17";

    public LazyAdvancedCategory(IRibbonUIBuilder builder) : base("AdvancedCategory")
    {
        var factoryMan = ((IUIBuilder)builder).BuildViewModel<FactoryAccessViewModel>();
        
        // CombineLatest emits only after both sources have emitted, and the switch emits at once
        // through StartWith. Take(1) ends the subscription once loading is started on the thread
        // pool.
        builder.GetAdvancedSwitchObservable()
            .CombineLatest(
                    factoryMan.FactoryEnabledChange,
                (switchValue, enabledValue) => switchValue && enabledValue)
            .Where(v => v)
            .Take(1)
            .Subscribe(async void (_) => await Task.Run(() => Load(builder)).ConfigureAwait(false));
    }

    protected override async Task PrepareCategory(IRibbonUIBuilder uiBuilder, IRibbonCategoryBuilder createdBuilder)
    {
        await base.PrepareCategory(uiBuilder, createdBuilder).ConfigureAwait(false);
        // The sort order is one below the factory category's int.MaxValue. Visibility ignores
        // FactoryEnabledChange.
        createdBuilder.WithColor(ADVANCED_CATEGORY_COLOR)
            .WithForeground(ThemeColors.LightForegroundColor)
            .WithCaption(SPResource.Advanced)
            .WithSortOrder(int.MaxValue - 1)
            .TriggerVisibility(uiBuilder.GetAdvancedSwitchObservable());
    }
}
