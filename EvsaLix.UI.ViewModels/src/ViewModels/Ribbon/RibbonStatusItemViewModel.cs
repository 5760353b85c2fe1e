using EvsaLix.Extensions;
using EvsaLix.UI.Ribbon;

namespace EvsaLix.UI.ViewModels.Ribbon
{
    /// <inheritdoc />
    public class RibbonStatusItemViewModel<T> : RibbonItemViewModel<T>, IRibbonStatusItem<T> where T : class, IViewModel
    {
        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="ribbon">The parent ribbon</param>
        /// <param name="name">The item name</param>
        /// <param name="side">Where the item will be placed</param>
        /// <param name="content">The item content</param>
        public RibbonStatusItemViewModel(
            RibbonViewModel ribbon,
            string name,
            RibbonStatusSide side,
            T content)
            : base(ribbon, name, content)
        {
            // Side is fixed at construction and tells the ribbon which side of the status bar the
            // item is placed on.
            Side = side;
        }

        /// <inheritdoc />
        public RibbonStatusSide Side { get; }
    }
}
