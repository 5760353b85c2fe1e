/*
 * Drives a toggle from a setter and an observable: each value from the observable sets IsChecked,
 * and each IsChecked change is forwarded to the setter.
 */
using System;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Views;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels
{
    public class ObservableToggleViewModel : ToggleViewModel
    {
        private readonly Action<bool> _setter;

        public ObservableToggleViewModel(string name, string displayName,
            Action<bool> setter, IObservable<bool> observable,
            IconDescriptor? icon = null, string? keyTip = null)
            : base(name, displayName, icon, keyTip)
        {
            _setter = setter;

            observable.Subscribe(visible => { IsChecked = visible; }).DisposeWith(this);

            // WhenAnyValue emits the current value on subscription, so the setter is called once
            // during construction.
            this.WhenAnyValue(x => x.IsChecked).Subscribe(setter).DisposeWith(this);
        }

        protected override bool Toggle()
        {
            // Requests the opposite state through the setter, then returns IsChecked as it stands
            // after that call.
            _setter(!IsChecked);
            return IsChecked;
        }
    }
}
