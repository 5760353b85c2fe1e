/*
 * Gathers, restores, saves and loads the state of a fixed set of persistent components, each
 * stored under a string key. Both component lists are turned lazily into key-to-component
 * dictionaries on first use; the key is the PersistentStateKeyAttribute value, or else the type
 * name. GetStateAsync and SetStateAsync move state through one in-memory dictionary.
 * PersistSettings and LoadSettings go through a settings writer or reader, storing each component
 * under the root path combined with its key and reporting progress. Subclasses can hook in before
 * and after saving and loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using EvsaLix.Configuration;

namespace EvsaLix.Configuration
{
    public class SettingsWalker : ISettingsWalker, IAsyncPersistent
    {
        private readonly Lazy<Dictionary<string, IAsyncPersistent>> _asyncPairings;
        private readonly IReadOnlyList<IAsyncPersistent> _asyncPersistents;
        private readonly Lazy<Dictionary<string, IPersistent>> _pairings;
        private readonly IReadOnlyList<IPersistent> _persistents;
        private readonly SettingPath _root;


        /// <summary>
        /// All three arguments are required; the pairing dictionaries are not built here, so
        /// duplicate keys only surface on first use.
        /// </summary>
        public SettingsWalker(SettingPath root, IReadOnlyList<IAsyncPersistent> asyncPersistents, IReadOnlyList<IPersistent> persistents)
        {
            _root = root ?? throw new ArgumentNullException(nameof(root));
            _asyncPersistents = asyncPersistents ?? throw new ArgumentNullException(nameof(asyncPersistents));
            _persistents = persistents ?? throw new ArgumentNullException(nameof(persistents));
            _pairings = new Lazy<Dictionary<string, IPersistent>>(CreatePairings);
            _asyncPairings = new Lazy<Dictionary<string, IAsyncPersistent>>(CreateAsyncPairings);
        }

        public async Task<IPersistentStateDictionary> GetStateAsync()
        {
            var state = new PersistentStateDictionary();
            // Async components are captured first, then sync ones; each value is that component's
            // own state dictionary.
            foreach (var pairing in _asyncPairings.Value)
            {
                state[pairing.Key] = await pairing.Value.GetStateAsync().ConfigureAwait(false);
            }
            foreach (var pairing in _pairings.Value)
            {
                state[pairing.Key] = pairing.Value.GetState();
            }

            return state;
        }

        public async Task SetStateAsync(IPersistentStateDictionary state)
        {
            foreach (var pairing in _asyncPairings.Value)
            {
                // Entries that are not a state dictionary are skipped, so a partial state restores
                // only the components it covers.
                if (state[pairing.Key] is IPersistentStateDictionary itemState) //may be missing...
                    await pairing.Value.SetStateAsync(itemState).ConfigureAwait(false);
            }
            foreach (var pairing in _pairings.Value)
            {
                if (state[pairing.Key] is IPersistentStateDictionary itemState) //may be missing...
                    pairing.Value.SetState(itemState);
            }
        }

        public async Task PersistSettings(ISettingsWriter settingsWriter, SettingsSaveOptions options)
        {
            await BeforePersistSettings(settingsWriter, options).ConfigureAwait(false);
            EvsaLix.ProgressChangeHandlerDelegate progressUpdater = options.ProgressChangeHandler ?? EvsaLix.ProgressChangeHandler.Empty;
            
            // Progress is the share of components written: with three components the handler sees
            // 1/3, 2/3 and 1. count is a double so the division is not integer; with no components
            // the loops never divide.
            var total = _pairings.Value.Count + _asyncPairings.Value.Count;
            double count = 0;
            // Saving writes sync components before async ones, the reverse of the order in
            // GetStateAsync.
            foreach (var pairing in _pairings.Value)
            {
                IPersistentStateDictionary itemState;
                itemState = pairing.Value.GetState();
                await settingsWriter.PersistSettings(_root.Combine(pairing.Key), itemState).ConfigureAwait(false);
                progressUpdater(EvsaLix.Progress.FromNormalizedPercentage(++count / total));

            }
            foreach (var persistentPairing in _asyncPairings.Value)
            {
                IPersistentStateDictionary itemState;
                itemState = await persistentPairing.Value.GetStateAsync().ConfigureAwait(false);
                await settingsWriter.PersistSettings(_root.Combine(persistentPairing.Key), itemState).ConfigureAwait(false);
                progressUpdater(EvsaLix.Progress.FromNormalizedPercentage(++count / total));

            }
            // The after-hook runs before the final Complete report, so its work counts as part of
            // the save.
            await AfterPersistSettings(settingsWriter, options).ConfigureAwait(false);
            progressUpdater(EvsaLix.Progress.Complete);
        }

        public async Task LoadSettings(ISettingsReader settingsReader, SettingsLoadOptions options)
        {
            await BeforeLoadSettings(settingsReader, options).ConfigureAwait(false);
            EvsaLix.ProgressChangeHandlerDelegate progressUpdater = options.ProgressChangeHandler ?? EvsaLix.ProgressChangeHandler.Empty;

            var total = _pairings.Value.Count + _asyncPairings.Value.Count;
            double count = 0;
            foreach (var persistentPairing in _pairings.Value)
            {
                // The state read is handed on as is, without the type check that SetStateAsync
                // performs.
                var state = await settingsReader.ReadState(_root.Combine(persistentPairing.Key)).ConfigureAwait(false);
                persistentPairing.Value.SetState(state);
                progressUpdater(EvsaLix.Progress.FromNormalizedPercentage(++count / total));
            }
            foreach (var persistentPairing in _asyncPairings.Value)
            {
                var state = await settingsReader.ReadState(_root.Combine(persistentPairing.Key)).ConfigureAwait(false);
                await persistentPairing.Value.SetStateAsync(state).ConfigureAwait(false);
                progressUpdater(EvsaLix.Progress.FromNormalizedPercentage(++count / total));
            }
            await AfterLoadSettings(settingsReader, options).ConfigureAwait(false);
            progressUpdater(EvsaLix.Progress.Complete);
        }

        /// <summary>
        /// Default hooks do nothing; overrides run around the whole load or save, with Before
        /// called before any component is touched.
        /// </summary>
        protected virtual Task AfterLoadSettings(ISettingsReader settingsReader, SettingsLoadOptions options)
        {
            return Task.CompletedTask;
        }

        protected virtual Task AfterPersistSettings(ISettingsWriter settingsWriter, SettingsSaveOptions options)
        {
            return Task.CompletedTask;
        }

        protected virtual Task BeforeLoadSettings(ISettingsReader settingsReader, SettingsLoadOptions options)
        {
            return Task.CompletedTask;
        }

        protected virtual Task BeforePersistSettings(ISettingsWriter settingsWriter, SettingsSaveOptions options)
        {
            return Task.CompletedTask;
        }
        private Dictionary<string, IAsyncPersistent> CreateAsyncPairings()
        {
            // ToDictionary throws ArgumentException if two components map to the same key, for
            // example two instances of one type without the attribute.
            return _asyncPersistents.ToDictionary(
                p => p.GetType().GetCustomAttribute<PersistentStateKeyAttribute>()?.Key ?? p.GetType().Name,
                p => p
            );
        }

        /// <summary>
        /// Same key rule as CreateAsyncPairings, applied to the synchronous components.
        /// </summary>
        private Dictionary<string, IPersistent> CreatePairings()
        {
            return _persistents.ToDictionary(
                p => p.GetType().GetCustomAttribute<PersistentStateKeyAttribute>()?.Key ?? p.GetType().Name,
                p => p
            );
        }
    }
}
