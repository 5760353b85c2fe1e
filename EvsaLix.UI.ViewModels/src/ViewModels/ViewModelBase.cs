namespace EvsaLix.UI.ViewModels;

using System.Collections;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reactive.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using FluentValidation;
using FluentValidation.Internal;
using FluentValidation.Results;
using ReactiveUI;

using EvsaLix.Diagnostics;
using EvsaLix.Extensions;
using EvsaLix.UI.UserInput;

/// <summary>
/// This is the base class for all strongly-typed user
///     interactions within this app.  It provides numerous
///     categories of behavior:
/// 
/// Support for IDataErrorInfo and INotifyDataErrorInfo
/// Support for IDisposable through IDisposableAsync
/// Support for parent-child relationships for message
///     bussing
/// Support for validation through FluentValidation
/// Support for property notification coercion
/// Support for property update chaining for cascading
///     updates, such as updating HasErrors from 
///     data updates.
/// </summary>
public class ViewModelBase
    : ReactiveObject
      , IViewModel
      , IDataErrorInfo
      , INotifyDataErrorInfo
      , INotifyAsyncDisposed
      , ICompositeAsyncDisposable
      , IActivatable
      , IParentableViewModel
      , INotifyDisposed
{
    /// <summary>
    /// Owns every disposable registered through AddDisposable and raises the Disposed event that
    /// WhenDisposed handles, so a screen's resources live exactly as long as this instance.
    /// </summary>
    private readonly AsyncDisposableBase _asyncDisposableBase
        = new();

    // Coercion support for properties, a way to ensure
    //  state remains valid.  This is set up object
    //  construction and is used whenever a property
    //  setter is invoked.
    private readonly Dictionary<string, List<Delegate>> _coercionExpressions
        = new();

    // Storage for errors associated with properties described via
    //  INotifyDataErrorInfo.  The concurrent dictionary allows for
    //  non-UI thread validation results, and the List is there so
    //  that multiple errors can be simultaneously supported on a
    //  property.  This is somewhat controversial from a UX perspective,
    //  however has been found to be useful in practice so permits it.
    private readonly ConcurrentDictionary<string, List<string>> _errors
        = new();

    /// <summary>
    /// Serializes full revalidation so that two Validate calls, one of them from ValidateAsync on a
    /// pool thread, cannot interleave their clear and refill of the error store.
    /// </summary>
    private readonly object _internalGate = new();

    // Tracks which properties should also have OnPropertyChange invoked when 
    //  a given key is invoked to handle validation and coercion.  Key:
    //  Source, Value: List<Targets>
    private readonly Dictionary<string, List<string>> _notificationPairs = new();

    // Storage for validators used on this view model.  In theory, a given
    //  viewmodel could use more than one validator.
    private readonly List<IValidator> _validators = new();

    private HelpContext _helpContext;
    private bool _isMinimized;
    private IAppLogger? _logger;
    private IUserInputProvider? _userInputProvider;
    /// <summary>
    /// The activator is created lazily and the dispose handler is hooked here, so every subclass
    /// gets teardown without having to call anything itself.
    /// </summary>
    public ViewModelBase()
    {
        _activator = new(() => new());
        _asyncDisposableBase.Disposed += WhenDisposed;
    }

    /// <summary>
    ///     Used to determine how to deliver
    ///     errors from one end of the user
    ///     interaction hierarchy to another
    ///     when looking for the helper
    ///     dependency property.  If a subclass
    ///     doesn't provide an alternative, the
    ///     parent is consulted.  Otherwise of this
    ///     is reached before an override then the
    ///     result will be an exception.
    /// </summary>
    public static IUserInputProvider? DefaultUserInputProvider { get; set; }

    /// <summary>
    /// A child always defers to its parent, so the whole tree shares the top-most provider. Only
    /// the root uses its own value and then the static default, and a value set on a child is
    /// ignored while it has a parent.
    /// </summary>
    protected IUserInputProvider? UserInputProvider
    {
        get
        {
            return ParentViewModel is ViewModelBase pm ?
                pm.UserInputProvider :
                _userInputProvider ?? DefaultUserInputProvider;
        }
        private set => _userInputProvider = value;
    }

    /// <summary>
    /// Null whenever no provider is found anywhere up the tree, so callers must handle a missing
    /// launcher.
    /// </summary>
    protected ILightboxLauncher? LightboxLauncher
    {
        get { return UserInputProvider?.MainDialogHost.LightboxLauncher; }
    }

    /// <summary>
    /// Emits the name of the property that has changed
    /// its error state.
    /// </summary>
    public IObservable<string> PropertyErrorChange
    {
        // Each access builds a new cold observable that attaches to ErrorsChanged on subscribe and
        // detaches on dispose, so subscriptions should be disposed with the screen.
        get
        {
            return
                Observable.FromEventPattern<DataErrorsChangedEventArgs>(
                        h => ErrorsChanged += h,
                        h => ErrorsChanged -= h)
                    .Select(args => args.EventArgs.PropertyName);
        }
    }

    /// <summary>
    /// Samples HasErrors when the event fires rather than carrying it in the event, so the value
    /// reflects the whole error store at that moment, not only the property that changed.
    /// </summary>
    public IObservable<bool> HasErrorsChange
    {
        get
        {
            return
                Observable.FromEventPattern<DataErrorsChangedEventArgs>(
                        h => ErrorsChanged += h,
                        h => ErrorsChanged -= h)
                    .Select(_ => HasErrors);
        }
    }

    /// <summary>
    /// Explicit interface bridge that maps the synchronous dispose notification onto a private
    /// event, separate from the async Disposed event below.
    /// </summary>
    event EventHandler? INotifyDisposed.Disposed
    {
        add => SynchronouslyDisposed += value;
        remove => SynchronouslyDisposed -= value;
    }

    /// <summary>
    /// The viewmodel which has this one as a child.
    /// This can be set by framework code.
    /// </summary>
    public IViewModel ParentViewModel { get; set; }

    public DispatcherInvoker UserInterfaceTask
        => EvsaLix.Extensions.UserInterfaceTask.OnMain;


    /// <summary>
    /// Provides bread crumbs for user help specific to the
    /// context of the viewmodel.
    /// </summary>
    public HelpContext HelpContext
    {
        get => _helpContext;
        set => UpdateProperty(
            ref _helpContext,
            value,
            PropertyUpdateOption.UpdateOnly);
    }

    /// <summary>
    /// Provides an optional opportunity to log from
    /// deep within the tree.  This can be set during
    /// framework initialization of viewmodel API.
    /// </summary>
    public IAppLogger Logger
    {
        get
        {
            // Never returns null: the instance logger wins, then the static default, then the
            // empty logger, so callers can log without a null check.
            return _logger ?? DefaultAppLogger  ?? EmptyAppLogger.Default;
        }
        private set => _logger = value;
    }

    /// <summary>
    /// Signals to views that the user interface
    /// is to display in a minimal state, owned
    /// by the viewmodel.
    /// </summary>
    public bool IsMinimized
    {
        get => _isMinimized;
        set => UpdateProperty(ref _isMinimized, value);
    }

    #region IDataErrorInfo members
    /// <summary>
    /// Reports only the first error for the column, because IDataErrorInfo can carry just one
    /// string. Returns null when the column has no errors.
    /// </summary>
    string IDataErrorInfo.this[string columnName]
    {
        get
        {
            var errors = GetErrors(columnName);
            return errors?.FirstOrDefault();
        }
    }

    string IDataErrorInfo.Error => null;

    #endregion
    #region INotifyDataErrorInfo members
    
    public event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;

    /// <summary>
    /// Keys are copied before scanning because the store can change from another thread during
    /// validation. An entry whose list is empty does not count as an error.
    /// </summary>
    public bool HasErrors
    {
        get
        {
            return _errors.Keys.ToList().Any(
                k => _errors.TryGetValue(k, out var errors) && errors != null && errors.Count > 0);
        }
    }

    IEnumerable INotifyDataErrorInfo.GetErrors(string propertyName)
        => GetErrors(propertyName);
    #endregion
    /// <summary>
    /// Routes through the virtual overload so subclasses can add async cleanup, then suppresses
    /// finalization because the resources are already released.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        await DisposeAsync(true).ConfigureAwait(false);
        GC.SuppressFinalize(this);
    }

    public ValueTask AddDisposable(IAsyncDisposable disposable)
        => _asyncDisposableBase.AddDisposable(disposable);

    public bool IsDisposed => _asyncDisposableBase.IsDisposed;
    

    public event AsyncEventHandler? Disposed
    {
        add => AsynchronouslyDisposed += value;
        remove => AsynchronouslyDisposed -= value;
    }

    private event EventHandler? SynchronouslyDisposed;

    private event AsyncEventHandler? AsynchronouslyDisposed;

    /// <summary>
    /// Returns early on a second call so that a sync dispose after an async one does nothing.
    /// </summary>
    void IDisposable.Dispose()
    {
        if (_asyncDisposableBase.IsDisposed)
        {
            return;
        }
        ((IDisposable)_asyncDisposableBase).Dispose();
        GC.SuppressFinalize(this);
    }

    public void AddDisposable(IDisposable disposable)
        => _asyncDisposableBase.AddDisposable(disposable);
    
    /// <returns>
    ///     The activator that is used to track and handle the entire
    ///     activation / deactivation lifecycle for this instance.
    /// </returns>
    /// <remarks>
    ///     Concrete types that compose other <see cref="IActivatable" />
    ///     instances via <see cref="ReactiveObject.WhenActivated" />
    ///     can simply compose the disposables from the tracking blocks with
    ///     the corresponding disposables from them, which will
    ///     be automatically disposed when this instance or any parent
    ///     gets deactivated.  Alternatively, the tracking disposables
    ///     can be bound directly to the lifetime of a control, for
    ///     example via the <see cref="ControlExtensions.DisposeWith" />
    ///     extension method.
    ///     This is not the same as <see cref="IDisposable" />, which in
    ///     in this use case, would only be performed when the number of tracking
    ///     blocks went from 1 to 0 when leaving a tree, and would need a corresponding
    ///     number of entering the tree to reset it.  This was a
    ///     deliberate decision because it is easy, even when reacting to
    ///     activation lifecycle, to wire up resources during activation,
    ///     invoke the disposable tracker parameter passed in, and forget
    ///     to take into account lifetimes that you need to react to
    ///     in daily use when building up a user interface.
    /// </remarks>
    public ComponentActivator Activator => _activator.Value;

    private readonly Lazy<ComponentActivator> _activator;
    /// <summary>
    /// Async void because it is an event handler. HandleAsync lets the raiser await this work.
    /// Order matters: activator teardown runs first, then sync listeners, then async listeners,
    /// which are awaited before completing. The activator is disposed only if it was ever created,
    /// so a disposed screen that was never activated does not create one.
    /// </summary>
    private async void WhenDisposed(object? sender, AsyncEventArgs e)
    {
        await e.HandleAsync(
                async () =>
                {
                    if(_activator.IsValueCreated)
                    {
                        await _activator.Value.DisposeAsync().ConfigureAwait(false);
                    }
                    SynchronouslyDisposed?.Invoke(this, e);

                    var args = new AsyncEventArgs();
                    AsynchronouslyDisposed?.Invoke(this, args);
                    await args.WaitForHandlers().ConfigureAwait(false);
                })
            .ConfigureAwait(false);
    }

    /// <summary>
    /// A null name maps to the empty key. An empty result is returned instead of null, so bindings
    /// always receive an enumerable.
    /// </summary>
    public IEnumerable<string> GetErrors(string propertyName)
    {
        _errors.TryGetValue(propertyName ?? string.Empty, out var errors);
        if (errors != null && errors.Count > 0)
        {
            return errors;
        }
        return Enumerable.Empty<string>();
    }

    public void SetUserInputProvider(IUserInputProvider userInputProvider)
    {
        this.UserInputProvider = userInputProvider;
        NotifyOfPropertyChange(nameof(UserInputProvider));
    }

    public void SetLogger(IAppLogger logger)
    {
        this.Logger = logger;
    }

    /// <summary>
    /// Runs every validator over the whole object and rebuilds the store from scratch.
    /// ErrorsChanged is raised only for properties that gained a new message or lost all errors,
    /// and it is raised outside the lock so handlers cannot deadlock against the gate. Worked
    /// example: old {Name:[a]}, new {Age:[b]} notifies Age (new) and Name (cleared).
    /// </summary>
    public void Validate()
    {
        var results = _validators.Select(validator => validator.Validate(new ValidationContext<ViewModelBase>(this)))
            .ToList();

        List<string> propertiesToNotify = new List<string>();
        lock(_internalGate)
        {
            // Snapshot taken before Clear. Without it, there would be nothing to compare against
            // to tell which properties changed.
            var oldErrors = _errors.ToDictionary(k => k.Key, e => e.Value.ToList());
            _errors.Clear();
            foreach (var result in results)
            {
                if (result.IsValid)
                {
                    continue;
                }
                foreach (var error in result.Errors)
                {
                    var property = error.PropertyName;
                    var message = error.ErrorMessage;
                    var propertyErrors =
                        _errors.GetOrAdd(property, _ => (new List<string>()));
                    propertyErrors.Add(message);
                
                    // Check to see if we need to initiate an "error changed" message.
                    if(!oldErrors.ContainsKey(property))
                    {
                        propertiesToNotify.Add(property);
                    }
                    else if(!oldErrors[property].Contains(message))
                    {
                        propertiesToNotify.Add(property);
                    }
                }
            }

            // Add in any properties that previously had errors but no longer
            //  do.
            propertiesToNotify.AddRange(oldErrors.Keys.Except(_errors.Keys));
        }

        propertiesToNotify.Distinct().ForEach(RaiseErrorsChanged);
    }

    /// <summary>
    /// Moves validator work off the calling thread. ErrorsChanged is then raised on a pool thread,
    /// so UI handlers must marshal back to the UI thread themselves.
    /// </summary>
    public async Task ValidateAsync()
    {
        await Task.Run(() => Validate()).ConfigureAwait(false);
    }

    /// <summary>
    /// Validates just one property, using the caller's member name by default. A blank name does
    /// nothing.
    /// </summary>
    public void ValidateProperty(
        [CallerMemberName] string? propertyName = null)
    {
        if (string.IsNullOrWhiteSpace(propertyName))
        {
            return;
        }

        // The member selector restricts the validators to rules for this property name only.
        var results =
            _validators.Select(validator =>
                    validator.Validate(new ValidationContext<ViewModelBase>(
                        this,
                        new PropertyChain(),
                        new MemberNameValidatorSelector(new[] { propertyName }))))
                .ToList();

        var haveErrorsChanged = false;
        // The old entry is removed before validating, so between here and the add below the
        // property briefly reads as error-free.
        if (!_errors.TryRemove(propertyName, out var oldErrors))
        {
            oldErrors = null;
        }

        var newErrors = new List<string>();
        foreach (var result in results)
        {
            if (result.IsValid)
            {
                continue;
            }
            // Prefix match without regard to case keeps nested failures such as "Address.City"
            // under "Address".
            foreach (var error in result.Errors.Where(e => e.PropertyName.CaseInsensitiveStartsWith(propertyName)))
            {
                var message = error.ErrorMessage;
                newErrors.Add(message);
                
                // Check to see if we need to initiate an "error changed" message.
                if (oldErrors != null)
                {
                    if (!oldErrors.Contains(message))
                    { 
                        haveErrorsChanged = true;
                    }
                }
            }
        }

        if (oldErrors != null)
        {
            // The removal check picks up messages that disappeared. The earlier loop covered only
            // added ones, and together they cover any difference.
            haveErrorsChanged = haveErrorsChanged || oldErrors.Except(newErrors).Any();
        }
        else if (newErrors.Count > 0)
        {
            haveErrorsChanged = true;
        }

        if (newErrors.Count > 0)
        {
            _errors.TryAdd(propertyName, newErrors);
        }
        else
        {
            _errors.TryRemove(propertyName, out _);
        }

        if (haveErrorsChanged)
        {
            RaiseErrorsChanged(propertyName);
        }
    }

    /// <summary>
    /// Used to keep property values within an acceptable
    /// range.  For example, sometimes users enter invalid
    /// data that can be corrected after the property
    /// setter is invoked, like trimming leading and trailing
    /// whitespace or lower-casing.
    /// </summary>
    /// <param name="propertyName">
    /// The name of the property that the <paramref name="coercer"/> should
    /// be associated with.
    /// </param>
    /// <param name="coercer">
    /// The expression used to transform the property value
    /// when it is set.
    /// </param>
    /// <remarks>
    /// Care must be taken to ensure that the coercer
    /// doesn't cause loops to happen where "A coerces B,
    /// B coerces A".
    /// </remarks>
    protected internal void AddCoercer<T>(
        string propertyName,
        Func<T, T> coercer)
    {
        // Coercers run in the order they were registered, each one taking the previous one's
        // output.
        var coercionExpressions = _coercionExpressions.GetOrAddValue(
            propertyName, () => new List<Delegate>());

        coercionExpressions.Add(coercer);

        // Because the coercion expression will never be
        //  invoked until after a property update was attempted,
        //  take the current value of the property and run it
        //  through the coercer to establish a valid initial
        //  state for it to start from.  
        var propertyInfo = this.GetType().GetProperty(propertyName);
        if (propertyInfo != null)
        {
            // The cast throws if the property's type is not T. A null current value reaches the
            // coercer as default.
            var currentValue = (T) propertyInfo.GetValue(this);
            var newValue = coercer(currentValue);
            propertyInfo.SetValue(this, newValue);
        }
    }

    /// <summary>
    /// Provides a linkage between a source property and
    /// a target property, such that when the <paramref name="sourceProperty"/>
    /// is modified via <see cref="UpdateProperty{T}(ref T, T, string)"/>,
    /// then the<paramref name="targetProperty"/> will also be 
    /// triggered.  This can be useful, for example, specifying
    /// that the updating of values affecting validity should also
    /// trigger an update for HasErrors.
    /// </summary>
    /// <param name="sourceProperty"></param>
    /// <param name="targetProperty"></param>
    protected internal void AddPropertyUpdateNotificationPair(
        string sourceProperty,
        string targetProperty)
    {
        // Duplicate targets are skipped so each one is raised only once.
        var associatingPairs = _notificationPairs.GetOrAddValue(
            sourceProperty, ()=> new List<string>());

        if (!associatingPairs.Contains(targetProperty))
        {
            associatingPairs.Add(targetProperty);
        }
    }

    /// <summary>
    /// Associates a FluentValidation validator with this instance,
    /// which can then be invoked as necessary.
    /// </summary>
    /// <param name="validator"></param>
    protected internal void AddValidator(IValidator validator)
    {
        if (validator == null) { throw new ArgumentNullException(nameof(validator)); }
            
        // Rejects a validator written for another type, because Validate passes a
        // ValidationContext of ViewModelBase that wraps this instance.
        if (!validator.CanValidateInstancesOfType(this.GetType()))
        {
            throw new ArgumentException("The validator is not usable with this type.");
        }

        if (!_validators.Contains(validator))
        {
            _validators.Add(validator);
        }
    }
    /// <summary>
    /// Throws when called outside a member with no explicit name. With no coercers registered, the
    /// value is returned unchanged.
    /// </summary>
    protected T GetCoercedValue<T>(
        T value,
        [CallerMemberName] string? propertyName = null)
    {
        if (propertyName is null) { throw new ArgumentNullException(nameof(propertyName)); }
        if (_coercionExpressions.TryGetValue(propertyName, out var coercionExpressions))
        {
            // Pipe the value through the coercion chain.
            var result = value;
            foreach (var coercer in coercionExpressions)
            {
                // WARNING: Hacky cast...
                result = (T) coercer.DynamicInvoke(result);
            }

            return result;
        }

        return value;
    }

    [NotifyPropertyChangedInvocator]
    public void NotifyOfPropertyChange(
        [CallerMemberName] string? propertyName = null)
    {
        this.RaisePropertyChanged(propertyName);
        NotifyAllPairs(propertyName);
    }

    [NotifyPropertyChangedInvocator]
    protected void UpdateProperty<T>(
        ref T backingProperty,
        T value,
        [CallerMemberName] string? propertyName = null)
    {
        UpdateProperty<T>(
            ref backingProperty,
            value,
            PropertyUpdateOption.ValidateAndCoerce,
            propertyName);
    }

    /// <summary>
    /// Raises every property reachable through notification pairs, transitively, and skips the
    /// source, which was already raised. Example: pairs A→B and B→C with A changed raise B and C.
    /// </summary>
    private void NotifyAllPairs(string propertyName)
    {
        var associatingProperties = new List<string>();
        FlattenPairs(associatingProperties, propertyName);
        foreach (var associatingProperty in associatingProperties)
        {
            if (associatingProperty == propertyName)
            {
                continue;
            }
            this.RaisePropertyChanged(associatingProperty);
        }
    }

    /// <summary>
    /// Depth-first walk. The visited list stops cycles such as A→B→A from recursing forever.
    /// </summary>
    private void FlattenPairs(
        List<string> properties,
        string propertyName)
    {
        if (!properties.Contains(propertyName))
        {
            properties.Add(propertyName);
        }
        
        if (_notificationPairs.TryGetValue(
                propertyName,
                out var associatingProperties))
        {
            foreach (var prop in associatingProperties)
            {
                if (properties.Contains(prop))
                {
                    continue;
                }
                FlattenPairs(properties, prop);
            }
        }
    }

    /// <summary>
    /// Coercion happens before the equality check, so a value that coerces to the current one
    /// raises no change. The pair notifications and validation run even when the value did not
    /// change.
    /// </summary>
    protected T UpdateProperty<T>(
        ref T backingProperty,
        T value,
        PropertyUpdateOption updateOption,
        [CallerMemberName] string? propertyName = null)
    {
        if (updateOption == PropertyUpdateOption.Coerce ||
            updateOption == PropertyUpdateOption.ValidateAndCoerce)
        {
            value = GetCoercedValue(value, propertyName);
        }
        var result = this.RaiseAndSetIfChanged(ref backingProperty, value, propertyName);

        NotifyAllPairs(propertyName);
        
        if (updateOption == PropertyUpdateOption.Validate ||
            updateOption == PropertyUpdateOption.ValidateAndCoerce)
        {
            ValidateProperty(propertyName);
        }

        return result;
    }

    private void RaiseErrorsChanged(string property)
    {
        // To make this a little more thread-safe, grab the event handler from the 
        // class property as late as possible, since events can get unsubscribed
        // and subscribed to.
        ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(property));
    }

    /// <summary>
    /// With a false argument nothing is released, because managed resources must not be touched
    /// from a finalizer path.
    /// </summary>
    protected virtual ValueTask DisposeAsync(bool disposing)
    {
        if (!disposing)
        {
            return default;
        }
        return _asyncDisposableBase.DisposeAsync();
    }

    public static IAppLogger? DefaultAppLogger { get; set; } = new EmptyAppLogger();
}
