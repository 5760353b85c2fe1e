/*
 * Adapts StateBroadcaster to IPersistent. GetState broadcasts a fresh dictionary through
 * StoreState and returns it with whatever subscribers wrote into it, and SetState hands the
 * dictionary to LoadState under "All".
 */
using EvsaLix.Configuration;

namespace EvsaLix.UI.Configuration;

[PersistentStateKey("State")]
public sealed class StateBroadcasterPersistentBridge : IPersistent
{
    private readonly StateBroadcaster _stateBroadcaster;

    public StateBroadcasterPersistentBridge(StateBroadcaster stateBroadcaster)
    {
        _stateBroadcaster = stateBroadcaster ?? throw new ArgumentNullException(nameof(stateBroadcaster));
    }

    public IPersistentStateDictionary GetState()
    {
        var state = new PersistentStateDictionary();
        _stateBroadcaster.StoreState(state);

        return state;
    }

    public void SetState(IPersistentStateDictionary nodes)
    {
        _stateBroadcaster.LoadState(nodes);
    }
}
