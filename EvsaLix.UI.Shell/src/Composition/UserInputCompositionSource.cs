/*
 * Registers the user-input services in the composition graph. The factory and the provider are
 * singletons, and every other service is resolved through the provider. The message box, dialog
 * host and lightbox launcher are singletons taken from the provider's main dialog host. The three
 * file and folder browsers are transient, so each request gets a new one. Configure does nothing.
 */
using EvsaLix.UI.UserInput;
using System.Windows;
using EvsaLix.Composition;
using Microsoft.Extensions.Configuration;
using SimpleInjector;
using EvsaLix.UI.Shell.UserInput;
using EvsaLix.UI;

namespace EvsaLix.UI.Shell.Composition
{
    public class UserInputCompositionSource : ICompositionSource
    {
        public void Configure(CompositionGraph compositionGraph, IConfiguration configuration)
        {

        }

        public void Compose(EvsaLix.Composition.CompositionGraph graph, IConfiguration configuration)
        {
            graph.RegisterSingleton<IUserInputFactory, DefaultUserInputFactory>();
            graph.RegisterSingleton<IUserInputProvider, UserInputProvider>();

            // Register the main message box
            graph.RegisterSingleton(() =>
            {
                // The lambda runs on the first request and not at registration, so the provider it
                // asks for is already registered; the registered service type is inferred from the
                // property's type.
                return graph.GetInstance<IUserInputProvider>().MainDialogHost.MessageBox;
            });

            // Register the main dialog host
            graph.RegisterSingleton(() =>
            {
                return graph.GetInstance<IUserInputProvider>().MainDialogHost;
            });

            // Register rather than RegisterSingleton, so each resolve calls NewFolderBrowser and
            // hands out a separate browser instance.
            graph.Register<IFolderBrowser>(() =>
            {
                return graph.GetInstance<IUserInputProvider>().NewFolderBrowser();
            });

            graph.Register<ISaveFileBrowser>(() =>
            {
                return graph.GetInstance<IUserInputProvider>().NewSaveFileBrowser();
            });

            graph.Register<IOpenFileBrowser>(() =>
            {
                return graph.GetInstance<IUserInputProvider>().NewOpenFileBrowser();
            });

            // Register the main lightbox launcher
            graph.RegisterSingleton(() =>
            {
                return graph.GetInstance<IUserInputProvider>().MainDialogHost.LightboxLauncher;
            });
        }
    }
}
