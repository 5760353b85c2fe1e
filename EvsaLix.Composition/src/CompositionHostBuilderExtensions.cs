/*
 * Extension methods that configure a composition host builder or a CompositionGraph. Most builder
 * overloads check little and just queue a composer through Compose, so the matching graph overload
 * runs later, during host build, with the final configuration. State shared between calls lives in
 * the Properties dictionaries under fixed string keys: the assembly finder, plug-in host and
 * shared assembly matchers on the graph, and the start-progress object on the builder.
 * GetPluginHost and GetAssemblyFinder read that state and fall back to newly built defaults when
 * nothing was stored.
 */
using EvsaLix.Configuration;
using EvsaLix.Extensions;
using Serilog;
using SimpleInjector;
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using System;
using System.Reflection;
using static Serilog.Log;

namespace EvsaLix.Composition
{
    public static class CompositionHostBuilderExtensions
    {
        /// <summary>
        /// Keys into the Properties dictionaries of builders and graphs, where these methods keep
        /// their shared state.
        /// </summary>
        private const string PluginHostKey = "PluginHost";
        private const string AssemblyFinderKey = "AssemblyFinder";
        private const string SharedAssembliesKey = "SharedAssemblies";
        private const string HostProgressKey = "HostProgress";


        /// <summary>
        /// Returns the finder stored by UseAssemblyFinder. If none is stored, or the stored value
        /// has another type, it builds a new finder on each call, rooted at the entry assembly's
        /// running directory.
        /// </summary>
        public static IAssemblyFinder GetAssemblyFinder(this CompositionGraph graph)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));

            if (graph.Properties.TryGetValue(AssemblyFinderKey, out object pluginHostObj))
            {
                if (pluginHostObj is IAssemblyFinder pluginHost)
                    return pluginHost;
            }

            return new FrameworkDependentAssemblyFinder(Assembly.GetEntryAssembly().GetRunningDirectory(), 
                                                        WellKnownCompositionPaths.FoundationRoot);
        }

        /// <summary>
        /// The first call creates the progress object, stores it and queues a composer that
        /// registers it in the graph. Later calls find it in Properties and return the same
        /// instance without queuing again.
        /// </summary>
        public static IHostStartProgress GetHostStartProgress(this ICompositionHostBuilder compositionHostBuilder)
        {
            if (!compositionHostBuilder.Properties.TryGetValue(HostProgressKey, out var progressObj) ||
                !(progressObj is IHostStartProgress hostProgress))
            {
                hostProgress = new HostStartProgress();
                compositionHostBuilder.Properties.Add(HostProgressKey, hostProgress);
                compositionHostBuilder.Compose((graph, configuration) => graph.RegisterInstance(hostProgress));
            }

            return hostProgress;
        }

        /// <summary>
        /// Arguments are checked now, but the finder only reaches the graph's Properties when the
        /// queued composer runs during host build.
        /// </summary>
        public static ICompositionHostBuilder UseAssemblyFinder(this ICompositionHostBuilder compositionHostBuilder, IAssemblyFinder assemblyFinder)
        {
            if (compositionHostBuilder == null)
                throw new ArgumentNullException(nameof(compositionHostBuilder));

            if (assemblyFinder == null)
                throw new ArgumentNullException(nameof(assemblyFinder));


            return compositionHostBuilder.Compose((graph, _) => graph.UseAssemblyFinder(assemblyFinder));
        }

        public static CompositionGraph UseAssemblyFinder(this CompositionGraph graph, IAssemblyFinder assemblyFinder)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));
            if (assemblyFinder == null)
                throw new ArgumentNullException(nameof(assemblyFinder));

            // Replaces any finder stored earlier, so the last call wins.
            graph.Properties.SetOrAddValue(AssemblyFinderKey, assemblyFinder);

            return graph;
        }

        public static ICompositionHostBuilder UseBackgroundRunner<T>(this ICompositionHostBuilder compositionHostBuilder) where T: class, IBackgroundRunner
        {
            return compositionHostBuilder.Compose((graph, _) => graph.RegisterBackgroundRunner<T>());
        }

        public static ICompositionHostBuilder UseHostLifetime<T>(this ICompositionHostBuilder compositionHostBuilder) where T : class, IHostLifetime
        {
            if (compositionHostBuilder == null)
                throw new ArgumentNullException(nameof(compositionHostBuilder));

            // Only the concrete builder exposes ConfigureServices, where T is added as the
            // singleton IHostLifetime; for any other implementation the builder is returned
            // unchanged and nothing is registered.
            if (compositionHostBuilder is CompositionHostBuilder result)
            {
                return result.ConfigureServices((_, services) => services.AddSingleton<IHostLifetime, T>());
            }
            else
                return compositionHostBuilder;
        }

        public static ICompositionHostBuilder UseHostProgress(this ICompositionHostBuilder compositionHostBuilder)
        {
            // Called only for its side effect of creating and registering the progress object; the
            // returned instance is discarded.
            GetHostStartProgress(compositionHostBuilder);
            return compositionHostBuilder;
        }

        public static CompositionGraph UsePluginHost(this CompositionGraph compositionGraph, IPluginHost pluginHost)
        {
            if (compositionGraph == null)
                throw new ArgumentNullException(nameof(compositionGraph));

            if (pluginHost == null)
                throw new ArgumentNullException(nameof(pluginHost));

            // Stores a plug-in host that GetPluginHost then returns instead of building one.
            compositionGraph.Properties.SetOrAddValue(PluginHostKey, pluginHost);

            return compositionGraph;
        }

        public static ICompositionHostBuilder UseSerilog(this ICompositionHostBuilder compositionHostBuilder)
        {
            if (compositionHostBuilder == null)
                throw new ArgumentNullException(nameof(compositionHostBuilder));

            // Queues Serilog setup with the host's final configuration; Build also applies it once
            // before the queued composers run.
            compositionHostBuilder.Compose((graph, configuration) => graph.UseSerilog(configuration));

            return compositionHostBuilder;
        }

        public static ICompositionHostBuilder UseSharedAssemblyMatchers(this ICompositionHostBuilder compositionHostBuilder, params Wildcard[] assemblyMatchers)
        {
            return UseSharedAssemblyMatchers(compositionHostBuilder, (IEnumerable<Wildcard>)assemblyMatchers);
        }

        public static ICompositionHostBuilder UseSharedAssemblyMatchers(this ICompositionHostBuilder compositionHostBuilder, IEnumerable<Wildcard> assemblyMatchers)
        {
            // The sequence is captured, not copied: it is enumerated, and checked for null, only
            // when the composer runs at host build.
            return compositionHostBuilder.Compose((graph, _) => graph.UseSharedAssemblyMatchers(assemblyMatchers));
        }

        public static CompositionGraph UseSharedAssemblyMatchers(this CompositionGraph compositionGraph, IEnumerable<Wildcard> assemblyMatchers)
        {
            if (compositionGraph == null)
                throw new ArgumentNullException(nameof(compositionGraph));

            if (assemblyMatchers == null)
                throw new ArgumentNullException(nameof(assemblyMatchers));

            // Matchers accumulate across calls, so calls with {A} and then {B} leave the list [A,
            // B]. A missing entry, or one that is not a List<Wildcard>, is replaced by a new empty
            // list.
            if (!compositionGraph.Properties.TryGetValue(SharedAssembliesKey, out object listObj) || !(listObj is List<Wildcard> matchers))
            {
                matchers = new List<Wildcard>();
                compositionGraph.Properties.SetOrAddValue(SharedAssembliesKey, matchers);
            }

            assemblyMatchers.ForEach(m => matchers.Add(m));

            return compositionGraph;

        }

        public static ICompositionHostBuilder UseOptions<TOptions>(this ICompositionHostBuilder compositionHostBuilder, TOptions options)
            where TOptions : class, new()
        {
            // These overloads only queue the matching graph call, which applies the options at
            // host build.
            return compositionHostBuilder.Compose((graph, _) => graph.UseOptions(options));
        }

        public static ICompositionHostBuilder UseOptions<TOptions>(this ICompositionHostBuilder compositionHostBuilder, Action<TOptions> configure = null)
            where TOptions : class, new()
        {
           return compositionHostBuilder.Compose((graph, _) => graph.UseOptions(configure));
        }

        public static ICompositionHostBuilder UseOptions<TConfigurer, TOptions>(this ICompositionHostBuilder compositionHostBuilder)
            where TConfigurer : class, IConfigureOptions<TOptions>
            where TOptions : class, new()

        {
            return compositionHostBuilder.Compose((graph, _) => graph.UseOptions<TConfigurer,TOptions>());
        }

        public static ICompositionHostBuilder ConfigureOptions<TOptions>(this ICompositionHostBuilder compositionHostBuilder, Action<TOptions> configure) where TOptions : class
        {
            return compositionHostBuilder.Compose((graph, _) => graph.ConfigureOptions(configure));
        }

        public static ICompositionHostBuilder UseCompositionSource<T>(this ICompositionHostBuilder compositionHostBuilder) where T: class, ICompositionSource, new()
        {
            return compositionHostBuilder.Compose((graph, configuration) => graph.RegisterCompositionSource<T>(configuration));
        }

        /// <summary>
        /// Prefers a host stored by UsePluginHost. Otherwise it builds a new PluginHost on each
        /// call from the graph's assembly finder and shared matchers, so those must be set before
        /// this runs.
        /// </summary>
        internal static IPluginHost GetPluginHost(this CompositionGraph graph, string name)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));

            if(graph.Properties.TryGetValue(PluginHostKey, out object pluginHostObj))
            {
                if(pluginHostObj is IPluginHost pluginHost)
                    return pluginHost;
            }

            var assmeblyFinder = graph.GetAssemblyFinder();

            return new PluginHost(name, assmeblyFinder, GetSharedAssemblyMatchers(graph));
        }

        /// <summary>
        /// Returns the stored list itself rather than a copy, or an empty array when no matchers
        /// were added.
        /// </summary>
        private static IReadOnlyList<Wildcard> GetSharedAssemblyMatchers(this CompositionGraph graph)
        {
            if (graph == null)
                throw new ArgumentNullException(nameof(graph));

            if (!graph.Properties.TryGetValue(SharedAssembliesKey, out object listObj) || !(listObj is List<Wildcard> matchers))
            {
                return Array.Empty<Wildcard>();
            }

            return matchers;
        }
    }
}
