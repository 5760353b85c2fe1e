/*
 * Decorator around an IRibbonUILoader that logs and traces each builder phase and turns failures
 * into a logged error plus an error alert instead of a thrown exception. It keeps the order
 * PreLoad, Load, Unload. Load runs only after a successful PreLoad, and Unload runs only after a
 * successful Load; otherwise each logs a warning and returns. The visitor-based PreLoad and Load
 * overloads pass straight through, with no logging, error handling or flag changes.
 */
using System;
using System.Threading.Tasks;

using EvsaLix.Diagnostics;
using EvsaLix.UI.UserInput;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Shell.Decorators
{
    public class RibbonUILoaderWrapper : IRibbonUILoader
    {
        private readonly IAppLogger _appLogger;
        private readonly IDialogHost _dialogHost;
        private readonly IRibbonUILoader _loader;
        /// <summary>
        /// Lazy, so the loader's type name is computed once, on first use.
        /// </summary>
        private readonly Lazy<string> _loaderName;

        /// <summary>
        /// Both flags are only ever set to true and never reset. So after one successful PreLoad, a
        /// later failed PreLoad does not stop Load.
        /// </summary>
        private bool _loadSuccessful;
        private bool _preloadSuccessful;

        public RibbonUILoaderWrapper(IRibbonUILoader loader, IDialogHost dialogHost, IAppLogger appLogger)
        {
            _loader = loader;
            _dialogHost = dialogHost;
            _appLogger = appLogger;
            _loaderName = new Lazy<string>(() => _loader.GetType().Name);
        }

        public async Task PreLoad(IRibbonUIBuilder builder)
        {
            UITrace.Builder.Information(() => "Starting pre-load of " + _loaderName.Value + " loader");

            try
            {
                // ConfigureAwait(false) lets the rest of this method, including the catch's
                // ShowErrorAlert, run on a thread-pool thread rather than the caller's context.
                await _loader.PreLoad(builder)
                             .ConfigureAwait(false);

                _preloadSuccessful = true;
            }
            catch (Exception ex)
            {
                _appLogger.Error(ex, "Preload of {RibbonUILoader} failed", _loaderName.Value);
                // The exception is swallowed after the alert, so the returned task completes
                // normally and the failure shows only through the skipped later phases.
                _dialogHost.ShowErrorAlert(SPResource.UILoadFailureMessage, ex);
            }

            UITrace.Builder.Information(() => "Finished pre-load of " + _loaderName.Value + " loader");
        }

        public async Task Load(IRibbonUIBuilder builder)
        {
            if (!_preloadSuccessful)
            {
                _appLogger.Warning("Skipping load of {RibbonUILoader} loader due to failed preload", _loaderName.Value);
                return;
            }

            UITrace.Builder.Information(() => "Starting load of " + _loaderName.Value + " loader");

            try
            {
                await _loader.Load(builder)
                             .ConfigureAwait(false);

                _loadSuccessful = true;
            }
            catch (Exception ex)
            {
                _appLogger.Error(ex, "Load of {RibbonUILoader} failed", _loaderName.Value);
                _dialogHost.ShowErrorAlert(SPResource.UILoadFailureMessage, ex);
            }

            UITrace.Builder.Information(() => "Finished load of " + _loaderName.Value + " loader");
        }

        public async Task Unload()
        {
            if (!_loadSuccessful)
            {
                _appLogger.Warning("Skipping unload of {RibbonUILoader} loader due to failed load", _loaderName.Value);
                return;
            }

            UITrace.Builder.Information(() => "Starting unload of " + _loaderName.Value + " loader");

            try
            {
                // No flag is changed here: _loadSuccessful stays true, so a second Unload runs the
                // inner Unload again.
                await _loader.Unload()
                             .ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                _appLogger.Error(ex, "Unload of {RibbonUILoader} failed", _loaderName.Value);
                _dialogHost.ShowErrorAlert(SPResource.UIUnloadFailureMessage, ex);
            }

            UITrace.Builder.Information(() => "Finished unload of " + _loaderName.Value + " loader");
        }

        /// <summary>
        /// Bypasses the flags: a visitor Load neither requires nor records a successful PreLoad.
        /// </summary>
        public Task Load(IUIBuilderVisitor visitor)
        {
            return _loader.Load(visitor);
        }

        public Task PreLoad(IUIBuilderVisitor visitor)
        {
            return _loader.PreLoad(visitor);
        }
    }
}
