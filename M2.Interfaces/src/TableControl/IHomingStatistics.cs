/*
 * Read-only homing counters, split into positive and negative error counts and totals, with a
 * single reset call.
 */
namespace M2.Interfaces.TableControl
{
	public interface IHomingStatistics
	{
		int HomingCount { get; }

		int HomingPositiveErrorCount { get; }

		int HomingPositiveErrorTotal { get; }

		int HomingNegativeErrorCount { get; }

		int HomingNegativeErrorTotal { get; }

		void ResetHomingStatistics();
	}
}
