namespace Fenreria.TreePattern.Interfaces
{
    /// <summary>
    /// The key tells listeners apart, so the same listener is never registered twice.
    /// </summary>
    public interface IUniqueKey
    {
        string UniqueKey { get; }
    }
}
