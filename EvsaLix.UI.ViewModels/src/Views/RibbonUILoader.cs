/*
 * Base class for ribbon loaders. Subclasses supply Load and may override PreLoad. The visitor
 * methods pass this as IRibbonUILoader, so the visitor picks its ribbon-specific overload.
 * Disposal with disposing set calls Unload first.
 */
using System.Threading.Tasks;

using EvsaLix.Extensions;

namespace EvsaLix.UI.Views;

public abstract class RibbonUILoader : AsyncDisposableBase, IRibbonUILoader
{
    public abstract Task Load(IRibbonUIBuilder builder);

    public virtual Task PreLoad(IRibbonUIBuilder builder)
    {
        return Task.CompletedTask;
    }

    public async Task Unload()
    {
        await base.DisposeAsync().ConfigureAwait(false);
    }

    protected override async ValueTask DisposeAsync(bool disposing)
    {
        if (disposing)
        {
            await this.Unload().ConfigureAwait(false);
        }

        await base.DisposeAsync(disposing).ConfigureAwait(false);
    }

    public Task Load(IUIBuilderVisitor visitor)
    {
        // The cast fixes overload choice at compile time, whatever the visitor's runtime type.
        return visitor.Load((IRibbonUILoader)this);
    }

    public Task PreLoad(IUIBuilderVisitor visitor)
    {
        return visitor.PreLoad((IRibbonUILoader)this);
    }
}
