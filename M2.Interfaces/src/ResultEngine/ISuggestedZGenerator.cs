/*
 * Persistable Z generator with a settable step, where NextLocation maps a nullable current Z to a
 * nullable next one.
 */
namespace M2.Interfaces.ResultEngine {
	using EvsaLix.Configuration;

	public interface ISuggestedZGenerator : IZGenerator, IPersistent {
		double ZStep { get; set; }
		
		double? NextLocation(double? currentZLocation);
	}
}
