/*
 * Defines a class with no members, state or behavior.
 */
namespace EvsaLix.UI.Converters;

public class IntegerToVisibilityCount
{
    
}
