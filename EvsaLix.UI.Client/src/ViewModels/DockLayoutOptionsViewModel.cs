/*
 * Republishes the dock view model's reset-layout command instance so an options view can bind to
 * it.
 */
using System.Reactive;
using EvsaLix.UI.Templates;
using EvsaLix.UI.UserInput;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels
{
    public class DockLayoutOptionsViewModel : ViewModelBase
    {
        public DockLayoutOptionsViewModel(ViewModels.Docking.DockViewModel dockViewModel)
        {
            ResetLayoutCommand = dockViewModel.ResetLayoutCommand;
        }

        public ReactiveCommand<Unit, Unit> ResetLayoutCommand { get; }
    }
}
