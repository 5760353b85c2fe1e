using EvsaLix.UI.Ribbon;
using System;
using System.Threading.Tasks;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Defines extensions methods that simplify interactions with the <see cref="ITabBuilder"/>
    /// </summary>
    public static class TabBuilderExtensions
    {

        /// <summary>
        /// Creates a tab within the tab item collection within the user interface.
        /// </summary>
        /// <typeparam name="T">The type of the data context for the tab.</typeparam>
        /// <param name="tabBuilder">The tab builder.</param>
        /// <param name="name">The name of the tab.</param>
        /// <param name="tabItemBuilder">The delegate that will invoked to allow for additional customization of the created 
        /// tabItem.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="tabBuilder"/> is <c>null</c>.</exception>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildTabItem<T>(this ITabBuilder tabBuilder, string name, Action<ITabItemBuilder<T>> tabItemBuilder)
            where T : class, IViewModel
        {
            if (tabBuilder == null)
                throw new ArgumentNullException(nameof(tabBuilder));

            // Returns the builder's task unchanged, so the disposable token comes from the
            // asynchronous overload.
            return tabBuilder.BuildTabItem<T>(name, b =>
            {
                tabItemBuilder(b);
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Creates a tab within the tab item collection within the user interface.
        /// </summary>
        /// <typeparam name="T">The type of the data context for the tab.</typeparam>
        /// <param name="tabBuilder">The tab builder.</param>
        /// <param name="name">The name of the tab.</param>
        /// <param name="viewModel">The view model instance to which the new tab is scoped.</param>
        /// <param name="tabItemBuilder">The delegate that will invoked to allow for additional customization of the created 
        /// tabItem.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="tabBuilder"/> is <c>null</c>.</exception>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildTabItem<T>(this ITabBuilder tabBuilder, string name, T viewModel, Action<ITabItemBuilder<T>> tabItemBuilder)
            where T : class, IViewModel
        {
            if (tabBuilder == null)
                throw new ArgumentNullException(nameof(tabBuilder));

            // The given view model scopes the tab; it is not null checked here.
            return tabBuilder.BuildTabItem<T>(name, viewModel, b =>
            {
                tabItemBuilder(b);
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Executes the specified action <paramref name="createdAction"/> within the user interface if, and only if
        /// the associated tab is created.
        /// <para>
        /// If the associated tab is not created may also execute a conditional UI building tasks
        /// necessary to ensure the tab is created and <paramref name="createdAction" /> is executed.
        /// </para>
        /// </summary>
        /// <param name="tabBuilder">The tab builder.</param>
        /// <param name="createdAction">The action to execute if the tab is created.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="tabBuilder"/> is <c>null</c>.</exception>
        /// <returns>The <paramref name="tabBuilder"/> provided for use.</returns>
        public static Task<ITabBuilder> IfCreated(this ITabBuilder tabBuilder, Action<ITabBuilder> createdAction)
        {
            if (tabBuilder == null)
                throw new ArgumentNullException(nameof(tabBuilder));

            // The wrapped action runs synchronously inside the builder's callback; its completed
            // task signals the builder to continue at once.
            return tabBuilder.IfCreated(b =>
            {
                createdAction(b);
                return Task.CompletedTask;
            });
        }
    }
}
