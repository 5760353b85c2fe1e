/*
 * A loader element whose Load takes an IRibbonUIBuilder and returns a task.
 */
using System.Threading.Tasks;

namespace EvsaLix.UI.Views
{
    public interface IOnDemandRibbonUILoader : IOnDemandUILoaderElement
    {
        Task Load(IRibbonUIBuilder builder);
    }
}
