/*
 * Ribbon-specific loader base: the visitor is sent to its ribbon overload, and subclasses build
 * their content through an IRibbonUIBuilder.
 */
using System.Threading.Tasks;

namespace EvsaLix.UI.Views;

public abstract class OnDemandRibbonUILoader : OnDemandUILoaderElement, IOnDemandRibbonUILoader
{
    /// <inheritdoc />
    public override Task Load(IOnDemandUIBuilderVisitor visitor) => visitor.Load(this);

    /// <inheritdoc />
    public abstract Task Load(IRibbonUIBuilder builder);
}
