/*
 * A visitor with one Load overload per loader kind, which pairs with
 * IOnDemandUILoaderElement.Load, the method that takes this visitor.
 */
using System.Threading.Tasks;

namespace EvsaLix.UI.Views
{
    public interface IOnDemandUIBuilderVisitor
    {
        Task Load(IOnDemandUILoaderElement loaderElement);

        Task Load(IOnDemandUILoader uiLoader);

        Task Load(IOnDemandRibbonUILoader ribbonUiLoader);
    }
}
