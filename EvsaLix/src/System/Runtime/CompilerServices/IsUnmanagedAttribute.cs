namespace System.Runtime.CompilerServices;
#if !NET5_0_OR_GREATER
#pragma warning disable SA1649 // File name should match first type name
/// <summary>
/// Reserved to be used by the compiler for tracking metadata.
/// This class should not be used by developers in source code.
/// </summary>
#if SOURCE_GENERATOR
file
#else
internal
#endif
sealed class IsUnmanagedAttribute : Attribute
{
}
#endif
