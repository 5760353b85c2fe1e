using System;

namespace Fenreria.Shared
{
    /// <summary>
    /// Put on a driver assembly: ObjectName is the full name of the trunk class to create.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class NamedObjectAttribute : Attribute
    {
        public NamedObjectAttribute(string objectName)
        {
            ObjectName = objectName;
        }

        public string ObjectName { get; }
    }
}
