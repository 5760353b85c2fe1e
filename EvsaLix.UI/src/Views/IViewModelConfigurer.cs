namespace EvsaLix.UI.Views;

/// <summary>
/// Interface describing a ViewModelConfigurer
/// </summary>
public interface IViewModelConfigurer
{
    /// <summary>
    /// Configures the view model
    /// </summary>
    void Configure(IViewModel viewModel);
}
