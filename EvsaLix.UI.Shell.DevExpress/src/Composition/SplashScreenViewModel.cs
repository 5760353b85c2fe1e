/*
 * Adds an Icon URI to the DevExpress splash view-model and raises change notification through
 * SetValue.
 */
using System;

namespace EvsaLix.UI.Shell.Composition
{
    internal sealed class SplashScreenViewModel : DevExpress.Mvvm.DXSplashScreenViewModel
    {
        private Uri _icon;

        public Uri Icon
        {
            get => _icon;
            set => SetValue(ref _icon, value);
        }
    }
}
