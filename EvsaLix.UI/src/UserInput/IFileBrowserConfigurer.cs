/*
 * Applies settings to a browser and records them back; contravariant T lets a configurer of a base
 * browser serve derived ones.
 */
namespace EvsaLix.UI.UserInput
{
    public interface IFileBrowserConfigurer<in T> where T : IFileSystemBrowser
    {
        void Configure(T browser);
        void RememberConfiguration(T browser);
    }
}
