/*
 * Gathers one host's message box, lightbox launcher, snackbar, alert bar and a method returning
 * progress updaters.
 */
namespace EvsaLix.UI.UserInput
{
    public interface IDialogHost
    {
        IMessageBox MessageBox { get; }

        IProgressUpdater NewProgressUpdater();

        ILightboxLauncher LightboxLauncher { get; }

        ISnackbar Snackbar { get; }

        IAlertBar AlertBar { get; }
    }
}
