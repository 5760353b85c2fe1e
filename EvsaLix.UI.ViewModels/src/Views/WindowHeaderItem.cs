/*
 * Read-only view model that pairs a header command with its icon, both fixed at construction.
 */
using System.Windows.Input;
using EvsaLix.UI.ViewModels;

namespace EvsaLix.UI.Views
{
    public sealed class WindowHeaderItem : ViewModelBase, IWindowHeaderItem
    {
        public WindowHeaderItem(ICommand command, IconDescriptor icon)
        {
            Command = command;
            Icon = icon;
        }

        public ICommand Command { get; }

        public IconDescriptor Icon { get; }
    }
}
