/*
 * Base view model identified by a non-blank name, compared case-insensitively. For example,
 * "Layers" and "LAYERS" are equal and should give the same hash code.
 */
using System;
using EvsaLix.Extensions;

namespace EvsaLix.UI.ViewModels
{
    public class IdentifiableViewModel : ViewModelBase, IEquatable<IdentifiableViewModel>
    {
        public IdentifiableViewModel(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(name));
            }

            Name = name;
        }

        public string Name { get; }

        /// <summary>
        /// Compares names only and does not check runtime type, so a derived instance can equal a
        /// base instance here.
        /// </summary>
        public bool Equals(IdentifiableViewModel? other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Unlike the typed Equals, this requires the exact same runtime type.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((IdentifiableViewModel)obj);
        }

        public override int GetHashCode()
        {
            // Must stay case-insensitive to agree with Equals.
            return Name.GetCaseInsensitiveHashCode();
        }

        public static bool operator ==(IdentifiableViewModel? left, IdentifiableViewModel? right)
        {
            // The static object.Equals handles nulls and then calls the Equals(object) override.
            return Equals(left, right);
        }

        public static bool operator !=(IdentifiableViewModel? left, IdentifiableViewModel? right)
        {
            return !Equals(left, right);
        }
    }
}
