/*
 * Creates dock workspaces for view models and hands each one to an async build action. A
 * WorkspaceViewModel wrapping the view model is offered to the dock, which may return an existing
 * workspace instead. The result gets an input provider from the UI builder and is wrapped in a
 * WorkspaceBuilder. Once the build action completes, that builder is returned as an
 * IAsyncDisposable.
 */
using System;
using System.Reactive;
using System.Threading.Tasks;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.ViewModels.Docking;

namespace EvsaLix.UI.Views
{
    public class WorkspaceUIBuilder
    {
        private readonly DockViewModel _dockViewModel;
        private readonly IUIBuilder _uiBuilder;

        public WorkspaceUIBuilder(IUIBuilder uiBuilder, DockViewModel dockViewModel)
        {
            _uiBuilder = uiBuilder;
            _dockViewModel = dockViewModel;
        }

        public async Task<IAsyncDisposable> BuildWorkspace<T>(string name, T viewModel, Func<IWorkspaceBuilder<T>, Task> buildAction) where T : class, IViewModel
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(viewModel));
            }

            if (buildAction == null)
            {
                throw new ArgumentNullException(nameof(buildAction));
            }

            // A null, empty or whitespace-only name raises ArgumentNullException.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            var builder = GetWorkspaceBuilder(name, viewModel);
            // Because of ConfigureAwait(false), code after this await may resume on a thread-pool
            // thread rather than the caller's context.
            await buildAction(builder).ConfigureAwait(false);
            return builder;
        }

        /// <summary>
        /// The view model is built before any argument is checked, so it is created even when name
        /// or buildAction is invalid.
        /// </summary>
        public Task<IAsyncDisposable> BuildWorkspace<T>(string name, Func<IWorkspaceBuilder<T>, Task> buildAction) where T : class, IViewModel => BuildWorkspace(name, _uiBuilder.BuildViewModel<T>(), buildAction);

        private WorkspaceBuilder<T> GetWorkspaceBuilder<T>(string name, T viewModel) where T : class, IViewModel
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(viewModel));
            }

            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            var workspaceViewModel = new WorkspaceViewModel<T>(name, viewModel);
            // GetOrAddWorkspace may return a workspace registered earlier instead of the new one.
            // The input provider is set in either case, and the ReferenceEquals flag is true only
            // when the freshly created instance was returned.
            var workspace = _dockViewModel.GetOrAddWorkspace(workspaceViewModel);
            workspace.SetUserInputProvider(_uiBuilder.CreateInputProvider(name));
            return new WorkspaceBuilder<T>(workspace, ReferenceEquals(workspaceViewModel, workspace));
        }
    }
}
