namespace EvsaLix.Configuration;

/// <summary>
/// The saved state of an <see cref="IPersistent"/> object: named values, which may be nested states.
/// </summary>
[Serializable]
public sealed class PersistentStateDictionary : Dictionary<string, object>, IPersistentStateDictionary
{
    public PersistentStateDictionary()
    {
    }

    public PersistentStateDictionary(IDictionary<string, object> state)
        : base(state)
    {
    }

    private PersistentStateDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context)
    {
    }

    /// <summary>
    /// Removes null values and nested states that are empty once pruned themselves.
    /// </summary>
    public void Prune()
    {
        foreach (var key in Keys.ToList())
        {
            if (this[key] is IPersistentStateDictionary nested)
            {
                nested.Prune();
                if (nested.Count == 0)
                {
                    Remove(key);
                }
            }
            else if (this[key] == null)
            {
                Remove(key);
            }
        }
    }
}
