/*
 * Names an overlay by a string and gives it value semantics. Two identifiers are equal when their
 * Name strings match under ordinal comparison, and the hash depends only on Name. Conversion to
 * string is implicit, while conversion from a string is explicit and creates a new instance each
 * time.
 */
using System;
using System.Collections.Generic;

namespace EvsaLix.UI.BeamDisplay
{
    public class BeamDisplayOverlayIdentifier : IEquatable<BeamDisplayOverlayIdentifier>
    {
        public string Name { get; }

        public BeamDisplayOverlayIdentifier(string name)
        {
            Name = name;
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as BeamDisplayOverlayIdentifier);
        }

        public bool Equals(BeamDisplayOverlayIdentifier? other)
        {
            // Here other != null goes through the overloaded operator. EqualityComparer makes its
            // own null checks before calling back into this method, so the call does not recurse.
            // A null Name equals another null Name.
            return other != null &&
                   Name == other.Name;
        }

        public override string ToString()
        {
            return Name;
        }

        public override int GetHashCode()
        {
            return 539060726 + EqualityComparer<string>.Default.GetHashCode(Name);
        }

        public static bool operator ==(BeamDisplayOverlayIdentifier? identifier1, BeamDisplayOverlayIdentifier? identifier2)
        {
            return EqualityComparer<BeamDisplayOverlayIdentifier>.Default.Equals(identifier1, identifier2);
        }

        public static bool operator !=(BeamDisplayOverlayIdentifier? identifier1, BeamDisplayOverlayIdentifier? identifier2)
        {
            return !(identifier1 == identifier2);
        }

        public static implicit operator string(BeamDisplayOverlayIdentifier identifier)
        {
            // A null identifier throws here, because ToString is called on it.
            return identifier.ToString();
        }

        public static explicit operator BeamDisplayOverlayIdentifier(string identifier)
        {
            return FromString(identifier);
        }

        public static BeamDisplayOverlayIdentifier FromString(string identifier)
        {
            return new BeamDisplayOverlayIdentifier(identifier);
        }
    }
}
