using System;

namespace EvsaLix.Results
{
    /// <summary>
    /// Defines a evsalix result consisting of an identifier, metadata for display and documentation, and a
    /// calculation definition that describes how to calculate the result.
    /// </summary>
    public class ResultDefinition : IEquatable<ResultDefinition>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultDefinition"/> class.
        /// </summary>
        /// <param name="identifier">The result identifier</param>
        /// <param name="resultType">The data type of the result</param>
        /// <param name="displayName">The friendly name of the result that the user sees</param>
        /// <param name="description">A description of the result that the user sees</param>
        /// <param name="calculation">The calculation definition of the result</param>
        /// <param name="areStatisticsSupported">A flag indicating whether statisics calculations are supported; otherwise, <c>false</c></param>
        /// <param name="isHidden">A flag indicating whether the result is always hidden from the user</param>
        /// <param name="isoReference">The ISO reference for the result</param>
        public ResultDefinition(
            ResultIdentifier identifier,
            ResultType resultType,
            string displayName,
            string description,
            CalculationDefinition calculation,
            bool areStatisticsSupported = true,
            bool isHidden = false,
            IsoReference isoReference = null)
        {
            // Whitespace-only names fail too, since the user would see nothing meaningful.
            if (string.IsNullOrWhiteSpace(displayName))
            {
                throw new ArgumentException(
                    "The display name cannot be null or empty",
                    nameof(displayName));
            }

            if (string.IsNullOrWhiteSpace(description))
            {
                throw new ArgumentException(
                    "The description cannot be null or empty",
                    nameof(description));
            }

            // Both strings are checked before the identifier, so a call with several bad arguments
            // reports the display name first.
            Identifier = identifier ??
                         throw new ArgumentNullException(nameof(identifier));
            ResultType = resultType;
            DisplayName = displayName;
            Description = description;
            // Calculation is not null-checked, but Equals, GetHashCode and ToString all use it,
            // and ToString will throw if it is null.
            Calculation = calculation;
            IsoReference = isoReference;
            AreStatisticsSupported = areStatisticsSupported;
            IsHidden = isHidden;
        }

        /// <summary>
        /// The result identifier.
        /// </summary>
        public ResultIdentifier Identifier { get; }

        /// <summary>
        /// The data type of the result.
        /// </summary>
        public ResultType ResultType { get; }

        /// <summary>
        /// The user-friendly name of the result.
        /// </summary>
        public string DisplayName { get; }

        /// <summary>
        /// The description of the result.
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// The calculation that generates the result (from user settings).
        /// </summary>
        public CalculationDefinition Calculation { get; }

        /// <summary>
        /// The ISO standard reference.
        /// </summary>
        public IsoReference IsoReference { get; }

        /// <summary>
        /// A flag indicating whether statisics calculations are supported.
        /// </summary>
        public bool AreStatisticsSupported { get; }

        /// <summary>
        /// A flag indicating whether the result is always hidden from the user.
        /// </summary>
        public bool IsHidden { get; }

        /// <inheritdoc />
        public bool Equals(ResultDefinition other)
        {
            // This uses the overloaded == operator, which goes to object.Equals and back here with
            // a null argument, so the check terminates without recursing.
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Identity is the identifier plus the calculation only; two definitions that differ in
            // display text, type, visibility or ISO reference still compare equal and hash alike.
            return Equals(Identifier, other.Identifier) && Equals(Calculation, other.Calculation);
        }

        /// <inheritdoc />
        public override bool Equals(object obj) => Equals(obj as ResultDefinition);

        /// <inheritdoc />
        public override int GetHashCode() => HashCode.Combine(Identifier, Calculation);

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==(ResultDefinition left, ResultDefinition right) => Equals(left, right);

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=(ResultDefinition left, ResultDefinition right) => !Equals(left, right);

        /// <inheritdoc />
        public override string ToString() =>
            $"{Identifier.Name} ({Calculation.CalculationMode} {ResultType})";
    }

    /// <summary>
    /// An attribute applied to classes where the engine will register a result definition.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ResultDefinitionAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultDefinitionAttribute"/> class.
        /// </summary>
        /// <param name="name">The result name/identifier</param>
        /// <param name="resultType">The type of result</param>
        /// <exception cref="ArgumentException">Thrown when the result name is null or empty</exception>
        public ResultDefinitionAttribute(string name, ResultType resultType)
        {
            // Every registered result needs a name, so a blank one is rejected when the attribute
            // is read rather than later at registration.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(name));
            }

            Name = name;
            ResultType = resultType;

            // Statistics are on unless a usage sets StatisticsSupported = false, matching the
            // ResultDefinition constructor default.
            StatisticsSupported = true;
        }

        /// <summary>
        /// The friendly name of the result.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The data type of this result.
        /// </summary>
        public ResultType ResultType { get; }

        /// <summary>
        /// The identifier used for ISO-reference keys when no ISO standard is applied.
        /// </summary>
        public string IsoIdentifier { get; set; }

        /// <summary>
        /// A flag indicating whether statisics calculations are supported.
        /// </summary>
        public bool StatisticsSupported { get; set; }

        /// <summary>
        /// A flag indicating whether the result is always hidden from the user.
        /// </summary>
        public bool Hidden { get; set; }
    }

    /// <summary>
    /// An attribute applied to result definition classes to indicate one or more results its implementation requires.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ResultDependencyAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultDependencyAttribute"/> class.
        /// </summary>
        /// <param name="dependencyName">The dependency result name/identifier</param>
        /// <exception cref="ArgumentException">Thrown when the result name is null or empty</exception>
        public ResultDependencyAttribute(string dependencyName)
        {
            // A dependency with a blank name could never be resolved, so it is refused up front.
            if (string.IsNullOrWhiteSpace(dependencyName))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(dependencyName));
            }

            DependencyName = dependencyName;
        }

        /// <summary>
        /// The name of the dependency result.
        /// </summary>
        public string DependencyName { get; }

        /// <summary>
        /// The partition name of the dependency result.
        /// </summary>
        public string Partition { get; }
    }
}
