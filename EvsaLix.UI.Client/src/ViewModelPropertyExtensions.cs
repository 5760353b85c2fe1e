using System;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.UserInput;

namespace EvsaLix.UI
{
    /// <summary>
    /// Routes each property's Errored stream to the observable DisplayErrors overloads. Only the
    /// property is checked here; a null host or provider and a blank message are rejected there,
    /// after Errored has been read.
    /// </summary>
    public static class ViewModelPropertyExtensions
    {
        /// <summary>
        /// Shows a lightbox whenever the sink property emits an exception
        /// </summary>
        /// <typeparam name="TValue">The value type held in the property</typeparam>
        /// <param name="twoWayProperty">The property to bind to</param>
        /// <param name="dialogHostProvider">A function that returns the dialog host to display the error message on</param>
        /// <param name="message">The message to display to the user</param>
        /// <param name="caption">The caption to place on the lightbox. Defaults to Oops.</param>
        public static IDisposable DisplayErrors<TValue>(this ISubjectProperty<TValue> twoWayProperty, Func<IDialogHost> dialogHostProvider, string message, string caption = null)
        {
            // A null property throws here; any other bad argument throws only once Errored has
            // been read and passed on.
            if (twoWayProperty == null)
            {
                throw new ArgumentNullException(nameof(twoWayProperty));
            }

            // The provider is not called now; it runs per emitted exception, so two errors in a
            // row make two dialog requests, each on whatever host it returns then.
            return twoWayProperty.Errored.DisplayErrors(dialogHostProvider, message, caption);
        }

        /// <summary>
        /// Shows a lightbox whenever the sink property emits an exception
        /// </summary>
        /// <typeparam name="TProperty">The overload for the Set/Get Pair</typeparam>
        /// <typeparam name="TValue">The value type held in the property</typeparam>
        /// <param name="twoWayProperty">The property to bind to</param>
        /// <param name="dialogHostProvider">A function that returns the dialog host to display the error message on</param>
        /// <param name="message">The message to display to the user</param>
        /// <param name="caption">The caption to place on the lightbox. Defaults to Oops.</param>
        public static IDisposable DisplayErrors<TProperty, TValue>(this TwoWayProperty<TProperty, TValue> twoWayProperty, Func<IDialogHost> dialogHostProvider, string message, string caption = null)
        {
            // TProperty only selects this overload; the error path uses Errored alone.
            if (twoWayProperty == null)
            {
                throw new ArgumentNullException(nameof(twoWayProperty));
            }

            // Same route as the ISubjectProperty form, with the same argument rules.
            return twoWayProperty.Errored.DisplayErrors(dialogHostProvider, message, caption);
        }

        /// <summary>
        /// Shows a lightbox whenever the sink property emits an exception
        /// </summary>
        /// <typeparam name="TValue">The value type held in the property</typeparam>
        /// <param name="twoWayProperty">The property to bind to</param>
        /// <param name="dialogHostProvider">A function that returns the dialog host to display the error message on</param>
        /// <param name="message">The message to display to the user</param>
        /// <param name="caption">The caption to place on the lightbox. Defaults to Oops.</param>
        public static IDisposable DisplayErrors<TValue>(this TwoWayProperty<TValue> twoWayProperty, Func<IDialogHost> dialogHostProvider, string message, string caption = null)
        {
            // The null check matches the other overloads, so the parameter name in the exception
            // is twoWayProperty.
            if (twoWayProperty == null)
            {
                throw new ArgumentNullException(nameof(twoWayProperty));
            }

            // A null or empty caption is passed through unchanged and replaced only when the
            // dialog is built.
            return twoWayProperty.Errored.DisplayErrors(dialogHostProvider, message, caption);
        }

        /// <summary>
        /// Shows a lightbox whenever the sink property emits an exception
        /// </summary>
        /// <typeparam name="TValue">The value type held in the property</typeparam>
        /// <param name="twoWayProperty">The property to bind to</param>
        /// <param name="dialogHostProvider">A function that returns the dialog host to display the error message on</param>
        /// <param name="message">The message to display to the user</param>
        /// <param name="caption">The caption to place on the lightbox. Defaults to Oops.</param>
        public static IDisposable DisplayErrors<TValue>(this AsyncTwoWayProperty<TValue> twoWayProperty, Func<IDialogHost> dialogHostProvider, string message, string caption = null)
        {
            // Async properties are handled the same way: only exceptions emitted on Errored reach
            // the dialog.
            if (twoWayProperty == null)
            {
                throw new ArgumentNullException(nameof(twoWayProperty));
            }

            return twoWayProperty.Errored.DisplayErrors(dialogHostProvider, message, caption);
        }

        /// <summary>
        /// Shows a lightbox whenever the sink property emits an exception
        /// </summary>
        /// <typeparam name="TProperty">The overload for the Set/Get Pair</typeparam>
        /// <typeparam name="TValue">The value type held in the property</typeparam>
        /// <param name="twoWayProperty">The property to bind to</param>
        /// <param name="dialogHostProvider">A function that returns the dialog host to display the error message on</param>
        /// <param name="message">The message to display to the user</param>
        /// <param name="caption">The caption to place on the lightbox. Defaults to Oops.</param>
        public static IDisposable DisplayErrors<TProperty, TValue>(this AsyncTwoWayProperty<TProperty, TValue> twoWayProperty, Func<IDialogHost> dialogHostProvider, string message, string caption = null)
        {
            // Two-parameter async form; TProperty again plays no part in the error path.
            if (twoWayProperty == null)
            {
                throw new ArgumentNullException(nameof(twoWayProperty));
            }

            return twoWayProperty.Errored.DisplayErrors(dialogHostProvider, message, caption);
        }

        /// <summary>
        /// Shows a lightbox whenever the sink property emits an exception
        /// </summary>
        /// <typeparam name="TValue">The value type held in the property</typeparam>
        /// <param name="twoWayProperty">The property to bind to</param>
        /// <param name="dialogHostProvider">A function that returns the dialog host to display the error message on</param>
        /// <param name="message">The message to display to the user</param>
        /// <param name="caption">The caption to place on the lightbox. Defaults to Oops.</param>
        public static IDisposable DisplayErrors<TValue>(this OptionListTwoWayProperty<TValue> twoWayProperty, Func<IDialogHost> dialogHostProvider, string message, string caption = null)
        {
            // Option-list properties follow the same pattern; only Errored is observed.
            if (twoWayProperty == null)
            {
                throw new ArgumentNullException(nameof(twoWayProperty));
            }

            // Errored is read once, at binding time; the stream it returns is what stays observed.
            return twoWayProperty.Errored.DisplayErrors(dialogHostProvider, message, caption);
        }

        /// <summary>
        /// Shows a lightbox whenever the sink property emits an exception
        /// </summary>
        /// <typeparam name="TValue">The value type held in the property</typeparam>
        /// <param name="twoWayProperty">The property to bind to</param>
        /// <param name="dialogHost">The dialog host to display the error message on</param>
        /// <param name="message">The message to display to the user</param>
        /// <param name="caption">The caption to place on the lightbox. Defaults to Oops.</param>
        public static IDisposable DisplayErrors<TValue>(this ISubjectProperty<TValue> twoWayProperty, IDialogHost dialogHost, string message, string caption = null)
        {
            // Host overloads bind to one host for the whole subscription; every later exception is
            // shown there, even if the main host changes.
            if (twoWayProperty == null)
            {
                throw new ArgumentNullException(nameof(twoWayProperty));
            }

            // A null host is rejected by the observable overload, not here.
            return twoWayProperty.Errored.DisplayErrors(dialogHost, message, caption);
        }

        /// <summary>
        /// Shows a lightbox whenever the sink property emits an exception
        /// </summary>
        /// <typeparam name="TProperty">The overload for the Set/Get Pair</typeparam>
        /// <typeparam name="TValue">The value type held in the property</typeparam>
        /// <param name="twoWayProperty">The property to bind to</param>
        /// <param name="dialogHost">The dialog host to display the error message on</param>
        /// <param name="message">The message to display to the user</param>
        /// <param name="caption">The caption to place on the lightbox. Defaults to Oops.</param>
        public static IDisposable DisplayErrors<TProperty, TValue>(this TwoWayProperty<TProperty, TValue> twoWayProperty, IDialogHost dialogHost, string message, string caption = null)
        {
            // TProperty only selects the overload; behavior matches the single-parameter host
            // form.
            if (twoWayProperty == null)
            {
                throw new ArgumentNullException(nameof(twoWayProperty));
            }

            // Nothing is subscribed if any argument check fails, so no handle needs disposing
            // then.
            return twoWayProperty.Errored.DisplayErrors(dialogHost, message, caption);
        }

        /// <summary>
        /// Shows a lightbox whenever the sink property emits an exception
        /// </summary>
        /// <typeparam name="TValue">The value type held in the property</typeparam>
        /// <param name="twoWayProperty">The property to bind to</param>
        /// <param name="dialogHost">The dialog host to display the error message on</param>
        /// <param name="message">The message to display to the user</param>
        /// <param name="caption">The caption to place on the lightbox. Defaults to Oops.</param>
        public static IDisposable DisplayErrors<TValue>(this TwoWayProperty<TValue> twoWayProperty, IDialogHost dialogHost, string message, string caption = null)
        {
            // Same rules as the other host overloads: property checked here, host and message on
            // the observable overload.
            if (twoWayProperty == null)
            {
                throw new ArgumentNullException(nameof(twoWayProperty));
            }

            return twoWayProperty.Errored.DisplayErrors(dialogHost, message, caption);
        }

        /// <summary>
        /// Shows a lightbox whenever the sink property emits an exception
        /// </summary>
        /// <typeparam name="TValue">The value type held in the property</typeparam>
        /// <param name="twoWayProperty">The property to bind to</param>
        /// <param name="dialogHost">The dialog host to display the error message on</param>
        /// <param name="message">The message to display to the user</param>
        /// <param name="caption">The caption to place on the lightbox. Defaults to Oops.</param>
        public static IDisposable DisplayErrors<TValue>(this AsyncTwoWayProperty<TValue> twoWayProperty, IDialogHost dialogHost, string message, string caption = null)
        {
            // Async property bound to a fixed host; each emission makes its own dialog request.
            if (twoWayProperty == null)
            {
                throw new ArgumentNullException(nameof(twoWayProperty));
            }

            // Exceptions arrive from Errored as they are; no wrapping or filtering happens on this
            // path.
            return twoWayProperty.Errored.DisplayErrors(dialogHost, message, caption);
        }

        /// <summary>
        /// Shows a lightbox whenever the sink property emits an exception
        /// </summary>
        /// <typeparam name="TProperty">The overload for the Set/Get Pair</typeparam>
        /// <typeparam name="TValue">The value type held in the property</typeparam>
        /// <param name="twoWayProperty">The property to bind to</param>
        /// <param name="dialogHost">The dialog host to display the error message on</param>
        /// <param name="message">The message to display to the user</param>
        /// <param name="caption">The caption to place on the lightbox. Defaults to Oops.</param>
        public static IDisposable DisplayErrors<TProperty, TValue>(this AsyncTwoWayProperty<TProperty, TValue> twoWayProperty, IDialogHost dialogHost, string message, string caption = null)
        {
            // Two-parameter async form bound to a fixed host.
            if (twoWayProperty == null)
            {
                throw new ArgumentNullException(nameof(twoWayProperty));
            }

            return twoWayProperty.Errored.DisplayErrors(dialogHost, message, caption);
        }

        /// <summary>
        /// Shows a lightbox whenever the sink property emits an exception
        /// </summary>
        /// <typeparam name="TValue">The value type held in the property</typeparam>
        /// <param name="twoWayProperty">The property to bind to</param>
        /// <param name="dialogHost">The dialog host to display the error message on</param>
        /// <param name="message">The message to display to the user</param>
        /// <param name="caption">The caption to place on the lightbox. Defaults to Oops.</param>
        public static IDisposable DisplayErrors<TValue>(this OptionListTwoWayProperty<TValue> twoWayProperty, IDialogHost dialogHost, string message, string caption = null)
        {
            // Option-list form bound to a fixed host; a whitespace message throws
            // ArgumentException naming message.
            if (twoWayProperty == null)
            {
                throw new ArgumentNullException(nameof(twoWayProperty));
            }

            return twoWayProperty.Errored.DisplayErrors(dialogHost, message, caption);
        }
    }
}
