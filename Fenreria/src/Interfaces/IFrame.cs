namespace Fenreria.Interfaces
{
    /// <summary>
    /// A captured camera frame.
    /// </summary>
    public interface IFrame
    {
    }
}
