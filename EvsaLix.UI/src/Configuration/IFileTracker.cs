/*
 * A file proxy that also keeps a recent-file list, the current file path, and a second proxy in
 * TrackingProxy.
 */
namespace EvsaLix.UI.Configuration;

public interface IFileTracker : IFileProxy
{
	IRecentFileList RecentFiles { get; }

	IFileProxy TrackingProxy { get; }

	string CurrentFile { get; }
}
