/*
 * Loads and saves a file, each in a blocking and a task-returning form that report progress, and
 * exposes IsLoading and IsSaving with an event for each. Paths are marked not-null, and Save takes
 * a flag for whether an existing file may be overwritten.
 */
using EvsaLix.UI.UserInput;
using JetBrains.Annotations;

namespace EvsaLix.UI.Configuration;

public interface IFileProxy
{
	event EventHandler IsLoadingChanged;

	event EventHandler IsSavingChanged;

	IFileSystem FileSystem { get; }

	bool IsLoading { get; }

	bool IsSaving { get; }

	void Load([NotNull] string file, IProgressUpdater progressUpdater);

	Task LoadAsync([NotNull] string file, IProgressUpdater progressUpdater);

	void Save([NotNull] string file, bool overwrite, IProgressUpdater progressUpdater);

	Task SaveAsync([NotNull] string file, bool overwrite, IProgressUpdater progressUpdater);
}
