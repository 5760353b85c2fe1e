using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EvsaLix.Diagnostics;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using Serilog;
using Serilog.Core;
using SimpleInjector;

namespace EvsaLix.Composition
{
    /// <summary>
    /// Registrations that builder extensions and composition sources make on a graph.
    /// </summary>
    public static class CompositionGraphExtensions
    {
        private const string SerilogKey = "Serilog";
        private const string OptionsKey = "Options";

        /// <summary>
        /// Background runners are singletons, so the runner that is stopped is the one that was
        /// started.
        /// </summary>
        public static CompositionGraph RegisterBackgroundRunner<T>(this CompositionGraph graph) where T : class, IBackgroundRunner
        {
            graph.Collection.Append<IBackgroundRunner, T>(Lifestyle.Singleton);
            return graph;
        }

        public static CompositionGraph RegisterCompositionSource<T>(this CompositionGraph graph, IConfiguration configuration) where T : class, ICompositionSource, new()
        {
            return graph.RegisterCompositionSource(new T(), configuration);
        }

        /// <summary>
        /// Registers each source the assembly names with a CompositionSourceAttribute.
        /// </summary>
        public static CompositionGraph RegisterCompositionSources(this CompositionGraph graph, Assembly assembly, IConfiguration configuration)
        {
            foreach (CompositionSourceAttribute attribute in assembly.GetCustomAttributes<CompositionSourceAttribute>())
            {
                graph.RegisterCompositionSource((ICompositionSource)Activator.CreateInstance(attribute.Type), configuration);
            }

            return graph;
        }

        /// <summary>
        /// Registers the options object itself; a later UseOptions of the same type is ignored.
        /// </summary>
        public static CompositionGraph UseOptions<TOptions>(this CompositionGraph graph, TOptions options) where TOptions : class, new()
        {
            return graph.RegisterOptions(() => options);
        }

        public static CompositionGraph UseOptions<TOptions>(this CompositionGraph graph, Action<TOptions> configure = null) where TOptions : class, new()
        {
            graph.RegisterOptions(() => new TOptions());
            return configure == null ? graph : graph.ConfigureOptions(configure);
        }

        public static CompositionGraph UseOptions<TConfigurer, TOptions>(this CompositionGraph graph)
            where TConfigurer : class, IConfigureOptions<TOptions>
            where TOptions : class, new()
        {
            graph.RegisterOptions(() => new TOptions());
            graph.Collection.Append<IConfigureOptions<TOptions>, TConfigurer>(Lifestyle.Singleton);
            return graph;
        }

        /// <summary>
        /// Configuration actions run, in the order added, when the options are first resolved.
        /// </summary>
        public static CompositionGraph ConfigureOptions<TOptions>(this CompositionGraph graph, Action<TOptions> configure) where TOptions : class
        {
            if (configure == null)
                throw new ArgumentNullException(nameof(configure));

            graph.Collection.AppendInstance<IConfigureOptions<TOptions>>(new Microsoft.Extensions.Options.ConfigureOptions<TOptions>(configure));
            return graph;
        }

        /// <summary>
        /// Sets up Serilog from the "Serilog" section of the configuration and registers the
        /// application loggers over it; later calls leave the first set-up in place.
        /// </summary>
        public static CompositionGraph UseSerilog(this CompositionGraph graph, IConfiguration configuration)
        {
            if (graph.Properties.ContainsKey(SerilogKey))
                return graph;

            var levelSwitch = new LoggingLevelSwitch();
            Log.Logger = new LoggerConfiguration().MinimumLevel.ControlledBy(levelSwitch)
                                                  .ReadFrom.Configuration(configuration)
                                                  .CreateLogger();

            var loggerFactory = new Fenreria.Shared.SerilogAppLoggerFactory(Log.Logger, levelSwitch);
            graph.Properties[SerilogKey] = loggerFactory;
            AppLogger.DefaultFactory = loggerFactory;
            graph.RegisterInstance<IAppLoggerFactory>(loggerFactory);
            graph.RegisterInstance(loggerFactory.Logger);

            return graph;
        }

        private static CompositionGraph RegisterCompositionSource(this CompositionGraph graph, ICompositionSource source, IConfiguration configuration)
        {
            source.Configure(graph, configuration);
            source.Compose(graph, configuration);
            return graph;
        }

        private static CompositionGraph RegisterOptions<TOptions>(this CompositionGraph graph, Func<TOptions> create) where TOptions : class
        {
            if (!graph.Properties.TryGetValue(OptionsKey, out object registeredObj) || !(registeredObj is HashSet<Type> registered))
            {
                registered = new HashSet<Type>();
                graph.Properties[OptionsKey] = registered;
            }

            if (!registered.Add(typeof(TOptions)))
                return graph;

            graph.RegisterSingleton(() =>
            {
                TOptions options = create();
                // An options type that nothing configures has no collection of configurers.
                if (graph.GetRegistration(typeof(IEnumerable<IConfigureOptions<TOptions>>)) != null)
                {
                    graph.GetAllInstances<IConfigureOptions<TOptions>>().ToList().ForEach(c => c.Configure(options));
                }

                return options;
            });

            return graph;
        }
    }
}
