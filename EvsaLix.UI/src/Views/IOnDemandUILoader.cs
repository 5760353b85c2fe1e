/*
 * A loader element whose Load takes an IUIBuilder and returns a task.
 */
using System.Threading.Tasks;

namespace EvsaLix.UI.Views
{
    public interface IOnDemandUILoader : IOnDemandUILoaderElement
    {
        Task Load(IUIBuilder builder);
    }
}
