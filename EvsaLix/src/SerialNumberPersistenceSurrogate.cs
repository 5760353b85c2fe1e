using EvsaLix.Configuration;

namespace EvsaLix;

/// <summary>
///     Provides persistence surrogate methods for a <see cref="SerialNumber"/>.
/// </summary>
public sealed class SerialNumberPersistenceSurrogate : PersistenceSurrogate<SerialNumber>
{
    /// <inheritdoc />
    protected override SerialNumber CreateFromState(IPersistentStateDictionary state) =>
        state.TryGetValue("Value", out string? serialValue) && serialValue != string.Empty
            ? SerialNumber.FromString(serialValue)
            : SerialNumber.Empty;

    /// <inheritdoc />
    protected override IPersistentStateDictionary GetState(SerialNumber persistable) =>
        new PersistentStateDictionary { { "Value", persistable.Value } };
}
