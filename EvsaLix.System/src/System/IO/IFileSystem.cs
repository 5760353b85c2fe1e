namespace System.IO
{
	/// <summary>
	/// Defines an abstraction for the <see cref="System.IO"/> API.
	/// </summary>
	public interface IFileSystem
	{
		/// <summary>
		/// Gets directory operations.
		/// </summary>
		/// <value>The directory operations.</value>
		IDirectory Directory
		{
			get;
		}

		/// <summary>
		/// Gets file operations.
		/// </summary>
		/// <value>The file operations.</value>
		IFile File
		{
			get;
		}

		/// <summary>
		/// Gets path operations.
		/// </summary>
		/// <value>The path operations.</value>
		IPath Path
		{
			get;
		}
	}
}
