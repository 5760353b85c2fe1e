/*
 * Base for loaders of general UI: the visitor is sent to its IOnDemandUILoader overload, and
 * subclasses build through an IUIBuilder.
 */
using System.Threading.Tasks;

namespace EvsaLix.UI.Views;

public abstract class OnDemandUILoader : OnDemandUILoaderElement, IOnDemandUILoader
{
    /// <inheritdoc />
    public abstract Task Load(IUIBuilder builder);

    /// <inheritdoc />
    public override Task Load(IOnDemandUIBuilderVisitor visitor) => visitor.Load(this);
}
