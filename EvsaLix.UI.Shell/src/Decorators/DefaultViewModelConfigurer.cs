/*
 * Sets up shared view-model defaults and then configures individual view models. The constructor
 * runs first and writes static defaults onto ViewModelBase. It also sends ReactiveUI's unhandled
 * exceptions through a subject that shows an error alert. Configure then gives each ViewModelBase
 * instance its own logger and the shared input provider. Dispose completes the subject.
 */
#nullable enable
using System;
using System.Reactive.Subjects;
using ReactiveUI;
using EvsaLix.Diagnostics;
using EvsaLix.UI.UserInput;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Shell.Decorators
{
    public sealed class DefaultViewModelConfigurer : IViewModelConfigurer
    {
        private readonly Subject<Exception> _defaultExceptionHandler;
        private readonly IAppLoggerFactory _loggerFactory;
        private readonly IUserInputProvider _userInputProvider;

        public DefaultViewModelConfigurer(IUserInputProvider userInputProvider, IAppLoggerFactory loggerFactory)
        {
            _userInputProvider = userInputProvider;
            _loggerFactory = loggerFactory ?? throw new ArgumentNullException(nameof(loggerFactory));

            ViewModelBase.DefaultUserInputProvider = userInputProvider;
            ViewModelBase.DefaultAppLogger = loggerFactory.CreateLogger(typeof(IViewModel));

            _defaultExceptionHandler = new Subject<Exception>();
            // The subscription is attached before the subject is handed to RxApp, so the first
            // exception ReactiveUI reports already reaches the alert.
            _defaultExceptionHandler.Subscribe(ex => userInputProvider.ShowErrorAlert("A user interface error occurred", ex));
            RxApp.DefaultExceptionHandler = _defaultExceptionHandler;
        }

        public void Dispose()
        {
            _defaultExceptionHandler?.Dispose();
        }
        public void Configure(IViewModel viewModel)
        {
            // View models that do not derive from ViewModelBase are left as they are, with no
            // error.
            if (viewModel is not ViewModelBase viewModelInstance)
            {
                return;
            }

            // The logger is created for the concrete runtime type, so a derived view model logs
            // under its own type rather than under IViewModel.
            viewModelInstance.SetLogger(_loggerFactory.CreateLogger(viewModel.GetType()));
            viewModelInstance.SetUserInputProvider(_userInputProvider);
        }
    }
}
