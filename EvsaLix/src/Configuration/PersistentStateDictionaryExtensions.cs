/*
 * Extension methods that read, apply and write entries of a hierarchical
 * IPersistentStateDictionary, where a nested dictionary is stored as the value under a string key.
 * The GetValue overloads return a default when the key is absent, and otherwise either hard-cast
 * the stored object or hand it to a translation function. The ApplyValue overloads read through
 * GetValue and pass the result to a callback. The TryGetValue and TryApplyValue methods report
 * failure through a bool instead. The path methods walk SettingPath nodes through SearchForState,
 * which either stops at a missing node or creates empty PersistentStateDictionary instances along
 * the way; SetKeyAtPath and SetStateAtPath use the creating walk.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvsaLix.Configuration {
    public static class PersistentStateDictionaryExtensions {
        /// <summary>
        /// The key is read through GetValue&lt;T&gt;(key), so a missing key does not skip the
        /// callback; applyAction receives default(T) instead (0 for int, null for a reference
        /// type). A stored value of another type makes the cast in GetValue throw.
        /// </summary>
        public static void ApplyValue<T>(this IPersistentStateDictionary stateDictionary, string key, Action<T> applyAction)
        {
            if (applyAction == null)
            {
                throw new ArgumentNullException(nameof(applyAction));
            }

            var value = stateDictionary.GetValue<T>(key);
            applyAction(value);
        }

        /// <summary>
        /// defaultValue is used only when the key is absent; a key that is present but holds a
        /// value of another type still throws from the cast in GetValue.
        /// </summary>
        public static void ApplyValue<T>(this IPersistentStateDictionary stateDictionary, string key, Action<T> applyAction, T defaultValue)
        {
            if (applyAction == null)
            {
                throw new ArgumentNullException(nameof(applyAction));
            }

            var value = stateDictionary.GetValue(key, defaultValue);
            applyAction(value);
        }

        /// <summary>
        /// The factory is invoked only when the key is absent, so a costly default is never built
        /// for a key that exists.
        /// </summary>
        public static void ApplyValue<T>(this IPersistentStateDictionary stateDictionary, string key, Action<T> applyAction, Func<T> defaultValue)
        {
            if (applyAction == null)
            {
                throw new ArgumentNullException(nameof(applyAction));
            }

            var value = stateDictionary.GetValue(key, defaultValue);
            applyAction(value);
        }

        /// <summary>
        /// GetValue rejects a null translationFunction before looking at the key. A missing key
        /// applies default(T) without calling the translation.
        /// </summary>
        public static void ApplyValue<T>(this IPersistentStateDictionary stateDictionary, string key, Func<object, T> translationFunction, Action<T> applyAction)
        {
            if (applyAction == null)
            {
                throw new ArgumentNullException(nameof(applyAction));
            }

            var value = stateDictionary.GetValue(key, translationFunction);
            applyAction(value);
        }

        /// <summary>
        /// The translation runs only on a stored value; a missing key passes defaultValue to
        /// applyAction untranslated.
        /// </summary>
        public static void ApplyValue<T>(this IPersistentStateDictionary stateDictionary, string key, Func<object, T> translationFunction, Action<T> applyAction, T defaultValue)
        {
            if (applyAction == null)
            {
                throw new ArgumentNullException(nameof(applyAction));
            }

            var value = stateDictionary.GetValue(key, translationFunction, defaultValue);
            applyAction(value);
        }

        /// <summary>
        /// Gets or creates the <see cref="PersistentStateDictionary"/> at a specified path.
        /// </summary>
        /// <param name="stateDictionary">The state dictionary to walk.</param>
        /// <param name="path">The path to maneuver to.</param>
        /// <returns>The <see cref="PersistentStateDictionary"/> found at the path. The root state dictionary is returned if no path was supplied.</returns>
        public static IPersistentStateDictionary GetOrCreateStateAtPath(this IPersistentStateDictionary stateDictionary, SettingPath path)
        {
            // This mutates the dictionary: each missing node gets a new empty state. An empty path
            // returns stateDictionary itself.
            return stateDictionary.SearchForState(path, true);
        }

        /// <summary>
        /// Gets the <see cref="PersistentStateDictionary"/> at a specified path.
        /// </summary>
        /// <param name="stateDictionary">The state dictionary to walk.</param>
        /// <param name="path">The path to maneuver to.</param>
        /// <returns>The <see cref="PersistentStateDictionary"/> found at the path or <c>null</c> if the path could not be fully travered.</returns>
        public static IPersistentStateDictionary GetStateAtPath(this IPersistentStateDictionary stateDictionary, SettingPath path)
        {
            // Nothing is created here. For the nodes Frames and 000001, a dictionary with no
            // Frames key yields null.
            return stateDictionary.SearchForState(path);
        }

        /// <summary>
        /// Gets the <see cref="PersistentStateDictionary"/> at a specified path.
        /// </summary>
        /// <param name="stateDictionary">The state dictionary to walk.</param>
        /// <param name="path">The path to maneuver to.</param>
        /// <returns>The <see cref="PersistentStateDictionary"/> found at the path or an empty <see cref="PersistentStateDictionary"/> if the path could not be fully travered.</returns>
        public static IPersistentStateDictionary GetStateAtPathOrEmpty(this IPersistentStateDictionary stateDictionary, SettingPath path)
        {
            // The empty dictionary returned on a miss is new and detached, so values written into
            // it are not stored in stateDictionary.
            return stateDictionary.SearchForState(path) ?? new PersistentStateDictionary();
        }

        public static T GetValue<T>(this IPersistentStateDictionary stateDictionary, string key)
        {
            return stateDictionary.GetValue(key, default(T));
        }

        /// <summary>
        /// There is no conversion, only an unboxing cast. A boxed int stored under the key and read
        /// as T = long throws InvalidCastException.
        /// </summary>
        public static T GetValue<T>(this IPersistentStateDictionary stateDictionary, string key, T defaultValue)
        {
            if (stateDictionary == null)
            {
                throw new ArgumentNullException(nameof(stateDictionary));
            }

            if (!stateDictionary.ContainsKey(key))
            {
                return defaultValue;
            }

            return (T)stateDictionary[key];
        }

        /// <summary>
        /// The delegate is called only on a miss, so a null defaultValue fails only when the key is
        /// absent.
        /// </summary>
        public static T GetValue<T>(this IPersistentStateDictionary stateDictionary, string key, Func<T> defaultValue)
        {
            if (stateDictionary == null)
            {
                throw new ArgumentNullException(nameof(stateDictionary));
            }

            if (!stateDictionary.ContainsKey(key))
            {
                return defaultValue();
            }

            return (T)stateDictionary[key];
        }

        public static T GetValue<T>(this IPersistentStateDictionary stateDictionary, string key, Func<object, T> translationFunction)
        {
            return stateDictionary.GetValue(key, translationFunction, default(T));
        }

        /// <summary>
        /// The translation receives the raw stored object, which may be null when null was stored
        /// under the key.
        /// </summary>
        public static T GetValue<T>(this IPersistentStateDictionary stateDictionary, string key, Func<object, T> translationFunction, T defaultValue)
        {
            if (stateDictionary == null)
            {
                throw new ArgumentNullException(nameof(stateDictionary));
            }

            if (translationFunction == null)
            {
                throw new ArgumentNullException(nameof(translationFunction));
            }

            if (!stateDictionary.ContainsKey(key))
            {
                return defaultValue;
            }

            var value = stateDictionary[key];
            return translationFunction(value);
        }

        /// <summary>
        /// Sets a value in a state at the given path.
        /// </summary>
        /// <typeparam name="T">The type of the value to set.</typeparam>
        /// <param name="stateDictionary">The state dictionary.</param>
        /// <param name="path">The path.</param>
        /// <param name="key">The key at the path to set.</param>
        /// <param name="value">The setting value.</param>
        public static void SetKeyAtPath<T>(this IPersistentStateDictionary stateDictionary, SettingPath path, string key, T value)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            // The walk creates any missing intermediate states, so setting a key under a new path
            // also builds its parents.
            var state = stateDictionary.GetOrCreateStateAtPath(path);

            // Add is used only for new keys; an existing key is overwritten through the
            // IDictionary<string, object> indexer.
            if (state.ContainsKey(key))
            {
                ((IDictionary<string, object>)state)[key] = value;
            }
            else
            {
                state.Add(key, value);
            }
        }

        /// <summary>
        /// Sets a state at the given path.
        /// </summary>
        /// <param name="stateDictionary">The state dictionary.</param>
        /// <param name="path">The path.</param>
        /// <param name="state">The state.</param>
        /// <exception cref="System.InvalidOperationException">The path cannot be the root.</exception>
        public static void SetStateAtPath(this IPersistentStateDictionary stateDictionary, SettingPath path, IPersistentStateDictionary state)
        {
            // A root path has no parent dictionary to hold the state, so it is rejected.
            if (path.Nodes.Count == 0)
            {
                throw new InvalidOperationException("The path cannot be the root.");
            }

            // For the path Settings/Gain, the parent path is built from the nodes before Gain, and
            // Gain is the key written into that parent below, replacing any existing value.
            var parentPath = SettingPath.Create(path.Nodes.ToArray().SubArray(path.Nodes.Count - 1));
            var parentState = stateDictionary.GetOrCreateStateAtPath(parentPath);
            ((IDictionary<string, object>)parentState)[path.Nodes[path.Nodes.Count - 1]] = state;
        }

        /// <summary>
        /// Returns true only when the key exists, its value is a T, and applyAction completes. A
        /// missing key, a mistyped value or any exception thrown by the action yields false.
        /// </summary>
        public static bool TryApplyValue<T>(this IPersistentStateDictionary stateDictionary, string key, Action<T> applyAction)
        {
            if (applyAction == null)
            {
                throw new ArgumentNullException(nameof(applyAction));
            }

            if (stateDictionary.TryGetValue<T>(key, out var value))
            {
                try
                {
                    applyAction(value);
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            return false;
        }

        public static bool TryApplyValue<T>(this IPersistentStateDictionary stateDictionary, string key, Action<T> applyAction, T defaultValue)
        {
            if (applyAction == null)
            {
                throw new ArgumentNullException(nameof(applyAction));
            }

            // TryGetValue also fails for a stored value of the wrong type, so a mistyped value is
            // replaced by defaultValue rather than causing failure.
            if (!stateDictionary.TryGetValue(key, out T value))
            {
                value = defaultValue;
            }

            try
            {
                applyAction(value);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool TryApplyValue<T>(this IPersistentStateDictionary stateDictionary, string key, Action<T> applyAction, Func<T> defaultValue)
        {
            if (applyAction == null)
            {
                throw new ArgumentNullException(nameof(applyAction));
            }

            // The factory runs only when no usable T is stored. If it throws, false is returned
            // and applyAction is never called.
            if (!stateDictionary.TryGetValue(key, out T value))
            {
                try
                {
                    value = defaultValue();
                }
                catch
                {
                    return false;
                }
            }

            try
            {
                applyAction(value);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool TryGetValue<T>(this IPersistentStateDictionary stateDictionary, string key, out T value)
        {
            // Unlike GetValue, a null dictionary yields false here instead of throwing.
            if (stateDictionary == null || !stateDictionary.ContainsKey(key))
            {
                value = default(T);
                return false;
            }

            try
            {
                var valueContainer = stateDictionary[key];

                // The pattern test fails for a stored null even when T is a reference type, and a
                // boxed int does not match T = long, so both cases return false with default(T).
                if (valueContainer is T typedValue)
                {
                    value = typedValue;
                    return true;
                }
            }
            catch (InvalidCastException)
            {
                // Ignore.
            }

            value = default(T);
            return false;
        }

        /// <summary>
        /// Walks path.Nodes from stateDictionary one key at a time. An empty path returns the
        /// starting dictionary.
        /// </summary>
        private static IPersistentStateDictionary SearchForState(this IPersistentStateDictionary stateDictionary, SettingPath path, bool addIfMissing = false)
        {
            if (stateDictionary == null)
            {
                throw new ArgumentNullException(nameof(stateDictionary));
            }

            var currentState = stateDictionary;

            foreach (var pathNodeKey in path.Nodes)
            {
                // currentState becomes null when the previous node held something other than a
                // dictionary; the walk then ends with null even when addIfMissing is set.
                if (currentState == null)
                {
                    return null;
                }

                if (!currentState.ContainsKey(pathNodeKey))
                {
                    // Without addIfMissing, the break leads to returning null.
                    if (!addIfMissing)
                    {
                        currentState = null;
                        break;
                    }

                    // The new state is attached to its parent before the walk descends into it, so
                    // the created chain stays reachable from the root.
                    var newState = new PersistentStateDictionary();
                    currentState.Add(pathNodeKey, newState);
                    currentState = newState;
                }
                else
                {
                    // A value that is not an IPersistentStateDictionary turns into null here; if
                    // this is the last node, that null is what the method returns.
                    currentState = currentState[pathNodeKey] as IPersistentStateDictionary;
                }
            }

            return currentState;
        }
    }
}
