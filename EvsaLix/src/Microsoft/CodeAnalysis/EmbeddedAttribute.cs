namespace Microsoft.CodeAnalysis;

/// <summary>
/// Indicates that the compiler can emit the attributed type into the body of the code during compilation.
/// </summary>
#if SOURCE_GENERATOR
file
#else
internal
#endif
sealed class EmbeddedAttribute : global::System.Attribute
{
}
