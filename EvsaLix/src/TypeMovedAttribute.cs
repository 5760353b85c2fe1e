using System;

namespace EvsaLix;

/// <summary>
///     Provides an indicator to persistence frameworks that an update in location in another assembly has occurred.
///     Use this attribute to denote any type, regardless of namespace to indicate that a change has occurred.  This will
///     ensure older code will resolve to the new type.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true, Inherited = false)]
public sealed class TypeMovedAttribute : Attribute
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="TypeMovedAttribute" /> class.
    /// </summary>
    /// <param name="destination">The destination.</param>
    public TypeMovedAttribute(Type destination)
    {
        // Applied only at assembly level and may repeat, once for each relocated type.
        Destination = destination;
    }

    /// <summary>
    ///     Gets the destination.
    /// </summary>
    public Type Destination { get; }
}
