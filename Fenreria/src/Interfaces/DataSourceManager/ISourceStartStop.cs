namespace Fenreria.Interfaces.DataSourceManager
{
    /// <summary>
    /// A data source that can be started and stopped.
    /// </summary>
    public interface ISourceStartStop
    {
    }
}
