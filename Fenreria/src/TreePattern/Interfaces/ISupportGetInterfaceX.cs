namespace Fenreria.TreePattern.Interfaces
{
    /// <summary>
    /// Looks a service up by its name; null when nothing is held under that name.
    /// </summary>
    public interface ISupportGetInterfaceX
    {
        object GetInterfaceX(string interfaceX);
    }
}
