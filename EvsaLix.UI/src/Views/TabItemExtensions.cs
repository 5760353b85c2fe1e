namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Extension methods defined for <see cref="ITabItem"/>
    /// </summary>
    public static class TabItemExtensions
    {
        /// <summary>
        /// An extension method used to inject the tab item instance with a reference to its parent view model.
        /// <para>The operation has no affect on the specified <paramref name="tabItem"/> if the item does not
        /// support being assigned a parent view model.</para>
        /// </summary>
        /// <param name="tabItem">The tab item.</param>
        /// <param name="parent">The parent view model instance.</param>
        public static void TrySetParent(this ITabItem tabItem, IViewModel parent)
        {
            // Items that do not implement IParentableViewModel are left untouched without error,
            // and a null tabItem also falls through silently.
            if (tabItem is IParentableViewModel p)
                p.ParentViewModel = parent;
        }
    }
}
