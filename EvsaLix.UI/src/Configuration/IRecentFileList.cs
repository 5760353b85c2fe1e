/*
 * A list of recent file paths that can be cleared, promoted to or removed from, with streams
 * reporting each promoted and removed path.
 */
namespace EvsaLix.UI.Configuration;

public interface IRecentFileList
{
	IObservable<string> PathPromoted { get; }

	IObservable<string> PathRemoved { get; }

	IReadOnlyList<string> RecentFiles { get; }

	void Clear();

	string GetNextAvailableFile();

	void Promote(string path);

	void Remove(string path);
}
