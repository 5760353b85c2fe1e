/*
 * Fluent builder for one TabItemViewModel<T> obtained from a parent tab, where IsCreator records
 * whether the call that made this builder added the item. Configuration calls change the shared
 * item directly, while DisposeAsync and IfCreated act only for the creator. Trigger and When
 * subscriptions are registered with the item itself, so they end when the item is disposed, and
 * the DisposeWith overloads hand the item to an outside lifetime owner.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using ReactiveUI;
using EvsaLix.Extensions;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.Templating;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.Extensions.ValueTypes;

namespace EvsaLix.UI.Views
{
	internal sealed class TabItemBuilder<T> : ITabItemBuilder<T>, IAsyncDisposable where T : class, IViewModel
	{
		public TabItemBuilder(TabItemViewModel<T> tabItem, bool created)
		{
			_tabItem = tabItem ?? throw new ArgumentNullException(nameof(tabItem));
			IsCreator = created;
		}

		public bool IsCreator { get; }

		public ValueTask DisposeAsync()
		{
			// Only the builder that created the shared tab item disposes it.
			return IsCreator ? _tabItem?.DisposeAsync() ?? default : default;
		}

		/// <summary>
		/// Registers the item whatever IsCreator is, so the owner disposes it even when another
		/// builder created it.
		/// </summary>
		public ITabItemBuilder<T> DisposeWith(CompositeDisposable compositeDisposable)
		{
			if (compositeDisposable == null)
			{
				throw new ArgumentNullException(nameof(compositeDisposable));
			}

			compositeDisposable.Add(_tabItem);
			return this;
		}

		public ITabItemBuilder<T> DisposeWith(IViewModel viewModel)
		{
			if (viewModel == null)
			{
				throw new ArgumentNullException(nameof(viewModel));
			}

			_tabItem.TryDisposeWith(viewModel);
			return this;
		}

		public ITabItemBuilder<T> DisposeWith(DisposableBase disposableBase)
		{
			if (disposableBase == null)
			{
				throw new ArgumentNullException(nameof(disposableBase));
			}

			disposableBase.AddDisposable(_tabItem);
			return this;
		}

		public ITabItemBuilder<T> ConfigureTab(Action<ITabItem> tabAction)
		{
			if (tabAction is null)
			{
				throw new ArgumentNullException(nameof(tabAction));
			}

			tabAction(_tabItem);
			return this;
		}

		public ITabItemBuilder<T> TriggerEnabled(IObservable<bool> enabledObservable)
		{
			if (enabledObservable is null)
			{
				throw new ArgumentNullException(nameof(enabledObservable));
			}

			// The disposable returned by the trigger is owned by the tab item, so the trigger
			// stops when the item is disposed.
			_tabItem.AddEnabledTrigger(enabledObservable).DisposeWith(_tabItem);
			return this;
		}

		public ITabItemBuilder<T> TriggerVisibility(IObservable<bool> visiblityObservable)
		{
			if (visiblityObservable is null)
			{
				throw new ArgumentNullException(nameof(visiblityObservable));
			}

			_tabItem.AddVisibilityTrigger(visiblityObservable).DisposeWith(_tabItem);
			return this;
		}

		public ITabItemBuilder<T> WhenEnabled(Action enabledAction)
		{
			if (enabledAction is null)
			{
				throw new ArgumentNullException(nameof(enabledAction));
			}

			// WhenAnyValue emits the current IsEnabled first, so the action runs immediately if
			// the item is already enabled, then on each change to true.
			_tabItem.WhenAnyValue(x => x.IsEnabled)
				.Where(v => v)
				.Subscribe(_ =>
				{
					enabledAction();
				}).DisposeWith(_tabItem);

			return this;
		}

		public ITabItemBuilder<T> WhenDisabled(Action disabledAction)
		{
			if (disabledAction is null)
			{
				throw new ArgumentNullException(nameof(disabledAction));
			}

			_tabItem.WhenAnyValue(x => x.IsEnabled)
				.Where(v => !v)
				.Subscribe(_ =>
				{
					disabledAction();
				}).DisposeWith(_tabItem);

			return this;
		}

		public ITabItemBuilder<T> WithCaption(string caption)
		{
			_tabItem.Caption = caption;
			return this;
		}

		public ITabItemBuilder<T> WithSortOrder(int sortOrder)
		{
			// Casts without a range check, so any int becomes a SortOrder value.
			_tabItem.SortOrder = (SortOrder)sortOrder;
			return this;
		}

		public ITabItemBuilder<T> WithSortOrder(SortOrder sortOrder)
		{
			_tabItem.SortOrder = sortOrder;
			return this;
		}

		public ITabItemBuilder<T> WithTemplate(IDataTemplateProvider uiTemplate)
		{
			// A null template throws before the item is changed.
			_tabItem.UITemplate = uiTemplate ?? throw new ArgumentNullException(nameof(uiTemplate));
			return this;
		}

		/// <summary>
		/// Runs the callback synchronously and only for the creator, so shared settings are applied
		/// once; the builder returns itself either way.
		/// </summary>
		public ITabItemBuilder<T> IfCreated(Action<ITabItemBuilder<T>> createdAction)
		{
			if (IsCreator)
			{
				createdAction(this);
			}

			return this;
		}

		private readonly TabItemViewModel<T> _tabItem;
	}
}
