/*
 * Diagnostics backstage tab that builds itself the first time the diagnostics switch is on. Once
 * built, turning the switch on shows the backstage and selects and shows the tab, and turning it
 * off deselects and hides it.
 */
namespace EvsaLix.UI.Views;

using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.ViewModels;

public sealed class LazyDiagnosticsBackstageTab : LazyBackstageTab
{
    public LazyDiagnosticsBackstageTab(IRibbonUIBuilder builder) : base(builder, "Diagnostics")
    {
        // If the switch is already on at construction, StartWith delivers true immediately and
        // loading starts at once.
        builder.GetDiagnosticSwitchObservable()
            .Where(v => v)
            .Take(1)
            .Subscribe(async void (_) => await Task.Run(() => Load(builder)).ConfigureAwait(false));
    }

    protected override async Task PrepareTab(IRibbonUIBuilder uiBuilder,
        IBackstageGroupedTabItemBuilder createdItemBuilder)
    {
        await base.PrepareTab(uiBuilder, createdItemBuilder).ConfigureAwait(false);
        createdItemBuilder.WithCaption(SPResource.Diagnostics)
            .WithSortOrder(10000)
            .WithKeyTip("D")
            .ConfigureTab(t =>
            {
                // Each call prepends the switch state as read now, so if the switch is on during
                // configuration, the tab is selected straight away.
                var showObservable = uiBuilder.GetDiagnosticSwitchObservable()
                    .Where(show => show)
                    .Select(_ => Unit.Default);
                var closeObservable = uiBuilder.GetDiagnosticSwitchObservable()
                    .Where(show => !show)
                    .Select(_ => Unit.Default);
                createdItemBuilder.TriggerVisibility(t.VisibleChange)
                    .TriggerShowBackstage(showObservable);
                // Each subscription is passed to TryDisposeWith with the tab cast to IViewModel,
                // which is null when the tab is not one.
                showObservable.Subscribe(_ => t.IsSelected = true).TryDisposeWith(t as IViewModel);
                closeObservable.Subscribe(_ => t.IsSelected = false).TryDisposeWith(t as IViewModel);
                uiBuilder.GetDiagnosticSwitchObservable()
                    .Subscribe(show => t.IsVisible = show)
                    .TryDisposeWith(t as IViewModel);
            });
    }
}
