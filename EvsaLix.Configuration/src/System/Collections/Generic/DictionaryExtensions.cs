namespace System.Collections.Generic
{
    using System;
    using System.Collections.Generic;
    using EvsaLix.Configuration;


    /// <summary>
    /// Provides extension operations for <see cref="T:System.Collections.Generic.IDictionary{TKey,TValue}"/> types.
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Gets and applies the value with the specified key.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="stateDictionary">The state dictionary.</param>
        /// <param name="key">The key.</param>
        /// <param name="applyAction">The apply action.</param>
        /// <exception cref="ArgumentNullException">
        /// stateDictionary
        /// or
        /// applyAction
        /// </exception>
        public static void GetAndApplyValue<T>(
            this IDictionary<string, object> stateDictionary,
            string key,
            Action<T> applyAction)
        {
            // A null stateDictionary is rejected by GetValue, after applyAction has been checked.
            if (applyAction == null)
                throw new ArgumentNullException(nameof(applyAction));

            var value = stateDictionary.GetValue<T>(key);
            applyAction(value);
        }

        /// <summary>
        /// Gets and applies the value with the specified key.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="stateDictionary">The state dictionary.</param>
        /// <param name="key">The key.</param>
        /// <param name="applyAction">The apply action.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <exception cref="ArgumentNullException">
        /// stateDictionary
        /// or
        /// applyAction
        /// </exception>
        public static void GetAndApplyValue<T>(
            this IDictionary<string, object> stateDictionary,
            string key,
            Action<T> applyAction,
            T defaultValue)
        {
            if (applyAction == null)
                throw new ArgumentNullException(nameof(applyAction));

            var value = stateDictionary.GetValue<T>(key, defaultValue);
            applyAction(value);
        }

        /// <summary>
        /// Gets and applies the value with the specified key.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="stateDictionary">The state dictionary.</param>
        /// <param name="key">The key.</param>
        /// <param name="translationFunction">The translation function.</param>
        /// <param name="applyAction">The apply action.</param>
        /// <exception cref="ArgumentNullException">
        /// stateDictionary
        /// or
        /// translationFunction
        /// or
        /// applyAction
        /// </exception>
        public static void GetAndApplyValue<T>(
            this IDictionary<string, object> stateDictionary,
            string key,
            Func<object, T> translationFunction,
            Action<T> applyAction)
        {
            if (applyAction == null)
                throw new ArgumentNullException(nameof(applyAction));

            var value = stateDictionary.GetValue<T>(key, translationFunction);
            applyAction(value);
        }

        /// <summary>
        /// Gets and applies the value with the specified key.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="stateDictionary">The state dictionary.</param>
        /// <param name="key">The key.</param>
        /// <param name="translationFunction">The translation function.</param>
        /// <param name="applyAction">The apply action.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <exception cref="ArgumentNullException">
        /// stateDictionary
        /// or
        /// translationFunction
        /// or
        /// applyAction
        /// </exception>
        public static void GetAndApplyValue<T>(
            this IDictionary<string, object> stateDictionary,
            string key,
            Func<object, T> translationFunction,
            Action<T> applyAction,
            T defaultValue)
        {
            if (applyAction == null)
                throw new ArgumentNullException(nameof(applyAction));

            var value = stateDictionary.GetValue<T>(key, translationFunction, defaultValue);
            applyAction(value);
        }

        /// <summary>
        /// Gets the node at the specified path.
        /// </summary>
        /// <param name="stateDictionary">The state dictionary.</param>
        /// <param name="path">The path.</param>
        /// <exception cref="ArgumentNullException">stateDictionary</exception>
        public static IDictionary<string, object> GetNode(this IDictionary<string, object> stateDictionary, SettingPath path)
        {
            // Returns null when the path is missing or a segment holds a non-dictionary value.
            return stateDictionary.ScanForNode(path);
        }

        /// <summary>
        /// Gets the node at the specified path.
        /// </summary>
        /// <param name="stateDictionary">The state dictionary.</param>
        /// <param name="path">The path.</param>
        /// <exception cref="ArgumentNullException">stateDictionary</exception>
        public static IDictionary<string, object> GetNodeOrEmpty(this IDictionary<string, object> stateDictionary, SettingPath path)
        {
            // On a miss this returns a new detached dictionary, so values added to it are not
            // stored anywhere.
            return stateDictionary.ScanForNode(path) ?? (new Dictionary<string, object>());
        }

        /// <summary>
        /// Gets the node at the specified path.
        /// </summary>
        /// <param name="stateDictionary">The state dictionary.</param>
        /// <param name="path">The path.</param>
        /// <exception cref="ArgumentNullException">stateDictionary</exception>
        public static IDictionary<string, object> GetOrCreateNode(this IDictionary<string, object> stateDictionary, SettingPath path)
        {
            // This can return null, and nodes created before the failing segment remain in the
            // dictionary.
            return stateDictionary.ScanForNode(path, true);
        }

        /// <summary>
        /// Gets the value with the specified key.
        /// </summary>
        /// <param name="stateDictionary">The state dictionary.</param>
        /// <param name="key">The key.</param>
        public static T GetValue<T>(this IDictionary<string, object> stateDictionary, string key)
        {
            return stateDictionary.GetValue<T>(key, default(T));
        }

        /// <summary>
        /// Gets the value with the specified key or the specified default.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="stateDictionary">The state dictionary.</param>
        /// <param name="key">The key.</param>
        /// <exception cref="ArgumentNullException">stateDictionary</exception>
        public static T GetValue<T>(this IDictionary<string, object> stateDictionary, string key, T defaultValue)
        {
            if (stateDictionary == null)
                throw new ArgumentNullException(nameof(stateDictionary));

            // Stored values are unboxed directly, with no long-to-int narrowing, so a stored long
            // read as int throws InvalidCastException. A null key throws from ContainsKey.
            return stateDictionary.ContainsKey(key) ? (T)stateDictionary[key] : defaultValue;
        }

        /// <summary>
        /// Gets the value from the dictionary using the specified translation method.
        /// </summary>
        /// <param name="stateDictionary">The state dictionary.</param>
        /// <param name="key">The key.</param>
        /// <param name="translationFunction">The translation function.</param>
        public static T GetValue<T>(this IDictionary<string, object> stateDictionary, string key, Func<object, T> translationFunction)
        {
            return stateDictionary.GetValue<T>(key, translationFunction, default(T));
        }

        /// <summary>
        /// Gets the value from the dictionary using the specified translation method.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="stateDictionary">The state dictionary.</param>
        /// <param name="key">The key.</param>
        /// <param name="translationFunction">The translation function.</param>
        /// <exception cref="ArgumentNullException">
        /// stateDictionary
        /// or
        /// translationFunction
        /// </exception>
        public static T GetValue<T>(this IDictionary<string, object> stateDictionary, string key, Func<object, T> translationFunction, T defaultValue)
        {
            if (stateDictionary == null)
                throw new ArgumentNullException(nameof(stateDictionary));
            if (translationFunction == null)
                throw new ArgumentNullException(nameof(translationFunction));
            // The translation function runs only when the key exists; otherwise defaultValue is
            // returned untranslated.
            if (!stateDictionary.ContainsKey(key))
                return defaultValue;

            var rawValue = stateDictionary[key];
            var translatedValue = translationFunction(rawValue);
            return translatedValue;
        }

        /// <summary>
        /// Walks path.Nodes from the root; a path with no nodes returns stateDictionary itself. A
        /// missing segment gives null, unless addIfMissing is set, in which case an empty node is
        /// created and the walk continues. A segment holding a non-dictionary value gives null in
        /// both modes. For example, with a = { b = 5 }, the path a/b/c returns null and adds
        /// nothing.
        /// </summary>
        private static IDictionary<string, object> ScanForNode(this IDictionary<string, object> stateDictionary,
            SettingPath path, bool addIfMissing = false)
        {
            if (stateDictionary == null)
                throw new ArgumentNullException(nameof(stateDictionary));

            IDictionary<string, object> currentStateDictionary = stateDictionary;

            foreach (var node in path.Nodes)
            {
                // Reached when the previous segment held a value that is not a dictionary.
                if (currentStateDictionary == null)
                    return null; // This means that the parent node is null
                if (!currentStateDictionary.ContainsKey(node))
                {
                    if (!addIfMissing)
                    {
                        currentStateDictionary = null;
                        break;
                    }

                    var newNode = new Dictionary<string, object>();
                    currentStateDictionary.Add(node, newNode);
                    currentStateDictionary = newNode;
                }
                else
                {
                    // The as cast turns a non-dictionary value into null, which ends the walk on
                    // the next segment or becomes the result.
                    currentStateDictionary = currentStateDictionary[node] as IDictionary<string, object>;
                }
            }
            return currentStateDictionary;
        }
    }
}
