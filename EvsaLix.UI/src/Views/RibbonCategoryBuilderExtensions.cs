using System;
using System.Threading.Tasks;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Defines extensions methods that simplify interactions with the <see cref="IRibbonCategoryBuilder"/>
    /// </summary>
    public static class RibbonCategoryBuilderExtensions
    {
        /// <summary>
        /// Creates a Ribbon Page within the user interface.<p/>
        /// Note : the ribbon page will be nested in the ribbon category.
        /// </summary>
        /// <param name="ribbonCategoryBuilder">The ribbon category builder.</param>
        /// <param name="name">The name of the ribbon page.</param>
        /// <param name="pageBuilder">The delegate to call to allow customization of the content of the page.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="ribbonCategoryBuilder"/> is <c>null</c>.</exception>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildPage(this IRibbonCategoryBuilder ribbonCategoryBuilder, string name, Action<IRibbonPageBuilder> pageBuilder)
        {
            // The null check runs before the inner call so a null receiver fails here with the
            // parameter name, not as a null reference inside the adapter.
            if (ribbonCategoryBuilder == null)
                throw new ArgumentNullException(nameof(ribbonCategoryBuilder));

            // Adapts the synchronous callback to the asynchronous overload by returning a
            // completed task once the callback has run; exceptions from the callback propagate out
            // of the lambda rather than through a faulted task.
            return ribbonCategoryBuilder.BuildPage(name, b =>
            {
                // pageBuilder is not checked for null, so a null delegate only fails when the
                // builder invokes this lambda.
                pageBuilder(b);
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Executes the specified action <paramref name="categoryBuilderAction"/> within the user interface if, and only if
        /// the ribbon category has been created.
        /// <para>
        /// If the associated ribbon category is not created may also execute a conditional UI building tasks
        /// necessary to ensure the ribbon category is created and <paramref name="categoryBuilderAction" /> is executed.
        /// </para>
        /// </summary>
        /// <param name="ribbonCategoryBuilder">The ribbon category builder.</param>
        /// <param name="categoryBuilderAction">The action to execute if the ribbon category is created.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="ribbonCategoryBuilder"/> is <c>null</c>.</exception>
        /// <returns>The <paramref name="ribbonCategoryBuilder"/> provided for additional possible asynchronous operations.</returns>
        public static Task<IRibbonCategoryBuilder> IfCreated(this IRibbonCategoryBuilder ribbonCategoryBuilder, Action<IRibbonCategoryBuilder> categoryBuilderAction)
        {
            if (ribbonCategoryBuilder == null)
                throw new ArgumentNullException(nameof(ribbonCategoryBuilder));

            // Wraps the synchronous action the same way as BuildPage; when and whether the builder
            // invokes it is decided by the asynchronous IfCreated overload.
            return ribbonCategoryBuilder.IfCreated(b =>
            {
                categoryBuilderAction(b);
                return Task.CompletedTask;
            });
        }
    }
}
