namespace Fenreria.Interfaces.DataSource
{
    /// <summary>
    /// A buffer of captured frames.
    /// </summary>
    public interface IFrameBuffer
    {
    }
}
