/*
 * Loads the data for a run from a file path, or saves it to one.
 */
namespace M2.Interfaces
{
    public interface IRunDataPersister
    {
        void LoadRun(string filePath);
        void SaveRun(string filePath);
    }
}
