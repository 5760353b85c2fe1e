/*
 * Sets up a WPF front end on a composition host builder. ConfigureSplash can show a splash window
 * on a background task, and it leaves its SplashOptions in the builder's Properties for
 * ConfigureWpf to pick up, so the splash must be configured first. ConfigureWpf does its work only
 * on its first call: it creates a WpfApplication, registers options, initializer collections and a
 * background runner, starts the application with its options and registers the instance.
 * UseWpfMainWindow sets its window through ConfigureWpf, so that window is lost if WPF was already
 * configured.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;
using SimpleInjector;

namespace EvsaLix.Composition
{
    /// <summary>
    /// Provides extension methods for <see cref="ICompositionHostBuilder"/>.
    /// </summary>
    public static class CompositionHostBuilderWpfExtensions
    {
        /// <summary>
        /// Properties key for the one WpfApplication per builder; its presence is what marks WPF as
        /// configured.
        /// </summary>
        private const string WpfApplicationKey = "WpfApplication";

        /// <summary>
        /// Configure a splash window.
        /// </summary>
        public static ICompositionHostBuilder ConfigureSplash(this ICompositionHostBuilder compositionHostBuilder, Action<SplashOptions> configureOptions)
        {
            SplashOptions splashOptions = new SplashOptions();
            // A null delegate leaves the splash off, since a new SplashOptions starts with
            // IsSplashEnabled false.
            configureOptions?.Invoke(splashOptions);

            // Start a splash window
            if (splashOptions.IsSplashEnabled && !splashOptions.SplashIsAlsoMainWindow)
            {
                IHostStartProgress progress = compositionHostBuilder.GetHostStartProgress();
                // The splash is built and shown on a task on the default scheduler, and that task
                // is passed to Forget instead of being awaited, so this method returns without
                // waiting for the window.
                Task.Factory.StartNew(() =>
                {
                    WpfCompositionEventSource.Log.LaunchSplashBegin();
                    WpfCompositionEventSource.Log.CreateSplashBegin();
                    ISplashWindow splash = splashOptions.GetSplashWindow();
                    WpfCompositionEventSource.Log.CreateSplashEnd();
                    splash.UseHostProgress(progress);
                    WpfCompositionEventSource.Log.ShowSplashBegin();
                    splash.Show();
                    WpfCompositionEventSource.Log.ShowSplashEnd();
                    WpfCompositionEventSource.Log.LaunchSplashEnd();
                }, System.Threading.CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default
                ).Forget();
            }

            // Stored with Add rather than the indexer, so a second ConfigureSplash meets an
            // existing key. ConfigureWpf reads this entry only during its own first call, so a
            // splash configured after that never reaches WpfOptions.
            compositionHostBuilder.Properties.Add("SplashOptions", splashOptions);

            return compositionHostBuilder;
        }

        /// <summary>
        /// Configure a WPF application.
        /// </summary>
        public static ICompositionHostBuilder ConfigureWpf(this ICompositionHostBuilder compositionHostBuilder, Action<WpfOptions> configureWpf = null)
        {
            // The check itself creates and stores a new WpfApplication when none exists, so this
            // block runs once per builder, and on later calls configureWpf is never invoked.
            if (!compositionHostBuilder.Properties.IsWpfApplicationConfigured(out IWpfApplication wpfApplication))
            {
                WpfOptions wpfOptions = new WpfOptions();

                // Registers the two initializer collections that UseWpfInitializer and
                // UseWpfWindowInitializer append to, and the runner that later finishes the start
                // with the composition graph.
                compositionHostBuilder.Compose((graph, _) =>
                {
                    CompositionGraphExtensions.UseOptions(graph, wpfOptions);
                    graph.Collection.Register(typeof(IWpfInitializer));
                    graph.Collection.Register(typeof(IWpfWindowInitializer));
                    graph.RegisterBackgroundRunner<WpfApplicationBackgroundRunner>();
                });

                // The caller's settings are applied before LinkHostLifetime is read below, so
                // setting it to false here keeps the host's default lifetime.
                configureWpf?.Invoke(wpfOptions);

                wpfOptions.HostStartProgress = compositionHostBuilder.GetHostStartProgress();

                // Disable default host lifetime to ensure host waits for WPF application to exit
                if (wpfOptions.LinkHostLifetime)
                {
                    compositionHostBuilder.UseHostLifetime<NoOpLifetime>();
                }

                // A missing entry, or one of another type, leaves wpfOptions.SplashOptions null.
                if (compositionHostBuilder.Properties.TryGetValue("SplashOptions", out object splashOptions))
                {
                    if (splashOptions is SplashOptions value)
                    {
                        wpfOptions.SplashOptions = value;
                    }
                }

                // This is the first of two start phases. The WpfOptions overload creates the
                // WpfThread, and WpfApplicationBackgroundRunner later calls the CompositionGraph
                // overload, which finds that thread and reuses it.
                wpfApplication.Start(wpfOptions);

                compositionHostBuilder.Compose((graph, _) =>
                {
                    graph.RegisterInstance(wpfApplication);
                });
            }

            return compositionHostBuilder;
        }

        /// <summary>
        /// Use an IWpfInitializer implementation
        /// </summary>
        public static ICompositionHostBuilder UseWpfInitializer<T>(this ICompositionHostBuilder compositionHostBuilder)
            where T : class, IWpfInitializer
        {
            return compositionHostBuilder.Compose((graph, _) =>
            {
                graph.Collection.Append<IWpfInitializer, T>();
            });
        }

        /// <summary>
        /// Use the WPF application lifetime
        /// </summary>
        public static ICompositionHostBuilder UseWpfLifetime(this ICompositionHostBuilder compositionHostBuilder)
        {
            return compositionHostBuilder.Compose((graph, _) =>
            {
                // This works through the graph's options configuration, not on the WpfOptions
                // instance that ConfigureWpf checks, so the NoOpLifetime choice made there does
                // not depend on this call.
                graph.ConfigureOptions<WpfOptions>(o =>
                {
                    o.LinkHostLifetime = true;
                });
            });
        }

        /// <summary>
        /// Use a specific window as the main window
        /// </summary>
        /// <remarks>
        /// Adds TShell as a singleton target for injection in WPF applications
        /// </remarks>
        public static ICompositionHostBuilder UseWpfMainWindow<TShell>(this ICompositionHostBuilder compositionHostBuilder,
                                                   Action<WpfOptions> configureOptions = null) where TShell : System.Windows.Window, new()
        {
            // Create the window creation service, but share it with the window instance serivce so that creation only occurs once
            Lazy<TShell> window = new Lazy<TShell>(() => new TShell());

            // Configure WPF to use this window type and creation
            ConfigureWpf(compositionHostBuilder, (options) =>
            {
                // The caller's settings run first, so any UseWindow they make is replaced on the
                // next line. If ConfigureWpf already ran, none of this runs and GetWindow will
                // throw, but the registrations below still happen.
                configureOptions?.Invoke(options);

                options.UseWindow(() => window.Value);
            });

            // Register TShell for injection as a singleton using the window instance service with the window's creation
            compositionHostBuilder.Compose((graph, _) =>
            {
                // A single singleton registration over the shared Lazy serves both Window and
                // TShell. Resolving either one, or calling WpfOptions.GetWindow, yields the same
                // instance, built on first use.
                var registration = Lifestyle.Singleton.CreateRegistration(() => window.Value, graph);
                graph.AddRegistration<System.Windows.Window>(registration);
                graph.AddRegistration<TShell>(registration);
            });

            return compositionHostBuilder;
        }

        /// <summary>
        /// Use an IWpfWindowInitializer implementation
        /// </summary>
        public static ICompositionHostBuilder UseWpfWindowInitializer<T>(this ICompositionHostBuilder compositionHostBuilder)
            where T : class, IWpfWindowInitializer
        {
            return compositionHostBuilder.Compose((graph, _) =>
            {
                graph.Collection.Append<IWpfWindowInitializer, T>();
            });
        }

        /// <summary>
        /// Returns true when an entry already exists. The as-cast gives null for an entry of
        /// another type, but ConfigureWpf uses the instance only on the false path.
        /// </summary>
        private static bool IsWpfApplicationConfigured(this IDictionary<object, object> properties, out IWpfApplication wpfApplication)
        {
            if (properties.TryGetValue(WpfApplicationKey, out var wpfApplicationObject))
            {
                wpfApplication = wpfApplicationObject as IWpfApplication;
                return true;
            }

            wpfApplication = new WpfApplication();
            properties[WpfApplicationKey] = wpfApplication;
            return false;
        }

        /// <summary>
        /// Both methods complete at once. Shutdown is left to the StopApplication call that
        /// WpfApplicationBackgroundRunner makes when the WPF application exits with
        /// LinkHostLifetime set.
        /// </summary>
        private sealed class NoOpLifetime : IHostLifetime
        {
            public Task StopAsync(System.Threading.CancellationToken cancellationToken)
            {
                return Task.CompletedTask;
            }

            public Task WaitForStartAsync(System.Threading.CancellationToken cancellationToken)
            {
                return Task.CompletedTask;
            }
        }
    }
}
