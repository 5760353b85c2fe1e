/*
 * Writes a state dictionary into an HDF5 file as nested groups and data sets, and hands all reads
 * to a lazily created reader that shares the same file and serializer. Nested dictionaries become
 * subgroups written recursively. Values whose type has a surrogate are deconstructed into a
 * dictionary and stored as a subgroup tagged with surrogate attributes. Other non-null values
 * become data sets through the data writer. Failures on single entries are logged and skipped,
 * while a failure on the top group is logged and rethrown.
 */
namespace EvsaLix.Configuration.HDF5
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Diagnostics;

    public sealed class HDF5StatePersister : HDF5PersisterBase, IStatePersister, IPersistedStateReader
    {
        private readonly HDFDataWriter _dataWriter;
        /// <summary>
        /// Lazy, so a reader is only built once a read method is first called.
        /// </summary>
        private readonly Lazy<HDF5PersistedStateReader> _reader;

        /// <summary>
        /// Like the reader, falls back to the default serializer; reads go through the same file.
        /// </summary>
        public HDF5StatePersister(HDFFile hdfFile, IAppLogger logger, IHDF5Serializer hdf5Serializer = null)
            : base(hdfFile, logger, hdf5Serializer ?? new HDF5Serializer(logger, new HDF5SerializationBinder()))
        {
            // Uses the base class serializer, so the injected or default serializer applies to
            // writes as well as reads.
            _dataWriter = new HDFDataWriter(Hdf5Serializer);
            _reader = new Lazy<HDF5PersistedStateReader>(() => new HDF5PersistedStateReader(hdfFile, logger, Hdf5Serializer));
        }

        /// <summary>
        /// All four read methods forward to the same reader instance, creating it on first use.
        /// </summary>
        public Task<IPersistentStateDictionary> ReadState(SettingPath settingPath)
        {
            return _reader.Value.ReadState(settingPath);
        }

        public Task<T> ReadStateValue<T>(SettingPath settingPath, string key)
        {
            return _reader.Value.ReadStateValue<T>(settingPath, key);
        }

        public Task<int> GetKeyCount(SettingPath settingPath)
        {
            return _reader.Value.GetKeyCount(settingPath);
        }

        public Task<IReadOnlyList<string>> GetKeys(SettingPath settingPath)
        {
            return _reader.Value.GetKeys(settingPath);
        }

        public Task PersistState(SettingPath settingPath, IPersistentStateDictionary state)
        {
            // Runs on the thread pool, so any exception reaches the caller through the returned
            // task.
            return Task.Run(() =>
            {
                var groupName = GetHdf5GroupName(settingPath);

                try
                {
                    // The whole dictionary is written inside the callback for the group derived
                    // from the setting path.
                    HdfFile.OpenSubGroup(groupName, group => PersistDictionary(group, state));
                }
                catch (Exception e)
                {
                    Logger?.Error(e, $"Filed to write state to group {groupName}");
                    // Callers get a PersistedStateException that keeps the original failure as its
                    // inner exception.
                    throw new PersistedStateException("The state could not be persisted", e);
                }
            });
        }

        protected override void Dispose(bool disposing)
        {
            // Checking IsValueCreated avoids building a reader only to dispose it.
            if (disposing && _reader.IsValueCreated)
            {
                _reader.Value?.Dispose();
            }

            base.Dispose(disposing);
        }

        private void PersistDictionary(HDFGroup group, IPersistentStateDictionary state)
        {
            // Each key is handled on its own, so one failing entry is logged and the rest are
            // still written.
            foreach (var key in state.Keys)
            {
                switch (state[key])
                {
                    // For example, key "Window" holding a dictionary with "Width" yields a
                    // subgroup Window containing a data set Width.
                    case IPersistentStateDictionary persistentState:
                        try
                        {
                            group.OpenSubGroup(key, subGroup => PersistDictionary(subGroup, persistentState));
                        }
                        catch (Exception e)
                        {
                            Logger?.Error(e, $"Unable to create group at {group.Path}/{key}.");
                        }

                        break;
                    default:
                        try
                        {
                            var obj = state[key];

                            // Null values are skipped, so no data set exists for that key; this
                            // break leaves only the switch, not the loop.
                            if (obj is null)
                            {
                                break;
                            }

                            var objectType = obj.GetType();
                            // The surrogate is looked up by the value's runtime type, not by the
                            // declared type.
                            var (hasSurrogate, surrogate) = SurrogateHelper.GetSurrogate(objectType);

                            if (!hasSurrogate)
                            {
                                _dataWriter.WriteObjectToDataSet(group, key, obj);
                            }
                            else
                            {
                                // The surrogate turns the object into a dictionary, which is then
                                // written like any nested state.
                                var deconstructedObject = surrogate.Deconstruct(obj);

                                try
                                {
                                    // The third callback writes attributes on the new subgroup:
                                    // the surrogate marker, the standard type attributes of the
                                    // original object, and the surrogate's type name and assembly.
                                    group.CreateSubGroup(
                                        key,
                                        subGroup => PersistDictionary(subGroup, deconstructedObject),
                                        w =>
                                        {
                                            w.Write("SerializedAs", HDFSerializedAs.SURROGATE.ToString());
                                            var surrogateType = surrogate.GetType();
                                            HDFDataWriter.WriteStandardAttributes(objectType, w);
                                            w.Write("SurrogateType", surrogateType.ToString());
                                            w.Write("SurrogateAssembly", surrogateType.Assembly.GetName().Name);
                                        });
                                }
                                catch (Exception e)
                                {
                                    Logger?.Error(e, $"Unable to create group at {group.Path}/{key}.");
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Catches failures from the surrogate lookup, from deconstruction, and
                            // from writing a plain data set.
                            Logger?.Error(e, $"Unable to write data set at {group.Path}/{key}.");
                        }

                        break;
                }
            }
        }
    }
}
