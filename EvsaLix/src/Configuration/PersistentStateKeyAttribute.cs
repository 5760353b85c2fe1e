using System;

namespace EvsaLix.Configuration {
    /// <summary>
    ///     This class attribute specifies the key that a class should be persisted at.
    /// </summary>
    /// <seealso cref="System.Attribute" />
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class PersistentStateKeyAttribute : Attribute {
        /// <summary>
        ///     Initializes a new instance of the <see cref="PersistentStateKeyAttribute" /> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <exception cref="ArgumentException">
        ///     The <paramref name="key" /> parameter must not be <c>null</c>.;
        ///     <paramref name="key" />
        /// </exception>
        public PersistentStateKeyAttribute(string key)
        {
            // Null, empty and whitespace-only keys are rejected when the attribute is constructed,
            // so Key always has visible characters. Because Inherited is false, derived classes do
            // not pick up this key.
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("The key must have a value", nameof(key));
            }

            this.Key = key;
        }

        /// <summary>
        ///     Gets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key { get; }
    }
}
