namespace EvsaLix.UI;

/// <summary>
/// Helper methods for view models.
/// </summary>
public static class ViewModelExtensions
{
    /// <summary>
    /// Sets the parent view model.
    /// </summary>
    /// <param name="viewModel">The view model.</param>
    /// <param name="parent">The parent view model.</param>
    public static void TrySetParent(this IViewModel viewModel, IViewModel parent)
    {
        // A null or non-parentable view model is left alone; a null parent clears the link.
        if (viewModel is IParentableViewModel attachableViewModel)
        {
            attachableViewModel.ParentViewModel = parent;
        }
    }
}
