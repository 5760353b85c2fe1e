using System;

namespace EvsaLix.Results
{
    /// <summary>
    /// Identifies a statistic.
    /// </summary>
    public sealed class StatisticIdentifier : IEquatable<StatisticIdentifier>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StatisticIdentifier"/> class.
        /// </summary>
        /// <param name="name">The statistic name</param>
        /// <exception cref="ArgumentException">Thrown when the name is an empty string</exception>
        public StatisticIdentifier(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(name));
            }

            Name = name;
        }

        /// <summary>
        /// The name of the statistic.
        /// </summary>
        public string Name { get; }

        /// <inheritdoc />
        public bool Equals(StatisticIdentifier other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Case-insensitive, like ResultIdentifier.
            return string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        /// <inheritdoc />
        public override bool Equals(object obj) => Equals(obj as StatisticIdentifier);

        /// <inheritdoc />
        public override int GetHashCode() => Name?.GetCaseInsensitiveHashCode() ?? 0;

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==(StatisticIdentifier left, StatisticIdentifier right) => Equals(left, right);

        /// <summary>
        /// Inequality operator
        /// </summary>
        public static bool operator !=(StatisticIdentifier left, StatisticIdentifier right) => !Equals(left, right);

        /// <inheritdoc />
        public override string ToString() => $"Name={Name}";
    }
}
