/*
 * Client callbacks for each simulator auto-run flag change; they are not marked one-way, so
 * remoting callers block until clients return.
 */
namespace M2.Interfaces.ResultEngine {
	using Fenreria.TreePattern.Interfaces;

	public interface ISimulatorAutoRunChange : IServerChange, IUniqueKey {
		void AutoZLocationChanged(object sender);
		
		void AutoUltracalChanged(object sender);
		
		void AutoRunChanged(object sender);
	}
}
