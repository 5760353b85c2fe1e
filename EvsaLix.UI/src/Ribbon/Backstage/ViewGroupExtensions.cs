/*
 * Assigns the parent only when the view group implements IParentableViewModel. A null view group
 * or one of any other type is ignored.
 */
namespace EvsaLix.UI.Ribbon.Backstage
{
    public static class ViewGroupExtensions
    {
        public static void TrySetParent(this IViewGroup? viewGroup, IViewModel? parent)
        {
            if (viewGroup is IParentableViewModel parentableViewModel)
            {
                parentableViewModel.ParentViewModel = parent;
            }
        }
    }
}
