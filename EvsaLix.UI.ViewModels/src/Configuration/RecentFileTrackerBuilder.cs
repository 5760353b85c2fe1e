/*
 * Creates recent-file lists that share one persister selector, choosing the file system used for
 * existence checks directly, from FileSystem.Default, or through the factory by type.
 */
using EvsaLix.Configuration;

namespace EvsaLix.UI.Configuration;

/// <summary>
/// Builds recent-file lists backed by the persister selector's settings.
/// </summary>
public class RecentFileTrackerBuilder : IRecentFileTrackerBuilder
{
    private readonly IPersisterSelector _persisterSelector;
    private readonly IFileSystemFactory _fileSystemFactory;

    public RecentFileTrackerBuilder(IFileSystemFactory fileSystemFactory, IPersisterSelector persisterSelector)
    {
        _fileSystemFactory = fileSystemFactory ?? throw new ArgumentNullException(nameof(fileSystemFactory));
        _persisterSelector = persisterSelector ?? throw new ArgumentNullException(nameof(persisterSelector));
    }

    public IRecentFileList Build(IFileSystem fileSystem, SettingPath path, string key)
    {
        // Each call builds a separate list, and lists given the same path and key write to one
        // setting and pick up each other's changes through their settings subscriptions.
        return new RecentFileList(_persisterSelector, path, key, fileSystem);
    }

    public IRecentFileList Build(SettingPath path, string key)
    {
        return Build(FileSystem.Default, path, key);
    }

    public IRecentFileList Build(FileSystemType fileSystemType, SettingPath path, string key)
    {
        return Build(_fileSystemFactory.GetFileSystem(fileSystemType), path, key);
    }
}
