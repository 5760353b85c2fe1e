/*
 * Display data for one result: its definition, a display name, an optional description, an ISO
 * flag and a mutable sort order. The public constructor fills the name and the ISO flag from the
 * definition when they are not given. The private constructor backs Empty and leaves the
 * definition and texts null and the flag false. Equality and hash cover the definition, the three
 * texts compared case-insensitively, and the flag, but not SortOrder, so changing the sort order
 * never changes equality.
 */
using System;
using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.Results;

namespace EvsaLix.UI.Results
{
    public sealed class ResultDisplayInfo : IEquatable<ResultDisplayInfo>
    {
        public ResultDisplayInfo(ResultDefinition resultDefinition, string displayName = null, string description = null, bool? isIso = null)
        {
            ResultDefinition = resultDefinition ?? throw new ArgumentNullException(nameof(resultDefinition));
            // The name falls back to the definition's DisplayName, and the constructor throws only
            // when both are null. For example, a null displayName with a definition named "Power"
            // gives "Power".
            DisplayName = displayName ?? resultDefinition.DisplayName ?? throw new ArgumentNullException(nameof(displayName));
            Description = description;
            // An explicit isIso wins even when it disagrees with the definition. Passing false for
            // a definition that has an ISO reference gives IsIso false, while IsoReference still
            // returns the identifier.
            IsIso = isIso ?? resultDefinition.IsoReference != null;
            // Each new instance starts at Int32.MaxValue until a caller sets SortOrder.
            SortOrder = SortOrder.FromInt32(Int32.MaxValue);
        }

        private ResultDisplayInfo()
        {
            SortOrder = SortOrder.FromInt32(Int32.MaxValue);
        }

        public ResultDefinition ResultDefinition { get; }
        public string DisplayName { get; }
        public string Description { get; }
        /// <summary>
        /// Null-propagation makes this null on Empty or when the definition has no ISO reference.
        /// </summary>
        public string IsoReference => ResultDefinition?.IsoReference?.Identifier;
        public bool IsIso { get; }
        public SortOrder SortOrder { get; set; }

        /// <summary>
        /// An instance with no definition, names or ISO reference.
        /// </summary>
        public static ResultDisplayInfo Empty => new ResultDisplayInfo();

        public bool Equals(ResultDisplayInfo other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return Equals(ResultDefinition, other.ResultDefinition) &&
                   String.Equals(DisplayName, other.DisplayName, StringComparison.OrdinalIgnoreCase) &&
                   String.Equals(Description, other.Description, StringComparison.OrdinalIgnoreCase) &&
                   String.Equals(IsoReference, other.IsoReference, StringComparison.OrdinalIgnoreCase) &&
                   IsIso == other.IsIso;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj is ResultDisplayInfo info && Equals(info);
        }

        public override int GetHashCode()
        {
            int hashCode = ResultDefinition != null ? ResultDefinition.GetHashCode() : 0;
            // Case-insensitive string hashes pair with the OrdinalIgnoreCase comparisons in
            // Equals. Each step multiplies the running value by 397 and XORs in the next member.
            hashCode = (hashCode * 397) ^ (DisplayName != null ? DisplayName.GetCaseInsensitiveHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Description != null ? Description.GetCaseInsensitiveHashCode() : 0);
            hashCode = (hashCode * 397) ^ (IsoReference != null ? IsoReference.GetCaseInsensitiveHashCode() : 0);
            hashCode = (hashCode * 397) ^ IsIso.GetHashCode();
            return hashCode;            
        }

        public static bool operator ==(ResultDisplayInfo left, ResultDisplayInfo right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ResultDisplayInfo left, ResultDisplayInfo right)
        {
            return !Equals(left, right);
        }
    }
}
