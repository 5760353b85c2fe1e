using Fenreria.Interfaces;

namespace M2.Interfaces.ResultEngine
{
	/// <summary>
	/// The name space for the ZLocation class.
	/// </summary>
	public enum ZLocationNames
	{
		/// <summary>
		/// Z1
		/// </summary>
		Z1,
		/// <summary>
		/// Z2
		/// </summary>
		Z2,
		/// <summary>
		/// Z3
		/// </summary>
		Z3,
		/// <summary>
		/// Z4
		/// </summary>
		Z4,
		/// <summary>
		/// Z5
		/// </summary>
		Z5,
	}

	/// <summary>
	/// Implement a collection of Z locations
	/// </summary>
	public interface IZLocations
	{
		/// <summary>
		/// The number of Z locations in this collection.
		/// </summary>
		uint Count { get; }
		
		/// <summary>
		/// Add a new Z location.
		/// </summary>
		/// <param name="ZLoc">The new value in mm.</param>
		/// <returns>true: the new value has been added.  false: the data was not added because the new location is already in the collection.</returns>
		bool AddLocation(double ZLoc);

		/// <summary>
		/// This is a legacy idea retained for the future.  This behaves exactly the same as <see cref="AddLocation"/> today.
		/// </summary>
		bool AddLocationAndTrim(double ZLoc);

		/// <summary>
		/// Remove a Z location
		/// </summary>
		/// <param name="position">The zero-based index into the collection.</param>
		/// <returns>false if the position is out-of-bounds</returns>
		bool RemoveLocation(uint position);
		
		/// <summary>
		/// Remove a Z location
		/// </summary>
		/// <param name="ZLoc">The exact value to remove.</param>
		/// <returns>false if the location can't be found.</returns>
		bool RemoveLocation(double ZLoc);

		/// <summary>
		/// Remove all Z locations.
		/// </summary>
		void Clear();

		/// <summary>
		/// Get the Z location corresponding to the position.
		/// </summary>
		/// <param name="position">Zero-based index into the collection.</param>
		/// <returns>The z location if the index is within bounds.  Otherwise null.</returns>
		double? GetLoc(uint position);

		/// <summary>
		/// The biggest Z location
		/// </summary>
		double Max { get; }
		
		/// <summary>
		/// The smallest Z location
		/// </summary>
		double Min { get; }
	}
}
