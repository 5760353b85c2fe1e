namespace M2.Interfaces.Run
{
	/// <summary>
	/// The state names for the IRunManagerChange interface.
	/// </summary>
	public static class RunManagerStateNames
	{
		/// <summary>
		/// The string returned for this state is a name found in <see cref="RunMethods"/>.
		/// </summary>
		public const string Method = "Method";
	}

	/// <summary>
	/// The variety of assessment mehtods supported.  The middleware will dictate whether femtosecond algortihm is available and 
	/// will notify the UI when these selections needs to be changed.
	/// </summary>
	public enum RunMethods
	{
		/// <summary>
		/// This method will collect a set of z locations based on the results of the middleware's estimate of the beam width.
		/// </summary>
		SUGGESTED,
		
		/// <summary>
		/// Collect four z locations in even intervals between a start and stop user specified limit.  The middleware will estimate
		/// the beam width and decide if there is enough z locations and if the z Rayleigh range is sufficient.  If not, it will
		/// notify the UI.
		/// </summary>
		FOUR_CUTS,
		
		/// <summary>
		/// Collect a user-specified set of z locations.  The middleware will estimate the z Rayleigh range is sufficient.
		/// If yes, this algorihm will result in a Near-M2 value.  If not, it will notify the UI.
		/// </summary>
		STEP_TABLE,
		
		/// <summary>
		/// Collect a user-specified set of z locations based on the frames captured during a <see cref="IM2FrameCapture"/> session.
		/// </summary>
		FRAMEBUFFER,
	}

	/// <summary>
	/// A number representing the run engine state.
	/// </summary>
	public enum RunStatus
	{
		/// <summary>
		/// The middleware doesn't have enough information to start a run or the engine is in final state waiting for the user
		/// to start a new run.
		/// </summary>
		READY,
		
		/// <summary>
		/// The run is in progress
		/// </summary>
		RUNNING,

		/// <summary>
		/// The run is finished.  The middleware is not accepting any incoming frames.
		/// </summary>
		RUN_FINISHED,

		/// <summary>
		/// The table control service is not available.
		/// </summary>
		UNAVAILABLE,
		
		/// <summary>
		/// The middleware is processing the incoming frame.  The middleware will accept any incoming frame as the current 
		/// frame.  It will often post an M2Change.FrameAdd doing so.  Once that happens, this value disppears.
		/// </summary>
		LOADING,

		/// <summary>
		/// The run was aborted
		/// </summary>
		ABORTED,

		/// <summary>
		/// The last run finished in error.  The error is accessible via <see cref="IRunManager.ErrorMessage"/>
		/// </summary>
		ERROR
	}
}
