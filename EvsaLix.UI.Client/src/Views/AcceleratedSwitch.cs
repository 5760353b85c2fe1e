/*
 * Turns a routed command and an optional key gesture into an on/off switch. Each execution of the
 * inner reactive command flips a boolean through Scan. One shared stream feeds both the
 * SwitchEnabled property and every caller of GetObservable.
 */
using System.Windows.Input;
using EvsaLix.UI.ViewModels;
using ReactiveUI;

namespace EvsaLix.UI.Views;
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

public sealed class AcceleratedSwitch : IDisposable
{
    private readonly ReactiveCommand<Unit, Unit> _switchCommand;
    private readonly IObservable<bool> _switchObservable;

    public AcceleratedSwitch(IUIBuilder uiBuilder, RoutedCommand switchCommand, string keyGesture = null,
        bool isPriorityGesture = false)
    {
        // allow toggle through both keyboard and inbox commands
        _switchCommand = ReactiveCommand.Create(() => { });
        uiBuilder.AddAccelerator(new(new RoutedCommandSink(switchCommand, _switchCommand), keyGesture,
            isPriorityGesture));

        // Seeded with false, so the first execution emits true, the second false, and so on.
        _switchObservable = _switchCommand
            .Scan(false, (toggled, _) => !toggled)
            // share a single toggle stream between all subscribers
            .Publish()
            // connect while at least one subscriber is attached
            .RefCount();
        // This subscription is never disposed, so the shared stream stays connected and
        // SwitchEnabled keeps updating. Later subscribers get only future toggles, not earlier
        // values.
        _switchObservable.Subscribe(enabled => SwitchEnabled = enabled);
    }

    public bool SwitchEnabled { get; private set; }

    public void Dispose()
    {
        _switchCommand?.Dispose();
    }

    public IObservable<bool> GetObservable()
    {
        return _switchObservable;
    }
}
