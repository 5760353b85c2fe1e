/*
 * Immutable pairing of an attribute instance of type T with a Type, both set once in the
 * constructor and exposed read-only.
 */
using System;

namespace EvsaLix.UI.Shell.Composition
{
    public sealed class AttributeTypePair<T>
        where T : Attribute
    {
        public T Attribute { get; }
        public Type Type { get; }

        public AttributeTypePair(T attribute, Type type)
        {
            Attribute = attribute;
            Type = type;
        }
    }
}
