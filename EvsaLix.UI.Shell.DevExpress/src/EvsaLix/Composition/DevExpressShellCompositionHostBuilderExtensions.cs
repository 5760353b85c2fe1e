/*
 * Registers the DevExpress WPF shell variants and a DevExpress splash screen on an
 * ICompositionHostBuilder. Each shell method fills ThemeOptions through the caller's callback and
 * creates one WindowWrapper and a Lazy WindowViewModel. It then chains builder calls that set the
 * main window type and add window initializers. The chain also registers the wrapper as both
 * IShell and IWindowWrapper and ends in ConfigureDevExpressShell. The lazy view model reads host
 * properties only when its value is first requested, so a missing requirement surfaces at that
 * point as InvalidOperationException, not when these methods run.
 */
using System;
using EvsaLix.UI.Shell;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.Views;
using SimpleInjector;

namespace EvsaLix.Composition;

public static class DevExpressShellCompositionHostBuilderExtensions
{
    /// <summary>
    /// Ribbon shell with ShellRibbonWindow as the main window. It throws ArgumentNullException for
    /// a null builder before anything is created, and returns the builder so calls can keep
    /// chaining.
    /// </summary>
    public static ICompositionHostBuilder UseDevExpressRibbonShell(this ICompositionHostBuilder hostBuilder,
        Action<UI.Shell.Composition.ThemeOptions>? configureTheme = null,
        Action<WpfOptions>? configureWpf = null)
    {
        if (hostBuilder == null)
        {
            throw new ArgumentNullException(nameof(hostBuilder));
        }

        // The caller's callback edits these options before DevExpressThemeInitializer captures
        // them below. With no callback, the defaults stay.
        var themeOptions = new UI.Shell.Composition.ThemeOptions();
        configureTheme?.Invoke(themeOptions);

        // One wrapper instance is shared by WindowWrapperInitializer and both container
        // registrations, so IShell and IWindowWrapper resolve to the same object the initializer
        // receives.
        var windowWrapper = new WindowWrapper();
        // The factory runs on the first access to Value, not here. Deferring the lookups lets it
        // find properties stored later in this chain or by other builder calls.
        var windowViewModel = new Lazy<UI.ViewModels.WindowViewModel>(() =>
        {
            if (!hostBuilder.Properties.TryRetrieveApplicationArguments(out UI.ApplicationArguments applicationArguments))
            {
                throw new InvalidOperationException("Application arguments are required to build the main window view model. Register them before enabling the shell.");
            }

            // Both the application arguments and the ribbon host view model must be present.
            // Whichever is missing first decides the exception message.
            if (!hostBuilder.Properties.TryRetrieveRibbonHostViewModel(out var hostViewModel))
            {
                throw new InvalidOperationException("The RibbonHostViewModel is required. Call UseRibbon before enabling the shell.");
            }

            var viewModel = new UI.ViewModels.WindowViewModel(applicationArguments)
            {
                Content = hostViewModel.Value
            };

            // The content is linked to the view model through DisposeWith.
            viewModel.Content.DisposeWith(viewModel);

            return viewModel;
        });
        // UseRibbon comes before UseWindowViewModel in this chain, and both run before the lazy
        // value can be read by the window initializer.
        return hostBuilder.UseRibbon()
                          .UseShellHostProgress()
                          .UseWindowViewModel(windowViewModel)
                          .UseWpfMainWindow<UI.Shell.ShellRibbonWindow>(options =>
                          {
                              // Without app settings in the host properties, a new
                              // InMemoryAppSettings is handed to the theme initializer.
                              if (!hostBuilder.Properties.TryRetrieveAppSettings(out var appSettings))
                              {
                                  appSettings = new EvsaLix.Configuration.InMemoryAppSettings();
                              }

                              // The wrapper initializer is added before the DevExpress window
                              // initializer, which receives the same lazy view model.
                              options
                                  .AddWindowInitializer(new UI.Shell.Composition.WindowWrapperInitializer(windowWrapper))
                                  .AddWindowInitializer(new UI.Shell.Composition.DevExpressWindowInitializer(windowViewModel));

                              configureWpf?.Invoke(options);

                              // Added after the caller's configureWpf callback, so any
                              // initializers that callback adds come before the theme initializer.
                              options.AddInitializer(new UI.Shell.Composition.DevExpressThemeInitializer(appSettings, themeOptions));
                          })
                          .Compose((graph, _) =>
                          {
                              graph.RegisterInstance<IShell>(windowWrapper);
                              graph.RegisterInstance<IWindowWrapper>(windowWrapper);
                          })
                          .ConfigureDevExpressShell();
    }

    /// <summary>
    /// Same composition as UseDevExpressRibbonShell, but with ShellToolBarWindow as the main
    /// window. The two bodies are separate copies, so a change to one does not reach the other.
    /// </summary>
    public static ICompositionHostBuilder UseDevExpressToolBarRibbonShell(this ICompositionHostBuilder hostBuilder,
    Action<UI.Shell.Composition.ThemeOptions>? configureTheme = null,
    Action<WpfOptions>? configureWpf = null)
    {
        if (hostBuilder == null)
        {
            throw new ArgumentNullException(nameof(hostBuilder));
        }

        var themeOptions = new UI.Shell.Composition.ThemeOptions();
        configureTheme?.Invoke(themeOptions);

        var windowWrapper = new WindowWrapper();
        // Same lazy rules as the ribbon shell: missing arguments or a missing ribbon host view
        // model are only reported on the first access to Value.
        var windowViewModel = new Lazy<UI.ViewModels.WindowViewModel>(() =>
        {
            if (!hostBuilder.Properties.TryRetrieveApplicationArguments(out UI.ApplicationArguments applicationArguments))
            {
                throw new InvalidOperationException("Application arguments are required to build the main window view model. Register them before enabling the shell.");
            }

            if (!hostBuilder.Properties.TryRetrieveRibbonHostViewModel(out var hostViewModel))
            {
                throw new InvalidOperationException("The RibbonHostViewModel is required. Call UseRibbon before enabling the shell.");
            }

            var viewModel = new UI.ViewModels.WindowViewModel(applicationArguments)
            {
                Content = hostViewModel.Value
            };

            viewModel.Content.DisposeWith(viewModel);

            return viewModel;
        });
        return hostBuilder.UseRibbon()
                          .UseShellHostProgress()
                          .UseWindowViewModel(windowViewModel)
                          .UseWpfMainWindow<UI.Shell.ShellToolBarWindow>(options =>
                          {
                              if (!hostBuilder.Properties.TryRetrieveAppSettings(out var appSettings))
                              {
                                  appSettings = new EvsaLix.Configuration.InMemoryAppSettings();
                              }

                              options
                                  .AddWindowInitializer(new UI.Shell.Composition.WindowWrapperInitializer(windowWrapper))
                                  .AddWindowInitializer(new UI.Shell.Composition.DevExpressWindowInitializer(windowViewModel));

                              configureWpf?.Invoke(options);

                              options.AddInitializer(new UI.Shell.Composition.DevExpressThemeInitializer(appSettings, themeOptions));
                          })
                          .Compose((graph, _) =>
                          {
                              graph.RegisterInstance<IShell>(windowWrapper);
                              graph.RegisterInstance<IWindowWrapper>(windowWrapper);
                          })
                          .ConfigureDevExpressShell();
    }

    /// <summary>
    /// Shell without a ribbon. The window view model gets no preset Content; instead,
    /// ContentInitializer is attached through UseWindowAttachment and is given typeof(T) as its
    /// MainContentType, and T itself is registered as a singleton.
    /// </summary>
    public static ICompositionHostBuilder UseDevExpressShell<T>(this ICompositionHostBuilder hostBuilder,
                                                  Action<UI.Shell.Composition.ThemeOptions>? configureTheme = null,
                                                  Action<WpfOptions>? configureWpf = null)
        where T : UI.ViewModels.ViewModelBase
    {
        if (hostBuilder == null)
        {
            throw new ArgumentNullException(nameof(hostBuilder));
        }

        var themeOptions = new UI.Shell.Composition.ThemeOptions();
        configureTheme?.Invoke(themeOptions);

        var windowWrapper = new WindowWrapper();
        // Only application arguments are required here; no ribbon host view model is looked up.
        var windowViewModel = new Lazy<UI.ViewModels.WindowViewModel>(() =>
        {
            if (!hostBuilder.Properties.TryRetrieveApplicationArguments(out UI.ApplicationArguments applicationArguments))
            {
                throw new InvalidOperationException("Application arguments are required to build the main window view model. Register them before enabling the shell.");
            }

            return new UI.ViewModels.WindowViewModel(applicationArguments);
        });
        return hostBuilder.UseWindowViewModel(windowViewModel)
                          .UseShellHostProgress()
                          .UseWindowAttachment<UI.Shell.Composition.ContentInitializer>()
                          .UseWpfMainWindow<UI.Shell.ShellWindow>(options =>
                          {
                              if (!hostBuilder.Properties.TryRetrieveAppSettings(out var appSettings))
                              {
                                  appSettings = new EvsaLix.Configuration.InMemoryAppSettings();
                              }

                              options
                                  .AddWindowInitializer(new UI.Shell.Composition.WindowWrapperInitializer(windowWrapper))
                                  .AddWindowInitializer(new UI.Shell.Composition.DevExpressWindowInitializer(windowViewModel));

                              configureWpf?.Invoke(options);

                              options.AddInitializer(new UI.Shell.Composition.DevExpressThemeInitializer(appSettings, themeOptions));
                          })
                          .Compose((graph, _) =>
                          {
                              graph.RegisterInstance<IShell>(windowWrapper);
                              graph.RegisterInstance<IWindowWrapper>(windowWrapper);

                              // The callback receives the UIBuilder registration r and reuses it
                              // for IUIBuilder and IUIBuilderVisitor, instead of registering those
                              // interfaces separately.
                              graph.AddRegistration<UIBuilder>(Lifestyle.Singleton, r =>
                              {
                                  graph.AddRegistration<IUIBuilder>(r);
                                  graph.AddRegistration<IUIBuilderVisitor>(r);
                              });

                              graph.RegisterSingleton<IOnDemandUIBuilderVisitor, OnDemandUIBuilderVisitor>();

                              // Shutdown and window options are registered here and in no other
                              // method of this file.
                              graph.UseOptions<UI.Shell.Composition.ShutdownOptions>();
                              graph.UseOptions<UI.Shell.Composition.WindowOptions>();

                              graph.RegisterSingleton<T>();
                              // Sets typeof(T) on each ContentInitializer the container creates,
                              // which ties the window content to the generic argument.
                              graph.RegisterInitializer<UI.Shell.Composition.ContentInitializer>(i => i.MainContentType = typeof(T));

                              graph.UseShutdownHandler<WindowViewModelCleaner>();
                              graph.RegisterBackgroundRunner<UI.Shell.Composition.UILoadingBackgroundRunner>();
                          })
                          .ConfigureDevExpressShell();
    }

    /// <summary>
    /// The SplashWindowWrapper is created and registered at once. The DXSplashWrapper it holds is
    /// only made when the factory passed to EnableSplash runs.
    /// </summary>
    public static ICompositionHostBuilder UseDevExpressSplash(this ICompositionHostBuilder hostBuilder)
    {
        var splashWrapper = new SplashWindowWrapper();

        return hostBuilder.UseShellHostProgress()
                          .ConfigureSplash(splashOptions =>
                          {
                              // Without application info in the host properties, EnableSplash is
                              // never called, so the registered wrapper never receives a wrapped
                              // window.
                              if (hostBuilder.Properties.TryRetrieveApplicationInfo(out var applicationInfo))
                              {
                                  splashOptions.EnableSplash(() =>
                                  {
                                      var wrapper = new UI.Shell.Composition.DXSplashWrapper(applicationInfo);
                                      // The factory hands each new DXSplashWrapper to the shared
                                      // wrapper before returning it, so the registered instance
                                      // holds the splash that was just created.
                                      splashWrapper.SetWrappedWindow(wrapper);
                                      return wrapper;
                                  });
                              }
                          })
                          .Compose((graph, _) =>
                          {
                              graph.RegisterInstance<ISplashWindow>(splashWrapper);
                              graph.RegisterInstance<ISplashWindowWrapper>(splashWrapper);
                          });
    }

    /// <summary>
    /// Common final step of the three shell methods: the WPF lifetime is set up first, then the
    /// default shell configuration.
    /// </summary>
    private static ICompositionHostBuilder ConfigureDevExpressShell(this ICompositionHostBuilder hostBuilder)
    {
        return hostBuilder.UseWpfLifetime()
                          .UseDefaultShellConfiguration();
    }
}
