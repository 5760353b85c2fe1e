using System.Linq;
using Fenreria.Interfaces;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.ResultEngine
{
	/// <summary>
	/// The state names for the TableZGenerator
	/// </summary>
	public enum ZTableStateNames
	{
		/// <summary>
		/// The string returned for this name will return a <see cref="IZLocations"/> object.
		/// </summary>
		ZLocations,
	}

	/// <summary>
	/// Implement the generator for *manual* Z location mechanism.
	/// </summary>
	public interface ITableZGenerator : IZGenerator, EvsaLix.Configuration.IPersistent, ISupportServerChange
	{
		/// <summary>
		/// Add a new Z location to be an output
		/// </summary>
		/// <param name="loc">The new value in mm</param>
		/// <returns>false: Failed to add because that location is already added.</returns>
		bool Add(double loc);

		/// <summary>
		/// Remove an existing Z location.
		/// </summary>
		/// <param name="loc">The exact value to remove.</param>
		/// <returns>false if the location can't be found</returns>
		bool Remove(double loc);

		/// <summary>
		/// Fill this zgenerator with z locations collected from the last run
		/// </summary>
		/// <returns>The number of <see cref="ZLocation"/> generated</returns>
		uint FillFromLastRun();
	}
}
