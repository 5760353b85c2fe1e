/*
 * Separator entry with a fixed name, so a backstage cache keyed by name holds at most one.
 */
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.ViewModels.Backstage;

namespace EvsaLix.UI.ViewModels.Backstage;

public class BackstageSeparatorItemViewModel : BackstageItemViewModel
{
    public BackstageSeparatorItemViewModel() : base("BackstageSeparatorItem") { }
}
