/*
 * Base for named on/off toggles with an optional icon and key tip, ordered by SortOrder.
 * ToggleIsCheckedCommand runs the subclass's Toggle on a thread-pool task, raises a change
 * notification for IsChecked, and emits the value Toggle returned. Subclasses assign IsChecked and
 * IsVisible from their own sources through the protected setters.
 */
using System.Reactive;
using System.Threading.Tasks;
using EvsaLix.Extensions.ValueTypes;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels
{
    public abstract class ToggleViewModel : ViewModelBase
    {
        private IconDescriptor? _icon;
        private bool _isChecked;
        private bool _isVisible;
        private string? _keyTip;
        private SortOrder _sortOrder;

        protected ToggleViewModel(string name, string displayName, IconDescriptor? icon = null,
            string? keyTip = null)
        {
            Name = name;
            DisplayName = displayName;
            KeyTip = keyTip;
            Icon = icon;
            ToggleIsCheckedCommand =
                ReactiveCommand.CreateFromTask(async _ => await Task.Run(() =>
                {
                    var v = Toggle();
                    // Raised explicitly after Toggle, even when Toggle did not assign IsChecked
                    // itself, so bindings re-read the value.
                    NotifyOfPropertyChange(nameof(IsChecked));
                    return v;
                }).ConfigureAwait(false)).DisposeWith(this);

            // Visible by default; subclasses may change this afterwards.
            IsVisible = true;
        }

        public ReactiveCommand<Unit, bool> ToggleIsCheckedCommand { get; }

        public bool IsVisible
        {
            get => _isVisible;
            protected set => UpdateProperty(ref _isVisible, value);
        }

        public string Name { get; }

        public string DisplayName { get; }

        public bool IsChecked
        {
            get => _isChecked;
            protected set => UpdateProperty(ref _isChecked, value);
        }

        public IconDescriptor? Icon
        {
            get => _icon;
            private set => UpdateProperty(ref _icon, value);
        }

        public string? KeyTip
        {
            get => _keyTip;
            set => UpdateProperty(ref _keyTip, value);
        }

        public SortOrder SortOrder
        {
            get => _sortOrder;
            set => UpdateProperty(ref _sortOrder, value);
        }

        /// <summary>
        /// Implementations flip their own state and return the resulting checked value, which
        /// ToggleIsCheckedCommand emits.
        /// </summary>
        protected abstract bool Toggle();
    }
}
