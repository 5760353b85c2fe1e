/*
 * Adapts an HDF5PersistedStateReader to ISettingsReader, forwarding every ReadState call
 * unchanged. A null reader is rejected at construction.
 */
using System.Threading.Tasks;

namespace EvsaLix.Configuration.HDF5;

public sealed class HDF5DataSettingsReader : ISettingsReader
{
    private readonly HDF5PersistedStateReader _reader;

    public HDF5DataSettingsReader(HDF5PersistedStateReader reader)
    {
        _reader = reader ?? throw new System.ArgumentNullException(nameof(reader));
    }

    public Task<IPersistentStateDictionary?> ReadState(SettingPath settingPath)
    {
        return _reader.ReadState(settingPath);
    }
}
