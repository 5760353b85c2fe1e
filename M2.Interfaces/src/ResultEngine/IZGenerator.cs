using EvsaLix.Configuration;

namespace M2.Interfaces.ResultEngine
{
	/// <summary>
	/// The state names of the Automatic Z Location mechanism.
	/// </summary>
	public enum SuggestedZStateNames
	{
		/// <summary>
		/// The start location in mm
		/// </summary>
		ZStart,
		
		/// <summary>
		/// The stop location in mm
		/// </summary>
		ZStop,
		
		/// <summary>
		/// The step size in mm
		/// </summary>
		ZStep
	}

	/// <summary>
	/// Error codes for generating Z locations
	/// </summary>
	public enum ZGenerationErrors
	{
		/// <summary>
		/// Actually, there is no error.
		/// </summary>
		NO_ERROR,
	
		/// <summary>
		/// The diagram doesn't include a valid beam width.
		/// </summary>
		BEAMWIDTH_UNAVAILABLE,
	
		/// <summary>
		/// Some computation contains invalid data.
		/// </summary>
		INVALID_DATA,
	}

	/// <summary>
	/// Provide a set of Z location to middleware
	/// </summary>
	public interface IZGenerator : IPersistent
	{
		/// <summary>
		/// Notify the generator to clear itself.
		/// </summary>
		void Reset();

		/// <summary>
		/// A collection of Z locations
		/// </summary>
		IZLocations ZLocations { get; }

		/// <summary>
		/// An error code which tells why this class cannot collect any z location.
		/// </summary>
		ZGenerationErrors Error { get; }

		/// <summary>
		/// The start Z location.  The minimum Z the camera must reach.
		/// </summary>
		double ZStart { get; set; }

		/// <summary>
		/// The stop Z location.
		/// </summary>
		double ZStop { get; set; }

		/// <summary>
		/// The minimum Z location that can be expected to show up in the ZLocations collection.  The value will be dependent on
		/// the algorithm.
		/// </summary>
		double Min { get; }

		/// <summary>
		/// The maximum Z location that can be expected to show up in the ZLocations collection.  The value will be dependent on
		/// the algorithm.
		/// </summary>
		double Max { get; }
	}
}
