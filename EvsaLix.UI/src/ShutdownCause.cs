namespace EvsaLix.UI
{
	/// <summary>
	/// Why the application is shutting down; passed to every shutdown handler.
	/// </summary>
	public enum ShutdownCause
	{
		User,
		Fatal,
		Recovery,

		// Other names callers give the same causes.
		Fault = Fatal,
		Crash = Recovery
	}
}
