/*
 * Holds toggle view models in a cache keyed by Name and exposes them as a list sorted by SortOrder
 * for binding. Each Add method wraps either an IVisibleAware target or a setter with an observable
 * in a toggle, gives it a default sort position when none is passed, and inserts it. Because
 * entries are keyed by Name, adding a toggle whose name already exists replaces the earlier entry.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Views;
using DynamicData;
using DynamicData.Binding;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels
{
    public class DisplayToggleViewModel : ViewModelBase
    {
        private readonly SourceCache<ToggleViewModel, string> _displaysSource;

        public DisplayToggleViewModel()
        {
            // The key selector is Name, so AddOrUpdate with an existing name replaces that entry
            // rather than adding a second one.
            _displaysSource = new SourceCache<ToggleViewModel, string>(vm => vm.Name).DisposeWith(this);

            // AutoRefresh re-sorts when any item's SortOrder changes later, and binding happens on
            // the UI scheduler, so Displays changes on the UI thread after an Add.
            _displaysSource.Connect()
                .AutoRefresh(x => x.SortOrder)
                .Sort(OrderedComparer<ToggleViewModel>.OrderBy(x => x.SortOrder))
                .ObserveOnUIScheduler()
                .Bind(out var displays)
                .Subscribe()
                .DisposeWith(this);

            Displays = displays;
        }

        public IReadOnlyList<ToggleViewModel> Displays { get; }

        public ObservableToggleViewModel AddAsyncToggle(string name, string displayName, Func<bool, Task> setter,
            IObservable<bool> observable, IconDescriptor? icon, string? keyTip,
            SortOrder? sortOrder = null)
        {
            // AsyncHelper.RunSync adapts the Func<bool, Task> setter to the Action<bool> the
            // toggle expects, blocking the caller until the returned task finishes.
            var toggle = new ObservableToggleViewModel(name, displayName, v => AsyncHelper.RunSync(() => setter(v)),
                observable, icon, keyTip)
            {
                // The default position is computed before insertion: with three entries present,
                // the new toggle gets SortOrder 4.
                SortOrder = sortOrder ?? new SortOrder(_displaysSource.Count + 1)
            };
            _displaysSource.AddOrUpdate(toggle);
            return toggle;
        }

        public VisibilityToggleViewModel AddToggle(string name, string displayName, IVisibleAware display,
            IconDescriptor? icon, string? keyTip, SortOrder? sortOrder = null)
        {
            var toggle = new VisibilityToggleViewModel(name, displayName, display, icon, keyTip)
                {SortOrder = sortOrder ?? new SortOrder(_displaysSource.Count + 1)};
            _displaysSource.AddOrUpdate(toggle);
            return toggle;
        }
        
        public ObservableToggleViewModel AddToggle(string name, string displayName, Action<bool> setter,
            IObservable<bool> observable, IconDescriptor? icon, string? keyTip, SortOrder? sortOrder = null)
        {
            var toggle = new ObservableToggleViewModel(name, displayName, setter, observable, icon, keyTip)
                {SortOrder = sortOrder ?? new SortOrder(_displaysSource.Count + 1)};
            _displaysSource.AddOrUpdate(toggle);
            return toggle;
        }
    }
}
