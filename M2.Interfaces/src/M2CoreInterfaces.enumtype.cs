/*
 * Keys for the core services: the caustic simulator and run persistence.
 */
namespace M2.Interfaces
{
	public enum M2CoreInterfaces
	{
		CAUSTIC_SIMULATOR,
		RUN_PERSISTENCE
	}
}
