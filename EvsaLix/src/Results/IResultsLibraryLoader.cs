/*
 * Loads a results library from the given file path asynchronously.
 */
namespace EvsaLix.Results
{
    public interface IResultsLibraryLoader
    {
        Task LoadResultsLibrary(FilePath filePath);
    }
}
