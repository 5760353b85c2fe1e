using System;
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;

namespace EvsaLix.Composition
{
    /// <summary>
    /// Collects what a composition host is made of; nothing runs until Build.
    /// </summary>
    public interface ICompositionHostBuilder
    {
        /// <summary>
        /// State shared between builder extensions, kept under string keys.
        /// </summary>
        IDictionary<object, object> Properties { get; }

        ICompositionHost Build();

        ICompositionHostBuilder Compose(Action<CompositionGraph, IConfiguration> compose);

        ICompositionHostBuilder Configure(Action<IConfigurationBuilder> configure);
    }
}
