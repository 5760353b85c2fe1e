/*
 * Compares two persistent state dictionaries key by key, recursing into nested dictionaries, and
 * stops at the first difference. Compare drives the recursive Equals, which leaves the path of the
 * differing key in a ref string and returns the reason it stopped. Compare then appends a tag for
 * that reason to the path. Leaf values are first compared with Equals. Only when that fails are
 * both serialized through SerializationHelper and the results compared.
 */
using System;
using System.Linq;


namespace EvsaLix.Configuration
{
    public sealed class PersistentStateDictionaryComparer
    {
        /// <summary>
        /// NONE means equal; the others say whether a key was missing, a value differed or the key
        /// counts differed.
        /// </summary>
        private enum REASON { NONE, KEY, VALUE, COUNT };

        /// <param name="stateA">first PersistentStateDictionary</param>
        /// <param name="stateB">other object, maybe containing PersistentStateDictionary type</param>
        public (bool Equal, string? Reason) Compare(IPersistentStateDictionary stateA, object stateB)
        {
            string deepKey = string.Empty;

            var reason = Equals(stateA, stateB, ref deepKey);
            if (reason == REASON.NONE)
                return (true, string.Empty);

            var s = deepKey;
            // The tag follows the key path; a count mismatch at the top level leaves the path
            // empty, giving just <keyCount>.
            s += reason switch
            {
                REASON.KEY => "<key>",
                REASON.VALUE => "<value>",
                REASON.COUNT => "<keyCount>",
                _ => string.Empty
            };
            return (false, s);
        }

        private static bool CompareComplexTypes(object t, object ic)
        {
            var ser = new SerializationHelper();
            object? s;
            object? sc;
            try
            {
                s = ser.SerializeComplex(t);
                sc = ser.SerializeComplex(ic);

            }
            catch (InvalidOperationException)
            {
                return false;
            }

            // Reference equality: true when both serialized to null, which happens when both
            // inputs were null.
            if (s == sc)
                return true;

            if (s is byte[] bt)
                if (sc is byte[] bi)
                    return bt.SequenceEqual(bi);

            // XML text is compared ignoring case; a byte array against a string, or any other
            // pair, counts as different.
            if (s is string ss)
                if (sc is string si)
                    return string.Equals(ss, si, StringComparison.OrdinalIgnoreCase);

            return false;
        }

        /// <summary>
        /// Recursively test whether the specified PersistentStateDictionary objects are equal in values
        /// </summary>
        private REASON Equals(IPersistentStateDictionary state, object? o, ref string deepKey)
        {
            var result = REASON.NONE;
            // Only the concrete PersistentStateDictionary type is accepted for the other side;
            // anything else, including null, is a value mismatch.
            var otherState = o as PersistentStateDictionary;
            if (otherState == null)
                return REASON.VALUE;

            if (state.Count != otherState.Count)
                return REASON.COUNT;

            if (state.Count == 0 && otherState.Count == 0)
                return REASON.NONE;

            var itemKeys = otherState.Keys;
            bool trivialComparison = true;
            deepKey = string.Empty;
            // Keys come from the other dictionary; with counts already equal, any key absent from
            // state means the key sets differ.
            foreach (var itemKey in itemKeys)
            {
                deepKey = itemKey;
                if (!state.ContainsKey(itemKey))
                    return REASON.KEY;

                if (state[itemKey] is PersistentStateDictionary)
                {
                    var ss = deepKey;
                    var r = Equals((state[itemKey] as PersistentStateDictionary)!, otherState[itemKey], ref ss);
                    if (r != REASON.NONE)
                    {
                        // Prefixes the child path: a value mismatch at key a inside b comes back
                        // with ss set to a, so deepKey becomes b\a.
                        deepKey += @"\" + ss;
                        return r;
                    }
                }
                else
                    trivialComparison = state[itemKey].Equals(otherState[itemKey]);

                if (!trivialComparison)
                {
                    // Serialized comparison is the fallback; if it fails the loop stops with
                    // trivialComparison still false, so the method returns VALUE and deepKey keeps
                    // the failing key.
                    if (!CompareComplexTypes(state[itemKey], otherState[itemKey]))
                        break;
                    trivialComparison = true;

                }
            }

            if (trivialComparison)
                deepKey = string.Empty;
            else
                result = REASON.VALUE;

            return result;
        }
    }
}
