using System;

namespace M2.Interfaces.Run
{
	/// <summary>
	/// Mode for a run - single or multiple
	/// </summary>
	public enum RunMode
	{
		/// <summary>
		/// Single is the first member, so its value is zero and it is also the default.
		/// </summary>
		Single,
		Multiple,
	}
}
