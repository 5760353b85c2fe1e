namespace EvsaLix.Configuration
{
    /// <summary>
    /// Represents an abstract class for support persisting objects of type T.
    /// </summary>
    /// <typeparam name="T"><see cref="Type"/> description of object that is supported by this surrogate.</typeparam>
    /// <remarks>
    /// This class is used to persist objects of type T by representing the object state in an <see cref="IPersistentStateDictionary"/> dictionary
    /// of serializable types and reconstituting the object upon deserialization.
    /// </remarks>
    public abstract class PersistenceSurrogate<T> : IPersistenceSurrogate
    {
        /// <summary>
        /// Called to create a new object from serialized state.
        /// </summary>
        /// <param name="state"><see cref="IPersistentStateDictionary"/> representing object state.</param>
        /// <returns>A new object based on serialized information in the state dictionary; otherwise null if object could not be created.</returns>
        protected abstract T? CreateFromState(IPersistentStateDictionary? state);

        /// <summary>
        /// Called to serialize object into a state.
        /// </summary>
        /// <param name="persistable">Object to serialize.</param>
        /// <returns>A <see cref="IPersistentStateDictionary"/> object representing the serialized <paramref name="persistable"/> object.</returns>
        protected abstract IPersistentStateDictionary? GetState(T persistable);

        /// <summary>
        /// Deconstructs persisted object into a serializable dictionary of serialized state.
        /// </summary>
        /// <param name="persistable">Object to serialize.</param>
        /// <returns>A <see cref="IPersistentStateDictionary"/> object representing the serialized <paramref name="persistable"/> object.</returns>
        public IPersistentStateDictionary? Deconstruct(object persistable)
        {
            // The runtime type check guards the untyped entry point, so GetState only ever sees
            // instances of T, including subclasses.
            if (persistable is not T typedPersistable)
                throw new ArgumentException($"The persistable object is not of type {typeof(T).Name}");

            // A null result is passed through unchanged; callers must accept a surrogate producing
            // no state.
            return GetState(typedPersistable);
        }

        /// <summary>
        /// Constructs a new instance of the persisted object from serialized state.
        /// </summary>
        /// <param name="state">A <see cref="IPersistentStateDictionary"/> object representing the state to use for object construction.</param>
        /// <returns>A new object from the serialized state information.</returns>
        public object? Construct(IPersistentStateDictionary? state) => CreateFromState(state);
    }
}
