/*
 * Builds step view models by delegating to the view-model factory, with the generic constraint
 * limiting requests to StepViewModel types; a null factory is rejected at construction.
 */
using EvsaLix.UI.ViewModels;
using System;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Shell.Composition
{
    public class StepFactory : IStepFactory
    {
        private readonly IViewModelFactory _viewFactory;

        public StepFactory(IViewModelFactory viewFactory)
        {
            _viewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
        }

        public T BuildStep<T>() where T : StepViewModel => _viewFactory.BuildViewModel<T>();
    }
}
