/*
 * Fluent builder over one ViewGroupViewModel<T>. Unlike the tab builders it has no creator flag,
 * so DisposeAsync always disposes the group. Caption, sort order, template and the Configure
 * methods change the group or its Content directly, and every trigger and When subscription is
 * registered with the group so it ends when the group is disposed.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.Extensions.ValueTypes;

namespace EvsaLix.UI.Views
{
	public sealed class ViewGroupBuilder<T> : IAsyncDisposable, IViewGroupBuilder<T> where T : class, IViewModel
	{
		public ViewGroupBuilder(ViewGroupViewModel<T> group)
		{
			_group = group ?? throw new ArgumentNullException(nameof(group));
		}

		public ValueTask DisposeAsync()
		{
			return _group?.DisposeAsync() ?? default;
		}

		public IViewGroupBuilder<T> WithCaption(string caption)
		{
			_group.Caption = caption;
			return this;
		}

		public IViewGroupBuilder<T> WithSortOrder(int sortOrder)
		{
			// Any int is cast to SortOrder unchecked.
			_group.SortOrder = (SortOrder)sortOrder;
			return this;
		}

		public IViewGroupBuilder<T> WithSortOrder(SortOrder sortOrder)
		{
			_group.SortOrder = sortOrder;
			return this;
		}

		public IViewGroupBuilder<T> WithTemplate(UI.Templating.IDataTemplateProvider templateScope)
		{
			_group.UITemplate = templateScope ?? throw new ArgumentNullException(nameof(templateScope));

			return this;
		}

		public IViewGroupBuilder<T> ConfigureGroup(Action<IViewGroup<T>> groupAction)
		{
			if (groupAction == null)
				throw new ArgumentNullException(nameof(groupAction));

			groupAction.Invoke(_group);
			return this;
		}

		public IViewGroupBuilder<T> ConfigureContent(Action<T> contentAction)
		{
			if (contentAction == null)
				throw new ArgumentNullException(nameof(contentAction));

			// The action receives the group's Content, the view model of type T, not the group
			// itself.
			contentAction.Invoke(_group.Content);
			return this;
		}

		public IViewGroupBuilder<T> TriggerVisibility(IObservable<bool> visibilityObservable)
		{
			_group.AddVisibilityTrigger(visibilityObservable).DisposeWith(_group);
			return this;
		}

		public IViewGroupBuilder<T> TriggerEnabled(IObservable<bool> enabledObservable)
		{
			_group.AddEnabledTrigger(enabledObservable).DisposeWith(_group);
			return this;
		}

		public IViewGroupBuilder<T> WhenEnabled(Action enabledAction)
		{
			// WhenAnyValue emits the current IsEnabled on subscribe, so the action runs at once if
			// the group is already enabled and again on each later change to enabled.
			_group.WhenAnyValue(g => g.IsEnabled)
				.Where(v => v)
				.Subscribe(_ =>
				{
					enabledAction();
				}).DisposeWith(_group);

			return this;
		}

		public IViewGroupBuilder<T> WhenDisabled(Action disabledAction)
		{
			_group.WhenAnyValue(g => g.IsEnabled)
				.Where(v => !v)
				.Subscribe(_ =>
				{
					disabledAction();
				}).DisposeWith(_group);

			return this;
		}

		public IViewGroupBuilder<T> WhenHidden(Action hiddenAction)
		{
			// Like the enabled handlers, this fires for the current IsVisible on subscribe, so an
			// already hidden group runs the action immediately.
			_group.WhenAnyValue(g => g.IsVisible)
				.Where(v => !v)
				.Subscribe(_ =>
				{
					hiddenAction();
				}).DisposeWith(_group);

			return this;
		}

		public IViewGroupBuilder<T> WhenShown(Action shownAction)
		{
			_group.WhenAnyValue(g => g.IsVisible)
				.Where(v => v)
				.Subscribe(_ =>
				{
					shownAction();
				}).DisposeWith(_group);

			return this;
		}

		private readonly ViewGroupViewModel<T> _group;
	}
}
