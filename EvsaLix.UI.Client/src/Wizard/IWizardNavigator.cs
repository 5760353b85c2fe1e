using System;
using System.Threading.Tasks;

namespace EvsaLix.UI.Wizard
{
    #region Interface

    /// <summary>
    /// A navigator for wizard pages.
    /// </summary>
    public interface IWizardNavigator
    {
        /// <summary>
        /// Whether the wizard can move to a previous page.
        /// </summary>
        bool CanGoBack { get; }

        /// <summary>
        /// The current page.
        /// </summary>
        WizardPageViewModel CurrentPage { get; }

        /// <summary>
        /// An observable that fires once navigation completes.
        /// </summary>
        IObservable<WizardPageViewModel> Navigated { get; }

        /// <summary>
        /// An observable that fires when a navigation request is made.
        /// </summary>
        IObservable<WizardPageViewModel> Navigating { get; }

        /// <summary>
        /// Move back to the previous page.
        /// </summary>
        Task GoBack();

        /// <summary>
        /// Navigate directly to a supplied view model.
        /// </summary>
        Task NavigateTo(WizardPageViewModel viewModel);

        /// <summary>
        /// Reset the wizard to its initial state.
        /// </summary>
        Task Reset();
    }

    #endregion
}
