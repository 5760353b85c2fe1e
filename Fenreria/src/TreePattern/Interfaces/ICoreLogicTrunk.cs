namespace Fenreria.TreePattern.Interfaces
{
    /// <summary>
    /// A trunk holds named services; AddInterfaceX puts one in under a name.
    /// </summary>
    public interface ICoreLogicTrunk : ISupportGetInterfaceX, ISupportServerChange
    {
        void AddInterfaceX(string interfaceX, object o);
    }
}
