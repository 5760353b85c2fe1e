namespace M2.Interfaces.ResultEngine {
	using Fenreria.Interfaces.ResultEngine;
	using Fenreria.TreePattern.Interfaces;

	/// <summary>
	/// The way this structure works: Server objects that implent the IServer signal their clients via
	/// events with the appropropriate method below.
	/// </summary>
	public interface IM2MasterStatisticChange : IMasterStatisticChange, IServerChange, IUniqueKey {
		/// <summary>
		/// These calls are not marked OneWay, so each notification blocks the server until the
		/// client returns.
		/// </summary>
		void ResetOnMultiRunChanged(object sender);
		
		void RunCountChanged(object sender);
	}
}
