/*
 * Wraps another UI loader. State and show, hide, enable and disable calls go straight to the inner
 * loader. Load and Unload add trace lines, error logging and an error alert through the dialog
 * host instead of letting exceptions escape. A success flag recorded by Load controls whether
 * Unload reaches the inner loader. DisposeAsync and the visitor-based Load are plain
 * pass-throughs.
 */
#nullable enable
using System;
using System.Threading.Tasks;
using EvsaLix.Diagnostics;
using EvsaLix.Extensions;
using EvsaLix.UI.UserInput;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Shell.Decorators
{
    public sealed class OnDemandUILoaderWrapper : IOnDemandUILoader
    {
        private readonly IAppLogger _appLogger;
        private readonly IDialogHost _dialogHost;
        private readonly IOnDemandUILoader _loader;
        /// <summary>
        /// The name is resolved lazily from the runtime type of the wrapped loader and is used in
        /// every trace and log line.
        /// </summary>
        private readonly Lazy<string> _loaderName;
        /// <summary>
        /// This flag becomes true only after the inner Load finishes without throwing. It is never
        /// cleared, so repeated Unload calls after a good load all reach the inner loader.
        /// </summary>
        private bool _loadSuccessful;

        public OnDemandUILoaderWrapper(IOnDemandUILoader loader, IDialogHost dialogHost, IAppLogger appLogger)
        {
            _loader = loader;
            _dialogHost = dialogHost;
            _appLogger = appLogger;
            _loaderName = new Lazy<string>(() => _loader.GetType().Name);
        }

        public ValueTask DisposeAsync()
            => _loader.TryDisposeAsync();

        public IObservable<bool> VisibleChange => _loader.VisibleChange;

        public IObservable<bool> EnabledChange => _loader.EnabledChange;

        public bool IsVisible => _loader.IsVisible;

        public bool IsEnabled => _loader.IsEnabled;

        public Task Disable()
        {
            return _loader.Disable();
        }

        public Task Enable()
        {
            return _loader.Enable();
        }

        public Task Hide()
        {
            return _loader.Hide();
        }

        /// <summary>
        /// Failures are logged and shown, then swallowed, so awaiting this never throws because of
        /// the inner loader.
        /// </summary>
        public async Task Load(IUIBuilder builder)
        {
            UITrace.Builder.Information(() => $"Starting load of {_loaderName.Value} loader");
            
            try
            {
                await _loader.Load(builder).ConfigureAwait(false);
                // This is reached only when the await did not throw. A partial load that fails
                // leaves the flag false.
                _loadSuccessful = true;
            }
            catch (Exception ex)
            {
                _appLogger.Error(ex, "Load of {OnDemandUILoader} failed", _loaderName.Value);
                UserInputExtensions.ShowErrorAlert(_dialogHost, SPResource.DataSourceUILoadFailureMessage, ex);
            }
            
            UITrace.Builder.Information(() => $"Finished load of {_loaderName.Value} loader");
        }

        public Task Show()
        {
            return _loader.Show();
        }

        public async Task Unload()
        {
            // When the earlier load failed or never ran, the inner Unload is skipped and only a
            // debug line is logged.
            if (!_loadSuccessful)
            {
                _appLogger.Debug("Skipping unload of {OnDemandUILoader} loader due to failed load", _loaderName.Value);
                return;
            }

            UITrace.Builder.Information(() => $"Starting unload of {_loaderName.Value} loader");

            try
            {
                // Because of ConfigureAwait(false), the catch block and the final trace may run
                // off the original thread.
                await _loader.Unload().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _appLogger.Error(ex, "Unload of {OnDemandUILoader} failed", _loaderName.Value);
                UserInputExtensions.ShowErrorAlert(_dialogHost, SPResource.DataSourceUIUnloadFailureMessage, ex);
            }

            UITrace.Builder.Information(() => $"Finished unload of {_loaderName.Value} loader");
        }

        /// <summary>
        /// This overload gets no tracing, logging or alert and leaves the success flag untouched,
        /// so Unload will skip the inner loader afterwards.
        /// </summary>
        public Task Load(IOnDemandUIBuilderVisitor visitor)
            => _loader.Load(visitor);
    }
}
