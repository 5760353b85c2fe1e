using System;
using SimpleInjector;

namespace EvsaLix.Composition;

/// <summary>
/// Registration helpers for the composition graph.
/// </summary>
internal static class CompositionGraphRegistrationExtensions
{
    /// <summary>
    /// Registers T with one registration of the given lifestyle and hands that registration to
    /// addServices, so the services it adds resolve to the same instance as T.
    /// </summary>
    public static void AddRegistration<T>(this CompositionGraph graph, Lifestyle lifestyle, Action<Registration> addServices)
        where T : class
    {
        var registration = lifestyle.CreateRegistration<T>(graph);
        graph.AddRegistration<T>(registration);
        addServices(registration);
    }
}
