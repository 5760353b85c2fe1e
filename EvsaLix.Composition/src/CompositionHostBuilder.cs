/*
 * Builds a composition host by collecting callbacks and replaying them inside a
 * Microsoft.Extensions.Hosting HostBuilder. Configure callbacks are applied to both host and app
 * configuration, between the JSON settings and the command line. ConfigureServices callbacks run
 * after the base services. Compose callbacks run last, against the CompositionGraph, which is both
 * the SimpleInjector container behind the service collection and a singleton registered in it.
 * Build wraps the HostBuilder and graph in a CompositionHost and brackets the work with
 * event-source begin and end events; the callback lists are read when the HostBuilder runs its
 * callbacks, not when Build returns.
 */
using EvsaLix.Configuration;
using EvsaLix.Extensions;
using Serilog;
using Serilog.Events;
using Serilog.Extensions.Logging;
using SimpleInjector;
using SimpleInjector.Integration.ServiceCollection;
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using static Serilog.Log;

namespace EvsaLix.Composition
{
    public sealed class CompositionHostBuilder : ICompositionHostBuilder
    {
        /// <summary>
        /// Directory and simple name of the assembly that defines CompositionGraph; Build looks for
        /// the JSON settings files in that directory, using that name as the file prefix.
        /// </summary>
        private static readonly System.IO.DirectoryPath CompositionRunningDirectory =
                        typeof(CompositionGraph).Assembly.GetRunningDirectory();
        private static readonly string CompositionAssemblyName = typeof(CompositionGraph).Assembly.GetName().Name;

        /// <summary>
        /// Names the graph and tags the event-source begin and end events; it is a fresh GUID
        /// string when no name is passed.
        /// </summary>
        private readonly string _name;
        /// <summary>
        /// Callbacks queued by Compose, Configure and ConfigureServices; Build replays each list in
        /// the order the callbacks were added.
        /// </summary>
        private readonly List<Action<CompositionGraph, IConfiguration>> _composers = new List<Action<CompositionGraph, IConfiguration>>();
        private readonly List<Action<IConfigurationBuilder>> _configurationConfigurers = new List<Action<IConfigurationBuilder>>();
        private readonly List<Action<HostBuilderContext, IServiceCollection>> _serviceConfigurers = new List<Action<HostBuilderContext, IServiceCollection>>();

        /// <summary>
        /// Shared bag that extension methods use to keep per-builder state, such as the
        /// start-progress object.
        /// </summary>
        public IDictionary<object, object> Properties { get; } = new Dictionary<object, object>();

        public CompositionHostBuilder(string name = null) => _name = name ?? Guid.NewGuid().ToString();

        public ICompositionHost Build()
        {
            CompositionEventSource.Log.CompositionHostBuildBegin(_name);

            var graph = new CompositionGraph(_name);
            string[] commandLineArgs = Environment.GetCommandLineArgs();

            // The configuration and service lambdas below are deferred: HostBuilder runs them when
            // it is itself built, not during this method.
            var hostBuilder = new HostBuilder()
                .ConfigureHostConfiguration(b =>
                                            {
                                                // Sources are layered with settings files first,
                                                // then caller sources, then the command line, so
                                                // later sources override the same keys set by
                                                // earlier ones.
                                                b.LoadJsonSettings(CompositionRunningDirectory, CompositionAssemblyName, false, false);
                                                _configurationConfigurers.ForEach(c => c(b));
                                                b.AddCommandLine(commandLineArgs);
                                            })
                .ConfigureAppConfiguration(b =>
                                           {
                                               b.LoadJsonSettings(CompositionRunningDirectory, CompositionAssemblyName, false, false);
                                               _configurationConfigurers.ForEach(c => c(b));
                                               b.AddCommandLine(commandLineArgs);
                                           })
                .UseSerilog(dispose: true)
                .ConfigureServices((context, services) =>
                    {
                        //
                        // configure base services
                        //
                        services.AddOptions();
                        // The graph serves as the SimpleInjector container behind the service
                        // collection, and the adapter hosted service is added through it.
                        services.AddSimpleInjector(graph, options => { options.AddHostedService<BackgroundRunnerHostedServiceAdapter>(); });
                        services.AddSingleton(graph);
                        services.AddSingleton<IHost, QuietHost>();
                        _serviceConfigurers?.ForEach(c => c(context, services));

                        //
                        // configure composition
                        //
                        graph.RegisterInstance(graph);
                        graph.RegisterInstance(typeof(IServiceProvider), graph);
                        // Registers these collections with no assemblies to scan, so they can be
                        // resolved even when nothing is appended to them.
                        graph.Collection.Register(typeof(IBackgroundRunner), Array.Empty<Assembly>());
                        graph.Collection.Register(typeof(IPersistent), Array.Empty<Assembly>());
                        graph.Collection.Register(typeof(IAsyncPersistent), Array.Empty<Assembly>());
                        graph.RegisterSingleton<IProcessExecutor, ProcessExecutor>();
                        graph.RegisterSingleton<IFenreriaRegistryAccessor, FenreriaRegistryAccessor>();
                        graph.RegisterSingleton<ITimerFactory, BackgroundTimerFactory>();


                        graph.UseSerilog(context.Configuration);
                        // Composers run last, after the base registrations and Serilog, in the
                        // order they were added, and each sees the final app configuration.
                        _composers.ForEach(c => c.Invoke(graph, context.Configuration));
                    });

            var host = new CompositionHost(hostBuilder, graph);

            CompositionEventSource.Log.CompositionHostBuildEnd(_name);

            return host;
        }

        public ICompositionHostBuilder Compose(Action<CompositionGraph, IConfiguration> compose)
        {
            // A null callback is rejected here, rather than failing later when Build's service
            // lambda runs.
            if (compose == null)
                throw new ArgumentNullException(nameof(compose));

            _composers.Add(compose);
            return this;
        }

        public ICompositionHostBuilder Configure(Action<IConfigurationBuilder> configure)
        {
            if (configure == null)
                throw new ArgumentNullException(nameof(configure));

            _configurationConfigurers.Add(configure);
            return this;
        }

        internal ICompositionHostBuilder ConfigureServices(Action<HostBuilderContext, IServiceCollection> configure)
        {
            if (configure == null)
                throw new ArgumentNullException(nameof(configure));

            _serviceConfigurers.Add(configure);
            return this;
        }
    }
}
