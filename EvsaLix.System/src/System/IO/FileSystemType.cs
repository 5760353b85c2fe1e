namespace System.IO
{
	#pragma warning disable CA1720, RCS1123, RCS1220
	/// <summary>
	/// Defines an enumeration for the types of isolation storage situations.
	/// </summary>
	public enum FileSystemType
	{
		/// <summary>
		/// All file system operations allow access to the files underneath the users home directory
		///  with the same behavior as the System.IO classes.  No isolation.
		///  This is the same as creating everything through just the FileSystem.Instance.
		/// </summary>
		Default,

		/// <summary>
		/// Access to all machine files and folders isolated to each user globally.
		///  Account that owns the process needs elevated permissions to the disk.
		/// </summary>
		IsolatedUserDomain,

		/// <summary>
		/// Access to application files and folders isolated to each user globally.
		///  Account that owns the process needs elevated permissions to the disk.
		/// </summary>
		IsolatedUserApplication,

		/// <summary>
		/// Access to assembly files and folders isolated to each user globally.
		///  Account that owns the process needs elevated permissions to the disk.
		/// </summary>
		IsolatedUserAssembly,

		/// <summary>
		/// Access to web site files and folders isolated to each user globally.
		///  Account that owns the process needs elevated permissions to the disk.
		/// </summary>
		IsolatedUserSite,

		/// <summary>
		/// Access to application files and folders isolated to the entire machine.
		///  Account that owns the process needs elevated permissions to the disk.
		/// </summary>
		IsolatedMachineApplication,

		/// <summary>
		/// Access to assembly files and folders isolated to the entire machine.
		///  Account that owns the process needs elevated permissions to the disk.
		/// </summary>
		IsolatedMachineAssembly,

		/// <summary>
		/// Access to application local files and folders isolated to the entire machine
		///  Account that owns the process needs elevated permissions to the disk.
		/// </summary>
		IsolatedMachineDomain
	}
#pragma warning restore
}
