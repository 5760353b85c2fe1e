/*
 * Adapts an HDF5StatePersister to ISettingsWriter, forwarding every PersistSettings call to
 * PersistState unchanged. A null persister is rejected at construction.
 */
using System.Threading.Tasks;

namespace EvsaLix.Configuration.HDF5;

public sealed class HDF5DataSettingsWriter : ISettingsWriter
{
    private readonly HDF5StatePersister _persister;

    public HDF5DataSettingsWriter(HDF5StatePersister persister)
    {
        _persister = persister ?? throw new System.ArgumentNullException(nameof(persister));
    }

    public Task PersistSettings(SettingPath settingPath, IPersistentStateDictionary settings)
    {
        return _persister.PersistState(settingPath, settings);
    }
}
