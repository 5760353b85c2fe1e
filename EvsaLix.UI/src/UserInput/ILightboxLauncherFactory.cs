/*
 * Creates a lightbox launcher for a host named by a string.
 */
namespace EvsaLix.UI.UserInput
{
    public interface ILightboxLauncherFactory
    {
        ILightboxLauncher CreateLauncherForHost(string host);
    }
}
