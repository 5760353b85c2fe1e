/*
 * Keeps IsChecked and an IVisibleAware target's IsVisible in two-way sync, and hides the toggle
 * itself while an enablable target is disabled. Target visibility changes, starting with the
 * current value, set IsChecked; IsChecked changes are written back only when they differ from the
 * target, so the two subscriptions do not keep feeding each other.
 */
using System;
using System.Reactive.Linq;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Views;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels
{
    public class VisibilityToggleViewModel : ToggleViewModel, IKeyTipNavigable
    {
        private readonly IVisibleAware _visibleAware;

        public VisibilityToggleViewModel(string name, string displayName, IVisibleAware visibleAware,
            IconDescriptor? icon = null, string? keyTip = null) : base(name, displayName, icon, keyTip)
        {
            _visibleAware = visibleAware;

            // These checks run after the base constructor, so an empty name is rejected too, with
            // an ArgumentNullException.
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (visibleAware == null)
            {
                throw new ArgumentNullException(nameof(visibleAware));
            }

            visibleAware.VisibleChange.StartWith(visibleAware.IsVisible).Subscribe(visible =>
                {
                    IsChecked = visible;
                })
                .DisposeWith(this);
            // The Where filter skips values the target already has, such as those that just
            // arrived from VisibleChange.
            this.WhenAnyValue(x => x.IsChecked).Where(isChecked => visibleAware.IsVisible != isChecked)
                .Subscribe(isChecked =>
                {
                    visibleAware.IsVisible = isChecked;
                })
                .DisposeWith(this);

            // For IEnablable targets the toggle's own IsVisible follows IsEnabled, starting with
            // its current value; other targets leave the toggle visible.
            if (visibleAware is IEnablable enablable)
            {
                enablable.EnableChange.StartWith(enablable.IsEnabled).Subscribe(enabled =>
                    {
                        IsVisible = enabled;
                    })
                    .DisposeWith(this);
            }
            else
            {
                IsVisible = true;
            }
        }

        protected override bool Toggle()
        {
            // Flips the target directly and returns the target's new visibility.
            _visibleAware.IsVisible = !_visibleAware.IsVisible;
            return _visibleAware.IsVisible;
        }
    }
}
