namespace System.IO
{
	/// <summary>
	/// Defines an abstraction for factory that can get an instance of the <see cref="IFileSystem"/>.
	/// </summary>
	public interface IFileSystemFactory
	{
		/// <summary>
		/// Chooses the storage scope for the instance returned; Default means no isolation.
		/// </summary>
		IFileSystem GetFileSystem(FileSystemType fileSystemType);
	}
}
