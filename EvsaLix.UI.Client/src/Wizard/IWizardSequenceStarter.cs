namespace EvsaLix.UI.Wizard
{
    #region Interface

    /// <summary>
    /// Describes an interface that beings constructing a sequence.
    /// </summary>
    public interface IWizardSequenceStarter
    {
        /// <summary>
        /// Entry point of a sequence: T is the first page, and the builder continues from there.
        /// </summary>
        IWizardSequenceBuilder<T> StartWith<T>() where T : WizardPageViewModel;
    }

    #endregion
}
