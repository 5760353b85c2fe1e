/*
 * Declares fluent chaining of wizard page types, where every method returns a builder to continue
 * the chain.
 */
using System;

namespace EvsaLix.UI.Wizard
{
    #region Interface

    /// <summary>
    /// Builds sequences.
    /// </summary>
    public interface IWizardSequenceBuilder<out T> where T : WizardPageViewModel
    {
        /// <summary>
        /// Retypes the chain to TU, so later steps follow the new page.
        /// </summary>
        IWizardSequenceBuilder<TU> ThenGoTo<TU>() where TU : WizardPageViewModel;

        /// <summary>
        /// Both conditional overloads return the T builder, so chaining stays on the current page.
        /// </summary>
        IWizardSequenceBuilder<T> ThenGoToIf<TU>(Func<T, bool> predicate, Action<IWizardSequenceBuilder<TU>> innerSequenceBuilder) where TU : WizardPageViewModel;

        IWizardSequenceBuilder<T> ThenGoToIf<TU>(Func<T, bool> predicate) where TU : WizardPageViewModel;
    }

    #endregion
}
