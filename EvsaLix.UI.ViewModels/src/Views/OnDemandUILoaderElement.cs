/*
 * Base for on-demand loaders that carry enabled and visible state. Enable, Disable, Show and Hide
 * set the matching property and push the new value to a BehaviorSubject exposed as EnabledChange
 * or VisibleChange, so subscribers get the current value when they subscribe and each change after
 * it. Load is the visitor entry point subclasses implement, and Unload disposes the element.
 */
using System;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using EvsaLix.Extensions;

namespace EvsaLix.UI.Views;

/// <summary>
/// Base class for a class loading single UI elements.
/// </summary>
public abstract class OnDemandUILoaderElement : AsyncDisposableBase, IOnDemandUILoaderElement
{
    private readonly BehaviorSubject<bool> _enabledSubject;
    private readonly BehaviorSubject<bool> _visibleSubject;

    /// <summary>
    /// Initializes an instance of the <see cref="OnDemandUILoaderElement"/>.
    /// </summary>
    protected OnDemandUILoaderElement()
    {
        // Both subjects start at true, so a subscriber receives true at once, before any of the
        // methods is called.
        _enabledSubject = new BehaviorSubject<bool>(true).DisposeWith(this);
        EnabledChange = _enabledSubject;
        _visibleSubject = new BehaviorSubject<bool>(true).DisposeWith(this);
        VisibleChange = _visibleSubject;
    }

    /// <inheritdoc />
    public IObservable<bool> VisibleChange { get; }

    /// <inheritdoc />
    public IObservable<bool> EnabledChange { get; }

    /// <inheritdoc />
    public bool IsVisible { get; private set; }

    /// <inheritdoc />
    public bool IsEnabled { get; private set; }

    /// <inheritdoc />
    public virtual Task Disable()
    {
        IsEnabled = false;

        if (_visibleSubject.IsDisposed == false)
            _enabledSubject.OnNext(false);

        return Task.CompletedTask;
    }

    /// <inheritdoc />
    public virtual Task Enable()
    {
        IsEnabled = true;

        if (_visibleSubject.IsDisposed == false)
            _enabledSubject.OnNext(true);

        return Task.CompletedTask;
    }

    /// <inheritdoc />
    public virtual Task Hide()
    {
        IsVisible = false;

        // OnNext on a disposed BehaviorSubject throws, so after disposal the property still
        // changes but no notification is sent.
        if (_visibleSubject.IsDisposed == false)
            _visibleSubject.OnNext(false);

        return Task.CompletedTask;
    }

    /// <inheritdoc />
    public virtual Task Show()
    {
        IsVisible = true;

        if (_visibleSubject.IsDisposed == false)
            _visibleSubject.OnNext(true);

        return Task.CompletedTask;
    }

    /// <inheritdoc />
    public async Task Unload()
    {
        // Unload disposes the element through the base DisposeAsync, which makes it a final step
        // for this instance.
        await base.DisposeAsync().ConfigureAwait(false);
    }

    /// <inheritdoc />
    public abstract Task Load(IOnDemandUIBuilderVisitor visitor);
}
