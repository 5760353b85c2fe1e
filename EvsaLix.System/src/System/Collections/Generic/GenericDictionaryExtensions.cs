using System.Collections.Concurrent;

namespace System.Collections.Generic
{
   /// <summary>
   /// Contains extension methods for <see cref="System.Collections.Generic.IDictionary{TKey,TValue}"/> implemented by <see cref="System.Collections.Generic.Dictionary{TKey,TValue}"/>.
   /// </summary>
   public static class GenericDictionaryExtensions
   {
      /// <summary>
      /// An extension method that allows you to execute an action on every key item within a dictionary collection.
      /// </summary>
      /// <typeparam name="T">The Key type parameter.</typeparam>
      /// <typeparam name="TU">The Value type parameter.</typeparam>
      /// <param name="dictionary">A generic dictionary collection.</param>
      /// <param name="action">The action to be executed on each item.</param>
      /// <exception cref="ArgumentNullException">Occurs when the dictionary is null.</exception>
      public static void ForEachKey<T, TU>(this IDictionary<T, TU> dictionary, Action<T> action)
      {
         // A null action is not checked and throws NullReferenceException once the dictionary has
         // at least one key.
         if (dictionary == null)
            throw new ArgumentNullException(nameof(dictionary));

         // The action must not add or remove keys; a Dictionary throws InvalidOperationException
         // if it is changed while being enumerated.
         foreach (var value in dictionary.Keys)
            action(value);
      }

      /// <summary>
      /// An extension method that allows you to execute an action on every key value pair within a dictionary collection.
      /// </summary>
      /// <typeparam name="T">The Key type parameter.</typeparam>
      /// <typeparam name="TU">The Value type parameter.</typeparam>
      /// <param name="dictionary">A generic dictionary collection.</param>
      /// <param name="action">The action to be executed on each item.</param>
      /// <exception cref="ArgumentNullException">Occurs when the dictionary is null.</exception>
      public static void ForEachPair<T, TU>(this IDictionary<T, TU> dictionary, Action<KeyValuePair<T, TU>> action)
      {
         if (dictionary == null)
            throw new ArgumentNullException(nameof(dictionary));

         foreach (var value in dictionary)
            action(value);
      }

      /// <summary>
      /// An extension method that allows you to execute an action on every value item within a dictionary collection.
      /// </summary>
      /// <typeparam name="T">The Key type parameter.</typeparam>
      /// <typeparam name="TU">The Value type parameter.</typeparam>
      /// <param name="dictionary">A generic dictionary collection.</param>
      /// <param name="action">The action to be executed on each item.</param>
      /// <exception cref="ArgumentNullException">Occurs when the dictionary is null.</exception>
      public static void ForEachValue<T, TU>(this IDictionary<T, TU> dictionary, Action<TU> action)
      {
         if (dictionary == null)
            throw new ArgumentNullException(nameof(dictionary));

         foreach (var value in dictionary.Values)
            action(value);
      }

      /// <summary>
      /// An extension method that allows you to get the value associated with the given key or create a new if none exists.
      /// </summary>
      /// <typeparam name="TKey">The key type parameter.</typeparam>
      /// <typeparam name="TValue">The value type parameter.</typeparam>
      /// <param name="dictionary">A generic dictionary collection.</param>
      /// <param name="key">The key for which to retrieve or set a value.</param>
      /// <param name="valueCreator">The function providing the value to be set if the key is not within the dictionary.</param>
      /// <returns>Returns the added or fetched value.</returns>
      /// <exception cref="ArgumentNullException">Occurs when dictionary or valueCreator are null.</exception>
      public static TValue GetOrAddValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> valueCreator)
      {
         if (dictionary == null)
            throw new ArgumentNullException(nameof(dictionary));
         if (valueCreator == null)
            throw new ArgumentNullException(nameof(valueCreator));

         // This does a check and then an add with no lock, so two threads using the same key can
         // both reach Add, and the second Add throws ArgumentException.
         if (!dictionary.ContainsKey(key))
         {
            // valueCreator runs only when the key is missing, so an expensive value is built only
            // on demand.
            var value = valueCreator();
            dictionary.Add(key, value);
            return value;
         }
         return dictionary[key];
      }

      /// <summary>
      /// The state is passed to valueCreator, which lets callers avoid allocating a closure.
      /// </summary>
      public static TValue GetOrAddValue<TKey, TValue, TState>(
          this IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TState, TValue> valueCreator, TState state)
      {
         // A ConcurrentDictionary goes through its own atomic GetOrAdd. This check comes before
         // the null guards, so for that type the GetOrAdd call reports a null valueCreator.
         if (dictionary is ConcurrentDictionary<TKey, TValue> concurDict)
            return concurDict.GetOrAdd(key, valueCreator, state);

         if (dictionary == null)
            throw new ArgumentNullException(nameof(dictionary));
         if (valueCreator == null)
            throw new ArgumentNullException(nameof(valueCreator));

         // Other dictionaries use the same non-atomic check-then-add path as the overload above.
         if (!dictionary.ContainsKey(key))
         {
            var value = valueCreator(key, state);
            dictionary.Add(key, value);
            return value;
         }
         return dictionary[key];
      }

      /// <summary>
      /// An extension method that allows you to add or update an existing key within a dictionary collection and potential manipulate the value.
      /// </summary>
      /// <typeparam name="TKey">The key type parameter.</typeparam>
      /// <typeparam name="TValue">The value type parameter.</typeparam>
      /// <param name="dictionary">A generic dictionary collection.</param>
      /// <param name="key">The key for which to manipulate.</param>
      /// <param name="valueCreator">The function providing the value to be set if the key is not within the dictionary.</param>
      /// <param name="valueUpdater">A delegate allowing you to make changes to the dictionary value.</param>
      /// <exception cref="ArgumentNullException">Occurs when dictionary or valueCreator are null.</exception>
      public static void AddOrUpdate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> valueCreator, Action<TValue> valueUpdater)
      {
         // valueUpdater is not checked and throws NullReferenceException when it is invoked if it
         // is null.
         if (dictionary == null)
            throw new ArgumentNullException(nameof(dictionary));
         if (valueCreator == null)
            throw new ArgumentNullException(nameof(valueCreator));

         // TryGetValue looks the key up only once for an existing key, unlike ContainsKey followed
         // by the indexer.
         if (!dictionary.TryGetValue(key, out var value))
         {
            value = valueCreator(key);
            dictionary.Add(key, value);
         }
         // The updater runs for both new and existing values, so a fresh value is also updated.
         // This only changes what the dictionary holds when TValue is a reference type.
         valueUpdater(value);
      }

      /// <summary>
      /// An extension method that allows you to set an existing key's value or add a new key value pairing.
      /// </summary>
      /// <typeparam name="TKey">The key type parameter.</typeparam>
      /// <typeparam name="TValue">The value type parameter.</typeparam>
      /// <param name="dictionary">A generic dictionary collection.</param>
      /// <param name="key">The dictionary key.</param>
      /// <param name="value">The dictionary value to be set.</param>
      /// <returns>Returns true if the key value pairing was added, false if updated.</returns>
      /// <exception cref="ArgumentNullException">Occurs when the dictionary is null.</exception>
      public static bool SetOrAddValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
      {
         // Returns true on insert and false on overwrite, so callers can tell which one happened.
         if (dictionary == null)
            throw new ArgumentNullException(nameof(dictionary));

         if (!dictionary.ContainsKey(key))
         {
            dictionary.Add(key, value);
            return true;
         }
         else
         {
            dictionary[key] = value;
            return false;
         }
      }
   }
}
