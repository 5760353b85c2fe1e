/*
 * Wraps an error for display, pairing a user-facing message with an optional exception whose full
 * text is built only on first request.
 */
using System;

namespace EvsaLix.UI.ViewModels {
    public sealed class ExceptionViewModel : ViewModelBase {
        private readonly Lazy<String> _exceptionString;

        public ExceptionViewModel(String message, Exception exception) {
            if (String.IsNullOrWhiteSpace(message)) {
                message = SPResource.UnknownErrorMessage;
            }

            Message = message;
            Exception = exception;
            // Computed once, on the first FullException read; a null exception yields null there,
            // as it does for ExceptionMessage.
            _exceptionString = new Lazy<String>(() => Exception?.ToString());
        }

        public Exception Exception { get; }

        public String Message { get; }

        public String ExceptionMessage {
            get { return Exception?.Message; }
        }

        public String FullException {
            get { return _exceptionString.Value; }
        }
    }
}
