/*
 * Hands out the file operation handler, file proxy, file system or file tracker for one
 * persistence type: setup, data or playback.
 */
using EvsaLix.UI.UserInput;

namespace EvsaLix.UI.Configuration
{
	public interface IPersistenceFactory
	{
		IFileOperationHandler GetFileOperationHandler(PersistenceType persistenceType);

		IFileProxy GetFileProxy(PersistenceType persistenceType);

		IFileSystem GetFileSystem(PersistenceType persistenceType);

		IFileTracker GetFileTracker(PersistenceType persistenceType);
	}
}
