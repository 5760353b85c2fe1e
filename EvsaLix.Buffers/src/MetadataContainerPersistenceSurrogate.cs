/*
 * Rebuilds a MetadataContainer by applying saved state to a new empty instance, and saves one by
 * returning its GetState output unchanged.
 */
namespace EvsaLix.Buffers;

using EvsaLix.Configuration;

public sealed class MetadataContainerPersistenceSurrogate : PersistenceSurrogate<MetadataContainer>
{
    protected override MetadataContainer CreateFromState(IPersistentStateDictionary state)
    {
        var container = new MetadataContainer();
        container.SetState(state);
        return container;
    }

    protected override IPersistentStateDictionary GetState(MetadataContainer persistable) => persistable.GetState();
}
