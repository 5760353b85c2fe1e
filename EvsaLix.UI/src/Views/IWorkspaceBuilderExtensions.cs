using System;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Extension methods defined for <see cref="IWorkspaceBuilder"/>
    /// </summary>
    public static class IWorkspaceBuilderExtensions
    {
        /// <summary>
        /// Builds a workspace based on the specified build criteria.
        /// </summary>
        /// <typeparam name="T">The type of the view model.</typeparam>
        /// <param name="workspaceBuilder">The builder.</param>
        /// <param name="name">The name of the workspace.</param>
        /// <param name="viewModel">The view model instance to associate with the workspace.</param>
        /// <param name="buildAction">The action used to build the workspace content.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="workspaceBuilder"/> is <c>null</c>.
        /// </exception>
        public static System.Threading.Tasks.Task<IAsyncDisposable> BuildWorkspace<T>(this IWorkspaceBuilder workspaceBuilder, string name, T viewModel, Action<IWorkspaceBuilder<T>> buildAction)
            where T : class, IViewModel
        {
            if (workspaceBuilder == null)
                throw new ArgumentNullException(nameof(workspaceBuilder));

            return workspaceBuilder.BuildWorkspace<T>(name, viewModel, b =>
            {
                buildAction(b);
                return System.Threading.Tasks.Task.CompletedTask;
            });
        }

        /// <summary>
        /// Builds a workspace based on the specified build criteria.
        /// </summary>
        /// <typeparam name="T">The type of data context for the workspace.</typeparam>
        /// <param name="workspaceBuilder">The builder.</param>
        /// <param name="name">The name of the workspace.</param>
        /// <param name="buildAction">The action used to build the workspace content.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="workspaceBuilder"/> is <c>null</c>.
        /// </exception>
        public static System.Threading.Tasks.Task<IAsyncDisposable> BuildWorkspace<T>(this IWorkspaceBuilder workspaceBuilder, string name, Action<IWorkspaceBuilder<T>> buildAction)
            where T : class, IViewModel
        {
            if (workspaceBuilder == null)
                throw new ArgumentNullException(nameof(workspaceBuilder));

            return workspaceBuilder.BuildWorkspace<T>(name, b => { buildAction(b); return System.Threading.Tasks.Task.CompletedTask; });
        }
    }
}
