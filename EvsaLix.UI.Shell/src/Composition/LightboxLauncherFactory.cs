/*
 * Obsolete factory that builds a LightboxLauncher for a named host, using the container's
 * IViewModelFactory. That view-model factory is resolved lazily on the first CreateLauncherForHost
 * call rather than in the constructor. CreateLauncherForHost is itself marked obsolete as an
 * error, so direct calls to it do not compile.
 */
using System;
using EvsaLix.UI.UserInput;
using EvsaLix.UI.Views;
using JetBrains.Annotations;
using EvsaLix.Extensions;
using SimpleInjector;

namespace EvsaLix.UI.Shell.Composition
{
    [UsedImplicitly]
    [Obsolete("Create a lightbox by creating the view model that implements ILightboxSource and calling IScreenService.Show")]
    internal class LightboxLauncherFactory : ILightboxLauncherFactory
    {
        private readonly Lazy<IViewModelFactory> _viewModelFactory;

        public LightboxLauncherFactory(Container container)
        {
            _viewModelFactory = new Lazy<IViewModelFactory>(container.GetInstance<IViewModelFactory>);
        }

        [Obsolete("Create a lightbox by creating the view model that implements ILightboxSource and calling IScreenService.Show", true)]
        public ILightboxLauncher CreateLauncherForHost(string host)
        {
            return new LightboxLauncher(host, _viewModelFactory.Value);
        }
    }
}
