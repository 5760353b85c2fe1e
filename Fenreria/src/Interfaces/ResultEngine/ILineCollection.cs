namespace Fenreria.Interfaces.ResultEngine
{
    /// <summary>
    /// The lines drawn on a frame, such as an aperture outline.
    /// </summary>
    public interface ILineCollection
    {
    }
}
