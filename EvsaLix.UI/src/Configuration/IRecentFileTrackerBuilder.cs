/*
 * Builds a recent-file list kept under a setting path and key, from a given file system, a file
 * system type, or neither.
 */
using EvsaLix.Configuration;

namespace EvsaLix.UI.Configuration;

public interface IRecentFileTrackerBuilder
{
	IRecentFileList Build(IFileSystem fileSystem, SettingPath path, string key);

	IRecentFileList Build(SettingPath path, string key);

	IRecentFileList Build(FileSystemType fileSystemType, SettingPath path, string key);
}
