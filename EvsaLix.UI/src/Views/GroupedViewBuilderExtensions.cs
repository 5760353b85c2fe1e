namespace EvsaLix.UI.Views
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Extensions to <see cref="IGroupedViewBuilder"/> interface.
    /// </summary>
    public static class GroupedViewBuilderExtensions
    {
        /// <summary>
        /// Provides an action if the builder is <see cref="IGroupedViewBuilder.IsCreated"/>.
        /// </summary>
        /// <param name="groupedBuilder">The grouped builder.</param>
        /// <param name="createdAction">The created action.</param>
        /// <returns>A <see cref="Task{Result}"/> of this instance.</returns>
        /// <exception cref="System.ArgumentNullException">groupedBuilder.</exception>
        public static Task<IGroupedViewBuilder> IfCreated(this IGroupedViewBuilder groupedBuilder, Action<IGroupedViewBuilder> createdAction)
        {
            if (groupedBuilder is null)
            {
                throw new ArgumentNullException(nameof(groupedBuilder));
            }

            // Returning a Task makes this bind to the asynchronous overload, not back into this
            // extension.
            return groupedBuilder.IfCreated(
                b =>
                {
                    // Synchronous, so an exception leaves the delegate directly rather than as a
                    // faulted task.
                    createdAction(b);

                    return Task.CompletedTask;
                });
        }

        /// <summary>
        /// Builds the specified group.
        /// </summary>
        /// <typeparam name="T">The type of view model.</typeparam>
        /// <param name="groupedTabItemBuilder">The grouped view builder.</param>
        /// <param name="name">The group name.</param>
        /// <param name="groupBuilder">The view group builder.</param>
        /// <returns>A <see cref="Task{Result}"/> with a <see cref="System.IAsyncDisposable"/> reference.</returns>
        /// <exception cref="System.ArgumentNullException">groupedTabItemBuilder.</exception>
        public static Task<IAsyncDisposable> BuildGroup<T>(this IGroupedViewBuilder groupedTabItemBuilder, string name, Action<IViewGroupBuilder<T>> groupBuilder)
            where T : class, IViewModel
        {
            if (groupedTabItemBuilder is null)
            {
                throw new ArgumentNullException(nameof(groupedTabItemBuilder));
            }

            // Adapts the synchronous group builder into the Task-returning form; the returned task
            // is already complete.
            return groupedTabItemBuilder.BuildGroup<T>(
                name,
                b =>
                {
                    groupBuilder(b);

                    return Task.CompletedTask;
                });
        }

        /// <summary>
        /// Builds the specified group.
        /// </summary>
        /// <typeparam name="T">The type of view model.</typeparam>
        /// <param name="groupedTabItemBuilder">The grouped view builder.</param>
        /// <param name="name">The group name.</param>
        /// <param name="groupBuilder">The view group builder.</param>
        /// <param name="viewModel">The view model.</param>
        /// <returns>A <see cref="Task{Result}"/> with a <see cref="IAsyncDisposable"/> reference.</returns>
        /// <exception cref="System.ArgumentNullException">groupedTabItemBuilder.</exception>
        public static Task<IAsyncDisposable> BuildGroup<T>(this IGroupedViewBuilder groupedTabItemBuilder, string name, T viewModel, Action<IViewGroupBuilder<T>> groupBuilder)
            where T : class, IViewModel
        {
            if (groupedTabItemBuilder is null)
            {
                throw new ArgumentNullException(nameof(groupedTabItemBuilder));
            }

            // The view model is passed through unchanged; only the callback is adapted.
            return groupedTabItemBuilder.BuildGroup<T>(
                name,
                viewModel,
                b =>
                {
                    // Completes before the returned task is produced.
                    groupBuilder(b);

                    return Task.CompletedTask;
                });
        }
    }
}
