/*
 * Display data for a result group: a name, a display name and a mutable sort order that starts at
 * Int32.MaxValue. Identity rests on Name alone, compared case-insensitively, so groups named
 * "Power" and "POWER" are equal even when their display names differ.
 */
using System;
using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;

namespace EvsaLix.UI.Results
{
    public sealed class ResultGroupDisplayInfo : IEquatable<ResultGroupDisplayInfo>
    {
        public ResultGroupDisplayInfo(string name, string displayName)
        {
            Name = name;
            DisplayName = displayName;
            SortOrder = SortOrder.FromInt32(Int32.MaxValue);
        }

        public string Name { get; }
        public string DisplayName { get; }
        public SortOrder SortOrder { get; set; }

        public bool Equals(ResultGroupDisplayInfo other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // String.Equals treats two null names as equal, so two groups that both have a null
            // Name compare equal.
            return String.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj is ResultGroupDisplayInfo info && Equals(info);
        }

        public override int GetHashCode()
        {
            // A null Name hashes to 0, which agrees with two null names being equal.
            return Name?.GetCaseInsensitiveHashCode() ?? 0;
        }

        public static bool operator ==(ResultGroupDisplayInfo left, ResultGroupDisplayInfo right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ResultGroupDisplayInfo left, ResultGroupDisplayInfo right)
        {
            return !Equals(left, right);
        }
    }
}
