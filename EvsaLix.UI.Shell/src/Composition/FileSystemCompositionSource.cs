/*
 * Registers file-system services with the composition graph in Compose, while Configure does
 * nothing. The default FileSystem and its File, Directory and Path members are registered as
 * singletons. A FileSystemFactory maps each FileSystemType to a creator: either the default file
 * system, or one wrapping an isolated-storage store of the matching scope. The factory is then
 * registered as the IFileSystemFactory instance, so callers resolve it and ask for a file system
 * by type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;

using Microsoft.Extensions.Configuration;

using EvsaLix.Composition;

using SimpleInjector;

namespace EvsaLix.UI.Shell.Composition
{
    public class FileSystemCompositionSource : ICompositionSource
    {
        public void Configure(CompositionGraph compositionGraph, IConfiguration configuration)
        {
        }

        public void Compose(CompositionGraph compositionGraph, IConfiguration configuration)
        {
            compositionGraph.RegisterSingleton<IFileSystem>(() => FileSystem.Default);
            compositionGraph.RegisterSingleton<IFile>(() => FileSystem.Default.File);
            compositionGraph.RegisterSingleton<IDirectory>(() => FileSystem.Default.Directory);
            compositionGraph.RegisterSingleton<IPath>(() => FileSystem.Default.Path);

            // The graph is passed where a SimpleInjector Container is expected, so the factory
            // builds its registrations against this same graph.
            var factory = new FileSystemFactory(compositionGraph);

            // No lifestyle is given, so each registration is transient, and every GetFileSystem
            // call for an isolated type runs its creator and its IsolatedStorageFile getter again.
            factory.Register(FileSystemType.Default, () => FileSystem.Default);
            factory.Register(FileSystemType.IsolatedMachineApplication, () => FileSystem.ForIsolatedStorage(IsolatedStorageFile.GetMachineStoreForApplication()));
            factory.Register(FileSystemType.IsolatedMachineAssembly, () => FileSystem.ForIsolatedStorage(IsolatedStorageFile.GetMachineStoreForAssembly()));
            factory.Register(FileSystemType.IsolatedMachineDomain, () => FileSystem.ForIsolatedStorage(IsolatedStorageFile.GetMachineStoreForDomain()));
            factory.Register(FileSystemType.IsolatedUserApplication, () => FileSystem.ForIsolatedStorage(IsolatedStorageFile.GetUserStoreForApplication()));
            factory.Register(FileSystemType.IsolatedUserAssembly, () => FileSystem.ForIsolatedStorage(IsolatedStorageFile.GetUserStoreForAssembly()));
            factory.Register(FileSystemType.IsolatedUserDomain, () => FileSystem.ForIsolatedStorage(IsolatedStorageFile.GetUserStoreForDomain()));
            factory.Register(FileSystemType.IsolatedUserSite, () => FileSystem.ForIsolatedStorage(IsolatedStorageFile.GetUserStoreForSite()));

            compositionGraph.RegisterInstance<IFileSystemFactory>(factory);
        }


        /// <summary>
        /// Keeps its own InstanceProducer per FileSystemType, because every entry shares the single
        /// service type IFileSystem and so can't be told apart by the container's normal lookup.
        /// </summary>
        internal class FileSystemFactory : IFileSystemFactory
        {
            private readonly Container _container;
            private readonly Dictionary<FileSystemType, InstanceProducer> _producers = new();

            public FileSystemFactory(Container container)
            {
                _container = container;
            }

            public IFileSystem GetFileSystem(FileSystemType fileSystemType)
            {
                // A type that was never registered throws KeyNotFoundException from the dictionary
                // indexer.
                var instance = _producers[fileSystemType].GetInstance();

                return (IFileSystem)instance;
            }

            public void Register(FileSystemType type, Func<IFileSystem> instanceCreator, Lifestyle lifestyle = null)
            {
                lifestyle ??= Lifestyle.Transient;
                var registration = lifestyle.CreateRegistration(instanceCreator, _container);
                // The producer's service type is IFileSystem, which the cast in GetFileSystem
                // relies on.
                var instanceProducer = new InstanceProducer(typeof(IFileSystem), registration);

                // Dictionary.Add throws ArgumentException if the same FileSystemType is registered
                // twice.
                _producers.Add(type, instanceProducer);
            }
        }
    }
}
