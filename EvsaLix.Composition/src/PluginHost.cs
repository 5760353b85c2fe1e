/*
 * Loads plugin assemblies by file path or by assembly name. Both load methods first ask
 * LoadShared, which reuses an already loaded assembly when a shared matcher accepts its name; only
 * a null answer from it leads to loading a file. The resolve handler hooked in the constructor
 * stays in place until Dispose removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EvsaLix.Configuration;
using EvsaLix.Extensions;

namespace EvsaLix.Composition
{
    /// <summary>
    /// Loads plugin assemblies: one whose name matches a shared matcher is taken from those the
    /// process has loaded already, others load from their file. While the host lives, assemblies the
    /// process cannot resolve are looked up through the assembly finder.
    /// </summary>
    public sealed class PluginHost : IPluginHost
    {
        private readonly IAssemblyFinder _assemblyFinder;
        private readonly IReadOnlyList<Wildcard> _sharedAssemblyMatchers;

        public PluginHost(string name, IAssemblyFinder assemblyFinder, IReadOnlyList<Wildcard> sharedAssemblyMatchers)
        {
            Name = name;
            _assemblyFinder = assemblyFinder ?? throw new ArgumentNullException(nameof(assemblyFinder));
            _sharedAssemblyMatchers = sharedAssemblyMatchers ?? throw new ArgumentNullException(nameof(sharedAssemblyMatchers));

            // The handler is hooked on the process-wide AppDomain, so every PluginHost adds its
            // own handler until it is disposed.
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
        }

        public string Name { get; }

        public Assembly LoadAssembly(FilePath assemblyPath)
        {
            return LoadShared(AssemblyName.GetAssemblyName(assemblyPath)) ?? Assembly.LoadFrom(assemblyPath);
        }

        public Assembly LoadAssembly(AssemblyName assemblyName)
        {
            // The finder is asked before LoadShared, so the lookup happens even for a shared name;
            // with no file found, the load falls back to resolving by name.
            FilePath assemblyPath = _assemblyFinder.FindAssembly(assemblyName.Name + ".dll");

            return LoadShared(assemblyName) ?? (assemblyPath is null ? Assembly.Load(assemblyName) : Assembly.LoadFrom(assemblyPath));
        }

        public void Dispose()
        {
            AppDomain.CurrentDomain.AssemblyResolve -= OnAssemblyResolve;
        }

        private Assembly LoadShared(AssemblyName assemblyName)
        {
            if (!_sharedAssemblyMatchers.Any(m => m.IsMatch(assemblyName.Name)))
                return null;

            // Compares simple names only, so a loaded shared assembly is reused whatever version
            // was asked for; null when none is loaded yet, and the caller then loads a file.
            return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName.Name);
        }

        private Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            FilePath assemblyPath = _assemblyFinder.FindAssembly(new AssemblyName(args.Name).Name + ".dll");

            return assemblyPath is null ? null : Assembly.LoadFrom(assemblyPath);
        }
    }
}
