/*
 * Marker attribute for methods that raise PropertyChanged, allowed once per method and inherited
 * by overrides; it can record a parameter name, and otherwise ParameterName stays null.
 */
namespace EvsaLix.UI
{
    /// <summary>
    /// Indicates that a method invokes the PropertyChanged event.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : System.Attribute
    {
        public NotifyPropertyChangedInvocatorAttribute() { }
        public NotifyPropertyChangedInvocatorAttribute(string parameterName)
        {
            ParameterName = parameterName;
        }

        public string ParameterName { get; }
    }
}
