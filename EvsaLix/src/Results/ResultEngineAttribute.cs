using System;

namespace EvsaLix.Results
{
    /// <summary>
    /// An assembly/module-level attribute used to specify the full type name of the factory that
    /// creates an instance of the results engine.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResultEngineAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultEngineAttribute"/> class.
        /// </summary>
        /// <param name="resultEngineType">The result engine type</param>
        public ResultEngineAttribute(System.Type resultEngineType)
            => ResultEngineType = resultEngineType;

        /// <summary>
        /// The type of result engine.
        /// </summary>
        public System.Type ResultEngineType { get; }
    }
}
