using System;
using System.Collections.Generic;
using SimpleInjector;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Shell.Composition
{
    /// <summary>
    /// Builds view models from the container and runs the registered configurers over an existing
    /// view model. The configurer list is resolved only on the first Configure call, so building
    /// this factory does not need that list to be resolvable yet.
    /// </summary>
    internal class ViewModelFactory : IViewModelFactory
    {
        private readonly Container _container;
        private readonly Lazy<IReadOnlyList<IViewModelConfigurer>> _configurers;

        public ViewModelFactory(Container container)
        {
            _container = container;
            // The Lazy uses its default thread-safe mode, so the list is resolved at most once,
            // even if Configure is called from several threads.
            _configurers = new Lazy<IReadOnlyList<IViewModelConfigurer>>(container.GetInstance<IReadOnlyList<IViewModelConfigurer>>);
        }

        public T BuildViewModel<T>()
            where T : class, IViewModel
        {
            return _container.GetInstance<T>();
        }

        public IViewModel BuildViewModel(Type type)
        {
            // Rejects interfaces, structs and other non-class types before the container is asked
            // to build them.
            if (!type.IsClass)
            {
                throw new ArgumentException("The view model type must be a class");
            }
            if (!type.ImplementsInterface(typeof(IViewModel)))
            {
                throw new ArgumentException("The view model type must implement IViewModel");
            }
            return (IViewModel)_container.GetInstance(type);
        }

        /// <summary>
        /// This method should only be called if there is no view
        /// if the view exists it should always construct the view model
        /// </summary>
        /// <param name="viewModel"></param>
        internal void Configure(IViewModel viewModel)
        {
            // Configurers run in the order the resolved list holds them, each one seeing the
            // changes made by earlier ones.
            foreach (var configurer in _configurers.Value)
            {
                configurer.Configure(viewModel);
            }
        }
    }
}
