/*
 * Routes on-demand loaders to the UI builder by double dispatch. The public Load accepts only
 * OnDemandContextLoader wrappers: it hands the wrapped Loader a nested visitor carrying an
 * OnDemandContextUIBuilder, and any other element completes without work. A plain OnDemandUILoader
 * then calls back the nested visitor's IOnDemandUILoader overload, which passes it that context
 * builder; ribbon loaders complete without work on this path. Calling the typed overloads on the
 * outer visitor throws NotSupportedException, so loaders must arrive wrapped.
 */
using System;
using System.Threading.Tasks;
using EvsaLix.Extensions;

namespace EvsaLix.UI.Views;

/// <summary>
/// Visits on-demand loaders and lets each context loader build its UI
/// through the root builder.
/// </summary>
public sealed class OnDemandUIBuilderVisitor : IOnDemandUIBuilderVisitor
{
    private readonly IUIBuilder _builder;

    /// <summary>
    /// Initializes an instance of the <see cref="OnDemandUIBuilderVisitor"/>.
    /// </summary>
    public OnDemandUIBuilderVisitor(IUIBuilder builder) => _builder = builder ?? throw new ArgumentNullException(nameof(builder));

    /// <inheritdoc />
    public Task Load(IOnDemandUILoaderElement loaderElement)
    {
        // Example: a context loader wrapping an OnDemandUILoader reaches
        // OnDemandUILoader.Load(visitor), which calls the nested visitor's IOnDemandUILoader
        // overload and ends in the loader's Load(IUIBuilder) with the context builder.
        if (loaderElement is OnDemandContextLoader ocl)
            return ocl.Loader.Load(
                new OnDemandContextBuilderVisitor(new (_builder, ocl))
            );

        return Task.CompletedTask;
    }

    /// <inheritdoc />
    public Task Load(IOnDemandUILoader uiLoader) => throw new NotSupportedException();

    /// <inheritdoc />
    public Task Load(IOnDemandRibbonUILoader ribbonUiLoader) => throw new NotSupportedException();

    /// <summary>
    /// Only the IOnDemandUILoader overload does work here; the element and ribbon overloads return
    /// completed tasks.
    /// </summary>
    private sealed class OnDemandContextBuilderVisitor(OnDemandContextUIBuilder builder) : IOnDemandUIBuilderVisitor
    {
        /// <inheritdoc />
        public Task Load(IOnDemandUILoaderElement loaderElement) => Task.CompletedTask;

        /// <inheritdoc />
        public Task Load(IOnDemandUILoader uiLoader) => uiLoader.Load(builder);

        /// <inheritdoc />
        public Task Load(IOnDemandRibbonUILoader ribbonUiLoader) => Task.CompletedTask;
    }

    /// <summary>
    /// IUIBuilder that passes each shown member unchanged to the root builder and keeps a reference
    /// to the context loader it was made for.
    /// </summary>
    private sealed class OnDemandContextUIBuilder : IUIBuilder
    {
        private readonly IUIBuilder _builder;
        private readonly OnDemandContextLoader _contextLoader;

        public OnDemandContextUIBuilder(IUIBuilder builder, OnDemandContextLoader contextLoader)
        {
            _builder = builder ?? throw new ArgumentNullException(nameof(builder));
            _contextLoader = contextLoader ?? throw new ArgumentNullException(nameof(contextLoader));
        }

        /// <inheritdoc />
        public EvsaLix.UI.Configuration.IPersisterSelector PersisterSelector => _builder.PersisterSelector;

        /// <inheritdoc />
        public UserInput.IUserInputProvider CreateInputProvider(string context = null)
        {
            return _builder.CreateInputProvider(context);
        }

        /// <inheritdoc />
        public void AddAccelerator(Accelerator accelerator)
        {
            _builder.AddAccelerator(accelerator);
        }

        /// <inheritdoc />
        public IWindowAttachment AddAttachment(Type type)
        {
            return _builder.AddAttachment(type);
        }

        /// <inheritdoc />
        public IDropHandler AddDropHandler(Type type)
        {
            return _builder.AddDropHandler(type);
        }

        /// <inheritdoc />
        public void AddHeaderItem(IWindowHeaderItem headerItem)
        {
            _builder.AddHeaderItem(headerItem);
        }

        /// <inheritdoc />
        public void AddResourceDictionary(Uri resourceUri)
        {
            _builder.AddResourceDictionary(resourceUri);
        }

        /// <inheritdoc />
        public IShutdownHandler AddShutdownHandler(Type type)
        {
            return _builder.AddShutdownHandler(type);
        }

        /// <inheritdoc />
        public void AddToolTipBuilder(IToolTipBuilder toolTipBuilder)
        {
            _builder.AddToolTipBuilder(toolTipBuilder);
        }

        /// <inheritdoc />
        public T1 BuildViewModel<T1>() where T1 : class, IViewModel
        {
            return _builder.BuildViewModel<T1>();
        }

        private async Task<IAsyncDisposable> AttachToUnload(Task<IAsyncDisposable> disposableTask)
        {
            var disposable = await disposableTask.ConfigureAwait(false);

            await disposable.TryDisposeAsyncWith(_contextLoader)
                            .ConfigureAwait(false);

            return disposable;
        }
    }
}
