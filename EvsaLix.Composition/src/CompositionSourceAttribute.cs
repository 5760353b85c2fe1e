/*
 * Marks an assembly with one or more types, each given by its own attribute instance; a null type
 * is rejected.
 */
using System;

namespace EvsaLix.Composition
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class CompositionSourceAttribute : Attribute
    {
        public CompositionSourceAttribute(Type type)
        {
            Type = type ?? throw new ArgumentNullException(nameof(type)); 
        }

        public Type Type { get; }
    }
}
