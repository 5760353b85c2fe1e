/*
 * Collects the shell, window view model, view and view-model factories, shutdown broadcaster,
 * persister selector and user input factory, and forwards each registration call to one of them.
 * Types passed in are turned into instances by the view factory, registered with the shell or
 * shutdown broadcaster, and returned to the caller. Loaders reach the builder through the visitor
 * Load and PreLoad overloads, which hand the same instance back to the loader.
 */
using System;
using System.Windows;
using System.Threading.Tasks;
using EvsaLix.Extensions;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.Configuration;

namespace EvsaLix.UI.Views
{
	/// <summary>
	/// Entry point given to UI loaders; visitor overloads dispatch by loader kind, and only
	/// IUILoader instances are run.
	/// </summary>
	public class UIBuilder : IUIBuilder, IUIBuilderVisitor
	{
		/// <summary>
		/// Passing null for any argument except the user input factory throws here, so the members
		/// below use those dependencies without further checks.
		/// </summary>
		public UIBuilder(IShell mainShell,
			WindowViewModel windowViewModel,
			IViewFactory viewFactory,
			IViewModelFactory viewModelFactory,
			IShutdownBroadcaster shutdownBroadcaster,
			IPersisterSelector persisterSelector,
			UserInput.IUserInputFactory userInputFactory)
		{
			MainShell = mainShell ?? throw new ArgumentNullException(nameof(mainShell));
			ViewModel = windowViewModel ?? throw new ArgumentNullException(nameof(windowViewModel));
			ViewFactory = viewFactory ?? throw new ArgumentNullException(nameof(viewFactory));
			ViewModelFactory = viewModelFactory ?? throw new ArgumentNullException(nameof(viewModelFactory));
			ShutdownBroadcaster = shutdownBroadcaster ?? throw new ArgumentNullException(nameof(shutdownBroadcaster));
			PersisterSelector = persisterSelector?? throw new ArgumentNullException(nameof(persisterSelector));
			// The user input factory is not null-checked, unlike the other dependencies.
			UserInputFactory = userInputFactory;
		}

		protected IShell MainShell { get; }

		protected WindowViewModel ViewModel { get; }

		protected IShutdownBroadcaster ShutdownBroadcaster { get; }

		protected IViewFactory ViewFactory { get; }

		protected IViewModelFactory ViewModelFactory { get; }

		public IPersisterSelector PersisterSelector { get; }

		protected UserInput.IUserInputFactory UserInputFactory { get; }

		public T BuildViewModel<T>() where T : class, IViewModel
		{
			// TabBuilder's BuildTabItem overload without a view model calls this through
			// IUIBuilder to create the item's view model.
			return ViewModelFactory.BuildViewModel<T>();
		}

		public UserInput.IUserInputProvider CreateInputProvider(string context = null)
		{
			// Each call makes a new provider over the same shared user input factory, and the
			// context defaults to null.
			return new UserInput.UserInputProvider(UserInputFactory, context);
		}

		public void AddAccelerator(Accelerator accelerator)
		{
			// Discard assignment used only to throw on null.
			_ = accelerator ?? throw new ArgumentNullException(nameof(accelerator));
			MainShell.AddAccelerator(accelerator);
		}

		public IWindowAttachment AddAttachment(Type type)
		{
			// The attachment is registered with the shell and then returned, so the caller can
			// keep working with the same instance the shell holds.
			var builtAttachment = ViewFactory.BuildAttachment(type);
			MainShell.AddAttachment(builtAttachment);

			return builtAttachment;
		}

		public IDropHandler AddDropHandler(Type type)
		{
			var dropHandler = ViewFactory.BuildDropHandler(type);
			MainShell.AddDropHandler(dropHandler);

			return dropHandler;
		}

		public void AddHeaderItem(IWindowHeaderItem headerItem)
		{
			ViewModel.AddHeaderItem(headerItem);
		}

		public void AddShutdownHandler<T>(T handler) where T : class, IShutdownHandler
		{
			ShutdownBroadcaster.AddShutdownHandler(handler);
		}

		public IShutdownHandler AddShutdownHandler(Type t)
		{
			// Unlike the generic overload, which registers an instance the caller already has,
			// this one first builds the handler from a type through the view factory.
			var handler = ViewFactory.BuildShutdownHandler(t);
			ShutdownBroadcaster.AddShutdownHandler(handler);
			return handler;
		}

		public void AddResourceDictionary(Uri resourceUri)
		{
			if (resourceUri is null)
				throw new ArgumentNullException(nameof(resourceUri));

			// Resource dictionaries must be loaded and merged on the UI thread, so the work is
			// posted to it.
			UserInterfaceTask.OnMain.Invoke(() =>
			{
				var newResourceDictionary = XamlHelper.LoadResourceDictionary(resourceUri);
				XamlHelper.ApplicationLevel.MergeResources(newResourceDictionary);
			});
		}

		public void AddToolTipBuilder(IToolTipBuilder toolTipBuilder)
		{
			// The registration goes to a static call on ContextualToolTip, not to any dependency
			// held by this builder.
			ContextualToolTip.RegisterToolTipBuilder(toolTipBuilder);
		}

		/// <summary>
		/// Plain loader elements and ribbon loaders are no-ops in this builder.
		/// </summary>
		public Task Load(IUILoaderElement loaderElement)
		{
			return Task.CompletedTask;
		}

		public Task Load(IUILoader uiLoader)
		{
			// The loader receives this builder, so its Load can call the registration methods
			// above.
			return uiLoader.Load(this);
		}

		public Task Load(IRibbonUILoader ribbonUILoader)
		{
			return Task.CompletedTask;
		}

		public Task PreLoad(IUILoaderElement loaderElement)
		{
			return Task.CompletedTask;
		}

		public Task PreLoad(IUILoader uiLoader)
		{
			return uiLoader.PreLoad(this);
		}

		public Task PreLoad(IRibbonUILoader ribbonUILoader)
		{
			return Task.CompletedTask;
		}
	}
}
