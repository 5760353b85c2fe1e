/*
 * Shows a DevExpress splash screen during application startup and feeds it host start progress.
 * The constructor fills one view-model from the application info. Show builds the window and
 * displays it with that view-model. UseHostProgress pushes each progress value into the view-model
 * until the stream completes, and completion closes the splash. Show must run before Close or that
 * completion, since both use the manager that Show creates.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using EvsaLix.Application;
using EvsaLix.Composition;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;

namespace EvsaLix.UI.Shell.Composition
{
    // Ensure there are no references to types within this type when a new CymenexSplashScreen is being created
    // This is due to them not supporting being loaded within the same assembly
    internal sealed class DXSplashWrapper : ISplashWindow
    {
        private readonly DXSplashScreenViewModel _splashScreenViewModel;
        private SplashScreenManager _splashScreen;

        public DXSplashWrapper(IApplicationInfo applicationInfo)
        {
            // Created as the local subclass so that an Icon can be set. Logo and Icon stay null
            // when GraphicsInfo is null.
            _splashScreenViewModel = new SplashScreenViewModel
            {
                Title = applicationInfo.DisplayName,
                IsIndeterminate = false,
                Copyright = applicationInfo.Copyright,
                Progress = 0,
                Logo = applicationInfo.GraphicsInfo?.LogoSource,
                Icon = applicationInfo.GraphicsInfo?.IconSource
            };
        }

        public void Show()
        {
            _splashScreen =
                SplashScreenManager.Create(() =>
                    {
                        var splashScreenWindow = new CymenexSplashScreen();

                        var behaviors = Interaction.GetBehaviors(splashScreenWindow);

                        var resourcesBehavior =
                            behaviors.OfType<SplashScreenResourcesBehavior>().FirstOrDefault();

                        if (resourcesBehavior != null)
                        {
                            // Only the first SplashScreenResourcesBehavior found is removed before
                            // the window is returned.
                            behaviors.Remove(resourcesBehavior);
                        }

                        return splashScreenWindow;
                    },
                    _splashScreenViewModel);

            _splashScreen.Show(null, WindowStartupLocation.CenterOwner, true, InputBlockMode.None, 700);
        }

        public void UseHostProgress(IHostStartProgress hostStartProgress)
        {
            // StartWith sends the current Progress first, so the bar is set before the next change
            // arrives. Close here is the completion handler, not an error handler.
            hostStartProgress.ProgressChanged
                              .StartWith(hostStartProgress.Progress)
                              .Subscribe(SetProgress, Close);
        }

        public void Close()
        {
            _splashScreen.Close();
        }

        private void SetMessage(string message)
        {
            _splashScreenViewModel.Status = message;
        }

        private void SetProgress(Progress progress)
        {
            _splashScreenViewModel.Progress = progress.NormalizedPercentage;
        }
    }
}
