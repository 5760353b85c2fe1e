namespace Fenreria.TreePattern.Interfaces
{
    /// <summary>
    /// Marks a change listener (a router) that a server object calls back on.
    /// </summary>
    public interface IServerChange
    {
    }
}
