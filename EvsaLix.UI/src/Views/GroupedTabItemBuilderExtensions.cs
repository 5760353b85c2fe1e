namespace EvsaLix.UI.Views
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Extensions to <see cref="IGroupedTabItemBuilder"/> interface.
    /// </summary>
    public static class GroupedTabItemBuilderExtensions
    {
        /// <summary>
        /// Provides an action if the builder is <see cref="IGroupedTabItemBuilder.IsCreated"/>.
        /// </summary>
        /// <param name="groupedBuilder">The grouped builder.</param>
        /// <param name="createdAction">The created action.</param>
        /// <returns>A <see cref="Task{Result}"/> of this instance.</returns>
        /// <exception cref="System.ArgumentNullException">groupedBuilder.</exception>
        public static Task<IGroupedTabItemBuilder> IfCreated(this IGroupedTabItemBuilder groupedBuilder, Action<IGroupedTabItemBuilder> createdAction)
        {
            if (groupedBuilder is null)
            {
                throw new ArgumentNullException(nameof(groupedBuilder));
            }

            // The lambda returns a Task, so this binds to the Task-returning overload rather than
            // this extension.
            return groupedBuilder.IfCreated(
                b =>
                {
                    // Runs synchronously, so an exception escapes the delegate instead of faulting
                    // the returned task.
                    createdAction(b);

                    return Task.CompletedTask;
                });
        }
    }
}
