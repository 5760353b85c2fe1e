using Microsoft.Extensions.Configuration;

namespace EvsaLix.Composition
{
    /// <summary>
    /// Adds a set of registrations to a composition graph; Configure runs before Compose.
    /// </summary>
    public interface ICompositionSource
    {
        void Configure(CompositionGraph compositionGraph, IConfiguration configuration);

        void Compose(CompositionGraph graph, IConfiguration configuration);
    }
}
