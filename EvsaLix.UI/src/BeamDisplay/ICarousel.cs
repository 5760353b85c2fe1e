/*
 * An image-exportable view of discs that can be cleared, filled from a sequence, told two sets of
 * Z locations to exclude, and made to select a disc.
 */
namespace EvsaLix.UI.BeamDisplay
{
	public interface ICarousel : IImageExportable
	{
		void ClearDiscs();

		void AddDiscs(
			IEnumerable<CarouselDisc> discs,
			Action<CarouselDisc> afterAdd);

		void UpdateExcludedZLocations(
			IEnumerable<double> hiddenZLocations,
			IEnumerable<double> autoHiddenZLocations);

		void SelectDisc(CarouselDiscInfo discInfo);
	}
}
