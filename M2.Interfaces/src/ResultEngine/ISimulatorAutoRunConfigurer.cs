/*
 * Three read-write simulator auto-run flags, with changes reported through server-change support.
 */
namespace M2.Interfaces.ResultEngine {
	using Fenreria.TreePattern.Interfaces;

	public interface ISimulatorAutoRunConfigurer : ISupportServerChange {
		bool AutoZLocation { get; set; }
		
		bool AutoUltracal { get; set; }
		
		bool AutoRun { get; set; }
	}
}
