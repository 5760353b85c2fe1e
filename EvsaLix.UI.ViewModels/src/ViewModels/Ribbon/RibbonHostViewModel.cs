/*
 * Holds the ribbon, dock and backstage for a window and owns an alert host, with a dispatcher that
 * forwards alert requests to it. Two subscriptions keep Ribbon.HideHeaderItems equal to
 * Backstage.IsOpen, whichever of the two is assigned or changes first.
 */
using System;
using System.Reactive.Linq;
using EvsaLix.UI.Requests;
using EvsaLix.UI.ViewModels.Backstage;
using EvsaLix.UI.ViewModels.Docking;
using EvsaLix.UI.UserInput;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels.Ribbon;

public class RibbonHostViewModel : ViewModelBase
{
    private BackstageViewModel? _backstage;
    private DockViewModel? _dock;
    private RibbonViewModel? _ribbon;

    public RibbonHostViewModel()
    {
        AlertHost = new AlertHostViewModel("MainInputProvider").DisposeWith(this);

        new UIRequestDispatcher<AlertRequest>(AlertHost).DisposeWith(this);

        // Switch follows IsOpen on whichever backstage is current and drops the old one's stream.
        // A null backstage counts as closed.
        this.WhenAnyValue(x => x.Backstage)
            .Select(bs => bs?.WhenAnyValue(x => x.IsOpen) ?? Observable.Return(false))
            .Switch()
            .Subscribe(isOpen =>
             {
                 if (Ribbon is null)
                 {
                     return;
                 }

                 Ribbon.HideHeaderItems = isOpen;
             })
            .DisposeWith(this);

        // A newly assigned ribbon picks up the current backstage state here. Otherwise it would
        // keep its old value until IsOpen next changes.
        this.WhenAnyValue(x => x.Ribbon)
            .Subscribe(r =>
             {
                 if (r is null)
                 {
                     return;
                 }

                 r.HideHeaderItems = Backstage?.IsOpen ?? false;
             })
            .DisposeWith(this);
    }

    public RibbonViewModel? Ribbon
    {
        get => _ribbon;
        set => UpdateProperty(ref _ribbon, value);
    }

    public DockViewModel? Dock
    {
        get => _dock;
        set => UpdateProperty(ref _dock, value);
    }

    public BackstageViewModel? Backstage
    {
        get => _backstage;
        set => UpdateProperty(ref _backstage, value);
    }

    public AlertHostViewModel AlertHost { get; }
}
