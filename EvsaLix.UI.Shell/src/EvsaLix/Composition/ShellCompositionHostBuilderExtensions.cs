/*
 * Extension methods that set up a composition host builder for the shell UI, mostly by queuing
 * Compose callbacks that register services into the CompositionGraph when the builder runs them.
 * Several methods also put a shared object into the builder's or graph's Properties dictionary
 * straight away, so later calls and the TryRetrieve helpers can reach the same instance without
 * registering it again. Call order matters: UseJsonAppSettings needs UseApplicationInfo earlier on
 * the same builder, and UseApplicationInfo throws if application info is already stored. Assembly
 * loading registers each matched assembly's composition sources and its UI loader attributes.
 * Start-up progress blends a pre-load tracker and a host-start tracker into one weighted stream.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using SimpleInjector;
using System.IO;
using Path = System.IO.Path;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reflection;
using System.Threading;
using EvsaLix.Application;
using EvsaLix.Composition;
using EvsaLix.Configuration;
using EvsaLix.Extensions;
using EvsaLix.UI;
using EvsaLix.UI.Shell;
using EvsaLix.UI.Shell.Composition;
using EvsaLix.UI.Configuration;
using EvsaLix.UI.Shell.UserInput;
using EvsaLix.UI.UserInput;
using EvsaLix.UI.Views;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.ViewModels.Backstage;
using EvsaLix.UI.ViewModels.Docking;
using EvsaLix.UI.ViewModels.Ribbon;
using EvsaLix.UI.Wizard;
using IShutdownHandler = EvsaLix.UI.IShutdownHandler;
using ViewModelFactory = EvsaLix.UI.Shell.Composition.ViewModelFactory;
using System.Reactive.Subjects;

namespace EvsaLix.Composition;

public static partial class ShellCompositionHostBuilderExtensions
{
	/// <summary>
	/// Assembly name patterns; UseDefaultShellConfiguration passes these to
	/// UseSharedAssemblyMatchers together with CompositionHost.SharedAssemblyMatchers, and a
	/// trailing "*" matches any suffix, as in the "EvsaLix.UI*" family.
	/// </summary>
	public static readonly Wildcard[] SharedUIAssemblyMatchers = new Wildcard[]
	{
		new Wildcard("EvsaLix.UI*"),
		new Wildcard("EvsaLix.Composition.Wpf"),
		new Wildcard("System.Reactive*"),
		new Wildcard("ReactiveUI*"),
		new Wildcard("Splat*"),
		new Wildcard("*DevExpress*"),
		new Wildcard("MaterialDesign*"),
		new Wildcard("DynamicData"),
		new Wildcard("FluentValidation"),
		new Wildcard("Humanizer"),
		new Wildcard("GongSolutions.WPF.DragDrop"),
		new Wildcard("Arction*"),
		new Wildcard("Microsoft.Xaml.Behaviors*"),
		new Wildcard("Microsoft.WindowsAPICodePack*")
	};

	/// <summary>
	/// Keys for the Properties dictionaries; the methods below spell the same strings as literals
	/// instead of using these constants, so renaming a key means changing both.
	/// </summary>
	private const string ApplicationInfoKey = "ApplicationInfo";

	private const string AppSettingsKey = "AppSettings";

	private const string ApplicationArgumentsKey = "ApplicationArguments";

	private const string OnDemandRibbonUILoadingKey = "OnDemandRibbonUILoading";

	private const string HostProgressKey = "HostProgress";

	private const string RibbonHostViewModelKey = "RibbonHostViewModel";

	/// <summary>
	/// Returns the same tracker on every call for a given builder: the first call creates it and
	/// stores it under "HostProgress" with a singleton registration, and later calls find it in
	/// Properties.
	/// </summary>
	public static IHostStartProgress GetShellHostStartProgress(this ICompositionHostBuilder compositionHostBuilder)
	{
		if (!compositionHostBuilder.Properties.TryGetValue("HostProgress", out var value) || !(value is IHostStartProgress result))
		{
			// The first argument is the pre-load tracker and the second the host-start tracker,
			// matching the constructor's parameter order.
			result = new ShellHostStartProgress(new HostStartProgress(), new HostStartProgress());
			compositionHostBuilder.Properties.Add("HostProgress", result);
			compositionHostBuilder.Compose(delegate(CompositionGraph graph, IConfiguration _)
			{
				// The delegate runs only when the container first resolves IHostStartProgress;
				// until then GetProgressContext hands out contexts from the pre-load tracker, and
				// after it, from the host-start tracker.
				graph.RegisterSingleton((Func<IHostStartProgress>)delegate
				{
					(result as ShellHostStartProgress)?.AttachToHostApplication(graph.GetInstance<IHostApplicationLifetime>());
					return result;
				});
			});
		}
		return result;
	}

	public static ICompositionHostBuilder LoadShellAssemblies(this ICompositionHostBuilder hostBuilder, Wildcard assemblyMatcher)
	{
		return hostBuilder.Compose(delegate(CompositionGraph graph, IConfiguration configuration)
		{
			LoadShellAssemblies(graph, configuration, assemblyMatcher);
		});
	}

	/// <summary>
	/// Runs inside AccessPluginHost, so assembly discovery and loading go through the finder and
	/// plugin host the graph supplies.
	/// </summary>
	public static CompositionGraph LoadShellAssemblies(this CompositionGraph graph, IConfiguration configuration, Wildcard assemblyMatcher)
	{
		graph.AccessPluginHost(delegate(IAssemblyFinder assemblyFinder, IPluginHost pluginHost)
		{
			foreach (FilePath item in assemblyFinder.FindAssemblies(assemblyMatcher))
			{
				System.Reflection.Assembly assemblySource = pluginHost.LoadAssembly(item);
				// Composition sources are registered before the loader attributes are read, with
				// the same configuration each Compose callback receives.
				graph.RegisterCompositionSources(assemblySource, configuration);
				foreach (UILoaderAttribute uiLoaderAttribute in assemblySource.GetCustomAttributes<UILoaderAttribute>())
				{
					// Each UILoaderAttribute only appends its Type to the IUILoaderElement
					// collection, so one assembly can contribute several loaders.
					graph.RegisterUILoader(uiLoaderAttribute.Type);
				}
				foreach (OnDemandUILoaderAttribute onDemandUILoaderAttribute in assemblySource.GetCustomAttributes<OnDemandUILoaderAttribute>())
				{
					// Each OnDemandUILoaderAttribute goes to the single OnDemandUILoaderFactory
					// kept in the graph's Properties, and the first one also registers that
					// factory.
					graph.RegisterOnDemandUILoader(onDemandUILoaderAttribute);
				}
			}
		});
		return graph;
	}

	public static bool TryRetrieveApplicationInfo(this IDictionary<object, object> properties, out IApplicationInfo applicationInfo)
	{
		// Returns true whenever the key exists, even when the stored value is not an
		// IApplicationInfo; in that case the out value is null, so a true result does not
		// guarantee a usable object.
		if (properties.TryGetValue("ApplicationInfo", out var value))
		{
			applicationInfo = value as IApplicationInfo;
			return true;
		}
		applicationInfo = null;
		return false;
	}

	public static bool TryRetrieveAppSettings(this IDictionary<object, object> properties, out IAppSettings appSettings)
	{
		if (properties.TryGetValue("AppSettings", out var value))
		{
			appSettings = value as IAppSettings;
			return true;
		}
		appSettings = null;
		return false;
	}

	public static bool TryRetrieveRibbonHostViewModel(this IDictionary<object, object> properties, out Lazy<RibbonHostViewModel> ribbonHostViewModel)
	{
		if (properties.TryGetValue("RibbonHostViewModel", out var value))
		{
			ribbonHostViewModel = value as Lazy<RibbonHostViewModel>;
			return true;
		}
		ribbonHostViewModel = null;
		return false;
	}

	/// <summary>
	/// Parses the command line only once per builder; later calls return the instance stored under
	/// "ApplicationArguments" and queue no second registration.
	/// </summary>
	public static T UseApplicationArguments<T>(this ICompositionHostBuilder hostBuilder) where T : ApplicationArguments, new()
	{
		if (hostBuilder == null)
		{
			throw new ArgumentNullException("hostBuilder");
		}
		if (!TryRetrieveApplicationArguments(hostBuilder.Properties, out T applicationArguments))
		{
			// Environment.GetCommandLineArgs puts the executable path first, ahead of the user's
			// arguments, and FromArgs receives that whole array.
			applicationArguments = ApplicationArguments.FromArgs<T>(Environment.GetCommandLineArgs());
			hostBuilder.Properties["ApplicationArguments"] = applicationArguments;
			hostBuilder.Compose(delegate(CompositionGraph graph, IConfiguration _)
			{
				graph.RegisterInstance<T>(applicationArguments);
				// Also registers the instance under the base type so code asking for
				// ApplicationArguments gets the same object; the check stops the base type being
				// registered twice when T is already ApplicationArguments.
				if (typeof(T) != typeof(ApplicationArguments))
				{
					graph.RegisterInstance<ApplicationArguments>(applicationArguments);
				}
			});
		}
		return applicationArguments;
	}

	/// <summary>
	/// Stores the info in Properties at once rather than inside the Compose callback, so
	/// UseJsonAppSettings can read it synchronously; a second call of either overload throws
	/// CompositionException.
	/// </summary>
	public static ICompositionHostBuilder UseApplicationInfo(this ICompositionHostBuilder hostBuilder)
	{
		if (hostBuilder == null)
		{
			throw new ArgumentNullException("hostBuilder");
		}
		if (hostBuilder.Properties.TryRetrieveApplicationInfo(out var _))
		{
			throw new CompositionException("Application info has already been registered");
		}
		IApplicationInfo applicationInfo = EvsaLixApplication.FindApplicationInfo();
		hostBuilder.Properties["ApplicationInfo"] = applicationInfo;
		return hostBuilder.UseWindowAttachment<WindowConfigurationAttachment>().Compose(delegate(CompositionGraph graph, IConfiguration _)
		{
			graph.RegisterInstance(applicationInfo);
		});
	}

	/// <summary>
	/// Same as the non-generic overload, except the info object comes from T's parameterless
	/// constructor.
	/// </summary>
	public static ICompositionHostBuilder UseApplicationInfo<T>(this ICompositionHostBuilder hostBuilder) where T : class, IApplicationInfo, new()
	{
		if (hostBuilder == null)
		{
			throw new ArgumentNullException("hostBuilder");
		}
		if (hostBuilder.Properties.TryRetrieveApplicationInfo(out var _))
		{
			throw new CompositionException("Application info has already been registered");
		}
		IApplicationInfo applicationInfo = new T();
		hostBuilder.Properties["ApplicationInfo"] = applicationInfo;
		return hostBuilder.UseWindowAttachment<WindowConfigurationAttachment>().Compose(delegate(CompositionGraph graph, IConfiguration _)
		{
			graph.RegisterInstance(applicationInfo);
		});
	}

	public static ICompositionHostBuilder UseClient(this ICompositionHostBuilder hostBuilder)
	{
		// The close attachment and the bring-to-front shutdown handler are queued before this
		// callback's own registrations.
		return hostBuilder.UseWindowAttachment<WindowCloseAttachment>().UseShutdownHandler<BringToFrontShutdownHandler>().Compose(delegate(CompositionGraph graph, IConfiguration _)
		{
			// A static registration made when the callback runs, not a container registration.
			ContextualToolTip.RegisterToolTipBuilder(new ResourceToolTipBuilder(SPResource.ResourceManager));
			graph.RegisterSingleton<DisplayExportViewModel>();
			graph.RegisterSingleton<RibbonGroupVisibilityViewModel>();
			graph.RegisterSingleton<ThemeOptionsGroupViewModel>();
			graph.RegisterSingleton<DockLayoutOptionsViewModel>();
			graph.RegisterSingleton<AboutViewModel>();
			// These two use Register instead of RegisterSingleton, so they do not get the
			// singleton lifestyle the view models above receive.
			graph.Register<DisplayToggleViewModel>();
			graph.Register<WizardViewModel>();
		});
	}

	public static ICompositionHostBuilder UseCrashHandler(this ICompositionHostBuilder hostBuilder)
	{
		if (hostBuilder == null)
		{
			throw new ArgumentNullException("hostBuilder");
		}
		return hostBuilder.Compose(delegate(CompositionGraph graph, IConfiguration _)
		{
			graph.RegisterBackgroundRunner<CrashHandlerBackgroundRunner>();
		});
	}

	public static ICompositionHostBuilder UseDefaultShellConfiguration(this ICompositionHostBuilder hostBuilder)
	{
		if (hostBuilder == null)
		{
			throw new ArgumentNullException("hostBuilder");
		}
		// Applies both matcher lists, then the crash handlers, the user input provider, the file
		// system, the client services and the task error attachment, each of which queues its own
		// Compose callback.
		return hostBuilder.UseSharedAssemblyMatchers(SharedUIAssemblyMatchers).UseSharedAssemblyMatchers(CompositionHost.SharedAssemblyMatchers).UseCrashHandler()
			.UseWpfCrashHandler()
			.UseDefaultUserInputProvider()
			.UseFileSystem()
			.UseClient()
			.UseWindowAttachment<TaskErrorDisplayAttachment>()
			.Compose(delegate(CompositionGraph graph, IConfiguration _)
			{
				// The services the UI builder, the crash handler and the close attachment take, and
				// the on-demand builders the UI loading runner reads (none unless appended).
				graph.RegisterSingleton<IShutdownBroadcaster, ShutdownBroadcaster>();
				graph.RegisterSingleton<IViewFactory, ViewFactory>();
				graph.RegisterSingleton<IViewModelFactory, ViewModelFactory>();
				graph.RegisterSingleton<IStateBroadcaster, StateBroadcaster>();
				graph.RegisterSingleton<IPersisterSelector, PersisterSelector>();
				graph.Collection.Register<IOnDemandUIBuilder>(Array.Empty<Type>());
				graph.UseDropHandler<ContentAreaDropHandlerImpl>();
			});
	}

	public static ICompositionHostBuilder UseDefaultUserInputProvider(this ICompositionHostBuilder hostBuilder)
	{
		return hostBuilder.Compose(delegate(CompositionGraph graph, IConfiguration _)
		{
			graph.RegisterSingleton<ILightboxLauncherFactory, LightboxLauncherFactory>();
			graph.RegisterSingleton<IUserInputFactory, DefaultUserInputFactory>();
			// The provider is one singleton built from the registered IUserInputFactory; the
			// message box, dialog host and lightbox launcher below are taken from its
			// MainDialogHost, so each is one shared object.
			graph.RegisterSingleton((Func<IUserInputProvider>)(() => new UserInputProvider(graph.GetInstance<IUserInputFactory>())));
			graph.RegisterSingleton((Func<IMessageBox>)(() => graph.GetInstance<IUserInputProvider>().MainDialogHost.MessageBox));
			graph.RegisterSingleton((Func<IDialogHost>)(() => graph.GetInstance<IUserInputProvider>().MainDialogHost));
			// These browsers are not singletons: each resolve calls the matching New method on the
			// provider.
			graph.Register((Func<IFolderBrowser>)(() => graph.GetInstance<IUserInputProvider>().NewFolderBrowser()));
			graph.Register((Func<ISaveFileBrowser>)(() => graph.GetInstance<IUserInputProvider>().NewSaveFileBrowser()));
			graph.Register((Func<IOpenFileBrowser>)(() => graph.GetInstance<IUserInputProvider>().NewOpenFileBrowser()));
			graph.RegisterSingleton((Func<ILightboxLauncher>)(() => graph.GetInstance<IUserInputProvider>().MainDialogHost.LightboxLauncher));
		});
	}

	public static ICompositionHostBuilder UseDropHandler<T>(this ICompositionHostBuilder hostBuilder) where T : class, IDropHandler
	{
		return hostBuilder.Compose(delegate(CompositionGraph graph, IConfiguration _)
		{
			graph.UseDropHandler<T>();
		});
	}

	/// <summary>
	/// Registers T as a singleton and adds it to WindowOptions; this overload acts on the graph
	/// directly, while the builder overload defers the same work to a Compose callback.
	/// </summary>
	public static void UseDropHandler<T>(this CompositionGraph graph) where T : class, IDropHandler
	{
		graph.RegisterSingleton<T>();
		graph.ConfigureOptions(delegate(WindowOptions options)
		{
			options.AddDropHandler<T>();
		});
	}

	public static ICompositionHostBuilder UseDummyShell(this ICompositionHostBuilder hostBuilder)
	{
		// UseRibbon runs first so the ribbon Lazy is stored before the shell, window view model,
		// default configuration and progress tracker are added.
		return hostBuilder.UseRibbon().Compose(delegate(CompositionGraph graph, IConfiguration _)
		{
			graph.RegisterSingleton<IShell, DummyShell>();
			graph.RegisterSingleton<WindowViewModel>();
		})
			.UseDefaultShellConfiguration()
			.UseShellHostProgress();
	}

	public static ICompositionHostBuilder UseFileSystem(this ICompositionHostBuilder hostBuilder)
	{
		return hostBuilder.Compose(delegate(CompositionGraph graph, IConfiguration _)
		{
			// The interface and its File, Directory and Path parts all come from
			// FileSystem.Default, so they describe the same file system.
			graph.RegisterSingleton((Func<System.IO.IFileSystem>)(() => System.IO.FileSystem.Default));
			graph.RegisterSingleton((Func<System.IO.IFile>)(() => System.IO.FileSystem.Default.File));
			graph.RegisterSingleton((Func<System.IO.IDirectory>)(() => System.IO.FileSystem.Default.Directory));
			graph.RegisterSingleton((Func<System.IO.IPath>)(() => System.IO.FileSystem.Default.Path));
			FileSystemCompositionSource.FileSystemFactory fileSystemFactory = new FileSystemCompositionSource.FileSystemFactory(graph);
			// Each FileSystemType maps to one delegate; the isolated kinds differ only in which
			// IsolatedStorageFile scope they open: machine or user store, for the application,
			// assembly, domain or, for users, site.
			fileSystemFactory.Register(FileSystemType.Default, () => System.IO.FileSystem.Default);
			fileSystemFactory.Register(FileSystemType.IsolatedMachineApplication, () => System.IO.FileSystem.ForIsolatedStorage(System.IO.IsolatedStorage.IsolatedStorageFile.GetMachineStoreForApplication()));
			fileSystemFactory.Register(FileSystemType.IsolatedMachineAssembly, () => System.IO.FileSystem.ForIsolatedStorage(System.IO.IsolatedStorage.IsolatedStorageFile.GetMachineStoreForAssembly()));
			fileSystemFactory.Register(FileSystemType.IsolatedMachineDomain, () => System.IO.FileSystem.ForIsolatedStorage(System.IO.IsolatedStorage.IsolatedStorageFile.GetMachineStoreForDomain()));
			fileSystemFactory.Register(FileSystemType.IsolatedUserApplication, () => System.IO.FileSystem.ForIsolatedStorage(System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication()));
			fileSystemFactory.Register(FileSystemType.IsolatedUserAssembly, () => System.IO.FileSystem.ForIsolatedStorage(System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForAssembly()));
			fileSystemFactory.Register(FileSystemType.IsolatedUserDomain, () => System.IO.FileSystem.ForIsolatedStorage(System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForDomain()));
			fileSystemFactory.Register(FileSystemType.IsolatedUserSite, () => System.IO.FileSystem.ForIsolatedStorage(System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForSite()));
			// The factory is handed to the container as an instance, and its registrations are
			// made with the graph it was built on.
			graph.RegisterInstance<IFileSystemFactory>(fileSystemFactory);
		});
	}

	public static ICompositionHostBuilder UseJsonAppSettings(this ICompositionHostBuilder hostBuilder)
	{
		if (hostBuilder == null)
		{
			throw new ArgumentNullException("hostBuilder");
		}
		// Needs UseApplicationInfo earlier on this builder, since the settings path is built from
		// the stored info.
		if (!hostBuilder.Properties.TryRetrieveApplicationInfo(out var applicationInfo))
		{
			throw new CompositionException("Application info has not been registered");
		}
		// The file path is the info's UserSettings directory joined with "appsettings.json", so a
		// UserSettings of "settings" yields "settings\appsettings.json" on Windows.
		JsonSettings appSettings = new JsonSettings(System.IO.FileSystem.Default, Path.Combine(applicationInfo.DirectoryInfo.UserSettings, "appsettings.json"));
		// Sets the root "defaultDirectory" value to the application's default data directory every
		// time this method runs.
		appSettings.SetValue(SettingPath.Root, "defaultDirectory", applicationInfo.DataFileInfo.DefaultDirectory);
		hostBuilder.Properties["AppSettings"] = appSettings;
		return hostBuilder.Compose(delegate(CompositionGraph graph, IConfiguration _)
		{
			graph.RegisterInstance<IAppSettings>(appSettings);
		});
	}

	public static ICompositionHostBuilder UseOnDemandRibbonBuilder<T>(this ICompositionHostBuilder hostBuilder) where T : class, IOnDemandUIBuilder
	{
		return hostBuilder.Compose(delegate(CompositionGraph graph, IConfiguration _)
		{
			UseOnDemandBuilder<T>(graph);
		});
	}

	public static CompositionGraph UseOnDemandBuilder<T>(this CompositionGraph graph) where T : class, IOnDemandUIBuilder
	{
		// On the first call for a graph the factory is created and registered under both its
		// concrete type and IOnDemandUILoaderFactory; later calls skip registration and only
		// append the builder.
		if (!graph.IsOnDemandUILoadingConfigured(out var factory))
		{
			graph.RegisterInstance(factory);
			graph.RegisterInstance<IOnDemandUILoaderFactory>(factory);
		}
		graph.Collection.Append<IOnDemandUIBuilder, T>();
		return graph;
	}

	public static ICompositionHostBuilder UseRibbon(this ICompositionHostBuilder hostBuilder)
	{
		if (hostBuilder == null)
		{
			throw new ArgumentNullException("hostBuilder");
		}
		// The Lazy is created and stored at builder time, so code holding the builder via
		// TryRetrieveRibbonHostViewModel and the container's singleton get the same view model.
		Lazy<RibbonHostViewModel> ribbonHostViewModel = new Lazy<RibbonHostViewModel>(() => new RibbonHostViewModel());
		hostBuilder.Properties["RibbonHostViewModel"] = ribbonHostViewModel;
		return hostBuilder.Compose(delegate(CompositionGraph graph, IConfiguration _)
		{
			graph.RegisterSingleton<UIBuilder>();
			graph.RegisterSingleton((Func<RibbonHostViewModel>)(() => ribbonHostViewModel.Value));
			graph.RegisterSingleton((Func<RibbonViewModel>)(() => new RibbonViewModel()));
			graph.RegisterSingleton((Func<BackstageViewModel>)(() => new BackstageViewModel()));
			graph.RegisterSingleton((Func<DockViewModel>)(() => new DockViewModel()));
			// Resolves through the ribbon host, so the alert host is the one owned by the
			// singleton RibbonHostViewModel.
			graph.RegisterSingleton((Func<AlertHostViewModel>)(() => graph.GetInstance<RibbonHostViewModel>().AlertHost));
			// One singleton registration added under four service types, so IRibbonUIBuilder,
			// IUIBuilderVisitor, IUIBuilder and IWorkspaceBuilder all resolve to the same
			// RibbonUIBuilder instance.
			Registration registration = Lifestyle.Singleton.CreateRegistration<RibbonUIBuilder>((Func<RibbonUIBuilder>)(() => new RibbonUIBuilder(graph.GetInstance<UIBuilder>(), graph.GetInstance<RibbonViewModel>(), graph.GetInstance<BackstageViewModel>(), graph.GetInstance<DockViewModel>())), graph);
			graph.AddRegistration(typeof(IRibbonUIBuilder), registration);
			graph.AddRegistration(typeof(IUIBuilderVisitor), registration);
			graph.AddRegistration(typeof(IUIBuilder), registration);
			graph.AddRegistration(typeof(IWorkspaceBuilder), registration);
			graph.RegisterSingleton<IOnDemandUIBuilderVisitor, OnDemandRibbonUIBuilderVisitor>();
			// ShutdownOptions and WindowOptions are enabled here, which the ConfigureOptions calls
			// in the shutdown handler, drop handler, attachment and tooltip helpers add to.
			graph.UseOptions<ShutdownOptions>();
			graph.UseOptions<WindowOptions>();
			graph.UseShutdownHandler<WindowViewModelCleaner>();
			graph.RegisterBackgroundRunner<RibbonUILoadingBackgroundRunner>();
		});
	}

	public static ICompositionHostBuilder UseShellHostProgress(this ICompositionHostBuilder compositionHostBuilder)
	{
		// Called only for its side effect of creating and registering the tracker; a second call
		// changes nothing.
		compositionHostBuilder.GetShellHostStartProgress();
		return compositionHostBuilder;
	}

	public static ICompositionHostBuilder UseShutdownHandler<T>(this ICompositionHostBuilder hostBuilder) where T : class, IShutdownHandler
	{
		return hostBuilder.Compose(delegate(CompositionGraph graph, IConfiguration _)
		{
			graph.UseShutdownHandler<T>();
		});
	}

	public static void UseShutdownHandler<T>(this CompositionGraph graph) where T : class, IShutdownHandler
	{
		graph.RegisterSingleton<T>();
		graph.ConfigureOptions(delegate(ShutdownOptions options)
		{
			options.AddShutdownHandler<T>();
		});
	}

	public static ICompositionHostBuilder UseToolTipBuilder<T>(this ICompositionHostBuilder hostBuilder, T tooltipBuilder) where T : class, IToolTipBuilder
	{
		return hostBuilder.Compose(delegate(CompositionGraph graph, IConfiguration _)
		{
			graph.UseToolTipBuilder(tooltipBuilder);
		});
	}

	/// <summary>
	/// Adds the given instance to WindowOptions without registering it in the container.
	/// </summary>
	public static void UseToolTipBuilder<T>(this CompositionGraph graph, T tooltipBuilder) where T : class, IToolTipBuilder
	{
		graph.ConfigureOptions(delegate(WindowOptions options)
		{
			options.AddToolTipBuilder(tooltipBuilder);
		});
	}

	public static ICompositionHostBuilder UseWindowAttachment<T>(this ICompositionHostBuilder hostBuilder) where T : class, IWindowAttachment
	{
		return hostBuilder.Compose(delegate(CompositionGraph graph, IConfiguration _)
		{
			graph.UseWindowAttachment<T>();
		});
	}

	public static void UseWindowAttachment<T>(this CompositionGraph graph) where T : class, IWindowAttachment
	{
		graph.RegisterSingleton<T>();
		graph.ConfigureOptions(delegate(WindowOptions options)
		{
			options.AddAttachment<T>();
		});
	}

	public static ICompositionHostBuilder UseWindowViewModel(this ICompositionHostBuilder hostBuilder, Lazy<WindowViewModel> windowViewModel)
	{
		// The null check runs at once, but windowViewModel.Value is read only when WindowViewModel
		// is first resolved.
		if (windowViewModel == null)
		{
			throw new ArgumentNullException("windowViewModel");
		}
		return hostBuilder.Compose(delegate(CompositionGraph graph, IConfiguration _)
		{
			graph.RegisterSingleton((Func<WindowViewModel>)(() => windowViewModel.Value));
		});
	}

	public static ICompositionHostBuilder UseWpfCrashHandler(this ICompositionHostBuilder hostBuilder)
	{
		if (hostBuilder == null)
		{
			throw new ArgumentNullException("hostBuilder");
		}
		return hostBuilder.UseWpfInitializer<WpfCrashHandlerInitializer>();
	}

	/// <summary>
	/// Despite the name it has a side effect: when the key is missing it creates the factory,
	/// stores it and returns false, so the caller registers that factory once per graph; a stored
	/// value of another type yields true with a null factory.
	/// </summary>
	private static bool IsOnDemandUILoadingConfigured(this CompositionGraph graph, out OnDemandUILoaderFactory factory)
	{
		if (graph.Properties.TryGetValue("OnDemandRibbonUILoading", out var value))
		{
			factory = value as OnDemandUILoaderFactory;
			return true;
		}
		factory = new OnDemandUILoaderFactory(graph);
		graph.Properties["OnDemandRibbonUILoading"] = factory;
		return false;
	}

	private static void RegisterOnDemandUILoader(this CompositionGraph compositionGraph, OnDemandUILoaderAttribute attribute)
	{
		if (!compositionGraph.IsOnDemandUILoadingConfigured(out var factory))
		{
			compositionGraph.RegisterInstance(factory);
			compositionGraph.RegisterInstance<IOnDemandUILoaderFactory>(factory);
		}
		factory.RegisterOnDemandLoader(attribute);
	}

	private static void RegisterUILoader(this CompositionGraph compositionGraph, Type type)
	{
		compositionGraph.Collection.Append(typeof(IUILoaderElement), type);
	}

	/// <summary>
	/// Blends a pre-load tracker and a host-start tracker into one progress value, and switches
	/// which tracker hands out progress contexts once the host application is attached.
	/// </summary>
	private class ShellHostStartProgress : IHostStartProgress, IDisposable
	{
		private readonly IHostStartProgress _hostStartProgress;

		private readonly IHostStartProgress _preLoadProgress;

		private readonly Subject<Progress> _progressSubject;

		/// <summary>
		/// 0 while live and 1 after Dispose; Interlocked keeps disposal to a single run even across
		/// threads.
		/// </summary>
		private int _disposed;

		public ShellHostStartProgress(IHostStartProgress preLoadProgress, IHostStartProgress hostStartProgress)
		{
			_preLoadProgress = preLoadProgress ?? throw new ArgumentNullException("preLoadProgress");
			_hostStartProgress = hostStartProgress ?? throw new ArgumentNullException("hostStartProgress");
			CurrentHostStartProgress = _preLoadProgress;
			_progressSubject = new Subject<Progress>();
			// StartWith seeds each side with its current value so CombineLatest emits at once;
			// pre-load counts 20% and host start 80%, so 0.5 and 0.25 give 0.5 × 0.2 + 0.25 × 0.8
			// = 0.3, and a null side counts as zero.
			preLoadProgress.ProgressChanged.StartWith(preLoadProgress.Progress)
				.CombineLatest(hostStartProgress.ProgressChanged.StartWith(hostStartProgress.Progress), (Progress preLoad, Progress hostStart) => Progress.FromNormalizedPercentage((preLoad != null ? preLoad.NormalizedPercentage * 0.2 : 0d) + (hostStart != null ? hostStart.NormalizedPercentage * 0.8 : 0d)))
				.Subscribe(delegate(Progress progress)
				{
					// Progress is set before OnNext so subscribers reading Progress inside their
					// handler see the new value.
					Progress = progress;
					_progressSubject.OnNext(progress);
				});
		}

		/// <summary>
		/// Starts as the pre-load tracker; AttachToHostApplication changes it to the host-start
		/// tracker.
		/// </summary>
		private IHostStartProgress CurrentHostStartProgress { get; set; }

		public Progress Progress { get; private set; }

		public IObservable<Progress> ProgressChanged => _progressSubject;

		public void Dispose()
		{
			if (Interlocked.Exchange(ref _disposed, 1) != 0)
			{
				return;
			}
			_preLoadProgress?.TryDispose();
			_hostStartProgress?.TryDispose();
			// Pushes Progress.Complete before OnCompleted so subscribers receive a final completed
			// value before the stream ends.
			_progressSubject?.OnNext(Progress.Complete);
			_progressSubject?.OnCompleted();
			_progressSubject?.Dispose();
		}

		public IProgressContext GetProgressContext()
		{
			// CompareExchange with 1 and 1 reads the flag atomically without changing it, so any
			// call after Dispose throws.
			if (Interlocked.CompareExchange(ref _disposed, 1, 1) == 1)
			{
				throw new ObjectDisposedException("ShellHostStartProgress");
			}
			return CurrentHostStartProgress.GetProgressContext();
		}

		public void AttachToHostApplication(IHostApplicationLifetime hostApplicationLifetime)
		{
			// ApplicationStarted is a CancellationToken, so if the host has already started,
			// Register runs Dispose immediately, before the switch on the next line.
			hostApplicationLifetime.ApplicationStarted.Register(Dispose);
			CurrentHostStartProgress = _hostStartProgress;
		}
	}
}
