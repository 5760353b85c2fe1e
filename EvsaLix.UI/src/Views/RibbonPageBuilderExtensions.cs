using System;
using System.Threading.Tasks;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Defines extensions methods that simplify interactions with the <see cref="IRibbonPageBuilder"/>
    /// </summary>
    public static class RibbonPageBuilderExtensions
    {
        /// <summary>
        /// Creates a Ribbon Page Group within the user interface.
        /// </summary>
        /// <typeparam name="T">The type of the data context for the Ribbon Group.</typeparam>
        /// <param name="ribbonPageBuilder">The ribbon page builder.</param>
        /// <param name="name">The name of the ribbon group.</param>
        /// <param name="groupBuilder">The delegate to call to allow customization of the content of the page group.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="ribbonPageBuilder"/> is <c>null</c>.</exception>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildGroup<T>(this IRibbonPageBuilder ribbonPageBuilder, string name, Action<IRibbonGroupBuilder<T>> groupBuilder)
            where T : class, IViewModel
        {
            // Checked eagerly so the error is raised at the call site rather than when the
            // returned task is awaited.
            if (ribbonPageBuilder == null)
                throw new ArgumentNullException(nameof(ribbonPageBuilder));

            // The explicit type argument selects the asynchronous overload on the builder instead
            // of recursing into this extension.
            return ribbonPageBuilder.BuildGroup<T>(name, b =>
            {
                groupBuilder(b);
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Creates a Ribbon Page Group within the user interface.
        /// </summary>
        /// <typeparam name="T">The type of the data context for the Ribbon Group.</typeparam>
        /// <param name="ribbonPageBuilder">The ribbon page builder.</param>
        /// <param name="name">The name of the ribbon group.</param>
        /// <param name="viewModel">The view model instance to which the new Ribbon group is scoped.</param>
        /// <param name="groupBuilder">The delegate to call to allow customization of the content of the page group.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="ribbonPageBuilder"/> is <c>null</c>.</exception>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildGroup<T>(this IRibbonPageBuilder ribbonPageBuilder, string name, T viewModel, Action<IRibbonGroupBuilder<T>> groupBuilder)
            where T : class, IViewModel
        {
            if (ribbonPageBuilder == null)
                throw new ArgumentNullException(nameof(ribbonPageBuilder));

            // The caller's view model instance is forwarded unchanged, so the group is scoped to
            // that instance rather than to one the builder creates.
            return ribbonPageBuilder.BuildGroup<T>(name, viewModel, b =>
            {
                // groupBuilder is not null checked; a null delegate throws only when the builder
                // runs this lambda.
                groupBuilder(b);
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Executes the specified action <paramref name="createdAction"/> within the user interface if, and only if
        /// the ribbon page has been created.
        /// <para>
        /// If the associated ribbon page is not created may also execute a conditional UI building tasks
        /// necessary to ensure the ribbon page is created and <paramref name="createdAction" /> is executed.
        /// </para>
        /// </summary>
        /// <param name="ribbonPageBuilder">The ribbon page builder.</param>
        /// <param name="createdAction">The action to execute if the ribbon page is created.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="ribbonPageBuilder"/> is <c>null</c>.</exception>
        /// <returns>The <paramref name="ribbonPageBuilder"/> provided for use.</returns>
        public static Task<IRibbonPageBuilder> IfCreated(this IRibbonPageBuilder ribbonPageBuilder, Action<IRibbonPageBuilder> createdAction)
        {
            if (ribbonPageBuilder == null)
                throw new ArgumentNullException(nameof(ribbonPageBuilder));

            // Returns the task from the asynchronous overload directly so its result is the
            // builder for chaining.
            return ribbonPageBuilder.IfCreated(b =>
            {
                createdAction(b);
                return Task.CompletedTask;
            });
        }
    }
}
