/*
 * Wraps one content view model as a dockable workspace and holds the permission and state flags
 * that the docking UI binds to. The docking layer reports events through the IWorkspaceBridge
 * methods, which push them into subjects. Those subjects feed the public Closing, Closed and
 * docking-action observables, and a completed Floating or Docking action also flips IsFloating and
 * IsDocked. The constructor further wires an alert host, dispatchers for alert and lightbox
 * requests, and a snackbar queue fed by hub requests that are addressed to this workspace's name.
 * Bridge calls and snackbar requests that arrive after disposal are dropped or cancelled.
 */
using System;
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using EvsaLix.Extensions;
using EvsaLix.UI.Docking;
using EvsaLix.UI.Requests;
using EvsaLix.UI.Templating;
using EvsaLix.UI.UserInput;
using MaterialDesignThemes.Wpf;
using ReactiveUI;
using Observable = System.Reactive.Linq.Observable;

namespace EvsaLix.UI.ViewModels.Docking;

public sealed class WorkspaceViewModel<T> : LightboxHostViewModel, IWorkspace<T>, IWorkspaceBridge
    where T : class, IViewModel
{
    private readonly Subject<Unit> _closedObservable;
    /// <summary>
    /// Closing exposes this subject directly, so its subscribers run synchronously inside
    /// HandleCloseRequest.
    /// </summary>
    private readonly Subject<CancelEventArgs> _closingObservable;
    /// <summary>
    /// These synchronized wrappers deliver the subject's values to their subscribers on the
    /// Rx.Schedulers.Task scheduler, while the bridge methods call OnNext on the raw subjects.
    /// </summary>
    private readonly IObservable<DockingAction> _dockingActionCompletedObservable;
    private readonly Subject<DockingAction> _dockingActionCompletedSubject;
    private readonly IObservable<DockingAction> _dockingActionStartedObservable;
    private readonly Subject<DockingAction> _dockingActionStartedSubject;
    /// <summary>
    /// The queue is created on the first read of SnackbarMessageQueue.
    /// </summary>
    private readonly Lazy<SnackbarMessageQueue> _snackbarMessageQueue;
    private bool _allowClosing;
    private bool _allowDocking;
    private bool _allowDragging;
    private bool _allowFloating;
    private bool _allowHiding;
    private bool _allowSizing;
    private object _caption;
    private T _content;
    private string _description;
    private bool _focusContentOnActivating;
    private string _footer;
    private bool _isActive;
    private bool _isDocked;
    private bool _isEnabled;
    private bool _isFloating;
    private bool _isHidden;
    private bool _isMaximized;
    private bool _isOpen;
    private IDataTemplateProvider _uiTemplate;

    public WorkspaceViewModel(string name, T content)
        : base(name)
    {
        // Writing the field bypasses the IsOpen setter and its NotifyOfPropertyChange call.
        _isOpen = true;

        AllowDragging = true;
        AllowFloating = true;
        // Among the permissions set here, hiding is the only one that starts off.
        AllowHiding = false;
        FocusContentOnActivating = true;
        AllowClosing = true;
        AllowDocking = true;
        AllowSizing = true;
        IsEnabled = true;

        // A null content throws here, after base(name) and the defaults above have already run.
        Content = content ?? throw new ArgumentNullException(nameof(content));
        this.TryDisposeWith(Content);
        content.TrySetParent(this);

        _closingObservable = new Subject<CancelEventArgs>().DisposeWith(this);
        Closing = _closingObservable;

        _closedObservable = new Subject<Unit>().DisposeWith(this);
        Closed = _closedObservable;

        _dockingActionCompletedSubject = new Subject<DockingAction>().DisposeWith(this);
        // Because subscribers get values on the task scheduler, the flag updates below run outside
        // the bridge call that reported the action, not inside it.
        _dockingActionCompletedObservable = Subject.Synchronize(_dockingActionCompletedSubject, Rx.Schedulers.Task);

        _dockingActionStartedSubject = new Subject<DockingAction>().DisposeWith(this);
        _dockingActionStartedObservable = Subject.Synchronize(_dockingActionStartedSubject, Rx.Schedulers.Task);

        // A completed Floating action sets IsFloating and clears IsDocked. A completed Docking
        // action does the reverse, and Moving changes neither flag.
        _dockingActionCompletedObservable.Where(o => o == DockingAction.Floating)
            .Subscribe(
                _ =>
                {
                    IsFloating = true;
                    IsDocked = false;
                })
            .DisposeWith(this);

        _dockingActionCompletedObservable.Where(o => o == DockingAction.Docking)
            .Subscribe(
                _ =>
                {
                    IsFloating = false;
                    IsDocked = true;
                })
            .DisposeWith(this);

        AlertHost = new AlertHostViewModel(name).DisposeWith(this);

        var alertDispatcher = new UIRequestDispatcher<AlertRequest>(AlertHost);
        alertDispatcher.DisposeWith(this);

        // Lazy, so the queue exists only once a snackbar request is handled or
        // SnackbarMessageQueue is read.
        _snackbarMessageQueue = new(
            () => new SnackbarMessageQueue().DisposeWith(this));

        // Only requests whose Host equals this workspace's Name reach the handler; for example, a
        // request for host Output is ignored by a workspace named Log.
        UIRequestHub.Default.NotifyOf<SnackbarRequest>(
                HandleSnackbarNotification,
                request => request.Host == Name)
            .DisposeWith(this);

        var hostDispatcher = new UIRequestDispatcher<LightboxRequest>(this);
        hostDispatcher.DisposeWith(this);
    }

    public AlertHostViewModel AlertHost { get; }

    public SnackbarMessageQueue SnackbarMessageQueue => _snackbarMessageQueue.Value;

    public bool IsMaximized
    {
        get => _isMaximized;
        set => UpdateProperty(ref _isMaximized, value);
    }

    public bool FocusContentOnActivating
    {
        get => _focusContentOnActivating;
        set => UpdateProperty(ref _focusContentOnActivating, value);
    }

    public bool IsActive
    {
        get => _isActive;
        set => UpdateProperty(ref _isActive, value);
    }

    public bool IsHidden
    {
        get => _isHidden;
        set => UpdateProperty(ref _isHidden, value);
    }

    public bool AllowSizing
    {
        get => _allowSizing;
        set => UpdateProperty(ref _allowSizing, value);
    }

    public bool AllowClosing
    {
        get => _allowClosing;
        set => UpdateProperty(ref _allowClosing, value);
    }

    public bool AllowDocking
    {
        get => _allowDocking;
        set => UpdateProperty(ref _allowDocking, value);
    }

    public bool AllowDragging
    {
        get => _allowDragging;
        set => UpdateProperty(ref _allowDragging, value);
    }

    public bool AllowFloating
    {
        get => _allowFloating;
        set => UpdateProperty(ref _allowFloating, value);
    }

    public bool AllowHiding
    {
        get => _allowHiding;
        set => UpdateProperty(ref _allowHiding, value);
    }

    public object Caption
    {
        get => _caption;
        set => UpdateProperty(ref _caption, value);
    }

    public string Description
    {
        get => _description;
        set => UpdateProperty(ref _description, value);
    }

    public string Footer
    {
        get => _footer;
        set => UpdateProperty(ref _footer, value);
    }

    public bool IsOpen
    {
        get => _isOpen;
        set
        {
            // Setting the same value returns early, so no change notification fires.
            if (_isOpen == value)
            {
                return;
            }

            _isOpen = value;
            NotifyOfPropertyChange(nameof(IsOpen));
        }
    }

    public bool IsDocked
    {
        get => _isDocked;
        set => UpdateProperty(ref _isDocked, value);
    }

    public bool IsFloating
    {
        get => _isFloating;
        set => UpdateProperty(ref _isFloating, value);
    }

    public IObservable<Unit> Closed { get; }
    public T Content
    {
        get => _content;
        private set => UpdateProperty(ref _content, value);
    }
/// <summary>
/// This explicit implementation exposes the typed Content as an IViewModel to callers that use
/// IWorkspace.
/// </summary>
IViewModel IWorkspace.Content => Content;

    public IObservable<CancelEventArgs> Closing { get; }

    /// <summary>
    /// This only changes IsOpen; Closing and Closed are raised solely through the bridge methods.
    /// </summary>
    void IWorkspace.Close()
    {
        IsOpen = false;
    }

    public void Open()
    {
        IsOpen = true;
    }

    /// <summary>
    /// This sets only IsFloating. IsDocked keeps its value until a completed Floating action
    /// arrives.
    /// </summary>
    public void Float()
    {
        IsFloating = true;
    }

    /// <summary>
    /// This sets only IsDocked. IsFloating keeps its value until a completed Docking action
    /// arrives.
    /// </summary>
    public void Dock()
    {
        IsDocked = true;
    }

    /// <summary>
    /// Each read builds a new filtered sequence over the shared started-action stream. Values are
    /// mapped to Unit because the filter already fixes the action kind.
    /// </summary>
    public IObservable<Unit> Floating
    {
        get
        {
            return _dockingActionStartedObservable
                .Where(o => o == DockingAction.Floating)
                .Select(_ => Unit.Default);
        }
    }

    /// <summary>
    /// This fires after a Floating action completes, through the same task-scheduled stream that
    /// updates the flags.
    /// </summary>
    public IObservable<Unit> Floated
    {
        get
        {
            return _dockingActionCompletedObservable
                .Where(o => o == DockingAction.Floating)
                .Select(_ => Unit.Default);
        }
    }

    public IObservable<Unit> Docking
    {
        get
        {
            return _dockingActionStartedObservable
                .Where(o => o == DockingAction.Docking)
                .Select(_ => Unit.Default);
        }
    }

    public IObservable<Unit> Docked
    {
        get
        {
            return _dockingActionCompletedObservable
                .Where(o => o == DockingAction.Docking)
                .Select(_ => Unit.Default);
        }
    }

    /// <summary>
    /// Moving and Moved report drags that end in neither state, and they leave both flags
    /// unchanged.
    /// </summary>
    public IObservable<Unit> Moving
    {
        get
        {
            return _dockingActionStartedObservable
                .Where(o => o == DockingAction.Moving)
                .Select(_ => Unit.Default);
        }
    }

    public IObservable<Unit> Moved
    {
        get
        {
            return _dockingActionCompletedObservable
                .Where(o => o == DockingAction.Moving)
                .Select(_ => Unit.Default);
        }
    }

    public bool IsEnabled
    {
        get => _isEnabled;
        set => UpdateProperty(ref _isEnabled, value);
    }

    /// <summary>
    /// WhenAnyValue emits the current IsEnabled when subscribed, then each later change.
    /// </summary>
    public IObservable<bool> EnableChange => this.WhenAnyValue(x => x.IsEnabled);

    public IDataTemplateProvider UITemplate
    {
        get => _uiTemplate;
        set => UpdateProperty(ref _uiTemplate, value);
    }

    /// <summary>
    /// Subscribers receive the caller's CancelEventArgs synchronously, so a Cancel they set is
    /// visible to the caller once OnNext returns.
    /// </summary>
    void IWorkspaceBridge.HandleCloseRequest(CancelEventArgs args)
    {
        // The subjects were passed to DisposeWith(this), so events after disposal are dropped
        // instead of being pushed into them.
        if (IsDisposed)
        {
            return;
        }

        _closingObservable.OnNext(args);
    }

    void IWorkspaceBridge.HandleClosed()
    {
        if (IsDisposed)
        {
            return;
        }

        _closedObservable.OnNext(Unit.Default);
    }

    void IWorkspaceBridge.HandleDockingActionStarting(DockingAction dockingAction)
    {
        if (IsDisposed)
        {
            return;
        }

        // This feeds Floating, Docking and Moving, whose subscribers receive the action on the
        // task scheduler.
        _dockingActionStartedSubject.OnNext(dockingAction);
    }

    void IWorkspaceBridge.HandleDockingActionCompleted(DockingAction dockingAction)
    {
        if (IsDisposed)
        {
            return;
        }

        // This feeds Floated, Docked, Moved and the constructor's flag updates.
        _dockingActionCompletedSubject.OnNext(dockingAction);
    }

    void IWorkspaceBridge.HandleDragging(Point dragPoint)
    {
    }

    private void HandleSnackbarNotification(SnackbarRequest request)
    {
        if (IsDisposed)
        {
            // A request that reaches a disposed workspace is cancelled, whereas a request with no
            // message below is simply ignored.
            request.Cancel();

            return;
        }

        var message = request.SnackbarMessage;

        if (message is null)
        {
            return;
        }

        // With ActionContent set, the message is queued together with that content and its action;
        // otherwise only the text is queued. Either branch creates the lazy queue on first use.
        if (request.SnackbarMessage.ActionContent is not null)
        {
            SnackbarMessageQueue.Enqueue(message.Message, message.ActionContent, message.Action);
        }
        else
        {
            SnackbarMessageQueue.Enqueue(message.Message);
        }
    }
}
