namespace EvsaLix.UI.ViewModels
{
    /// <summary>
    /// Creates step view models by type; T must derive from StepViewModel.
    /// </summary>
    public interface IStepFactory
    {
        /// <summary>
        /// Construct a new step view model for a given view model type.
        /// </summary>
        T BuildStep<T>() where T : StepViewModel;
    }
}
