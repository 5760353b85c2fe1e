/*
 * Holds a single settable count, IsoNumberOfPoints, for automated setup.
 */
namespace M2.Interfaces.TableControl
{
	public interface IAutomatedIsoSetup
	{
		int IsoNumberOfPoints { get; set; }
	}
}
