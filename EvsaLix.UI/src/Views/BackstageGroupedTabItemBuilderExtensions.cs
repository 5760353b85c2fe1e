namespace EvsaLix.UI.Views
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Extensions to <see cref="IBackstageGroupedTabItemBuilder"/> interface.
    /// </summary>
    public static class BackstageGroupedTabItemBuilderExtensions
    {
        /// <summary>
        /// Provides an action if the builder is <see cref="IBackstageGroupedTabItemBuilder.IsCreated"/>.
        /// </summary>
        /// <param name="backstageGroupedTabItemBuilder">The backstage grouped tab item builder.</param>
        /// <param name="createdAction">The created action.</param>
        /// <returns>A <see cref="Task{Result}"/> of this instance.</returns>
        /// <exception cref="System.ArgumentNullException">backstageGroupedTabItemBuilder.</exception>
        public static Task<IBackstageGroupedTabItemBuilder> IfCreated(this IBackstageGroupedTabItemBuilder backstageGroupedTabItemBuilder, Action<IBackstageGroupedTabItemBuilder> createdAction)
        {
            if (backstageGroupedTabItemBuilder is null)
            {
                throw new ArgumentNullException(nameof(backstageGroupedTabItemBuilder));
            }

            // The lambda returns a Task, so this binds to the Task-returning overload rather than
            // recursing into this extension.
            return backstageGroupedTabItemBuilder.IfCreated(
                b =>
                {
                    // Runs synchronously, so a throw escapes the delegate directly instead of
                    // faulting a task.
                    createdAction(b);

                    return Task.CompletedTask;
                });
        }

        /// <summary>
        /// Builds the specified group.
        /// </summary>
        /// <typeparam name="T">The type of view model.</typeparam>
        /// <param name="backstageGroupedTabItemBuilder">The backstage grouped tab item builder.</param>
        /// <param name="name">The group name.</param>
        /// <param name="groupBuilder">The backstage group builder.</param>
        /// <returns>A <see cref="Task{Result}"/> with a <see cref="System.IAsyncDisposable"/> reference.</returns>
        /// <exception cref="System.ArgumentNullException">backstageGroupedTabItemBuilder.</exception>
        public static Task<IAsyncDisposable> BuildGroup<T>(this IBackstageGroupedTabItemBuilder backstageGroupedTabItemBuilder, string name, Action<IBackstageViewGroupBuilder<T>> groupBuilder)
            where T : class, IViewModel
        {
            if (backstageGroupedTabItemBuilder is null)
            {
                throw new ArgumentNullException(nameof(backstageGroupedTabItemBuilder));
            }

            // Same adaptation: the synchronous group builder is wrapped in a lambda returning a
            // completed task, which avoids recursion.
            return backstageGroupedTabItemBuilder.BuildGroup<T>(
                name,
                b =>
                {
                    // Runs synchronously inside the builder's callback; the returned task is
                    // already complete.
                    groupBuilder(b);

                    return Task.CompletedTask;
                });
        }

        /// <summary>
        /// Builds the specified group with the specified backstage view model.
        /// </summary>
        /// <typeparam name="T">The type of backstage view model.</typeparam>
        /// <param name="backstageGroupedTabItemBuilder">The backstage grouped tab item builder.</param>
        /// <param name="name">The group name.</param>
        /// <param name="viewModel">The backstage view model.</param>
        /// <param name="groupBuilder">The backstage group builder.</param>
        /// <returns>A <see cref="Task{Result}"/> with a <see cref="System.IAsyncDisposable"/> reference.</returns>
        /// <exception cref="System.ArgumentNullException">backstageGroupedTabItemBuilder.</exception>
        public static Task<IAsyncDisposable> BuildGroup<T>(this IBackstageGroupedTabItemBuilder backstageGroupedTabItemBuilder, string name, T viewModel, Action<IBackstageViewGroupBuilder<T>> groupBuilder)
            where T : class, IViewModel
        {
            if (backstageGroupedTabItemBuilder is null)
            {
                throw new ArgumentNullException(nameof(backstageGroupedTabItemBuilder));
            }

            // The view model is passed through unchanged; only the callback is adapted.
            return backstageGroupedTabItemBuilder.BuildGroup<T>(
                name,
                viewModel,
                b =>
                {
                    groupBuilder(b);

                    return Task.CompletedTask;
                });
        }
    }
}
