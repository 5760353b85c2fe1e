using System;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Defines an on-demand capable UI loader related to a ViewModel type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class OnDemandUILoaderAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OnDemandUILoaderAttribute" /> class.
        /// </summary>
        /// <param name="loaderType">Type of the loader.</param>
        public OnDemandUILoaderAttribute(Type loaderType)
        {
            // A null loader type is stored as is.
            LoaderType = loaderType;
        }

        /// <summary>
        /// Gets the type of the con-demand UI loader.
        /// </summary>
        /// <value>The type of the on-demand UI loader.</value>
        public Type LoaderType { get; }
    }
}
