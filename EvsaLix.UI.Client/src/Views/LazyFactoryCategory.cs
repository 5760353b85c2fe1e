/*
 * Factory ribbon category loaded at most once, when the factory switch and the factory-enabled
 * flag are first true together. After that, its visibility follows the factory switch only.
 */
namespace EvsaLix.UI.Views;

using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using EvsaLix.Extensions;
using EvsaLix.UI.Themes;
using EvsaLix.UI.ViewModels;

public class LazyFactoryCategory : LazyRibbonCategory
{
    private const string FACTORY_CATEGORY_COLOR = "#FFAB40";

    public LazyFactoryCategory(IRibbonUIBuilder builder) : base("FactoryCategory")
    {
        var factoryMan = ((IUIBuilder)builder).BuildViewModel<FactoryAccessViewModel>();

        // The switch's StartWith value lets CombineLatest fire as soon as FactoryEnabledChange
        // emits. Take(1) keeps later toggles from loading the category again.
        builder.GetFactorySwitchObservable()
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
        // int.MaxValue is the highest possible sort order, one above the advanced category.
        createdBuilder.WithColor(FACTORY_CATEGORY_COLOR)
            .WithForeground(ThemeColors.LightForegroundColor)
            .WithCaption(SPResource.Factory)
            .WithSortOrder(int.MaxValue)
            .TriggerVisibility(uiBuilder.GetFactorySwitchObservable());
    }
}
