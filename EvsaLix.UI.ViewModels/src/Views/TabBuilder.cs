/*
 * Fluent builder over one TabViewModel that other builders may share. The created flag records
 * whether this builder made the tab, and only then does Dispose release it and IfCreated run its
 * callback. BuildTabItem and BuildGroupedTabItem get or add a child item on the tab, pass a child
 * builder to the caller's async callback, and return that builder so the caller can later dispose
 * what it added. The trigger and When methods attach observables or subscriptions whose lifetime
 * is tied to the tab.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using EvsaLix.Extensions;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.Extensions.ValueTypes;

namespace EvsaLix.UI.Views
{
	public sealed class TabBuilder : ITabBuilder, IDisposable
	{
		public TabBuilder(IUIBuilder uiBuilder, TabViewModel tab, bool created)
		{
			_uiBuilder = uiBuilder ?? throw new ArgumentNullException(nameof(uiBuilder));
			_tab = tab ?? throw new ArgumentNullException(nameof(tab));

			IsCreator = created;
		}

		public bool IsCreator { get; }

		public void Dispose()
		{
			// Disposes the shared tab only when this builder created it, so other users keep it.
			if (IsCreator)
			{
				_tab?.TryDispose();
			}
		}

		public Task<IAsyncDisposable> BuildTabItem<T>(string name, Func<ITabItemBuilder<T>, Task> tabItemBuilder) where T : class, IViewModel
		{
			// The view model is built by the UI builder before the item is looked up, so it is
			// created even when an existing item is reused.
			return BuildTabItem(name, _uiBuilder.BuildViewModel<T>(), tabItemBuilder);
		}

		public async Task<IAsyncDisposable> BuildTabItem<T>(string name, T viewModel, Func<ITabItemBuilder<T>, Task> tabItemBuilder) where T : class, IViewModel
		{
			if (tabItemBuilder == null)
				throw new ArgumentNullException(nameof(tabItemBuilder));

			if (string.IsNullOrWhiteSpace(name))
				throw new ArgumentNullException(nameof(name));

			var newTabItem = new TabItemViewModel<T>(name, viewModel);
			// GetOrAddTab may return an item already present instead of newTabItem, and the
			// reference check then tells the child builder whether it owns the item; if the
			// returned item is not a TabItemViewModel<T>, the cast gives null and the
			// TabItemBuilder constructor throws.
			var tabItem = _tab.GetOrAddTab(newTabItem) as TabItemViewModel<T>;

			var builder = new TabItemBuilder<T>(tabItem, ReferenceEquals(newTabItem, tabItem));
			await tabItemBuilder.Invoke(builder).ConfigureAwait(false);

			// The builder is returned only after the callback completes, and disposing it releases
			// the item only when this call added it.
			return builder;
		}

		public async Task<IAsyncDisposable> BuildGroupedTabItem(string name, Func<IGroupedTabItemBuilder, Task> tabItemBuilder)
		{
			if (tabItemBuilder == null)
				throw new ArgumentNullException(nameof(tabItemBuilder));

			if (string.IsNullOrWhiteSpace(name))
				throw new ArgumentNullException(nameof(name));

			var newTabItem = new GroupedTabItemViewModel(name);
			var tabItem = _tab.GetOrAddTab(newTabItem) as GroupedTabItemViewModel;

			var builder = new GroupedTabItemBuilder(_uiBuilder, tabItem, ReferenceEquals(newTabItem, tabItem));
			await tabItemBuilder.Invoke(builder).ConfigureAwait(false);

			return builder;
		}

		public ITabBuilder TriggerVisibility(IObservable<bool> visibilityObservable)
		{
			if (visibilityObservable is null)
			{
				throw new ArgumentNullException(nameof(visibilityObservable));
			}

			_tab.AddVisibilityTrigger(visibilityObservable);
			return this;
		}

		public ITabBuilder TriggerEnabled(IObservable<bool> enabledObservable)
		{
			if (enabledObservable is null)
			{
				throw new ArgumentNullException(nameof(enabledObservable));
			}

			_tab.AddEnabledTrigger(enabledObservable);
			return this;
		}

		public ITabBuilder WhenEnabled(Action enabledAction)
		{
			if (enabledAction is null)
			{
				throw new ArgumentNullException(nameof(enabledAction));
			}

			// WhenAnyValue emits the current value on subscribe, so an already enabled tab runs
			// the action at once and again on each later switch to enabled; the subscription is
			// disposed with the tab.
			_tab.WhenAnyValue(x => x.IsEnabled)
				.Where(v => v)
				.Subscribe(_ =>
				{
					enabledAction();
				}).TryDisposeWith((IViewModel)_tab);

			return this;
		}

		public ITabBuilder WhenDisabled(Action disabledAction)
		{
			if (disabledAction is null)
			{
				throw new ArgumentNullException(nameof(disabledAction));
			}

			_tab.WhenAnyValue(x => x.IsEnabled)
				.Where(v => !v)
				.Subscribe(_ =>
				{
					disabledAction();
				}).TryDisposeWith((IViewModel)_tab);

			return this;
		}

		public ITabBuilder WithCaption(string caption)
		{
			_tab.Caption = caption;
			return this;
		}

		public ITabBuilder WithSortOrder(int sortOrder)
		{
			// The integer is cast without a range check, so 3 becomes (SortOrder)3 whether or not
			// that value is named.
			_tab.SortOrder = (SortOrder)sortOrder;
			return this;
		}

		public ITabBuilder WithSortOrder(SortOrder sortOrder)
		{
			_tab.SortOrder = sortOrder;
			return this;
		}

		public async Task<ITabBuilder> IfCreated(Func<ITabBuilder, Task> createdAction)
		{
			if (IsCreator)
			{
				await createdAction(this).ConfigureAwait(false);
			}

			return this;
		}

		public ITabBuilder Configure(Action<TabViewModel> tabAction)
		{
			if (tabAction is null)
				throw new ArgumentNullException(nameof(tabAction));

			tabAction(_tab);
			return this;
		}

		private readonly TabViewModel _tab;
		private readonly IUIBuilder _uiBuilder;
	}
}
