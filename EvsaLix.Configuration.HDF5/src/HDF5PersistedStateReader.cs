/*
 * Reads persisted settings state from an HDF5 file on the thread pool. Each public method turns
 * the setting path into a slash-joined group path, opens that subgroup on the file held by the
 * base class, and decodes what it finds through the shared data reader. ReadState walks the whole
 * subgroup depth-first into nested dictionaries, while the other methods read a single value, a
 * key count or a key list. Any failure that escapes is logged and rethrown as
 * PersistedStateException with the original as the inner exception.
 */
namespace EvsaLix.Configuration.HDF5
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reactive;
    using System.Reactive.Subjects;
    using System.Threading.Tasks;

    using EvsaLix.Diagnostics;

    public sealed class HDF5PersistedStateReader : HDF5PersisterBase, IPersistedStateReader
    {
        /// <summary>
        /// Decodes data sets and group surrogates with the same serializer the base class holds.
        /// </summary>
        private readonly HDFDataReader _dataReader;

        /// <summary>
        /// With no serializer given, a default HDF5Serializer with a new HDF5SerializationBinder is
        /// used; the base constructor rejects a null file or logger.
        /// </summary>
        public HDF5PersistedStateReader(
            HDFFile hdfFile, 
            IAppLogger logger, 
            IHDF5Serializer serializer = null) 
            : base(hdfFile, logger, serializer ?? new HDF5Serializer(logger, new HDF5SerializationBinder()))
        {
            // Reads the base property rather than the parameter, because the parameter may be null
            // and only the property holds the resolved default.
            _dataReader = new HDFDataReader(logger, Hdf5Serializer);
        }

        public Task<IPersistentStateDictionary> ReadState(SettingPath settingPath)
        {
            return Task.Run<IPersistentStateDictionary>(() =>
                {
                    // Computed outside the try block so the catch can name the group in its log
                    // message, e.g. nodes "Root" and "Window" give "Root/Window".
                    var groupNode = GetHdf5GroupName(settingPath);
                    try
                    {
                        var state = new PersistentStateDictionary();
                        // The dictionary is filled inside the callback. Per-item errors in
                        // ExtractGroupData are logged and swallowed, so only errors from opening
                        // the group or from the callback's own setup reach the catch, and a partly
                        // filled dictionary can be returned.
                        HdfFile.OpenSubGroup(groupNode, group => 
                            {
                                ExtractGroupData(
                                    group, 
                                    state);
                            });

                        return state;
                    }
                    catch (Exception e)
                    {
                        Logger?.Error(e, "Filed to read state from group " + groupNode);
                        throw new PersistedStateException("The state could not be read", e);
                    }
                });
        }

        public Task<T> ReadStateValue<T>(
            SettingPath settingPath,
            string key)
        {
            return Task.Run(() =>
                {
                    var groupNode = GetHdf5GroupName(settingPath);
                    try
                    {
                        // The cast to T runs inside the data-set callback, so a stored value of
                        // another type throws InvalidCastException, which the catch wraps like any
                        // other read failure.
                        var state = HdfFile.OpenSubGroup(
                            groupNode,
                            group => group.OpenDataSet(
                                key, 
                                ds => (T)_dataReader.ExtractObjectFromDataSet(ds)));

                        return state;
                    }
                    catch (Exception e)
                    {
                        Logger?.Error(e, "Filed to read state from group " + groupNode);
                        throw new PersistedStateException("The state could not be read", e);
                    }
                });
        }


        public Task<int> GetKeyCount(SettingPath settingPath)
        {
            return Task.Run(() =>
            {
                var groupNode = GetHdf5GroupName(settingPath);
                try
                {
                    // The count comes from the group's own object count and is narrowed to int.
                    var state = HdfFile.OpenSubGroup<int>(
                        groupNode,
                        group => (int)group.GetNumberOfObjects());

                    return state;
                }
                catch (Exception e)
                {
                    Logger?.Error(e, "Filed to read state from group " + groupNode);
                    throw new PersistedStateException("The state could not be read", e);
                }
            });
        }
        
        public Task<IReadOnlyList<string>> GetKeys(SettingPath settingPath)
        {
            return Task.Run<IReadOnlyList<string>>(() =>
            {
                var groupNode = GetHdf5GroupName(settingPath);
                try
                {
                    // Data set names come first, then subgroup names; ToList makes the query run
                    // inside the callback rather than later.
                    var keys = HdfFile.OpenSubGroup(
                        groupNode,
                        group => 
                            group.DataSets.Select(ds => ds.Name).Concat(group.SubGroups.Select(g => g.Name)).ToList());

                    return keys;
                }
                catch (Exception e)
                {
                    Logger?.Error(e, "Filed to read state from group " + groupNode);
                    throw new PersistedStateException("The state could not be read", e);
                }
            });
        }

        /// <summary>
        /// Recursively copies one group into the dictionary: data sets by name, then each subgroup
        /// as a nested dictionary or surrogate-built object.
        /// </summary>
        private void ExtractGroupData(HDFGroup group, IPersistentStateDictionary state)
        {
            try
            {
                foreach(var dataSet in group.DataSets)
                {
                    // A failing data set is logged and skipped so the rest of the group still
                    // loads; a duplicate name rejected by Add is handled the same way.
                    try
                    {
                        var data = _dataReader.ExtractObjectFromDataSet(dataSet);
                        state.Add(
                            dataSet.Name, 
                            data);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e,
                            $"Failed to extract data set {dataSet}");
                    }
                }

                foreach (var subGroup in group.SubGroups)
                {
                    var subState = new PersistentStateDictionary();
                    ExtractGroupData(subGroup, subState);
                    // A subgroup is dropped when none of its entries loaded, whether it was empty
                    // or all of them failed.
                    if (subState.Keys.Count > 0)
                    {
                        // When the subgroup carries a surrogate, the surrogate builds the stored
                        // object from the nested dictionary; otherwise the dictionary itself is
                        // stored.
                        var surrogate = _dataReader.ExtractSurrogateForGroup(subGroup);

                        state.Add(
                            subGroup.Name,
                            surrogate != null ? surrogate.Construct(subState) : subState);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors while walking the group are logged and not rethrown, so the caller keeps
                // whatever was added before the failure.
                Logger.Error(e, "Failed to extract group " + group.Path);
            }
        }
    }
}
