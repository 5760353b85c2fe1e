namespace Fenreria.Interfaces.DataSource
{
    /// <summary>
    /// A component that computes on the current frame.
    /// </summary>
    public interface IFrameComputer
    {
    }
}
