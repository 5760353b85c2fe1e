using System;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels;

/// <summary>
/// Factory access of the factory and advanced ribbon categories: off until the user turns it on
/// (the FactoryAccess template binds FactoryEnabled); the categories load only while it is on.
/// </summary>
public class FactoryAccessViewModel : ViewModelBase
{
    private bool _factoryEnabled;

    public bool FactoryEnabled
    {
        get => _factoryEnabled;
        set => UpdateProperty(ref _factoryEnabled, value);
    }

    public IObservable<bool> FactoryEnabledChange => this.WhenAnyValue(x => x.FactoryEnabled);
}
