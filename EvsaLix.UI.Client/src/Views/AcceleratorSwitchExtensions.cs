/*
 * Holds one lazily created switch per display feature, each bound to a fixed Ctrl+Shift gesture
 * marked as priority, and hands out its toggle stream prefixed with the current state. The builder
 * is cached in a static field by whichever extension call runs first, and every switch is built
 * with that cached builder.
 */
namespace EvsaLix.UI.Views;

using System;
using System.Reactive.Linq;
using EvsaLix.UI.ViewModels;

/// <summary>
///     Available UI switches that control displayed interface features
/// </summary>
public static class AcceleratorSwitchExtensions
{
    private static readonly Lazy<AcceleratedSwitch> AdvancedDisplaySwitch = new(() =>
        new(UIBuilder, ViewCommands.ToggleAdvanced, "Ctrl+Shift+A", true));

    private static readonly Lazy<AcceleratedSwitch> FactoryDisplaySwitch = new(() =>
        new(UIBuilder, ViewCommands.ToggleFactory, "Ctrl+Shift+F", true));

    private static readonly Lazy<AcceleratedSwitch> DiagnosticsDisplaySwitch = new(() =>
        new(UIBuilder, ViewCommands.ToggleDiagnostics, "Ctrl+Shift+D", true));

    private static IUIBuilder UIBuilder;

    /// <summary>
    ///     Advanced interface visibility switch
    /// </summary>
    public static IObservable<bool> GetAdvancedSwitchObservable(this IUIBuilder uiBuilder)
    {
        // Only the first non-null builder is kept. It must be set before a switch's Value is first
        // read, because construction registers the accelerator on it.
        UIBuilder ??= uiBuilder;
        // The shared stream does not replay, so the current state is prepended. It is read when
        // this method runs, not at subscription; after one toggle it is true.
        return AdvancedDisplaySwitch.Value.GetObservable()
            .StartWith(AdvancedDisplaySwitch.Value.SwitchEnabled);
    }

    /// <summary>
    ///     Diagnostics interface visibility switch
    /// </summary>
    public static IObservable<bool> GetDiagnosticSwitchObservable(this IUIBuilder uiBuilder)
    {
        UIBuilder ??= uiBuilder;
        return DiagnosticsDisplaySwitch.Value.GetObservable()
            .StartWith(DiagnosticsDisplaySwitch.Value.SwitchEnabled);
    }

    /// <summary>
    ///     Factory interface visibility switch
    /// </summary>
    public static IObservable<bool> GetFactorySwitchObservable(this IUIBuilder uiBuilder)
    {
        UIBuilder ??= uiBuilder;
        return FactoryDisplaySwitch.Value.GetObservable()
            .StartWith(FactoryDisplaySwitch.Value.SwitchEnabled);
    }
}
