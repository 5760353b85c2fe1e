/*
 * Requires a wizard view model to expose a single load command as an ICommand.
 */
using System.Windows.Input;

namespace EvsaLix.UI.Wizard
{
    public interface IWizardViewModel
    {
        ICommand LoadCommand { get; }
    }
}
