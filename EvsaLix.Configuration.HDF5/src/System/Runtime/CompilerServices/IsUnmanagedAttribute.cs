/*
 * Declares an internal, empty attribute named IsUnmanagedAttribute in
 * System.Runtime.CompilerServices.
 */
namespace System.Runtime.CompilerServices
{
    internal sealed class IsUnmanagedAttribute : Attribute
    {

    }
}
