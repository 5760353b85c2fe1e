/*
 * Carries a state dictionary to be stored together with the key that asked for it. AddState writes
 * entries straight into that dictionary.
 */
using System;
using EvsaLix.Configuration;

namespace EvsaLix.UI.Configuration
{
    public class StateStoreNotification
    {
        public StateStoreNotification(IPersistentStateDictionary state, string requestingKey = "All")
        {
            State = state ?? throw new ArgumentNullException(nameof(state));
            // Null, empty or whitespace keys become All, the same value used when no key is given.
            RequestingKey = string.IsNullOrWhiteSpace(requestingKey) ? "All" : requestingKey;
        }

        public string RequestingKey { get; }

        public IPersistentStateDictionary State { get; }

        public void AddState(string key, object state)
        {
            State.Add(key, state);
        }
    }
}
