/*
 * A SimpleInjector container that carries a name, a property bag and a set of disposables released
 * with it. It obtains a plugin host and an assembly finder lazily. Work that needs both objects is
 * queued by AccessPluginHost until CompleteRegistrations runs. That call forces both lazies, which
 * registers the objects as instances, then runs and clears the queue. From then on,
 * AccessPluginHost runs each action immediately.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using EvsaLix.Configuration;
using EvsaLix.Extensions;
using SimpleInjector;
using SimpleInjector.Lifestyles;

namespace EvsaLix.Composition;

public sealed class CompositionGraph : Container, ICompositeDisposable
{
    private readonly Lazy<IAssemblyFinder>                            _assemblyFinder;
    private readonly System.Reactive.Disposables.CompositeDisposable  _disposables;
    private readonly List<Action>                                     _deferredActions = [];
    private readonly Lazy<IPluginHost>                                _pluginHost;
    /// <summary>
    /// 0 until CompleteRegistrations first runs, then 1; it is only read and written through
    /// Interlocked.
    /// </summary>
    private          int                                              _deferComplete;

    public CompositionGraph(
        string     name,
        PluginHost pluginHost
    ) : this( name )
    {
        this.UsePluginHost( pluginHost );
    }

    public CompositionGraph(
        string name
    )
    {
        if( string.IsNullOrWhiteSpace( name ) )
        {
            throw new ArgumentException( "Value cannot be null or whitespace.", nameof( name ) );
        }
            
        // The disposables collection is created before anything can call AddDisposable.
        _disposables = [];
        Name       = name;
        Properties = new Dictionary<object, object>();

        // Concrete types are not resolved implicitly, so every type the graph hands out must be
        // registered explicitly; scoped registrations use async scopes.
        Options.EnableAutoVerification       = false;
        Options.ResolveUnregisteredConcreteTypes = false;
        Options.DefaultScopedLifestyle           = new AsyncScopedLifestyle();

        // Runs on the first access to Value. It adds the host to the disposables, so the host is
        // disposed with the graph. It registers the host as IPluginHost, and also as PluginHost
        // when it is that concrete type.
        _pluginHost = new Lazy<IPluginHost>(
            () =>
            {
                var pluginHostObj = this.GetPluginHost( name );

                AddDisposable( pluginHostObj );

                RegisterInstance( pluginHostObj );

                if( pluginHostObj is PluginHost concreteHost )
                {
                    RegisterInstance( concreteHost );
                }

                return pluginHostObj;
            }
        );

        _assemblyFinder = new Lazy<IAssemblyFinder>(
            () =>
            {
                var finder = this.GetAssemblyFinder();

                RegisterInstance( finder );

                return finder;
            }
        );
    }

    public string Name { get; }
    public IDictionary<object, object> Properties { get; }

    public void AddDisposable( IDisposable disposable )
    {
        _disposables.Add( disposable );
    }
        
    /// <summary>
    /// Owned disposables are released before the container itself is disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if( disposing )
        {
            _disposables.Dispose();
        }
            
        base.Dispose( disposing );
    }

    internal void CompleteRegistrations()
    {
        // Exchange sets the flag and returns its previous value, so only the first call proceeds
        // and any later call returns at once.
        if( Interlocked.Exchange( ref _deferComplete, 1 ) != 0 )
        {
            return;
        }

        // Reading Value runs each lazy factory, which performs its registration before any queued
        // action sees the objects.
        if( _pluginHost.Value == null ) throw new InvalidOperationException( $"The plugin host is not available" );

        if( _assemblyFinder.Value == null ) throw new InvalidOperationException( $"The assembly finder is not available" );

        _deferredActions.ForEach( a => a() );
        _deferredActions.Clear();
    }

    public void AccessPluginHost( Action<IAssemblyFinder, IPluginHost> action )
    {
        // CompareExchange with 1 and 1 never changes the flag and works as an atomic read: a
        // result other than 1 means completion has not happened yet, so the action is queued.
        if( Interlocked.CompareExchange( ref _deferComplete, 1, 1) != 1 )
        {
            _deferredActions.Add( () => action( _assemblyFinder.Value, _pluginHost.Value ) );
        }
        else
        {
            action( _assemblyFinder.Value, _pluginHost.Value );
        }
    }
}
