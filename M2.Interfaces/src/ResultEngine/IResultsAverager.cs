namespace M2.Interfaces.ResultEngine {
	using Fenreria.TreePattern.Interfaces;

	public interface IResultsAverager : ISupportServerChange {
		/// <summary>
		/// Gets or Sets the NumToAverage parameter
		///   Gets - returns the NumToAverage parameter
		///   Sets - changes the NumToAverage parameter
		/// </summary>
		int NumToAverage { get; set; }
		
		/// <summary>
		/// Takes one result's z location, and the returned flag must be checked by the caller.
		/// </summary>
		bool AddPoint(double zLocation);
	}
}
