using EvsaLix.UI.Ribbon;
using System;
using System.Threading.Tasks;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Defines extensions methods that simplify interactions with the <see cref="IRibbonUIBuilder"/>
    /// </summary>
    public static class RibbonUIBuilderExtensions
    {
        /// <summary>
        /// Creates a custom category within the ribbon.
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <param name="name">The name of the category.</param>
        /// <param name="buildAction">The build action to use to build the category.</param>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildCustomCategory(this IRibbonUIBuilder builder, string name, Action<IRibbonCategoryBuilder> buildAction)
        {
            // Unlike the other overloads in this class, builder is not null checked here, so a
            // null receiver throws a NullReferenceException instead of ArgumentNullException.
            return builder.BuildCustomCategory(name, b =>
            {
                buildAction(b);
                return Task.CompletedTask;
            });
        }


        /// <summary>
        /// Adds an item to the page header of the ribbon.
        /// </summary>
        /// <typeparam name="T">The type of the item data context.</typeparam>
        /// <param name="builder">The builder.</param>
        /// <param name="name">The name of the item.</param>
        /// <param name="buildAction">The delegate used to build the item.</param>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildPageHeaderItem<T>(this IRibbonUIBuilder builder, string name, Func<IRibbonItemBuilder<T>, Task> buildAction)
            where T : class, IViewModel
        {
            // The view model is created by BuildViewModel before the item is built, so it exists
            // even if the build action never runs; this overload also has no null check on
            // builder.
            return builder.BuildPageHeaderItem<T>(name, builder.BuildViewModel<T>(), buildAction);
        }

        /// <summary>
        /// Adds an item to the page header of the ribbon.
        /// </summary>
        /// <typeparam name="T">The type of the item data context.</typeparam>
        /// <param name="builder">The builder.</param>
        /// <param name="name">The name of the item.</param>
        /// <param name="buildAction">The delegate used to build the item.</param>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildPageHeaderItem<T>(this IRibbonUIBuilder builder, string name, Action<IRibbonItemBuilder<T>> buildAction)
        where T : class, IViewModel
        {
            // The view model is obtained eagerly and passed to the view-model overload, which
            // performs the null check on builder only after BuildViewModel has already been called
            // on it.
            return builder.BuildPageHeaderItem<T>(name, builder.BuildViewModel<T>(), b =>
            {
                buildAction(b);
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Adds an item to the quick access section of the ribbon.
        /// </summary>
        /// <typeparam name="T">The type of the item data context.</typeparam>
        /// <param name="builder">The builder.</param>
        /// <param name="name">The name of the item.</param>
        /// <param name="buildAction">The delegate used to build the item.</param>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildQuickAccessItem<T>(this IRibbonUIBuilder builder, string name, Func<IRibbonItemBuilder<T>, Task> buildAction)
        where T : class, IViewModel
        {
            // Same eager view model creation as the page header variant; the asynchronous build
            // action is passed through unwrapped.
            return builder.BuildQuickAccessItem<T>(name, builder.BuildViewModel<T>(), buildAction);
        }

        /// <summary>
        /// Adds an item to the quick access section of the ribbon.
        /// </summary>
        /// <typeparam name="T">The type of the item data context.</typeparam>
        /// <param name="builder">The builder.</param>
        /// <param name="name">The name of the item.</param>
        /// <param name="buildAction">The delegate used to build the item.</param>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildQuickAccessItem<T>(this IRibbonUIBuilder builder, string name, Action<IRibbonItemBuilder<T>> buildAction)
            where T : class, IViewModel
        {
            // A fresh view model is requested from the builder on every call, so two quick access
            // items never share one through this overload.
            return builder.BuildQuickAccessItem<T>(name, builder.BuildViewModel<T>(), b =>
            {
                buildAction(b);
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Adds a item to the status area of the ribbon.
        /// </summary>
        /// <typeparam name="T">The type of the item data context.</typeparam>
        /// <param name="builder">The builder.</param>
        /// <param name="name">The name of the item.</param>
        /// <param name="statusSide">Where in the status area to place the item.</param>
        /// <param name="buildAction">The delegate used to build the item.</param>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildStatusItem<T>(this IRibbonUIBuilder builder, string name, RibbonStatusSide statusSide, Func<IRibbonItemBuilder<T>, Task> buildAction)
            where T : class, IViewModel
        {
            // The status side is forwarded as given; no validation of the enum value happens here.
            return builder.BuildStatusItem<T>(name, statusSide, builder.BuildViewModel<T>(), buildAction);
        }

        /// <summary>
        /// Adds a item to the status area of the ribbon.
        /// </summary>
        /// <typeparam name="T">The type of the item data context.</typeparam>
        /// <param name="builder">The builder.</param>
        /// <param name="name">The name of the item.</param>
        /// <param name="statusSide">Where in the status area to place the item.</param>
        /// <param name="buildAction">The delegate used to build the item.</param>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildStatusItem<T>(this IRibbonUIBuilder builder, string name, RibbonStatusSide statusSide, Action<IRibbonItemBuilder<T>> buildAction)
            where T : class, IViewModel
        {
            // View model creation happens before the null check in the view-model overload runs,
            // so a null builder fails with NullReferenceException.
            return builder.BuildStatusItem<T>(name, statusSide, builder.BuildViewModel<T>(), b =>
            {
                buildAction(b);
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Adds the specified item to the <c>File Menu</c> in the form of a <c>Backstage 
        /// button.</c>
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <param name="name">The name of the item.</param>
        /// <param name="buildAction">The delegate used to build the item.</param>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildBackstageButtonItem(this IRibbonUIBuilder builder, string name, Action<IBackstageButtonBuilder> buildAction)
        {
            if (builder == null)
                throw new ArgumentNullException(nameof(builder));

            return builder.BuildBackstageButtonItem(name, b =>
            {
                buildAction(b);
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Adds the specified item to the <c>File Menu</c> in the form of a <c>Backstage 
        /// button.</c>
        /// </summary>
        /// <typeparam name="TViewModel">The type of the view model.</typeparam>
        /// <param name="builder">The builder.</param>
        /// <param name="name">The name of the item.</param>
        /// <param name="buildAction">The delegate used to build the item.</param>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildBackstageButtonItem<TViewModel>(this IRibbonUIBuilder builder, string name, Func<TViewModel, IBackstageButtonBuilder, Task> buildAction)
            where TViewModel : class, IViewModel
        {
            if (builder == null)
                throw new ArgumentNullException(nameof(builder));

            // The view model is built inside the lambda, so it is only created if and when the
            // builder invokes the build action, and once per invocation.
            return builder.BuildBackstageButtonItem(name, b => buildAction(builder.BuildViewModel<TViewModel>(), b));
        }

        /// <summary>
        /// Adds the specified item to the <c>File Menu</c> in the form of a <c>Backstage 
        /// button.</c>
        /// </summary>
        /// <typeparam name="TViewModel">The type of the view model.</typeparam>
        /// <param name="builder">The builder.</param>
        /// <param name="name">The name of the item.</param>
        /// <param name="buildAction">The delegate used to build the item.</param>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildBackstageButtonItem<TViewModel>(this IRibbonUIBuilder builder, string name, Action<TViewModel, IBackstageButtonBuilder> buildAction)
            where TViewModel : class, IViewModel
        {
            if (builder == null)
                throw new ArgumentNullException(nameof(builder));

            // As above, BuildViewModel runs lazily per invocation of the callback, unlike the
            // ribbon item overloads which build it up front.
            return builder.BuildBackstageButtonItem(name, b =>
            {
                buildAction(builder.BuildViewModel<TViewModel>(), b);
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Adds the specified item to the <c>File Menu</c> in the form of a <c>Backstage Tab 
        /// </c>.
        /// </summary>
        /// <typeparam name="T">The type of the item's data context.</typeparam>
        /// <param name="builder">The builder.</param>
        /// <param name="name">The name of the item.</param>
        /// <param name="buildAction">The delegate used to build the item.</param>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildBackstageTabItem<T>(this IRibbonUIBuilder builder, string name, Action<IBackstageTabItemBuilder<T>> buildAction)
            where T : class, IViewModel
        {
            if (builder == null)
                throw new ArgumentNullException(nameof(builder));

            // Without a view model argument, which instance backs the tab is left to the builder's
            // own overload.
            return builder.BuildBackstageTabItem<T>(name, b =>
            {
                buildAction(b);
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Adds the specified item to the <c>File Menu</c> in the form of a <c>Backstage Tab 
        /// </c>.
        /// </summary>
        /// <typeparam name="T">The type of the item's data context.</typeparam>
        /// <param name="builder">The builder.</param>
        /// <param name="name">The name of the item.</param>
        /// <param name="viewModel">The view model to use as the context of the Backstage Tab UI items.</param>
        /// <param name="buildAction">The delegate used to build the item.</param>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildBackstageTabItem<T>(this IRibbonUIBuilder builder, string name, T viewModel, Action<IBackstageTabItemBuilder<T>> buildAction)
            where T : class, IViewModel
        {
            if (builder == null)
                throw new ArgumentNullException(nameof(builder));

            return builder.BuildBackstageTabItem<T>(name, viewModel, b =>
            {
                buildAction(b);
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Adds an item to the page header of the ribbon.
        /// </summary>
        /// <typeparam name="T">The type of the item data context.</typeparam>
        /// <param name="builder">The builder.</param>
        /// <param name="name">The name of the item.</param>
        /// <param name="viewModel">Th eview model to use as the context of the Ribbon Group UI items.</param>
        /// <param name="buildAction">The delegate used to build the item.</param>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildPageHeaderItem<T>(this IRibbonUIBuilder builder, string name, T viewModel, Action<IRibbonItemBuilder<T>> buildAction)
            where T : class, IViewModel
        {
            if (builder == null)
                throw new ArgumentNullException(nameof(builder));

            // This overload is the one the view-model-less BuildPageHeaderItem overloads delegate
            // to.
            return builder.BuildPageHeaderItem<T>(name, viewModel, b =>
            {
                buildAction(b);
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Adds an item to the quick access section of the ribbon.
        /// </summary>
        /// <typeparam name="T">The type of the item data context.</typeparam>
        /// <param name="builder">The builder.</param>
        /// <param name="name">The name of the item.</param>
        /// <param name="viewModel">Th eview model to use as the context of the Ribbon Group UI items.</param>
        /// <param name="buildAction">The delegate used to build the item.</param>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildQuickAccessItem<T>(this IRibbonUIBuilder builder, string name, T viewModel, Action<IRibbonItemBuilder<T>> buildAction)
            where T : class, IViewModel
        {
            if (builder == null)
                throw new ArgumentNullException(nameof(builder));

            return builder.BuildQuickAccessItem<T>(name, viewModel, b =>
            {
                buildAction(b);
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Adds a item to the status area of the ribbon.
        /// </summary>
        /// <typeparam name="T">The type of the item data context.</typeparam>
        /// <param name="builder">The builder.</param>
        /// <param name="name">The name of the item.</param>
        /// <param name="statusSide">Where in the status area to place the item.</param>
        /// <param name="viewModel">Th eview model to use as the context of the Ribbon Group UI items.</param>
        /// <param name="buildAction">The delegate used to build the item.</param>
        /// <returns>The disposable token used to reverse the user interface creation.</returns>
        public static Task<IAsyncDisposable> BuildStatusItem<T>(this IRibbonUIBuilder builder, string name, RibbonStatusSide statusSide, T viewModel, Action<IRibbonItemBuilder<T>> buildAction)
            where T : class, IViewModel
        {
            if (builder == null)
                throw new ArgumentNullException(nameof(builder));

            return builder.BuildStatusItem<T>(name, statusSide, viewModel, b =>
            {
                buildAction(b);
                return Task.CompletedTask;
            });
        }
    }
}
