/*
 * The kinds of persisted state, used by the persistence factory to pick file handlers, proxies and
 * trackers.
 */
namespace EvsaLix.UI.Configuration
{
	public enum PersistenceType
	{
		Setup,
		Data,
		Playback
	}
}
