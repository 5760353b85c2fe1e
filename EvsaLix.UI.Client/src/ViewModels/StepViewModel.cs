namespace EvsaLix.UI.ViewModels
{
    /// <summary>
    /// Base of the view models shown as steps of a Stepper; IStepFactory builds them by type.
    /// </summary>
    public abstract class StepViewModel : ViewModelBase
    {
    }
}
