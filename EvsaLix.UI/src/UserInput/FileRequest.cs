using System;
using System.Reactive.Subjects;
using EvsaLix.Extensions;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// Defines an abstraction commonly composed of other items implementing IFileRequestHandler which are used to modify or 
    /// subscribe to when a file request is completed.
    /// </summary>
    public class FileRequest : DisposableBase
    {
        private readonly Subject<bool> _subject = new Subject<bool>();

        /// <summary>
        /// Initializes a new instance of the <see cref="FileRequest"/> class.
        /// </summary>
        /// <param name="filePath">The file path associated with the request.</param>
        public FileRequest(FilePath filePath)
        {
            FilePath = filePath;
            // The subject is disposed with the request, after which a late Complete cannot
            // publish.
            AddDisposable(_subject);
        }

        /// <summary>
        /// Gets the file path associated with the request.
        /// </summary>
        public FilePath FilePath { get; }

        /// <summary>
        /// Gets an observable that publishes <c>true</c> if and only if the file request is completed successfully.
        /// <para>Other publishing behaviors may be opted by the application to implement other, but similar, detection behavior.</para>
        /// </summary>
        public IObservable<bool> Completed => _subject;

        /// <summary>
        /// Gets a value indicating whether this instance is <see cref="Complete()">completed</see>.
        /// </summary>
        public bool IsCompleted { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is successfully <see cref="Complete()">completed</see>.
        /// </summary>
        public bool IsSuccessful { get; private set; }

        /// <summary>
        /// Gets a value indicating whether <see cref="Cancel"/> was set to <c>true</c> when the <see cref="Complete()">completion</see> occurred.
        /// </summary>
        /// <value><c>true</c> if <see cref="Cancel"/> was set to <c>true</c> when the <see cref="Complete()">completion</see> occurred; otherwise, <c>false</c>.</value>
        public bool IsCancelled { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="FileRequest"/> is cancelled.
        /// </summary>
        /// <value><c>true</c> if cancelled; otherwise, <c>false</c>.</value>
        public bool Cancel { get; set; }

        /// <summary>
        /// Gets the error associated with the <see cref="Complete()">completed</see> file request (if any).
        /// </summary>
        public Exception? Error { get; private set; }

        /// <summary>
        /// Notifies the <see cref="FileRequest"/> that it is <see cref="Complete()">complete</see>.
        /// <para>If this file request has already been completed, the call to this method will be ignored.</para>
        /// </summary>
        public void Complete()
        {
            Complete(null);
        }

        /// <summary>
        /// Notifies the <see cref="FileRequest"/> that it is complete.
        /// <para>If this file request has already been completed, the call to this method will be ignored.</para>
        /// </summary>
        /// <param name="error">The error (if any).</param>
        public void Complete(Exception? error)
        {
            // Only the first completion counts; later calls, with or without an error, change
            // nothing.
            if (IsCompleted)
                return;

            IsCompleted = true;
            // Cancel is sampled at completion, so setting it afterwards does not change
            // IsCancelled or IsSuccessful.
            IsCancelled = Cancel;
            // Success needs both no error and no cancellation; a cancelled request with no error
            // is still unsuccessful.
            IsSuccessful = error == null && !IsCancelled;
            Error = error;
            // Exactly one value is published before completion, so subscribers see either true or
            // false, never both.
            _subject.OnNext(IsSuccessful);
            // The stream is completed, so subscribers attaching after this get only the completion
            // and no value.
            _subject.OnCompleted();
        }
    }
}
