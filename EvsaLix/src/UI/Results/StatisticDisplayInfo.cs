/*
 * Display data for a statistic: its identifier, a display name and a mutable sort order that
 * starts at Int32.MaxValue. Equality pairs the identifier with the display name, compared
 * case-sensitively through ==, and HashCode.Combine hashes the same two members. SortOrder takes
 * no part in either.
 */
using System;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.Results;

namespace EvsaLix.UI.Results
{
    public sealed class StatisticDisplayInfo : IEquatable<StatisticDisplayInfo>
    {
        public bool Equals(StatisticDisplayInfo other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // The string == is ordinal and case-sensitive, so display names "Mean" and "mean" make
            // two otherwise identical instances unequal.
            return Equals(StatisticIdentifier, other.StatisticIdentifier) &&
                   DisplayName == other.DisplayName;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj is StatisticDisplayInfo info && Equals(info);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(StatisticIdentifier, DisplayName);
        }

        public static bool operator ==(StatisticDisplayInfo left, StatisticDisplayInfo right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(StatisticDisplayInfo left, StatisticDisplayInfo right)
        {
            return !Equals(left, right);
        }

        public StatisticDisplayInfo(StatisticIdentifier statisticIdentifier, string displayName)
        {
            StatisticIdentifier = statisticIdentifier;
            DisplayName = displayName;
            SortOrder = SortOrder.FromInt32(Int32.MaxValue);
        }

        public StatisticIdentifier StatisticIdentifier { get; }
        public string DisplayName { get; }
        public SortOrder SortOrder { get; set; }
    }
}
