using System;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Define for an On-demand Ribbon UI loader type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class OnDemandRibbonUILoaderAttribute : OnDemandUILoaderAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OnDemandRibbonUILoaderAttribute" /> class.
        /// </summary>
        /// <param name="loaderType">Type of the loader.</param>
        public OnDemandRibbonUILoaderAttribute(Type loaderType)
            : base(loaderType)
        {
        }
    }
}
