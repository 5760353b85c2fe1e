/*
 * When attached to a shell, sets the window view-model's Content to a view-model built for
 * MainContentType. MainContentType must be set before AttachToWindow runs. A built object that is
 * not a ViewModelBase becomes null.
 */
using System;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Shell.Composition
{
    internal sealed class ContentInitializer : IWindowAttachment
    {
        private readonly IViewModelFactory _viewModelFactory;

        public ContentInitializer(IViewModelFactory viewModelFactory)
        {
            _viewModelFactory = viewModelFactory ?? throw new ArgumentNullException(nameof(viewModelFactory));
        }

        internal Type MainContentType { get; set; }

        /// <inheritdoc />
        public void AttachToWindow(IShell shell)
        {
            shell.PerformOnDataContext<WindowViewModel>(vm => vm.Content = _viewModelFactory.BuildViewModel(MainContentType) as ViewModelBase);
        }
    }
}
