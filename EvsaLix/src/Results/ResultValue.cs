using JetBrains.Annotations;

namespace EvsaLix.Results
{
    /// <summary>
    /// Base of all result values: the value, the identifier it is keyed by and its ISO data.
    /// </summary>
    public abstract class ResultValue : IResultValue
    {
        private protected ResultValue(ResultValueIdentifier resultValueIdentifier, object value, bool? isIso, [CanBeNull] IsoReference isoReference)
        {
            ResultValueIdentifier = resultValueIdentifier;
            Value = value;
            IsIso = isIso;
            IsoReference = isoReference;
            // The runtime type's full name, which DiscriminatedTypeMessagePackFormatter maps back
            // to the concrete type.
            TypeDiscriminator = GetType().FullName;
        }

        public ResultValueIdentifier ResultValueIdentifier { get; }

        public object Value { get; }

        public bool? IsIso { get; }

        [CanBeNull]
        public IsoReference IsoReference { get; }

        public string TypeDiscriminator { get; }
    }

    /// <summary>
    /// A result value of type <typeparamref name="T"/>.
    /// </summary>
    public abstract class ResultValue<T> : ResultValue, IResultValue<T>
    {
        protected ResultValue(ResultValueIdentifier resultValueIdentifier, T value, bool? isIso = null, [CanBeNull] IsoReference isoReference = null)
            : base(resultValueIdentifier, value, isIso, isoReference)
        {
            Value = value;
        }

        public new T Value { get; }
    }
}
