/*
 * Opens a wizard as a critical-priority content lightbox built from a UI template. The setup
 * callback first subscribes LastReachedPageReceived so that reaching the last page cancels the
 * view model, then executes CompleteCommand, and only then awaits the optional configureAction;
 * completeAction is passed to the launcher unchanged.
 */
using EvsaLix.UI.Templating;
using EvsaLix.UI.Templates;
using EvsaLix.UI.UserInput;
using EvsaLix.UI.Views;
using System;
using System.Reactive;
using System.Threading.Tasks;

namespace EvsaLix.UI.Wizard
{
    public static class WizardExtensions
    {
        public static Task ShowWizardLightbox(this ILightboxLauncher lightboxLauncher, UITemplate uiTemplate,
            Func<ContentLightbox, WizardViewModel, Task> configureAction = null,
            Func<ContentLightbox, WizardViewModel, Task> completeAction = null)
        {
            return lightboxLauncher.LaunchContentLightbox<ContentLightbox, WizardViewModel>(
                uiTemplate,
                async (lb, vm) =>
                {
                    vm.LastReachedPageReceived += (b, __) => { vm.Cancel(); };

                    vm.CompleteCommand.Execute(Unit.Default);
                    // A null configureAction skips this configuration step.
                    if (configureAction != null)
                    {
                        await configureAction(lb, vm).ConfigureAwait(false);
                    }
                },
                completeAction,
                UserInputPriority.Critical
            );
        }
    }
}
