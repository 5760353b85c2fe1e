/*
 * Groups the settings states for app settings, setup, data and data source with a loading flag,
 * its change stream and the file system; only AppSettings is an IDirectState.
 */
namespace EvsaLix.UI.Configuration
{
	public interface IPersisterSelector
	{
		IDirectState AppSettings { get; }

		ISubscribableState Setup { get; }

		ISubscribableState Data { get; }

		ISubscribableState DataSource { get; }

		IObservable<bool> IsLoadingChange { get; }

		bool IsLoading { get; }

		IFileSystem FileSystem { get; }
	}
}
