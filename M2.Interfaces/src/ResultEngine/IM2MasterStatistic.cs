namespace M2.Interfaces.ResultEngine {
	using Fenreria.Interfaces.ResultEngine;
	using Fenreria.TreePattern.Interfaces;

	/// <summary>
	/// Extends IMasterStatistic with a run count and a multi-run reset flag, and supports change
	/// notification for remote clients.
	/// </summary>
	public interface IM2MasterStatistic : IMasterStatistic, ISupportServerChange {
		/// <summary>
		/// Gets or Sets the RunCount parameter
		///   Gets - returns the RunCount parameter
		///   Sets - changes the RunCount parameter
		/// </summary>
		int RunCount { get; set; }
		
		/// <summary>
		/// Gets or Sets the ResetOnNewMultiRun parameter
		///   Gets - returns the ResetOnNewMultiRun parameter
		///   Sets - changes the ResetOnNewMultiRun parameter
		/// </summary>
		bool ResetOnNewMultiRun { get; set; }
	}
}
