using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvsaLix.UI.Templating;
using EvsaLix.UI.ViewModels;
using ReactiveUI;

namespace EvsaLix.UI.Wizard;

/// <summary>
/// Base view model for a wizard page
/// </summary>
[SuppressMessage(
    "Design",
    "CA1063:Implement IDisposable Correctly",
    Justification = "We do not allocated unmanaged resources directly in this class. " +
                    "This class is however abstract and all sub classes may allocate unmanaged resources. " +
                    "Hence this class conforms to strict dispose pattern that would just be satisfied by them")]
public abstract class WizardPageViewModel : ViewModelBase, IScopeTemplated
{
    private CancellationTokenSource? _cancellationTokenSource;
    private string? _caption;
    private bool _isWorking;
    private IDataTemplateProvider? _uiTemplate;
    private Progress _workProgress;
    private Task? _workTask;

    /// <summary>
    /// Initializes a new instance of the <see cref="WizardPageViewModel" /> class.
    /// </summary>
    protected WizardPageViewModel()
    {
        // Disposing the page unlinks it from its parent wizard, so GoNext and GoBack become no-ops
        // afterwards.
        Disposable.Create(this, x => { x.Wizard = null; })
            .DisposeWith(this);

        // CancelWork blocks while it waits for the work task, so it runs on the thread pool to
        // keep the command caller unblocked.
        CancelWorkCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                await Task.Run(CancelWork).ConfigureAwait(false);
            })
            .DisposeWith(this);

        SaveInHistory = true;
        WorkProgress = Progress.Empty;
    }

    /// <summary>
    /// Gets the cancel work command.
    /// </summary>
    public ReactiveCommand<Unit, Unit> CancelWorkCommand { get; }

    #region Public Properties

    /// <summary>
    /// Gets the caption for wizard UI, that represents this page
    /// </summary>
    public string? Caption
    {
        get => _caption;
        protected set => UpdateProperty(ref _caption, value);
    }

    /// <summary>
    /// Gets a value indicating whether some long/time-taking operation is currently running.
    /// </summary>
    /// <value><c>true</c> if this instance is currently executing long running operation; otherwise, <c>false</c>.</value>
    public bool IsWorking
    {
        get => _isWorking;
        private set => UpdateProperty(ref _isWorking, value);
    }

    /// <summary>
    /// Gets the progress of currently running long/time-consuming operation
    /// </summary>
    public Progress WorkProgress
    {
        get => _workProgress;
        set => UpdateProperty(ref _workProgress, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the page should be saved in the history stack when
    /// navigated to. By default it is set to <c>true</c>.
    /// </summary>
    /// <value>
    ///   <c>true</c> to save the page in the history when navigating to it; otherwise, <c>false</c>.
    /// </value>
    public bool SaveInHistory { get; set; }

    #endregion

    #region Public Services

    /// <summary>
    /// Gets the parent wizard view model
    /// </summary>
    internal WizardViewModel? Wizard { get; set; }

    #endregion

    #region IScopeTemplated Members

    /// <summary>
    /// Gets or sets the UI template (model) describing how particular view model should be dispayed in a user interface
    /// </summary>
    public IDataTemplateProvider? UITemplate
    {
        get => _uiTemplate;
        set => UpdateProperty(ref _uiTemplate, value);
    }

    #endregion

    #region Unimplemented functionality

    /// <summary>
    /// Real implementation of this method should activate this page (e.g. show dialog or required user interface).
    /// The base wizard is responsible for activating its children pages
    /// </summary>
    public abstract void Activate();

    /// <summary>
    /// Real implementation of this method should deactivate this page (e.g. hide dialog or required user interface).
    /// The base wizard is responsible for activating its chiled page
    /// </summary>
    public abstract void Deactivate();

    public abstract void Finish();

    public abstract void Undo();

    #endregion

    #region Protected Methods

    /// <summary>
    /// Navigates to the next page of this wizard or this wizard's parent
    /// </summary>
    protected Task GoNext()
    {
        // With no parent wizard, the returned task is already complete and nothing happens.
        return Wizard?.GoNextAsync() ?? Task.CompletedTask;
    }

    /// <summary>
    /// Navigates to the previous page of this wizard or this wizard's parent
    /// </summary>
    protected Task GoBack()
    {
        return Wizard?.GoBackAsync() ?? Task.CompletedTask;
    }

    /// <summary>
    /// Starts work on the thread pool. Each call replaces the stored token source and task, so
    /// CancelWork reaches only the latest queued work.
    /// </summary>
    protected void QueueBackgroundWork(Func<CancellationToken, Action<Progress>, Task> work,
        Func<CancellationToken, Task>? workCompleted = null,
        Func<Exception, Task>? workFailed = null)
    {
        _cancellationTokenSource = new CancellationTokenSource();
        _workTask = Task.Run(async () =>
        {
            // Set from the pool thread, so property-changed notifications for IsWorking are raised
            // off the UI thread.
            IsWorking = true;
            try
            {
                // The work receives the token and a callback that writes WorkProgress.
                await work(_cancellationTokenSource.Token, UpdateWorkProgress)
                    .ConfigureAwait(false);
                // Cleared before workCompleted runs, so the completion callback sees the page as
                // idle.
                IsWorking = false;
                if (workCompleted != null)
                {
                    await workCompleted(_cancellationTokenSource.Token)
                        .ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                IsWorking = false;
                if (workFailed != null)
                {
                    // An exception thrown by workFailed escapes into _workTask; finally still
                    // runs.
                    await workFailed(e).ConfigureAwait(false);
                }
            }
            finally
            {
                // Progress becomes null at the end of work, not Progress.Empty as set in the
                // constructor.
                UpdateWorkProgress(null);
                IsWorking = false;
            }
        });
    }

    /// <summary>
    /// Updates the work progress
    /// </summary>
    /// <param name="progress">The progress.</param>
    private void UpdateWorkProgress(Progress progress)
    {
        WorkProgress = progress;
    }

    /// <summary>
    /// Cancels the token, then waits for the task through WaitAndHandleCancellation; both steps are
    /// skipped when no work was ever queued.
    /// </summary>
    public void CancelWork()
    {
        _cancellationTokenSource?.Cancel();
        _workTask?.WaitAndHandleCancellation();
    }

    #endregion
}
