/*
 * Attaches to a carousel and exposes one double-to-double function each for Z distance and width,
 * with a unit string for each.
 */
namespace EvsaLix.UI.BeamDisplay
{
	public interface ICarouselStreamer
	{
		void AttachToCarousel(ICarousel carousel);

		Func<double, double> TranslateZDistanceFunc { get; }

		Func<double, double> TranslateWidthFunc { get; }

		string ZLocationUnits { get; }

		string BeamWidthUnits { get; }
	}
}
