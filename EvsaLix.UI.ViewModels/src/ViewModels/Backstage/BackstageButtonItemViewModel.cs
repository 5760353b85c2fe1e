/*
 * Exposes a command and an icon descriptor for a backstage button item, and each one is stored
 * through UpdateProperty when it is set.
 */
using System.Windows.Input;
using EvsaLix.UI.Ribbon.Backstage;

namespace EvsaLix.UI.ViewModels.Backstage;

public class BackstageButtonItemViewModel(string name) : BackstageItemViewModel(name), IBackstageButtonItem
{
    private ICommand _command;
    private IconDescriptor _icon;

    public ICommand Command
    {
        get => _command;
        set => UpdateProperty(ref _command, value);
    }
    public IconDescriptor Icon
    {
        get => _icon;
        set => UpdateProperty(ref _icon, value);
    }
    
}
