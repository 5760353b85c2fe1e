namespace EvsaLix.Configuration
{
    /// <summary>
    /// Attribute for defining persistence surrogate type.
    /// </summary>
    /// <remarks>
    /// The &lt;PersistenceSurrogate&gt; attribute was created as a generic way for other libraries to specify how custom
    /// types should be persisted. The <see cref="PersistenceSurrogateAttribute"/> specifies a type that will be used
    /// to persist the target type to which the attribute applies.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class PersistenceSurrogateAttribute : Attribute
    {
        /// <summary>
        /// Initializes an instance of the <see cref="PersistenceSurrogateAttribute"/> class.
        /// </summary>
        /// <param name="surrogateType">The <see cref="Type"/> of the persistence surrogate.</param>
        /// <exception cref="ArgumentException">The surrogate type does not implement <see cref="IPersistenceSurrogate"/>.</exception>
        /// <exception cref="ArgumentNullException">Surrogate <see cref="Type"/> cannot be null.</exception>
        public PersistenceSurrogateAttribute(Type surrogateType)
        {
            // The interface check runs before the null check, so a null surrogateType depends on
            // ImplementsInterface's null handling.
            if (!surrogateType.ImplementsInterface<IPersistenceSurrogate>())
                throw new ArgumentException("The surrogate type does not implement IPersistenceSurrogate");

            // SurrogateType is set only after the interface check passes, so a constructed
            // attribute always names an IPersistenceSurrogate.
            SurrogateType = surrogateType ?? throw new ArgumentNullException(nameof(surrogateType));
        }

        /// <summary>
        /// Gets the surrogate type for this attribute.
        /// </summary>
        public Type SurrogateType { get; }
    }
}
