namespace Fenreria.Interfaces.DataSource
{
    /// <summary>
    /// A component that is handed the frames of a data source.
    /// </summary>
    public interface IReceiveFrames
    {
    }
}
