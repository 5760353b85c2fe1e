namespace Fenreria.TreePattern.Interfaces
{
    /// <summary>
    /// Moves the registered listeners to another server object, used when a control is replaced.
    /// </summary>
    public interface ICallbackCopyable
    {
        void CopyCallbacks(ISupportServerChange supportServerChange);
    }
}
