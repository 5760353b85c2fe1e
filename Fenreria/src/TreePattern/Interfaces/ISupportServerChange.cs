namespace Fenreria.TreePattern.Interfaces
{
    /// <summary>
    /// A server object that calls registered listeners back on changes. EventRefresh sends the
    /// current state to the one listener passed in.
    /// </summary>
    public interface ISupportServerChange
    {
        bool AddCallback(IServerChange callback);
        bool RemoveCallback(IServerChange callback);
        void EventRefresh(IServerChange callback);
    }
}
